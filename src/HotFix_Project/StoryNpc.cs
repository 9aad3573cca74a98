/*
 * Runs a scripted NPC that glides in a straight line toward a set point. Callers set the target
 * and speed, then call StarMove, and each Update advances it. On arrival it stops, switches the
 * animator to idle and fires moveEnd. It starts hidden.
 */
using System;
using UnityEngine;
namespace HotFix_Project
{
    class StoryNpc : MoveEntity
    {
        private int ID;
        public NpcAnimCtrl animCtrl = null;
        //一段移动结束之后的回调
        public Action moveEnd = null;

        public StoryNpc(int id, GameObject go, Transform partent)
        {
            ID = id;
            gameObject = go;
            gameObject.name = "StoryNpc" + ID;
            gameObject.transform.SetParent(partent);
            animCtrl = gameObject.GetComponent<NpcAnimCtrl>();
            Enable(false);
        }

        public void SetTarget(Vector3 _target)
        {
            targetV3 = _target;
        }

        public void SetMoveSpeed(float speed)
        {
            moveSpeed = speed;
        }

        public void StarMove()
        {
            isMove = true;
        }

        public void EndMove()
        {
            isMove = false;
        }

        public override void Update(float deltaTime)
        {
            if (gameObject != null && isMove)
            {
                // Each step is speed times frame time along the direction, so speed 2 at 0.02 s
                // moves 0.04 units.
                gameObject.transform.position += (targetV3 - gameObject.transform.position).normalized * moveSpeed * deltaTime;
                // Arriving within 0.1 units ends the leg, and the position is not snapped to the
                // target.
                if (Vector3.Distance(gameObject.transform.position, targetV3) < 0.1f)
                {
                    OnMoveEnd();
                }
            }
        }

        public override void OnMoveEnd()
        {
            // Cleared before the callback, so moveEnd can set a new target and call StarMove for
            // the next leg.
            isMove = false;
            //播放静止动画
            animCtrl.SetInt("moveState", 0);
            //回调结束
            if (moveEnd != null) moveEnd();
        }

        public void Enable(bool value)
        {
            gameObject.SetActive(value);
        }

        public override void SetPostion(Vector3 v3)
        {
            gameObject.transform.position = v3;
        }
    }
}
