/*
 * Groups the building unlock configs by building type into UnLockInfo objects and counts the
 * unlocked types in each building group. Init fills infoMap from the config table and must run
 * before the other members. Refresh recomputes each UnLockInfo's lock state and then rebuilds the
 * per-group tallies that GetGroupCount returns.
 */
using System.Collections.Generic;
using UnityEngine;

namespace HotFix_Project
{
    /// <summary>
    /// 建筑解锁类
    /// </summary>
    class BuildingUnLock : Singleton<BuildingUnLock>
    {
        /// <summary>
        /// 初始化解锁配置
        /// </summary>
        public void Init()
        {
            // Configs are appended in the order the map yields them. UnLockInfo picks
            // cfgList[number of buildings built], so this order decides which config governs the
            // next building of a type.
            foreach (var config in Base.CfgMgr.BuildingUnlockCfg_Map.Values)
            {
                UnLockInfo uLockInfo = null;
                if (!infoMap.ContainsKey(config.Type))
                {
                    uLockInfo = new UnLockInfo(config.Type);
                    infoMap.Add(config.Type, uLockInfo);
                }
                else
                    uLockInfo = infoMap[config.Type];
                uLockInfo.cfgList.Add(config);
            }
        }

        /// <summary>
        /// An unknown type logs an error and returns null, so callers must handle null.
        /// </summary>
        public UnLockInfo GetUnLockInfo(int type)
        {
            if (!infoMap.ContainsKey(type))
            {
                Debug.LogError("没有获得建筑的解锁信息！建筑:" + LocalizeMgr.GetStr(Singleton<CfgManager>.Instance.GetData<BuildingTypeCfg>(type).name) + " ID:" + type);
                return null;
            }
            return infoMap[type];
        }

        Dictionary<int, UnLockInfo> infoMap = new Dictionary<int, UnLockInfo>();
        //Key 是建筑组 Value 是解锁个数
        Dictionary<int, GroupUnLockInfo> groupCountMap = new Dictionary<int, GroupUnLockInfo>();

        /// <summary>
        /// Returns 0 for a group that no Refresh has seen yet.
        /// </summary>
        public int GetGroupCount(int group)
        {
            if (groupCountMap.ContainsKey(group))
                return groupCountMap[group].unLockCount;
            else return 0;
        }

        /// <summary>
        /// Counts are zeroed first and then recomputed. Group entries persist once created, so a
        /// group whose types are all locked reports 0.
        /// </summary>
        public void Refresh()
        {
            foreach (GroupUnLockInfo info in groupCountMap.Values)
            {
                info.unLockCount = 0;
            }

            foreach (UnLockInfo info in infoMap.Values)
            {
                info.Refresh();
                GroupUnLockInfo groupInfo = null;
                if (!groupCountMap.ContainsKey(info.group))
                {
                    groupInfo = new GroupUnLockInfo(info.group);
                    groupCountMap.Add(info.group, groupInfo);
                }
                else
                    groupInfo = groupCountMap[info.group];

                if (!info.IsLock)
                    groupInfo.unLockCount++;
            }
        }
    }

    /// <summary>
    /// One group's unlocked-type count, rebuilt on every BuildingUnLock.Refresh.
    /// </summary>
    public class GroupUnLockInfo
    {
        public int group;
        public int unLockCount;

        public GroupUnLockInfo(int _group)
        {
            group = _group;
            unLockCount = 0;
        }
    }
}
