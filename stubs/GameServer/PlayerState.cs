// Stands in for the game's servers (account, login and game): not a rebuilt game server.
// This file holds the in-memory state (accounts, players), what a new player starts with, and the
// rules computed from the state and the config tables (road links, free plots, fuel, yields).
using System;
using System.Collections.Generic;
using System.Linq;
using HotFix_Project;
using MsgGameClient;

namespace GameServer
{
    public sealed class Account
    {
        public long Uid;
        public int Token;
        public Player Player;
    }

    /// <summary>Everything the servers remember; touched only under the server lock.</summary>
    public sealed class GameState
    {
        public readonly Dictionary<string, Account> ByDevice = new Dictionary<string, Account>();
        public readonly Dictionary<string, Account> ByUserName = new Dictionary<string, Account>();
        public readonly Dictionary<long, Account> ByUid = new Dictionary<long, Account>();
        public readonly Dictionary<ulong, Player> Players = new Dictionary<ulong, Player>();
        public long NextUid = 10001;
        public ulong NextPlayerId = 1;

        public Player PlayerOfUid(long uid)
        {
            Account a;
            return ByUid.TryGetValue(uid, out a) ? a.Player : null;
        }
    }

    /// <summary>A fuel transport on its way: the amount added to each slot on arrival.</summary>
    public sealed class Transport
    {
        public int BuildingId;
        public int[] Added;
    }

    /// <summary>
    /// One player's city. The message classes double as the records, so a reply or push copies
    /// them straight into its message.
    /// </summary>
    public sealed class Player
    {
        public const int PopulationBase = 100;

        public ulong Id;
        public long Uid;
        public string Name;
        public int StoryIdx;
        public int ReceiveRewardTime;
        public int BigNodeId;
        public long[] Resources = new long[(int)eResourceType.ResourceTypeMax];
        public readonly SortedDictionary<int, long> Items = new SortedDictionary<int, long>();
        public readonly List<sBuilding> Buildings = new List<sBuilding>();
        public readonly List<sRoad> Roads = new List<sRoad>();
        public readonly List<sBuildMaterial> Materials = new List<sBuildMaterial>();
        public readonly List<sResourceExpedite> Expedites = new List<sResourceExpedite>();
        public readonly List<sWorker> Workers = new List<sWorker>();
        public readonly Dictionary<int, Transport> Transports = new Dictionary<int, Transport>();
        public MsgTaskChapterRes Chapter = new MsgTaskChapterRes();
        public int Population;
        public int PopulationTime;
        /// <summary>The game connection that gets this player's replies and pushes (null while offline).</summary>
        public Connection Connection;

        public sBuilding Building(int id) { return Buildings.FirstOrDefault(b => b.Id == id); }
        public sBuildMaterial Material(int id) { return Materials.FirstOrDefault(m => m.Id == id); }
        public sResourceExpedite Expedite(int id) { return Expedites.FirstOrDefault(e => e.Id == id); }
        public sWorker Worker(int type) { return Workers.FirstOrDefault(w => w.Type == type); }
        public bool HasRoad(int x, int y) { return Roads.Any(r => r.PosX == x && r.PosY == y); }
        public long ItemCount(int cfgId) { long n; return Items.TryGetValue(cfgId, out n) ? n : 0; }

        /// <summary>
        /// A new player: five buildings, the GameConfig 4 roads plus five more,
        /// fuel for the buildings with fuel slots, expedites for producers, one idle worker, the
        /// first task chapter, 8 resources, a few items of ItemCfg, StoryIdx 0, BigNodeId 1.
        /// </summary>
        public static Player Create(ConfigTables cfg, ulong id, long uid, string name, int now)
        {
            Player p = new Player { Id = id, Uid = uid, Name = name, StoryIdx = 0, ReceiveRewardTime = 0, BigNodeId = 1 };
            p.Resources = new long[] { 500, 2000, 2000, 2000, 2000, 2000, 2000, 1000 };

            int[,] start = { { 1, 101, 16, 26 }, { 2, 3000, 21, 26 }, { 3, 1601, 19, 28 }, { 4, 1701, 16, 29 }, { 5, 6801, 19, 26 } };
            for (int i = 0; i < start.GetLength(0); i++)
            {
                sBuilding b = new sBuilding { Id = start[i, 0], CfgId = start[i, 1], PosX = start[i, 2], PosY = start[i, 3], IsValid = true, HeatEnergyLevel = 1 };
                p.Buildings.Add(b);
                p.AddEconomyEntries(cfg, b, now);
            }

            List<KeyValuePair<int, int>> roads = ConfigTables.Pairs(cfg.GameConfigText(4));
            roads.AddRange(new[] { Kv(18, 28), Kv(18, 29), Kv(18, 30), Kv(21, 25), Kv(22, 25) });
            foreach (KeyValuePair<int, int> r in roads)
            {
                if (!p.HasRoad(r.Key, r.Value)) p.Roads.Add(new sRoad { PosX = r.Key, PosY = r.Value });
            }
            p.UpdateValidity(cfg);

            p.Workers.Add(new sWorker { Type = 1, Action = (int)eWorkerAction.WorkerActionNone });

            // Three of each of the first two time items (type 2), two of each of the first two
            // resource items (type 1), all from ItemCfg.
            foreach (ItemCfg item in cfg.Item.Rows.Where(r => r.type == (int)eItemType.ItemTypeTime).Take(2)) p.Items[item.ID] = 3;
            foreach (ItemCfg item in cfg.Item.Rows.Where(r => r.type == (int)eItemType.ItemTypeResource).Take(2)) p.Items[item.ID] = 2;

            TaskChapterCfg first = cfg.TaskChapter.Rows.FirstOrDefault();
            if (first != null) p.StartChapter(cfg, first);

            p.Population = PopulationBase / 2;
            p.PopulationTime = now;
            return p;
        }

