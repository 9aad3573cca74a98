/*
 * Keeps one FillingInfo per building ID, creating it on the building's first material update and
 * updating it in place afterwards. Refresh pulls the latest MsgPlayerData3Res, passes each
 * material entry through RefreshBuildMaterial, then redraws the heat picture and the main panel.
 */
using System.Collections.Generic;
using UnityEngine;

namespace HotFix_Project
{
    public class BuildingFilling : Singleton<BuildingFilling>
    {
        public void RefreshBuildMaterial(MsgGameClient.sBuildMaterial sData)
        {
            Building build = CityMain.Instance.GetBuilding(sData.Id);
            if (infoMap.ContainsKey(build.id))
                infoMap[build.id].SetData(build, sData);
            else
            {
                FillingInfo info = new FillingInfo();
                info.SetData(build, sData);
                infoMap.Add(build.id, info);
            }
        }

        /// <summary>
        /// Buildings that have no FillingInfo yet are skipped.
        /// </summary>
        public void RefreshTopUIpos(int bid)
        {
            Building build = CityMain.Instance.GetBuilding(bid);
            if (infoMap.ContainsKey(build.id))
                infoMap[build.id].SetUIPos(build);
        }

        public void Refresh()
        {
            MsgGameClient.MsgPlayerData3Res msg = Msgs.GetMsg<MsgGameClient.MsgPlayerData3Res>();
            for (int i = 0; i < msg.Materials.Count; i++)
            {
                RefreshBuildMaterial(msg.Materials[i]);
            }
            CityMain.Instance.city.heatPic.Refresh();
            BaseViewModel<CityMainPanel>.Instance.RefreshWendu();
        }

        public FillingInfo GetFillingInfo(int bID)
        {
            // This uses the dictionary indexer, so an unknown bID throws KeyNotFoundException.
            return infoMap[bID];
        }

        public Dictionary<int, FillingInfo> GetAllInfo()
        {
            // Returns the live map, so callers see later updates and can change it.
            return infoMap;
        }

        private Dictionary<int, FillingInfo> infoMap = new Dictionary<int, FillingInfo>();
    }
}
