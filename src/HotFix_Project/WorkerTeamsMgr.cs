/*
 * Sends worker dispatch requests to the server and keeps one WorkerCar per worker type in sync
 * with the latest worker list. WorkerDispatch sends directly for every action except transport,
 * which goes through WorkerTransport. WorkerTransport with a negative worker picks an idle one. If
 * none is idle, it stores the resources in lastRes1 and lastRes2 and opens the worker panel, and a
 * later transport WorkerDispatch resends that stored pair. Refresh pulls MsgWorkerListRes and
 * creates or updates WorkerCars keyed by Type. The constructor adds a response listener, which
 * Destory removes.
 */
using Google.Protobuf;
using MsgGameClient;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace HotFix_Project
{
    class WorkerTeamsMgr : Singleton<WorkerTeamsMgr>
    {
        Dictionary<int, WorkerCar> workersMap = new Dictionary<int, WorkerCar>();
        MsgWorkerListRes workerData = null;

        /// <summary>
        /// Transport resources saved when no worker was free. They are replaced only on that path,
        /// so a transport WorkerDispatch always uses the last saved pair.
        /// </summary>
        MsgGameClient.sResource lastRes1 = null;
        MsgGameClient.sResource lastRes2 = null;

        public WorkerTeamsMgr()
        {
            _Event.AddListener((int)Protocol.NmGameWorkerDispatchRes, Msg_NmGameWorkerDispatchRes);
        }

        public void Destory()
        {
            _Event.RemoveListener((int)Protocol.NmGameWorkerDispatchRes, Msg_NmGameWorkerDispatchRes);
        }

        public void WorkerDispatch(int workersType, int buildingID, int action)
        {

            if (action == (int)eWorkerAction.WorkerActionTransport)
            {
                WorkerTransport(workersType, buildingID, lastRes1, lastRes2);
            }
            else
            {
                MsgWorkerDispatchReq msg = Msgs.GetMsg<MsgWorkerDispatchReq>();
                msg.Action = action;
                msg.WorkerType = workersType;
                msg.TargetId = buildingID;
                msg.MoveTime = GetMoveTime(buildingID);
                _NetWork.Send((int)Protocol.NmGameWorkerDispatchReq, msg.ToByteArray());
            }
        }

        /// <summary>
        /// A negative woker means any idle worker. The request carries res1 and also res2 when
        /// given.
        /// </summary>
        public void WorkerTransport(int woker, int buildingID, MsgGameClient.sResource res1, MsgGameClient.sResource res2 = null)
        {
            if (woker < 0)
            {
                woker = GetFreeWorker();
                if (woker == -1)
                {
                    lastRes1 = res1;
                    lastRes2 = res2;
                    BaseViewModel<WorkersPanel>.Instance.ShowWithState(MsgGameClient.eWorkerAction.WorkerActionTransport, buildingID);
                    return;
                }
            }

            MsgWorkerDispatchReq msg = Msgs.GetMsg<MsgWorkerDispatchReq>();
            msg.Action = (int)eWorkerAction.WorkerActionTransport;
            msg.WorkerType = woker;
            msg.TargetId = buildingID;
            msg.Resources.Clear();
            msg.Resources.Add(res1);
            msg.MoveTime = GetMoveTime(buildingID);

            if (res2 != null)
                msg.Resources.Add(res2);

            _NetWork.Send((int)Protocol.NmGameWorkerDispatchReq, msg.ToByteArray());
        }

        /// <summary>
        /// The travel time is the path length from the road at WorkerBegPos to the building, at
        /// 1.08 per node, truncated. For example, 25 nodes give 27. With no path it is 10.
        /// </summary>
        public int GetMoveTime(int bID)
        {
            RoadData roadData = Singleton<CityMain>.Instance.GetRoadWithV2(GameDefine.WorkerBegPos);
            List<Vector2> buildingPath = PathFinding.Instance.GetBuildingPath(roadData, Singleton<CityMain>.Instance.GetBuilding(bID));
            if (buildingPath == null || buildingPath.Count == 0)
                return 10;
            else
                return (int)(buildingPath.Count * 1.08f);
        }

        /// <summary>
        /// Returns the Type of the first worker in list order whose action is None, since Type
        /// serves as the worker's identifier. Returns -1 if all are busy.
        /// </summary>
        public int GetFreeWorker()
        {
            MsgWorkerListRes workerData = Msgs.GetMsg<MsgWorkerListRes>();
            for (int i = 0; i < workerData.Workers.Count; i++)
            {
                if (workerData.Workers[i].Action == (int)eWorkerAction.WorkerActionNone)
                    return workerData.Workers[i].Type;
            }

            return -1;
        }

        private void Msg_NmGameWorkerDispatchRes(GameWork.NetArgs args)
        {
            if (args.errocode == 0)
            {

            }

        }
        public void Refresh()
        {
            workerData = Msgs.GetMsg<MsgWorkerListRes>();
            RefreshWorkers();
        }

        /// <summary>
        /// Relies on Refresh having set workerData. Workers no longer in the list keep their
        /// WorkerCar in the map.
        /// </summary>
        public void RefreshWorkers()
        {
            for (int i = 0; i < workerData.Workers.Count; i++)
            {
                WorkerCar worker = null;
                if (workersMap.ContainsKey(workerData.Workers[i].Type))
                    worker = workersMap[workerData.Workers[i].Type];
                else
                {
                    worker = new WorkerCar(workerData.Workers[i]);
                    workersMap.Add(workerData.Workers[i].Type, worker);
                }

                worker.SetData(workerData.Workers[i]);
            }
        }
    }
}