        private static KeyValuePair<int, int> Kv(int x, int y) { return new KeyValuePair<int, int>(x, y); }

        /// <summary>Opens a chapter: its tasks (see ConfigTables.ChapterTasks) at Status 1, CurValue 0.</summary>
        public void StartChapter(ConfigTables cfg, TaskChapterCfg chapter)
        {
            Chapter = new MsgTaskChapterRes { CfgId = chapter.ID, Status = 1 };
            foreach (TaskConditionCfg task in cfg.ChapterTasks(chapter)) Chapter.Tasks.Add(new sMsgTask { CfgId = task.ID, CurValue = 0, Status = (int)TaskStatus.UnFinish });
        }

        // ---- fuel and production entries ----

        /// <summary>
        /// The fuel slots of a building: ability ids 26..33 of its ability row with their capacity,
        /// and the full burn time (ability 34).
        /// </summary>
        public static List<KeyValuePair<int, int>> FuelSlots(ConfigTables cfg, int cfgId, out int burnTime)
        {
            List<KeyValuePair<int, int>> abilities = cfg.Abilities(cfg.AbilityRow(cfgId));
            burnTime = abilities.Where(a => a.Key == 34).Select(a => a.Value).FirstOrDefault();
            return abilities.Where(a => a.Key >= 26 && a.Key <= 33).ToList();
        }

        /// <summary>
        /// Resource carried in a fuel slot: ability 26 takes resource 2 (petrol), 27 takes 3, and so
        /// on, up to 7. The tables do not name it, so this is the stand-in's choice.
        /// </summary>
        public static uint FuelResource(int ability)
        {
            return (uint)Math.Min(7, 2 + ability - 26);
        }

        /// <summary>The produced resource (ability 18..25 → 0..7) of a row, or -1; value = the last such ability's value.</summary>
        public static int Production(ConfigTables cfg, BuildingCfg row, out int value)
        {
            int type = -1;
            value = 0;
            foreach (KeyValuePair<int, int> a in cfg.Abilities(row))
            {
                if (a.Key >= 18 && a.Key <= 25) { type = a.Key - 18; value = a.Value; }
            }
            return type;
        }

        /// <summary>Adds the Materials (half-full slots) and Expedites entries a building's ability row calls for.</summary>
        public void AddEconomyEntries(ConfigTables cfg, sBuilding b, int now)
        {
            int burnTime, value;
            List<KeyValuePair<int, int>> slots = FuelSlots(cfg, b.CfgId, out burnTime);
            if (slots.Count > 0 && Material(b.Id) == null)
            {
                sBuildMaterial m = new sBuildMaterial { Id = b.Id, Time = now };
                foreach (KeyValuePair<int, int> slot in slots) m.Materials.Add(new sResource { Type = FuelResource(slot.Key), Value = (uint)(slot.Value / 2) });
                Materials.Add(m);
            }
            if (Production(cfg, cfg.AbilityRow(b.CfgId), out value) >= 0 && Expedite(b.Id) == null)
            {
                Expedites.Add(new sResourceExpedite { Id = b.Id, Durable = 100, Percent = 50 });
            }
        }

        /// <summary>
        /// Fuel left in a slot at a time: the stored value minus capacity / burn time per second
        /// since the material's Time, floored at 0 (the client's FillingRes.GetCurRes).
        /// </summary>
        public int FuelNow(ConfigTables cfg, sBuildMaterial m, int slot, int now)
        {
            int burnTime;
            List<KeyValuePair<int, int>> slots = FuelSlots(cfg, Building(m.Id).CfgId, out burnTime);
            int value = (int)m.Materials[slot].Value;
            if (burnTime <= 0 || slot >= slots.Count) return value;
            float speed = Convert.ToSingle(slots[slot].Value) / burnTime;
            return Math.Max(0, value - (int)(speed * (now - m.Time)));
        }

