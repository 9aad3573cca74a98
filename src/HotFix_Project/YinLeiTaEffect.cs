/*
 * Plays a cutscene around one building, given by the id passed to Open, that ends in a reward
 * claim. Open locks the camera, hides the main panel, forces weather 11, starts a lightning loop
 * and shows a claim panel after 2.5 seconds. OnClickGetItem plays the closing animation, sends the
 * reward request and calls Hide after 3 seconds to restore normal play. The first Open finds the
 * building and runs Init, which caches child objects, reads the reward item, and registers the
 * network handler and per-frame update.
 */
using UnityEngine;
using GameWork;
using Google.Protobuf;
using MsgGameClient;
namespace HotFix_Project
{
    class YinLeiTaEffect : Singleton<YinLeiTaEffect>
    {
        private Building yinLeita = null;
        private bool isOpen = false;
        private GameObject gameObject = null;
        private GameObject goQiqiu = null;
        private GameObject goShanDian = null;
        private GameObject goShanDian3 = null;
        private GameObject goShanDian4 = null;
        private float shanDianLoopTime = 7f;

        private GameConfigCfg rewardCfg = null;
        private ItemCfg itemCfg = null;

        private Animator animator = null;
        private float time = 0;

        /// <summary>
        /// Runs only while yinLeita is null, so it runs once; a second run would call AddListener
        /// and AddUpdate again.
        /// </summary>
        private void Init()
        {
            gameObject = yinLeita.gameObject.transform.Find("ANI").gameObject;
            goQiqiu = gameObject.transform.Find("QIQIU").gameObject;
            goShanDian = gameObject.transform.Find("ShanDian").gameObject;
            goShanDian3 = gameObject.transform.Find("ShanDian3").gameObject;
            goShanDian4 = gameObject.transform.Find("ShanDian4").gameObject;
            animator = goQiqiu.transform.Find("YingLeiTaSkin").GetComponent<Animator>();
            goQiqiu.gameObject.SetActive(false);
            goShanDian.gameObject.SetActive(false);
            goShanDian3.gameObject.SetActive(false);
            goShanDian4.gameObject.SetActive(false);
            rewardCfg = Singleton<CfgManager>.Instance.GetData<GameConfigCfg>(27);
            // Config 27 holds the reward item id as text, and int.Parse throws if it is not a
            // plain integer.
            itemCfg = Singleton<CfgManager>.Instance.GetData<ItemCfg>(int.Parse(rewardCfg.Cfg));

            _Event.AddListener((int)Protocol.NmGameReceiveRewardRes, Msg_OnReceiveRewardRes);
            GameEnter.AddUpdate(Update);
        }
        public void Open(int bid)
        {
            if (yinLeita == null)
            {
                yinLeita = Singleton<CityMain>.Instance.GetBuilding(bid);
                Init();
            }
            if (yinLeita == null)
            {
                Debug.LogError("引雷塔建筑为空！");
                return;
            }

            isOpen = true;
            gameObject.SetActive(true);
            // These objects are reset because a previous OnClickGetItem left ShanDian3 and
            // ShanDian4 on, the balloon off and IsUp true.
            goShanDian.gameObject.SetActive(false);
            goShanDian3.gameObject.SetActive(false);
            goShanDian4.gameObject.SetActive(false);
            animator.SetBool("IsUp", false);
            CityMap.sacleCameraSize = 18.5f;
            Singleton<GameMain>.Instance.gameState = GameState.PlayYinLeiEffect;
            BaseViewModel<CityMainPanel>.Instance.Hide();
            CityMap.lockCamera = true;
            Vector3 pos = new Vector3(yinLeita.Posotion.x - 0.3f, yinLeita.Posotion.y + 24.5f, GameDefine.MainCameraPosz);
            Singleton<StoryMgr>.Instance.MoveCameraPos(pos, 20, LerpMode.Linear);
            Singleton<WeatherSystem>.Instance.IsAuto = false;
            Singleton<WeatherSystem>.Instance.SetWeather(11, false);

            // Timeline: first strike at 0.5 s, then one every 7 s through Update; claim panel at
            // 2.5 s.
            Invoke(() =>
            {
                ShowShanDian();
            }, 0.5f);
            Invoke(() =>
            {
                BaseViewModel<YinLeiTaGetPanel>.Instance.Show();
            }, 2.5f);
            goQiqiu.gameObject.SetActive(true);
        }

        private void Hide()
        {
            Singleton<GameMain>.Instance.gameState = GameState.None;
            isOpen = false;
            gameObject.SetActive(false);
            CityMap.lockCamera = false;
            BaseViewModel<CityMainPanel>.Instance.Show();
            Singleton<WeatherSystem>.Instance.IsAuto = true;
            Singleton<WeatherSystem>.Instance.AutoSetWeather();
        }

        /// <summary>
        /// Restarts the loop clock and shows the strike for shanDianLoopTime - 0.2 = 6.8 s. That
        /// leaves a 0.2 s gap before Update starts the next strike once time passes 7 s.
        /// </summary>
        public void ShowShanDian()
        {
            time = 0;
            goShanDian.gameObject.SetActive(true);
            Invoke(() =>
            {
                goShanDian.gameObject.SetActive(false);
            }, shanDianLoopTime-0.2f);
        }

        private void Update(float detailTime)
        {
            if (!isOpen)
                return;
            time += Time.deltaTime;
            if (time > shanDianLoopTime)
                ShowShanDian();
        }

        /// <summary>
        /// Closing sequence: zoom to 8.6 and raise the balloon at once, swap the balloon for the
        /// two final strikes at 1.5 s, and restore normal play at 3 s. The reward request goes out
        /// immediately, independent of these timers.
        /// </summary>
        public void OnClickGetItem()
        {
            CityMap.sacleCameraSize = 8.6f;
            Vector3 pos = new Vector3(yinLeita.Posotion.x + 1.2f, yinLeita.Posotion.y + 4.5f, GameDefine.MainCameraPosz);
            Singleton<StoryMgr>.Instance.MoveCameraPos(pos, 20, LerpMode.Linear);
            animator.SetBool("IsUp", true);
            Invoke(() =>
            {
                goQiqiu.gameObject.SetActive(false);
                goShanDian3.gameObject.SetActive(true);
                goShanDian4.gameObject.SetActive(true);
            }, 1.5f);
            SendGetMsg();
            Invoke(() =>
            {
                Hide();
            }, 3f);
        }

        private void SendGetMsg()
        {
            _NetWork.Send((int)Protocol.NmGameReceiveRewardReq, null);
        }

        private void Msg_OnReceiveRewardRes(NetArgs args)
        {
            if (args.errocode != 0)
                return;
            MsgGameReceiveRewardRes msg = Msgs.NewMsg<MsgGameReceiveRewardRes>();
            msg.MergeFrom(args.data);
            MsgPlayerData1Res data = Msgs.GetMsg<MsgPlayerData1Res>();
            // The new ReceiveRewardTime is written into the cached player-data message before the
            // building-state progress and bubble are refreshed.
            data.ReceiveRewardTime = msg.ReceiveRewardTime;

            Singleton<CityMain>.Instance.buildingState.RefreshButtomProgress();
            Singleton<CityMain>.Instance.buildingState.RefreshTopBubble();
            // The tip names the item read in Init and always shows a count of 1.
            BaseViewModel<TipsPanel>.Instance.ShowTip(Base.LocalizeMgr.GetStr(itemCfg.name) + " x 1", 1.5f);
        }
    }
}
