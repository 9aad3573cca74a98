using System;
using System.Collections.Generic;
using System.Linq;
using HotFix_Project;
using Player;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace HotFix.Tests
{
    /// <summary>The opening story, the weather and the citizens.</summary>
    public class StoryTests
    {
        private const string Guidance = "GuidanceClick/ScaleContent/Content/BtnClick";
        private const string TalkBg = "RolePanel/Dyanmic/BtnImageBg";

        /// <summary>
        /// Signs in by device as the client does at start-up, from the given device; a new device
        /// gets a new player. Returns when the first load is in.
        /// </summary>
        private static void SignIn(string device)
        {
            string shared = Environment.GetEnvironmentVariable("HOTFIX_DEVICE_ID");
            Environment.SetEnvironmentVariable("HOTFIX_DEVICE_ID", device);
            try
            {
                Login.Instance.StartLogin();
                Assert.True(Client.RunUntil(() => Host.Find("BlackMaskPanel") != null));
                Assert.True(Client.RunUntil(() => StoryMgr.Instance.IsPlay || Host.Find("BlackMaskPanel") == null));
                Assert.Equal(Login.Instance.uid, (ulong)Client.Player.Uid);
            }
            finally
            {
                Environment.SetEnvironmentVariable("HOTFIX_DEVICE_ID", shared);
            }
        }

        /// <summary>Plays on as a user would, tapping the talk and the guidance, until the city is handed back.</summary>
        private static void PlayToTheEnd()
        {
            Assert.True(Client.RunUntil(() =>
            {
                if (Host.Find(TalkBg) != null) Client.Click(TalkBg);
                if (Host.Find(Guidance) != null) Client.Click(Guidance);
                return !StoryMgr.Instance.IsPlay;
            }, 60));
        }

        private static WeatherState Weather
        {
            get { return WeatherSystem.Instance.gameObject.GetComponent<WeatherState>(); }
        }

        private static void AssertWeather(int id)
        {
            WeatherSettingCfg row = Singleton<CfgManager>.Instance.GetData<WeatherSettingCfg>(id);
            Assert.Equal(new[] { row.DayState, row.FlakesLevel, row.FogLevel, row.ScreenIceLevel, row.SnowParticleLevel },
                new[] { Weather.DayState, Weather.FlakesLevel, Weather.FogLevel, Weather.ScreenIceLevel, Weather.SnowParticleLevel });
        }

        /// <summary>Every light the weather switches is on at night and off by day.</summary>
        private static void AssertLights()
        {
            LightAndSnowEffectCtrl lights = WeatherSystem.Instance.lsCtrl;
            bool night = !WeatherSystem.Instance.IsDay;
            Assert.All(lights.buildLights.Values.Concat(lights.roadLights).Where(r => r != null), r => Assert.Equal(night, r.gameObject.activeSelf));
        }

        [Fact]
        public void ANewPlayerPlaysTheOpeningStoryAndGetsTheCity()
        {
            Client.InCity();
            bool playStory = GameEnter.PlayStory;
            GameEnter.PlayStory = true;
            try
            {
                SignIn("story-device-" + Guid.NewGuid());
                LocalizeCfg_Part1 words = new LocalizeCfg_Part1();
                // Part1: the black mask and its text over a hidden, locked, snowed-in city.
                Assert.True(Client.RunUntil(() => Client.Text("BlackMaskPanel/Content/_TextTips") == words.GetStr(1)));
                Assert.True(StoryMgr.Instance.curPart is Part1);
                Assert.Null(Host.Find("CityMainPanel"));
                Assert.Null(Host.Find("Roads"));
                Assert.True(CityMap.lockCamera);
                AssertWeather(10);
                AssertLights();

                // The static dialogue, then the dynamic one that holds the story until it is tapped.
                Assert.True(Client.RunUntil(() => Client.Text("RolePanel/Static/_TextTalk") == words.GetStr(4)));
                Assert.Equal(words.GetStr(2), Client.Text("RolePanel/Static/_TextName"));
                Assert.Equal("Role001", Host.Find("RolePanel/Static/_ImageIcon").GetComponent<Image>().sprite.name);
                Assert.True(Client.RunUntil(() => Host.Find("RolePanel/Dyanmic/Talk/_TextTalkDyanmic") != null));
                Assert.Equal(words.GetStr(7), Host.Find("RolePanel/Dyanmic/Talk/_TextTalkDyanmic").GetComponent<TextMesh>().text);
                Assert.NotNull(Host.Find("RolePanel/Dyanmic/Content/Role001(Clone)"));
                // The base vehicle has driven to its stop and stands still.
                GameObject vehicle = StoryObjPool.Instance.Jidiche;
                Assert.Equal(new Vector2(60.05f, 7.85f), (Vector2)vehicle.transform.position);
                Assert.True(vehicle.transform.Find("Static").gameObject.activeSelf);
                Assert.False(vehicle.transform.Find("Ani").gameObject.activeSelf);
                float held = StoryMgr.Instance.curPart.time;
                Client.Run(2);
                Assert.Equal(held, StoryMgr.Instance.curPart.time);
                Client.Click(TalkBg);

                // The guidance tap at the workshop site tells the server the first step is seen.
                Assert.True(Client.RunUntil(() => Host.Find(Guidance) != null));
                Assert.Equal((Vector2)Entity.GetU3DPos(new Vector2(21.5f, 26.5f)), (Vector2)Host.Find("GuidanceClick").transform.position);
                Assert.Equal(0, Client.Player.StoryIdx);
                Client.Click(Guidance);
                Assert.Null(Host.Find(Guidance));
                Assert.True(Client.RunUntil(() => Client.Player.StoryIdx == 1));
                // The two workers walk in, and the build effect takes the site.
                Assert.True(Client.RunUntil(() => Host.Find("stroyNpcRoot/StoryNpc2") != null));
                Assert.Equal(3, Host.Find("stroyNpcRoot/StoryNpc1").GetComponent<NpcAnimCtrl>().moveState);
                Assert.True(Client.RunUntil(() => Host.Find("gongrenxiaowu(Clone)/BuildEffect1(Clone)") != null));
                Assert.Null(Host.Find("stroyNpcRoot/StoryNpc1"));

                // Part2 follows on its own, with the workers' bar only, and ends with 109 {2}.
                Assert.True(Client.RunUntil(() => StoryMgr.Instance.curPart is Part2 && CityMainPanel.Instance.state == 1));
                Assert.NotNull(Host.Find("CityMainPanel/Content/TopLeftMenus/Workers"));
                Assert.Null(Host.Find("CityMainPanel/Content/Top"));
                PlayToTheEnd();
                Assert.True(Client.RunUntil(() => Client.Player.StoryIdx == 2));

                // The city is handed over: main screen, free camera, citizens, auto weather by day.
                Assert.Equal(GameState.None, GameMain.Instance.gameState);
                Assert.Equal(99, CityMainPanel.Instance.state);
                Assert.Equal(Client.Player.Name, Client.Text("CityMainPanel/Content/Top/BtnVip/_TextVip"));
                Assert.False(CityMap.lockCamera);
                Assert.Null(StoryMgr.Instance.curPart);
                Assert.True(WeatherSystem.Instance.IsAuto);
                AssertWeather(1);
                AssertLights();
                Assert.NotNull(Host.Find("Roads/20_25"));
                Assert.Equal(NpcMgr.Instance.CityzenCount, Host.Find("cityzenRoot").transform.childCount);
                Assert.Null(Host.Find("gongrenxiaowu(Clone)"));
                Assert.Null(Host.Find("dixiacangku(Clone)"));
            }
            finally
            {
                GameEnter.PlayStory = playStory;
            }
            Client.InCity();
        }

        [Fact]
        public void TheStoryStartsWhereTheServerLeftIt()
        {
            Client.InCity();
            string device = "resume-device-" + Guid.NewGuid();
            bool playStory = GameEnter.PlayStory;
            try
            {
                // With the story off, a new player (StoryIdx 0) goes straight to the city.
                GameEnter.PlayStory = false;
                SignIn(device);
                Client.InCity();
                Assert.Equal(0, Client.Player.StoryIdx);
                Assert.False(StoryMgr.Instance.IsPlay);
                Assert.Equal(GameState.None, GameMain.Instance.gameState);

                // StoryIdx 1 starts at Part2, the vehicle already at its stop.
                Client.Server.Change(state => state.Players[Login.Instance.playerId].StoryIdx = 1);
                GameEnter.PlayStory = true;
                SignIn(device);
                Assert.True(StoryMgr.Instance.IsPlay);
                Assert.True(StoryMgr.Instance.curPart is Part2);
                Assert.Equal(1, StoryMgr.Instance.index);
                Assert.Equal(GameState.PlayStroy, GameMain.Instance.gameState);
                Assert.Equal(new Vector2(60.05f, 7.85f), (Vector2)StoryObjPool.Instance.Jidiche.transform.position);
                PlayToTheEnd();
                Assert.True(Client.RunUntil(() => Client.Player.StoryIdx == 2));
                Assert.Equal(99, CityMainPanel.Instance.state);

                // StoryIdx 2 plays nothing, though the story is on.
                SignIn(device);
                Client.InCity();
                Assert.False(StoryMgr.Instance.IsPlay);
                Assert.Equal(GameState.None, GameMain.Instance.gameState);
                Assert.False(CityMap.lockCamera);
            }
            finally
            {
                GameEnter.PlayStory = playStory;
            }
        }

        [Fact]
        public void ATapThatOpensTheNextTalkOrGuideKeepsItOpen()
        {
            Client.InCity();
            StoryEvent story = StoryEvent.Instance;
            int taps = 0;
            // As a part's script may do: the tap on a talk opens the next talk, which waits for its own tap.
            story.ShowRoleDyanmic(1, () => story.ShowRoleDyanmic(2, () => taps++));
            Client.Click(TalkBg);
            Assert.NotNull(Host.Find(TalkBg));
            Client.Click(TalkBg);
            Assert.Equal(1, taps);
            Assert.Null(Host.Find(TalkBg));
            // The same for the guidance pointer.
            story.SetGuidance(new Vector2(20, 25), () => story.SetGuidance(new Vector2(21, 25), () => taps++));
            Client.Click(Guidance);
            Assert.NotNull(Host.Find(Guidance));
            Client.Click(Guidance);
            Assert.Equal(2, taps);
            Assert.Null(Host.Find(Guidance));
        }

        [Fact]
        public void TheWeatherFollowsDayAndNightAndTheLightsFollowIt()
        {
            Client.InCity();
            Assert.True(WeatherSystem.Instance.IsAuto);
            // Every 30 s a row of the day or night pool, as the server clock's 30 s slot is even or odd.
            int slot;
            GameObject flakes = Weather.flakes;
            do
            {
                slot = STime.GetTimeNow() / 30;
                Client.Run(31);
            }
            while (slot != STime.GetTimeNow() / 30);
            Assert.NotSame(flakes, Weather.flakes);
            List<WeatherSettingCfg> pool = Singleton<CfgManager>.Instance.WeatherSettingCfg_Map.Values.Where(r => r.UseGrop == (slot % 2 == 0 ? 1 : 2)).ToList();
            Assert.Contains(pool, r => r.DayState == Weather.DayState && r.FlakesLevel == Weather.FlakesLevel && r.FogLevel == Weather.FogLevel
                && r.ScreenIceLevel == Weather.ScreenIceLevel && r.SnowParticleLevel == Weather.SnowParticleLevel);
            Assert.Equal(slot % 2 == 0, WeatherSystem.Instance.IsDay);
            AssertLights();
            // The flakes of the row's level hang under the weather; the screen ices over by its level.
            Assert.Equal("FlakesEffect" + Weather.FlakesLevel + "(Clone)", Weather.flakes.name);
            Assert.Same(Weather.transform, Weather.flakes.transform.parent);
            Assert.Equal(Weather.ScreenIceLevel / 3f, Weather.ScreenEffect.GetComponent<Image>().color.a, 3);
        }

        [Fact]
        public void TenCitizensWalkTheRoads()
        {
            Client.InCity();
            Transform root = Host.Find("cityzenRoot").transform;
            Assert.Equal(NpcMgr.Instance.CityzenCount, root.childCount);
            Assert.Contains("cityzenRoot/Cityzen10 pos=(", Host.Show("cityzenRoot"));
            List<NpcMoveCtrl> walkers = Enumerable.Range(0, root.childCount).Select(i => root.GetChild(i).GetComponent<NpcMoveCtrl>()).ToList();
            Vector3[] from = walkers.Select(w => w.transform.position).ToArray();
            for (int frame = 0; frame < 400; frame++)
            {
                Host.Frame(0.05f);
                // Always on a road plot, walking from road to road.
                Assert.All(walkers, w => Assert.NotNull(CityMain.Instance.GetRoad(w.pos_x, w.pos_y)));
                Assert.All(walkers, w => Assert.True(w.isMove));
            }
            Assert.Contains(walkers, w => w.transform.position != from[walkers.IndexOf(w)]);
            // Each carries a light that the weather switches.
            Assert.All(walkers, w => Assert.Contains(w.lightRender, WeatherSystem.Instance.lsCtrl.roadLights));
            AssertLights();
        }
    }
}
