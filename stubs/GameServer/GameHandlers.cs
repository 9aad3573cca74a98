// Stands in for the game's servers (account, login and game): not a rebuilt game server.
// This file answers the game server's requests from the request, the player's state and the
// config tables, and sends the pushes (200-207, 251, 252) that show the results.
// A success sends its pushes first and its reply last (except 20 → 21 and 254 → 251); a failure
// answers the request's proto with a MsgGameClient.ErrorCode and an empty body, and changes nothing.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Google.Protobuf;
using HotFix_Project;
using MsgGameClient;

namespace GameServer
{
    public sealed partial class Server
    {
        /// <summary>Road tiles cost this much of resource 1 each (the client shows 10 × tiles).</summary>
        public const int RoadTileCost = 10;
        public const int RoadCostResource = 1;
        /// <summary>What one successful expedite (110) takes from Percent and from Durable.</summary>
        public const int ExpeditePercentCost = 10;
        public const int ExpediteDurableCost = 10;

        private void HandleGame(Connection c, int proto, byte[] body)
        {
            switch (proto)
            {
                case (int)Protocol.NmGameHeartbeatReq: c.Send((int)Protocol.NmGameHeartbeatRes, 0, null); return;
                case (int)Protocol.NmGameUserAuthReq: UserAuth(c, body); return;
                case (int)Protocol.NmGamePlayerCreateReq: PlayerCreate(c, body); return;
                case (int)Protocol.NmGameReconnectReq: Reconnect(c, body); return;
            }
            Player p = c.Player;
            if (p == null)
            {
                c.Send(proto, (int)ErrorCode.UserAuthFail, null);
                return;
            }
            int now = Now();
            ErrorCode error = ErrorCode.Success;
            switch (proto)
            {
                case (int)Protocol.NmGameSrvInfoReq: c.Send(proto, 0, new MsgGameSrvInfoRes { SysTime = now }); break;
                case (int)Protocol.NmGamePlayerData1Req: c.Send(proto, 0, PlayerData1(p)); break;
                case (int)Protocol.NmGamePlayerData2Req: c.Send(proto, 0, PlayerData2(p)); break;
                case (int)Protocol.NmGamePlayerData3Req: c.Send(proto, 0, PlayerData3(p)); break;
                case (int)Protocol.NmGameWorkerListReq:
                    MsgWorkerListRes workers = new MsgWorkerListRes();
                    workers.Workers.AddRange(p.Workers);
                    c.Send(proto, 0, workers);
                    break;
                case (int)Protocol.NmGameTaskChapterReq: c.Send(proto, 0, p.Chapter); break;
                case (int)Protocol.NmGamePlayerData5Req: c.Send(proto, 0, PlayerData5(p, now)); break;
                case (int)Protocol.NmGameBigNodeUnlockReq: error = BigNodeUnlock(c, p); break;
                case (int)Protocol.NmGameBuildingCreateReq: error = BuildingCreate(c, p, Parse<MsgBuildingCreateReq>(body), now); break;
                case (int)Protocol.NmGameBuildingMoveReq: error = BuildingMove(c, p, Parse<MsgBuildingMoveReq>(body)); break;
                case (int)Protocol.NmGameRoadCreateReq: error = RoadCreate(c, p, Parse<MsgRoadCreateReq>(body)); break;
                case (int)Protocol.NmGameRoadRemoveReq: error = RoadRemove(c, p, Parse<MsgRoadRemoveReq>(body)); break;
                case (int)Protocol.NmGameWorkerDispatchReq: error = WorkerDispatch(c, p, Parse<MsgWorkerDispatchReq>(body), now); break;
                case (int)Protocol.NmGameAccelerateReq: error = Accelerate(c, p, Parse<MsgAccelereteReq>(body), now); break;
                case (int)Protocol.NmGameCompleteNowReq: error = CompleteNow(c, p, Parse<MsgCompleteNowReq>(body), now); break;
                case (int)Protocol.NmGameSotryIdxReq:
                    // No client listener; the empty reply only acknowledges.
                    p.StoryIdx = Parse<MsgSotryIdxReq>(body).StoryIdx;
                    c.Send(proto, 0, null);
                    break;
                case (int)Protocol.NmGameResourceExpediteReq: error = ResourceExpedite(c, p, Parse<MsgResourceExpediteReq>(body)); break;
                case (int)Protocol.NmGameExpediteDurableAddReq: error = DurableAdd(c, p, Parse<MsgGameExpediteDurableAddReq>(body)); break;
                case (int)Protocol.NmGameReceiveRewardReq: error = ReceiveReward(c, p, now); break;
                case (int)Protocol.NmGameItemUseReq: error = ItemUse(c, p, Parse<MsgItemUseReq>(body)); break;
                case (int)Protocol.NmGameItemBuyReq: error = ItemBuy(c, p, Parse<MsgItemBuyReq>(body)); break;
                case (int)Protocol.NmGameTaskRewardReq: error = TaskReward(c, p, Parse<MsgTaskRewardReq>(body)); break;
                case (int)Protocol.NmGameTaskChapterRewardReq: error = ChapterReward(c, p); break;
                default: error = ErrorCode.Failed; break;
            }
            if (error != ErrorCode.Success) c.Send(proto, (int)error, null);
        }

        // ---- start-up data ----

