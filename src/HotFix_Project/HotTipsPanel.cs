/*
 * Static tips panel: Init writes localized strings 113 and 114, joined by a newline, into the
 * Buttom/Text1 label, and hooks no UI events.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
    public class HotTipsPanel : BaseViewModel<HotTipsPanel>
    {
        public override void Init(GameObject go, int _layer)
        {
            go.transform.Find("Buttom/Text1").GetComponent<Text>().text = Singleton<LocalizationMgr>.Instance.GetStr(113) + "\n" + Singleton<LocalizationMgr>.Instance.GetStr(114);
            base.Init(go, _layer);
        }

        public override void AddUIEvent()
        {
        }
    }
}
