/*
 * Runs a panel that fills one building with one or two resource types from the player's stock.
 * ShowWithBuilding stores the building id and its FillingInfo, rejects item counts other than 1 or
 * 2, sets the guide arrows and shows the panel. Refresh picks the one-item or two-item layout and
 * starts each slider at the current fill. Each slider handler clamps its level between current
 * fill and current fill plus stock, keeps resValue1 or resValue2 and the labels in step, and hides
 * its guide arrow after the first change. The transport button sends those levels through
 * WorkerTeamsMgr, and every close path runs Hide, which clears the shared GameMain guide state.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using MsgGameClient;

namespace HotFix_Project {
public class TransportPanel : BaseViewModel<TransportPanel> {
    /// <summary>
    /// Looks up each widget by its fixed child path under go. Transform.Find returns null for a
    /// wrong path, and GetComponent on that null throws, so renaming a node in the prefab breaks
    /// Init here. Three labels get localized text once and keep no field.
    /// </summary>
    public override void Init(GameObject go, int _layer) {
        textResHave1 = go.transform.Find("Content/TwoItem/BigRes/Item1/_TextResHave1").GetComponent<Text>();
        textResTime1 = go.transform.Find("Content/TwoItem/BigRes/Item1/_TextResTime1").GetComponent<Text>();
        textResHave2 = go.transform.Find("Content/TwoItem/BigRes/Item2/_TextResHave2").GetComponent<Text>();
        textResTime2 = go.transform.Find("Content/TwoItem/BigRes/Item2/_TextResTime2").GetComponent<Text>();

        textProcess1 = go.transform.Find("Content/TwoItem/Process/Item1/_TextProcess1").GetComponent<Text>();
        textProcess2 = go.transform.Find("Content/TwoItem/Process/Item2/_TextProcess2").GetComponent<Text>();

        textOneResHave1 = go.transform.Find("Content/Onetem/BigRes/_TextOneResHave1").GetComponent<Text>();
        textOneResTime1 = go.transform.Find("Content/Onetem/BigRes/_TextOneResTime1").GetComponent<Text>();
        textOneProcess1 = go.transform.Find("Content/Onetem/Process/Item1/_TextOneProcess1").GetComponent<Text>();

        go.transform.Find("Content/Onetem/BigRes/Text").GetComponent<Text>().text = Singleton<LocalizationMgr>.Instance.GetStr(87);
        go.transform.Find("Content/TwoItem/Text").GetComponent<Text>().text = Singleton<LocalizationMgr>.Instance.GetStr(87);
        go.transform.Find("Content/Onetem/BigRes/Text (1)").GetComponent<Text>().text = Singleton<LocalizationMgr>.Instance.GetStr(88);

        imageBg = go.transform.Find("Content/BtnMark/_ImageBg").GetComponent<Image>();

        imageResTop1 = go.transform.Find("Content/TwoItem/BigRes/Item1/_ImageResTop1").GetComponent<Image>();
        imageResTop2 = go.transform.Find("Content/TwoItem/BigRes/Item2/_ImageResTop2").GetComponent<Image>();
        imageRes1 = go.transform.Find("Content/TwoItem/Process/Item1/_ImageRes1").GetComponent<Image>();
        imageRes2 = go.transform.Find("Content/TwoItem/Process/Item2/_ImageRes2").GetComponent<Image>();

        imageOneResTop1 = go.transform.Find("Content/Onetem/BigRes/Item1/_ImageOneResTop1").GetComponent<Image>();
        imageOneRes1 = go.transform.Find("Content/Onetem/Process/Item1/_ImageOneRes1").GetComponent<Image>();

        _imgArrow0 = go.transform.Find("Content/Onetem/Process/Item1/ImgFinger").gameObject;
        _imgArrow1 = go.transform.Find("Content/TwoItem/Process/Item1/ImgFinger").gameObject;
        _imgArrow2 = go.transform.Find("Content/TwoItem/Process/Item2/ImgFinger").gameObject;

        btnMark = go.transform.Find("Content/BtnMark").GetComponent<Button>();
        btnClose = go.transform.Find("Content/Top/BtnClose").GetComponent<Button>();
        btnTranspot = go.transform.Find("Content/BtnTranspot").GetComponent<Button>();

        go_OneItem = go.transform.Find("Content/Onetem").gameObject;
        go_TwoItem = go.transform.Find("Content/TwoItem").gameObject;

        sliderOne1 = go.transform.Find("Content/Onetem/Process/Item1/SliderOne1").GetComponent<Slider>();
        slider1 = go.transform.Find("Content/TwoItem/Process/Item1/Slider1").GetComponent<Slider>();
        slider2 = go.transform.Find("Content/TwoItem/Process/Item2/Slider2").GetComponent<Slider>();

        // The background's RectTransform is cached so Refresh can resize it for each layout.
        rtImageBg = imageBg.GetComponent<RectTransform>();
        base.Init(go, _layer);
    }

    /// <summary>
    /// Each AddListener adds another call, so running this twice would make each handler run twice
    /// per event.
    /// </summary>
    public override void AddUIEvent() {
        btnMark.onClick.AddListener(BtnMark_OnClick);
        btnClose.onClick.AddListener(BtnClose_OnClick);
        btnTranspot.onClick.AddListener(BtnTranspot_OnClick);
        sliderOne1.onValueChanged.AddListener(SliderOne1_OnChange);
        slider1.onValueChanged.AddListener(Slider1_OnChange);
        slider2.onValueChanged.AddListener(Slider2_OnChange);
    }

    /// <summary>
    /// Clicking btnMark, like btnClose below, only closes the panel, and Hide also ends any guide
    /// in progress.
    /// </summary>
    protected void BtnMark_OnClick() {
        Hide();
    }

    protected void BtnClose_OnClick() {
        Hide();
    }

    /// <summary>
    /// Builds the request from the slider levels. resValue1 and resValue2 are total levels, between
    /// current fill and current fill plus stock, not amounts added on top. For example, current 300
    /// with the slider at 450 sends 450.
    /// </summary>
    protected void BtnTranspot_OnClick() {
        sResource res1 = new sResource();
        res1.Type = (uint)info.resItems[0].resType;
        res1.Value = (uint)resValue1;

        // res2 stays null for a one-item building, so WorkerTransport gets null for the second
        // resource. resValue2 is read only when a second item exists.
        sResource res2 = null;
        if (info.resItems.Count > 1) {
            res2 = new sResource();
            res2.Type = (uint)info.resItems[1].resType;
            res2.Value = (uint)resValue2;
        }

        // The first argument is -1, and bID, set by ShowWithBuilding, names the building.
        Singleton<WorkerTeamsMgr>.Instance.WorkerTransport(-1, bID, res1, res2);
        Hide();
    }

    /// <summary>
    /// Setting buildingTypeId and taskType to -1 makes the slider handlers skip arrow updates and
    /// makes ShowGuide find no match until something sets them again. The flags are reset so the
    /// first slider change after the next opening counts as first again.
    /// </summary>
    public override void Hide() {
        Singleton<GameMain>.Instance.buildingTypeId = -1;
        Singleton<GameMain>.Instance.taskType = -1;
        isFirstOne = false;
        isFirstTwo1 = false;
        isFirstTwo2 = false;
        base.Hide();
    }

    /// <summary>
    /// Turns the slider fraction into a level by rounding value times maxResValue, then clamps it
    /// to at least the current fill and at most current fill plus the player's stock of that type.
    /// For example, value 0.25 with max 1000 gives 250.
    /// </summary>
    protected void SliderOne1_OnChange(float value) {
        FillingRes res = info.resItems[0];
        resValue1 = Convert.ToInt32(value * res.maxResValue);
        if (resValue1 < res.GetCurRes()) {
            resValue1 = res.GetCurRes();
            // Writing slider.value raises onValueChanged again, so this handler re-enters with the
            // clamped position, which hits neither bound, and resValue1 ends at the current fill.
            // Example: max 1000, current 300 puts the knob at 300/1000.
            sliderOne1.value = Convert.ToSingle(resValue1) / res.maxResValue;
        }
        if (resValue1 > res.GetCurRes() + Singleton<GameMain>.Instance.GetResourceValue((eResourceType)res.resType)) {
            resValue1 = res.GetCurRes() + Singleton<GameMain>.Instance.GetResourceValue((eResourceType)res.resType);
            // The knob goes to the ceiling itself for the same reason. Example: current 300,
            // stock 200, max 1000 sets the knob to 500/1000, and the re-entry settles on 500.
            sliderOne1.value = Convert.ToSingle(resValue1) / res.maxResValue;
        }
        textOneProcess1.text = Funcs.GetStringValue((uint)resValue1) + "  /  " + Funcs.GetStringValue((uint)res.maxResValue);
        // The time shown is resValue1 divided by costSpeed, cast to int for Funcs.ToStrTime. A
        // level of 500 with costSpeed 10 passes 50.
        textOneResTime1.text = Funcs.ToStrTime((int)(resValue1 / res.costSpeed));

        // While a guide is active, the arrow stays shown on the first change since opening and is
        // hidden on every later change. isFirstOne flips only after this check, and Hide clears
        // it.
        if (Singleton<GameMain>.Instance.buildingTypeId != -1) {
            _imgArrow0.SetActive(!isFirstOne);
        }
        isFirstOne = true;
    }

    /// <summary>
    /// Same clamp and labels as SliderOne1_OnChange, but for item 0 in the two-item layout, writing
    /// slider1, textProcess1, textResTime1 and _imgArrow1.
    /// </summary>
    protected void Slider1_OnChange(float value) {
        FillingRes res = info.resItems[0];
        resValue1 = Convert.ToInt32(value * res.maxResValue);
        if (resValue1 < res.GetCurRes()) {
            resValue1 = res.GetCurRes();
            slider1.value = Convert.ToSingle(resValue1) / res.maxResValue;
        }
        if (resValue1 > res.GetCurRes() + Singleton<GameMain>.Instance.GetResourceValue((eResourceType)res.resType)) {
            resValue1 = res.GetCurRes() + Singleton<GameMain>.Instance.GetResourceValue((eResourceType)res.resType);
            slider1.value = Convert.ToSingle(resValue1) / res.maxResValue;
        }
        textProcess1.text = Funcs.GetStringValue((uint)resValue1) + "  /  " + Funcs.GetStringValue((uint)res.maxResValue);
        textResTime1.text = Funcs.ToStrTime((int)(resValue1 / res.costSpeed));

        if (Singleton<GameMain>.Instance.buildingTypeId != -1) {
            _imgArrow1.SetActive(!isFirstTwo1);
        }
        isFirstTwo1 = true;
    }

    /// <summary>
    /// Same again for the second item, writing resValue2 and the item-2 widgets. It reads
    /// resItems[1], so it relies on the two-item layout having two entries.
    /// </summary>
    protected void Slider2_OnChange(float value) {
        FillingRes res = info.resItems[1];
        resValue2 = Convert.ToInt32(value * res.maxResValue);
        if (resValue2 < res.GetCurRes()) {
            resValue2 = res.GetCurRes();
            slider2.value = Convert.ToSingle(resValue2) / res.maxResValue;
        }
        if (resValue2 > res.GetCurRes() + Singleton<GameMain>.Instance.GetResourceValue((eResourceType)res.resType)) {
            resValue2 = res.GetCurRes() + Singleton<GameMain>.Instance.GetResourceValue((eResourceType)res.resType);
            slider2.value = Convert.ToSingle(resValue2) / res.maxResValue;
        }
        textProcess2.text = Funcs.GetStringValue((uint)resValue2) + "  /  " + Funcs.GetStringValue((uint)res.maxResValue);
        textResTime2.text = Funcs.ToStrTime((int)(resValue2 / res.costSpeed));

        if (Singleton<GameMain>.Instance.buildingTypeId != -1) {
            _imgArrow2.SetActive(!isFirstTwo2);
        }
        isFirstTwo2 = true;
    }

    /// <summary>
    /// Refresh and the handlers dereference info, and BtnTranspot_OnClick sends bID, so this must
    /// run before them.
    /// </summary>
    public void ShowWithBuilding(Building building) {
        bID = building.id;
        info = Singleton<BuildingFilling>.Instance.GetFillingInfo(building.id);

        // Counts other than 1 or 2 log an error naming the building's config ID and return without
        // calling Show. bID and info have already been replaced at that point.
        if (info.resItems.Count <= 0 || info.resItems.Count > 2) {
            Debug.LogError("建筑原料数据错误  building.cfg.ID：" + building.cfg.ID);
            return;
        }

        ShowGuide(building.typeCfg.ID);
        Show();
    }

    /// <summary>
    /// Shows all three arrows only when this building's type matches the type GameMain's guide is
    /// waiting for. On a mismatch it also clears buildingTypeId and taskType, which ends the guide,
    /// so the slider handlers leave the arrows alone. For example, guide type 5 and building type 5
    /// shows the arrows, while type 7 hides them and sets both to -1.
    /// </summary>
    public void ShowGuide(int buildingTypeId) {
        _imgArrow0.SetActive(buildingTypeId == Singleton<GameMain>.Instance.buildingTypeId);
        _imgArrow1.SetActive(buildingTypeId == Singleton<GameMain>.Instance.buildingTypeId);
        _imgArrow2.SetActive(buildingTypeId == Singleton<GameMain>.Instance.buildingTypeId);

        if (buildingTypeId != Singleton<GameMain>.Instance.buildingTypeId) {
            Singleton<GameMain>.Instance.buildingTypeId = -1;
            Singleton<GameMain>.Instance.taskType = -1;
        }
    }

    /// <summary>
    /// Picks the one-item or two-item layout and sizes the background and the transport button for
    /// it. resValue1 and resValue2 start at the current fill, and each slider at the fill ratio;
    /// setting a slider to another value fires its change handler.
    /// </summary>
    public override void Refresh() {
        if (info.resItems.Count == 1) {
            go_OneItem.SetActive(true);
            go_TwoItem.SetActive(false);

            // The one-item layout uses a 640 by 570 background with the button at y -150. The
            // two-item layout below uses 690 and -270.
            rtImageBg.sizeDelta = new Vector2(640, 570);
            btnTranspot.transform.localPosition = new Vector3(0, -150, 0);

            FillingRes res = info.resItems[0];

            textOneProcess1.text = Funcs.GetStringValue((uint)(res.GetCurRes())) + "  /  " + Funcs.GetStringValue((uint)res.maxResValue);
            textOneResHave1.text = Funcs.GetStringValue((uint)(res.GetCurRes()));
            // resValue1 is set before the slider because assigning an unchanged slider value
            // raises no event, and then the handler would not set it. When the value does change,
            // the handler reruns and settles back on the current fill.
            resValue1 = res.GetCurRes();
            sliderOne1.value = Convert.ToSingle(res.GetCurRes()) / res.maxResValue;
            textOneResTime1.text = Funcs.ToStrTime((int)(res.GetCurRes() / res.costSpeed));
            // The sprite name is the prefix followed by resType, so type 3 loads "ziyuan03". The
            // process icon reuses the same sprite.
            imageOneResTop1.sprite = ResMgr.LoadSprite("_main_uitextures_buildinggrouppanel", "ziyuan0" + res.resType);
            imageOneRes1.sprite = imageOneResTop1.sprite;
        }

        if (info.resItems.Count == 2) {
            go_OneItem.SetActive(false);
            go_TwoItem.SetActive(true);

            rtImageBg.sizeDelta = new Vector2(640, 690);
            btnTranspot.transform.localPosition = new Vector3(0, -270, 0);

            // Each of the two items repeats the one-item setup with its own labels, slider,
            // resValue and icons, with the same ordering of resValue before the slider.
            FillingRes res1 = info.resItems[0];
            FillingRes res2 = info.resItems[1];
            textProcess1.text = Funcs.GetStringValue((uint)(res1.GetCurRes())) + "  /  " + Funcs.GetStringValue((uint)res1.maxResValue);
            textResHave1.text = Funcs.GetStringValue((uint)(res1.GetCurRes()));
            resValue1 = res1.GetCurRes();
            slider1.value = Convert.ToSingle(res1.GetCurRes()) / res1.maxResValue;
            textResTime1.text = Funcs.ToStrTime((int)(res1.GetCurRes() / res1.costSpeed));
            imageResTop1.sprite = ResMgr.LoadSprite("_main_uitextures_buildinggrouppanel", "ziyuan0" + res1.resType);
            imageRes1.sprite = imageResTop1.sprite;

            textProcess2.text = Funcs.GetStringValue((uint)(res2.GetCurRes())) + "  /  " + Funcs.GetStringValue((uint)res2.maxResValue);
            textResHave2.text = Funcs.GetStringValue((uint)(res2.GetCurRes()));
            resValue2 = res2.GetCurRes();
            slider2.value = Convert.ToSingle(res2.GetCurRes()) / res2.maxResValue;
            textResTime2.text = Funcs.ToStrTime((int)(res2.GetCurRes() / res2.costSpeed));
            imageResTop2.sprite = ResMgr.LoadSprite("_main_uitextures_buildinggrouppanel", "ziyuan0" + res2.resType);
            imageRes2.sprite = imageResTop2.sprite;
        }
    }

    /// <summary>
    /// Widgets found by path in Init. The fields with "One" in the name belong to the one-item
    /// layout, and the numbered ones belong to the two-item layout.
    /// </summary>
    Text textResHave1 = null;
    Text textResTime1 = null;
    Text textResHave2 = null;
    Text textResTime2 = null;
    Text textProcess1 = null;
    Text textProcess2 = null;
    Text textOneResHave1 = null;
    Text textOneResTime1 = null;
    Text textOneProcess1 = null;
    Image imageBg = null;
    Image imageResTop1 = null;
    Image imageResTop2 = null;
    Image imageRes1 = null;
    Image imageRes2 = null;
    Image imageOneResTop1 = null;
    Image imageOneRes1 = null;
    Button btnMark = null;
    Button btnClose = null;
    Button btnTranspot = null;
    GameObject go_OneItem = null;
    GameObject go_TwoItem = null;
    Slider sliderOne1 = null;
    Slider slider1 = null;
    Slider slider2 = null;
    GameObject _imgArrow0 = null;
    GameObject _imgArrow1 = null;
    GameObject _imgArrow2 = null;
    RectTransform rtImageBg = null;
    /// <summary>
    /// First-change flags, one per slider, that control the guide arrows. Hide resets all three to
    /// false.
    /// </summary>
    bool isFirstOne = false;
    bool isFirstTwo1 = false;
    bool isFirstTwo2 = false;
    /// <summary>
    /// Filling data for the shown building, set by ShowWithBuilding. resItems holds one or two
    /// entries once the count check passes.
    /// </summary>
    FillingInfo info = null;
    int bID = 0;
    /// <summary>
    /// Chosen total levels for item 0 and item 1, sent by BtnTranspot_OnClick. Refresh starts them
    /// at the current fill.
    /// </summary>
    int resValue1 = 0;
    int resValue2 = 0;
}
}
