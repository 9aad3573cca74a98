/** 更多详情面板
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace HotFix_Project
{
    /// <summary>
    /// Table of a building's ability values for every upgrade level: one column per shown ability
    /// and one pooled row per level, with the current level highlighted.
    /// </summary>
    public class MoreDetailPanel : BaseViewModel<MoreDetailPanel>
    {
        /// <summary>
        /// 数值界面上限
        /// </summary>
        private int MaxItemCount = 25;
        /// <summary>
        /// A header label and up to five column titles; the five matches the five value texts in
        /// each row.
        /// </summary>
        private Text textTitle = null;
        private Text[] titleList = new Text[5];
        private Button btnMark = null;
        private Button btnClose = null;

        private Transform scrollContentTs;

        /// <summary>
        /// showIndexList holds the ability indexes chosen as columns, and temps is a reused buffer
        /// that holds one level's values for those columns.
        /// </summary>
        private Building building = null;
        private List<int> showIndexList = new List<int>();
        private List<string> temps = new List<string>();

        #region item

        /// <summary>
        /// A row prefab instance. Init adds each row to the static items list, so id is both its
        /// index there and its creation order.
        /// </summary>
        private class Item
        {
            private const string abName = "_main_uiprefabs_moredetailpanel";
            private const string assetName = "Item";

            public static Transform parentTs { get; set; }

            public int id { get; private set; }

            public GameObject obj = null;
            public Image imageBg = null;
            public Text text0 = null;
            public Text[] textList = new Text[5];

            public Item()
            {
                Init(GameObject.Instantiate(Base.ResMgr.LoadPrefab(abName, assetName)));
            }

            private void Init(GameObject go)
            {
                obj = go;
                go.transform.SetParent(parentTs);
                go.transform.localPosition = Vector3.zero;
                go.transform.localRotation = Quaternion.identity;
                go.transform.localScale = Vector3.one;

                text0 = go.transform.Find("_Text0").GetComponent<Text>();
                textList[0] = go.transform.Find("_Text1").GetComponent<Text>();
                textList[1] = go.transform.Find("_Text2").GetComponent<Text>();
                textList[2] = go.transform.Find("_Text3").GetComponent<Text>();
                textList[3] = go.transform.Find("_Text4").GetComponent<Text>();
                textList[4] = go.transform.Find("_Text5").GetComponent<Text>();
                imageBg = go.transform.Find("ImageBg").GetComponent<Image>();

                id = items.Count;
                go.name = assetName + id.ToString();
                items.Add(this);
            }

            /// <summary>
            /// All five value texts are hidden first, and only non-empty strings are shown again.
            /// The current level gets the green background, other odd levels dark grey, and even
            /// levels black.
            /// </summary>
            public void SetData(int level, List<string> str_values, int curLevel)
            {
                text0.text = level.ToString();

                for (int i = 0; i < textList.Length; i++)
                    textList[i].gameObject.SetActive(false);

                if (level == curLevel)
                    imageBg.color = new Color(0.32f, 0.50f, 0.00f, 1f);
                else
                    imageBg.color = (level % 2 == 1) ? new Color(0.2f, 0.2f, 0.2f, 1f) : new Color(0f, 0f, 0f, 1f);
                // str_values has at most five entries, because RefreshTitleList caps showIndexList
                // at the title count.
                for (int i = 0; i < str_values.Count; i++)
                {
                    if (!string.IsNullOrEmpty(str_values[i]))
                    {
                        textList[i].text = str_values[i];
                        textList[i].gameObject.SetActive(true);
                    }
                }
            }

            /// <summary>
            /// Toggles the row and all its texts together; SetData later hides the value texts that
            /// have no string.
            /// </summary>
            public void Enabel(bool value)
            {
                obj.SetActive(value);
                text0.gameObject.SetActive(value);
                for (int i = 0; i < textList.Length; i++)
                    textList[i].gameObject.SetActive(value);
            }

            public static List<Item> items = new List<Item>();
        }

        #endregion

        /// <summary>
        /// Item.parentTs must point at the scroll content before the rows are built, since each
        /// Item parents itself there on construction; all 25 rows are made up front.
        /// </summary>
        public override void Init(UnityEngine.GameObject go, int _layer)
        {
            textTitle = go.transform.Find("Top/_TextTitle").GetComponent<Text>();
            titleList[0] = go.transform.Find("Top/Title/_TextTitile1").GetComponent<Text>();
            titleList[1] = go.transform.Find("Top/Title/_TextTitile2").GetComponent<Text>();
            titleList[2] = go.transform.Find("Top/Title/_TextTitile3").GetComponent<Text>();
            titleList[3] = go.transform.Find("Top/Title/_TextTitile4").GetComponent<Text>();
            titleList[4] = go.transform.Find("Top/Title/_TextTitile5").GetComponent<Text>();
            btnMark = go.transform.Find("BtnMark").GetComponent<Button>();
            btnClose = go.transform.Find("Top/BtnClose").GetComponent<Button>();

            scrollContentTs = go.transform.Find("Scroll View/Viewport/Content");

            Item.parentTs = scrollContentTs;
            for (int i = 0; i < MaxItemCount; i++)
            {
                new Item();
            }

            base.Init(go, _layer);
        }

        public override void AddUIEvent()
        {
            btnMark.onClick.AddListener(BtnMark_OnClick);
            btnClose.onClick.AddListener(BtnClose_OnClick);
        }

        protected void BtnMark_OnClick()
        {
            Hide();
        }

        protected void BtnClose_OnClick()
        {
            Hide();
        }

        public void ShowWithBuilding(Building _building)
        {
            building = _building;
            Show();
        }

        public override void Refresh()
        {
            // Zeroing the content's y and z resets the scroll position on every refresh.
            scrollContentTs.transform.localPosition = new Vector3(scrollContentTs.transform.localPosition.x, 0, 0);

            textTitle.text = Base.LocalizeMgr.GetStr(building.typeCfg.name) + " Lv." + building.cfg.Level.ToString();
            // RefreshTitleList must run before RefreshItem, because GetShowStrList filters each
            // level's values by the showIndexList that RefreshTitleList builds.
            RefreshTitleList();
            RefreshItem();
            base.Refresh();
        }

        /// <summary>
        /// Example: for abilities A, B and C, where B's unShowTypeList contains this building's
        /// type id, showIndexList becomes [0, 2] and the titles are A and C. Once five titles are
        /// filled, later abilities are skipped.
        /// </summary>
        private void RefreshTitleList()
        {
            for (int i = 0; i < 5; i++)
            {
                titleList[i].gameObject.SetActive(false);
            }

            showIndexList.Clear();

            int index = 0;

            for (int i = 0; i < building.ability.items.Count; i++)
            {
                BuildingAbility.AbilityItem abilityItem = building.ability.items[i];

                if(abilityItem.unShowTypeList.Contains(building.typeCfg.ID) || index >= titleList.Length)
                {
                    continue;
                }

                showIndexList.Add(i);
                titleList[index].text = abilityItem.name;
                titleList[index].gameObject.SetActive(true);
                index++;
            }

        }

        /// <summary>
        /// All 25 rows are hidden, then rows 0 to can_upgrade − 1 are shown, so can_upgrade must
        /// not exceed MaxItemCount.
        /// </summary>
        private void RefreshItem()
        {
            for (int i = 0; i < MaxItemCount; i++)
            {
                Item.items[i].Enabel(false);
            }

            for (int i = 0; i < building.typeCfg.can_upgrade; i++)
            {
                Item.items[i].Enabel(true);
                // Level config ids are type id × 100 + level: for type 12, the loop reads 1201,
                // 1202 and so on.
                BuildingCfg cfg = Base.CfgMgr.GetData<BuildingCfg>(building.typeCfg.ID * 100 + i + 1);
                GetShowStrList(cfg);
                Item.items[i].SetData(cfg.Level, temps, building.cfg.Level);
            }
        }

        /// <summary>
        /// ability_value is split on ';' and only the positions listed in showIndexList are kept,
        /// in order: "100;5;30" with [0, 2] gives ["100", "30"]. The result is the shared temps
        /// list, which each call overwrites.
        /// </summary>
        private List<string> GetShowStrList(BuildingCfg cfg)
        {
            string[] strArr = cfg.ability_value.Split(';');

            temps.Clear();

            for (int i = 0; i < strArr.Length; i++)
            {
                if (showIndexList.Contains(i)) temps.Add(strArr[i]);
            }
            return temps;
        }
    }
}
