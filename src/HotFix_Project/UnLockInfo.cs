using System.Collections.Generic;
using UnityEngine;

namespace HotFix_Project
{
    /// <summary>
    /// 建筑解锁信息类
    /// </summary>
    public class UnLockInfo : Base
    {
        public int type;
        public int group;
        /// <summary>
        /// CfgCount is how many instances of this type can exist; building number n is unlocked by
        /// cfgList[n].
        /// </summary>
        public int CfgCount { get { return cfgList.Count; } }
        public int BuildingCount { get { return buildingList.Count; } }
        public bool IsLock { get; private set; }

        public List<BuildingUnlockCfg> cfgList = new List<BuildingUnlockCfg>();
        List<Building> buildingList;
        public string tips = string.Empty;
        public int resCost = 0;

        int needType;
        int needLevel;

        /// <summary>
        /// 建筑解锁信息类构造方法
        /// </summary>
        /// <param name="_type">建筑类型</param>
        public UnLockInfo(int _type)
        {
            type = _type;
            group = Singleton<CfgManager>.Instance.GetData<BuildingTypeCfg>(type).group;
            IsLock = true;
        }

        public void Refresh()
        {
            buildingList = Singleton<CityMain>.Instance.GetBuildings(type);
            RefreshLock();
        }

        void RefreshLock()
        {
            // With every configured instance already built, the type stays locked and shows the
            // "no more" text.
            if (BuildingCount == CfgCount) //info没有新的等级需要解锁
            {
                IsLock = true;
                tips = LocalizeMgr.GetStr(122);
                return;
            }

            if (BuildingCount < CfgCount)
            {
                if (!(BuildingCount < cfgList.Count))
                {
                    Debug.LogError("没有找到建筑解锁配置");
                    return;
                }
                CheckLock(cfgList[BuildingCount]);
            }
        }

        void CheckLock(BuildingUnlockCfg cfg)
        {
            IsLock = true;
            // Requirements are "type,level" pairs split by ';'. Every pair must be met; the loop
            // stops at the first pair whose type is not built or is below its level.
            string[] strSplit = cfg.Building.Split(';');
            for (int i = 0; i < strSplit.Length; i++)
            {
                if (!string.IsNullOrEmpty(strSplit[i]))
                {
                    var strArray = strSplit[i].Split(',');
                    needType = System.Convert.ToInt32(strArray[0]);
                    needLevel = System.Convert.ToInt32(strArray[1]);

                    Building building = Singleton<CityMain>.Instance.GetMaxLevelBuilding(needType);
                    if (building == null || building.cfg.Level < needLevel)
                    {
                        IsLock = true;
                        break;
                    }
                    IsLock = false;
                }
            }

            // The tip names the last pair checked (the unmet one when locked), and resCost takes
            // the amount from the first "id,amount" pair.
            BuildingTypeCfg typeCfg = Base.CfgMgr.GetData<BuildingTypeCfg>(needType);
            tips = LocalizeMgr.GetStr(85) + " " + LocalizeMgr.GetStr(typeCfg.name) + " Lv." + needLevel;

            string[] resStrs = cfg.Resource.Split(';');
            resCost = System.Convert.ToInt32(resStrs[0].Split(',')[1]);
        }
    }
}
