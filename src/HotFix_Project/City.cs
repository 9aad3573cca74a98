/*
 * Owns the city's unlocked blocks and the registry of every plot Node, keyed by Node.GetID.
 * RefreshBigNode lazily creates block i + 1 for each slot below BigNodeCount, so raising the count
 * and calling Refresh unlocks blocks. Each new block registers its plots through AddNode and its
 * origin with the heat picture. Plot state is then read and written by coordinates, by Vector2 or
 * by ID.
 */
using System.Collections.Generic;
using UnityEngine;

namespace HotFix_Project
{
    class City : Entity
    {
        private GameObject BigNodeRoot = null;
        private Dictionary<int, BigNode> bigNode_Map = new Dictionary<int, BigNode>();
        private Dictionary<int, Node> node_Map = new Dictionary<int, Node>();

        /// <summary>
        /// Number of unlocked blocks; slot i of bigNode_Map holds the block with config ID i + 1.
        /// </summary>
        public int BigNodeCount = 1;
        public bool isShowNodes = false;
        public BigNodeUnLock bigNodeUnLock;

        public GameWork.HeatEnergyPicture heatPic = null;
        public City()
        {
            gameObject = new GameObject("City");

            bigNodeUnLock = new BigNodeUnLock();
            heatPic = GameObject.Instantiate(Base.ResMgr.LoadPrefab("_main_cityprefab_other", "HeatEnergyPicture")).GetComponent<GameWork.HeatEnergyPicture>();
            heatPic.transform.SetParent(gameObject.transform);
            var cfg01 = Base.CfgMgr.GetData<GameConfigCfg>(8);
            var cfg02 = Base.CfgMgr.GetData<GameConfigCfg>(7);
            var cfg03 = Base.CfgMgr.GetData<GameConfigCfg>(9);
            // Config entries 8, 7 and 9 are passed in that order.
            heatPic.Init(cfg01.Cfg, cfg02.Cfg, cfg03.Cfg);
        }

        public void Refresh()
        {
            RefreshBigNode();
        }

        private void RefreshBigNode()
        {
            bigNodeUnLock.Refresh(BigNodeCount);
            if (BigNodeRoot == null)
            {
                BigNodeRoot = new GameObject("BigNodeRoot");
                BigNodeRoot.transform.SetParent(gameObject.transform);
                BigNodeRoot.transform.position = Vector3.zero;
            }

            // Every block is hidden first, so only slots below the current count end up visible.
            foreach (BigNode bigNode in bigNode_Map.Values)
            {
                bigNode.gameObject.SetActive(false);
            }

            for (int i = 0; i < BigNodeCount; i++)
            {
                if (!bigNode_Map.ContainsKey(i))
                {
                    bigNode_Map[i] = new BigNode(i + 1, BigNodeRoot);
                    // The heat picture gets each block once, when the block is created, using its
                    // plot origin.
                    heatPic.AddBigNode(bigNode_Map[i].pos_x, bigNode_Map[i].pos_y);
                }
                bigNode_Map[i].gameObject.SetActive(true);
                bigNode_Map[i].Refresh(BigNodeCount);
            }

            // Applies the current grid visibility to any blocks created in this pass as well.
            if (isShowNodes) ShowNodes();
        }

        public void ShowNodes()
        {
            isShowNodes = true;
            // RefreshBigNode must already have created every slot below BigNodeCount, or the
            // indexer throws.
            for (int i = 0; i < BigNodeCount; i++)
                bigNode_Map[i].Nodes.gameObject.SetActive(true);
        }
        public void HideNodes()
        {
            isShowNodes = false;
            for (int i = 0; i < BigNodeCount; i++)
                bigNode_Map[i].Nodes.gameObject.SetActive(false);
        }

        public void AddNode(Node node)
        {
            // For a duplicate ID, the first node registered is kept.
            if (!node_Map.ContainsKey(node.ID))
                node_Map.Add(node.ID, node);
        }

        public bool NodeIsRigter(int x, int y)
        {
            return node_Map.ContainsKey(Node.GetID(x, y));
        }

        public void SetNodeState(int x, int y, int _state)
        {
            int id = Node.GetID(x, y);
            SetNodeStateWihtID(id, _state);
        }

        public void SetNodeStateWihtID(int id, int _state)
        {
            if (node_Map.ContainsKey(id))
            {
                node_Map[id].SetState(_state);
            }
        }

        public void SetNodeStateWithV2(Vector2 v2, int _state)
        {
            SetNodeState((int)v2.x, (int)v2.y, _state);
        }

        public int GetNodeState(int x, int y)
        {
            // -1 marks a plot that no block has registered.
            if (NodeIsRigter(x, y))
                return node_Map[Node.GetID(x, y)].GetState();
            else
                return -1;
        }

        public Node GetNode(int id)
        {
            if (node_Map.ContainsKey(id))
                return node_Map[id];
            else
                return null;
        }
    }
}
