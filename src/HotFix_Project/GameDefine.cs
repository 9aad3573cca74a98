/*
 * Shared tuning values: z depths for the camera and the world layers, the worker start position,
 * the default camera position and two node-state codes.
 */
using UnityEngine;
using MsgGameClient;

namespace HotFix_Project
{
    class GameDefine
    {
        public static float MainCameraPosz = -500;
        public static float BuildingMaskPosz = -400f;
        public static float WeatherSystemPosz = -200f;
        public static float BuildingMovePosz = -300;
        public static float BuildingStateUI = -350;

        public static Vector2 WorkerBegPos = new Vector2(20f, 25f);
        /// <summary>
        /// Takes its z from MainCameraPosz, which C# initialises first because static fields run in
        /// textual order.
        /// </summary>
        public static Vector3 CameraDefaultPostion = new Vector3(63.5f, 7.16f, MainCameraPosz);
        public static int NodeState_Road = 10000;
        public static int NodeState_Res = 1000;
    }
}