        // ---- map rules ----

        public static int Level(ConfigTables cfg, sBuilding b)
        {
            BuildingCfg row = cfg.Building.Get(b.CfgId);
            return row == null ? 0 : row.Level;
        }

        public static int TypeOf(ConfigTables cfg, sBuilding b)
        {
            BuildingCfg row = cfg.Building.Get(b.CfgId);
            return row == null ? 0 : row.Type;
        }

        /// <summary>The highest level among this player's buildings of a type, or -1 when there is none.</summary>
        public int MaxLevel(ConfigTables cfg, int type)
        {
            int max = -1;
            foreach (sBuilding b in Buildings) if (TypeOf(cfg, b) == type) max = Math.Max(max, Level(cfg, b));
            return max;
        }

        public IEnumerable<KeyValuePair<int, int>> Footprint(ConfigTables cfg, int type, int x, int y)
        {
            BuildingTypeCfg t = cfg.BuildingType.Get(type);
            int sx = t == null ? 1 : Math.Max(1, t.size_x), sy = t == null ? 1 : Math.Max(1, t.size_y);
            for (int i = x; i < x + sx; i++)
                for (int j = y; j < y + sy; j++) yield return Kv(i, j);
        }

        /// <summary>A plot lies in one of the unlocked big nodes (BigNodeCfg IDs 1..BigNodeId; 8×8 plots at pos × 8).</summary>
        public bool InCity(ConfigTables cfg, int x, int y)
        {
            foreach (BigNodeCfg node in cfg.BigNode.Rows)
            {
                if (node.ID < 1 || node.ID > BigNodeId) continue;
                if (x >= node.pos_x * 8 && x < node.pos_x * 8 + 8 && y >= node.pos_y * 8 && y < node.pos_y * 8 + 8) return true;
            }
            return false;
        }

        public bool CoveredByBuilding(ConfigTables cfg, int x, int y, int ignoreId)
        {
            foreach (sBuilding b in Buildings)
            {
                if (b.Id == ignoreId) continue;
                foreach (KeyValuePair<int, int> p in Footprint(cfg, TypeOf(cfg, b), b.PosX, b.PosY))
                    if (p.Key == x && p.Value == y) return true;
            }
            return false;
        }

        /// <summary>Resource-point marks (ResBuildingTypeCfg useMarks and unUseMarks): no road or ordinary building there.</summary>
        public static bool IsResourceMark(ConfigTables cfg, int x, int y)
        {
            foreach (ResBuildingTypeCfg r in cfg.ResBuildingType.Rows)
                foreach (KeyValuePair<int, int> p in ConfigTables.Pairs(r.useMarks).Concat(ConfigTables.Pairs(r.unUseMarks)))
                    if (p.Key == x && p.Value == y) return true;
            return false;
        }

        /// <summary>
        /// Whether a building of this type may stand at (x,y): a resource-point type only on one of its
        /// marks, any other type only where every plot of its footprint is in the city and free.
        /// </summary>
        public bool CanPlace(ConfigTables cfg, int type, int x, int y, int ignoreId)
        {
            List<ResBuildingTypeCfg> points = cfg.ResBuildingType.Rows.Where(r => r.buildingType == type).ToList();
            if (points.Count > 0)
            {
                bool onMark = points.Any(r => ConfigTables.Pairs(r.useMarks).Any(p => p.Key == x && p.Value == y));
                return onMark && InCity(cfg, x, y) && !CoveredByBuilding(cfg, x, y, ignoreId);
            }
            foreach (KeyValuePair<int, int> p in Footprint(cfg, type, x, y))
            {
                if (!InCity(cfg, p.Key, p.Value) || HasRoad(p.Key, p.Value) || IsResourceMark(cfg, p.Key, p.Value)
                    || CoveredByBuilding(cfg, p.Key, p.Value, ignoreId)) return false;
            }
            return true;
        }

        public static readonly KeyValuePair<int, int> RoadStart = new KeyValuePair<int, int>(20, 25);

