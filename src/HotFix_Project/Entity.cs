/*
 * Base class for board objects: it holds the GameObject and integer board coordinates, and
 * converts between board coordinates and scene positions on an isometric layout.
 */
using UnityEngine;

namespace HotFix_Project
{
    /// <summary>
    /// 游戏实体
    /// </summary>
    public class Entity : Base
    {
        public GameObject gameObject;//主物体
        public int pos_x;//显示物体在棋盘上的X坐标
        public int pos_y;//显示物体在棋盘的Y坐标


        /// <summary>
        /// 根据棋盘坐标获得U3D的坐标
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public static Vector3 GetU3DPos(float x, float y)
        {
            float v3X = 0f;
            float v3Z = 0f;
            // Example: (10,5) maps to x = 1.3*16 = 20.8 and y = 0.65*(5-10) = -3.25. The second
            // component is the scene y, and z is left at 0.
            v3X = 1.3f * x + 1.3f * y + 1.3f;
            v3Z = (0.65f * y - 0.65f * x);
            return new Vector3(v3X, v3Z, 0);
        }

        public static Vector3 GetU3DPos(Vector2 v2)
        {
            return GetU3DPos(v2.x, v2.y);
        }

        public static Vector2 GetLogicPos(Vector3 v3)
        {
            float posX = 0;
            float posY = 0;
            // Inverse of GetU3DPos, then truncated toward zero: (20.8, -3.25) gives back (10,5). A
            // point inside a tile maps to that tile only when the coordinates are non-negative.
            posX = (v3.x - 2 * v3.y - 1.3f) / 2.6f;
            posY = (2 * v3.y + v3.x - 1.3f) / 2.6f;
            return new Vector2((int)posX, (int)posY);
        }

        public Vector2 LogicPos
        {
            get
            {
                return new Vector2(pos_x, pos_y);
            }
            set
            {
                pos_x = (int)value.x;
                pos_y = (int)value.y;
            }
        }

        public Vector3 Posotion
        {
            get { return gameObject.transform.position; }
            set { gameObject.transform.position = value; }
        }

        public bool UsePosz
        {
            get
            {
                return GameEnter.UsePosz;
            }
        }
    }
}
