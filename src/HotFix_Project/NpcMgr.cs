/*
 * Creates and tracks city NPCs. Init must run first to make the two root objects that citizens and
 * story NPCs are parented to. CreateCityZen spawns the fixed number of wandering citizens once,
 * and GetStoryNpc creates story NPCs on demand and caches them by id.
 */
using System.Collections.Generic;
using UnityEngine;

namespace HotFix_Project
{
    class NpcMgr : Singleton<NpcMgr>
    {
        public int CityzenCount = 10;
        private List<Cityzen> cityzenList = new List<Cityzen>();
        public Transform parentTs = null;
        public Transform stroyNpcTs = null;
        private bool isCreate = false;

        public void Init()
        {
            parentTs = new GameObject("cityzenRoot").transform;
            stroyNpcTs = new GameObject("stroyNpcRoot").transform;
        }

        public void CreateCityZen()
        {
            // The flag makes repeated calls do nothing, so citizens are spawned only once.
            if (isCreate)
                return;
            isCreate = true;
            for(int i = 0; i < CityzenCount; i++)
            {
                GameObject go =  Object.Instantiate(Base.ResMgr.LoadPrefab("_main_animprefab_character", "Cityzen"));
                Cityzen cityzen = new Cityzen(i, go, parentTs);
                cityzenList.Add(cityzen);

                Road road = Singleton<CityMain>.Instance.GetRandomRoad();
                // Without a road, the citizen is enabled at its default position.
                if (road != null) cityzen.SetLogicPos(road.pos_x, road.pos_y);
                cityzen.Enable(true);
            }
        }


        private Dictionary<int, StoryNpc> npcMap = new Dictionary<int, StoryNpc>();

        public StoryNpc GetStoryNpc(int id)
        {
            // Each id gets one NPC, which is created and registered for per-frame updates only on
            // its first request.
            if (npcMap.ContainsKey(id))
                return npcMap[id];
            GameObject go = GameObject.Instantiate(Base.ResMgr.LoadPrefab("_main_animprefab_character", "worker"));
            StoryNpc npc = new StoryNpc(id, go, stroyNpcTs);
            npcMap.Add(id, npc);
            GameEnter.AddUpdate(npc.Update);
            return npc;
        }
    }
}
