using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>Stacks its active children from the top, one line each.</summary>
public class TextCombin : MonoBehaviour
{
    public float lineHeight = 30;

    public void ResetTexts()
    {
        int line = 0;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            if (!child.gameObject.activeSelf) continue;
            child.localPosition = new Vector3(child.localPosition.x, -lineHeight * line, child.localPosition.z);
            line++;
        }
    }
}

/// <summary>Slides its object in from an offset back to where it rests.</summary>
public class UIMoveEffect : MonoBehaviour
{
    public Vector3 offset = new Vector3(0, 100, 0);
    public float time = 0.3f;
    private Vector3 rest;
    private float left;

    void Awake()
    {
        rest = transform.localPosition;
    }

    public void Play()
    {
        left = time;
        transform.localPosition = rest + offset;
    }

    void Update()
    {
        if (left <= 0) return;
        left -= Time.deltaTime;
        transform.localPosition = left > 0 ? rest + offset * (left / time) : rest;
    }
}

/// <summary>Flies a resource icon from one point to another, then removes itself.</summary>
public class ResFlyAni : MonoBehaviour
{
    public float time = 0.8f;
    public int resId;
    private Vector3 from;
    private Vector3 to;
    private float passed;

    public void Show(int id, Vector3 from, Vector3 to)
    {
        resId = id;
        this.from = from;
        this.to = to;
        passed = 0;
        transform.position = from;
    }

    void Update()
    {
        passed += Time.deltaTime;
        transform.position = Vector3.Lerp(from, to, Mathf.Min(passed / time, 1));
        if (passed >= time) Destroy(gameObject);
    }
}

/// <summary>Pulses the alpha of its target image while enabled.</summary>
public class ColorChangerEffect : MonoBehaviour
{
    public Image targetImage;
    public Text targetText;
    public float period = 1;
    private float passed;

    /// <summary>The prefab's targets: the Image on this object and the Text below it.</summary>
    void Awake()
    {
        if (targetImage == null) targetImage = GetComponent<Image>();
        if (targetText == null) targetText = GetComponentInChildren<Text>();
    }

    void Update()
    {
        if (targetImage == null) return;
        passed += Time.deltaTime;
        Color c = targetImage.color;
        c.a = 0.5f + 0.5f * Mathf.Abs(Mathf.Sin(passed * Mathf.PI / period));
        targetImage.color = c;
    }
}

/// <summary>The fuel bars over the buildings: one or two bars each, burning down as time passes.</summary>
public class BuildingTopProgressCtrl : MonoBehaviour
{
    public class Fuel
    {
        public int resType;
        public int value;
        public int maxValue;
        public float costSpeed;
    }

    public class Bar
    {
        public Fuel[] fuels;
        public float setTime;
        public GameObject go;
        public Image[] images;
    }

    public readonly Dictionary<int, Bar> bars = new Dictionary<int, Bar>();

    public void SetData1(int id, int resType, int resValue, int maxResValue, float costSpeed)
    {
        Set(id, new Fuel { resType = resType, value = resValue, maxValue = maxResValue, costSpeed = costSpeed });
    }

    public void SetData2(int id, int resType1, int resValue1, int maxResValue1, float costSpeed1, int resType2, int resValue2, int maxResValue2, float costSpeed2)
    {
        Set(id, new Fuel { resType = resType1, value = resValue1, maxValue = maxResValue1, costSpeed = costSpeed1 },
            new Fuel { resType = resType2, value = resValue2, maxValue = maxResValue2, costSpeed = costSpeed2 });
    }

    public void SetPos(int id, Vector3 pos)
    {
        GetBar(id).go.transform.position = pos;
    }

    /// <summary>The share of a bar still filled.</summary>
    public float GetFill(int id, int index)
    {
        Bar bar = bars[id];
        Fuel fuel = bar.fuels[index];
        if (fuel.maxValue <= 0) return 0;
        float value = fuel.value - fuel.costSpeed * (Time.time - bar.setTime);
        return Mathf.Clamp(value / fuel.maxValue, 0, 1);
    }

    private void Set(int id, params Fuel[] fuels)
    {
        Bar bar = GetBar(id);
        bar.fuels = fuels;
        bar.setTime = Time.time;
        bar.images = new Image[fuels.Length];
        for (int i = 0; i < fuels.Length; i++)
        {
            bar.images[i] = bar.go.transform.Find("Fuel" + (i + 1)).GetComponent<Image>();
        }
        Update();
    }

    private Bar GetBar(int id)
    {
        Bar bar;
        if (!bars.TryGetValue(id, out bar))
        {
            bar = new Bar { fuels = new Fuel[0], images = new Image[0], go = GameObject.CreatePlaceholder("TopProgress" + id) };
            bar.go.transform.SetParent(transform);
            bars[id] = bar;
        }
        return bar;
    }

    void Update()
    {
        foreach (KeyValuePair<int, Bar> item in bars)
        {
            for (int i = 0; i < item.Value.images.Length; i++)
            {
                item.Value.images[i].fillAmount = GetFill(item.Key, i);
            }
        }
    }
}

/// <summary>
/// Walks along a path of plots, one plot centre after the other, at speed plots per second; then
/// raises eOnMoveEnd (on the next frame when the path is empty).
/// </summary>
public class MoveCtrl : MonoBehaviour
{
    public float speed = 1;
    public int pos_x;
    public int pos_y;
    public Vector2 realPos;
    public Action eOnMoveEnd;
    public bool isMove;
    private List<Vector2> path;
    private int index;

    public void BegMove(List<Vector2> path)
    {
        this.path = path;
        index = 0;
        isMove = true;
    }

