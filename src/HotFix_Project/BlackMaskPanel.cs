/*
 * Runs a full-screen black mask that turns opaque on Show and can fade out, then hide itself.
 * While shown, it can also fade a tip text in and later out. Init hooks Update into the game loop
 * and Destory unhooks it. Update does nothing while the panel is hidden. ProcessHide starts the
 * mask fade, and ProcessShowText starts the text cycle.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
    public class BlackMaskPanel : BaseViewModel<BlackMaskPanel>
    {
        Text textTips = null;
        Image imageMask = null;
        public override void Init(GameObject go, int _layer)
        {
            textTips = go.transform.Find("Content/_TextTips").GetComponent<Text>();         
            imageMask = go.transform.Find("Content/_ImageMask").GetComponent<Image>();
            GameEnter.AddUpdate(Update);
            base.Init(go, _layer);
        }
        public override void AddUIEvent()
        {

        }
        public override void Destory()
        {
            GameEnter.RemoveUpdate(Update);
            base.Destory();
        }
        bool isProcessHide = false;
        private void Update(float deltaTime)
        {
            if (IsShow == false)
                return;
            if (isProcessHide)
            {
                // Each frame, Lerp closes graduaSpeed*deltaTime of the remaining gap, so alpha
                // shrinks geometrically and never reaches 0. At 60 fps that is about 3.3% per
                // frame. The 0.05 threshold is what ends the fade and calls Hide.
                imageMask.color = Color.Lerp(imageMask.color, new Color(0.0f, 0.0f, 0.0f, 0f), graduaSpeed * deltaTime);
                if (imageMask.color.a < 0.05f)
                {
                    isProcessHide = false;
                    Hide();
                }
            }
            if (showProcessText)
            {
                time += Time.deltaTime;
                // time counts from the last ProcessShowText. Until waitTime passes, the text eases
                // toward opaque at rate 1; after that, it fades out at rate 4. showProcessText is
                // never cleared, so the text stays faded until the next call.
                if (time > waitTime)
                {
                    textTips.color = Color.Lerp(textTips.color, new Color(1.0f, 1.0f, 1.0f, 0f), 4 * Time.deltaTime);
                }
                else textTips.color = Color.Lerp(textTips.color, new Color(1.0f, 1.0f, 1.0f, 1f), 1 * Time.deltaTime);
            }
        }
        float graduaSpeed = 2;
        public void ProcessHide()
        {
            isProcessHide = true;
        }
        public override void Show()
        {
            // Alpha is reset to 1 so a panel hidden partway through a fade returns fully black.
            imageMask.color = new Color(0.0f, 0.0f, 0.0f, 1f);
            base.Show();
        }

        string showText = string.Empty;

        bool showProcessText = false;

        float time;
        float speed;
        float waitTime;
        public void ProcessShowText(string text, float _speed, float _waitTime)
        {
            showText = text;
            showProcessText = true;
            time = 0;
            speed = _speed;
            waitTime = _waitTime;
            textTips.text = text;
            // Starting from alpha 0 lets the Update cycle fade the new text in from nothing.
            textTips.color = new Color(1.0f, 1.0f, 1.0f, 0f);
        }
    }
}