        /// <summary>
        /// Sets IsValid of every building: valid when a road tile touches its footprint (4-neighbour)
        /// and that tile links through roads to (20,25). Returns the buildings that changed.
        /// </summary>
        public List<sBuilding> UpdateValidity(ConfigTables cfg)
        {
            HashSet<long> linked = new HashSet<long>();
            Queue<KeyValuePair<int, int>> queue = new Queue<KeyValuePair<int, int>>();
            if (HasRoad(RoadStart.Key, RoadStart.Value)) { linked.Add(Key(RoadStart.Key, RoadStart.Value)); queue.Enqueue(RoadStart); }
            HashSet<long> roads = new HashSet<long>(Roads.Select(r => Key(r.PosX, r.PosY)));
            int[] dx = { 1, -1, 0, 0 }, dy = { 0, 0, 1, -1 };
            while (queue.Count > 0)
            {
                KeyValuePair<int, int> at = queue.Dequeue();
                for (int d = 0; d < 4; d++)
                {
                    long k = Key(at.Key + dx[d], at.Value + dy[d]);
                    if (roads.Contains(k) && linked.Add(k)) queue.Enqueue(Kv(at.Key + dx[d], at.Value + dy[d]));
                }
            }

            List<sBuilding> changed = new List<sBuilding>();
            foreach (sBuilding b in Buildings)
            {
                List<KeyValuePair<int, int>> foot = Footprint(cfg, TypeOf(cfg, b), b.PosX, b.PosY).ToList();
                bool valid = false;
                foreach (KeyValuePair<int, int> p in foot)
                    for (int d = 0; d < 4 && !valid; d++)
                        valid = linked.Contains(Key(p.Key + dx[d], p.Value + dy[d]));
                if (b.IsValid != valid) { b.IsValid = valid; changed.Add(b); }
            }
            return changed;
        }

        private static long Key(int x, int y) { return ((long)x << 32) ^ (uint)y; }

        // ---- PlayerData5 values ----

        public int PopulationMax(ConfigTables cfg)
        {
            int max = PopulationBase;
            foreach (sBuilding b in Buildings)
            {
                BuildingCfg row = cfg.Building.Get(b.CfgId);
                if (row != null) max += row.Population;
            }
            return max;
        }

        /// <summary>
        /// Population grows every GameConfig 10 seconds by the GameConfig 11 percent of the cap
        /// (tier chosen by the cap), while the first type-16 building is valid and has fuel in every
        /// slot (the client's rising state); otherwise it holds. It never passes the cap.
        /// </summary>
        public void UpdatePopulation(ConfigTables cfg, int now)
        {
            int period = Math.Max(1, (int)cfg.GameConfigFloat(10));
            int steps = (now - PopulationTime) / period;
            if (steps <= 0) return;
            PopulationTime += steps * period;
            int max = PopulationMax(cfg);
            sBuilding canteen = Buildings.Where(b => TypeOf(cfg, b) == (int)eBuildingType.BuildingTypeCanteen).OrderBy(b => b.Id).FirstOrDefault();
            sBuildMaterial fuel = canteen == null ? null : Material(canteen.Id);
            bool rising = canteen != null && canteen.IsValid && fuel != null
                && Enumerable.Range(0, fuel.Materials.Count).All(i => FuelNow(cfg, fuel, i, now) >= 1);
            if (!rising) return;
            List<KeyValuePair<int, int>> tiers = ConfigTables.Pairs(cfg.GameConfigText(11));
            int tier = 0;
            while (tier < tiers.Count - 1 && max >= tiers[tier].Key) tier++;
            int perStep = tiers.Count == 0 ? 1 : Math.Max(1, tiers[tier].Value * max / 100);
            Population = (int)Math.Min(max, Population + (long)steps * perStep);
        }

        /// <summary>
        /// Hourly yield of a resource: for every valid producer of it (level ≥ 1), its ability value
        /// times the GameConfig 9 factor of its heat level / 100; resource 7 also times population / cap.
        /// </summary>
        public long Yield(ConfigTables cfg, int resType)
        {
            List<int> factors = ConfigTables.Ints(cfg.GameConfigText(9), ';');
            double total = 0;
            foreach (sBuilding b in Buildings)
            {
                BuildingCfg row = cfg.Building.Get(b.CfgId);
                int value;
                if (row == null || row.Level < 1 || !b.IsValid || Production(cfg, row, out value) != resType) continue;
                int lvl = b.HeatEnergyLevel - 1;
                int factor = lvl >= 0 && lvl < factors.Count ? factors[lvl] : 100;
                total += (double)value * factor / 100;
            }
            if (resType == 7) total *= Math.Min(1.0, (double)Population / Math.Max(1, PopulationMax(cfg)));
            return (long)Math.Round(total);
        }

        /// <summary>Storage cap of every resource: 10000 per headquarters (type 1) level, plus 10000.</summary>
        public long ResourceMax(ConfigTables cfg)
        {
            return 10000L * (1 + Math.Max(0, MaxLevel(cfg, (int)eBuildingType.BuildingTypeBase)));
        }
    }
}
