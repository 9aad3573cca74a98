/*
 * Static registry mapping integer keys to ordered lists of listeners. AddListener appends, so the
 * same function added twice is called twice. RemoveListener takes out one matching entry and drops
 * a key whose list becomes empty. Brocast calls a key's listeners in the order they were added and
 * ignores unknown keys.
 */
using GameWork;
using System;
using System.Collections.Generic;

namespace HotFix_Project
{
    class _Event
    {
        private static Dictionary<int, List<Action<NetArgs>>> map = new Dictionary<int, List<Action<NetArgs>>>();
        public static void AddListener(int key, Action<NetArgs> func)
        {
            if (!map.ContainsKey(key))
            {
                List<Action<NetArgs>> list = new List<Action<NetArgs>>();
                map.Add(key, list);
            }
            map[key].Add(func);
        }

        public static void RemoveListener(int key, Action<NetArgs> func)
        {
            if (map.ContainsKey(key))
            {
                if (map[key].Contains(func))
                {
                    // List.Remove takes out only the first matching entry, so one of two duplicate
                    // registrations remains.
                    map[key].Remove(func);
                    if (map[key].Count == 0)
                    {
                        map[key].Clear();
                        map.Remove(key);
                    }
                }
            }
        }

        public static void Brocast(int key, NetArgs data)
        {
            if (map.ContainsKey(key))
            {
                // The count is read once, so listeners added during a broadcast are first called
                // on the next one.
                for (int i = 0, lenght = map[key].Count; i < lenght; ++i)
                {
                    map[key][i](data);
                }
            }
        }
    }
}
