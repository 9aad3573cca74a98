/*
 * Moves an object across the board along the targetList waypoints. BegMove aims at the first
 * waypoint, Update steps toward the current target each frame and advances once within 0.25 units,
 * and OnMoveEnd stops the move and clears the list. Board coordinates are re-derived from the
 * scene position on every Update.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace HotFix_Project
{
    /// <summary>
    /// 移动物体基类
    /// </summary>
    public class MoveEntity : Entity
    {
        public float moveSpeed = 0.3f;//移动速度 米/秒
        public float rotatSpeed = 1f;//方向变化速度
        private eMoveDir moveDir = eMoveDir.None;//方向
        public bool isMove = false;
        private int moveIndex = 0;
        protected Vector3 targetV3 = Vector3.zero;
        protected List<Vector2> targetList = null;
        /// <summary>
        /// Rotations per direction, indexed by (int)moveDir - 1, so moveDir must be a direction
        /// giving an index from 0 to 3 before SetDir or a moving Update.
        /// </summary>
        public Vector3[] RotDir = new Vector3[] { new Vector3(-27, -45, 27), new Vector3(27, 135, -27), new Vector3(-27, 45, -27), new Vector3(27, 225, 27) };

        public Vector2 realPos;//单位的真实坐标，在这里考虑Y坐标移动的偏移
        public virtual void Update(float deltaTime)
        {
            if (gameObject != null && isMove)
            {
                //物体移动
                //方向修正
                gameObject.transform.position += (targetV3 - gameObject.transform.position).normalized * moveSpeed * deltaTime;
                gameObject.transform.rotation = Quaternion.Lerp(gameObject.transform.rotation, Quaternion.Euler(RotDir[(int)moveDir - 1]), rotatSpeed * deltaTime);
                if (Vector3.Distance(gameObject.transform.position, targetV3) < 0.25f)//达到目标点向下个目标移动
                {
                    moveIndex++;
                    if (moveIndex < targetList.Count)
                        ChangeTargetPos();
                    else
                        OnMoveEnd();
                }
            }
            // Runs even when the object is not moving. realPos becomes the truncated tile, which
            // replaces the tile-centre offset set by SetLogicPos.
            realPos = Entity.GetLogicPos(gameObject.transform.position);
            pos_x = (int)realPos.x;
            pos_y = (int)realPos.y;
        }


        public void SetLogicPos(float x, float y)
        {
            pos_x = (int)x;
            pos_y = (int)y;
            // The 0.5 offset puts the object at the tile centre; for example, tile (2,3) is drawn
            // at board point (2.5, 3.5).
            realPos.x = x + 0.5f;
            realPos.y = y + 0.5f;
            SetPostion(Entity.GetU3DPos(realPos));
        }
        public virtual void SetPostion(Vector3 v3)
        {
            gameObject.transform.position = new Vector3(v3.x, v3.y, GetPosZ());
        }

        public void SetDir(eMoveDir dir)
        {
            moveDir = dir;
            SetRoataion(RotDir[(int)moveDir - 1]);
        }

        public void SetRoataion(Vector3 rot)
        {
            gameObject.transform.rotation = Quaternion.Euler(rot);
        }


        private void ChangeTargetPos()
        {
            if (moveIndex >= targetList.Count)
            {
                OnMoveEnd();
            }
            else
            {
                Vector2 v2 = targetList[moveIndex];
                // The step direction comes from the difference to the current tile, with x checked
                // before y, so a diagonal waypoint moves as Right or Left. Waypoints on the
                // current tile are skipped recursively, and the move ends if none remain.
                int x = (int)v2.x - pos_x;
                int y = (int)v2.y - pos_y;
                if (x == 0 && y == 0)
                {
                    moveIndex++;
                    ChangeTargetPos();
                }
                else
                {
                    //左右移动 X Z中间移动的为偏移值
                    if (x > 0)
                        moveDir = eMoveDir.Right;
                    else if (x < 0)
                        moveDir = eMoveDir.Left;
                    else if (y > 0)
                        moveDir = eMoveDir.Top;
                    else
                        moveDir = eMoveDir.Buttom;
                    var v3 = Entity.GetU3DPos(new Vector2(v2.x + 0.5f, v2.y + 0.5f));
                    targetV3 = new Vector3(v3.x, v3.y, GetPosZ());
                }
            }
        }
        protected float GetPosZ()
        {
            if (UsePosz)
                return -(realPos.x + 1 - (realPos.y / 100));
            else
                return 0f;
        }
        public void BegMove()
        {
            // targetList is protected and must be filled by a subclass first; when it is null, an
            // error is logged and the move does not start.
            if (targetList == null)
                Debug.LogError("tragetList = null 不能移动！");
            else
            {
                isMove = true;
                moveIndex = 0;
                ChangeTargetPos();
            }
        }
        public virtual void OnMoveEnd()
        {
            isMove = false;
            targetList = null;
        }
    }
}
