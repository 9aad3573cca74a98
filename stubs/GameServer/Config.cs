// Stands in for the game's servers (account, login and game): not a rebuilt game server.
// This file loads the config tables the client reads (Assets/GameWork/Res/_Main/TextsCfg/<Table>.json)
// into the row classes of src/CfgDataInfo.cs, and holds the small parsers the handlers share.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using LitJson;

namespace GameServer
{
    /// <summary>
    /// One config table: the rows in file order and a map by ID (the first row wins on a duplicate
    /// ID, as in the client's CfgManager).
    /// </summary>
    public sealed class Table<T>
    {
        public readonly List<T> Rows;
        private readonly Dictionary<int, T> byId = new Dictionary<int, T>();

        public Table(List<T> rows, Func<T, int> id)
        {
            Rows = rows;
            foreach (T row in rows)
            {
                if (!byId.ContainsKey(id(row))) byId.Add(id(row), row);
            }
        }

        /// <summary>The row with this ID, or default when there is none.</summary>
        public T Get(int id)
        {
            T row;
            return byId.TryGetValue(id, out row) ? row : default(T);
        }
    }

    /// <summary>
    /// The config tables the server computes from. Loaded once, read-only afterwards.
    /// </summary>
    public sealed class ConfigTables
    {
        public string Folder { get; private set; }
        public Table<BigNodeCfg> BigNode;
        public Table<BuildingCfg> Building;
        public Table<BuildingTypeCfg> BuildingType;
        public Table<BuildingUnlockCfg> BuildingUnlock;
        public Table<GameConfigCfg> GameConfig;
        public Table<ItemCfg> Item;
        public Table<ResBuildingTypeCfg> ResBuildingType;
        public Table<TaskChapterCfg> TaskChapter;
        public Table<TaskConditionCfg> TaskCondition;
        public Table<TaskRewardCfg> TaskReward;

        /// <summary>
        /// Loads every table from the TextsCfg folder. assetsPath is the Assets folder; when null it
        /// comes from HOTFIX_DATA_PATH, else from the repo root (the folder holding HotFix.sln) found
        /// by walking up from the working directory and from the assembly location.
        /// </summary>
        public static ConfigTables Load(string assetsPath = null)
        {
            string folder = Path.Combine(assetsPath ?? FindAssets(), "GameWork", "Res", "_Main", "TextsCfg");
            ConfigTables c = new ConfigTables();
            c.Folder = folder;
            c.BigNode = new Table<BigNodeCfg>(Read<BigNodeCfg>(folder), r => r.ID);
            c.Building = new Table<BuildingCfg>(Read<BuildingCfg>(folder), r => r.ID);
            c.BuildingType = new Table<BuildingTypeCfg>(Read<BuildingTypeCfg>(folder), r => r.ID);
            c.BuildingUnlock = new Table<BuildingUnlockCfg>(Read<BuildingUnlockCfg>(folder), r => r.ID);
            c.GameConfig = new Table<GameConfigCfg>(Read<GameConfigCfg>(folder), r => r.ID);
            c.Item = new Table<ItemCfg>(Read<ItemCfg>(folder), r => r.ID);
            c.ResBuildingType = new Table<ResBuildingTypeCfg>(Read<ResBuildingTypeCfg>(folder), r => r.ID);
            c.TaskChapter = new Table<TaskChapterCfg>(Read<TaskChapterCfg>(folder), r => r.ID);
            c.TaskCondition = new Table<TaskConditionCfg>(Read<TaskConditionCfg>(folder), r => r.ID);
            c.TaskReward = new Table<TaskRewardCfg>(Read<TaskRewardCfg>(folder), r => r.ID);
            return c;
        }

