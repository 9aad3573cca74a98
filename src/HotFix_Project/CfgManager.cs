/*
 * Loads every JSON configuration table into a per-type map keyed by ID and serves typed lookups
 * from them. Init starts the LoadAll coroutine, which calls LoadCfg once per table type. LoadCfg
 * reads the JSON text, either from disk or from an asset bundle, and maps each array element to a
 * record. LoadAll copies the records into the matching public map, registers that map in cfgDicts
 * so GetData can find it, and waits a frame before the next table. isLoadAll turns true only after
 * the last table is registered, so callers should check it before relying on any lookup.
 */
using System; 
using System.Collections;
using System.Collections.Generic; 
using System.IO;
using GameWork;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace HotFix_Project
{
    public class CfgManager : Singleton<CfgManager>
    {
        /// <summary>
        /// Set only at the end of LoadAll. While it is false, some tables may already answer
        /// GetData and others not yet.
        /// </summary>
        public bool isLoadAll = false;
        /// <summary>
        /// Maps each record type to its *_Map dictionary, seen through the non-generic IDictionary
        /// so GetData can index any table by a boxed int. An entry is added only once its map has
        /// been fully filled.
        /// </summary>
        Dictionary<Type, IDictionary> cfgDicts = new Dictionary<Type, IDictionary>();
		/// <summary>
		/// Each public map is keyed by the record's ID. The map exists from construction but stays
		/// empty until LoadAll reaches its table.
		/// </summary>
		public Dictionary<int,BigNodeCfg> BigNodeCfg_Map= new Dictionary<int,BigNodeCfg>(); 
		public Dictionary<int,BuildingCfg> BuildingCfg_Map= new Dictionary<int,BuildingCfg>(); 
		public Dictionary<int,BuildingAbilityCfg> BuildingAbilityCfg_Map= new Dictionary<int,BuildingAbilityCfg>(); 
		public Dictionary<int,BuildingActionCfg> BuildingActionCfg_Map= new Dictionary<int,BuildingActionCfg>(); 
		public Dictionary<int,BuildingTypeCfg> BuildingTypeCfg_Map= new Dictionary<int,BuildingTypeCfg>(); 
		public Dictionary<int,BuildingUnlockCfg> BuildingUnlockCfg_Map= new Dictionary<int,BuildingUnlockCfg>(); 
		public Dictionary<int,GameConfigCfg> GameConfigCfg_Map= new Dictionary<int,GameConfigCfg>(); 
		public Dictionary<int,ItemCfg> ItemCfg_Map= new Dictionary<int,ItemCfg>(); 
		public Dictionary<int,localizationCfg> localizationCfg_Map= new Dictionary<int,localizationCfg>(); 
		public Dictionary<int,MsgErrorCodeCfg> MsgErrorCodeCfg_Map= new Dictionary<int,MsgErrorCodeCfg>(); 
		public Dictionary<int,ResBuildingTypeCfg> ResBuildingTypeCfg_Map= new Dictionary<int,ResBuildingTypeCfg>(); 
		public Dictionary<int,RoadTypeCfg> RoadTypeCfg_Map= new Dictionary<int,RoadTypeCfg>(); 
		public Dictionary<int,SoldierCfg> SoldierCfg_Map= new Dictionary<int,SoldierCfg>(); 
		public Dictionary<int,TaskChapterCfg> TaskChapterCfg_Map= new Dictionary<int,TaskChapterCfg>(); 
		public Dictionary<int,TaskConditionCfg> TaskConditionCfg_Map= new Dictionary<int,TaskConditionCfg>(); 
		public Dictionary<int,TaskRewardCfg> TaskRewardCfg_Map= new Dictionary<int,TaskRewardCfg>(); 
		public Dictionary<int,WeatherSettingCfg> WeatherSettingCfg_Map= new Dictionary<int,WeatherSettingCfg>(); 

        /// <summary>
        /// Finds the map for T in cfgDicts, then the record with this ID. If either is missing, for
        /// example because the table has not loaded yet or the ID is absent, it logs an error and
        /// returns default(T), which is null for a class record.
        /// </summary>
        public T GetData<T>(int id)
        {
            // IDictionary.Contains checks keys, so the int is boxed and compared against the int
            // keys of the registered Dictionary<int, T>.
            if (cfgDicts.ContainsKey(typeof(T)) && cfgDicts[typeof(T)].Contains(id))
                return (T)cfgDicts[typeof(T)][id];
            else
            {
                Debug.LogError(typeof(T).ToString() + "读取id = " + id + "失败");
                return default(T);
            }
        }

        /// <summary>
        /// Returns the records of one table, in the same order as the JSON array. On a parse error
        /// it returns only the rows mapped before the failure. Errors from reading the file or
        /// loading the asset sit outside the try block, so they reach the caller.
        /// </summary>
        public List<T> LoadCfg<T>()
        {
            string cfgName = typeof(T).ToString();
            // Any "Type: " text is removed from the type's string form, and what remains is used
            // both as the JSON file name and as the asset name in the bundle.
            cfgName = cfgName.Replace("Type: ", "");

            var temp = "";
            // In the editor the table is read straight from the project's TextsCfg folder. In a
            // player build it comes from the "_main_textscfg" bundle through ResMgr.
            if (Application.isEditor)
                temp = File.ReadAllText(Application.dataPath + "/GameWork/Res/_Main/TextsCfg/" + cfgName + ".json");
            else
                temp = ResMgr.LoadAsset<TextAsset>("_main_textscfg", cfgName).text;
 
            List<T> list = new List<T>();
            // Declared outside the try block so the catch can report which array index failed. If
            // c is 0, either the first row failed or the top-level parse itself failed.
            var c = 0;
            try
            {
                var data = LitJson.JsonMapper.ToObject(temp);
                for (c = 0; c < data.Count; c++)
                {
                    // Each element is turned back into JSON text and mapped again as T, so every
                    // row is converted on its own and the failing index stays known.
                    T t = LitJson.JsonMapper.ToObject<T>(data[c].ToJson());
                    list.Add(t);
                }
            }
            catch (Exception e)
            {
                // The error is only logged, so a broken table gives a short list rather than an
                // exception, and LoadAll goes on with the next table.
                Debug.LogError("配置解析错误：" + cfgName + " line: " + c + "-->" + e.ToString());
            }

            return list;
        }
  
        /// <summary>
        /// CfgManager cannot start a coroutine by itself, so it uses the GameManager singleton to
        /// run LoadAll. Calling Init twice would make cfgDicts.Add throw on the second run.
        /// </summary>
        public void Init()
        { 
            SingletonBehaviour<GameManager>.Instance.StartCoroutine(LoadAll());
        }

        /// <summary>
        /// Loads the tables one at a time in a fixed order. Each block loads its list, fills its
        /// map, registers the map and then yields, so that loading is spread across frames.
        /// </summary>
        IEnumerator LoadAll()
        {
			List<BigNodeCfg> BigNodeCfg_List = LoadCfg<BigNodeCfg>();
			foreach (BigNodeCfg data in BigNodeCfg_List)
			{
				// If two rows share an ID, the first one stays and the later one is logged and
				// dropped. For example, rows with IDs 1, 2 and 1 leave two entries, and the second
				// row with ID 1 is never stored.
				if (BigNodeCfg_Map.ContainsKey(data.ID)) Debug.LogError("配置表BigNodeCfg 已经存在ID："+data.ID);
				else BigNodeCfg_Map.Add(data.ID, data);
			}
			// Dictionary.Add throws if this type is already registered, so each table must be
			// registered exactly once.
			cfgDicts.Add(typeof(BigNodeCfg), BigNodeCfg_Map);
            // Waits until the end of the current frame, so each table's parsing runs in its own
            // frame instead of all tables blocking a single frame.
            yield return new WaitForEndOfFrame();
			List<BuildingCfg> BuildingCfg_List = LoadCfg<BuildingCfg>();
			foreach (BuildingCfg data in BuildingCfg_List)
			{
				if (BuildingCfg_Map.ContainsKey(data.ID)) Debug.LogError("配置表BuildingCfg 已经存在ID："+data.ID);
				else BuildingCfg_Map.Add(data.ID, data);
			}
			cfgDicts.Add(typeof(BuildingCfg), BuildingCfg_Map);
            yield return new WaitForEndOfFrame();
			List<BuildingAbilityCfg> BuildingAbilityCfg_List = LoadCfg<BuildingAbilityCfg>();
			foreach (BuildingAbilityCfg data in BuildingAbilityCfg_List)
			{
				if (BuildingAbilityCfg_Map.ContainsKey(data.ID)) Debug.LogError("配置表BuildingAbilityCfg 已经存在ID："+data.ID);
				else BuildingAbilityCfg_Map.Add(data.ID, data);
			}
			cfgDicts.Add(typeof(BuildingAbilityCfg), BuildingAbilityCfg_Map);
            yield return new WaitForEndOfFrame();
			List<BuildingActionCfg> BuildingActionCfg_List = LoadCfg<BuildingActionCfg>();
			foreach (BuildingActionCfg data in BuildingActionCfg_List)
			{
				if (BuildingActionCfg_Map.ContainsKey(data.ID)) Debug.LogError("配置表BuildingActionCfg 已经存在ID："+data.ID);
				else BuildingActionCfg_Map.Add(data.ID, data);
			}
			cfgDicts.Add(typeof(BuildingActionCfg), BuildingActionCfg_Map);
            yield return new WaitForEndOfFrame();
			List<BuildingTypeCfg> BuildingTypeCfg_List = LoadCfg<BuildingTypeCfg>();
			foreach (BuildingTypeCfg data in BuildingTypeCfg_List)
			{
				if (BuildingTypeCfg_Map.ContainsKey(data.ID)) Debug.LogError("配置表BuildingTypeCfg 已经存在ID："+data.ID);
				else BuildingTypeCfg_Map.Add(data.ID, data);
			}
			cfgDicts.Add(typeof(BuildingTypeCfg), BuildingTypeCfg_Map);
            yield return new WaitForEndOfFrame();
			List<BuildingUnlockCfg> BuildingUnlockCfg_List = LoadCfg<BuildingUnlockCfg>();
			foreach (BuildingUnlockCfg data in BuildingUnlockCfg_List)
			{
				if (BuildingUnlockCfg_Map.ContainsKey(data.ID)) Debug.LogError("配置表BuildingUnlockCfg 已经存在ID："+data.ID);
				else BuildingUnlockCfg_Map.Add(data.ID, data);
			}
			cfgDicts.Add(typeof(BuildingUnlockCfg), BuildingUnlockCfg_Map);
            yield return new WaitForEndOfFrame();
			List<GameConfigCfg> GameConfigCfg_List = LoadCfg<GameConfigCfg>();
			foreach (GameConfigCfg data in GameConfigCfg_List)
			{
				if (GameConfigCfg_Map.ContainsKey(data.ID)) Debug.LogError("配置表GameConfigCfg 已经存在ID："+data.ID);
				else GameConfigCfg_Map.Add(data.ID, data);
			}
			cfgDicts.Add(typeof(GameConfigCfg), GameConfigCfg_Map);
            yield return new WaitForEndOfFrame();
			List<ItemCfg> ItemCfg_List = LoadCfg<ItemCfg>();
			foreach (ItemCfg data in ItemCfg_List)
			{
				if (ItemCfg_Map.ContainsKey(data.ID)) Debug.LogError("配置表ItemCfg 已经存在ID："+data.ID);
				else ItemCfg_Map.Add(data.ID, data);
			}
			cfgDicts.Add(typeof(ItemCfg), ItemCfg_Map);
            yield return new WaitForEndOfFrame();
			List<localizationCfg> localizationCfg_List = LoadCfg<localizationCfg>();
			foreach (localizationCfg data in localizationCfg_List)
			{
				if (localizationCfg_Map.ContainsKey(data.ID)) Debug.LogError("配置表localizationCfg 已经存在ID："+data.ID);
				else localizationCfg_Map.Add(data.ID, data);
			}
			cfgDicts.Add(typeof(localizationCfg), localizationCfg_Map);
            yield return new WaitForEndOfFrame();
			List<MsgErrorCodeCfg> MsgErrorCodeCfg_List = LoadCfg<MsgErrorCodeCfg>();
			foreach (MsgErrorCodeCfg data in MsgErrorCodeCfg_List)
			{
				if (MsgErrorCodeCfg_Map.ContainsKey(data.ID)) Debug.LogError("配置表MsgErrorCodeCfg 已经存在ID："+data.ID);
				else MsgErrorCodeCfg_Map.Add(data.ID, data);
			}
			cfgDicts.Add(typeof(MsgErrorCodeCfg), MsgErrorCodeCfg_Map);
            yield return new WaitForEndOfFrame();
			List<ResBuildingTypeCfg> ResBuildingTypeCfg_List = LoadCfg<ResBuildingTypeCfg>();
			foreach (ResBuildingTypeCfg data in ResBuildingTypeCfg_List)
			{
				if (ResBuildingTypeCfg_Map.ContainsKey(data.ID)) Debug.LogError("配置表ResBuildingTypeCfg 已经存在ID："+data.ID);
				else ResBuildingTypeCfg_Map.Add(data.ID, data);
			}
			cfgDicts.Add(typeof(ResBuildingTypeCfg), ResBuildingTypeCfg_Map);
            yield return new WaitForEndOfFrame();
			List<RoadTypeCfg> RoadTypeCfg_List = LoadCfg<RoadTypeCfg>();
			foreach (RoadTypeCfg data in RoadTypeCfg_List)
			{
				if (RoadTypeCfg_Map.ContainsKey(data.ID)) Debug.LogError("配置表RoadTypeCfg 已经存在ID："+data.ID);
				else RoadTypeCfg_Map.Add(data.ID, data);
			}
			cfgDicts.Add(typeof(RoadTypeCfg), RoadTypeCfg_Map);
            yield return new WaitForEndOfFrame();
			List<SoldierCfg> SoldierCfg_List = LoadCfg<SoldierCfg>();
			foreach (SoldierCfg data in SoldierCfg_List)
			{
				if (SoldierCfg_Map.ContainsKey(data.ID)) Debug.LogError("配置表SoldierCfg 已经存在ID："+data.ID);
				else SoldierCfg_Map.Add(data.ID, data);
			}
			cfgDicts.Add(typeof(SoldierCfg), SoldierCfg_Map);
            yield return new WaitForEndOfFrame();
			List<TaskChapterCfg> TaskChapterCfg_List = LoadCfg<TaskChapterCfg>();
			foreach (TaskChapterCfg data in TaskChapterCfg_List)
			{
				if (TaskChapterCfg_Map.ContainsKey(data.ID)) Debug.LogError("配置表TaskChapterCfg 已经存在ID："+data.ID);
				else TaskChapterCfg_Map.Add(data.ID, data);
			}
			cfgDicts.Add(typeof(TaskChapterCfg), TaskChapterCfg_Map);
            yield return new WaitForEndOfFrame();
			List<TaskConditionCfg> TaskConditionCfg_List = LoadCfg<TaskConditionCfg>();
			foreach (TaskConditionCfg data in TaskConditionCfg_List)
			{
				if (TaskConditionCfg_Map.ContainsKey(data.ID)) Debug.LogError("配置表TaskConditionCfg 已经存在ID："+data.ID);
				else TaskConditionCfg_Map.Add(data.ID, data);
			}
			cfgDicts.Add(typeof(TaskConditionCfg), TaskConditionCfg_Map);
            yield return new WaitForEndOfFrame();
			List<TaskRewardCfg> TaskRewardCfg_List = LoadCfg<TaskRewardCfg>();
			foreach (TaskRewardCfg data in TaskRewardCfg_List)
			{
				if (TaskRewardCfg_Map.ContainsKey(data.ID)) Debug.LogError("配置表TaskRewardCfg 已经存在ID："+data.ID);
				else TaskRewardCfg_Map.Add(data.ID, data);
			}
			cfgDicts.Add(typeof(TaskRewardCfg), TaskRewardCfg_Map);
            yield return new WaitForEndOfFrame();
			List<WeatherSettingCfg> WeatherSettingCfg_List = LoadCfg<WeatherSettingCfg>();
			foreach (WeatherSettingCfg data in WeatherSettingCfg_List)
			{
				if (WeatherSettingCfg_Map.ContainsKey(data.ID)) Debug.LogError("配置表WeatherSettingCfg 已经存在ID："+data.ID);
				else WeatherSettingCfg_Map.Add(data.ID, data);
			}
			cfgDicts.Add(typeof(WeatherSettingCfg), WeatherSettingCfg_Map);
            yield return new WaitForEndOfFrame();
			 
 			// Set only after the final yield, so the flag means every table above has been
 			// registered.
 			this.isLoadAll = true;
        }
    }
}
