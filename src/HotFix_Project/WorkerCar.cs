/*
 * Animates a worker car from server worker data. Transport and building-upgrade actions both put
 * the car on the start road and send it along a path to the target building; other actions hide
 * it. During an upgrade, each arrival waits 1.5 seconds and then heads to the other end of a
 * shuttle between the target and a building from GetRandomCangkuBID, starting from the road where
 * it stopped.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace HotFix_Project
{
    class WorkerCar : Entity
    {
        int type;
        MsgGameClient.sWorker data = null;
        /// <summary>
        /// Road the next path starts from, reset either to the start position or to the car's
        /// current plot.
        /// </summary>
        RoadData beg;

        CarMoveCtrl moveCtrl = null;
        /// <summary>
        /// Building the current leg heads to, compared with data.TargetId to pick the next leg.
        /// </summary>
        int targetBID = 0;
        public WorkerCar(MsgGameClient.sWorker _data)
        {
            data = _data;
            type = data.Type;
            gameObject = GameObject.Instantiate(Base.ResMgr.LoadPrefab("_main_animprefab_character", "WorkerCar"));
            moveCtrl = gameObject.GetComponent<CarMoveCtrl>();
            moveCtrl.eOnMoveEnd = OnMoveEnd;
            //初始化出生点
            gameObject.transform.position = Entity.GetU3DPos(GameDefine.WorkerBegPos);
        }

        /// <summary>
        /// Called with each new worker record, and a changed action also takes effect at the next
        /// arrival through the check inside OnMoveEnd.
        /// </summary>
        public void SetData(MsgGameClient.sWorker _data)
        {
            data = _data;
            type = data.Type;
            if (data.Action == (int)MsgGameClient.eWorkerAction.WorkerActionTransport)
            {
                DoTransport();
            }
            else if (data.Action == (int)MsgGameClient.eWorkerAction.WorkerActionBuildingUpgrade)
            {
                DoBuildbuilding();
            }
            else
            {
                Enable(false);
            }
        }

        void DoTransport()
        {
            Enable(true);
            beg = CityMain.Instance.GetRoadWithV2(GameDefine.WorkerBegPos);
            SetLogicPos(GameDefine.WorkerBegPos.x, GameDefine.WorkerBegPos.y);
            MoveToBuilding(data.TargetId);
        }
        void DoBuildbuilding()
        {
            Enable(true);
            beg = CityMain.Instance.GetRoadWithV2(GameDefine.WorkerBegPos);
            SetLogicPos(GameDefine.WorkerBegPos.x, GameDefine.WorkerBegPos.y);
            MoveToBuilding(data.TargetId);
        }

        void MoveToBuilding(int bid)
        {
            Enable(true);
            var building = CityMain.Instance.GetBuilding(bid);
            targetBID = bid;
            var path = PathFinding.Instance.GetBuildingPath(beg, building);
            moveCtrl.BegMove(path);
        }

        /// <summary>
        /// Transport legs end here with nothing further, so the car stays at its target.
        /// </summary>
        public void OnMoveEnd()
        {
            if (data.Action == (int)MsgGameClient.eWorkerAction.WorkerActionBuildingUpgrade)
            {
                // After a 1.5 second pause it switches between the target and a random depot,
                // unless the work has ended in the meantime (the car stays hidden then).
                Invoke(() =>
                {
                    if (data.Action != (int)MsgGameClient.eWorkerAction.WorkerActionBuildingUpgrade) return;
                    if (targetBID == data.TargetId)
                    {
                        targetBID = GetRandomCangkuBID();
                    }
                    else
                    {
                        targetBID = data.TargetId;
                    }
                    //设置路的位置为出生点
                    beg = CityMain.Instance.GetRoad(moveCtrl.pos_x, moveCtrl.pos_y);
                    MoveToBuilding(targetBID);
                }, 1.5f);
            }
        }

        /// <summary>
        /// Filled on the first call that finds any building with type ID 50 to 67, and not rebuilt
        /// after that.
        /// </summary>
        List<Building> cangku = new List<Building>();
        int GetRandomCangkuBID()
        {
            if (cangku.Count == 0)
            {
                cangku.Clear();
                var allBuilds = CityMain.Instance.GetAllBuildings();
                for (int i = 0; i < allBuilds.Count; i++)
                {
                    if (allBuilds[i].typeCfg.ID >= 50 &&
                        allBuilds[i].typeCfg.ID <= 67)
                        cangku.Add(allBuilds[i]);
                }
            }

            // Range's upper bound is exclusive, so every cached building can be picked. If none is
            // found, 1 is returned and the scan runs again on the next call.
            if (cangku.Count > 0)
            {
                var index = UnityEngine.Random.Range(0, cangku.Count);
                return cangku[index].id;
            }
            else return 1;
        }

        public void Enable(bool value)
        {
            gameObject.SetActive(value);
        }

        /// <summary>
        /// Keeps the integer plot for path logic and the centre for drawing, so (4, 2) gives
        /// realPos (4.5, 2.5).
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
    }
}