        private MsgPlayerData1Res PlayerData1(Player p)
        {
            MsgPlayerData1Res msg = new MsgPlayerData1Res { Name = p.Name, StoryIdx = p.StoryIdx, ReceiveRewardTime = p.ReceiveRewardTime };
            for (int t = 0; t < p.Resources.Length; t++) msg.Resources.Add(Res(p, t));
            return msg;
        }

        private static MsgPlayerData2Res PlayerData2(Player p)
        {
            MsgPlayerData2Res msg = new MsgPlayerData2Res();
            foreach (KeyValuePair<int, long> item in p.Items) msg.Items.Add(new sItem { CfgId = (uint)item.Key, Count = (uint)item.Value });
            return msg;
        }

        private static MsgPlayerData3Res PlayerData3(Player p)
        {
            MsgPlayerData3Res msg = new MsgPlayerData3Res { BigNodeId = p.BigNodeId };
            msg.Buildings.AddRange(p.Buildings);
            msg.Roads.AddRange(p.Roads);
            msg.Materials.AddRange(p.Materials);
            msg.Expedites.AddRange(p.Expedites);
            return msg;
        }

        private MsgPlayerData5Res PlayerData5(Player p, int now)
        {
            p.UpdatePopulation(Config, now);
            MsgPlayerData5Res msg = new MsgPlayerData5Res { Population = p.Population, PopulationMax = p.PopulationMax(Config), Combat = 0 };
            long max = p.ResourceMax(Config);
            for (int t = 0; t < p.Resources.Length; t++)
            {
                msg.ResMax.Add(new sResource { Type = (uint)t, Value = (uint)max });
                msg.ResYield.Add(new sResource { Type = (uint)t, Value = (uint)p.Yield(Config, t) });
            }
            return msg;
        }

        // ---- pushes ----

        private static sResource Res(Player p, int type)
        {
            return new sResource { Type = (uint)type, Value = (uint)Math.Max(0, Math.Min(uint.MaxValue, p.Resources[type])) };
        }

        private static void Push(Player p, Protocol proto, IMessage msg)
        {
            if (p.Connection != null) p.Connection.Send((int)proto, 0, msg);
        }

        private static void PushBuildings(Player p, IEnumerable<sBuilding> buildings)
        {
            MsgBuildingSyn msg = new MsgBuildingSyn();
            foreach (sBuilding b in buildings) if (!msg.Buildings.Contains(b)) msg.Buildings.Add(b);
            if (msg.Buildings.Count > 0) Push(p, Protocol.NmGameBuildingSyn, msg);
        }

        private static void PushResources(Player p, IEnumerable<int> types)
        {
            MsgResourceSyn msg = new MsgResourceSyn();
            foreach (int t in types.Distinct().OrderBy(t => t)) msg.Resources.Add(Res(p, t));
            if (msg.Resources.Count > 0) Push(p, Protocol.NmGameResourceSyn, msg);
        }

        private static void PushWorker(Player p, sWorker w)
        {
            MsgWorkerSyn msg = new MsgWorkerSyn();
            msg.Workers.Add(w);
            Push(p, Protocol.NmGameWorkerSyn, msg);
        }

        private static void PushItems(Player p, IEnumerable<int> cfgIds)
        {
            MsgItemSyn msg = new MsgItemSyn();
            foreach (int id in cfgIds.Distinct()) msg.Items.Add(new sItem { CfgId = (uint)id, Count = (uint)p.ItemCount(id) });
            if (msg.Items.Count > 0) Push(p, Protocol.NmGameItemSyn, msg);
        }

        private static void PushMaterial(Player p, sBuildMaterial m)
        {
            MsgBuildMaterialSyn msg = new MsgBuildMaterialSyn();
            msg.Materials.Add(m);
            Push(p, Protocol.NmGameBuildMaterialSyn, msg);
        }

        private static void PushExpedite(Player p, sResourceExpedite e)
        {
            MsgResourceExpediteSyn msg = new MsgResourceExpediteSyn();
            msg.Expedites.Add(e);
            Push(p, Protocol.NmGameExpediteSyn, msg);
        }

        // ---- costs ----

        /// <summary>Whether the player holds every "type,amount" of a cost list.</summary>
        private static bool CanPay(Player p, List<KeyValuePair<int, int>> cost)
        {
            foreach (IGrouping<int, KeyValuePair<int, int>> g in cost.GroupBy(c => c.Key))
            {
                if (g.Key < 0 || g.Key >= p.Resources.Length || p.Resources[g.Key] < g.Sum(c => (long)c.Value)) return false;
            }
            return true;
        }

        private static List<int> Pay(Player p, List<KeyValuePair<int, int>> cost)
        {
            foreach (KeyValuePair<int, int> c in cost) p.Resources[c.Key] -= c.Value;
            return cost.Select(c => c.Key).ToList();
        }

        /// <summary>Adds a TaskRewardCfg row: type "2" = resource id, "1" = ItemCfg id. Pushes 202 and 204.</summary>
        private void GiveReward(Player p, TaskRewardCfg reward)
        {
            if (reward == null) return;
            string[] types = (reward.type ?? "").Split(',');
            List<int> ids = ConfigTables.Ints(reward.targetID, ','), values = ConfigTables.Ints(reward.targetValue, ',');
            List<int> resources = new List<int>(), items = new List<int>();
            for (int i = 0; i < ids.Count && i < values.Count && i < types.Length; i++)
            {
                if (types[i].Trim() == "2" && ids[i] >= 0 && ids[i] < p.Resources.Length) { p.Resources[ids[i]] += values[i]; resources.Add(ids[i]); }
                else if (types[i].Trim() == "1" && Config.Item.Get(ids[i]) != null) { p.Items[ids[i]] = p.ItemCount(ids[i]) + values[i]; items.Add(ids[i]); }
            }
            PushResources(p, resources);
            PushItems(p, items);
        }

