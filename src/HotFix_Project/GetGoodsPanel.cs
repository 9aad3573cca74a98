/*
 * Shows a popup of obtained goods and fills its rows one at a time. Show stores the item ids and
 * count strings, schedules RefreshItems for each index with a delay of i * 0.2, and keeps a
 * callback and delay for closing. Rows live in the static GetGoodsItem.items list. RefreshItems
 * reuses the row at an index when one exists and creates a new one otherwise, and Hide deactivates
 * every row so the next Show can reuse it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
    /// <summary>
    /// 获得物品
    /// </summary>
    public class GetGoodsPanel : BaseViewModel<GetGoodsPanel>
    {
        /// <summary> 取消按钮 </summary>
        private Button mark = null;

        #region item

        /// <summary>
        /// A pooled row whose id is its index in the static items list. parentTs must be set before
        /// construction, because Init parents the row under it.
        /// </summary>
        private class GetGoodsItem
        {
            private const string abName = "_main_uiprefabs_getgoodspanel";
            private const string assetName = "GetGoodsItem";

            public static Transform parentTs { get; set; }

            public int id { get; private set; }

            public GameObject obj = null;
            public Text textCount = null;
            public Image imageValue = null;
            public Button btnImage = null;

            public GetGoodsItem()
            {
                Init(GameObject.Instantiate(Base.ResMgr.LoadPrefab(abName, assetName)));
            }

            public GetGoodsItem(GameObject go)
            {
                Init(go);
            }

            private void Init(GameObject go)
            {
                obj = go;
                go.transform.SetParent(parentTs);
                go.transform.localPosition = Vector3.zero;
                go.transform.localRotation = Quaternion.identity;
                go.transform.localScale = Vector3.one;

                textCount = go.transform.Find("Scale/_TextCount").GetComponent<Text>();
                imageValue = go.transform.Find("Scale/_ImageValue").GetComponent<Image>();
                btnImage = go.transform.Find("Scale/BtnImage").GetComponent<Button>();
                btnImage.onClick.AddListener(BtnImage_OnClick);

                // id is read before the add, so the first row gets 0 and the object name
                // GetGoodsItem0.
                id = items.Count;
                go.name = assetName + id.ToString();
                items.Add(this);
            }

            protected void BtnImage_OnClick()
            {
            }

            /// <summary>
            /// Only a found config activates the row and sets its sprite and count; with null, the
            /// row keeps its previous active state and content.
            /// </summary>
            public void SetData(ItemCfg _data, string _num)
            {
                if(_data != null)
                {             
                    obj.SetActive(true);
                    imageValue.sprite = Base.ResMgr.LoadSprite(_data.abName, _data.spriteName);
                    textCount.text = _num;
                }
                else Debug.LogError("ItemCfg 配置不存在！cfgID: 1111");
            }
            public static List<GetGoodsItem> items = new List<GetGoodsItem>();
        }

        #endregion

        public override void Init(GameObject go, int _layer)
        {
            mark = go.transform.Find("Mark").GetComponent<Button>();
            GetGoodsItem.parentTs = go.transform.Find("Content/GoodsParent");
            base.Init(go, _layer);
        }

        public override void AddUIEvent()
        {
            mark.onClick.AddListener(Mark_OnClick);
        }

        /// <summary>
        /// Clicking the mask schedules the hide callback with the delay that was given to Show,
        /// then hides the panel.
        /// </summary>
        protected void Mark_OnClick()
        {
            if (_action != null)
            {
                Invoke(_action, _time);
            }
            Hide();
        }

        /// <summary>
        /// goodsId and _num are matched by index, so _num needs at least as many entries as
        /// goodsId.
        /// </summary>
        public void Show(List<int> goodsId, List<string> _num, Action hideAction, float _delayTime)
        {
            _goodsId = goodsId;
            _goodsNum = _num;

            for (int i = 0; i < goodsId.Count; i++)
            {
                // Three goods are scheduled at 0, 0.2 and 0.4, each with its index as the
                // argument.
                Invoke(RefreshItems, i * 0.2f, i);
            }

            _action = hideAction;
            _time = _delayTime;

            Show();
        }

        private ItemCfg itemCfg = null;
        private List<int> _goodsId = new List<int>();
        private List<string> _goodsNum = new List<string>();

        private Action _action = null;
        private float _time = 0f;

        /// <summary>
        /// obj is the boxed index passed by Show; it selects both the config id and the count
        /// string.
        /// </summary>
        public void RefreshItems(object obj)
        {
            int id = (int)obj;

            itemCfg = Base.CfgMgr.GetData<ItemCfg>(_goodsId[id]);

            if (id < GetGoodsItem.items.Count)
            {
                GetGoodsItem.items[id].SetData(itemCfg, _goodsNum[id]);
            }
            else
            {
                itemCfg = Base.CfgMgr.GetData<ItemCfg>(_goodsId[id]);
                GetGoodsItem cell = new GetGoodsItem();
                cell.SetData(itemCfg, _goodsNum[id]);
            }
        }

        /// <summary>
        /// Rows are deactivated rather than destroyed, so the pool keeps its size across shows.
        /// </summary>
        public override void Hide()
        {
            for (int i = 0; i < GetGoodsItem.items.Count; i++)
            {
                GetGoodsItem.items[i].obj.SetActive(false);
            }
            base.Hide();
        }
    }



}
