using System;
using GameWork;

namespace HotFix_Project
{
    public class STime
    {
        //服务器时间和本机的时差(单位秒)
        private static int serverTimeOffset = 0;
        /// <summary>
        /// 设置服务器时间
        /// </summary>
        public static void SetServerTime(int ServerTime)
        {
            //这里获取的是UTC时间
            TimeSpan ts = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0);
            // Stores the offset from local UTC to server time in whole seconds; a device clock 5
            // seconds behind gives serverTimeOffset = 5.
            serverTimeOffset = System.Convert.ToInt32(ServerTime - ts.TotalSeconds);
        }
        /// <summary>
        /// 获取当前服务器时间
        /// </summary>
        public static int GetTimeNow()
        {
            // Local Unix seconds plus the stored offset, so this stays correct if the device clock
            // is wrong but still steady.
            return System.Convert.ToInt32((DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0)).TotalSeconds) + serverTimeOffset;
        }

        public static int GetTime(int target)
        {
            int timeNow = GetTimeNow();
            // Seconds left until target; negative once target has passed.
            return target - timeNow;
        }
        /// <summary>
        /// 获取天数
        /// </summary>
        public static int GetDay()
        {
            // Whole days since the Unix epoch from the local clock, without the server offset.
            return (DateTime.UtcNow - new DateTime(1970, 1, 1)).Days;
        }

        /// <summary>
        /// 获取目标时间到当前时间的相差值，格式为00：00：00
        /// </summary>
        public static string GetTimeStr(int target)
        {
            return Funcs.ToStrTime(GetTime(target));
        }
    }
}
