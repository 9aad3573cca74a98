/*
 * Shows a message with either one confirm button or an OK/Cancel pair, using the shared MessageBox
 * instance. Init looks up the texts and buttons by child path, and the base Init then calls
 * AddUIEvent to hook up the click handlers. The static Show and ShowTwoBtn calls choose which
 * buttons are visible, store the callbacks, fill in the texts and display the box. Any click hides
 * the box, and only the confirm or cancel buttons run a stored callback.
 */
using UnityEngine;
using UnityEngine.UI;
using GameWork;

namespace HotFix_Project
{
    class MessageBox : BaseViewModel<MessageBox>
    {
        public delegate void Response();

        Text textBtnOne = null;
        Text textBtnTwo = null;
        Text textBtnTwoCancel = null;
        Text textTitle = null;
        Text textContent = null;

        Button btnOneOK = null;
        Button btnTwo_OK = null;
        Button btnTwo_Cance = null;
        Button btnClose = null;

        Response Resp1;
        Response Resp2;
        Response Resp3;

        public override void Init(GameObject go, int _layer)
        {
            textBtnOne = go.transform.Find("Content/BtnOneOK/TextBtnOne").GetComponent<Text>();
            textBtnTwo = go.transform.Find("Content/BtnTwo_OK/TextBtnTwo").GetComponent<Text>();
            // Both two-button labels share the child name TextBtnTwo; they are told apart by their
            // parent button's path.
            textBtnTwoCancel = go.transform.Find("Content/BtnTwo_Cance/TextBtnTwo").GetComponent<Text>();
            textTitle = go.transform.Find("Content/Text Cotent/TextTitle").GetComponent<Text>();
            textContent = go.transform.Find("Content/Text Cotent/TextContent").GetComponent<Text>();
            btnOneOK = go.transform.Find("Content/BtnOneOK").GetComponent<Button>();
            btnTwo_OK = go.transform.Find("Content/BtnTwo_OK").GetComponent<Button>();
            btnTwo_Cance = go.transform.Find("Content/BtnTwo_Cance").GetComponent<Button>();
            btnClose = go.transform.Find("Content/BtnClose").GetComponent<Button>();
            // base.Init must come last because it calls AddUIEvent, which needs the buttons found
            // above.
            base.Init(go, _layer);
        }

        public override void AddUIEvent()
        {
            btnOneOK.onClick.AddListener(BtnOneOK_OnClick);
            btnTwo_OK.onClick.AddListener(BtnTwo_OK_OnClick);
            btnTwo_Cance.onClick.AddListener(BtnTwo_Cance_OnClick);
            btnClose.onClick.AddListener(BtnClose_OnClick);
        }

        /// <summary>
        /// The box hides before the callback runs, so a callback can open another message box on
        /// this shared instance.
        /// </summary>
        protected void BtnOneOK_OnClick()
        {
            Hide();
            if(Resp1!=null)
                Resp1();
        }
        protected void BtnTwo_OK_OnClick()
        {
            Hide();
            if (Resp2 != null)
                Resp2();
        }
        protected void BtnTwo_Cance_OnClick()
        {
            Hide();
            if (Resp3 != null)
                Resp3();
        }

        /// <summary>
        /// The close button only hides the box; no callback runs.
        /// </summary>
        protected void BtnClose_OnClick()
        {
            Hide();
        }


        public static MessageBox Show(string message, Response respOK,string title="", string btnText = "OK",bool showCloseBtn = true)
        {
            Instance.btnOneOK.gameObject.SetActive(true);
            Instance.btnTwo_OK.gameObject.SetActive(false);
            Instance.btnTwo_Cance.gameObject.SetActive(false);
            // Only Resp1 is replaced here; Resp2 and Resp3 keep callbacks from an earlier
            // two-button call, but their buttons are hidden.
            Instance.Resp1 = respOK;
            Instance.textTitle.text = title;
            Instance.textContent.text = message;
            Instance.textBtnOne.text = btnText;
            // Each call sets the close button's visibility, so a setting from the previous call
            // does not carry over.
            Instance.btnClose.gameObject.SetActive(showCloseBtn);
            Instance.Show();
            return Instance;
        }

        /// <summary>
        /// Example: ShowTwoBtn("Quit?", onYes, onNo) shows the OK/Cancel pair with labels OK and
        /// Cancel; clicking OK hides the box and then calls onYes.
        /// </summary>
        public static MessageBox ShowTwoBtn(string message, Response respOK, Response respCancel, string title = "", string btnTextOK = "OK", string btnTextCancel = "Cancel", bool showCloseBtn = true )
        {
            Instance.btnOneOK.gameObject.SetActive(false);
            Instance.btnTwo_OK.gameObject.SetActive(true);
            Instance.btnTwo_Cance.gameObject.SetActive(true);
            Instance.Resp2 = respOK;
            Instance.Resp3 = respCancel;
            Instance.textTitle.text = title;
            Instance.textContent.text = message;
            Instance.textBtnTwo.text = btnTextOK;
            Instance.textBtnTwoCancel.text = btnTextCancel;
            Instance.btnClose.gameObject.SetActive(showCloseBtn);
            Instance.Show();
            return Instance;
        }
    }
}
