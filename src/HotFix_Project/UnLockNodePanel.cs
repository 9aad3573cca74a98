/*
 * Shows the unlock-requirements popup for a big city node and sends the unlock request.
 * ShowWithConfig highlights the node through the city's building mask, stores the node config and
 * shows the panel. Refresh compares that config with the base building's top level and one
 * resource amount to decide whether the unlock button is enabled. Clicking unlock sends a request
 * with no body and hides the panel at once; the response listener registered in Init updates the
 * city when the server reports success.
 */
using UnityEngine;
using UnityEngine.UI;
using GameWork;
using MsgGameClient;
using Google.Protobuf;


namespace HotFix_Project
{
    public class UnLockNodePanel : BaseViewModel<UnLockNodePanel>
    {
        public override void Init(GameObject go, int _layer)
        {
            textBuildingName = go.transform.Find("Content/Top/_TextBuildingName").GetComponent<Text>();
            textTitle = go.transform.Find("Content/Buttom/Content/ImageMoveTip/_TextTitle").GetComponent<Text>();
            textDesc = go.transform.Find("Content/Buttom/Content/ImageMoveTip/_TextDesc").GetComponent<Text>();
            texJieSuo = go.transform.Find("Content/Buttom/Content/BtnJieSuo/_TexJieSuo").GetComponent<Text>();
            textValue1 = go.transform.Find("Content/Buttom/Content/ItemContent/Item1/_TextValue1").GetComponent<Text>();
            textValue2 = go.transform.Find("Content/Buttom/Content/ItemContent/Item2/_TextValue2").GetComponent<Text>();
            imageIcon1 = go.transform.Find("Content/Buttom/Content/ItemContent/Item1/Content/_ImageIcon1").GetComponent<Image>();
            imageOK1 = go.transform.Find("Content/Buttom/Content/ItemContent/Item1/Content/_ImageOK1").GetComponent<Image>();
            imageIcon2 = go.transform.Find("Content/Buttom/Content/ItemContent/Item2/Content/_ImageIcon2").GetComponent<Image>();
            imageOK2 = go.transform.Find("Content/Buttom/Content/ItemContent/Item2/Content/_ImageOK2").GetComponent<Image>();

            btnClose = go.transform.Find("Content/TopLeft/BtnClose").GetComponent<Button>();
            btnJieSuo = go.transform.Find("Content/Buttom/Content/BtnJieSuo").GetComponent<Button>();

            // Registered once in Init rather than on each show, so the reply is still handled
            // after the panel has hidden itself.
            _Event.AddListener((int)Protocol.NmGameBigNodeUnlockRes, Msg_NmGameBigNodeUnlockRes);

            base.Init(go, _layer);
        }

        public override void AddUIEvent()
        {
            btnClose.onClick.AddListener(BtnClose_OnClick);
            btnJieSuo.onClick.AddListener(BtnJieSuo_OnClick);
        }

        public void ShowWithConfig(BigNodeCfg _cfg, Vector3 pos)
        {
            CityMain.Instance.showBuildingMask.ShowWihtUnLockNode(new Vector3(pos.x, pos.y, 0));
            // cfg is assigned before Show so that anything Show triggers reads the new node.
            cfg = _cfg;
            Show();
        }

        protected void BtnClose_OnClick()
        {
            CityMain.Instance.showBuildingMask.HideWithUnLockNode(true);
            Hide();
        }

        protected void BtnJieSuo_OnClick()
        {
            // Close passes true and unlock passes false to the mask's hide call; apart from this
            // flag, the two paths differ only in sending the request.
            CityMain.Instance.showBuildingMask.HideWithUnLockNode(false);
            SendJiesuo();
            Hide();
        }

        public override void Refresh()
        {
            // Nothing is drawn until ShowWithConfig has supplied a config.
            if (cfg == null) return;
            textValue1.text = LocalizeMgr.GetStr(999) + " " + cfg.needLevel;
            textValue2.text = cfg.needCost.ToString();
            // Level condition: for example, needLevel 5 against a highest base building of level 4
            // gives b1 false, a red value and the cross sprite.
            bool b1 = cfg.needLevel <= CityMain.Instance.GetMaxLevelBuilding((int)eBuildingType.BuildingTypeBase).cfg.Level;
            textValue1.color = b1 ? Color.green : Color.red;
            bool b2 = cfg.needCost <= GameMain.Instance.GetResourceValue(eResourceType.ResourceType7);
            textValue2.color = b2 ? Color.green : Color.red;

            imageOK1.sprite = ResMgr.LoadSprite("_main_uitextures_common", b1 ? "shengji_dui_01" : "shengji_cuo_01");
            imageOK2.sprite = ResMgr.LoadSprite("_main_uitextures_common", b2 ? "shengji_dui_01" : "shengji_cuo_01");
            // Both checks must pass, or the unlock button stays disabled. Both operands are
            // already computed bools, so & gives the same result as && here.
            btnJieSuo.interactable = b1 & b2;
        }

        protected void SendJiesuo()
        {
            // The request carries no payload: the node config is not sent and only drives the
            // requirements shown.
            _NetWork.Send((int)Protocol.NmGameBigNodeUnlockReq, null);
        }

        private void Msg_NmGameBigNodeUnlockRes(NetArgs args)
        {
            // A non-zero error code leaves the city unchanged. On success the local node count
            // rises by one before the city, resource buildings and heat picture redraw from it.
            if (args.errocode == 0)
            {
                CityMain.Instance.city.BigNodeCount++;
                CityMain.Instance.city.Refresh();
                CityMain.Instance.RefreshResBuildings();
                CityMain.Instance.city.heatPic.Refresh();
            }
        }

        Text textBuildingName = null;
        Text textTitle = null;
        Text textDesc = null;
        Text texJieSuo = null;
        Text textValue1 = null;
        Text textValue2 = null;
        Image imageIcon1 = null;
        Image imageOK1 = null;
        Image imageIcon2 = null;
        Image imageOK2 = null;

        Button btnClose = null;
        Button btnJieSuo = null;

        BigNodeCfg cfg = null;
    }


}