        public static string FindAssets()
        {
            string env = Environment.GetEnvironmentVariable("HOTFIX_DATA_PATH");
            if (!string.IsNullOrEmpty(env)) return env;
            foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
            {
                for (DirectoryInfo dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
                {
                    if (File.Exists(Path.Combine(dir.FullName, "HotFix.sln"))) return Path.Combine(dir.FullName, "Assets");
                }
            }
            throw new DirectoryNotFoundException("No HotFix.sln above the working directory or the assembly; set HOTFIX_DATA_PATH to the Assets folder.");
        }

        /// <summary>A table is a top-level JSON array of rows; each row is mapped on its own.</summary>
        private static List<T> Read<T>(string folder)
        {
            string path = Path.Combine(folder, typeof(T).Name + ".json");
            JsonData data = JsonMapper.ToObject(File.ReadAllText(path));
            List<T> rows = new List<T>();
            for (int i = 0; i < data.Count; i++) rows.Add(JsonMapper.ToObject<T>(data[i].ToJson()));
            return rows;
        }

        // ---- values the handlers read ----

        public string GameConfigText(int id)
        {
            GameConfigCfg row = GameConfig.Get(id);
            return row == null ? "" : row.Cfg;
        }

        public float GameConfigFloat(int id)
        {
            float v;
            return float.TryParse(GameConfigText(id), NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : 0f;
        }

        /// <summary>The ability ids of a BuildingCfg row with their values ("1;26;34" / "10;1000;3600").</summary>
        public List<KeyValuePair<int, int>> Abilities(BuildingCfg row)
        {
            List<KeyValuePair<int, int>> list = new List<KeyValuePair<int, int>>();
            if (row == null || string.IsNullOrEmpty(row.ability_name)) return list;
            string[] names = row.ability_name.Split(';');
            string[] values = (row.ability_value ?? "").Split(';');
            for (int i = 0; i < names.Length; i++)
            {
                int id, value;
                if (!int.TryParse(names[i], out id)) continue;
                list.Add(new KeyValuePair<int, int>(id, i < values.Length && int.TryParse(values[i], out value) ? value : 0));
            }
            return list;
        }

        /// <summary>
        /// The row whose abilities decide a building's fuel slots and production entry: its own row,
        /// or the NextId row for a level-0 building.
        /// </summary>
        public BuildingCfg AbilityRow(int cfgId)
        {
            BuildingCfg row = Building.Get(cfgId);
            if (row != null && row.Level == 0 && Building.Get(row.NextId) != null) return Building.Get(row.NextId);
            return row;
        }

        /// <summary>The level-0 BuildingCfg row of a building type (the lowest level when none is 0).</summary>
        public BuildingCfg FirstLevel(int type)
        {
            return Building.Rows.Where(r => r.Type == type).OrderBy(r => r.Level).FirstOrDefault();
        }

        /// <summary>Unlock rows of a type in file order: building number n of the type uses row n.</summary>
        public List<BuildingUnlockCfg> UnlockRows(int type)
        {
            return BuildingUnlock.Rows.Where(r => r.Type == type).ToList();
        }

        /// <summary>
        /// The tasks of a chapter. TaskChapterCfg lists only the reward of each task
        /// (ConditionRewards), not the TaskConditionCfg row, so the stand-in takes the chapters'
        /// tasks from TaskConditionCfg in file order: the first chapter gets the first N rows (N =
        /// its ConditionRewards count), the next chapter the following rows, and so on.
        /// </summary>
        public List<TaskConditionCfg> ChapterTasks(TaskChapterCfg chapter)
        {
            int offset = 0;
            foreach (TaskChapterCfg c in TaskChapter.Rows)
            {
                if (c == chapter) break;
                offset += Ints(c.ConditionRewards, ',').Count;
            }
            return TaskCondition.Rows.Skip(offset).Take(Ints(chapter.ConditionRewards, ',').Count).ToList();
        }

        // ---- parsers ----

        public static List<int> Ints(string text, char sep)
        {
            List<int> list = new List<int>();
            if (string.IsNullOrEmpty(text)) return list;
            foreach (string part in text.Split(sep))
            {
                int v;
                if (int.TryParse(part.Trim(), out v)) list.Add(v);
            }
            return list;
        }

        /// <summary>"a,b;c,d" as pairs (resource costs "1,100;7,50", positions "20,25;19,25", requirements "1,1").</summary>
        public static List<KeyValuePair<int, int>> Pairs(string text)
        {
            List<KeyValuePair<int, int>> list = new List<KeyValuePair<int, int>>();
            if (string.IsNullOrEmpty(text)) return list;
            foreach (string part in text.Split(';'))
            {
                List<int> v = Ints(part, ',');
                if (v.Count >= 2) list.Add(new KeyValuePair<int, int>(v[0], v[1]));
            }
            return list;
        }
    }
}
