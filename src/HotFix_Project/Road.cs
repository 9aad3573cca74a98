/*
 * Turns server road entries into road tiles. RoadData holds one road's server record plus working
 * fields, and Road draws it. SetData picks a tile config from which of the four neighbours are
 * roads, decides whether this road carries a light, marks the plot in the city, then draws a
 * random sprite variant with an optional state overlay. Light placement reads the neighbours'
 * haveLight flags, so the order in which roads receive SetData matters.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace HotFix_Project
{
    public class RoadData
    {
        public int ID = 0;
        public MsgGameClient.sRoad sRoad = null;
        public int state = 0;
        public bool haveLight = false; //是否有路灯
        public bool IsValid = false; //可以建筑/生长
        /// <summary>
        /// distance, isCalculat and parent are working fields for path search.
        /// </summary>
        public int distance = -1;//用于寻路
        public bool isCalculat = false;
        public RoadData parent = null;
        public bool isInitial = false;//汽车发车点不可建造

        public RoadData(int _state, MsgGameClient.sRoad _sRoad)
        {
            state = _state;
            sRoad = _sRoad;
            // Uses the same packing as Node.GetID, so it can key the road dictionary.
            ID = Node.GetID(sRoad.PosX, sRoad.PosY);
        }
    }

    class Road: Entity
    {
        /// <summary>
        /// Filled on first access to InitialList and never rebuilt.
        /// </summary>
        static List<int> initialList = null;
        public static List<int> InitialList {
            get {
                if(initialList == null) InitCfg();
                return initialList;
            }
        }
        static void InitCfg()
        {
            initialList = new List<int>();
            var gameCfg = Base.CfgMgr.GetData<GameConfigCfg>(4);
            // Config 4 is 'x,y' pairs separated by ';', so '3,0;4,0' yields IDs 3 and 4, and a
            // repeated pair is dropped.
            var items = gameCfg.Cfg.Split(';');
            for (int i = 0; i < items.Length; i++)
            {
                if (!string.IsNullOrEmpty(items[i]))
                {
                    //添加Node到列表里
                    var parts = items[i].Split(',');
                    var id = Node.GetID(int.Parse(parts[0]), int.Parse(parts[1]));
                    if (!initialList.Contains(id))
                        initialList.Add(id);
                }
            }
        }

        public int ID = 0;
        public RoadTypeCfg cfg;
        private RoadData data;
        SpriteRenderer render;
        SpriteRenderer stateRender = null;

        Light roadLight = null;
        public bool IsValid { get { return data.IsValid; } }

        /// <summary>
        /// Path-search distance, which is -1 as constructed.
        /// </summary>
        public int Dis { get { return data.distance; } }
        public static Transform parentTs = null;
        public Road()
        {
            if (parentTs == null) parentTs = new GameObject("Roads").transform;
            gameObject = new GameObject();
            gameObject.transform.SetParent(parentTs);
            render = gameObject.AddComponent<SpriteRenderer>();
            render.transform.localScale = new Vector3(1.0156f, 1.0156f, 1f);
        }


        /// <summary>
        /// key must exist in dataList, or the indexer throws.
        /// </summary>
        public void SetData(int key, Dictionary<int, RoadData> dataList)
        {
            data = dataList[key];
            // Only a non-zero state creates the overlay, which is drawn behind the road sprite
            // through sortingOrder -1.
            if (data.state != 0 && stateRender == null)
            {
                var go = new GameObject("stateRender");
                go.transform.SetParent(gameObject.transform);
                go.transform.localPosition = Vector3.zero;
                stateRender = go.AddComponent<SpriteRenderer>();
                stateRender.sortingOrder = -1;
            }
            pos_x = data.sRoad.PosX;
            pos_y = data.sRoad.PosY;
            ID = Node.GetID(pos_x, pos_y);
            // Start points come from InitialList and are flagged again on every SetData.
            data.isInitial = InitialList.Contains(ID);
            
            GetRoadTypeCfg(dataList);
            
            // Roads in state 1 leave their plot's state unchanged.
            if(data.state != 1)
                CityMain.Instance.city.SetNodeState(pos_x, pos_y, GameDefine.NodeState_Road);
            Refresh();
        }

        public RoadData GetData()
        {
            return data;
        }

        /// <summary>
        /// Fading applies only to roads whose state is non-zero; state 0 is forced opaque.
        /// </summary>
        public void UpdaeRenderAlpha(float alpha)
        {
            if (data.state != 0)
            {
                render.color = new Color(1, 1, 1, alpha);
            }
            else
            {
                render.color = new Color(1, 1, 1, 1f);
            }
        }
        void GetRoadTypeCfg(Dictionary<int , RoadData> dataList)
        {
            // A neighbour counts if it is in dataList, whether or not it has been drawn yet.
            var left = dataList.ContainsKey(Node.GetID(pos_x - 1, pos_y));
            var top = dataList.ContainsKey(Node.GetID(pos_x, pos_y + 1));
            var right = dataList.ContainsKey(Node.GetID(pos_x + 1, pos_y));
            var bottom = dataList.ContainsKey(Node.GetID(pos_x, pos_y - 1));

            // Entry 9 is the fallback when no pattern matches, and the scan assumes the keys run
            // from 1 to Count.
            var cfg = Base.CfgMgr.RoadTypeCfg_Map[9];
            for (int i = 0; i < Base.CfgMgr.RoadTypeCfg_Map.Count; i++)
            {
                var item = Base.CfgMgr.RoadTypeCfg_Map[i + 1];
                if (item.leftTranslate == left && item.topTranslate == top && item.rightTranslate == right && item.buttomTranslate == bottom)
                {
                    cfg = item;
                    break;
                }
            }
            this.cfg = cfg;

            // A tile that can carry a light is lit only when none of its neighbours is lit yet.
            // For three such roads in a row handled left to right, the result is lit, unlit, lit.
            if (string.IsNullOrEmpty(cfg.LightAbName))
            {
                dataList[Node.GetID(pos_x, pos_y)].haveLight = false;
            }
            else
            {
                if ((left && dataList[Node.GetID(pos_x - 1, pos_y)].haveLight) ||
                     (top && dataList[Node.GetID(pos_x, pos_y + 1)].haveLight) ||
                     (right && dataList[Node.GetID(pos_x + 1, pos_y)].haveLight) ||
                     (bottom && dataList[Node.GetID(pos_x, pos_y - 1)].haveLight))
                {
                    dataList[Node.GetID(pos_x, pos_y)].haveLight = false;
                }
                else dataList[Node.GetID(pos_x, pos_y)].haveLight = true;
            }

        }

        public void Refresh()
        {
            var v3 = GetU3DPos(pos_x + 0.5f, pos_y + 0.5f);
            gameObject.name = pos_x + "_" + pos_y;
            // The tile sits at the plot centre.
            Posotion = v3;
            // The upper bound of Range is exclusive, so spriteCount + 1 lets every variant appear.
            int i = UnityEngine.Random.Range(1, cfg.spriteCount + 1);
            // Variants above 3 leave the previous sprite in place.
            if (i == 1)
                render.sprite = Base.ResMgr.LoadSprite(cfg.abName, cfg.sprite1);
            else if (i == 2)
                render.sprite = Base.ResMgr.LoadSprite(cfg.abName, cfg.sprite2);
            else if (i == 3)
                render.sprite = Base.ResMgr.LoadSprite(cfg.abName, cfg.sprite3);
            // Clears any fade set by UpdaeRenderAlpha.
            render.color = new Color(1, 1, 1, 1);
            if (stateRender != null)
            {
                if (data.state == 1)
                    stateRender.sprite = Base.ResMgr.LoadSprite(cfg.abName, "lu_ditu01");
                else if (data.state == 2)
                    stateRender.sprite = Base.ResMgr.LoadSprite(cfg.abName, "lu_ditu02");
                else
                {
                    // For any other state the overlay object is removed and is recreated only by
                    // SetData.
                    UnityEngine.Object.Destroy(stateRender.gameObject);
                    stateRender = null;
                }
            }
        }

        void RefreshLight()
        {
            if (!data.haveLight)
            {
                if (roadLight != null)
                {
                    roadLight.Destory();
                    roadLight = null;
                }
            }
            else
            {
                LightType type = LightType.None;
                // Only these two prefab names map to a light type, and any other name creates no
                // light.
                if (cfg.lightPrefabName == "RoadLight_x") type = LightType.RoadLightX;
                else if (cfg.lightPrefabName == "RoadLight_y") type = LightType.RoadLightY;
                if (type != LightType.None)
                {
                    // An existing light is reused, and its prefab is rebuilt only when the type
                    // differs. New lights are placed under Building.parentTs.
                    if (roadLight == null) roadLight = new Light(Building.parentTs, pos_x, pos_y);
                    LightData ld = new LightData();
                    ld.abName = cfg.LightAbName;
                    ld.prefabName = cfg.lightPrefabName;
                    roadLight.SetData(ld, type);
                }
            }
        }
    }
}
