/*
 * Turns a building config's semicolon-separated list of ability IDs into AbilityItem objects, then
 * fills each item by position from a matching semicolon-separated value list. While parsing the
 * IDs it records whether the building produces a resource (BuildingAbility18 to 25, mapped to
 * resource types 0 to 7) or fills one (26 to 33). The constructor must run before SetValue,
 * because values are matched to items by index.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using MsgGameClient;

namespace HotFix_Project
{
    /// <summary>
    /// 建筑的功能
    /// </summary>
    public class BuildingAbility : Base
    {
        public class AbilityItem
        {
            public eBuildingAbility ID = eBuildingAbility.BuildingAbilityNone;
            public eAbilityItemType type = eAbilityItemType.None;
            public string name = string.Empty;
            /// <summary>
            /// Building type IDs read from UnShowBuildTypes; for example, '3;5;' gives [3, 5], and
            /// empty pieces are skipped.
            /// </summary>
            public List<int> unShowTypeList = new List<int>();


            public string value_str = string.Empty;
            public int value_int = 0;
            public float value_float = 0;
            public AbilityItem(eBuildingAbility _id)
            {
                ID = _id;
                BuildingAbilityCfg cfg = CfgMgr.GetData<BuildingAbilityCfg>((int)ID);
                if (!string.IsNullOrEmpty(cfg.UnShowBuildTypes))
                {
                    string[] temp = cfg.UnShowBuildTypes.Split(';');
                    for (int i = 0; i < temp.Length; i++)
                    {
                        if (!string.IsNullOrEmpty(temp[i]))
                            unShowTypeList.Add(int.Parse(temp[i]));
                    }
                }
                type = (eAbilityItemType)cfg.Type;
                name = LocalizeMgr.GetStr(cfg.name);
            }

            /// <summary>
            /// The parse depends on the item type from config. desc keeps the raw text, and
            /// Baifengsu parses a float with invariant culture so '0.5' reads the same in every
            /// locale. Any other type must be an integer, or int.Parse throws.
            /// </summary>
            public void SetValue(string value)
            {
                if (type == eAbilityItemType.desc)
                    value_str = value;
                else if (type == eAbilityItemType.Baifengsu)
                    value_float = float.Parse(value, CultureInfo.InvariantCulture);
                else
                    value_int = int.Parse(value);
            }
        }

        public List<AbilityItem> items = new List<AbilityItem>();

        public BuildingAbility(string ability_name, int buildingCfgID)
        {
            IsProductRes = false;
            ResType = -1;
            IsFillingRes = false;
            // IDs must be integers. For example, '18;5;' adds items for abilities 18 and 5, and
            // CheckAbility marks ability 18 as producing resource type 0.
            string[] temp = ability_name.Split(';');
            for (int i = 0; i < temp.Length; i++)
            {
                if (!string.IsNullOrEmpty(temp[i]))
                {
                    eBuildingAbility buildingAbility = (eBuildingAbility)(int.Parse(temp[i]));
                    items.Add(new AbilityItem(buildingAbility));
                    CheckAbility(buildingAbility);
                }
            }
        }

        public void SetValue(string ability_value, int buildingCfgID)
        {
            // Values line up with items by index, so the value list must follow the ID order, and
            // an empty piece still uses up its index. ResProductValue is reset first and ends as
            // the integer value of the last production ability, or 0 if there is none.
            string[] temp = ability_value.Split(';');
            ResProductValue = 0;
            for (int i = 0; i < temp.Length; i++)
            {
                if (!string.IsNullOrEmpty(temp[i]))
                {
                    if (i < items.Count)
                    {
                        items[i].SetValue(temp[i]);
                        if ((int)items[i].ID >= (int)eBuildingAbility.BuildingAbility18 && (int)items[i].ID <= (int)eBuildingAbility.BuildingAbility25)
                            ResProductValue = items[i].value_int;
                    }
                    else
                        UnityEngine.Debug.LogError("ability_value 设值错误！buildingCfgID:" + buildingCfgID);
                }
            }
        }

        /// <summary>
        /// 设置是否可产出资源
        /// </summary>
        public bool IsProductRes
        {
            get;
            private set;
        }

        public int ResType //0~7
        {
            get;
            private set;
        }

        public bool IsFillingRes { get; private set; }

        public int ResProductValue { get; private set; }



        /// <summary>
        /// When several production abilities are present, the last one parsed decides ResType.
        /// </summary>
        private void CheckAbility(eBuildingAbility id)
        {
            if (id == eBuildingAbility.BuildingAbility18)
            {
                ResType = 0;
                IsProductRes = true;
            }
            else if (id == eBuildingAbility.BuildingAbility19)
            {
                ResType = 1;
                IsProductRes = true;
            }
            else if (id == eBuildingAbility.BuildingAbility20)
            {
                ResType = 2;
                IsProductRes = true;
            }
            else if (id == eBuildingAbility.BuildingAbility21)
            {
                ResType = 3;
                IsProductRes = true;
            }
            else if (id == eBuildingAbility.BuildingAbility22)
            {
                ResType = 4;
                IsProductRes = true;
            }
            else if (id == eBuildingAbility.BuildingAbility23)
            {
                ResType = 5;
                IsProductRes = true;
            }
            else if (id == eBuildingAbility.BuildingAbility24)
            {
                ResType = 6;
                IsProductRes = true;
            }
            else if (id == eBuildingAbility.BuildingAbility25)
            {
                ResType = 7;
                IsProductRes = true;
            }
            else if ((int)id >= (int)eBuildingAbility.BuildingAbility26 && (int)id <= (int)eBuildingAbility.BuildingAbility33)
            {
                IsFillingRes = true;
            }
        }


        /// <summary>
        /// Finds the item whose ability ID equals resType + 2; for example, resource type 0 reads
        /// ability 2. Returns 0 when no such item exists or its value was never set.
        /// </summary>
        public int GetResProtected(int resType)
        {
            for (int i = 0; i < items.Count; i++)
            {
                if ((int)items[i].ID == resType + 2)
                    return items[i].value_int;
            }
            return 0;
        }


    }
}
