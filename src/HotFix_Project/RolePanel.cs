/*
 * Shows role dialogue in one of two modes. Dynamic mode instantiates a role prefab under a content
 * node and can show name and talk text beside it. Static mode shows a role head icon with name and
 * talk text. Both modes find assets through a zero-padded role asset name. In dynamic mode,
 * tapping the background hides the panel and runs the callback given to ShowDyanmicWithRoleID. The
 * talk box is hidden on each dynamic show, so ShowDyanmicTalk must come after it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
    class RolePanel : BaseViewModel<RolePanel>
    {
        Transform roleContent = null;
        GameObject dyanmic = null;
        GameObject _static = null;
        GameObject roleObj = null;
        GameObject dyanmicTalk = null;
        TextMesh textNameDyanmic = null;
        TextMesh textTalkDyanmic = null;
        Text textName = null;
        Text textTalk = null;
        Image imageIcon = null;
        Button btnImageBg = null;
        public override void Init(GameObject go, int _layer)
        {
            dyanmic = go.transform.Find("Dyanmic").gameObject;
            _static = go.transform.Find("Static").gameObject;
            roleContent = go.transform.Find("Dyanmic/Content");
            dyanmicTalk = go.transform.Find("Dyanmic/Talk").gameObject;
            textNameDyanmic = go.transform.Find("Dyanmic/Talk/_TextNameDyanmic").GetComponent<TextMesh>();
            textTalkDyanmic = go.transform.Find("Dyanmic/Talk/_TextTalkDyanmic").GetComponent<TextMesh>();
            textName = go.transform.Find("Static/_TextName").GetComponent<Text>();
            textTalk = go.transform.Find("Static/_TextTalk").GetComponent<Text>();
            imageIcon = go.transform.Find("Static/_ImageIcon").GetComponent<Image>();
            btnImageBg = go.transform.Find("Dyanmic/BtnImageBg").GetComponent<Button>();
            base.Init(go, _layer);
        }
        public override void AddUIEvent()
        {
            btnImageBg.onClick.AddListener(BtnImageBg_OnClick);
        }
        /// <summary>
        /// The callback is cleared before its one call so a second tap cannot run it again, and a
        /// callback that shows the next role keeps its new callback.
        /// </summary>
        protected void BtnImageBg_OnClick()
        {
            Hide();
            Action click = OnClick;
            OnClick = null;
            if (click != null)
            {
                click();
            }
        }
        private Action OnClick = null;
        /// <summary>
        /// Records which role the live roleObj belongs to, so a repeat show can reuse it.
        /// </summary>
        int dynamicRoleID = 0;
        public void ShowDyanmicWithRoleID(int roleID, Action click)
        {

            // The same role keeps its existing instance. A different role destroys it so that a
            // new one is made below.
            if (roleObj != null && dynamicRoleID != roleID)
            {
                GameObject.Destroy(roleObj);
                roleObj = null;
            }

            if (roleObj == null)
            {
                roleObj = GameObject.Instantiate(Base.ResMgr.LoadPrefab("_main_RoleDynamicPrefab", GetRoleAssetName(roleID)));
                roleObj.transform.SetParent(roleContent);
                roleObj.transform.localPosition = Vector3.zero;
                roleObj.transform.localScale = Vector3.one;
                dynamicRoleID = roleID;
            }
            // Any pending callback from an earlier show is replaced.
            OnClick = click;
            _static.SetActive(false);
            dyanmic.SetActive(true);
            Show();
            // The talk box is hidden after Show, so text appears only once ShowDyanmicTalk is
            // called.
            dyanmicTalk.SetActive(false);
        }
        public void ShowDyanmicTalk(string roleName, string content)
        {
            dyanmicTalk.SetActive(true);
            textNameDyanmic.text = roleName;
            textTalkDyanmic.text = content;
        }
        public void ShowStaticRole(int roleID, string roleName, string talk)
        {
            // Static mode leaves roleObj in place under the inactive dynamic node, ready for reuse
            // on the next dynamic show of the same role.
            imageIcon.sprite = Base.ResMgr.LoadSprite("_main_uitextures_roleheadicon", GetRoleAssetName(roleID));
            textName.text = roleName;
            textTalk.text = talk;
            _static.SetActive(true);
            dyanmic.SetActive(false);
            Show();
        }
        public override void Hide()
        {
            base.Hide();
        }
        private string GetRoleAssetName(int roleID)
        {
            // Pads the id to three digits: 7 gives Role007, 42 gives Role042, 123 gives Role123.
            // Ids of 1000 or more are not padded, so 1234 gives Role1234.
            if (roleID < 10)
                return "Role00" + roleID.ToString();
            else if (roleID < 100)
                return "Role0" + roleID.ToString();
            else return "Role" + roleID.ToString();
        }
    }
}
