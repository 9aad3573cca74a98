/*
 * Lazily instantiates and keeps the base vehicle and worker hut that both story parts share,
 * creating either one again if Unity reports it destroyed, and fetches the two story NPCs from
 * NpcMgr on every read.
 */
using UnityEngine;

namespace HotFix_Project
{
    class StoryObjPool:Singleton <StoryObjPool>
    {
        GameObject jidiche = null; //基地车
        GameObject gongrenxiaowu = null;
        public GameObject Jidiche { get {
                if (jidiche == null)
                    jidiche = GameObject.Instantiate(ResMgr.LoadPrefab("_main_animprefab_building", "Zhujidi_move"));
                return jidiche;
            } }
        public GameObject Gongrenxiaowu {get {
                if(gongrenxiaowu == null)
                    gongrenxiaowu= GameObject.Instantiate(ResMgr.LoadPrefab("_main_cityprefab_building", "gongrenxiaowu"));
                return gongrenxiaowu; } }


        public StoryNpc npc1 { get { return NpcMgr.Instance.GetStoryNpc(1); } }
        public StoryNpc npc2 { get { return NpcMgr.Instance.GetStoryNpc(2); } }
    }
}
