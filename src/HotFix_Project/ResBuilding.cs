/*
 * Places a resource building's prefab from its type config. Through the nested singleton manager,
 * it also records which plots that building type blocks and which it uses. Refresh passes the
 * config to the manager, which marks every listed plot with the resource node state and keeps the
 * lists that GetResPoint and IsResBuilding read.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace HotFix_Project
{
    public class ResBuilding : Entity
    {
        public static Transform parentTs = null;
        public class ResBuildingMgr : Singleton<ResBuildingMgr>
        {
            /// <summary>
            /// IDs of plots listed as unusable, with no duplicates.
            /// </summary>
            public List<int> unUseNodeList = new List<int>();
            /// <summary>
            /// Maps plot ID to building type; the first type recorded for a plot is kept.
            /// </summary>
            public Dictionary<int,int> userNodeMap = new Dictionary<int, int>();
            public List<int> resBuildIDList = new List<int>();
            //刷新景观建筑
            public void Refresh(ResBuildingTypeCfg cfg)
            {
                //不能使用的格子
                var nodeMarks = cfg.unUseMarks.Split(';');
                // Empty entries, such as the one after a trailing ';', are skipped.
                for (int i = 0; i < nodeMarks.Length; i++)
                {
                    if (string.IsNullOrEmpty(nodeMarks[i])) continue;
                    int id = Funcs.GetNodeID(nodeMarks[i]);

                    if (!unUseNodeList.Contains(id))
                        unUseNodeList.Add(id);

                    //地块显示资源类型
                    CityMain.Instance.city.SetNodeStateWihtID(id, GameDefine.NodeState_Res);
                }

                var markUsers = cfg.useMarks.Split(';');
                for (int i = 0; i < markUsers.Length; i++)
                {
                    if (string.IsNullOrEmpty(markUsers[i])) continue;
                    int id = Funcs.GetNodeID(markUsers[i]);
                    if (!userNodeMap.ContainsKey(id))
                    {
                        userNodeMap.Add(id, cfg.buildingType);
                    }

                    // A type is recorded only when its config lists at least one non-empty used
                    // plot.
                    if (!resBuildIDList.Contains(cfg.buildingType))
                        resBuildIDList.Add(cfg.buildingType);
                    //地块显示资源类型
                    CityMain.Instance.city.SetNodeStateWihtID(id, GameDefine.NodeState_Res);
                }
                
            }

            /// <summary>
            /// A new list is built on each call, so callers may change it; its order follows the
            /// dictionary's enumeration.
            /// </summary>
            public List<int> GetResPoint(int buildingType)
            {
                List<int> lsTemp = new List<int>();
                foreach (var item in userNodeMap)
                {
                    if (item.Value == buildingType)
                    {
                        lsTemp.Add(item.Key);
                    }
                }
                return lsTemp;
            }
            /// <summary>
            /// 是资源型建筑物
            /// </summary>
            public bool IsResBuilding(int buildingType)
            {
                return resBuildIDList.Contains(buildingType);
            }
        }

        public static ResBuildingMgr Mgr { get { return Singleton<ResBuildingMgr>.Instance; } }

        public int id;
        public ResBuildingTypeCfg typeCfg;
        public ResBuilding(ResBuildingTypeCfg cfg)
        {
            // All resource buildings share one parent object, created by the first constructor
            // call.
            if(parentTs == null) parentTs = new GameObject("ResBuildings").transform;
            typeCfg = cfg;
            gameObject = GameObject.Instantiate(Base.ResMgr.LoadPrefab(typeCfg.abName, typeCfg.prefabName));
            gameObject.transform.SetParent(parentTs);
            // prefabPos is 'x,y' in plots, and a non-numeric part makes Convert.ToInt32 throw
            // FormatException.
            var v2 = typeCfg.prefabPos.Split(',');
            pos_x = Convert.ToInt32(v2[0]);
            pos_y = Convert.ToInt32(v2[1]);

            gameObject.transform.position = GetU3DPos(pos_x, pos_y);
        }

        /// <summary>
        /// Repeating this adds no duplicate entries and marks the same plots again.
        /// </summary>
        public void Refresh()
        {
            Mgr.Refresh(typeCfg);
        }
    }
}