        // ---- tasks ----

        /// <summary>
        /// Moves the open chapter's tasks of a condition type on: type 1 (build targetID) and type 3
        /// (fill targetID) count one each, type 2 (upgrade targetID) takes the level reached. A task
        /// reaching targetValue goes from Status 1 to 2. Pushes 252 with the tasks that changed.
        /// </summary>
        private void TaskProgress(Player p, int conditionType, int buildingType, int value)
        {
            if (p.Chapter.Status == (int)EMTaskChapterStatus.AllFinish) return;
            MsgTaskSyn syn = new MsgTaskSyn();
            foreach (sMsgTask task in p.Chapter.Tasks)
            {
                TaskConditionCfg cond = Config.TaskCondition.Get(task.CfgId);
                if (task.Status != (int)TaskStatus.UnFinish || cond == null || cond.type != conditionType || cond.targetID != buildingType) continue;
                int cur = conditionType == (int)TaskConType.BuildLvUp ? Math.Max(task.CurValue, value) : task.CurValue + 1;
                if (cur == task.CurValue) continue;
                task.CurValue = cur;
                if (cur >= cond.targetValue) task.Status = (int)TaskStatus.Finish;
                syn.Tasks.Add(task);
            }
            if (syn.Tasks.Count > 0) Push(p, Protocol.NmGameTaskSyn, syn);
        }

        /// <summary>
        /// 253: a claimable task (Status 2) becomes claimed (3, pushed on 252), its reward
        /// (TaskRewardCfg of the chapter's ConditionRewards entry at the task's index) is added, and
        /// the reply carries that reward's id with the request's Type.
        /// </summary>
        private ErrorCode TaskReward(Connection c, Player p, MsgTaskRewardReq req)
        {
            int index = -1;
            for (int i = 0; i < p.Chapter.Tasks.Count; i++) if (p.Chapter.Tasks[i].CfgId == req.CfgId) index = i;
            if (index < 0 || p.Chapter.Tasks[index].Status != (int)TaskStatus.Finish) return ErrorCode.Failed;
            TaskChapterCfg chapter = Config.TaskChapter.Get(p.Chapter.CfgId);
            List<int> rewards = ConfigTables.Ints(chapter == null ? "" : chapter.ConditionRewards, ',');
            int rewardId = index < rewards.Count ? rewards[index] : 0;

            sMsgTask task = p.Chapter.Tasks[index];
            task.Status = (int)TaskStatus.NoGet;
            MsgTaskSyn syn = new MsgTaskSyn();
            syn.Tasks.Add(task);
            Push(p, Protocol.NmGameTaskSyn, syn);
            GiveReward(p, Config.TaskReward.Get(rewardId));
            c.Send((int)Protocol.NmGameTaskRewardRes, 0, new MsgTaskRewardRes { CfgId = rewardId, Type = req.Type });
            return ErrorCode.Success;
        }

        /// <summary>
        /// 254: once every task is claimed, adds the chapter's Rewards, answers 254 with ChapterId and
        /// pushes 251 with the next chapter in file order, or with Status 3 when none is left.
        /// </summary>
        private ErrorCode ChapterReward(Connection c, Player p)
        {
            TaskChapterCfg chapter = Config.TaskChapter.Get(p.Chapter.CfgId);
            if (chapter == null || p.Chapter.Status == (int)EMTaskChapterStatus.AllFinish || p.Chapter.Tasks.Any(t => t.Status != (int)TaskStatus.NoGet)) return ErrorCode.Failed;
            List<int> reward = ConfigTables.Ints(chapter.Rewards, ',');
            if (reward.Count > 0) GiveReward(p, Config.TaskReward.Get(reward[0]));
            c.Send((int)Protocol.NmGameTaskChapterRewardRes, 0, new MsgTaskChapterRewardRes { ChapterId = chapter.ID });

            int at = Config.TaskChapter.Rows.IndexOf(chapter);
            if (at + 1 < Config.TaskChapter.Rows.Count) p.StartChapter(Config, Config.TaskChapter.Rows[at + 1]);
            else p.Chapter.Status = (int)EMTaskChapterStatus.AllFinish;
            MsgTaskChapterSyn syn = new MsgTaskChapterSyn { CfgId = p.Chapter.CfgId, Status = p.Chapter.Status };
            syn.Tasks.AddRange(p.Chapter.Tasks);
            Push(p, Protocol.NmGameTaskChapterSyn, syn);
            return ErrorCode.Success;
        }

        // ---- city ----

        /// <summary>100: the next BigNodeCfg row, when the headquarters level reaches needLevel and resource 7 covers needCost.</summary>
        private ErrorCode BigNodeUnlock(Connection c, Player p)
        {
            BigNodeCfg next = Config.BigNode.Get(p.BigNodeId + 1);
            if (next == null || p.MaxLevel(Config, (int)eBuildingType.BuildingTypeBase) < next.needLevel || p.Resources[7] < next.needCost) return ErrorCode.Failed;
            p.Resources[7] -= next.needCost;
            p.BigNodeId++;
            PushResources(p, new[] { 7 });
            c.Send((int)Protocol.NmGameBigNodeUnlockRes, 0, new MsgBigNodeUnlockRes { NodeId = next.ID });
            return ErrorCode.Success;
        }

