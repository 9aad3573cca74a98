/*
 * Holds the story part that is playing and drives it from the game's update loop, which Init
 * registers. EnterStory builds Part1 or Part2 by index. EnterNext ends the current part and starts
 * the next one, or finishes after index 1. ExcitStory ends the part and gives weather back to
 * automatic control. The same Update also runs a one-target camera pan that MoveCameraPos requests
 * and SetCameraPos cancels.
 */
using UnityEngine;
namespace HotFix_Project
{
    class StoryMgr:Singleton<StoryMgr>
    {
        public bool IsPlay = false;
        public int StroyStup = 1;

        public BasePart curPart = null;
       
        public GuidanceClick guidance = null;


        /// <summary>
        /// Index of the current part: 0 for Part1, 1 for Part2.
        /// </summary>
        public int index = 0;

        bool moveCamera = false;
        Vector3 targetPos;
        float moveSpeed;
        LerpMode mode = LerpMode.Decelerate;
      
        public void Init()
        {
            guidance = new GuidanceClick();
            GameEnter.AddUpdate(Update);
        }
        /// <summary>
        /// The camera pan runs even when no story is playing. Linear mode moves at a fixed speed
        /// and stops on the target, while Decelerate lerps by deltaTime*speed each frame.
        /// </summary>
        void Update(float deltaTime)
        {
            if (moveCamera)
            {
                Vector3 cpos = mainCamera.transform.position;
                if (mode == LerpMode.Linear)
                    mainCamera.transform.position = Vector3.MoveTowards(cpos, targetPos, deltaTime * moveSpeed);
                else
                    mainCamera.transform.position = Vector3.Lerp(cpos, targetPos, deltaTime * moveSpeed);
                // Compares the position from before this frame's step with half a step; at speed
                // 2.5 and 0.02 second frames the pan stops once a frame starts within 0.025 of the
                // target, while Decelerate moves 5% of the remaining distance per frame.
                if (Vector3.Distance(cpos, targetPos) < deltaTime*moveSpeed *0.5f)
                {
                    moveCamera = false;
                }
                    
            }
            if (!IsPlay)
                return;
            if (curPart != null)
                curPart.Update();
        }
        public void EnterStory(int _index)
        {
            index = _index;
            if(index == 0)
            {
                // Only index 0 and 1 build a part; EnterNext finishes the story after index 1.
                curPart = new Part1();
            }
            if (index == 1)
            {
                curPart = new Part2();
            }
            if(curPart !=null)
            curPart.Begin();
            WeatherSystem.Instance.IsAuto = false;
            IsPlay = true;
        }
        public void ExcitStory()
        {                  
            // Needs a current part; Part2 calls this itself from its last action.
            curPart.End();
            IsPlay = false;
            curPart = null;
            WeatherSystem.Instance.IsAuto = true;
        }
        public void EnterNext()
        {
            // Part2 (index 1) is the last part, so the story finishes instead.
            if (index >= 1)
            {
                ExcitStory();
                return;
            }
            curPart.End();
            index++;
            EnterStory(index);
        }
        public void MoveCameraPos(Vector3 _target, float _speed, LerpMode _mode)
        {
            // A request made while a pan is running is dropped, not queued; SetCameraPos clears
            // the flag so that a new pan can start.
            if (!moveCamera)
            {
                targetPos = _target;
                moveSpeed = _speed;
                mode = _mode;
                moveCamera = true;
            }
        }
        public void SetCameraPos(Vector3 pos)
        {
            moveCamera = false;
            mainCamera.transform.position= pos;
        }
    }
}
