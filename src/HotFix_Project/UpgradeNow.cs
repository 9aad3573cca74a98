/*
 * Requests instant completion of a timed task and plays the building level-up effect when the
 * server confirms it. Init must run once to register the response handler before any request is
 * sent.
 */
using GameWork;
using Google.Protobuf;
using MsgGameClient;
namespace HotFix_Project
{
    class UpgradeNow : Singleton<UpgradeNow>
    {
        public void Init()
        {
            _Event.AddListener((int)Protocol.NmGameCompleteNowRes, Msg_MsgCompleteNowRes);
        }

        public void SendUpgradeNow(int type,int bID,int costZuanshi)
        {
            // The price is checked against the local ResourceType0 amount; the price itself is not
            // included in the message.
            if (costZuanshi > GameMain.Instance.GetResourceValue(eResourceType.ResourceType0))
            {
                BaseViewModel<TipsPanel>.Instance.ShowRedTip(Base.LocalizeMgr.GetStr(4006), 1f);
                return;
            }
            MsgCompleteNowReq msg = Msgs.NewMsg<MsgCompleteNowReq>();
            msg.Type =  type;
            msg.TargetId = bID;
            _NetWork.Send((int)Protocol.NmGameCompleteNowReq, msg.ToByteArray());
        }

        private void Msg_MsgCompleteNowRes(NetArgs args)
        {
            if(args.errocode == 0)
            {
                MsgCompleteNowRes msg = Msgs.GetMsg<MsgCompleteNowRes>();
                msg.MergeFrom(args.data);
                // Only type 1 responses are handled, by looking up the target building and playing
                // its level-up effect; other types and failed responses are ignored here.
                if(msg.Type == 1)
                {
                    Building building = Singleton<CityMain>.Instance.GetBuilding(msg.TargetId);
                    if (building != null)
                    {
                        building.PlayLeveupEffect();
                    }
                }
            }
        }
    }
}