        /// <summary>
        /// 101: building number n of a type needs unlock row n of that type (BuildingUnlockCfg in file
        /// order): its Building requirement (checked as the client's UnLockInfo does), free plots, and
        /// its Resource cost. The new building is the type's level-0 row with the next free id.
        /// </summary>
        private ErrorCode BuildingCreate(Connection c, Player p, MsgBuildingCreateReq req, int now)
        {
            BuildingCfg first = Config.FirstLevel(req.Type);
            if (first == null || Config.BuildingType.Get(req.Type) == null) return ErrorCode.BuildingCreateFail;
            List<BuildingUnlockCfg> rows = Config.UnlockRows(req.Type);
            int count = p.Buildings.Count(b => Player.TypeOf(Config, b) == req.Type);
            if (count >= rows.Count) return ErrorCode.BuildingCreateFail1;
            if (!Unlocked(p, rows[count].Building)) return ErrorCode.BuildingCreateFail2;
            int x = req.Pos == null ? 0 : req.Pos.X, y = req.Pos == null ? 0 : req.Pos.Y;
            if (!p.CanPlace(Config, req.Type, x, y, 0)) return ErrorCode.BuildingCreateFail3;
            List<KeyValuePair<int, int>> cost = ConfigTables.Pairs(rows[count].Resource);
            if (!CanPay(p, cost)) return ErrorCode.BuildingCreateFail4;

            List<int> paid = Pay(p, cost);
            sBuilding b = new sBuilding
            {
                Id = p.Buildings.Count == 0 ? 1 : p.Buildings.Max(o => o.Id) + 1,
                CfgId = first.ID, PosX = x, PosY = y, HeatEnergyLevel = 1,
            };
            p.Buildings.Add(b);
            p.UpdateValidity(Config);
            p.AddEconomyEntries(Config, b, now);
            PushBuildings(p, new[] { b });
            PushResources(p, paid);
            if (p.Material(b.Id) != null) PushMaterial(p, p.Material(b.Id));
            if (p.Expedite(b.Id) != null) PushExpedite(p, p.Expedite(b.Id));
            TaskProgress(p, (int)TaskConType.GeneralConstruct, req.Type, 1);
            c.Send((int)Protocol.NmGameBuildingCreateRes, 0, null);
            return ErrorCode.Success;
        }

        /// <summary>The client's UnLockInfo.CheckLock: pairs in order; a missing type stops with "locked", a met level stops with "unlocked".</summary>
        private bool Unlocked(Player p, string requirement)
        {
            foreach (KeyValuePair<int, int> need in ConfigTables.Pairs(requirement))
            {
                int level = p.MaxLevel(Config, need.Key);
                if (level < 0) return false;
                if (level >= need.Value) return true;
            }
            return ConfigTables.Pairs(requirement).Count == 0;
        }

        /// <summary>102: moves a building (not the headquarters, id 1) to free plots; pushes it and any IsValid change.</summary>
        private ErrorCode BuildingMove(Connection c, Player p, MsgBuildingMoveReq req)
        {
            sBuilding b = p.Building(req.Id);
            if (b == null || b.Id == 1) return ErrorCode.BuildingMoveFail;
            int x = req.Pos == null ? 0 : req.Pos.X, y = req.Pos == null ? 0 : req.Pos.Y;
            if (!p.CanPlace(Config, Player.TypeOf(Config, b), x, y, b.Id)) return ErrorCode.BuildingMoveFail1;
            b.PosX = x;
            b.PosY = y;
            List<sBuilding> changed = p.UpdateValidity(Config);
            changed.Insert(0, b);
            PushBuildings(p, changed);
            c.Send((int)Protocol.NmGameBuildingMoveRes, 0, null);
            return ErrorCode.Success;
        }

        /// <summary>104: every tile must be a free plot of the city; costs RoadTileCost of resource 1 per tile.</summary>
        private ErrorCode RoadCreate(Connection c, Player p, MsgRoadCreateReq req)
        {
            List<sRoad> tiles = new List<sRoad>();
            foreach (sRoad r in req.Roads)
            {
                if (tiles.Any(t => t.PosX == r.PosX && t.PosY == r.PosY)) continue;
                if (!p.InCity(Config, r.PosX, r.PosY) || p.HasRoad(r.PosX, r.PosY) || Player.IsResourceMark(Config, r.PosX, r.PosY)
                    || p.CoveredByBuilding(Config, r.PosX, r.PosY, 0)) return ErrorCode.RoadCreateFail;
                tiles.Add(new sRoad { PosX = r.PosX, PosY = r.PosY });
            }
            if (tiles.Count == 0) return ErrorCode.RoadCreateFail2;
            List<KeyValuePair<int, int>> cost = new List<KeyValuePair<int, int>> { new KeyValuePair<int, int>(RoadCostResource, RoadTileCost * tiles.Count) };
            if (!CanPay(p, cost)) return ErrorCode.RoadCreateFail1;

            Pay(p, cost);
            p.Roads.AddRange(tiles);
            PushBuildings(p, p.UpdateValidity(Config));
            PushResources(p, new[] { RoadCostResource });
            MsgRoadCreateRes res = new MsgRoadCreateRes();
            res.Roads.AddRange(tiles);
            res.Resources.Add(Res(p, RoadCostResource));
            c.Send((int)Protocol.NmGameRoadCreateRes, 0, res);
            return ErrorCode.Success;
        }

