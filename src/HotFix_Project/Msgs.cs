/*
 * Keeps one cached protobuf message per type. GetMsg returns the cached instance, creating and
 * caching one if absent. NewMsg always creates a fresh instance and replaces the cached entry. T
 * needs a public parameterless constructor for Activator.CreateInstance.
 */
using System;
using System.Collections.Generic;

namespace HotFix_Project
{
    public class Msgs
    {
        private static Dictionary<Type, Google.Protobuf.IMessage> msgDicts = new Dictionary<Type, Google.Protobuf.IMessage>();
        public static T GetMsg<T>() where T : class
        {
            if (msgDicts.ContainsKey(typeof(T)))
            {
                return (T)msgDicts[typeof(T)];
            }
            else
            {
                T msg = Create<T>();
                // A T that is not an IMessage is cached as null, so later GetMsg calls for it
                // return null.
                msgDicts.Add(typeof(T), msg as Google.Protobuf.IMessage);
                return msg;
            }
        }
        public static T NewMsg<T>() where T : class
        {
            T msg = Create<T>();
            if (msgDicts.ContainsKey(typeof(T)))
            {
                msgDicts[typeof(T)] = msg as Google.Protobuf.IMessage;
            }
            else
            {
                msgDicts.Add(typeof(T), msg as Google.Protobuf.IMessage);
            }
            return msg;
        }
        private static T Create<T>()
        {
            return (T)Activator.CreateInstance(typeof(T));
        }
    }
}
