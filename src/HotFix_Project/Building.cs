/*
 * Builds and keeps the scene objects for one city building from server data. The constructor loads
 * the config rows, instantiates the prefab and an optional base prefab, finds the child renderers,
 * and registers them with the weather and resource systems. SetData then applies each new data
 * snapshot in this order: clear the old board footprint, write position and heat, choose the
 * bubble and sprite, mark the new footprint, and Refresh snow, particles, level badge and
 * placement. SetLevelUp and RefreshYinLeiState change the bubble state between snapshots.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MsgGameClient;
using GameWork;

namespace HotFix_Project
{
    public class Building : Entity
    {
        /// <summary>
        /// Created by the first Building constructed and shared by all later ones, so every
        /// building and every base object sits under one of these two roots.
        /// </summary>
        public static Transform parentTs = null;
        public static Transform dp_parentTs = null;
        public int id;
        public BuildingTypeCfg typeCfg;
        public BuildingCfg cfg;
        public BuildingCfg nextCfg;
        public sBuilding data;
        public SpriteRenderer render;
        public SpriteRenderer lightRender;
        public SpriteRenderer snowRender;
        public SpriteRenderer levelRender;
        Vector3 renderPos;
        public bool IsValid
        {
            get { return data.IsValid; }
        }
        GameWork.HeatEnergyPicture heatPic { get { return Singleton<CityMain>.Instance.city.heatPic; } }
        public BuildingAbility ability = null;
        //TopBubble 顶部提示
        public eTopBubbleType topBubbleType = eTopBubbleType.None;
        //LevelUp 升级动画
        public bool isLevelUp = false;
        public bool isNeedFixed = false;
        /// <summary>
        /// Countdown set by RefreshYinLeiState. A value of 0 lets a Ylt-type building show the
        /// YinLei bubble.
        /// </summary>
        private int yinLeiTime = 0;

        private Transform tsEffectParticle = null;
        private List<ParticleSystem> effectParticleList = null;
        private GameObject dp_gameObject = null;
        private GameObject effectNeedFixed = null;
        /// <summary>
        /// Set when an upgrade finishes through SetLevelUp(false) and cleared when one starts.
        /// While it is true, the level-0 placeholder sprite is not shown.
        /// </summary>
        private bool leveUpEnd = false;
        private BuildEffect buildEffect = null;
        // 积雪量
        public bool isSnow = false;

        /// <summary>
        /// The constructor does not place the object; SetData must follow to set the position,
        /// footprint and sprite. For a level-0 building the ability is built from the next level's
        /// config, so nextCfg must exist whenever Level is 0.
        /// </summary>
        public Building(sBuilding _data)
        {
            if (parentTs == null)
                parentTs = new GameObject("Buildings").transform;
            if (dp_parentTs == null)
                dp_parentTs = new GameObject("dp_Buildings").transform;
            data = _data;
            id = data.Id;
            cfg = CfgMgr.GetData<BuildingCfg>(data.CfgId);
            if (cfg.NextId != 0)
                nextCfg = CfgMgr.GetData<BuildingCfg>(cfg.NextId);

            typeCfg = CfgMgr.GetData<BuildingTypeCfg>(cfg.Type);
            gameObject = GameObject.Instantiate(ResMgr.LoadPrefab(typeCfg.abName_prefab, typeCfg.prefabName));
            gameObject.transform.SetParent(parentTs);
            // The base prefab is optional. Its bundle is the building bundle name plus 'dipan',
            // and its asset is 'dp_' plus the prefab name; when it is missing, no base object is
            // made.
            var dip = ResMgr.LoadPrefab(typeCfg.abName_prefab + "dipan", "dp_" + typeCfg.prefabName);
            if (dip != null)
            {
                dp_gameObject = GameObject.Instantiate(dip);
                dp_gameObject.transform.SetParent(dp_parentTs);
            }

            // The prefab must contain children named sprit, sprit_light, sprit_snow and
            // sprit_ranknumber, otherwise GetComponent is called on null. effect_particle is
            // optional and starts inactive.
            render = gameObject.transform.Find("sprit").GetComponent<SpriteRenderer>();
            renderPos = render.transform.localPosition;
            lightRender = gameObject.transform.Find("sprit_light").GetComponent<SpriteRenderer>();
            snowRender = gameObject.transform.Find("sprit_snow").GetComponent<SpriteRenderer>();
            levelRender = gameObject.transform.Find("sprit_ranknumber").GetComponent<SpriteRenderer>();
            tsEffectParticle = gameObject.transform.Find("effect_particle");
            if (tsEffectParticle != null)
            {
                tsEffectParticle.gameObject.SetActive(false);
                effectParticleList = new List<ParticleSystem>();
                effectParticleList.AddRange(tsEffectParticle.GetComponentsInChildren<ParticleSystem>());
            }

            levelRender.gameObject.SetActive(true);

            // 资源初始化
            if (cfg.Level == 0)
                ability = new BuildingAbility(nextCfg.ability_name, nextCfg.ID);
            else
                ability = new BuildingAbility(cfg.ability_name, cfg.ID);

            Singleton<WeatherSystem>.Instance.lsCtrl.AddBuildRenders(id, lightRender, snowRender);
            // Resource-producing buildings are registered here once, including level-0 ones
            // through the next level's ability.
            if (IsResBuilding())
            {
                Singleton<CityMain>.Instance.buildingState.AddResBuilding(this);
            }
        }
        public void SetData(sBuilding _data)
        {
            data = _data;
            cfg = CfgMgr.GetData<BuildingCfg>(data.CfgId);
            if (cfg.NextId != 0)
                nextCfg = CfgMgr.GetData<BuildingCfg>(cfg.NextId);
            else
                nextCfg = null;
            id = data.Id;
            // Ability values are only filled in from level 1 up, so a level-0 building keeps its
            // items at their default values.
            if (cfg.Level > 0)
            {
                ability.SetValue(cfg.ability_value, cfg.ID);
            }
            // Order matters: the footprint is cleared while pos_x and pos_y still hold the
            // previous position, then the new position is written and SetNodeState marks the new
            // footprint. typeCfg is not reloaded, so the footprint size stays the one set by the
            // constructor.
            SetNodeStateEmpty();
            pos_x = data.PosX;
            pos_y = data.PosY;
            gameObject.name = data.Id + "_" + pos_x + "_" + pos_y;
            heatPic.SetHeatData(data.Id, cfg.Type, pos_x, pos_y, data.HeatEnergyLevel, cfg.Level, render);
            SetBubbleType();
            SetNodeState();
            Refresh();
        }
        /// <summary>
        /// 设置这个建筑的气泡显示类型(影响图片显示)
        /// </summary>
        void SetBubbleType()
        {
            // Bubbles are checked in priority order: a missing road comes before an unbuilt level
            // 0, which comes before an idle Ylt building. An ongoing upgrade suppresses the last
            // two.
            if (!data.IsValid)
                topBubbleType = eTopBubbleType.NeedRoad;
            else if (cfg.Level == 0 && !isLevelUp)
                topBubbleType = eTopBubbleType.NeedBuild;
            else if (typeCfg.ID == (int)eBuildingType.BuildingTypeYlt && yinLeiTime == 0 && !isLevelUp)
                topBubbleType = eTopBubbleType.YinLei;
            else
                topBubbleType = eTopBubbleType.None;
            // The construction-site sprite jianzhu_diji_<size_x> is shown, moved by
            // GetBuildImagePos, only for a level-0 building other than id 1 that has a bubble and
            // has not just finished upgrading. Otherwise the real sprite is shown at its saved
            // prefab position.
            if (cfg.Level == 0 && data.Id != 1 && topBubbleType != eTopBubbleType.None && !leveUpEnd)
            {
                render.sprite = ResMgr.LoadSprite(typeCfg.abName, "jianzhu_diji_" + typeCfg.size_x.ToString());
                render.transform.localPosition = GetBuildImagePos();
            }
            else
            {
                render.sprite = ResMgr.LoadSprite(typeCfg.abName, typeCfg.spriteName);
                render.transform.localPosition = renderPos;
            }
        }

        Vector3 GetBuildImagePos()
        {
            if (typeCfg.size_x == 2)
                return new Vector3(2.5f, 0.43f, 0f);
            else
                return new Vector3(1.35f, 0.06f, 0f);
        }
        /// <summary>
        /// 设置这个建筑是否在升级
        /// </summary>
        /// <param name="value"></param>
        public void SetLevelUp(bool value)
        {
            // The early return keeps the effect paired with the state: isLevelUp starts false, so
            // buildEffect is always created by a true call before a false call destroys it.
            if (isLevelUp == value)
                return;
            isLevelUp = value;
            if (isLevelUp)
            {
                leveUpEnd = false;
                buildEffect = new BuildEffect(this);
            }
            else
            {
                leveUpEnd = true;
                buildEffect.Destory();
                buildEffect = null;
            }
            SetBubbleType();
        }
        /// <summary>
        /// 刷新这个建筑的引雷状态
        /// </summary>
        /// <param name="_time">引雷倒计时,如果为0则引雷不生效</param>
        public void RefreshYinLeiState(int _time)
        {
            yinLeiTime = _time;
            SetBubbleType();
        }

        public void PlayLeveupEffect()
        {
            var go = GameObject.Instantiate(ResMgr.LoadPrefab("_main_animprefab_buildeffect", "eff_BuildingComplete" + typeCfg.size_x));
            go.transform.position = gameObject.transform.position;
        }

        /// <summary>
        /// 把这个建筑占用的棋盘节点设为这个建筑
        /// </summary>
        void SetNodeState()
        {
            // Marks every node from (pos_x, pos_y) to (pos_x+size_x-1, pos_y+size_y-1) with this
            // building's id; for example, a 2x2 building at (3,4) fills (3,4), (4,4), (3,5) and
            // (4,5).
            for (int y = 0; y < typeCfg.size_y; y++)
            {
                for (int x = 0; x < typeCfg.size_x; x++)
                {
                    Singleton<CityMain>.Instance.city.SetNodeState(pos_x + x, pos_y + y, id);
                }
            }

        }
        public void SetNodeStateEmpty()
        {
            for (int y = 0; y < typeCfg.size_y; y++)
            {
                for (int x = 0; x < typeCfg.size_x; x++)
                {
                    // Freed nodes of a resource building type are set back to the type's ID rather
                    // than to 0.
                    if (ResBuilding.Mgr.IsResBuilding(typeCfg.ID))
                        Singleton<CityMain>.Instance.city.SetNodeState(pos_x + x, pos_y + y, typeCfg.ID);
                    else
                        Singleton<CityMain>.Instance.city.SetNodeState(pos_x + x, pos_y + y, 0);
                }
            }
        }

        /// <summary>
        /// 设置渲染显示
        /// </summary>
        public void Refresh()
        {
            // A heat energy level of 4 or more counts as snowed in. The snow sprite is only
            // switched on here, and only for built buildings with level > 0.
            isSnow = data.HeatEnergyLevel >= 4;

            if (isSnow && !snowRender.gameObject.activeSelf && cfg.Level > 0)
                snowRender.gameObject.SetActive(true);
            Singleton<WeatherSystem>.Instance.lsCtrl.SetBuildingSnow(id, isSnow, Singleton<GameMain>.Instance.bInit);
            // The base and type 71 (Zhidu) keep their particles whatever the snow state;
            // other buildings stop them while snowed in.
            if (typeCfg.ID != (int)eBuildingType.BuildingTypeBase && typeCfg.ID != (int)eBuildingType.BuildingTypeResourceType14)
            {
                EnableEffectParticle(!isSnow);
            }

            // The badge sprite is RankNumber_<level>, for example RankNumber_3 for level 3.
            levelRender.sprite = ResMgr.LoadSprite("_main_cityres_buildingstate", "RankNumber_" + cfg.Level.ToString());
            Vector3 v3 = Entity.GetU3DPos(pos_x, pos_y);
            float x = v3.x, z = v3.y;
            // With UsePosz the depth is -(pos_x + size_x - pos_y/1000), so a wider building or one
            // further along x gets a more negative z, and pos_y only breaks ties. Example:
            // position (10,5) with size_x 2 gives x 20.8, y -3.25 and z -(12 - 0.005) = -11.995.
            if (UsePosz)
                v3 = new Vector3(x, z, -(pos_x + typeCfg.size_x - (pos_y) / 1000f));
            else
                v3 = new Vector3(x, z, 0);
            Posotion = v3;
            if (dp_gameObject != null)
                dp_gameObject.transform.position = new Vector3(x, z, -10);
        }

        public SpriteRenderer Light
        {
            get { return lightRender; }
        }

        public Vector3 CenterPos
        {
            get { return render.transform.position; }
        }

        /// <summary>
        /// 是否是可产出资源的建筑
        /// </summary>
        /// <returns></returns>
        public bool IsResBuilding()
        {
            if (ability == null)
                return false;
            return ability.IsProductRes;
        }

        public int GetResType()
        {
            if (ability == null)
                return -1;
            return ability.ResType;
        }

        public void EnableEffectParticle(bool enable)
        {
            if (effectParticleList == null || tsEffectParticle == null)
                return;
            // Disabling only stops the particle systems and leaves the effect_particle object
            // active. Enabling first activates the object, because it starts inactive, then plays
            // each system.
            if (!enable)
            {
                for (int i = 0; i < effectParticleList.Count; i++)
                {
                    if (effectParticleList[i] != null)
                        effectParticleList[i].Stop();
                    else
                        Debug.Log("特效为空" + effectParticleList[i]);
                }
            }
            else
            {
                tsEffectParticle.gameObject.SetActive(true);
                for (int i = 0; i < effectParticleList.Count; i++)
                {
                    if (effectParticleList[i] != null)
                        effectParticleList[i].Play();
                    else
                        Debug.Log("特效为空" + effectParticleList[i]);
                }
            }
        }
        public void PlayJisuFailedEffect()
        {
            var obj = ResMgr.LoadPrefab("_main_effectprefab", "eff_jiasushibai");
            var go = GameObject.Instantiate(obj);
            go.transform.position = Posotion;
        }

        public void EnabelNeedFixed(bool value)
        {
            isNeedFixed = value;
            // The debuff effect is created on the first true call and kept afterwards; later calls
            // only toggle it. It is placed at the building's position when it is created.
            if (effectNeedFixed == null && isNeedFixed)
            {
                var obj = ResMgr.LoadPrefab("_main_effectprefab", "eff_jiasushibai_debuff");
                effectNeedFixed = GameObject.Instantiate(obj);
                effectNeedFixed.transform.position = Posotion;
            }
            if (effectNeedFixed != null)
                effectNeedFixed.gameObject.SetActive(isNeedFixed);
        }

        /// <summary>
        /// Upgrade effect owned by a Building between SetLevelUp(true) and SetLevelUp(false). Its
        /// prefab is BuildEffect&lt;size_x&gt;, for example BuildEffect2, and it is parented to the
        /// building with a reset local transform.
        /// </summary>
        class BuildEffect
        {
            const string abName = "_main_animprefab_buildeffect";
            const string assetName = "BuildEffect";
            Building building;
            public GameObject obj = null;
            public BuildEffect(Building _building)
            {
                building = _building;
                Init(GameObject.Instantiate(ResMgr.LoadPrefab(abName, assetName + _building.typeCfg.size_x)));
            }

            void Init(GameObject go)
            {
                obj = go;
                go.transform.SetParent(building.gameObject.transform);
                go.transform.localPosition = Vector3.zero;
                go.transform.localRotation = Quaternion.identity;
                go.transform.localScale = Vector3.one;
                go.name = assetName + building.typeCfg.size_x;
            }

            public void Destory()
            {
                obj.SetActive(false);
                GameObject.Destroy(obj);
            }
        }
    }
}
