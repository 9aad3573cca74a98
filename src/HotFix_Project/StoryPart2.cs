/*
 * Scripts the second story part as timed actions registered in the constructor, continuing from
 * Part1's final scene. Begin parks the base vehicle at Part1's end point and the worker hut on its
 * tile. The actions then build a warehouse, move the two workers, blow the door open with dynamite
 * and swap the vehicle for a transform effect. Player clicks gate progress through Stop and
 * ReStart pairs around guidance and dialogue callbacks. The last action restores normal city play
 * and calls ExcitStory, which runs End and destroys the transform effect.
 */
using UnityEngine;

namespace HotFix_Project
{
    class Part2 : BasePart
    {
        GameObject jidiche {get
            {
                return sObjPool.Jidiche;
            } }
        /// <summary>
        /// Transform effect that replaces the hidden vehicle; this part owns it and destroys it in
        /// End.
        /// </summary>
        GameObject jidiche_trans;
        GameObject xiaowu { get { return sObjPool.Gongrenxiaowu; } }

        /// <summary>
        /// Created at 3, used by the actions at 10.5, 15.3 and 20.5, then destroyed and cleared at
        /// 38.1.
        /// </summary>
        Dixiacangku cangku = null;
        StoryNpc npc1 = null;
        StoryNpc npc2 = null;
        public Part2()
        {
            cfg = new LocalizeCfg_Part2();
            AddAction(new StroyAction(() =>
            {
                sEvent.LockCameraMove(true);
               
                sEvent.CloseBlackMask();
                sEvent.SetMainPanelState(1);
                sEvent.SetWeather(10);
            }, 0));
            AddAction(new StroyAction(() =>
            {
                // Stops the looping sound that Part1 started.
                SoundMgr.Stop("_main_sound_story", "shuqing",1);
            }, 0.5f));
            AddAction(new StroyAction(() =>              
            {               
                sEvent.ShowRoleStatic(2, cfg.GetStr(1), cfg.GetStr(2));
            }, 1));
            AddAction(new StroyAction(() =>              
            {
                sEvent.MoveCameraPos(new Vector3(54.2f, 14.5f, GameDefine.MainCameraPosz), 2.5f, LerpMode.Decelerate);
                sEvent.SetCameraSize(5.5f, 2.5f,LerpMode.Decelerate);
                CreateDixiaCangku();
            }, 3));
            AddAction(new StroyAction(() =>
            {
                sEvent.HideRole();
            }, 6));
            // Registered for 5.5 although written after the 3 and 6 actions; the click handler
            // resumes the timeline and spawns the workers 0.2 seconds apart.
            AddAction(new StroyAction(() =>               //主角步兵到达
            {
                Stop();
                sEvent.SetGuidance(new Vector2(9.2f, 31.2f), () =>
                {
                    ReStart();
                    CreateWorker1();
                    Invoke(() =>
                    {
                        CreateWorker2();
                    }, 0.2f);
                    SoundMgr.Play("_main_sound_story", "click_01");
                }, 0.7f);
            }, 5.5f));
            AddAction(new StroyAction(() =>
            {
                sEvent.SetCameraSize(3, 1f, LerpMode.Decelerate);
                sEvent.MoveCameraPos(new Vector3(54,14.6f, GameDefine.MainCameraPosz), 0.5f, LerpMode.Decelerate);
            }, 7.5f));
            AddAction(new StroyAction(() =>
            {
                cangku.OpenDoorFail();
            }, 10.5f));
            AddAction(new StroyAction(() =>
            {
                SoundMgr.Play("_main_sound_story", "door_lock_02");
            }, 9));
            AddAction(new StroyAction(() =>
            {
                SoundMgr.Play("_main_sound_story", "door_lock_01");
            }, 9.4f));
            AddAction(new StroyAction(() =>               //主角步兵对话
            {
                sEvent.ShowRoleStatic(1, cfg.GetStr(1), cfg.GetStr(3));
            }, 11.5f));
            AddAction(new StroyAction(() =>          
            {
                sEvent.HideRole();                
            }, 14));
            // A second click at the same guided spot (9.2, 31.2) starts npc1's install animation,
            // and the 15.3 action stops it.
            AddAction(new StroyAction(() =>               //主角安装炸药
            {
                Stop();
                sEvent.SetGuidance(new Vector2(9.2f, 31.2f), () =>
                {
                    ReStart();                    
                    PlayInstallAnim(true);
                    SoundMgr.Play("_main_sound_story", "click_01");
                }, 0.3f);
            }, 13.5f));
            // Shows the dynamite on the ground and sends both workers toward (57.9, 14.4), the
            // second one 0.2 seconds later.
            AddAction(new StroyAction(() =>
            {
                PlayInstallAnim(false);
                cangku.SetZhadan();
                WokerRun1();
                Invoke(() =>
                {
                    WokerRun2();
                }, 0.2f);
            }, 15.3f));
            AddAction(new StroyAction(() =>
            {
                SoundMgr.Play("_main_sound_story", "door_boom_02");
            }, 14.9f));
            AddAction(new StroyAction(() =>
            {
                sEvent.SetWeather(6);
            }, 16f));
            AddAction(new StroyAction(() =>                 //主角步兵返回路点
            {
                HideNpc();
            }, 18.5f));
            AddAction(new StroyAction(() =>          
            {
                sEvent.SetCameraSize(7.6f, 5, LerpMode.Decelerate);
                sEvent.MoveCameraPos(new Vector3(54.9f, 14.1f, GameDefine.MainCameraPosz), 5.5f, LerpMode.Decelerate);
            }, 18.5f));
            // DoorExblow also hides the dynamite sprite that SetZhadan showed.
            AddAction(new StroyAction(() =>
            {
                cangku.DoorExblow();
                SoundMgr.Play("_main_sound_story", "door_boom_01");
            }, 20.5f));
            AddAction(new StroyAction(() =>
            {
                PlayCameraShake();
            }, 20.7f));
            AddAction(new StroyAction(() =>              //主角步兵对话2
            {
                Stop();
                Invoke(() =>
                {
                    sEvent.ShowRoleDyanmicTalk(cfg.GetStr(1), cfg.GetStr(4));
                }, 0.2f);
                sEvent.ShowRoleDyanmic(1, () =>
                {
                    ReStart();
                    sEvent.SetCameraSize(8.5f, 2f, LerpMode.Decelerate);
                    sEvent.MoveCameraPos(new Vector3(63.68f, 8.88f, GameDefine.MainCameraPosz), 3.5f, LerpMode.Decelerate);
                });
            }, 22.2f));
            // The handler sends story index 2 and, 2.2 seconds later, swaps the vehicle for its
            // transform effect.
            AddAction(new StroyAction(() =>              //靠近地基车
            {
                Stop();
                sEvent.SetGuidance(new Vector2(18.5f, 29.5f), () =>
                {
                    ReStart();
                    Invoke(() =>
                    {
                        CreateJidicheTransEffct();
                    }, 2.2f);
                    SendStoryIndex(2);
                    SoundMgr.Play("_main_sound_story", "mingdi_01");
                    SoundMgr.Play("_main_sound_story", "click_01");
                    
                }, 1f);
            }, 23.3f));
      
            AddAction(new StroyAction(() =>
            {
                sEvent.SetCameraSize(6, 0.2f, LerpMode.Decelerate);
            }, 23.45f));
            AddAction(new StroyAction(() =>
            {
                SoundMgr.Play("_main_sound_story", "bianxing_01");
            }, 25.5f));
            // Destroys the warehouse object and drops the Dixiacangku wrapper with it.
            AddAction(new StroyAction(() =>              
            {
                sEvent.SetMainPanelState(2);
                GameObject.Destroy(cangku.gameObject) ;
                cangku = null;
            }, 38.1f));
            // Returns control to normal play: the city and camera are unlocked and the main panel
            // is set to state 99; ExcitStory then ends this part before the worker hut is hidden
            // and citizens are created.
            AddAction(new StroyAction(() =>
            {
                sEvent.SetWeather(1);
                CityMain.Instance.EnableAll(true);
                sEvent.LockCameraMove(false);
                GameMain.Instance.gameState = GameState.None;
                sEvent.SetMainPanelState(99);
                StoryMgr.Instance.ExcitStory();
                sObjPool.Gongrenxiaowu.SetActive(false);
                NpcMgr.Instance.CreateCityZen();
            }, 38.2f));
        }
        public override void Begin()
        {
            // Disables the city while the story runs; the last action enables it again.
            CityMain.Instance.EnableAll(false);
            // Repeats Part1's parking, so the scene matches even if the pool has just created a
            // fresh vehicle.
            jidiche.transform.position = GetPostion(Part1.jidiche_endPos, 3);
            var u3dPos = Entity.GetU3DPos(new Vector2(21,26));
            xiaowu.transform.position = GetPostion(new Vector2(u3dPos.x, u3dPos.y), 1);
            jidiche.transform.Find("Static").gameObject.SetActive(true);
            jidiche.transform.Find("Ani").gameObject.SetActive(false);
            base.Begin();
        }
        public override void End()
        {
            // Guarded because the transform effect exists only after the click at 23.3 and its 2.2
            // second delay.
            if (jidiche_trans != null)
            { 
                GameObject.Destroy(jidiche_trans);
                jidiche_trans = null;
            }
            base.End();
        }
        public override void Update()
        {
            
            base.Update();
        }
        void CreateJidicheTransEffct()
        {
            // Hides the vehicle and places the effect at its position; this part does not
            // reactivate the vehicle.
            jidiche.gameObject.SetActive(false);
            jidiche_trans = GameObject.Instantiate(ResMgr.LoadPrefab("_main_animprefab_building", "Zhujidi_trans"));
            jidiche_trans.transform.position = jidiche.transform.position;
        }
        void CreateDixiaCangku()
        {
            GameObject g = GameObject.Instantiate(ResMgr.LoadPrefab("_main_animprefab_building", "dixiacangku"));
            cangku = new Dixiacangku(g);
        }
        void CreateWorker1()
        {
            npc1 = sObjPool.npc1;
            npc1.SetPostion(new Vector3(57.4f, 11.4f, -60));
            npc1.SetTarget(new Vector3(54.5f, 14.1f, -60f));
            npc1.SetRoataion(new Vector3(-27.6f, -52.7f, 30));
            npc1.SetMoveSpeed(1.1f);
            npc1.StarMove();
            npc1.animCtrl.moveState = 3;
            // Follows the same placement pattern as Part1's workers but at depth -60, and also
            // raises bSet on the animation controller.
            npc1.animCtrl.bSet = true;
            npc1.Enable(true);
        }
        void CreateWorker2()
        {
            npc2 = sObjPool.npc2;
            npc2.SetPostion(new Vector3(56.5f, 10.9f, -60));
            npc2.SetTarget(new Vector3(54f, 13.5f, -60f));
            npc2.SetRoataion(new Vector3(-29.2f, -44.9f, 30));
            npc2.SetMoveSpeed(0.9f);
            npc2.StarMove();
            npc2.animCtrl.moveState = 3;
            npc2.animCtrl.bSet = true;
            npc2.Enable(true);
            
        }
        void WokerRun1()
        {
            npc1.SetTarget(new Vector3(57.9f, 14.4f, -60f));
            npc1.SetRoataion(new Vector3(-6.8f, 75.8f, -28.5f));
            npc1.SetMoveSpeed(1.1f);
            // StarMove runs 0.15 seconds after the new target and rotation are set; WokerRun2 uses
            // 0.02 seconds.
            Invoke(() =>
            {
                npc1.StarMove();
            }, 0.15f);
           
            npc1.animCtrl.SetInt("moveState", 3);
            npc1.Enable(true);           
        }
        void WokerRun2()
        {
            npc2.SetTarget(new Vector3(57.9f, 14.4f, -60f));
            npc2.SetRoataion(new Vector3(-6.8f, 75.8f, -28.5f));
            npc2.SetMoveSpeed(0.9f);
            Invoke(() =>
            {
                npc2.StarMove();
            }, 0.02f);
           
            npc2.animCtrl.SetInt("moveState", 3);
            npc2.Enable(true);
        }
        void HideNpc()
        {
            npc1.Enable(false);
            npc2.Enable(false);
        }
        void PlayInstallAnim(bool play)
        {
            // Only npc1 plays the install animation.
            npc1.animCtrl.SetBool("install", play);
        }
        void PlayCameraShake()
        {
            // Expects a CamShakeEffect on the main camera; GetComponent returns null without one.
            mainCamera.GetComponent<CamShakeEffect>().Play();
        }
        /// <summary>
        /// Wraps the warehouse prefab instance; its constructor moves it to pos_cangku and looks up
        /// four children by path, so each of those paths must exist in the prefab.
        /// </summary>
        class Dixiacangku:Base
        {
            Vector3 pos_cangku = new Vector3(53.64f, 15.9f, -15);
            public GameObject gameObject = null;     //底层仓库主体
            Animator doorAnim = null;            //大门动画
            GameObject eff_doorOpenFail = null;    //打开失败动画
            GameObject eff_doorExblow = null;      //爆炸动画
            GameObject sprite_zhadan = null;         //地上炸药图片
            public Dixiacangku(GameObject go)
            {
                gameObject = go;
                gameObject.transform.position = pos_cangku;
                doorAnim = gameObject.transform.Find("DoorContent/door").GetComponent<Animator>();
                eff_doorOpenFail = gameObject.transform.Find("DoorContent/eff_doorOpenFail").gameObject;
                eff_doorExblow = gameObject.transform.Find("DoorContent/eff_doorExblow").gameObject;
                sprite_zhadan = gameObject.transform.Find("sprite_zhadan").gameObject;
            }
            public void OpenDoorFail()
            {
                doorAnim.SetBool("open", true);
                eff_doorOpenFail.SetActive(true);
            }
            public void DoorExblow()
            {
                doorAnim.SetBool("exblow", true);
                eff_doorExblow.SetActive(true);
                sprite_zhadan.SetActive(false);
            }
            public void SetZhadan()
            {
                sprite_zhadan.SetActive(true);
            }
        }
    }
    class LocalizeCfg_Part2 : BaseLocalizeCfg
    {
        /// <summary>
        /// Any language other than English uses the Chinese strings; ids 1 to 4 match the GetStr
        /// calls above, and id 1 is passed as the speaker name.
        /// </summary>
        public LocalizeCfg_Part2()
        {
            if (LocalizeMgr.type == eLanguageType.English)
            {
                AddCfg_Eng(1, "Hank:");
                AddCfg_Eng(2, "If you find an underground warehouse, you may find some parts to replace the precombustion");
                AddCfg_Eng(3, "The warehouse is stuck. We need dynamite!");
                AddCfg_Eng(4, "Open the main base!");
            }
            else
            {
                AddCfg_CN(1, "汉克:");
                AddCfg_CN(2, "我们找到一个废弃的仓库，希望能找到一些零件。");
                AddCfg_CN(3, "仓库门卡住了，用炸药轰开它");
                AddCfg_CN(4, "    让他们先去仓库检查一下，我们不\r\n能再等了，展开基地车！");
            }
        }
    }
}
