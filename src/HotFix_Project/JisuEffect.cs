using UnityEngine;

namespace HotFix_Project {

    /// <summary>
    /// 急速特效
    /// </summary>
    public class JisuEffect : Singleton<JisuEffect> {

        private GameObject gameObject = null;
        private int showCount = 0;

        public JisuEffect() {
            gameObject = PanelMgr.CreateWorldUI("_main_cityprefab_worldui", "FastSpeed", 2);
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Shows the speed effect one tile right of and 1.2 units above the building, then hides it
        /// after one second.
        /// </summary>
        public void Show(Building building) {
            Vector3 pos = Entity.GetU3DPos(building.pos_x + 1, building.pos_y) + new Vector3(0, 1.2f, 0);
            gameObject.transform.position = pos;
            gameObject.SetActive(true);

            // Only the timer of the last Show hides the effect, a full second after it.
            int shown = ++showCount;
            Invoke(() => {
                if (shown == showCount) gameObject.SetActive(false);
            }, 1.0f);
        }
    }
}
