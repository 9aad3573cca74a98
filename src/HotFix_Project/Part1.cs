/*
 * Scripts the first story part as a list of timed actions registered in the constructor, each
 * pairing a callback with a time value. The callbacks drive the camera, sound, weather, dialogue
 * and scene objects through sEvent, SoundMgr and the shared StoryObjPool. Update moves the base
 * vehicle toward jidiche_endPos once an action sets moveJidiche, using whatever speed the other
 * actions last set. Several actions call Stop and put ReStart inside a guidance or dialogue
 * callback, so the actions after them wait on the player. The last action clears the simulated
 * build job and asks StoryMgr to enter the next part.
 */
using System;
using UnityEngine;

namespace HotFix_Project
{
    class Part1: BasePart
    {
        GameObject jidiche { get { return sObjPool.Jidiche; } }
        GameObject xiaowu { get { return sObjPool.Gongrenxiaowu; } }
        /// <summary>
        /// Start and end points of the base vehicle's drive, passed through GetPostion with 3
        /// before use; jidiche_endPos is public because Part2.Begin parks the vehicle there.
        /// </summary>
        public static Vector2 jidiche_begPos = new Vector2(89f, 20.8f);

        public static Vector2 jidiche_endPos = new Vector2(60.05f, 7.85f);
        /// <summary>
        /// Distance per second applied in Update; timeline actions overwrite it with 5.2, 1.3 and
        /// 1.
        /// </summary>
        float jidicheMoveSpeed = 2.2f;
        bool moveJidiche = false;
        /// <summary>
        /// When true, Update moves the camera every frame to the vehicle position plus 3 on x and 2
        /// on y.
        /// </summary>
        bool followJidiche = false;
        GameObject buildEffect = null;

        /// <summary>
        /// Shared by the worker job's EndTime in CreateBuildEffect and the time of the final action
        /// (48.3 + 4 = 52.3), so changing it moves both together.
        /// </summary>
        int buildTime = 4;                      //动画时间
        ParticleSystem[] jidicheParticles = null;        //地基车零件哭特效

