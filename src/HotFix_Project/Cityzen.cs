/*
 * Drives a wandering citizen: each finished move starts a path from its current road to a random
 * road. Once enabled, it keeps walking for as long as a random road is available. Its road light
 * is registered with the weather system's light controller at construction.
 */
using UnityEngine;

namespace HotFix_Project
{
    public class Cityzen : Base
    {
        private int ID;
        private GameObject gameObject = null;
        private NpcMoveCtrl moveCtrl = null;

        public Cityzen(int index, GameObject go, Transform partent)
        {
            ID = index + 1;
            gameObject = go;
            moveCtrl = gameObject.GetComponent<NpcMoveCtrl>();
            moveCtrl.eOnMoveEnd = OnMoveEnd;
            WeatherSystem.Instance.lsCtrl.AddRoadLight(moveCtrl.lightRender);
            gameObject.name = "Cityzen" + ID;
            go.transform.SetParent(partent);
        }

        public void OnMoveEnd()
        {
            RandomTargetRoad();
        }

        public void Enable(bool value)
        {
            gameObject.SetActive(value);
            if (value) RandomTargetRoad();
        }

        /// <summary>
        /// Stores both the plot and its centre, so (3, 5) gives realPos (3.5, 5.5), which
        /// RandomTargetRoad later truncates back to plot (3, 5).
        /// </summary>
        public void SetLogicPos(float x, float y)
        {
            moveCtrl.pos_x = (int)x;
            moveCtrl.pos_y = (int)y;
            moveCtrl.realPos.x = x + 0.5f;
            moveCtrl.realPos.y = y + 0.5f;
            SetPostion(Entity.GetU3DPos(moveCtrl.realPos));
        }

        public virtual void SetPostion(Vector3 v3)
        {
            gameObject.transform.position = new Vector3(v3.x, v3.y, 0);
        }

        void RandomTargetRoad()
        {
            var tempRoad = CityMain.Instance.GetRoad((int)moveCtrl.realPos.x, (int)moveCtrl.realPos.y);
            var target = CityMain.Instance.GetRandomRoad();
            // No move is started here, and Enable(true) is the other way back into
            // RandomTargetRoad.
            if (target == null) return;
            var path = PathFinding.Instance.GetPath(tempRoad, target.GetData());
            moveCtrl.BegMove(path);
        }
    }
}
