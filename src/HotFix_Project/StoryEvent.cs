/*
 * Gives story scripts one singleton through which to drive the scene. Each method forwards to the
 * black-mask panel, the StoryMgr camera and guidance, the role panel, the weather system or the
 * city main panel, or it writes the static camera fields on CityMap. The class declares no fields
 * of its own.
 */
using System;
using UnityEngine;

namespace HotFix_Project
{
    /// <summary>
    /// 剧情事件
    /// </summary>
    public class StoryEvent : Singleton<StoryEvent>
    {
        /// <summary>
        /// 打开黑幕
        /// </summary>
        public void OpenBlackMask()
        {
            BaseViewModel<BlackMaskPanel>.Instance.Show();
        }

        /// <summary>
        /// 关闭黑幕
        /// </summary>
        public void CloseBlackMask()
        {
            BaseViewModel<BlackMaskPanel>.Instance.ProcessHide();
        }

        /// <summary>
        /// 开始显示黑幕文本
        /// </summary>
        /// <param name="text">文本</param>
        /// <param name="speed">表现速度</param>
        /// <param name="wiatTime">截止后等待时间</param>
        public void ShowBlcakMastText(string text, float speed, float wiatTime)
        {
            BaseViewModel<BlackMaskPanel>.Instance.ProcessShowText(text, speed, wiatTime);
        }

        /// <summary>
        /// 设置镜头位置
        /// </summary>
        /// <param name="pos">位置</param>
        public void SetCameraPos(Vector3 pos)
        {
            // Both camera calls delegate to StoryMgr, and MoveCameraPos defaults to decelerating
            // motion.
            Singleton<StoryMgr>.Instance.SetCameraPos(pos);
        }

        /// <summary>
        /// 移动镜头
        /// </summary>
        /// <param name="mode">移动模式</param>
        public void MoveCameraPos(Vector3 pos, float speed, LerpMode mode = LerpMode.Decelerate)
        {
            Singleton<StoryMgr>.Instance.MoveCameraPos(pos, speed, mode);
        }

        /// <summary>
        /// 禁止镜头移动
        /// </summary>
        public void LockCameraMove(bool value)
        {
            // Writes the static CityMap flag directly, so the lock holds until another call clears
            // it.
            CityMap.lockCamera = value;
        }

        /// <summary>
        /// 设置镜头焦距
        /// </summary>
        /// <param name="size">焦距</param>
        /// <param name="speed">移动速度</param>
        public void SetCameraSize(float size, float speed = 5f, LerpMode mode = LerpMode.Decelerate)
        {            
            // A speed of zero or less applies the size to mainCamera at once. The target, speed
            // and mode are still written to CityMap in every case; for example, SetCameraSize(8,
            // 0) snaps to 8 and stores a speed of 0.
            if (speed <= 0)
            {
                mainCamera.orthographicSize = size;
            }
            CityMap.sacleCameraSize = size;
            CityMap.scaleSpeed = speed;
            CityMap.scaleLerpMode = mode;
        }

        /// <summary>
        /// 显示动态一用户形象
        /// </summary>
        public void ShowRoleDyanmic(int roleID, Action click)
        {
            BaseViewModel<RolePanel>.Instance.ShowDyanmicWithRoleID(roleID, click);
        }

        /// <summary>
        /// 显示对话
        /// </summary>
        public void ShowRoleDyanmicTalk(string roleName, string talk)
        {
            BaseViewModel<RolePanel>.Instance.ShowDyanmicTalk(roleName, talk);
        }

        public void ShowRoleStatic(int roleID, string roleName, string talk)
        {
            BaseViewModel<RolePanel>.Instance.ShowStaticRole(roleID, roleName, talk);
        }

        /// <summary>
        /// 隐藏配角
        /// </summary>
        public void HideRole()
        {
            BaseViewModel<RolePanel>.Instance.Hide();
        }

        public void SetWeather(int id)
        {
            // Every story weather change passes false as the second argument of SetWeather.
            Singleton<WeatherSystem>.Instance.SetWeather(id,false);
        }

        /// <summary>
        /// 设置引导
        /// </summary>
        public void SetGuidance(Vector2 logicPos, Action OnClick,float scale = 1f)
        {
            // The logic position is converted to a Unity position first, and guidance receives
            // only its x and y.
            Vector3 guidePos = Entity.GetU3DPos(logicPos);

            Singleton<StoryMgr>.Instance.guidance.Show(new Vector2(guidePos.x, guidePos.y), OnClick, scale);
        }

        public void SetMainPanelState(int state)
        {
            BaseViewModel<CityMainPanel>.Instance.ShowWithState(state);
        }
    }
}
