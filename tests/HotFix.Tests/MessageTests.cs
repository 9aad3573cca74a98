/*
 * Checks the generated protobuf records for save data, the player cache, rankings and client
 * messages by writing them to bytes and reading them back, then checks wire-level rules on
 * hand-written bytes. RoundTrip is the shared step: it serialises a message, merges it into a
 * fresh instance and requires the re-serialised bytes to match, so every set field must survive
 * both directions. Each test then spot-checks a few read-back values, favouring edge cases such as
 * negatives, values past 32 bits, ulong.MaxValue and repeated records nested in other records.
 */
using System;
using Google.Protobuf;
using Xunit;

namespace HotFix.Tests
{
    /// <summary>The message and save-data libraries: records written to bytes and read back.</summary>
    public class MessageTests
    {
        private static T RoundTrip<T>(T message) where T : IMessage, new()
        {
            // Comparing the copy's bytes with the original's covers every field at once; a field
            // that is dropped or misread on the way in changes the second array.
            byte[] bytes = message.ToByteArray();
            // The new() constraint is what lets an empty target be created; MergeFrom adds to
            // existing content, so the target has to start empty.
            T copy = new T();
            copy.MergeFrom(bytes);
            Assert.Equal(bytes, copy.ToByteArray());
            return copy;
        }

        /// <summary>
        /// Builds the soldier record that fills several repeated lists in Data6 and in a truck.
        /// </summary>
        private static SqlRole.sSoldier Soldier(int cfgId, int count)
        {
            return new SqlRole.sSoldier { CfgId = cfgId, Count = count };
        }

        [Fact]
        public void RoleSaveRecordsReadBackEqual()
        {
            // X is negative and GuildId needs more than 32 bits, so both sign handling and 64-bit
            // values are covered in the same record.
            SqlRole.Data1 data1 = RoundTrip(new SqlRole.Data1 { Name = "Ann", X = -3, Y = 7, GuildName = "North", GuildId = 1L << 40, StoryIdx = 2, ReceiveRewardTime = 1700000000 });
            Assert.Equal("Ann", data1.Name);
            Assert.Equal(-3, data1.X);
            Assert.Equal(1L << 40, data1.GuildId);
            Assert.Equal(1700000000, data1.ReceiveRewardTime);

            SqlRole.Data2 data2 = new SqlRole.Data2();
            data2.Resources.Add(new SqlRole.sResource { Type = 1, Value = 500 });
            data2.Items.Add(new SqlRole.sItem { CfgId = 2001, Count = 3 });
            data2 = RoundTrip(data2);
            Assert.Equal(500, data2.Resources[0].Value);
            Assert.Equal(2001, data2.Items[0].CfgId);

            SqlRole.Data3 data3 = new SqlRole.Data3 { BigNodeId = 2 };
            // Builds and Workers are repeated message fields; each gets one element whose last
            // field is read back.
            data3.Builds.Add(new SqlRole.sBuilding { CfgId = 101, X = 16, Y = 26 });
            data3.Workers.Add(new SqlRole.sWorker { Type = 1, Action = 1, TargetId = 5, BegTime = 10, EndTime = 70 });
            data3 = RoundTrip(data3);
            Assert.Equal(2, data3.BigNodeId);
            Assert.Equal(26, data3.Builds[0].Y);
            Assert.Equal(70, data3.Workers[0].EndTime);

            SqlRole.Data4 data4 = new SqlRole.Data4();
            data4.Roads.Add(new SqlRole.sBuilding { X = 20, Y = 25 });
            // Roads reuses the sBuilding record with only the position set.
            Assert.Equal(25, RoundTrip(data4).Roads[0].Y);

            SqlRole.Data5 data5 = new SqlRole.Data5 { ProduceTime = 99 };
            SqlRole.sBuildMaterial material = new SqlRole.sBuildMaterial { Id = 1, Time = 50 };
            material.Materials.Add(new SqlRole.sResource { Type = 2, Value = 300 });
            data5.Materials.Add(material);
            data5.Expedites.Add(new SqlRole.sResourceExpedite { Id = 5, Durable = 80, Percent = 40, Times = 2, TimeSce = 30 });
            data5 = RoundTrip(data5);
            // This reads through two levels of repeated messages: a resource inside a build
            // material inside Data5.
            Assert.Equal(300, data5.Materials[0].Materials[0].Value);
            Assert.Equal(30, data5.Expedites[0].TimeSce);

            SqlRole.Data6 data6 = new SqlRole.Data6 { CureBegTime = 1, CureEndTime = 2 };
            SqlRole.sHero hero = new SqlRole.sHero { Type = 3, Level = 4, Exp = 5, Status = 1, TargetId = 9 };
            data6.Heros.Add(hero);
            data6.Soldiers.Add(Soldier(11, 20));
            // The truck mixes a repeated message field (Soldiers) with repeated ints (Heros and
            // Items), and it is itself an element of a repeated field.
            SqlRole.sTruck truck = new SqlRole.sTruck { Type = 2, Durable = 90, HeroCount = 1 };
            truck.Soldiers.Add(Soldier(12, 5));
            truck.Heros.Add(3);
            truck.Items.Add(2001);
            data6.Trucks.Add(truck);
            data6.WoundedSoldiers.Add(Soldier(13, 1));
            data6.DeathSoldiers.Add(Soldier(14, 2));
            data6.CureSoldiers.Add(Soldier(15, 3));
            data6.SoldierTrains.Add(new SqlRole.sSoldierTrain { BuildType = 40, CfgId = 11, Count = 6, BegTime = 1, EndTime = 9 });
            // All five soldier lists and the train list come back through one round trip; the
            // asserts sample the hero, the truck, the cure list and the train list.
            data6 = RoundTrip(data6);
            Assert.Equal(9, data6.Heros[0].TargetId);
            Assert.Equal(2001, data6.Trucks[0].Items[0]);
            Assert.Equal(15, data6.CureSoldiers[0].CfgId);
            Assert.Equal(6, data6.SoldierTrains[0].Count);

            SqlRole.Data7 data7 = new SqlRole.Data7 { CfgId = 1, Status = 1 };
            data7.Tasks.Add(new SqlRole.sTask { CfgId = 101, Value = 1, Status = 2 });
            Assert.Equal(2, RoundTrip(data7).Tasks[0].Status);
        }