        /// <summary>105: removes road tiles; the roads of GameConfig 4 stay.</summary>
        private ErrorCode RoadRemove(Connection c, Player p, MsgRoadRemoveReq req)
        {
            List<KeyValuePair<int, int>> initial = ConfigTables.Pairs(Config.GameConfigText(4));
            List<sRoad> removed = new List<sRoad>();
            foreach (sRoad r in req.Roads)
            {
                sRoad road = p.Roads.FirstOrDefault(o => o.PosX == r.PosX && o.PosY == r.PosY);
                if (road == null) return ErrorCode.RoadRemoveFail1;
                if (initial.Any(i => i.Key == r.PosX && i.Value == r.PosY)) return ErrorCode.RoadRemoveFail;
                if (!removed.Contains(road)) removed.Add(road);
            }
            if (removed.Count == 0) return ErrorCode.RoadRemoveFail1;
            foreach (sRoad road in removed) p.Roads.Remove(road);
            PushBuildings(p, p.UpdateValidity(Config));
            MsgRoadRemoveRes res = new MsgRoadRemoveRes();
            res.Roads.AddRange(removed);
            c.Send((int)Protocol.NmGameRoadRemoveRes, 0, res);
            return ErrorCode.Success;
        }

        // ---- workers: upgrade and transport ----

        private ErrorCode WorkerDispatch(Connection c, Player p, MsgWorkerDispatchReq req, int now)
        {
            if (req.Action == (int)eWorkerAction.WorkerActionBuildingUpgrade) return Upgrade(c, p, req, now);
            if (req.Action == (int)eWorkerAction.WorkerActionTransport) return Carry(c, p, req, now);
            return ErrorCode.Failed;
        }

        /// <summary>
        /// What an upgrade of this building needs beyond its resources: a next level, no worker
        /// already on it, the UpgradeBuilding levels and the Population of its BuildingCfg row.
        /// </summary>
        private ErrorCode UpgradeBlocked(Player p, sBuilding b, int now)
        {
            BuildingCfg row = b == null ? null : Config.Building.Get(b.CfgId);
            if (row == null) return ErrorCode.BuildingUpgradeFail;
            if (row.NextId == 0 || Config.Building.Get(row.NextId) == null) return ErrorCode.BuildingUpgradeFail1;
            if (p.Workers.Any(w => w.Action != (int)eWorkerAction.WorkerActionNone && w.TargetId == b.Id)) return ErrorCode.BuildingUpgradeFail4;
            foreach (KeyValuePair<int, int> need in ConfigTables.Pairs(row.UpgradeBuilding))
                if (p.MaxLevel(Config, need.Key) < need.Value) return ErrorCode.BuildingUpgradeFail5;
            p.UpdatePopulation(Config, now);
            if (p.Population < row.Population) return ErrorCode.BuildingUpgradeFail6;
            return ErrorCode.Success;
        }

        /// <summary>106 action 1: takes UpgradeResource and keeps the worker busy for UpgradeTime; the timer finishes it.</summary>
        private ErrorCode Upgrade(Connection c, Player p, MsgWorkerDispatchReq req, int now)
        {
            sBuilding b = p.Building(req.TargetId);
            sWorker w = p.Worker(req.WorkerType);
            if (w == null) return ErrorCode.BuildingUpgradeFail2;
            if (w.Action != (int)eWorkerAction.WorkerActionNone) return ErrorCode.BuildingUpgradeFail3;
            ErrorCode blocked = UpgradeBlocked(p, b, now);
            if (blocked != ErrorCode.Success) return blocked;
            BuildingCfg row = Config.Building.Get(b.CfgId);
            List<KeyValuePair<int, int>> cost = ConfigTables.Pairs(row.UpgradeResource);
            if (!CanPay(p, cost)) return ErrorCode.BuildingUpgradeFail7;

            List<int> paid = Pay(p, cost);
            w.Action = (int)eWorkerAction.WorkerActionBuildingUpgrade;
            w.TargetId = b.Id;
            w.BegTime = now;
            w.EndTime = now + Math.Max(0, row.UpgradeTime);
            PushWorker(p, w);
            PushResources(p, paid);
            c.Send((int)Protocol.NmGameWorkerDispatchRes, 0, null);
            return ErrorCode.Success;
        }

