/*
 * Singleton that builds the weather world object and, through an every-frame hook, keeps the
 * flakes effect in step with the WeatherState component. When IsAuto is set, it picks a new day or
 * night weather config every 30 seconds. Init must run first, because state, lsCtrl and the day
 * and night config lists are filled there. SetWeather copies one config's levels into WeatherState
 * and passes the resulting day flag to lsCtrl.
 */
using GameWork;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace HotFix_Project
{
    class WeatherSystem : Singleton<WeatherSystem>
    {
        public GameObject gameObject = null;
        private const int DayTimeLong = 30;
        private const float ChangeLightTime = 4;
        public bool IsAuto = false;
        private WeatherState state = null;
        /// <summary>
        /// Reads and writes go straight to the WeatherState component, so using this before Init
        /// throws a NullReferenceException.
        /// </summary>
        public int DayState
        {
            get
            {
                return state.DayState;
            }
            set
            {
                state.DayState = value;
            }
        }
        private int FlakesLevel = 1;
        
        public void Init()
        {
            gameObject = Base.PanelMgr.CreateWorldUI("_main_cityprefab_WeatherSystem", "WeatherSystem", 1);
            gameObject.transform.position = new Vector3(0, 0, GameDefine.WeatherSystemPosz);
            gameObject.SetActive(true);
            state = gameObject.GetComponent<WeatherState>();

            state.ScreenEffect = Base.PanelMgr.CreateEffcet("_main_cityprefab_WeatherSystem", "ScreenEffect").GetComponent<ScreenEffect>();

            lsCtrl = gameObject.GetComponent<LightAndSnowEffectCtrl>();

            GameEnter.AddUpdate(Update);
            // Configs are split by UseGrop: 1 goes to the day list, 2 to the night list, and any
            // other value to neither.
            foreach (WeatherSettingCfg cfg in Base.CfgMgr.WeatherSettingCfg_Map.Values)
            {
                if (cfg.UseGrop == 1) dayCfg.Add(cfg);
                if (cfg.UseGrop == 2) nightCfg.Add(cfg);
            }
        }

        private void Update(float deltaTime)
        {
            if (state != null)
            {
                // Polling lets a change made directly on WeatherState.FlakesLevel load the
                // matching effect prefab on the next frame.
                if (!state.FlakesLevel.Equals(FlakesLevel))
                {
                    SetFlakesLevel(state.FlakesLevel);
                }
            }

            if (IsAuto)
            {
                // Time.deltaTime is the same value GameEnter passes in. Once more than 30 seconds
                // pass, a new weather is chosen and the timer restarts.
                time += Time.deltaTime;
                if (time > DayTimeLong)
                {
                    time = 0;
                    AutoSetWeather();
                }
            }
        }

        public void AutoSetWeather()
        {
            // Server time is cut into 30-unit blocks that alternate day and night. For example, 95
            // / 30 = 3 is odd, so it is night.
            int serverTime = STime.GetTimeNow();
            int dayState = serverTime / DayTimeLong;
            IsDay = dayState % 2 == 0;
            if (IsDay)
            {
                // Random.Range with int arguments excludes the maximum. An empty list gives index
                // 0, and dayCfg[0] then throws.
                int index = UnityEngine.Random.Range(0, dayCfg.Count);
                SetWeather(dayCfg[index], true);
            }
            else
            {
                int index = UnityEngine.Random.Range(0, nightCfg.Count);
                SetWeather(nightCfg[index], true);
            }
        }

        private void SetFlakesLevel(int level)
        {
            FlakesLevel = level;
            state.FlakesLevel = level;
            // A new prefab instance is created for each level change; level 2 loads
            // "FlakesEffect2". Handling the old instance is left to WeatherState.SetFlakes.
            GameObject go = UnityEngine.Object.Instantiate(Base.ResMgr.LoadPrefab("_main_cityprefab_WeatherSystem", "FlakesEffect" + level));
            state.SetFlakes(level, go);
        }

        public void SetWeather(int id, bool _isAuto)
        {
            WeatherSettingCfg cfg = Base.CfgMgr.GetData<WeatherSettingCfg>(id);
            SetWeather(cfg, _isAuto);
        }
        private List<WeatherSettingCfg> dayCfg = new List<WeatherSettingCfg>();
        private List<WeatherSettingCfg> nightCfg = new List<WeatherSettingCfg>();
        public bool IsDay = true;
        public LightAndSnowEffectCtrl lsCtrl = null;
        public void SetWeather(WeatherSettingCfg cfg,bool _isAuto)
        {
            // Resetting time means the next automatic change comes a full 30 seconds after any
            // manual or automatic SetWeather.
            time = 0;
            IsAuto = _isAuto;

            state.DayState = cfg.DayState;
            SetFlakesLevel(cfg.FlakesLevel);
            state.FogLevel = cfg.FogLevel;
            state.ScreenIceLevel = cfg.ScreenIceLevel;
            state.SnowParticleLevel = cfg.SnowParticleLevel;


            // IsDay is recomputed from the config: DayState 1 to 4 counts as day, anything else as
            // night. This can differ from the value AutoSetWeather derived from server time.
            IsDay = state.DayState >= 1 && state.DayState <= 4;
            lsCtrl.SetDay(IsDay);
        }

        private float time = 0;
    }
}
