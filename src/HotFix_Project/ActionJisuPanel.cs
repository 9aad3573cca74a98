/*
 * Shows a building's resource-expedite chance and sends the expedite request. ShowWihtBuilding
 * stores the building, and Refresh reads that building's entry from the cached MsgPlayerData3Res
 * to fill the icon, percent bar, resource gain, durability text and the show toggle. The start
 * button hides the panel and then either shows a red tip or sends MsgResourceExpediteReq. The
 * reply comes back through the handler registered in Init, which uses the stored building and the
 * resource text from the last Refresh to show a gain tip and effect, or a failure effect.
 */
using GameWork;
using Google.Protobuf;
using MsgGameClient;
using System.Globalization;
using UnityEngine.UI;

namespace HotFix_Project
{
    public class ActionJisuPanel : BaseViewModel<ActionJisuPanel>
    {
        private Text textCglValue = null;
        private Text textResValue = null;
        private Text textNaijiuValue = null;
        private Image imageResIcon = null;
        private Image imagePrcessValue = null;
        private Button btnMark = null;
        private Button btnClose = null;
        private Button btnStart = null;
        private Toggle toggleShowCgl = null;

        private sResourceExpedite data = null;
        // config
        GameConfigCfg cfg21 = null;
        GameConfigCfg cfg22 = null;
        GameConfigCfg cfg23 = null;
        GameConfigCfg cfg24 = null;

        private Building building = null;

        public override void Init(UnityEngine.GameObject go, int _layer)
        {
            textCglValue = go.transform.Find("Top/_TextCglValue").GetComponent<Text>();
            textResValue = go.transform.Find("Top/_TextResValue").GetComponent<Text>();
            textNaijiuValue = go.transform.Find("Top/_TextNaijiuValue").GetComponent<Text>();
            imageResIcon = go.transform.Find("Top/_ImageResIcon").GetComponent<Image>();
            imagePrcessValue = go.transform.Find("Top/_ImagePrcessValue").GetComponent<Image>();
            btnMark = go.transform.Find("BtnMark").GetComponent<Button>();
            btnClose = go.transform.Find("Top/BtnClose").GetComponent<Button>();
            btnStart = go.transform.Find("Top/BtnStart").GetComponent<Button>();
            toggleShowCgl = go.transform.Find("Top/ToggleShowCgl").GetComponent<Toggle>();
            // The reply handler is registered here, once per Init, and nothing in this class
            // removes it.
            _Event.AddListener((int)Protocol.NmGameResourceExpediteRes, Msg_NmGameResourceExpediteRes);

            base.Init(go, _layer);
        }

        public override void AddUIEvent()
        {
            btnMark.onClick.AddListener(BtnMark_OnClick);
            btnClose.onClick.AddListener(BtnClose_OnClick);
            btnStart.onClick.AddListener(BtnStart_OnClick);

            toggleShowCgl.onValueChanged.AddListener(ToggleShowCgl_OnValueChange);
        }

        protected void BtnMark_OnClick()
        {
            Hide();
        }

        protected void BtnClose_OnClick()
        {
            Hide();
        }

        protected void BtnStart_OnClick()
        {
            // Hide runs before the check, so the panel closes whether or not a request is sent.
            Hide();

            // Expedite requests are sent only when Percent is at least 20; below that, or with no
            // synced entry for the building, the request is never made.
            if (data == null || data.Percent < 20)
            {
                BaseViewModel<TipsPanel>.Instance.ShowRedTip("急速等级过低", 1f);
            }
            else
            {
                MsgResourceExpediteReq msg = Msgs.GetMsg<MsgResourceExpediteReq>();
                // data.Id equals building.id, because GetData matched on it.
                msg.Id = data.Id;
                _NetWork.Send((int)Protocol.NmGameResourceExpediteReq, msg.ToByteArray());
            }
            
        }

        /// <summary>
        /// Stores the toggle in the ShowResExpedite setting as 1 or 0 and saves at once. Refresh
        /// reads the setting back with &gt; 0, so any non-zero stored value shows as on.
        /// </summary>
        protected void ToggleShowCgl_OnValueChange(bool isOn)
        {
            Base.SetingMgr.SetInt(eSetingKeys.ShowResExpedite, isOn ? 1 : 0);
            Base.SetingMgr.Save();
        }

        private void Msg_NmGameResourceExpediteRes(NetArgs args)
        {
            // A reply with a non-zero error code is dropped with no feedback.
            if (args.errocode == 0)
            {
                MsgResourceExpediteRes msg = Msgs.NewMsg<MsgResourceExpediteRes>();
                msg.MergeFrom(args.data);
                if(msg.Result)
                {
                    // The tip reuses textResValue.text, so it shows the gain computed in the most
                    // recent Refresh, for example the resource name followed by " + 15".
                    BaseViewModel<TipsPanel>.Instance.ShowTip(Funcs.GetResName(building.GetResType()) + " + " + textResValue.text, 1f);
                    Singleton<JisuEffect>.Instance.Show(building);
                }
                else
                {
                    building.PlayJisuFailedEffect();
                }
            }
        }

        public void ShowWihtBuilding(Building _building)
        {
            building = _building;
            Show();
        }

        public override void Refresh()
        {
            // With no building, or no synced entry for it, Refresh returns early and every widget
            // keeps its previous values.
            if (building == null) return;

            data = GetData();

            if (data == null) return;

            // cfg21 marks whether GetCfg has run; all four entries are then loaded together once.
            if (cfg21 == null) GetCfg();

            // The sprite name is "ziyuan0" followed by the resource type's string form; for
            // example, a type that prints as 3 gives ziyuan03.
            imageResIcon.sprite = Base.ResMgr.LoadSprite("_main_uitextures_buildinggrouppanel", "ziyuan0" + building.GetResType().ToString());

            imagePrcessValue.fillAmount = (float)data.Percent / 100;
            textCglValue.text = data.Percent.ToString() + "%";
            // Gain is ResProductValue times config entry 24, parsed with the invariant culture and
            // rounded: 10 × 1.5 gives 15.
            textResValue.text = System.Convert.ToInt32(building.ability.ResProductValue * (float.Parse(cfg24.Cfg, CultureInfo.InvariantCulture))).ToString();
            textNaijiuValue.text = data.Durable.ToString() + "%";
            // Setting isOn can raise onValueChanged, which writes the setting back as 1 or 0.
            toggleShowCgl.isOn = Base.SetingMgr.GetInt(eSetingKeys.ShowResExpedite) > 0;
            base.Refresh();
        }

        private void GetCfg()
        {
            cfg21 = Base.CfgMgr.GetData<GameConfigCfg>(21);
            cfg22 = Base.CfgMgr.GetData<GameConfigCfg>(22);
            cfg23 = Base.CfgMgr.GetData<GameConfigCfg>(23);
            cfg24 = Base.CfgMgr.GetData<GameConfigCfg>(24);
        }

        /// <summary>
        /// Same lookup by building id as the durability panel: the first match is returned, and a
        /// miss logs an error and returns null.
        /// </summary>
        private sResourceExpedite GetData()
        {
            MsgPlayerData3Res playerData = Msgs.GetMsg<MsgPlayerData3Res>();
            for (int i = 0; i < playerData.Expedites.Count; i++)
            {
                if (playerData.Expedites[i].Id == building.id) return playerData.Expedites[i];
            }
            UnityEngine.Debug.LogError("未能找到资源急速同步的数据信息！");
            return null;
        }
    }
}