    void Update()
    {
        if (!isMove) return;
        float step = speed * Time.deltaTime;
        while (path != null && index < path.Count && step > 0)
        {
            Vector2 target = new Vector2(path[index].x + 0.5f, path[index].y + 0.5f);
            float distance = Vector2.Distance(realPos, target);
            if (distance <= step)
            {
                realPos = target;
                step -= distance;
                index++;
            }
            else
            {
                realPos = realPos + (target - realPos).normalized * step;
                step = 0;
            }
        }
        pos_x = (int)realPos.x;
        pos_y = (int)realPos.y;
        Vector3 world = HotFix_Project.Entity.GetU3DPos(realPos);
        transform.position = new Vector3(world.x, world.y, transform.position.z);
        if (path == null || index >= path.Count)
        {
            isMove = false;
            if (eOnMoveEnd != null) eOnMoveEnd();
        }
    }
}

/// <summary>The worker car: about a plot per 1.08 s, as the dispatch's MoveTime counts.</summary>
public class CarMoveCtrl : MoveCtrl
{
    void Awake()
    {
        speed = 1 / 1.08f;
    }
}

/// <summary>A citizen on foot, with the light it carries at night.</summary>
public class NpcMoveCtrl : MoveCtrl
{
    public SpriteRenderer lightRender;

    void Awake()
    {
        speed = 0.5f;
        lightRender = transform.Find("light").GetComponent<SpriteRenderer>();
    }
}

/// <summary>Keeps the animation parameters of a story NPC and hands them to its Animator.</summary>
public class NpcAnimCtrl : MonoBehaviour
{
    public int moveState;
    public bool bSet;
    public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
    private Animator animator;

    void Awake()
    {
        animator = GetComponent<Animator>();
    }

    public void SetBool(string name, bool value)
    {
        bools[name] = value;
        if (animator != null) animator.SetBool(name, value);
    }

    public void SetInt(string name, int value)
    {
        if (name == "moveState") moveState = value;
        if (animator != null) animator.SetInteger(name, value);
    }
}

/// <summary>The weather being shown: day state, flakes, fog, screen ice and snow particles.</summary>
public class WeatherState : MonoBehaviour
{
    public int DayState;
    public int FlakesLevel;
    public int FogLevel;
    public int ScreenIceLevel;
    public int SnowParticleLevel;
    public ScreenEffect ScreenEffect;
    public GameObject flakes;

    public void SetFlakes(int level, GameObject flakes)
    {
        if (this.flakes != null) Destroy(this.flakes);
        this.flakes = flakes;
        FlakesLevel = level;
        flakes.transform.SetParent(transform, false);
    }

    void Update()
    {
        if (ScreenEffect != null) ScreenEffect.iceLevel = ScreenIceLevel;
    }
}

/// <summary>The ice over the screen: its image grows opaque with the ice level (0..3).</summary>
public class ScreenEffect : MonoBehaviour
{
    public int iceLevel;

    void Update()
    {
        Image image = GetComponent<Image>();
        if (image == null) return;
        Color c = image.color;
        c.a = Mathf.Clamp(iceLevel / 3f, 0, 1);
        image.color = c;
    }
}

/// <summary>Switches the building and road lights on at night, and the snow on the buildings.</summary>
public class LightAndSnowEffectCtrl : MonoBehaviour
{
    public readonly Dictionary<int, SpriteRenderer> buildLights = new Dictionary<int, SpriteRenderer>();
    public readonly Dictionary<int, SpriteRenderer> buildSnows = new Dictionary<int, SpriteRenderer>();
    public readonly List<SpriteRenderer> roadLights = new List<SpriteRenderer>();
    public bool isDay = true;

    public void AddBuildRenders(int id, SpriteRenderer lightRender, SpriteRenderer snowRender)
    {
        buildLights[id] = lightRender;
        buildSnows[id] = snowRender;
        SetLight(lightRender);
    }

    public void AddRoadLight(SpriteRenderer render)
    {
        roadLights.Add(render);
        SetLight(render);
    }

    public void SetDay(bool isDay)
    {
        this.isDay = isDay;
        foreach (SpriteRenderer render in buildLights.Values) SetLight(render);
        foreach (SpriteRenderer render in roadLights) SetLight(render);
    }

    /// <summary>Snow shows at once when immediately, else it fades in over a second.</summary>
    public void SetBuildingSnow(int id, bool isSnow, bool immediately)
    {
        SpriteRenderer render;
        if (!buildSnows.TryGetValue(id, out render) || render == null) return;
        render.gameObject.SetActive(isSnow);
        Color c = render.color;
        c.a = isSnow && !immediately ? 0 : 1;
        render.color = c;
    }

    private void SetLight(SpriteRenderer render)
    {
        if (render != null) render.gameObject.SetActive(!isDay);
    }

    void Update()
    {
        foreach (SpriteRenderer render in buildSnows.Values)
        {
            if (render == null || render.color.a >= 1) continue;
            Color c = render.color;
            c.a = Mathf.Min(1, c.a + Time.deltaTime);
            render.color = c;
        }
    }
}

/// <summary>A number drawn with sprite digits; here it keeps the text to draw.</summary>
public class ImageText : MonoBehaviour
{
    public string text;
}

/// <summary>Shakes its object for a moment, then puts it back.</summary>
public class CamShakeEffect : MonoBehaviour
{
    public float time = 0.5f;
    public float strength = 0.3f;
    private float left;
    private Vector3 rest;

    public void Play()
    {
        if (left <= 0) rest = transform.position;
        left = time;
    }

    void Update()
    {
        if (left <= 0) return;
        left -= Time.deltaTime;
        transform.position = left > 0 ? rest + new Vector3(UnityEngine.Random.Range(-strength, strength), UnityEngine.Random.Range(-strength, strength), 0) : rest;
    }
}
