/*
 * Converts missing resources and remaining time into a diamond price. Init must run first to load
 * one rate per resource type and a per-second rate from game configuration entries 13 to 20.
 * GetCostZhuanshi then sums each required resource's shortfall times its rate, adds time times the
 * time rate, and rounds up.
 */
using MsgGameClient;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace HotFix_Project
{
    class ResConvert : Singleton<ResConvert>
    {
        public void Init()
        {
            // Type 0 has a fixed rate of 1. Types 1 to 7 read config ids 13 to 19, parsed with the
            // invariant culture so a dot is always the decimal separator.
            resCfg[0] = 1;
            resCfg[1] = System.Convert.ToSingle(Base.CfgMgr.GetData<GameConfigCfg>(13).Cfg, CultureInfo.InvariantCulture);
            resCfg[2] = System.Convert.ToSingle(Base.CfgMgr.GetData<GameConfigCfg>(14).Cfg, CultureInfo.InvariantCulture);
            resCfg[3] = System.Convert.ToSingle(Base.CfgMgr.GetData<GameConfigCfg>(15).Cfg, CultureInfo.InvariantCulture);
            resCfg[4] = System.Convert.ToSingle(Base.CfgMgr.GetData<GameConfigCfg>(16).Cfg, CultureInfo.InvariantCulture);
            resCfg[5] = System.Convert.ToSingle(Base.CfgMgr.GetData<GameConfigCfg>(17).Cfg, CultureInfo.InvariantCulture);
            resCfg[6] = System.Convert.ToSingle(Base.CfgMgr.GetData<GameConfigCfg>(18).Cfg, CultureInfo.InvariantCulture);
            resCfg[7] = System.Convert.ToSingle(Base.CfgMgr.GetData<GameConfigCfg>(19).Cfg, CultureInfo.InvariantCulture);

            timeCfg = System.Convert.ToSingle(Base.CfgMgr.GetData<GameConfigCfg>(20).Cfg, CultureInfo.InvariantCulture);//每单位秒转换钻石数，例如1秒
        }

        /// <summary>
        /// 根据所有资源需要的差值 计算此时间段需要多少钻石。
        /// </summary>
        public int GetCostZhuanshi(List<sResource> resList, int time)
        {
            float res = 0;
            for(int i = 0; i < resList.Count; i++)
            {
                // This uses the required amount minus the amount held, at least 0, so a surplus of
                // one type does not lower the price of another. Example: need 100, have 40, rate
                // 0.5 gives 30.
                res += System.Math.Max(0, ((long)resList[i].Value) - GetHaveRes( (eResourceType)resList[i].Type)) * resCfg[ (int)resList[i].Type];
            }
            // Continuing the example with time 10 and a time rate of 0.25 adds 2.5, and the total
            // of 32.5 is rounded up to 33.
            res += time * timeCfg;
            return System.Convert.ToInt32( System.Math.Ceiling( res));
        }

        public int GetHaveRes(eResourceType type)
        {
           return GameMain.Instance.GetResourceValue(type);
        }

        /// <summary>
        /// Indexed by resource type; types without a configured rate stay 0 and add nothing to the
        /// price.
        /// </summary>
        float[] resCfg = new float[(int)eResourceType.ResourceTypeMax];
        float timeCfg = 0f;
    }
}