        /// <summary>
        /// 106 action 2: Resources are the chosen totals per fuel slot (in slot order). The amount
        /// over the current fill is taken from the stock now and added on arrival (EndTime = now +
        /// MoveTime, at least 1 s).
        /// </summary>
        private ErrorCode Carry(Connection c, Player p, MsgWorkerDispatchReq req, int now)
        {
            sBuilding b = p.Building(req.TargetId);
            sBuildMaterial m = b == null ? null : p.Material(b.Id);
            if (m == null) return ErrorCode.MaterialTransportFail;
            sWorker w = p.Worker(req.WorkerType);
            if (w == null || w.Action != (int)eWorkerAction.WorkerActionNone) return ErrorCode.MaterialTransportFail1;
            if (p.Transports.Values.Any(t => t.BuildingId == b.Id)) return ErrorCode.MaterialTransportFail2;
            int burnTime;
            List<KeyValuePair<int, int>> slots = Player.FuelSlots(Config, b.CfgId, out burnTime);
            if (req.Resources.Count != m.Materials.Count || req.Resources.Count > slots.Count) return ErrorCode.MaterialTransportFail3;
            int[] added = new int[m.Materials.Count];
            List<KeyValuePair<int, int>> cost = new List<KeyValuePair<int, int>>();
            for (int i = 0; i < added.Length; i++)
            {
                sResource want = req.Resources[i];
                if (want == null || want.Type != m.Materials[i].Type || want.Value > slots[i].Value) return ErrorCode.MaterialTransportFail3;
                added[i] = Math.Max(0, (int)want.Value - p.FuelNow(Config, m, i, now));
                cost.Add(new KeyValuePair<int, int>((int)want.Type, added[i]));
            }
            if (added.All(a => a == 0)) return ErrorCode.MaterialTransportFail3;
            if (!CanPay(p, cost)) return ErrorCode.MaterialTransportFail4;

            List<int> paid = Pay(p, cost);
            p.Transports[w.Type] = new Transport { BuildingId = b.Id, Added = added };
            w.Action = (int)eWorkerAction.WorkerActionTransport;
            w.TargetId = b.Id;
            w.BegTime = now;
            w.EndTime = now + Math.Max(1, req.MoveTime);
            PushWorker(p, w);
            PushResources(p, paid);
            c.Send((int)Protocol.NmGameWorkerDispatchRes, 0, null);
            return ErrorCode.Success;
        }

        /// <summary>
        /// Finishes every upgrade and transport whose EndTime has come, and pushes 205 for a fuel
        /// slot that has burnt out since its last push, so the heat and the dial see it (the timer calls it).
        /// </summary>
        private void FinishDueWork(int now)
        {
            foreach (Player p in State.Players.Values)
            {
                foreach (sWorker w in p.Workers)
                    if (w.Action != (int)eWorkerAction.WorkerActionNone && w.EndTime <= now) FinishWork(p, w, now);
                foreach (sBuildMaterial m in p.Materials)
                {
                    if (!Enumerable.Range(0, m.Materials.Count).Any(i => m.Materials[i].Value > 0 && p.FuelNow(Config, m, i, now) == 0)) continue;
                    for (int i = 0; i < m.Materials.Count; i++) m.Materials[i].Value = (uint)p.FuelNow(Config, m, i, now);
                    m.Time = now;
                    PushMaterial(p, m);
                }
            }
        }

        /// <summary>
        /// An upgrade ends with the building at NextId (push 200) and the worker idle (203); a
        /// transport ends with the fuel added to what is left at arrival, capped at the slot's
        /// capacity (205), and the worker idle (203).
        /// </summary>
        private void FinishWork(Player p, sWorker w, int now)
        {
            sBuilding b = p.Building(w.TargetId);
            Transport carried;
            p.Transports.TryGetValue(w.Type, out carried);
            p.Transports.Remove(w.Type);
            int action = w.Action;
            w.Action = (int)eWorkerAction.WorkerActionNone;
            w.TargetId = 0;
            w.BegTime = 0;
            w.EndTime = 0;
            if (b != null && action == (int)eWorkerAction.WorkerActionBuildingUpgrade) LevelUp(p, b, now);
            if (b != null && action == (int)eWorkerAction.WorkerActionTransport && carried != null && p.Material(b.Id) != null)
            {
                sBuildMaterial m = p.Material(b.Id);
                int burnTime;
                List<KeyValuePair<int, int>> slots = Player.FuelSlots(Config, b.CfgId, out burnTime);
                int[] left = Enumerable.Range(0, m.Materials.Count).Select(i => p.FuelNow(Config, m, i, now)).ToArray();
                for (int i = 0; i < m.Materials.Count; i++)
                {
                    int add = i < carried.Added.Length ? carried.Added[i] : 0;
                    m.Materials[i].Value = (uint)Math.Min(i < slots.Count ? slots[i].Value : int.MaxValue, left[i] + add);
                }
                m.Time = now;
                PushMaterial(p, m);
            }
            PushWorker(p, w);
            if (b != null && action == (int)eWorkerAction.WorkerActionTransport) TaskProgress(p, 3, Player.TypeOf(Config, b), 1);
        }

        /// <summary>Raises a building to its NextId row, adds any new fuel/expedite entry and moves upgrade tasks on.</summary>
        private void LevelUp(Player p, sBuilding b, int now)
        {
            BuildingCfg row = Config.Building.Get(b.CfgId);
            if (row == null || Config.Building.Get(row.NextId) == null) return;
            b.CfgId = row.NextId;
            bool hadMaterial = p.Material(b.Id) != null, hadExpedite = p.Expedite(b.Id) != null;
            p.AddEconomyEntries(Config, b, now);
            PushBuildings(p, new[] { b });
            if (!hadMaterial && p.Material(b.Id) != null) PushMaterial(p, p.Material(b.Id));
            if (!hadExpedite && p.Expedite(b.Id) != null) PushExpedite(p, p.Expedite(b.Id));
            TaskProgress(p, (int)TaskConType.BuildLvUp, row.Type, Player.Level(Config, b));
        }

