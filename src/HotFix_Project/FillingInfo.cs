/*
 * Turns a building's material-slot abilities and a server snapshot of its stored materials into
 * per-slot consumption state, then pushes that state to the building's top progress bar.
 * FillingInfo.SetData rebuilds one FillingRes per slot ability and gives each the matching server
 * material. It flags when any slot is empty and places the bar above the building. FillingRes then
 * estimates the remaining amount locally from the snapshot value, the snapshot time and a linear
 * drain rate, so no new server data is needed between updates.
 */
using MsgGameClient;
using System.Collections.Generic;
using UnityEngine;

namespace HotFix_Project
{
    public class FillingInfo
    {
        public List<FillingRes> resItems = new List<FillingRes>();
        public bool noFillingRes = false;
        public int pos_x = 0;
        public int pos_y = 0;
        public void SetData(Building building, MsgGameClient.sBuildMaterial sData)
        {
            resItems.Clear();

            BuildingAbility.AbilityItem fullTimeAbility = null;

            for (int i = 0; i < building.ability.items.Count; i++)
            {
                var item = building.ability.items[i];

                // Abilities 26 to 33 each define a material slot whose value_int is its capacity.
                // Ability 34 supplies the time a full slot takes to drain, and all slots share it.
                if (item.ID >= eBuildingAbility.BuildingAbility26 && item.ID <= eBuildingAbility.BuildingAbility33)
                {
                    resItems.Add(new FillingRes(item));
                }
                if (item.ID == eBuildingAbility.BuildingAbility34)
                    fullTimeAbility = item;
            }

            // The progress bar supports only one or two slots, and without ability 34 no drain
            // rate can be computed. On these early returns noFillingRes keeps its value from the
            // previous call.
            if (!( resItems.Count>0 && resItems.Count <= 2 ) || fullTimeAbility == null)
            {
                Debug.LogError("建筑原料容纳配置错误" + " " + (" building.cfg.ID：") + building.cfg.ID);
                return;
            }
            // A mismatch is logged; with fewer materials than resItems the method stops, since the
            // loop below would index past the end of Materials.
            if (sData.Materials.Count != resItems.Count)
            {
                Debug.LogError("数据数量错误！" + ("building.cfg.ID：") + building.cfg.ID );
                if (sData.Materials.Count < resItems.Count) return;
            }

            noFillingRes = false;
            // Materials are paired with slots by index, so the server order must match the ability
            // order.
            for (int i = 0; i < resItems.Count; i++)
            {
                resItems[i].SetData(fullTimeAbility, sData.Materials[i], sData.Time);
                // A slot holding less than one unit marks the building as lacking material.
                if (sData.Materials[i].Value < 1)
                    noFillingRes = true;
            }

            if(resItems.Count == 1)
            {
                Singleton<CityMain>.Instance.buildingState.topProgressCtrl.SetData1( building.id, resItems[0].resType, resItems[0].sResValue, resItems[0].maxResValue, resItems[0].costSpeed );
            }
            else if(resItems.Count == 2)
            {
                Singleton<CityMain>.Instance.buildingState.topProgressCtrl.SetData2(building.id, resItems[0].resType, resItems[0].sResValue, resItems[0].maxResValue, resItems[0].costSpeed,
                                                                                         resItems[1].resType, resItems[1].sResValue, resItems[1].maxResValue, resItems[1].costSpeed);
            }
            
            SetUIPos(building);
            // For these two building types, the heat display and particle effect are on only while
            // the building is valid and every slot holds material.
            if (building.typeCfg.ID == (int)eBuildingType.BuildingTypeBase || building.typeCfg.ID == (int)eBuildingType.BuildingTypeResourceType14)
            {
                Singleton<CityMain>.Instance.city.heatPic.SetGuoluIsValid(building.id, building.IsValid && !noFillingRes);
                building.EnableEffectParticle(!noFillingRes);
            }
        }

        public void SetUIPos(Building building)
        {
            pos_x = building.pos_x;
            pos_y = building.pos_y;

            // Anchors at the top edge of the footprint (pos_y plus the type's size_y), then adds a
            // type-specific offset.
            Vector3 pos = Entity.GetU3DPos(pos_x, pos_y + building.typeCfg.size_y);
            pos = pos + GetTopUIOffset(building.typeCfg.ID);
            Singleton<CityMain>.Instance.buildingState.topProgressCtrl.SetPos(building.id, pos);
        }

        private Vector3 GetTopUIOffset(int buildingType)
        {
            if (buildingType == (int)eBuildingType.BuildingTypeBase)
                return new Vector3(-0.35f, 3.15f, GameDefine.BuildingStateUI);
            else if (buildingType == (int)eBuildingType.BuildingTypeResourceType14)
                return new Vector3(-0.05f, 2.2f, GameDefine.BuildingStateUI);
            else if (buildingType == (int)eBuildingType.BuildingTypeCanteen)
                return new Vector3(0.15f, 1.05f, GameDefine.BuildingStateUI);
            // Other building types get no offset, including a z of 0 rather than
            // GameDefine.BuildingStateUI.
            return Vector3.zero;
        }
    }

    public class FillingRes
    {
        private BuildingAbility.AbilityItem resFillingAbility = null;

        public int resType = -1;
        public int maxResValue = 0;

        public int sResValue = 0;
        public int maxCostTime = 0;
        public float costSpeed = 0f;
        public int sGetTime = 0;
        public int GetCurRes()
        {
            // Subtracts the amount drained since the snapshot time and clamps at 0. Example:
            // snapshot 300, costSpeed 0.5 per time unit and 100 units elapsed give 300 - 50 = 250.
            int cur = sResValue - (int)(costSpeed * (STime.GetTimeNow() - sGetTime));

            if (cur < 0) cur = 0;

            return cur;
        }

        public FillingRes(BuildingAbility.AbilityItem ablity)
        {
            resFillingAbility = ablity;
            maxResValue = ablity.value_int;
        }

        public void SetData(BuildingAbility.AbilityItem ablity, sResource sRes, int time)
        {
            resType = (int)sRes.Type;
            sResValue = (int)sRes.Value;
            maxCostTime = ablity.value_int;
            // The drain rate is capacity divided by full-drain time, so a full slot empties in
            // exactly maxCostTime. Example: capacity 600 and maxCostTime 3600 give about 0.167 per
            // time unit.
            costSpeed = System.Convert.ToSingle(maxResValue) / maxCostTime;
            sGetTime = time;
        }
    }
}
