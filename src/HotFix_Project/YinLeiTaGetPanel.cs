/**
 * 获得银蕾塔道具
*/
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
    public class YinLeiTaGetPanel : BaseViewModel<YinLeiTaGetPanel>
    {
        private Image imageValue = null;
        private Button btnGet = null;

        /// <summary>
        /// Finds the item image and the get button by fixed paths before calling base.Init.
        /// </summary>
        public override void Init(GameObject go, int _layer)
        {
            imageValue = go.transform.Find("BagItem/Scale/_ImageValue").GetComponent<Image>();
            btnGet = go.transform.Find("BtnGet").GetComponent<Button>();
            base.Init(go, _layer);
        }

        public override void AddUIEvent()
        {
            btnGet.onClick.AddListener(BtnGet_OnClick);
        }

        /// <summary>
        /// Notifies the YinLeiTaEffect singleton first, then hides the panel.
        /// </summary>
        protected void BtnGet_OnClick()
        {
            Singleton<YinLeiTaEffect>.Instance.OnClickGetItem();
            Hide();
        }
    }
}
