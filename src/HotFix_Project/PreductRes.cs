/*
 * Floating label over a producing building that shows its output figure and resource icon. The
 * constructor instantiates the prefab under the static parentTs and adds the label to the static
 * items list. SetData takes the second ';' field of the building's ability_value, scales it by the
 * heat-energy factor from GameConfigCfg 9, and for resource type 7 also scales it by the
 * population fill ratio capped at 1.
 */
using MsgGameClient;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


namespace HotFix_Project
{
    public class PreductRes : Base
    {
        const string abName = "_main_cityprefab_worldui";
        const string assetName = "PreductRes";

        public static Transform parentTs { get; set; }
        public int id { get; private set; }
        public GameObject obj = null;
        private Image iamgeIcon = null;
        private ImageText imageText = null;

        MsgPlayerData5Res userData = null;
        GameConfigCfg engerCfg = null;
        List<int> engers = null;

        public static List<PreductRes> items = new List<PreductRes>();

        public PreductRes()
        {
            Init(Object.Instantiate<GameObject>(ResMgr.LoadPrefab(abName, assetName)));
        }
        void Init(GameObject go)
        {
            obj = go;
            go.transform.SetParent(parentTs);
            go.transform.localPosition = Vector3.zero;
            go.transform.localRotation = Quaternion.identity;
            go.transform.localScale = Vector3.one;

            id = items.Count;
            go.name = assetName + id;

            items.Add(this);

            imageText = obj.transform.Find("ImageText").GetComponent<ImageText>();
            iamgeIcon = obj.transform.Find("ImageIcon").GetComponent<Image>();
        }

        public void SetData(Building building)
        {
            string[] cfgs = building.cfg.ability_value.Split(';');
            // An ability_value with no ';' leaves the label as it was.
            if (cfgs.Length > 1)
            {
                // Config 9 is parsed once per instance into integers. It is indexed by
                // HeatEnergyLevel − 1, so level 1 reads the first entry.
                if (engerCfg == null)
                {
                    engerCfg = CfgMgr.GetData<GameConfigCfg>(9);
                    engers = new List<int>();
                    string[] strSplit = engerCfg.Cfg.Split(';');
                    for (int i = 0; i < strSplit.Length; i++)
                        engers.Add(int.Parse(strSplit[i]));
                }
                userData = Msgs.GetMsg<MsgPlayerData5Res>();
                // Integer arithmetic truncates. For example, a base of 1200 with factor 300 gives
                // 1200 × 300 / 36000 = 10.
                int value = System.Convert.ToInt32(cfgs[1]) * engers[building.data.HeatEnergyLevel - 1] / 36000;
                if (building.GetResType() == 7)
                {
                    float p = 1f;

                    // The population ratio is capped at 1. At 50 of 100 people, a value of 10
                    // becomes 5 after rounding.
                    p = ((float)userData.Population / (float)userData.PopulationMax) >= 1f ? 1f : (float)userData.Population / (float)userData.PopulationMax; ;

                    value = (int)System.Math.Round(value * p);
                }

                imageText.text = value.ToString();
                // Positioned at a fixed offset up and to the right of the building's own object.
                obj.transform.position = building.gameObject.transform.position + new Vector3(0.85f, 1.1f, 0);

                iamgeIcon.sprite = ResMgr.LoadSprite("_main_cityres_buildingstate", "ziyuan0" + building.GetResType());
            }
        }

    }
}
