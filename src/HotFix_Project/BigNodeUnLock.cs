/*
 * Places a world-space unlock button over the big node that follows the highest one reached.
 * Clicking it opens the unlock panel for that node at the button's position. cfg is set only in
 * Refresh, so a click uses the node Refresh last picked.
 */
using UnityEngine;
using UnityEngine.UI;


namespace HotFix_Project
{
    class BigNodeUnLock : Base
    {
        public GameObject gameObject = null;
        Button btnClick = null;
        public BigNodeUnLock()
        {
            gameObject = PanelMgr.CreateWorldUI("_main_cityprefab_worldui", "BigNodeUnLock",4);
            btnClick = gameObject.transform.Find("Content/BtUnLock").GetComponent<Button>();
            btnClick.onClick.AddListener(BtUnLock_OnClick);
        }
        protected void BtUnLock_OnClick()
        {
            BaseViewModel<UnLockNodePanel>.Instance.ShowWithConfig(cfg, gameObject.transform.position);
        }
        BigNodeCfg cfg = null;
        public void Refresh(int maxBigNodeID)
        {
            // At 36 or above no following node is offered, so the button is hidden and cfg keeps
            // its previous value.
            if (maxBigNodeID >= 36)
            {
                gameObject.SetActive(false);
                return;
            }
            gameObject.SetActive(true);
            cfg = CfgMgr.GetData<BigNodeCfg>(maxBigNodeID + 1);
            // Node coordinates are scaled by 8 and shifted by 4 before conversion to a world
            // position; for example, pos_x 2 gives x 20.
            float x = cfg.pos_x * 8 + 4;
            float y = cfg.pos_y * 8 + 4;
            Vector3 pos = Entity.GetU3DPos(x, y);
            gameObject.transform.position = new Vector3(pos.x, pos.y, GameDefine.BuildingMaskPosz- 2);
        }

    }
}
