/**
 * 资源急速面板
*/
using GameWork;
using Google.Protobuf;
using MsgGameClient;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
    public class ActionFixedPanel : BaseViewModel<ActionFixedPanel>
    {
        /// <summary>
        /// These three widgets show the repair cost, the durability label and the durability bar,
        /// and Refresh fills all of them.
        /// </summary>
        private Text textCostValue = null;
        private Text textNaijiu = null;
        private Image imagePrcessValue = null;
        private Button btnMark = null;
        private Button btnClose = null;
        private Button btnStart = null;

        /// <summary>
        /// building is set by ShowWithBuilding and must be non-null before Refresh or the start
        /// button runs; data holds the building's synced expedite entry from the last Refresh.
        /// </summary>
        private Building building = null;
        private sResourceExpedite data = null;
        // config
        GameConfigCfg cfg24 = null;
        GameConfigCfg cfg25 = null;

        /// <summary>
        /// Widgets are found by fixed child paths under go; if a child is renamed, Find returns
        /// null and the GetComponent call throws.
        /// </summary>
        public override void Init(GameObject go, int _layer)
        {
            textCostValue       = go.transform.Find("Top/BtnStart/_TextCostValue").GetComponent<Text>();
            textNaijiu          = go.transform.Find("Top/_TextNaijiu").GetComponent<Text>();
            imagePrcessValue    = go.transform.Find("Top/_ImagePrcessValue").GetComponent<Image>();
            btnMark             = go.transform.Find("BtnMark").GetComponent<Button>();
            btnClose            = go.transform.Find("Top/BtnClose").GetComponent<Button>();
            btnStart            = go.transform.Find("Top/BtnStart").GetComponent<Button>();

            base.Init(go, _layer);
        }

        public override void AddUIEvent()
        {
            btnMark.onClick.AddListener(BtnMark_OnClick);
            btnClose.onClick.AddListener(BtnClose_OnClick);
            btnStart.onClick.AddListener(BtnStart_OnClick);
        }

        protected void BtnMark_OnClick()
        {
            Hide();
        }

        protected void BtnClose_OnClick()
        {
            Hide();
        }

        /// <summary>
        /// Sends the durability-add request keyed by the building id and hides the panel at once;
        /// this panel registers no handler for the reply.
        /// </summary>
        protected void BtnStart_OnClick()
        {
            MsgGameExpediteDurableAddReq msg = Msgs.GetMsg<MsgGameExpediteDurableAddReq>();
            msg.Id = building.id;
            _NetWork.Send((int)Protocol.NmGameExpediteDurableAddReq, msg.ToByteArray());
            Hide();
        }

        /// <summary>
        /// Stores the building first, because Refresh and the start button both read this field.
        /// </summary>
        public void ShowWithBuilding(Building _building)
        {
            building = _building;
            Show();
        }

        public override void Refresh()
        {
            if(building == null)
            {
                Debug.LogError("建筑休息获取失败！");
                return;
            }

            // cfg25 doubles as the loaded flag: both config entries are fetched on the first
            // Refresh and reused afterwards.
            if(cfg25 == null)
            {
                cfg24 = Base.CfgMgr.GetData<GameConfigCfg>(24);
                cfg25 = Base.CfgMgr.GetData<GameConfigCfg>(25);
            }

            // Refresh stops when GetData finds no entry for this building, so the panel keeps its
            // previous values.
            data = GetData();
            if (data == null) return;

            // Cost is ResProductValue times both config factors times the missing durability. The
            // factors are parsed with the invariant culture, so a '.' decimal reads the same on
            // any locale. Example: 10 × 2 × 0.5 × (100 − 60) = 400; at full durability the cost is
            // 0.
            int costValue = System.Convert.ToInt32(building.ability.ResProductValue * (float.Parse(cfg24.Cfg, CultureInfo.InvariantCulture)) * (float.Parse(cfg25.Cfg, CultureInfo.InvariantCulture)) * (100 - data.Durable));

            textCostValue.text = costValue.ToString();
            textNaijiu.text = Base.LocalizeMgr.GetStr(35) + ":" + data.Durable.ToString() + "%";
            // The cast keeps the division fractional: a durability of 60 fills 0.6 of the bar.
            imagePrcessValue.fillAmount = (float)data.Durable / 100;

            base.Refresh();
        }

        /// <summary>
        /// Linear search of the cached player data for the entry whose Id equals the building id;
        /// the first match wins, and a miss logs an error and returns null.
        /// </summary>
        private sResourceExpedite GetData()
        {
            MsgPlayerData3Res playerData = Msgs.GetMsg<MsgPlayerData3Res>();
            for (int i = 0; i < playerData.Expedites.Count; i++)
            {
                if(playerData.Expedites[i].Id == building.id) return playerData.Expedites[i];
            }
            Debug.LogError("未能找到资源急速同步的数据信息！");
            return null;
        }
    }
}
