/*
 * Lets the player pick how many of one resource item to use, previews the resulting amount against
 * its cap, and sends the use request. ShowWithResItem stores the owned item and its config before
 * Show. Refresh resets the count to 1 and syncs the slider; the plus and minus buttons and the
 * slider each change useCount and call RefreshResValue to redraw the preview. Confirming sends the
 * count and hides the panel. Use and buy replies arrive through the listeners registered in Init,
 * which show a short tip and refresh LeverUpPanel if it is open.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using GameWork;
using MsgGameClient;
using Google.Protobuf;

namespace HotFix_Project
{
    public class UseItemPanel : BaseViewModel<UseItemPanel>
    {
        public override void Init(GameObject go, int _layer)
        {
            textProcess1 = go.transform.Find("Content/Process/_TextProcess1").GetComponent<Text>();
            textName    = go.transform.Find("Content/_TextName").GetComponent<Text>();
            textTips  = go.transform.Find("Content/_TextTips").GetComponent<Text>();
            textDesc    = go.transform.Find("Content/_TextDesc").GetComponent<Text>();

            btnClose = go.transform.Find("Content/BtnClose").GetComponent<Button>();
            btnOneOK = go.transform.Find("Content/BtnOneOK").GetComponent<Button>();
            btnAdd     = go.transform.Find("Content/Process/BtnAdd").GetComponent<Button>();
            btnDel     = go.transform.Find("Content/Process/BtnDel").GetComponent<Button>();

            slider1 = go.transform.Find("Content/Process/Slider1").GetComponent<Slider>();

            _Event.AddListener((int)Protocol.NmGameItemUseRes, Msg_NmGameItemUseRes);
            _Event.AddListener((int)Protocol.NmGameItemBuyRes, Msg_NmGameItemBuyRes);
            base.Init(go, _layer);
        }

        public override void AddUIEvent()
        {
            btnClose.onClick.AddListener(BtnClose_OnClick);
            btnOneOK.onClick.AddListener(BtnOneOK_OnClick);
            btnAdd.onClick.AddListener(BtnAdd_OnClick);
            btnDel.onClick.AddListener(BtnDel_OnClick);
            slider1.onValueChanged.AddListener(Slider1_OnValueChange);
        }
        protected void BtnClose_OnClick()
        {
            Hide();
        }

        protected void BtnOneOK_OnClick()
        {
            // Sends useCount as last set by the buttons or slider. The panel hides right away, and
            // the outcome arrives later in Msg_NmGameItemUseRes.
            SendUseItem((int)item.CfgId, useCount);
            Hide();
        }

        public void SendUseItem(int cfgID, int count)
        {
            MsgItemUseReq msg = Msgs.NewMsg<MsgItemUseReq>();
            msg.CfgId = cfgID;
            msg.Count = count;
            _NetWork.Send((int)Protocol.NmGameItemUseReq, msg.ToByteArray());
        }

        // 购买
        public void SendCostItem(int cfgID, int count)
        {
            // Same shape as SendUseItem but on the buy protocol; its reply is handled by
            // Msg_NmGameItemBuyRes.
            MsgItemBuyReq msg = Msgs.NewMsg<MsgItemBuyReq>();
            msg.CfgId = cfgID;
            msg.Count = count;
            _NetWork.Send((int)Protocol.NmGameItemBuyReq, msg.ToByteArray());
        }

        private void Msg_NmGameItemUseRes(NetArgs args)
        {
            if (args.errocode == 0)
            {
                MsgItemUseRes msg = Msgs.NewMsg<MsgItemUseRes>();
                // The tip text comes from the reply's own CfgId and Count, not from the panel's
                // stored item.
                msg.MergeFrom(args.data);
                ItemCfg ic = CfgMgr.GetData<ItemCfg>(msg.CfgId);
                TipsPanel.Instance.ShowTip( LocalizeMgr.GetStr(ic.name) +" x "+msg.Count.ToString(), 2f);
                 if (LeverUpPanel.Instance.IsShow) LeverUpPanel.Instance.Refresh();
            }
        }

        private void Msg_NmGameItemBuyRes(NetArgs args)
        {
            if (args.errocode == 0)
            {
                MsgItemBuyRes msg = Msgs.NewMsg<MsgItemBuyRes>();
                msg.MergeFrom(args.data);
                ItemCfg ic = CfgMgr.GetData<ItemCfg>(msg.CfgId);
                TipsPanel.Instance.ShowTip(LocalizeMgr.GetStr(ic.name) + " x " + msg.Count.ToString(), 2f);
                if (LeverUpPanel.Instance.IsShow) LeverUpPanel.Instance.Refresh();
            }
        }

        protected void BtnAdd_OnClick()
        {
            // The upper bound is the number owned. The buttons change useCount without moving the
            // slider.
            if (useCount < item.Count)
            {
                useCount++;
                RefreshResValue();
            }
        }
        protected void BtnDel_OnClick()
        {
            if (useCount > 1)
            {
                useCount--;
                RefreshResValue();
            }
        }

        private void Slider1_OnValueChange(float value)
        {
            // Truncates toward zero: with 7 items, a slider value of 0.5 gives 3; the lower bound
            // is 1, as for the minus button.
            useCount = (int)(value * item.Count);
            if (useCount < 1) useCount = 1;
            RefreshResValue();
        }

        public void ShowWithResItem(sItem _item, ItemCfg _cfg)
        {
            item = _item;
            cfg = _cfg;
            Show();
        }

        public override void Refresh()
        {
            if (!IsShow) return;

            // Each refresh starts again from a single item.
            useCount = 1;
            textName.text = LocalizeMgr.GetStr(cfg.name);
            // Setting slider1.value raises onValueChanged, which recomputes useCount from the
            // slider, at least 1.
            slider1.value = useCount / Convert.ToSingle(item.Count);
 
            RefreshResValue();

            base.Refresh();
        }
        private void RefreshResValue()
        {
            // The preview shows current + useCount × cfg.value against the cap for cfg.sub_type.
            // Sub-type 7 shows "--" in place of a cap.
            uint current = GetResCurrentValue();
            uint maxValue = GetResMaxValue();
            uint added = (uint)(useCount * cfg.value);

            string str=  cfg.sub_type == 7 ? "--" : Funcs.GetStringValue(GetResMaxValue());
            // Worked number: current 800, cap 1000, value 100 and three items give 1100 > 1000.
            // The total turns red and the tip reports 300 − (1000 − 800) = 100 beyond the cap.
            if (IsShowTipsForWasteRes())
            {
                string str1 = " <color=#ff0000>" + Funcs.GetStringValue((uint)(current + useCount * cfg.value)) + "</color> ";
                string str2 = " <color=#00ff00>(" + Funcs.GetStringValue(current) + ")</color> ";
                textDesc.text = LocalizationMgr.Instance.GetStr(118) + str1 + "/" + str + str2;

                string str3 = string.Format(LocalizeMgr.GetStr(2997), Funcs.GetStringValue(added - (maxValue - current)));
                textTips.gameObject.SetActive(true);
                textTips.text = " <color=#ff0000>" + str3+ "</color> ";
            }
            else
            {
                string str1 = Funcs.GetStringValue((uint)(current + useCount * cfg.value));
                string str2 = " <color=#00ff00>("+ Funcs.GetStringValue(current) + ")</color> ";
                textDesc.text = LocalizationMgr.Instance.GetStr(118)  + str1 + "/" + str+ str2;
                // The over-cap tip is hidden again once the count drops back within the cap.
                textTips.gameObject.SetActive(false);
            }

            textProcess1.text = useCount.ToString() + " / " + item.Count.ToString();
        }

        private uint GetResMaxValue()
        {
            var playerData5 = Msgs.GetMsg<MsgPlayerData5Res>();
            // Linear search of the cap list for the entry whose Type equals the item's sub_type.
            // No match returns 0, which makes any positive addition count as over the cap.
            for (int i = 0; i < playerData5.ResMax.Count; ++i)
            {
                if ((int)playerData5.ResMax[i].Type == cfg.sub_type)
                {
                    return playerData5.ResMax[i].Value;
                }
            }
            return 0;
        }

        private uint GetResCurrentValue()
        {
            MsgPlayerData1Res msg = Msgs.GetMsg<MsgPlayerData1Res>();
            // The Resources list is indexed by position: the entry at index sub_type is taken as
            // that resource.
            return msg.Resources[cfg.sub_type].Value;
        }

        private bool IsShowTipsForWasteRes()
        {
            MsgPlayerData1Res msg = Msgs.GetMsg<MsgPlayerData1Res>();
            // Current amount and cap are fetched again rather than passed in from RefreshResValue.
            // The cast to long in the comparison keeps the sum from wrapping past the uint range.
            uint current = GetResCurrentValue();
            uint maxValue = GetResMaxValue();
            uint value = (uint)(useCount * cfg.value);
            // Compared as a sum, so a current amount above max (no free space) also warns.
            return (long)current + value > maxValue;
        }

        sItem item;
        ItemCfg cfg;

        Text textProcess1 = null;
        Text textName = null;
        Text textDesc = null;
        Text textTips = null;

        Button btnClose = null;
        Button btnOneOK = null;
        Button btnAdd = null;
        Button btnDel = null;

        Slider slider1 = null;

        /// <summary>
        /// Number of units for the next use request. The buttons and slider keep it at least 1, and
        /// each refresh resets it to 1.
        /// </summary>
        int useCount = 1;

    }

}
