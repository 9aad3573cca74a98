/*
 * Drives a popup that offers a grid of building-group buttons, each identified by a two-digit id
 * (for example 23 for Line2/Btn23). Init caches the widgets found at fixed hierarchy paths under
 * the panel root, and AddUIEvent binds every button to a handler. A group button hides the city
 * main panel, opens BuildingPanel for that id and then hides this popup, while the mask and the
 * close button only hide it. RefreshTips asks BuildingUnLock for a count per badged group, writes
 * and shows or hides each badge, and returns the sum; Show first hides the city's building action
 * view.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
	public class BuildingGroupPanel : BaseViewModel<BuildingGroupPanel>
	{
		/// <summary>
		/// Count label inside each group button's badge, keyed by group id; only 18 of the 20
		/// groups have one, since 11 and 12 are never added, so RefreshTips never counts them.
		/// </summary>
		private Dictionary<int, Text> tipTextMap = new Dictionary<int, Text>();
		/// <summary>
		/// Badge image for each group, keyed by the same ids as tipTextMap; RefreshTips indexes
		/// this map with tipTextMap's keys, so a key added to one map and not the other throws
		/// KeyNotFoundException there.
		/// </summary>
		private Dictionary<int, Image> tipImageMap = new Dictionary<int, Image>();
		
		/// <summary>
		/// Button found at Content/Mark; its click hides the panel just like btnClose.
		/// </summary>
		private Button mark = null;
		private Button btnClose = null;
		/// <summary>
		/// Group buttons; the first digit of each name is the Line row it sits in and the second
		/// its place in that row, matching the id its handler passes on.
		/// </summary>
		private Button btn11 = null;
		private Button btn12 = null;
		private Button btn13 = null;
		private Button btn21 = null;
		private Button btn22 = null;
		private Button btn23 = null;
		private Button btn24 = null;
		private Button btn31 = null;
		private Button btn32 = null;
		private Button btn33 = null;
		private Button btn34 = null;
		private Button btn41 = null;
		private Button btn51 = null;
		private Button btn52 = null;
		private Button btn53 = null;
		private Button btn54 = null;
		private Button btn61 = null;
		private Button btn62 = null;
		private Button btn63 = null;
		private Button btn64 = null;

        /// <summary>
        /// The maps are filled with Add, which throws ArgumentException on a repeated key, so Init
        /// can run only once per instance. Any path that is not found makes Find return null and
        /// the chained GetComponent call throw, stopping Init before base.Init.
        /// </summary>
        public override void Init(GameObject go, int _layer)
        {
			// Labels sit at Btn{id}/_ImageTip{id}/_TipNum{id}, one level below the badge image
			// cached under the same key.
			tipTextMap.Add (13, go.transform.Find ("Content/TextCombin/Items/Line1/Btn13/_ImageTip13/_TipNum13").GetComponent<Text> ());
			tipTextMap.Add (21, go.transform.Find ("Content/TextCombin/Items/Line2/Btn21/_ImageTip21/_TipNum21").GetComponent<Text> ());
			tipTextMap.Add (22, go.transform.Find ("Content/TextCombin/Items/Line2/Btn22/_ImageTip22/_TipNum22").GetComponent<Text> ());
			tipTextMap.Add (23, go.transform.Find ("Content/TextCombin/Items/Line2/Btn23/_ImageTip23/_TipNum23").GetComponent<Text> ());
			tipTextMap.Add (24, go.transform.Find ("Content/TextCombin/Items/Line2/Btn24/_ImageTip24/_TipNum24").GetComponent<Text> ());
			tipTextMap.Add (31, go.transform.Find ("Content/TextCombin/Items/Line3/Btn31/_ImageTip31/_TipNum31").GetComponent<Text> ());
			tipTextMap.Add (32, go.transform.Find ("Content/TextCombin/Items/Line3/Btn32/_ImageTip32/_TipNum32").GetComponent<Text> ());
			tipTextMap.Add (33, go.transform.Find ("Content/TextCombin/Items/Line3/Btn33/_ImageTip33/_TipNum33").GetComponent<Text> ());
			tipTextMap.Add (34, go.transform.Find ("Content/TextCombin/Items/Line3/Btn34/_ImageTip34/_TipNum34").GetComponent<Text> ());
			tipTextMap.Add (41, go.transform.Find ("Content/TextCombin/Items/Line4/Btn41/_ImageTip41/_TipNum41").GetComponent<Text> ());
			tipTextMap.Add (51, go.transform.Find ("Content/TextCombin/Items/Line5/Btn51/_ImageTip51/_TipNum51").GetComponent<Text> ());
			tipTextMap.Add (52, go.transform.Find ("Content/TextCombin/Items/Line5/Btn52/_ImageTip52/_TipNum52").GetComponent<Text> ());
			tipTextMap.Add (53, go.transform.Find ("Content/TextCombin/Items/Line5/Btn53/_ImageTip53/_TipNum53").GetComponent<Text> ());
			tipTextMap.Add (54, go.transform.Find ("Content/TextCombin/Items/Line5/Btn54/_ImageTip54/_TipNum54").GetComponent<Text> ());
			tipTextMap.Add (61, go.transform.Find ("Content/TextCombin/Items/Line6/Btn61/_ImageTip61/_TipNum61").GetComponent<Text> ());
			tipTextMap.Add (62, go.transform.Find ("Content/TextCombin/Items/Line6/Btn62/_ImageTip62/_TipNum62").GetComponent<Text> ());
			tipTextMap.Add (63, go.transform.Find ("Content/TextCombin/Items/Line6/Btn63/_ImageTip63/_TipNum63").GetComponent<Text> ());
			tipTextMap.Add (64, go.transform.Find ("Content/TextCombin/Items/Line6/Btn64/_ImageTip64/_TipNum64").GetComponent<Text> ());
			
			// Each badge image is the parent object of its label; both components are toggled
			// together in RefreshTips.
			tipImageMap.Add (13, go.transform.Find ("Content/TextCombin/Items/Line1/Btn13/_ImageTip13").GetComponent<Image> ());
			tipImageMap.Add (21, go.transform.Find ("Content/TextCombin/Items/Line2/Btn21/_ImageTip21").GetComponent<Image> ());
			tipImageMap.Add (22, go.transform.Find ("Content/TextCombin/Items/Line2/Btn22/_ImageTip22").GetComponent<Image> ());
			tipImageMap.Add (23, go.transform.Find ("Content/TextCombin/Items/Line2/Btn23/_ImageTip23").GetComponent<Image> ());
			tipImageMap.Add (24, go.transform.Find ("Content/TextCombin/Items/Line2/Btn24/_ImageTip24").GetComponent<Image> ());
			tipImageMap.Add (31, go.transform.Find ("Content/TextCombin/Items/Line3/Btn31/_ImageTip31").GetComponent<Image> ());
			tipImageMap.Add (32, go.transform.Find ("Content/TextCombin/Items/Line3/Btn32/_ImageTip32").GetComponent<Image> ());
			tipImageMap.Add (33, go.transform.Find ("Content/TextCombin/Items/Line3/Btn33/_ImageTip33").GetComponent<Image> ());
			tipImageMap.Add (34, go.transform.Find ("Content/TextCombin/Items/Line3/Btn34/_ImageTip34").GetComponent<Image> ());
			tipImageMap.Add (41, go.transform.Find ("Content/TextCombin/Items/Line4/Btn41/_ImageTip41").GetComponent<Image> ());
			tipImageMap.Add (51, go.transform.Find ("Content/TextCombin/Items/Line5/Btn51/_ImageTip51").GetComponent<Image> ());
			tipImageMap.Add (52, go.transform.Find ("Content/TextCombin/Items/Line5/Btn52/_ImageTip52").GetComponent<Image> ());
			tipImageMap.Add (53, go.transform.Find ("Content/TextCombin/Items/Line5/Btn53/_ImageTip53").GetComponent<Image> ());
			tipImageMap.Add (54, go.transform.Find ("Content/TextCombin/Items/Line5/Btn54/_ImageTip54").GetComponent<Image> ());
			tipImageMap.Add (61, go.transform.Find ("Content/TextCombin/Items/Line6/Btn61/_ImageTip61").GetComponent<Image> ());
			tipImageMap.Add (62, go.transform.Find ("Content/TextCombin/Items/Line6/Btn62/_ImageTip62").GetComponent<Image> ());
			tipImageMap.Add (63, go.transform.Find ("Content/TextCombin/Items/Line6/Btn63/_ImageTip63").GetComponent<Image> ());
			tipImageMap.Add (64, go.transform.Find ("Content/TextCombin/Items/Line6/Btn64/_ImageTip64").GetComponent<Image> ());

			// Plain child-path lookups, so renaming or moving any of these objects in the prefab
			// breaks Init.
			mark = go.transform.Find("Content/Mark").GetComponent<Button>();
			btnClose = go.transform.Find("Content/Bg/BtnClose").GetComponent<Button>();
			btn11 = go.transform.Find("Content/TextCombin/Items/Line1/Btn11").GetComponent<Button>();
			btn12 = go.transform.Find("Content/TextCombin/Items/Line1/Btn12").GetComponent<Button>();
			btn13 = go.transform.Find("Content/TextCombin/Items/Line1/Btn13").GetComponent<Button>();
			btn21 = go.transform.Find("Content/TextCombin/Items/Line2/Btn21").GetComponent<Button>();
			btn22 = go.transform.Find("Content/TextCombin/Items/Line2/Btn22").GetComponent<Button>();
			btn23 = go.transform.Find("Content/TextCombin/Items/Line2/Btn23").GetComponent<Button>();
			btn24 = go.transform.Find("Content/TextCombin/Items/Line2/Btn24").GetComponent<Button>();
			btn31 = go.transform.Find("Content/TextCombin/Items/Line3/Btn31").GetComponent<Button>();
			btn32 = go.transform.Find("Content/TextCombin/Items/Line3/Btn32").GetComponent<Button>();
			btn33 = go.transform.Find("Content/TextCombin/Items/Line3/Btn33").GetComponent<Button>();
			btn34 = go.transform.Find("Content/TextCombin/Items/Line3/Btn34").GetComponent<Button>();
			btn41 = go.transform.Find("Content/TextCombin/Items/Line4/Btn41").GetComponent<Button>();
			btn51 = go.transform.Find("Content/TextCombin/Items/Line5/Btn51").GetComponent<Button>();
			btn52 = go.transform.Find("Content/TextCombin/Items/Line5/Btn52").GetComponent<Button>();
			btn53 = go.transform.Find("Content/TextCombin/Items/Line5/Btn53").GetComponent<Button>();
			btn54 = go.transform.Find("Content/TextCombin/Items/Line5/Btn54").GetComponent<Button>();
			btn61 = go.transform.Find("Content/TextCombin/Items/Line6/Btn61").GetComponent<Button>();
			btn62 = go.transform.Find("Content/TextCombin/Items/Line6/Btn62").GetComponent<Button>();
			btn63 = go.transform.Find("Content/TextCombin/Items/Line6/Btn63").GetComponent<Button>();
			btn64 = go.transform.Find("Content/TextCombin/Items/Line6/Btn64").GetComponent<Button>();
			
			// Runs only after every reference above is cached.
			base.Init(go, _layer);
		}
		
		/// <summary>
		/// Each call adds another listener to every button; UnityEvent keeps duplicates, so calling
		/// this twice makes each click run its handler twice.
		/// </summary>
		public  override void AddUIEvent()
		{
			mark.onClick.AddListener(Mark_OnClick);
			btnClose.onClick.AddListener(BtnClose_OnClick);
			btn11.onClick.AddListener(Btn11_OnClick);
			btn12.onClick.AddListener(Btn12_OnClick);
			btn13.onClick.AddListener(Btn13_OnClick);
			btn21.onClick.AddListener(Btn21_OnClick);
			btn22.onClick.AddListener(Btn22_OnClick);
			btn23.onClick.AddListener(Btn23_OnClick);
			btn24.onClick.AddListener(Btn24_OnClick);
			btn31.onClick.AddListener(Btn31_OnClick);
			btn32.onClick.AddListener(Btn32_OnClick);
			btn33.onClick.AddListener(Btn33_OnClick);
			btn34.onClick.AddListener(Btn34_OnClick);
			btn41.onClick.AddListener(Btn41_OnClick);
			btn51.onClick.AddListener(Btn51_OnClick);
			btn52.onClick.AddListener(Btn52_OnClick);
			btn53.onClick.AddListener(Btn53_OnClick);
			btn54.onClick.AddListener(Btn54_OnClick);
			btn61.onClick.AddListener(Btn61_OnClick);
			btn62.onClick.AddListener(Btn62_OnClick);
			btn63.onClick.AddListener(Btn63_OnClick);
			btn64.onClick.AddListener(Btn64_OnClick);
		}
		//遮罩点击
		protected void Mark_OnClick(){
			Hide();
		}
		//关闭button 回调
		protected  void BtnClose_OnClick()
		{
			Hide();
		}
		
		/// <summary>
		/// Each group handler only forwards its fixed id, so Btn32_OnClick, for example, opens
		/// group 32.
		/// </summary>
		protected void Btn11_OnClick()
		{
            OnBuildingGroupClick(11);
		}

        protected void Btn12_OnClick()
		{
            OnBuildingGroupClick(12);
        }

        protected void Btn13_OnClick()
		{
            OnBuildingGroupClick(13);
        }

        protected void Btn21_OnClick()
		{
            OnBuildingGroupClick(21);
        }

        protected void Btn22_OnClick()
		{
            OnBuildingGroupClick(22);
        }

        protected void Btn23_OnClick()
		{
            OnBuildingGroupClick(23);
        }

        protected void Btn24_OnClick()
		{
            OnBuildingGroupClick(24);
        }

        protected void Btn31_OnClick()
		{
            OnBuildingGroupClick(31);
        }

        protected void Btn32_OnClick()
		{
            OnBuildingGroupClick(32);
        }

        protected void Btn33_OnClick()
		{
            OnBuildingGroupClick(33);
        }

        protected void Btn34_OnClick()
		{
            OnBuildingGroupClick(34);
        }

        protected void Btn41_OnClick()
		{
            OnBuildingGroupClick(41);
        }

        protected void Btn51_OnClick()
		{
            OnBuildingGroupClick(51);
        }

        protected void Btn52_OnClick()
		{
            OnBuildingGroupClick(52);
        }

        protected void Btn53_OnClick()
		{
            OnBuildingGroupClick(53);
        }

        protected void Btn54_OnClick()
		{
            OnBuildingGroupClick(54);
        }

        protected void Btn61_OnClick()
		{
            OnBuildingGroupClick(61);
        }

        protected void Btn62_OnClick()
		{
            OnBuildingGroupClick(62);
        }

        protected void Btn63_OnClick()
		{
            OnBuildingGroupClick(63);
        }

        protected void Btn64_OnClick()
		{
            OnBuildingGroupClick(64);
        }

		/// <summary>
		/// The group id is handed unchanged to BuildingPanel.ShowWithBuildingGroup. CityMainPanel
		/// is hidden before the building panel is shown, and this popup hides itself last, so one
		/// click swaps the city screen for the group's building list.
		/// </summary>
		private void OnBuildingGroupClick(int group)
		{
			CityMainPanel.Instance.Hide();
			BuildingPanel.Instance.ShowWithBuildingGroup(group);
			Hide();
		}

        /// <summary>
        /// Asks the city's buildingActions to hide its view before the base class shows this panel.
        /// </summary>
        public override void Show()
        {
			CityMain.Instance.buildingActions.HideView(false);
            base.Show();
        }

		/// <summary>
		/// Rebuilds every badge from the current BuildingUnLock data and returns the total over all
		/// badged groups. Example: if group 21 returns 2, group 53 returns 1 and the rest return 0,
		/// badges 21 and 53 show "2" and "1", the others are hidden, and the result is 3.
		/// </summary>
		public int RefreshTips()
		{
			int totalCount = 0;
			foreach (var kvp in tipTextMap) 
			{
				// Called once per key in tipTextMap, so ids 11 and 12 are never queried.
				int groupCount = BuildingUnLock.Instance.GetGroupCount(kvp.Key);
				totalCount += groupCount;
				// The text is written even when the count is zero, so a badge that becomes visible
				// again never shows a stale number.
				kvp.Value.text = groupCount.ToString();
				// Visibility is controlled through the Text and Image components' enabled flags,
				// not by deactivating the GameObjects; a count of zero or less hides both.
				kvp.Value.enabled = groupCount > 0;
				tipImageMap[kvp.Key].enabled = groupCount > 0;
			}
			return totalCount;
		}

    }
}
