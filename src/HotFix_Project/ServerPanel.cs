/*
 * Runs the game server list shown after login and the character-name step. Refresh reads the login
 * response held by Login. RefreshServerData filters its servers into dataList, pairing each with
 * the player's headquarter info on that server, and RefreshList binds the entries onto reusable
 * ServerItem rows kept in a static dictionary. Clicking a row goes from ServerItem back to the
 * panel instance, which connects through Login unless the server is not yet open. ShowCreateName
 * swaps the list for the name input, and the create request is answered through the
 * NmGamePlayerCreateRes listener that Init registers and Destory removes.
 */
using GameWork;
using Google.Protobuf;
using MsgLoginClient;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
    /// <summary>
    /// 服务器列表
    /// </summary>
    public class ServerPanel : BaseViewModel<ServerPanel>
    {
        // 界面控件
        Button closeButton = null;      // 关闭按键
        Button btnInputName = null;     // 创建角色按键
        InputField inputField = null;   // 用户名输入框
        GameObject content = null;      // 服务器列表GameObject
        GameObject createName = null;   // 用户名创建GameObject
        /// <summary>
        /// Indexed directly by ServerStatus in RefreshList, so statuses must stay within 0 to 3;
        /// entries 0 and 3 hold the same color.
        /// </summary>
        Color[] serverColor = new Color[]
        {
            new Color(0.5f, 255/255f, 0),
            new Color(255/255f, 51/255f, 51/255f),
            new Color(255/255f, 0.5f, 51/255f),
            new Color(0.5f, 255/255f, 0),
        };

        public override void Init(GameObject go, int _layer)
        {
            // 获取组件
            closeButton = go.transform.Find("Content/Close Button").GetComponent<Button>();
            btnInputName = go.transform.Find("CreateName/BtnInputName").GetComponent<Button>();
            inputField = go.transform.Find("CreateName/InputField").GetComponent<InputField>();
            // content and createName are the parents of the close button and the name button, and
            // ShowCreateName switches between these two groups.
            content = closeButton.transform.parent.gameObject;
            createName = btnInputName.transform.parent.gameObject;

            // 初始化服务器列表的父节点（需要在ServerItem.Init之前）
            ServerItem.parentTs = go.transform.Find("Content/Scroll View-Server List/Viewport/Content");

            // 初始化界面
            base.Init(go, _layer);

            // 增加网络消息监听
            _Event.AddListener((int)MsgGameClient.Protocol.NmGamePlayerCreateRes, Msg_NmGamePlayerCreateRes);      // 角色创建消息返回
        }

        #region UIEvent
        public override void AddUIEvent()
        {
            closeButton.onClick.AddListener(CloseButton_OnClick);   // 点击关闭按键
            btnInputName.onClick.AddListener(BtnInputName_OnClick); // 点击创建角色按键
        }
        // 点击关闭按键
        protected void CloseButton_OnClick()
        {
            Hide();
        }
        #endregion

        #region BaseWork
        /// <summary>
        /// Removes the listener that Init added, using the same handler, before the base teardown.
        /// </summary>
        public override void Destory()
        {
            // 清除网络消息监听
            _Event.RemoveListener((int)MsgGameClient.Protocol.NmGamePlayerCreateRes, Msg_NmGamePlayerCreateRes);   // 角色创建消息返回

            base.Destory();
        }
        #endregion

        #region MsgEvent
        // 点击用户名创建
        protected void BtnInputName_OnClick()
        {
            // An empty field sends nothing. Any other text, including spaces only, is sent as the
            // name.
            if (string.IsNullOrEmpty(inputField.text))
                return;

            var send = Msgs.GetMsg<MsgGameClient.MsgPlayerCreateReq>();
            send.Name = inputField.text;
            _NetWork.Send((int)MsgGameClient.Protocol.NmGamePlayerCreateReq, send.ToByteArray());
        }

        // 创建用户名成功响应
        void Msg_NmGamePlayerCreateRes(NetArgs args)
        {
            // Any error code other than Ok is ignored, and the name screen stays as it is. On
            // success the new player id is stored on Login before GetGameData is requested.
            if (args.errocode == (int)MsgErros.Ok)
            {
                var res = Msgs.GetMsg<MsgGameClient.MsgPlayerCreateRes>();
                res.MergeFrom(args.data);

                Singleton<Login>.Instance.playerId = res.PlayerId;
                Singleton<GameMain>.Instance.GetGameData();
            }
        }
        #endregion

        #region ViewModel
        /// <summary>
        /// 点击服务器列表项
        /// </summary>
        /// <param name="data"></param>
        void SeverItem_OnClick(ServerData data)
        {
            // 未开服，无法点击
            if (data.disable) return;
            // 请求登陆
            Singleton<Login>.Instance.Connet2Game(data.serverInfo);
        }

        /// <summary>
        /// 显示角色创建界面
        /// </summary>
        public void ShowCreateName()
        {
            // The groups are switched after Show, so the list is hidden and the name group is
            // shown when the panel opens this way.
            Show();
            content.SetActive(false);
            createName.SetActive(true);
        }

        /// <summary>
        /// 角色登陆相关信息（可能为空，在MsgLoginRes消息到来后才会被赋值）
        /// </summary>
        MsgUserLoginRes loginInfo { get { return Singleton<Login>.Instance.loginInfo; } }

        /// <summary>
        /// 点击显示主界面的时候会调用此方法进行本界面的刷新
        /// </summary>
        public override void Refresh()
        {
            // When no login response has arrived yet, a message box is shown with Hide as its
            // callback, and both the list refresh and the base refresh are skipped.
            if (loginInfo == null)      // 如果未获取到登陆信息，则提示错误
            {
                MessageBox.Show("获取服务器列表信息错误", Hide);
                return;
            }

            RefreshList();
            base.Refresh();
        }

        /// <summary>
        /// 刷新列表
        /// </summary>
        void RefreshList()
        {
            // 1. 刷新 数据列表（与玩家是否在该服注册过角色有关）
            RefreshServerData();

            // 2. 隐藏服务器列表
            foreach (var item in ServerItem.items)
                item.Value.obj.SetActive(false);

            // 3. 刷新服务器
            for (int i = 0; i < dataList.Count; i++)
            {
                // Row index i follows dataList order. Rows past dataList.Count stay hidden from
                // the step above.
                var data = dataList[i];

                if (!ServerItem.items.ContainsKey(i))
                {
                    // When key i is missing, keys 0 to i-1 already exist, so the new row's id,
                    // taken from items.Count, equals i and it registers under key i.
                    new ServerItem();
                }

                ServerItem.items[i].obj.SetActive(true);                        // 显示服务器
                ServerItem.items[i].bingdData = data;                           // 绑定数据
                var str = "{0} 服 {1}";
                // Example: server No 3 named "Alpha" reads "3 服 Alpha".
                ServerItem.items[i].serverName.text = string.Format(str, data.serverInfo.No, data.serverInfo.Name);  // 刷新名字

                ServerItem.items[i].statusMark.color = serverColor[data.serverInfo.ServerStatus];
                //      推荐服务器直接从服务器列表拿
                ServerItem.items[i].recommanded.text = data.serverInfo.IsRecommend ? "推荐" : "";
            }
        }
        
        /// <summary>
        /// 服务器列表的数据列表
        /// </summary>
        List<ServerData> dataList = new List<ServerData>();
        /// <summary>
        /// 刷新服务器列表的数据列表
        /// </summary>
        void RefreshServerData()
        {
            dataList.Clear();
            for (int i = 0; i < loginInfo.Servers.Count; i++)
            {
                // Only servers whose ShowTime is strictly earlier than the login ServerTime are
                // listed. With a ServerTime of 1000, a ShowTime of 900 is listed and a ShowTime of
                // 1000 is not.
                var serverInfo = loginInfo.Servers[i];          // 服务器信息
                // 屏蔽滞后服务器
                if (serverInfo.ShowTime < loginInfo.ServerTime)
                {
                    // headInfo is null when the player has no character on that server.
                    dataList.Add(new ServerData(serverInfo, GetHeadInfo(serverInfo.No)));   // 添加新数据
                }
            }
        }

        /// <summary>
        /// 获取某服的角色信息类
        /// </summary>
        /// <param name="serNo"></param>
        /// <returns></returns>
        sMsgHeadquarterInfo GetHeadInfo(int serNo)
        {
            // Returns the first entry in loginInfo.Infos whose GameSrvNo matches, or null when
            // none does.
            sMsgHeadquarterInfo info = null;
            foreach (var item in loginInfo.Infos)
            {
                if (item.GameSrvNo == serNo)
                {
                    info = item;
                    break;
                }
            }
            return info;
        }
        #endregion

        #region ServerData
        /// <summary>
        /// 服务器列表项数据
        /// </summary>
        class ServerData
        {
            public sMsgGameServerInfo serverInfo = null;
            public sMsgHeadquarterInfo headInfo = null;
            public bool disable = false;    // 未开服，无法点击

            /// <summary>
            /// disable compares OpenTime with the ServerTime of the login response, read through
            /// the panel's Instance. So a server can be listed by ShowTime yet not be clickable:
            /// ShowTime 900, OpenTime 1200 and ServerTime 1000 give a visible but disabled row.
            /// </summary>
            public ServerData(sMsgGameServerInfo _server, sMsgHeadquarterInfo _head)
            {
                serverInfo = _server;
                serverInfo = _server;
                headInfo = _head;
                // A server listed but not yet open gets disable = true, and a click on it does
                // nothing.
                disable = (serverInfo.OpenTime > Instance.loginInfo.ServerTime);
            }
        }
        #endregion

        #region ServerItem
        /// <summary>
        /// 服务器列表 单项
        /// </summary>
        class ServerItem
        {
            const string abName = "_main_uiprefabs_serverpanel";
            const string assetName = "Server Item";

            public static Transform parentTs { get; set; }  // 所有项目的父节点
            public int id { get; private set; }             // id号

            public GameObject obj = null;
            public Text serverName = null;
            public Text recommanded = null;
            public Button serverItem = null;
            public Image statusMark = null;

            public ServerItem()
            {
                // Instantiates a copy of the "Server Item" prefab from its bundle; parentTs must
                // already have been set by the panel's Init.
                Init(GameObject.Instantiate(ResMgr.LoadPrefab(abName, assetName)));
            }

            public ServerItem(GameObject go)
            {
                Init(go);
            }
            void Init(GameObject go)
            {
                // 添加到parentTs
                obj = go;
                go.transform.SetParent(parentTs);
                go.transform.localPosition = Vector3.zero;
                go.transform.localRotation = Quaternion.identity;
                go.transform.localScale = Vector3.one;
                serverName = go.transform.Find("Server Name").GetComponent<Text>();
                recommanded = go.transform.Find("Recommanded").GetComponent<Text>();
                statusMark = go.transform.Find("Status Mark").GetComponent<Image>();

                // 依次序增加监听事件id号
                serverItem = go.GetComponent<Button>();
                // The click handler reads bingdData at click time, so rebinding a reused row in
                // RefreshList changes which server it connects to without adding more listeners.
                serverItem.onClick.AddListener(ServerItem_OnClick);

                // 生成id号并添加的容器中
                id = items.Count;
                go.name = "ServerItem" + id.ToString();
                items.Add(id, this);
            }

            /// <summary>
            /// 点击了某个项目
            /// </summary>
            protected void ServerItem_OnClick()
            {
                // Calls back through the panel's singleton Instance, since this nested class holds
                // no reference to the panel.
                Instance.SeverItem_OnClick(bingdData);
            }

            /// <summary>
            /// 绑定的数据
            /// </summary>
            public ServerData bingdData { get; set; }   // 绑定的数据

            /// <summary>
            /// 收集服列表项
            /// </summary>
            public static Dictionary<int, ServerItem> items = new Dictionary<int, ServerItem>();
        }
        #endregion

    }
}
