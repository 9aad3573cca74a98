using System;
using System.Threading;
using Player;

namespace HotFix.Tests
{
    /// <summary>The one client every end-to-end test shares, booted by the player's own code.</summary>
    public static class Client
    {
        private static bool started;

        public static void Start()
        {
            if (started) return;
            started = true;
            Host.Start(false, true);
        }

        /// <summary>Runs frames until done holds; false when seconds of real time pass first.</summary>
        public static bool RunUntil(Func<bool> done, float seconds = 20)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!done())
            {
                if (DateTime.Now > end) return false;
                Host.Frame(0.05f);
                Thread.Sleep(2);
            }
            return true;
        }
    }
}
