/*
 * Builds a route of road grid positions between two RoadData nodes by walking their parent links
 * rather than searching the map. GetPath first climbs from the start looking for the end, then
 * climbs from the end looking for the start. If neither is an ancestor of the other, it joins the
 * start's ancestor chain to the end's chain. The recursive helpers share the list, found flag and
 * insert index held in fields, so GetPath resets them on each call and calls must not overlap.
 * GetBuildingPath picks a road tile next to a building as the end.
 */
using UnityEngine;
using System.Collections.Generic;
using MsgGameClient;

namespace HotFix_Project
{
    class PathFinding : Singleton<PathFinding>
    {

        RoadData begData;
        RoadData endData;
        List<Vector2> v2List = null;
        bool isFind = false;
        int insertIndex = 0;

        public List<Vector2> GetPath(RoadData beg, RoadData end)
        {
            v2List = new List<Vector2>();
            isFind = false;
            begData = beg;
            endData = end;

            insertIndex = 0;
            // GetBegRoadPath always returns null, so only isFind is tested here. If end is an
            // ancestor of beg, the list holds beg's parents up to and including end, without beg
            // itself: beg -> p1 -> end -> p3 yields [p1, end].
            if (GetBegRoadPath(beg) == null && isFind)
            {
                return v2List;
            }
            else
            {
                insertIndex = 0;
                v2List.Clear();
                // Here too only isFind matters. If beg is an ancestor of end, the list runs from
                // beg to end inclusive: end -> q1 -> beg -> q3 yields [beg, q1, end]. Otherwise
                // the list holds the chain from the root down to end, and beg's parents up to the
                // root are inserted in front of it.
                if (GetEndRoadPath(end) == null && !isFind)
                {
                    insertIndex = 0;
                    GetBegRoadPath(beg);
                }
                return v2List;
            }
        }


        RoadData GetEndRoadPath(RoadData data)
        {
            v2List.Insert(0, new Vector2((float)data.sRoad.PosX, (float)data.sRoad.PosY));
            if (data.parent != null)
            {
                // The match is checked only on nodes that have a parent, so a root node is never
                // recognized as the start or end.
                if (data.ID == begData.ID)
                {
                    isFind = true;
                    return null;
                }
                else
                    return GetEndRoadPath(data.parent);
            }
            else
                return null;
        }

         RoadData GetBegRoadPath(RoadData data)
        {
            if (data.parent != null)
            {
                if (data.ID == endData.ID)
                {
                    isFind = true;
                    return null;
                }
                else
                {
                    // insertIndex keeps the insert order forward: each parent is added after the
                    // previous one.
                    v2List.Insert(insertIndex, new Vector2((float)data.parent.sRoad.PosX, (float)data.parent.sRoad.PosY));
                    insertIndex++;
                    return GetBegRoadPath(data.parent);
                }
            }
            else
            {
                isFind = false;
                return null;
            }
        }

        public List<Vector2> GetBuildingPath(RoadData _beg, Building building)
        {
            if (_beg == null || building == null)
            {
                return null;
            }
            else
            {
                RoadData endData = null;

                // Building id 1 uses a fixed road tile at (18, 27) instead of probing its
                // neighbours.
                if (building.id == 1)
                {
                    endData = Singleton<CityMain>.Instance.GetRoadWithV2(new Vector2(18, 27));
                }
                else
                    endData = GetRoad(building);
                if (endData == null)
                    return null;
                return GetPath(_beg, endData);
            }

        }

        /// <summary>
        /// Returns the first road found in a fixed list of tiles bordering the building: the four
        /// orthogonal neighbours for width 1, or eight tiles around the footprint for width 2. Any
        /// other width, or no road found, yields null.
        /// </summary>
        private RoadData GetRoad(Building building)
        {

            Vector2 pos = new Vector2(building.pos_x, building.pos_y);
            RoadData roadData = null;
            if (building.typeCfg.size_x == 1)
            {
                roadData = Singleton<CityMain>.Instance.GetRoadWithV2(new Vector2(pos.x + 1, pos.y));
                if (roadData != null)
                    return roadData;
                roadData = Singleton<CityMain>.Instance.GetRoadWithV2(new Vector2(pos.x - 1, pos.y));
                if (roadData != null)
                    return roadData;
                roadData = Singleton<CityMain>.Instance.GetRoadWithV2(new Vector2(pos.x, pos.y + 1));
                if (roadData != null)
                    return roadData;
                roadData = Singleton<CityMain>.Instance.GetRoadWithV2(new Vector2(pos.x, pos.y - 1));
                if (roadData != null)
                    return roadData;
            }
            else if (building.typeCfg.size_x == 2)
            {
                roadData = Singleton<CityMain>.Instance.GetRoadWithV2(new Vector2(pos.x - 1, pos.y));
                if (roadData != null)
                    return roadData;
                roadData = Singleton<CityMain>.Instance.GetRoadWithV2(new Vector2(pos.x - 1, pos.y + 1));
                if (roadData != null)
                    return roadData;
                roadData = Singleton<CityMain>.Instance.GetRoadWithV2(new Vector2(pos.x + 2, pos.y));
                if (roadData != null)
                    return roadData;
                roadData = Singleton<CityMain>.Instance.GetRoadWithV2(new Vector2(pos.x + 2, pos.y + 1));
                if (roadData != null)
                    return roadData;
                roadData = Singleton<CityMain>.Instance.GetRoadWithV2(new Vector2(pos.x, pos.y + 1));
                if (roadData != null)
                    return roadData;
                roadData = Singleton<CityMain>.Instance.GetRoadWithV2(new Vector2(pos.x, pos.y + 2));
                if (roadData != null)
                    return roadData;
                roadData = Singleton<CityMain>.Instance.GetRoadWithV2(new Vector2(pos.x + 1, pos.y + 2));
                if (roadData != null)
                    return roadData;
                roadData = Singleton<CityMain>.Instance.GetRoadWithV2(new Vector2(pos.x + 1, pos.y - 1));
                if (roadData != null)
                    return roadData;
            }
            return roadData;
        }
    }
}
