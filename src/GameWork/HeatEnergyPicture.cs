/*
 * Keeps heat data for each building, big-node positions and boiler validity flags, all filled in
 * from outside through the setters. Open and Hide set the isOpen flag and the object's active
 * state, then call Refresh. Refresh recolours each registered renderer: by heat level while open,
 * white when closed. HeatLevel decides each colour, and a boiler flagged invalid counts as the
 * coldest level whatever its stored level.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GameWork
{
    /// <summary>
    /// The heat map: each building's heat level, the big nodes it covers and the boilers that burn.
    /// While open, every building is tinted by its heat level (1 warm .. 5 frozen, a cold boiler
    /// counts as frozen).
    /// </summary>
    public class HeatEnergyPicture : MonoBehaviour
    {
        public class HeatData
        {
            public int type;
            public int x;
            public int y;
            public int heatEnergyLevel;
            public int level;
            public SpriteRenderer render;
        }

        /// <summary>Production factor per heat level (GameConfig 9).</summary>
        public List<int> engerCfgs = new List<int>();
        public readonly Dictionary<int, HeatData> buildings = new Dictionary<int, HeatData>();
        public readonly List<Vector2> bigNodes = new List<Vector2>();
        public readonly Dictionary<int, bool> guoluValid = new Dictionary<int, bool>();
        /// <summary>
        /// Index i holds the tint for heat level i + 1, so the five entries cover levels 1 to 5.
        /// </summary>
        private static readonly Color[] heatColors =
        {
            new Color(1f, 0.4f, 0.2f), new Color(1f, 0.8f, 0.3f), new Color(0.8f, 0.9f, 1f), new Color(0.5f, 0.7f, 1f), new Color(0.3f, 0.4f, 1f),
        };
        private bool isOpen;

        public void Init(string cfg1, string cfg2, string cfg3)
        {
            engerCfgs.Clear();
            // Only the third argument is read: each piece between ';' must be an integer, and an
            // empty piece (as from a trailing ';') or any other text makes int.Parse throw.
            foreach (string s in cfg3.Split(';'))
            {
                engerCfgs.Add(int.Parse(s));
            }
        }

        public void AddBigNode(int x, int y)
        {
            bigNodes.Add(new Vector2(x, y));
        }

        public void SetHeatData(int id, int type, int x, int y, int heatEnergyLevel, int level, SpriteRenderer render)
        {
            // A new record replaces any earlier one for the same id, render included.
            buildings[id] = new HeatData { type = type, x = x, y = y, heatEnergyLevel = heatEnergyLevel, level = level, render = render };
        }

        public void SetGuoluIsValid(int id, bool isValid)
        {
            guoluValid[id] = isValid;
        }

        public bool IsOpen()
        {
            return isOpen;
        }

        public void Open()
        {
            isOpen = true;
            gameObject.SetActive(true);
            Refresh();
        }

        public void Hide()
        {
            isOpen = false;
            gameObject.SetActive(false);
            // Refresh runs after isOpen is cleared, so every building goes back to white.
            Refresh();
        }

        public void Refresh()
        {
            foreach (KeyValuePair<int, HeatData> item in buildings)
            {
                if (item.Value.render == null) continue;
                // Level 3 picks index 2. A level of 0 or below clamps to index 0, and 7 clamps to
                // index 4.
                item.Value.render.color = isOpen ? heatColors[Mathf.Clamp(HeatLevel(item.Key) - 1, 0, heatColors.Length - 1)] : Color.white;
            }
        }

        public int HeatLevel(int id)
        {
            bool valid;
            // Only an explicit false flag counts: an id with no flag, or with true, keeps its
            // stored level.
            if (guoluValid.TryGetValue(id, out valid) && !valid) return heatColors.Length;
            // Throws KeyNotFoundException for an id never given to SetHeatData. Refresh only
            // passes keys taken from buildings.
            return buildings[id].heatEnergyLevel;
        }
    }
}
