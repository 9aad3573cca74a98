/*
 * Serves localized text from the configuration table and translates Chinese strings to English
 * through a map that Init builds from the same table. Until Init runs, GetEng returns its input
 * unchanged.
 */
using System.Collections.Generic;
using UnityEngine;

namespace HotFix_Project
{
    public class LocalizationMgr:Singleton<LocalizationMgr>
    {
        public eLanguageType type = eLanguageType.English;
        public Dictionary<string, string> ChToEng_Map = new Dictionary<string, string>();

        public void Init()
        {
            foreach(var item in Base.CfgMgr.localizationCfg_Map)
            {
                localizationCfg cfg = item.Value;
                // A Chinese string seen twice is logged and keeps its first English translation.
                if (!ChToEng_Map.ContainsKey(cfg.Ch))
                {
                    ChToEng_Map.Add(cfg.Ch, cfg.Eng);
                }
                else
                    Debug.LogError("id:" + cfg.ID + "->中文翻译重复:" + cfg.Ch);
            }

        }


        public string GetStr(int id)
        {
            if (!Base.CfgMgr.localizationCfg_Map.ContainsKey(id))
            {
                Debug.LogError("本地化配置不存在!id:" + id);
                // Unlike BaseLocalizeCfg.GetStr, a missing id yields an empty string rather than
                // null.
                return string.Empty;
            }
            localizationCfg cfg = Base.CfgMgr.localizationCfg_Map[id];
            if (type == eLanguageType.English)
                return cfg.Eng;
            return cfg.Ch;
        }

        public string GetEng(string ch)
        {
            // Outside English, and for any string not in the map, the input is returned as is;
            // null or empty input gives an empty string.
            if (type != eLanguageType.English)
                return ch;
            if (string.IsNullOrEmpty(ch))
                return "";
            if (ChToEng_Map.ContainsKey(ch))
            {
                return ChToEng_Map[ch]; ;
            }
            else
                return ch;
        }
    }

}