        StoryNpc npc1 = null;
        StoryNpc npc2 = null;
        GameObject shiti = null;
        Transform cheheng = null;
        GameObject build_1 = null;
        public Part1()
        {
            cfg = new LocalizeCfg_Part1();
            AddAction(new StroyAction(() => 
            {
                sEvent.OpenBlackMask();  //开启黑幕
                CityMain.Instance.EnableAll(false);
                CityMainPanel.Instance.Hide();
                sEvent.LockCameraMove(true);
                sEvent.SetWeather(10);
                // Caches the vehicle's particle systems now so that CloseChelunEffect can stop
                // them later; jidicheParticles stays null until this runs.
                GetChelunParticles();
               
            }, 0));
            AddAction(new StroyAction(() =>
            {
                SoundMgr.PlayBgsound("_main_sound_bgm", "bgm01",true);
                SoundMgr.GradualChangeBgmVolume(0,0.3f,0.5f);

            }, 1));
            AddAction(new StroyAction(() =>
            {
                SoundMgr.Play("_main_sound_story", "open");

            }, 0.1f));
            AddAction(new StroyAction(() =>                //开始名称特效
            {
                sEvent.ShowBlcakMastText(cfg.GetStr(1), 0.01f, 4);
                sEvent.SetCameraSize(0.15f, 5, LerpMode.Decelerate);
                sEvent.SetCameraPos(new Vector3(86.6f, 17.14f, GameDefine.MainCameraPosz));
                // Places the vehicle at its start point; Update moves it only after the action
                // that sets moveJidiche has run.
                jidiche.transform.position = GetPostion(jidiche_begPos,3);
                // Creates shiti and its hidden cheheng child, which a later action dereferences to
                // show it, so this must run first.
                CreateShiTi();
            }, 1));
            AddAction(new StroyAction(() =>               //移动与放大镜头
            {
                sEvent.CloseBlackMask();
                sEvent.SetCameraSize(0.5f, 0.2f, LerpMode.Linear);
                
            }, 6));
            AddAction(new StroyAction(() =>
            {
                SoundMgr.Play("_main_sound_story", "move");

            }, 7.8f));
            AddAction(new StroyAction(() =>
            {
                SoundMgr.Play("_main_sound_story", "move02");

            }, 9.9f));
            AddAction(new StroyAction(() =>
            {
                SoundMgr.Play("_main_sound_story", "move03");

            }, 37.5f));
            // Registration order does not follow time: the speed changes and the moveJidiche
            // switch below are grouped together although their times are 0, 15.4, 24 and 12.
            AddAction(new StroyAction(() =>               //地基车移动
            {
                jidicheMoveSpeed = 5.2f;
            }, 0));
            AddAction(new StroyAction(() =>
            {
                jidicheMoveSpeed = 1.3f;
            }, 15.4f));
            AddAction(new StroyAction(() =>
            {
                jidicheMoveSpeed = 1f;
            }, 24f));
            AddAction(new StroyAction(() =>
            {
                moveJidiche = true;
            }, 12f));
            AddAction(new StroyAction(() =>
            {
                sEvent.SetWeather(6);
            }, 15f));
            AddAction(new StroyAction(() =>               //显示地基车的零件
            {
                cheheng.gameObject.SetActive(true);
            }, 13.5f));
            AddAction(new StroyAction(() =>                //跟随地基车
            {

                sEvent.SetCameraPos(new Vector3(81.6f, 17.9f, GameDefine.MainCameraPosz));
                sEvent.SetCameraSize(4f, 0, LerpMode.Decelerate);
                sEvent.MoveCameraPos(new Vector3(66.3f, 10.8f, GameDefine.MainCameraPosz), 1.2f, LerpMode.Linear);
                sEvent.SetCameraSize(5f, 0.9f, LerpMode.Linear);
            }, 15.5f));
            AddAction(new StroyAction(() =>
            {
                SoundMgr.Play("_main_sound_story", "shuqing", true);
            }, 16.5f));
            AddAction(new StroyAction(() =>                //靠近地基车
            {
                sEvent.SetCameraPos(new Vector3(70.1f, 12f, GameDefine.MainCameraPosz));
                sEvent.MoveCameraPos(new Vector3(63.1f, 9.1f, GameDefine.MainCameraPosz), 0.46f, LerpMode.Linear);
                sEvent.SetCameraSize(9f, 0, LerpMode.Decelerate);
                sEvent.SetCameraSize(12f, 0.35f, LerpMode.Linear);
               
            }, 24f));  
            AddAction(new StroyAction(() =>               //哈克对话
            {
                sEvent.ShowRoleStatic(1, cfg.GetStr(2), cfg.GetStr(4));
                SoundMgr.Play("_main_sound_story", "talk_01");
            }, 26));
            AddAction(new StroyAction(() =>
            {
                sEvent.HideRole();
            }, 28.1f));
            AddAction(new StroyAction(() =>
            {
                sEvent.ShowRoleStatic(2, cfg.GetStr(3), cfg.GetStr(5));
                SoundMgr.Play("_main_sound_story", "talk_02");
            }, 28.7f));
            AddAction(new StroyAction(() =>
            {
                sEvent.HideRole();
            }, 32.5f));
            AddAction(new StroyAction(() =>
            {
                sEvent.ShowRoleStatic(1, cfg.GetStr(2), cfg.GetStr(6));
                SoundMgr.Play("_main_sound_story", "talk_03");
            }, 33));
            AddAction(new StroyAction(() =>
            {
                sEvent.HideRole();
            }, 36.5f));
            AddAction(new StroyAction(() =>
            {
                sEvent.SetWeather(10);
            }, 29f));                     
            AddAction(new StroyAction(() =>
            {
                CloseChelunEffect();
            }, 35f));                     //关闭零件特效
            // Pauses the timeline, shows the dialogue text half a second later, and resumes only
            // when ShowRoleDyanmic invokes its callback.
            AddAction(new StroyAction(() =>              
            {
                Stop();
                Invoke(() =>
                {
                    sEvent.ShowRoleDyanmicTalk(cfg.GetStr(2), cfg.GetStr(7));
                }, 0.5f);
                SoundMgr.Play("_main_sound_story", "talk_04");
                sEvent.ShowRoleDyanmic(1, () =>
                {                    
                    ReStart();
                });
            }, 42));                     
            AddAction(new StroyAction(() =>
            {
                sEvent.MoveCameraPos(new Vector3(63.1f, 5.1f, GameDefine.MainCameraPosz), 5.1f, LerpMode.Decelerate);
                sEvent.SetCameraSize(7f, 4.1f, LerpMode.Decelerate);
            }, 42.3f)); 
            // Waits for a click on the guided spot; the handler resumes, spawns the two workers
            // 0.2 seconds apart, places the build placeholder at the same (21.5, 26.5) coordinates
            // and sends story index 1.
            AddAction(new StroyAction(() =>              //加载工人
            {
                Stop();
                sEvent.SetGuidance(new Vector2(21.5f, 26.5f), () =>
                {
                    ReStart();
                    CreateWorker1();
                    EnabelBuild_1(true);
                    Invoke(() =>
                    {
                        CreateWorker2();
                    }, 0.2f);                   
                    SendStoryIndex(1);
                    sEvent.MoveCameraPos(new Vector3(63.7f, 3.7f, GameDefine.MainCameraPosz), 1.5f, LerpMode.Decelerate);
                    sEvent.SetCameraSize(4.5f, 1.5f, LerpMode.Decelerate);
                    SoundMgr.Play("_main_sound_story", "click_01");
                }, 1f);
            }, 43));                     //工人1
            AddAction(new StroyAction(() =>
            {
                SoundMgr.Play("_main_sound_story", "gongren_talk_01");
            }, 43.1f));
            // HideWokers dereferences npc1 and npc2, which only the guidance click handler above
            // assigns.
            AddAction(new StroyAction(() =>              //工人去搭建
            {
                HideWokers();         
            }, 48));                    
            AddAction(new StroyAction(() =>              //建造特效       
            {
                CreateBuildEffect();
            }, 48));           
            // Uses the same buildTime as the worker job: the effect starts at 48 with EndTime now
            // + 4, and this runs at 52.3.
            AddAction(new StroyAction(() =>               //建造结束
            {
                BuildEnd();
                StoryMgr.Instance.EnterNext();
            }, 48.3f+buildTime));
        }
        public override void Begin()
        {
            // Re-enables the city before base.Begin; the time-0 action disables it again.
            CityMain.Instance.EnableAll(true);
            base.Begin();
        }
        public override void End()
        {
            // Only shiti is destroyed here; the vehicle and worker hut come from StoryObjPool and
            // Part2 reuses them.
            if (shiti != null)
            {
                GameObject.Destroy(shiti);
            }
            base.End();
        }
        public override void Update()
        {
            if (jidiche != null && moveJidiche)
            {
                // Steps along the unit direction to the target by speed times frame time; at speed
                // 1 and 0.02 second frames the step is 0.02, under the 0.05 snap distance, so the
                // vehicle lands exactly on the end point.
                jidiche.transform.position += (GetPostion(jidiche_endPos, 3) - jidiche.transform.position).normalized * jidicheMoveSpeed * Time.deltaTime;
                if(Vector3.Distance(jidiche.transform.position, GetPostion(jidiche_endPos, 3) )<0.05f)
                {
                    jidiche.transform.position = GetPostion(jidiche_endPos, 3);
                    StopJidiChe();                   
                }
            }
            if (followJidiche &&jidiche!= null)
                sEvent.SetCameraPos(new Vector3(jidiche.transform.position.x+3, jidiche.transform.position.y + 2, GameDefine.MainCameraPosz));
            base.Update();
        }
        /// <summary>
        /// Swaps the vehicle's Ani child for its Static child; Part2.Begin applies the same swap so
        /// the vehicle starts there already parked.
        /// </summary>
        public void StopJidiChe()
        {
            moveJidiche = false;
            jidiche.transform.Find("Static").gameObject.SetActive(true);
            jidiche.transform.Find("Ani").gameObject.SetActive(false);
        }
        void GetChelunParticles()
        {
            jidicheParticles =jidiche.transform.GetComponentsInChildren<ParticleSystem>();        
        }
        void CloseChelunEffect()
        {
            // Requires GetChelunParticles to have filled jidicheParticles, which starts null.
            for (int i=0; i<jidicheParticles.Length;i++)
            {
                jidicheParticles[i].Stop();
            }
        }
        void CreateBuildEffect()
        {
            // Removes the placeholder building before the effect appears; the effect is parented
            // to the worker hut, which is moved to tile (21, 26).
            EnabelBuild_1(false);
            buildEffect = GameObject.Instantiate(ResMgr.LoadPrefab("_main_animprefab_buildeffect", "BuildEffect1"));
            buildEffect.gameObject.transform.SetParent(xiaowu.transform);
            var u3dPos = Entity.GetU3DPos(new Vector2(21, 26));
            xiaowu.transform.position = GetPostion(new Vector2(u3dPos.x, u3dPos.y), 1);

            // Edits the first worker in the cached worker list reply so the city's bottom progress
            // shows a building upgrade on target 2 lasting buildTime seconds; the list needs at
            // least one worker. BuildEnd resets these same fields.
            var msg = Msgs.GetMsg<MsgGameClient.MsgWorkerListRes>();
            var sWorker = msg.Workers[0];
            sWorker.BegTime = STime.GetTimeNow();
            sWorker.EndTime = sWorker.BegTime + buildTime;
            sWorker.TargetId = 2;
            sWorker.Action = (int)MsgGameClient.eWorkerAction.WorkerActionBuildingUpgrade;
            CityMain.Instance.buildingState.RefreshButtomProgress();
        }
        void BuildEnd()
        {
            // Zeroes the fields that CreateBuildEffect set and sets the action back to none, then
            // destroys the effect; buildEffect must already exist.
            var msg = Msgs.GetMsg <MsgGameClient.MsgWorkerListRes>();
            var sWorker = msg.Workers[0];
            sWorker.BegTime =0;
            sWorker.EndTime = 0;
            sWorker.TargetId = 0;
            sWorker.Action = (int)MsgGameClient.eWorkerAction.WorkerActionNone;
            buildEffect.SetActive(false);
            GameObject.Destroy(buildEffect);
            buildEffect = null;
        }
        void CreateWorker1()
        {
            // npc1 comes from NpcMgr through the pool; it is placed, given a target 3 lower on y,
            // rotated, and started at speed 0.55 with moveState 3 before being enabled.
            npc1 = sObjPool.npc1;
            npc1.SetPostion(new Vector3(63.7f, 6.7f, -5));
            npc1.SetTarget(new Vector3(63.5f, 3.7f, -5));
            npc1.SetRoataion(new Vector3(30, 180, 0));
            npc1.SetMoveSpeed(0.55f);
            npc1.StarMove();
            npc1.animCtrl.moveState = 3;         
            npc1.Enable(true);
        }    
        void CreateWorker2()
        {
            npc2 = sObjPool.npc2;
            npc2.SetPostion(new Vector3(64.3f, 6.6f, -5));
            npc2.SetTarget(new Vector3(64.3f, 3.6f, -5));
            npc2.SetRoataion(new Vector3(30, 180, 0));
            npc2.SetMoveSpeed(0.55f);
            npc2.StarMove();
            npc2.animCtrl.moveState = 3;
            npc2.Enable(true);
        }
        void HideWokers()
        {
            npc1.Enable(false);
            npc2.Enable(false);
        }
        void CreateShiTi()
        {
            shiti = GameObject.Instantiate(ResMgr.LoadPrefab("_main_cityprefab_other", "Shiti"));
            // Hides the child named shiti3 until the action at 13.5 shows it.
            cheheng = shiti.transform.Find("shiti3");
            cheheng.gameObject.SetActive(false);
        }
        void EnabelBuild_1(bool value)
        {
            // True instantiates the placeholder at the guided tile (21.5, 26.5); false destroys it
            // and clears the reference.
            if (value)
            {
                build_1 = GameObject.Instantiate(ResMgr.LoadPrefab("_main_cityprefab_other", "StoryPart1_build"));
                var position = Entity.GetU3DPos(new Vector2(21.5f, 26.5f));
                build_1.transform.position = GetPostion(new Vector2(position.x, position.y), 1);

            }
            else
            {
                GameObject.Destroy(build_1);
                build_1 = null;
            }
        }
    }
}