        [Fact]
        public void PlayerCacheRecordsReadBackEqual()
        {
            // Data1 is a whole save record embedded in the cache record, so the nested message has
            // to be read back from inside its parent's bytes.
            DataCache.sPlayerData player = new DataCache.sPlayerData { Data1 = new SqlRole.Data1 { Name = "Ann" }, BigNodeId = 1, TaskChapterId = 2, TaskChapterStatus = 1 };
            player.Roads.Add(new SqlRole.sRoad { PosX = 20, PosY = 25 });
            player.Workers.Add(new SqlRole.sWorker { Type = 1 });
            player.SoldierTrain.Add(new SqlRole.sSoldierTrain { CfgId = 11 });
            player.Tasks.Add(new SqlRole.sTask { CfgId = 101 });
            player = RoundTrip(player);
            Assert.Equal("Ann", player.Data1.Name);
            Assert.Equal(25, player.Roads[0].PosY);
            Assert.Equal(11, player.SoldierTrain[0].CfgId);
            Assert.Equal(2, player.TaskChapterId);

            // ulong.MaxValue sets every bit of the unsigned 64-bit field, so the top bit has to
            // survive the round trip unchanged.
            DataCache.sPlayerCreateSave save = new DataCache.sPlayerCreateSave { UserId = ulong.MaxValue, PlayerId = 7, Name = "Ann", Population = 30 };
            save.Roads.Add(new SqlRole.sRoad { PosX = 19, PosY = 25 });
            save = RoundTrip(save);
            Assert.Equal(ulong.MaxValue, save.UserId);
            Assert.Equal(19, save.Roads[0].PosX);
            Assert.Equal(30, save.Population);
        }

        [Fact]
        public void RankingListsReadBackEqual()
        {
            SqlRanking.sDataList datas = new SqlRanking.sDataList();
            // An Id past 32 bits and a negative Value2 repeat the 64-bit and sign cases for the
            // ranking record.
            datas.Datas.Add(new SqlRanking.sData { Id = 1L << 33, Value1 = 5, Value2 = -1, Rank = 1 });
            datas = RoundTrip(datas);
            Assert.Equal(1L << 33, datas.Datas[0].Id);
            Assert.Equal(-1, datas.Datas[0].Value2);

            SqlRanking.sRewardList rewards = new SqlRanking.sRewardList();
            rewards.Rewards.Add(new SqlRanking.sReward { RoleId = 9, Rank = 2, IsReceive = true });
            // Only true is tested, because false is a zero value and, by the rule in WireRules, is
            // not written at all.
            Assert.True(RoundTrip(rewards).Rewards[0].IsReceive);
        }