        /// <summary>
        /// 107: a time item (ItemCfg type 2) shortens the work on the target building by the item's
        /// value × Count seconds; an item not owned is bought with resource 0 at buyValue0.
        /// </summary>
        private ErrorCode Accelerate(Connection c, Player p, MsgAccelereteReq req, int now)
        {
            if (req.Items == null) return ErrorCode.AccelerateFail;
            ItemCfg item = Config.Item.Get((int)req.Items.CfgId);
            if (item == null || item.type != (int)eItemType.ItemTypeTime) return ErrorCode.AccelerateFail1;
            if (req.Type != (int)eAccelereteType.AccelereteTypeWorker) return ErrorCode.AccelerateFail2;
            sWorker w = p.Workers.FirstOrDefault(o => o.Action != (int)eWorkerAction.WorkerActionNone && o.TargetId == req.TargetId);
            if (w == null) return ErrorCode.AccelerateFail3;
            int count = (int)Math.Max(1, req.Items.Count);
            if (p.ItemCount(item.ID) >= count)
            {
                p.Items[item.ID] = p.ItemCount(item.ID) - count;
                PushItems(p, new[] { item.ID });
            }
            else
            {
                if (item.buyValue0 < 0) return ErrorCode.AccelerateFail4;
                if (p.Resources[0] < (long)item.buyValue0 * count) return ErrorCode.AccelerateFail5;
                p.Resources[0] -= (long)item.buyValue0 * count;
                PushResources(p, new[] { 0 });
            }
            // The worker keeps its action: the client ends its bar at EndTime, the timer finishes the work.
            w.EndTime -= item.value * count;
            PushWorker(p, w);
            c.Send((int)Protocol.NmGameAccelerateRes, 0, null);
            return ErrorCode.Success;
        }

        /// <summary>
        /// 108 (Type 1 = building): finishes the upgrade at once for diamonds (resource 0). A building
        /// a worker is upgrading costs its remaining time × GameConfig 20; otherwise the held part of
        /// UpgradeResource is taken and the price is the missing part × the GameConfig 13-19 rates
        /// plus UpgradeTime × GameConfig 20, rounded up (the client's ResConvert).
        /// </summary>
        private ErrorCode CompleteNow(Connection c, Player p, MsgCompleteNowReq req, int now)
        {
            if (req.Type != (int)eCompleteNowType.CompleteNowTypeWorker) return ErrorCode.Failed;
            sBuilding b = p.Building(req.TargetId);
            if (b == null || Config.Building.Get(b.CfgId) == null) return ErrorCode.BuildingUpgradeFail;
            BuildingCfg row = Config.Building.Get(b.CfgId);
            float timeRate = Config.GameConfigFloat(20);
            sWorker w = p.Workers.FirstOrDefault(o => o.Action == (int)eWorkerAction.WorkerActionBuildingUpgrade && o.TargetId == b.Id);
            List<KeyValuePair<int, int>> take = new List<KeyValuePair<int, int>>();
            int price;
            if (w != null)
            {
                price = Convert.ToInt32(Math.Ceiling(Math.Max(0, w.EndTime - now) * timeRate));
            }
            else
            {
                ErrorCode blocked = UpgradeBlocked(p, b, now);
                if (blocked != ErrorCode.Success) return blocked;
                float missing = 0;
                foreach (KeyValuePair<int, int> need in ConfigTables.Pairs(row.UpgradeResource))
                {
                    if (need.Key < 0 || need.Key >= p.Resources.Length) return ErrorCode.BuildingUpgradeFail;
                    long held = Math.Max(0, p.Resources[need.Key] - take.Where(t => t.Key == need.Key).Sum(t => (long)t.Value));
                    long lacking = Math.Max(0, need.Value - held);
                    missing += lacking * (need.Key == 0 ? 1f : Config.GameConfigFloat(12 + need.Key));
                    take.Add(new KeyValuePair<int, int>(need.Key, (int)(need.Value - lacking)));
                }
                price = Convert.ToInt32(Math.Ceiling(missing + row.UpgradeTime * timeRate));
            }
            long diamondsLeft = p.Resources[0] - take.Where(t => t.Key == 0).Sum(t => (long)t.Value);
            if (diamondsLeft < price) return ErrorCode.BuildingUpgradeFail8;

            List<int> paid = Pay(p, take);
            p.Resources[0] -= price;
            paid.Add(0);
            if (w != null)
            {
                p.Transports.Remove(w.Type);
                w.Action = (int)eWorkerAction.WorkerActionNone;
                w.TargetId = 0;
                w.BegTime = 0;
                w.EndTime = 0;
            }
            LevelUp(p, b, now);
            if (w != null) PushWorker(p, w);
            PushResources(p, paid);
            c.Send((int)Protocol.NmGameCompleteNowRes, 0, new MsgCompleteNowRes { Type = req.Type, TargetId = b.Id });
            return ErrorCode.Success;
        }

        // ---- producers ----

