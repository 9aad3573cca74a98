/*
 * Places street lights on plots. A Light adds itself to the static lightList when constructed and
 * leaves it in Destory. SetData swaps the prefab only when the light type changes and then
 * repositions it, and each new prefab's two light sprites go to the weather system's light
 * controller.
 */
using System.Collections.Generic;
using UnityEngine;

namespace HotFix_Project
{
    class LightData
    {
        public string abName;
        public string prefabName;
    }

    class Light : Entity
    {
        public LightType type = LightType.None;
        /// <summary>
        /// Set by SetData, and ChangeType reads its names, so it must be assigned first.
        /// </summary>
        LightData data = null;
        Transform parentTs = null;
        public Light(Transform _parentTs, int x, int y)
        {
            pos_x = x;
            pos_y = y;
            parentTs = _parentTs;
            lightList.Add(this);
        }

        public void Destory()
        {
            GameObject.Destroy(gameObject);
            lightList.Remove(this);
        }

        public void SetData(LightData _data, LightType _type)
        {
            data = _data;
            // The same type with new data keeps the existing object, because only a type change
            // rebuilds it.
            if (type != _type)
            {
                type = _type;
                ChangeType();
            }

            Refresh();
        }

        void ChangeType()
        {
            if (gameObject != null)
            {
                GameObject.Destroy(gameObject);
                gameObject = null;
            }

            // When either name is empty no object is made, and the Refresh that follows then has
            // nothing to place.
            if (gameObject == null
             && !string.IsNullOrEmpty(data.abName)
             && !string.IsNullOrEmpty(data.prefabName))
            {
                gameObject = GameObject.Instantiate(Base.ResMgr.LoadPrefab(data.abName, data.prefabName));
                gameObject.transform.SetParent(parentTs);
                gameObject.name = data.prefabName + "(" + pos_x + ")" + pos_y + ")";
                renderLight1 = gameObject.transform.Find("light1").GetComponent<SpriteRenderer>();
                renderLight2 = gameObject.transform.Find("light2").GetComponent<SpriteRenderer>();
                WeatherSystem.Instance.lsCtrl.AddRoadLight(renderLight1);
                WeatherSystem.Instance.lsCtrl.AddRoadLight(renderLight2);
            }
        }

        public SpriteRenderer renderLight1 = null;
        public SpriteRenderer renderLight2 = null;

        /// <summary>
        /// Holds every Light constructed and not yet passed to Destory.
        /// </summary>
        public static List<Light> lightList = new List<Light>();
        public void Refresh()
        {
            var v3 = GetU3DPos(pos_x + 0.5f, pos_y + 0.5f);
            var x = v3.x;
            var y = v3.y;
            // Depth grows with x and shrinks slightly with y, so plot (3, 5) gives z = -(4 - 0.05)
            // = -3.95.
            if (UsePosz) v3 = new Vector3(x, y, -((pos_x + 1) - pos_y / 100.0f));
            else v3 = new Vector3(x, y, 0);
            if (gameObject != null) gameObject.transform.localPosition = v3;
        }
    }

}