        [Fact]
        public void ClientMessageReadsBackEqual()
        {
            MsgGameClient.MsgTaskChapterRes chapter = new MsgGameClient.MsgTaskChapterRes { CfgId = 1, Status = 1 };
            chapter.Tasks.Add(new MsgGameClient.sMsgTask { CfgId = 101, CurValue = 1, Status = 2 });
            chapter = RoundTrip(chapter);
            Assert.Equal(2, chapter.Tasks[0].Status);

            MsgGameClient.MsgUserAuthReq auth = RoundTrip(new MsgGameClient.MsgUserAuthReq { UserId = 42, Token = 7, ChannelName = "local" });
            // Compared as 42UL because UserId is an unsigned 64-bit field.
            Assert.Equal(42UL, auth.UserId);
            Assert.Equal("local", auth.ChannelName);
        }

        [Fact]
        public void SpeedUpRequestCarriesOneItem()
        {
            MsgGameClient.MsgAccelereteReq request = new MsgGameClient.MsgAccelereteReq { Type = 1, TargetId = 5 };
            // Items is a single message field, not a list; when it is left unset, it reads back as
            // null rather than as an empty sItem.
            Assert.Null(RoundTrip(request).Items);
            // The same request object is reused, so the second round trip shows the field
            // appearing while TargetId stays intact.
            request.Items = new MsgGameClient.sItem { CfgId = 1001, Count = 1 };
            MsgGameClient.MsgAccelereteReq read = RoundTrip(request);
            Assert.Equal(1001u, read.Items.CfgId);
            Assert.Equal(5, read.TargetId);
        }

        [Fact]
        public void UnknownFieldsAreSkipped()
        {
            // Field 15 (varint) and field 14 (length-delimited) are unknown to sItem.
            byte[] bytes = { 120, 5, 114, 2, 1, 2, 8, 9, 16, 3 };
            SqlRole.sItem item = new SqlRole.sItem();
            // MergeFrom has to skip both unknown fields by their wire type and still read the
            // known CfgId and Count that follow them.
            item.MergeFrom(bytes);
            Assert.Equal(9, item.CfgId);
            Assert.Equal(3, item.Count);
        }

        [Fact]
        public void RepeatedIntsReadPackedAndUnpacked()
        {
            SqlRole.sTruck truck = new SqlRole.sTruck();
            truck.Heros.Add(3);
            truck.Heros.Add(7);
            // On output, the two heroes share a single tag and length in packed form rather than
            // one tag per element.
            Assert.Equal(new byte[] { 42, 2, 3, 7 }, truck.ToByteArray());

            // Heroes packed (42) then one unpacked (40); items unpacked (48) then packed (50).
            SqlRole.sTruck read = new SqlRole.sTruck();
            // A reader has to accept both forms for the same field and append values in stream
            // order, so the packed pair and the lone unpacked value join into one list.
            read.MergeFrom(new byte[] { 42, 2, 3, 7, 40, 9, 48, 1, 50, 2, 4, 5 });
            Assert.Equal(new[] { 3, 7, 9 }, read.Heros);
            Assert.Equal(new[] { 1, 4, 5 }, read.Items);
        }

        [Fact]
        public void WireRules()
        {
            // A negative int32 is sign-extended: 10 bytes after the tag.
            byte[] negative = new SqlRole.sItem { CfgId = -1 }.ToByteArray();
            Assert.Equal(11, negative.Length);
            // CalculateSize is checked against the actual written length for this worst-case
            // value.
            Assert.Equal(11, new SqlRole.sItem { CfgId = -1 }.CalculateSize());

            // Zero scalars and empty strings are not written.
            Assert.Empty(new SqlRole.Data1 { Name = "", X = 0, GuildId = 0L }.ToByteArray());

            // A message cut short throws instead of reading half a value.
            byte[] whole = new SqlRole.Data1 { Name = "Ann", Level = 300 }.ToByteArray();
            // Dropping the last byte leaves the final value incomplete, and a three-byte prefix
            // stops early in the message; in both cases the read must throw rather than return a
            // partly filled record.
            Assert.ThrowsAny<Exception>(() => new SqlRole.Data1().MergeFrom(whole[..^1]));
            Assert.ThrowsAny<Exception>(() => new SqlRole.Data1().MergeFrom(whole[..3]));
        }
    }
}