        /// <summary>
        /// 110: with Percent ≥ 20 and some Durable left it succeeds: the building's production value ×
        /// GameConfig 24 of its resource (the gain the client shows), Percent and Durable each drop by
        /// 10; otherwise Result is false and nothing changes.
        /// </summary>
        private ErrorCode ResourceExpedite(Connection c, Player p, MsgResourceExpediteReq req)
        {
            sBuilding b = p.Building(req.Id);
            sResourceExpedite e = p.Expedite(req.Id);
            int value = 0;
            int resType = b == null ? -1 : Player.Production(Config, Config.Building.Get(b.CfgId), out value);
            if (e == null || resType < 0) return ErrorCode.ExpediteFail;
            bool ok = e.Percent >= 20 && e.Durable > 0;
            if (ok)
            {
                p.Resources[resType] += Convert.ToInt32(value * Config.GameConfigFloat(24));
                e.Percent = Math.Max(0, e.Percent - ExpeditePercentCost);
                e.Durable = Math.Max(0, e.Durable - ExpediteDurableCost);
                PushResources(p, new[] { resType });
                PushExpedite(p, e);
            }
            c.Send((int)Protocol.NmGameResourceExpediteRes, 0, new MsgResourceExpediteRes { Result = ok });
            return ErrorCode.Success;
        }

        /// <summary>
        /// 111: repairs Durable to 100 for production value × GameConfig 24 × GameConfig 25 × (100 -
        /// Durable) (the cost ActionFixedPanel shows), paid in the building's own resource.
        /// </summary>
        private ErrorCode DurableAdd(Connection c, Player p, MsgGameExpediteDurableAddReq req)
        {
            sBuilding b = p.Building(req.Id);
            sResourceExpedite e = p.Expedite(req.Id);
            int value = 0;
            int resType = b == null ? -1 : Player.Production(Config, Config.Building.Get(b.CfgId), out value);
            if (e == null || resType < 0) return ErrorCode.ExpediteDurableAddFail;
            if (e.Durable >= 100) return ErrorCode.ExpediteDurableAddFail1;
            int cost = Convert.ToInt32(value * Config.GameConfigFloat(24) * Config.GameConfigFloat(25) * (100 - e.Durable));
            if (p.Resources[resType] < cost) return ErrorCode.ExpediteDurableAddFail2;
            p.Resources[resType] -= cost;
            e.Durable = 100;
            PushExpedite(p, e);
            PushResources(p, new[] { resType });
            c.Send((int)Protocol.NmGameExpediteDurableAddRes, 0, null);
            return ErrorCode.Success;
        }

        /// <summary>112: with a built lightning tower (type 17) and the reward time come, one item of GameConfig 27; next time = now + GameConfig 26.</summary>
        private ErrorCode ReceiveReward(Connection c, Player p, int now)
        {
            int itemId;
            if (p.MaxLevel(Config, (int)eBuildingType.BuildingTypeYlt) < 1 || now < p.ReceiveRewardTime) return ErrorCode.Failed;
            if (!int.TryParse(Config.GameConfigText(27), NumberStyles.Integer, CultureInfo.InvariantCulture, out itemId) || Config.Item.Get(itemId) == null) return ErrorCode.Failed;
            p.Items[itemId] = p.ItemCount(itemId) + 1;
            p.ReceiveRewardTime = now + (int)Config.GameConfigFloat(26);
            PushItems(p, new[] { itemId });
            c.Send((int)Protocol.NmGameReceiveRewardRes, 0, new MsgGameReceiveRewardRes { ReceiveRewardTime = p.ReceiveRewardTime });
            return ErrorCode.Success;
        }

        // ---- items ----

        /// <summary>180: a resource item (ItemCfg type 1) adds value × Count of resource sub_type.</summary>
        private ErrorCode ItemUse(Connection c, Player p, MsgItemUseReq req)
        {
            ItemCfg item = Config.Item.Get(req.CfgId);
            if (item == null) return ErrorCode.ItemUseFail;
            if (req.Count <= 0) return ErrorCode.ItemUseFail1;
            if (p.ItemCount(item.ID) < req.Count) return ErrorCode.ItemUseFail2;
            if (item.type != (int)eItemType.ItemTypeResource || item.sub_type < 0 || item.sub_type >= p.Resources.Length) return ErrorCode.ItemUseFail3;
            p.Items[item.ID] = p.ItemCount(item.ID) - req.Count;
            p.Resources[item.sub_type] += (long)item.value * req.Count;
            PushItems(p, new[] { item.ID });
            PushResources(p, new[] { item.sub_type });
            c.Send((int)Protocol.NmGameItemUseRes, 0, new MsgItemUseRes { CfgId = req.CfgId, Count = req.Count });
            return ErrorCode.Success;
        }

        /// <summary>181: buys Count items for buyValue0 × Count of resource 0 (buyValue0 -1: not for sale).</summary>
        private ErrorCode ItemBuy(Connection c, Player p, MsgItemBuyReq req)
        {
            ItemCfg item = Config.Item.Get(req.CfgId);
            if (item == null) return ErrorCode.ItemBuyFail;
            if (req.Count <= 0) return ErrorCode.ItemBuyFail1;
            if (item.buyValue0 < 0) return ErrorCode.ItemBuyFail2;
            long price = (long)item.buyValue0 * req.Count;
            if (p.Resources[0] < price) return ErrorCode.ItemBuyFail3;
            p.Resources[0] -= price;
            p.Items[item.ID] = p.ItemCount(item.ID) + req.Count;
            PushResources(p, new[] { 0 });
            PushItems(p, new[] { item.ID });
            c.Send((int)Protocol.NmGameItemBuyRes, 0, new MsgItemBuyRes { CfgId = req.CfgId, Count = req.Count });
            return ErrorCode.Success;
        }
    }
}
