/*
 * Drives the city building panel, which has three modes picked by ShowWithBuildingGroup: a
 * road-build bar, a road-remove bar, or a scrolling list of building types for one group. The OK
 * and cancel buttons hand control to CityMain's road or building tools and then hide the panel,
 * and Hide restores the city menus and hides the city's nodes. In the list mode, RefrshGroup
 * reuses pooled Item objects, one per building type, and each Item calls back into the panel's
 * singleton instance. A click opens the shared DescPanel, and a drag starts placing that building.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace HotFix_Project
{
	public class BuildingPanel : BaseViewModel<BuildingPanel>
	{
		/// <summary>
		/// Finds every child widget by a fixed path under go, so a renamed prefab node makes Find
		/// return null and the GetComponent call then throws. Item.parentTs must be set here before
		/// RefrshGroup creates any Item, because each Item's Init parents its new instance under
		/// it.
		/// </summary>
		public override void Init(GameObject go, int _layer)
		{
			this.textRoadCoast = go.transform.Find("RoadBuild/_TextRoadCoast").GetComponent<Text>();
			this.closeButton = go.transform.Find("Content/Buttom/Close Button").GetComponent<Button>();
			this.btnRoadCancle = go.transform.Find("RoadBuild/BtnRoadCancle").GetComponent<Button>();
			this.btnRoadOK = go.transform.Find("RoadBuild/BtnRoadOK").GetComponent<Button>();
			this.btnRemoveRoadCancle = go.transform.Find("RoadRemove/BtnRemoveRoadCancle").GetComponent<Button>();
			this.btnRemoveRoadOK = go.transform.Find("RoadRemove/BtnRemoveRoadOK").GetComponent<Button>();
			go.transform.Find("RoadBuild/BtnRoadCancle/TextCancel").GetComponent<Text>().text = Singleton<LocalizationMgr>.Instance.GetStr(89);
			go.transform.Find("RoadBuild/BtnRoadOK/TextOk").GetComponent<Text>().text = Singleton<LocalizationMgr>.Instance.GetStr(90);
			go.transform.Find("RoadBuild/TextRoadTip").GetComponent<Text>().text = Singleton<LocalizationMgr>.Instance.GetStr(91);
			go.transform.Find("RoadRemove/BtnRemoveRoadCancle/TextCancel").GetComponent<Text>().text = Singleton<LocalizationMgr>.Instance.GetStr(89);
			go.transform.Find("RoadRemove/BtnRemoveRoadOK/TextOk").GetComponent<Text>().text = Singleton<LocalizationMgr>.Instance.GetStr(90);
			go.transform.Find("RoadRemove/TextRoadTip").GetComponent<Text>().text = Singleton<LocalizationMgr>.Instance.GetStr(120);
			// The road-build and road-remove roots are reached through the parents of a child
			// widget. The view list is the grandparent of the item content: Viewport, then the
			// scroll view.
			this.go_RoadBuild = this.textRoadCoast.transform.parent.gameObject;
			this.go_RoadRemove = this.btnRemoveRoadOK.transform.parent.gameObject;
			this.go_Content = go.transform.Find("Content").gameObject;
			this.go_ItemContent = go.transform.Find("Content/Buttom/Scroll View-Server List/Viewport/Content").gameObject;
			this.go_ViewList = this.go_ItemContent.transform.parent.parent.gameObject;
			this.rt_ItemContent = this.go_ItemContent.GetComponent<RectTransform>();
			BuildingPanel.Item.parentTs = this.go_ItemContent.transform;
			this.desPanel = new BuildingPanel.DescPanel();
			this.desPanel.Init(go.transform.Find("Content/Buttom/DescPanel").gameObject);
			base.Init(go, _layer);
		}

		public override void AddUIEvent()
		{
			this.closeButton.onClick.AddListener(this.CloseButton_OnClick);
			this.btnRoadCancle.onClick.AddListener(this.BtnRoadCancle_OnClick);
			this.btnRoadOK.onClick.AddListener(this.BtnRoadOK_OnClick);
			this.btnRemoveRoadCancle.onClick.AddListener(this.BtnRemoveRoadCancle_OnClick);
			this.btnRemoveRoadOK.onClick.AddListener(this.BtnRemoveRoadOK_OnClick);
		}

		protected void BtnRoadCancle_OnClick()
		{
			Singleton<CityMain>.Instance.buildRoad.EndBuild(true);
			this.Hide();
		}

		protected void BtnRoadOK_OnClick()
		{
			Singleton<CityMain>.Instance.buildRoad.EndBuild(false);
			this.Hide();
		}

		protected void CloseButton_OnClick()
		{
			// Only an active building placement is cancelled here; in road modes the close button
			// just hides the panel.
			if (Singleton<GameMain>.Instance.buildState == BuildState.BuildBuilding)
			{
				Singleton<CityMain>.Instance.buildBuilding.EndBuild(true);
			}
			this.Hide();
		}

		protected void BtnRemoveRoadCancle_OnClick()
		{
			Singleton<CityMain>.Instance.buildRoad.EndRemove(true);
			this.Hide();
		}

		protected void BtnRemoveRoadOK_OnClick()
		{
			Singleton<CityMain>.Instance.buildRoad.EndRemove(false);
			this.Hide();
		}

		/// <summary>
		/// Every button path ends here, so the city menus are re-enabled and the city nodes hidden
		/// however the panel is left.
		/// </summary>
		public override void Hide()
		{
			BaseViewModel<CityMainPanel>.Instance.EnableMenus(true);
			Singleton<CityMain>.Instance.city.HideNodes();
			base.Hide();
		}

		/// <summary>
		/// Group 11 opens the road-build bar and group 12 the road-remove bar. Any other value is
		/// treated as a building group and fills the list. The description panel is hidden on each
		/// call so it never shows data from an earlier group.
		/// </summary>
		public void ShowWithBuildingGroup(int group)
		{
			this.Show();
			this.desPanel.Hide();
			Singleton<CityMain>.Instance.buildingActions.HideView(false);
			if (group == 11)
			{
				this.BuildRoad();
			}
			else if (group == 12)
			{
				this.RemoveRoad();
			}
			else
			{
				Singleton<CityMain>.Instance.city.ShowNodes();
				this.RefrshGroup(group);
			}
		}

		private void BuildRoad()
		{
			this.go_Content.SetActive(false);
			this.go_RoadBuild.SetActive(true);
			this.go_RoadRemove.SetActive(false);
			Singleton<CityMain>.Instance.buildRoad.EnterBuild();
		}

		private void RemoveRoad()
		{
			this.go_Content.SetActive(false);
			this.go_RoadBuild.SetActive(false);
			this.go_RoadRemove.SetActive(true);
			Singleton<CityMain>.Instance.buildRoad.EnterRemove();
		}

		/// <summary>
		/// Items are pooled: all are hidden first, the first buildingTypes.Count are reused or
		/// created and filled, and any extra stay hidden.
		/// </summary>
		private void RefrshGroup(int group)
		{
			this.go_Content.SetActive(true);
			this.go_RoadBuild.SetActive(false);
			this.go_RoadRemove.SetActive(false);
			this.go_ViewList.gameObject.SetActive(true);
			for (int i = 0; i < this.items.Count; i++)
			{
				this.items[i].obj.SetActive(false);
			}
			this.buildingTypes.Clear();
			using (Dictionary<int, BuildingTypeCfg>.ValueCollection.Enumerator enumerator = Base.CfgMgr.BuildingTypeCfg_Map.Values.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					BuildingTypeCfg current = enumerator.Current;
					// Types with no unlock info are left out. Unlocked types are inserted at the
					// front and locked ones appended, so unlocked entries come first, in reverse
					// of their enumeration order. For example, with A unlocked, B locked and C
					// unlocked, the list becomes C, A, B.
					if (group == current.group)
					{
						UnLockInfo unLockInfo = Singleton<BuildingUnLock>.Instance.GetUnLockInfo(current.ID);
						if (unLockInfo != null)
						{
							if (!unLockInfo.IsLock)
							{
								this.buildingTypes.Insert(0, current);
							}
							else
							{
								this.buildingTypes.Add(current);
							}
						}
					}
				}
			}
			for (int i = 0; i < this.buildingTypes.Count; i++)
			{
				BuildingPanel.Item item = null;
				if (i < items.Count)
				{
					item = this.items[i];
				}
				else
				{
					item = new BuildingPanel.Item();
					this.items.Add(item);
				}
				item.obj.SetActive(true);
				item.SetCfg(this.buildingTypes[i]);
			}
			// Each item is given 190 units of content width, so 5 types give a width of 950 for
			// the scroll view.
			this.rt_ItemContent.sizeDelta = new Vector2(190 * this.buildingTypes.Count, 0f);
		}

		/// <summary>
		/// The road cost is 10 per unit of count, so a count of 3 shows "30".
		/// </summary>
		public void SetBuildCaost(int count)
		{
			this.textRoadCoast.text = (10 * count).ToString();
		}

		/// <summary>
		/// Starts building placement for the dragged type and hides the list, leaving the rest of
		/// the panel's content visible.
		/// </summary>
		public void ItemOnDrag(BuildingTypeCfg cfg)
		{
			Singleton<CityMain>.Instance.buildBuilding.EnterBuilding(cfg);
			this.go_ViewList.gameObject.SetActive(false);
		}

		private Text textRoadCoast = null;

		private Button closeButton = null;

		private Button btnRoadCancle = null;

		private Button btnRoadOK = null;

		private Button btnRemoveRoadCancle = null;

		private Button btnRemoveRoadOK = null;

		private GameObject go_RoadBuild = null;

		private GameObject go_RoadRemove = null;

		private GameObject go_Content = null;

		private GameObject go_ItemContent = null;

		private GameObject go_ViewList = null;

		private RectTransform rt_ItemContent = null;

		private List<BuildingPanel.Item> items = new List<BuildingPanel.Item>();

		public BuildingPanel.DescPanel desPanel = null;

		private List<BuildingTypeCfg> buildingTypes = new List<BuildingTypeCfg>();

		/// <summary>
		/// A single shared detail popup, filled by whichever Item was last clicked.
		/// </summary>
		public class DescPanel
		{
			public void Init(GameObject go)
			{
				this.textTip = go.transform.Find("Image/_TextTip").GetComponent<Text>();
				this.textDesc = go.transform.Find("_TextDesc").GetComponent<Text>();
				this.textSize = go.transform.Find("_TextSize").GetComponent<Text>();
				this.btnCloseDesc = go.transform.Find("BtnCloseDesc").GetComponent<Button>();
				this.effect = go.transform.Find("Image").GetComponent<ColorChangerEffect>();
				this.effctImage = this.effect.GetComponent<Image>();
				this.obj = go;
				this.AddUIEvent();
			}

			public void AddUIEvent()
			{
				this.btnCloseDesc.onClick.AddListener(this.BtnCloseDesc_OnClick);
			}

			protected void BtnCloseDesc_OnClick()
			{
				this.Hide();
			}

			public void Show()
			{
				this.obj.SetActive(true);
			}

			public void Hide()
			{
				this.obj.SetActive(false);
			}

			public void SetData(BuildingTypeCfg typeCfg, string tip)
			{
				this.textSize.text = Base.LocalizeMgr.GetStr(83) + " " + typeCfg.size_x.ToString() + "x" + typeCfg.size_y.ToString();
				this.textDesc.text = Base.LocalizeMgr.GetStr(typeCfg.desc);
				this.textTip.text = tip;
			}

			/// <summary>
			/// Called with the item's lock state: a locked type turns the effect on with a red
			/// image and white text, while an unlocked one turns it off and resets the colors to
			/// white and green.
			/// </summary>
			public void EnableEffect(bool enable)
			{
				this.effect.enabled = enable;
				this.effctImage.enabled = enable;
				if (!enable)
				{
					this.effect.targetImage.color = Color.white;
					this.effect.targetText.color = Color.green;
				}
				else
				{
					this.effect.targetImage.color = Color.red;
					this.effect.targetText.color = Color.white;
				}
			}

			private GameObject obj = null;

			private Text textTip = null;

			private Text textDesc = null;

			private Text textSize = null;

			private Button btnCloseDesc = null;

			private ColorChangerEffect effect = null;

			private Image effctImage = null;
		}

		/// <summary>
		/// One list entry built from a prefab instance. The static items dictionary numbers every
		/// Item ever created, across all refreshes.
		/// </summary>
		private class Item
		{
			public static Transform parentTs { get; set; }

			public int id { get; private set; }

			/// <summary>
			/// Loads and instantiates the item prefab; Init then parents it under parentTs with a
			/// zeroed local transform.
			/// </summary>
			public Item()
			{
				this.Init(Object.Instantiate<GameObject>(Base.ResMgr.LoadPrefab(abName, assetName)));
			}

			public Item(GameObject go)
			{
				this.Init(go);
			}

			private void Init(GameObject go)
			{
				this.obj = go;
				go.transform.SetParent(BuildingPanel.Item.parentTs);
				go.transform.localPosition = Vector3.zero;
				go.transform.localRotation = Quaternion.identity;
				go.transform.localScale = Vector3.one;
				this.textName = go.transform.Find("TextName").GetComponent<Text>();
				this.textCost = go.transform.Find("TextCost").GetComponent<Text>();
				this.textBuilding = go.transform.Find("ImageTextBg/TextBuilding").GetComponent<Text>();
				this.ImageTextBg = go.transform.Find("ImageTextBg").GetComponent<Image>();
				this.render = go.transform.Find("Content").GetComponent<Image>();
				// Both the begin-drag and the click listeners are attached to the same
				// "OnDragBegin" child's EventTrigger.
				this.onDragBegin = go.transform.Find("OnDragBegin").GetComponent<EventTrigger>();
				EventTrigger.Entry entry = new EventTrigger.Entry();
				entry.eventID = EventTriggerType.BeginDrag;
				entry.callback.AddListener(this.OnBeginDrag);
				this.onDragBegin.triggers.Add(entry);
				EventTrigger.Entry entry2 = new EventTrigger.Entry();
				entry2.eventID = EventTriggerType.PointerClick;
				entry2.callback.AddListener(this.OnClick);
				this.onDragBegin.triggers.Add(entry2);
				this.bg = go.transform.Find("Bg").GetComponent<Image>();
				this.imageLock = go.transform.Find("ImageLock").GetComponent<Image>();
				// The id equals the dictionary size before the add, so ids run 0, 1, 2 and the
				// objects are named "Item0", "Item1" and so on.
				this.id = BuildingPanel.Item.items.Count;
				go.name = assetName + this.id.ToString();
				BuildingPanel.Item.items.Add(this.id, this);
			}

			protected void OnClick(BaseEventData eventData)
			{
				// An item that has not yet received a config through SetCfg ignores clicks.
				if (this.typeCfg != null && this.info != null)
				{
					BaseViewModel<BuildingPanel>.Instance.desPanel.Show();
					BaseViewModel<BuildingPanel>.Instance.desPanel.SetData(this.typeCfg, this.info.tips);
					BaseViewModel<BuildingPanel>.Instance.desPanel.EnableEffect(this.isLock);
				}
			}

			protected void OnBeginDrag(BaseEventData eventData)
			{
				// Locked types can be inspected by clicking but not dragged into placement.
				if (this.isLock)
				{
					return;
				}
				BaseViewModel<BuildingPanel>.Instance.ItemOnDrag(this.typeCfg);
			}

			/// <summary>
			/// Expects GetUnLockInfo to return non-null for this ID, since info is read below
			/// without a check; RefrshGroup only passes types for which it was non-null.
			/// </summary>
			public void SetCfg(BuildingTypeCfg _cfg)
			{
				this.typeCfg = _cfg;
				this.info = Singleton<BuildingUnLock>.Instance.GetUnLockInfo(this.typeCfg.ID);
				this.render.sprite = Base.ResMgr.LoadSprite(_cfg.abName, _cfg.spriteName);
				// BuildingPanelSeting holds "x,y;sx,sy". For example, "10,-5;1.2,1.2" places the
				// sprite at (10,-5,0) with scale (1.2,1.2,1), parsed with the invariant culture so
				// '.' is the decimal mark. With fewer than two parts, the pooled item keeps
				// whatever transform it already had.
				string[] array = _cfg.BuildingPanelSeting.Split(new char[]
				{
					';'
				});
				if (array.Length >= 2)
				{
					string[] array2 = array[0].Split(new char[]
					{
						','
					});
					string[] array3 = array[1].Split(new char[]
					{
						','
					});
					this.render.transform.localPosition = new Vector3(float.Parse(array2[0], CultureInfo.InvariantCulture), float.Parse(array2[1], CultureInfo.InvariantCulture), 0f);
					this.render.transform.localScale = new Vector3(float.Parse(array3[0], CultureInfo.InvariantCulture), float.Parse(array3[1], CultureInfo.InvariantCulture), 1f);
				}
				this.textName.text = Base.LocalizeMgr.GetStr(_cfg.name);
				this.isLock = this.info.IsLock;
				// The lock icon shows only for a locked type that still has CfgCount above
				// BuildingCount; otherwise the built/total counter background is shown instead.
				this.imageLock.enabled = (this.isLock && this.info.CfgCount > this.info.BuildingCount);
				this.ImageTextBg.gameObject.SetActive(!this.imageLock.enabled);
				if (this.isLock)
				{
					// Locked entries get a grey material on the background, and unlocked ones
					// clear it back to the default.
					this.bg.material = Base.ResMgr.LoadMaterial("_main_shaders", "UIDefaultGrey");
				}
				else
				{
					this.bg.material = null;
				}
				this.textCost.text = Funcs.GetStringValue((uint)this.info.resCost);
				// Shows the count as built over configured, for example "2/5".
				this.textBuilding.text =  this.info.BuildingCount.ToString() + "/" + this.info.CfgCount.ToString();
			}

			private const string abName = "_main_uiprefabs_buildingpanel";

			private const string assetName = "Item";

			public GameObject obj = null;

			public Text textName = null;

			public Text textCost = null;

			public Image render = null;

			public Text textBuilding = null;

			public Image ImageTextBg = null;

			public EventTrigger onDragBegin = null;

			private Image bg = null;

			private Image imageLock = null;

			public static Dictionary<int, BuildingPanel.Item> items = new Dictionary<int, BuildingPanel.Item>();

			private bool isLock = true;

			private BuildingTypeCfg typeCfg = null;

			private UnLockInfo info = null;
		}
	}
}
