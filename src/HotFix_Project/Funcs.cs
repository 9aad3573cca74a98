/*
 * Static formatting helpers for UI text: short K/M numbers, comma grouping, countdown strings,
 * node IDs from 'x,y' text, and localized resource names.
 */
using GameWork;
using UnityEngine;
using System;
using LitJson;
using MsgGameClient;
namespace HotFix_Project
{
    public class Funcs
    {
        /// <summary>
        /// Below 1000 the number is printed as it is. Otherwise it is divided by 1000 or 1000000
        /// and shown with one decimal, so 1500 gives '1.5K' and 2500000 gives '2.5M'.
        /// </summary>
        public static string GetStringValue(uint value)
        {
            string str = "";
            if (value < 1000)
                str = value.ToString();
            else if (value < 1000000)
                str = (Convert.ToSingle(value) / 1000).ToString("0.0") + "K";
            else
                str = (Convert.ToSingle(value) / 1000000).ToString("0.0") + "M";
            return str;
        }


        /// <summary>
        /// 把数值（只能是数字字符串）加上分隔符返回
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string GetStrSpliteValue(int value)
        {
            // A negative value keeps its minus sign in front of the first group, so -123456 becomes
            // "-123,456".
            string old = value.ToString();
            string str = string.Empty;
            for (int i = 0; i < old.Length; i++)
            {
                // A comma goes before each digit whose remaining length is a multiple of 3, except
                // at the start. For 1234567, commas go before indexes 1 and 4, giving '1,234,567'.
                if ((old.Length - i) % 3 == 0 && i != 0 && old[i - 1] != '-')
                {
                    str += ",";
                }
                str += old[i];

            }
            return str;
        }

        public static string ToStrTime(int second)
        {
            string str = "";
            // Days appear only when at least a day is left: 90061 seconds gives '1d 01:01:01', and
            // 61 gives '00:01:01'.
            System.TimeSpan ts = new System.TimeSpan(0, 0, second);
            if (ts.Days > 0)
                str = ts.Days.ToString() + "d ";
             str += ts.Hours.ToString("00") + ":" + ts.Minutes.ToString("00") + ":" + ts.Seconds.ToString("00");
            return str;
        }

        public static int GetNodeID(string s)
        {
            // s must be 'x,y' with integer parts; fewer than two parts or a non-number throws.
            string[] arr = s.Split(',');
            return Node.GetID(int.Parse(arr[0]), int.Parse(arr[1]));
        }



        public static string GetResName(int resType)
        {
            // Maps resource types 0 to 7 to localization string IDs; any other value gives an
            // empty string.
            if (resType == (int)eResourceType.ResourceType0)//Food
                return Singleton<LocalizationMgr>.Instance.GetStr(73);
            else if (resType == (int)eResourceType.ResourceType1)//Building
                return Singleton<LocalizationMgr>.Instance.GetStr(5);
            else if (resType == (int)eResourceType.ResourceType2)//Petrol
                return Singleton<LocalizationMgr>.Instance.GetStr(69);
            else if (resType == (int)eResourceType.ResourceType3)//Scrap
                return Singleton<LocalizationMgr>.Instance.GetStr(4);
            else if (resType == (int)eResourceType.ResourceType4)//Ammo
                return Singleton<LocalizationMgr>.Instance.GetStr(8);
            else if (resType == (int)eResourceType.ResourceType5)//Steel
                return Singleton<LocalizationMgr>.Instance.GetStr(70);
            else if (resType == (int)eResourceType.ResourceType6)//Medical
                return Singleton<LocalizationMgr>.Instance.GetStr(71);
            else if (resType == (int)eResourceType.ResourceType7)//Uranium
                return Singleton<LocalizationMgr>.Instance.GetStr(72);
            else
                return "";
        }
    }
}
