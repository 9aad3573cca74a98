/*
 * Checks that a cold start ends on the city screen with the config tables and panels loaded, and
 * that delayed calls and throttled update groups run on the frames and with the time the scheduler
 * promises.
 */
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using HotFix_Project;
using Player;
using Xunit;

namespace HotFix.Tests
{
    /// <summary>Start-up and per-frame scheduling.</summary>
    public class StartupTests
    {
        [Fact]
        public void ClientStartsToTheCityScreen()
        {
            Client.Start();
            CfgManager cfg = Singleton<CfgManager>.Instance;
            // Waits for both the full config load and the login leaving its None state.
            Assert.True(Client.RunUntil(() => cfg.isLoadAll && Login.Instance.currentState != ConnectState.None));
            // Every table but SoldierCfg (shipped empty) has rows.
            int filled = 0;
            foreach (FieldInfo field in typeof(CfgManager).GetFields())
            {
                // Reflection counts each public field ending in _Map whose dictionary holds rows.
                if (field.Name.EndsWith("_Map") && ((IDictionary)field.GetValue(cfg)).Count > 0) filled++;
            }
            Assert.Equal(16, filled);
            Assert.Equal(28, Singleton<PanelManager>.Instance.panelMap.Count);
            Assert.NotNull(Host.Find("CityMainPanel/Content/Top/BtnVip/_TextVip"));
            Assert.NotNull(Host.Find("WeatherSystem"));
            Assert.NotNull(Host.Find("City"));
        }

        [Fact]
        public void DelayedCallsAndThrottledGroupsRunOnTheirFrames()
        {
            int delayed = 0;
            // After 0.2 s of frames the call has not run; by 0.4 s it has run exactly once.
            GameEnter.AddInvokeFunc(() => delayed++, 0.25f);
            Host.Frame(0.1f);
            Host.Frame(0.1f);
            Assert.Equal(0, delayed);
            Host.Frame(0.1f);
            Host.Frame(0.1f);
            Assert.Equal(1, delayed);

            // Four hooks fill the four groups: each runs on one frame in five, with the time
            // gathered since its last run; the fifth frame runs none.
            bool counting = true;
            List<int>[] runs = { new List<int>(), new List<int>(), new List<int>(), new List<int>() };
            List<float> times = new List<float>();
            int frame = 0;
            for (int i = 0; i < 4; i++)
            {
                List<int> own = runs[i];
                GameEnter.AddUpdateLow(deltaTime =>
                {
                    // The hooks stay registered after this test, so the flag stops them recording
                    // later frames.
                    if (!counting) return;
                    own.Add(frame);
                    times.Add(deltaTime);
                });
            }
            // The hooks read the loop's frame variable, so each records the frame it ran on.
            for (frame = 0; frame < 10; frame++) Host.Frame(0.1f);
            counting = false;
            HashSet<int> frames = new HashSet<int>();
            foreach (List<int> own in runs)
            {
                Assert.Equal(2, own.Count);
                Assert.Equal(5, own[1] - own[0]);
                frames.UnionWith(own);
            }
            // Four groups each run on two distinct frames, giving 8 of the 10 frames; the other
            // two run no group.
            Assert.Equal(8, frames.Count);
            // Five frames of 0.1 s between runs give 0.5.
            Assert.Equal(0.5f, times[times.Count - 1], 3);
        }
    }
}
