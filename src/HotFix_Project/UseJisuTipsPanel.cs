/*
 * Confirmation dialog shown when a speed-up item's value exceeds the remaining build time by
 * enough to ask first. ShowWithJisuItem stores the row before Show, and Refresh prints how much of
 * the item's value would go unused. The use button sends the request through UseJiasuPanel, so it
 * carries that panel's building and action type.
 */
using UnityEngine;
using UnityEngine.UI;
using GameWork;
using MsgGameClient;
using Google.Protobuf;

namespace HotFix_Project
{
    public class UseJisuTipsPanel : BaseViewModel<UseJisuTipsPanel>
    {
        public override void Init(GameObject go, int _layer)
        {
            textContent = go.transform.Find("Content/Text Cotent/_TextContent").GetComponent<Text>();
            btnUse = go.transform.Find("Content/BtnUse").GetComponent<Button>();
            btnCancel = go.transform.Find("Content/BtnCancel").GetComponent<Button>();
            btnClose = go.transform.Find("Content/BtnClose").GetComponent<Button>();

            base.Init(go, _layer);
        }
        public override void AddUIEvent()
        {
            btnUse.onClick.AddListener(BtnUse_OnClick);
            btnCancel.onClick.AddListener(BtnCancel_OnClick);
            btnClose.onClick.AddListener(BtnClose_OnClick);
        }
        protected void BtnUse_OnClick()
        {
            // Only sends. The dialog closes through cancel, close, or UseJiasuPanel's Update when
            // the timer runs out.
            UseJiasuPanel.Instance.SendUseJiasu(item);
        }

        protected void BtnCancel_OnClick()
        {
            Hide();
        }

        protected void BtnClose_OnClick()
        {
            Hide();
        }

        public void ShowWithJisuItem(UseJiasuPanel.UseJiasuItem _item)
        {
            item = _item;
            Show();
        }

        public override void Refresh()
        {
            // Shows the item value minus the remaining timeSecond; for example, 3600 − 600 = 3000
            // would go unused.
            textContent.text = string.Format( LocalizeMgr.GetStr(2998),Funcs.ToStrTime(item.data.cfg.value - UseJiasuPanel.Instance.timeSecond));

            base.Refresh();
        }

        Text textContent = null;
        Button btnUse = null;
        Button btnCancel = null;
        Button btnClose = null;

        UseJiasuPanel.UseJiasuItem item;
    }
}
