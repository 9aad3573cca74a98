/*
 * Builds one 8 by 8 block of the city grid from its config entry and registers a Node for every
 * plot in it with the city. HaveNode checks whether the neighbouring block in a given direction is
 * already unlocked. Refresh hides every map object that falls inside the block or its one-plot
 * border.
 */
using UnityEngine;

namespace HotFix_Project
{
    class BigNode : Entity
    {
        public int id;
        public GameObject Nodes = null;
        public BigNodeCfg cfg = null;
        public BigNode(int _id, GameObject root)
        {
            id = _id;
            gameObject = GameObject.Instantiate(Base.ResMgr.LoadAsset<GameObject>("_main_cityprefab_other", "BigNode"));
            Nodes = gameObject.transform.Find("Nodes").gameObject;
            cfg = Base.CfgMgr.GetData<BigNodeCfg>(id);

            // Config positions are in blocks, and multiplying by 8 gives the first plot, so pos_x
            // 2 starts at plot 16.
            pos_x = cfg.pos_x * 8;
            pos_y = cfg.pos_y * 8;
            gameObject.transform.SetParent(root.transform);
            gameObject.transform.position = GetU3DPos(pos_x, pos_y);

            //初始化大地块
            var rens = Nodes.GetComponentsInChildren<SpriteRenderer>();
            // The plot grid starts hidden, and City.ShowNodes turns it on.
            Nodes.SetActive(false);
            int index = 0;
            // Renderers are taken x-major, so with block origin (16, 8) index 9 becomes plot (17,
            // 9). Nodes must have at least 64 SpriteRenderer children.
            for (int x = pos_x; x < pos_x + 8; x++)
            {
                for (int y = pos_y; y < pos_y + 8; y++)
                {
                    Node node = new Node(x, y, rens[index].gameObject);
                    index++;
                    CityMain.Instance.city.AddNode(node);
                }
            }
        }

        /// <summary>
        /// A neighbour counts only when a config entry sits at the adjacent block position and its
        /// ID is at most bigNodeCount. A dir matching no case keeps this block's own position.
        /// </summary>
        public bool HaveNode(int bigNodeCount, int dir)
        {
            int x = cfg.pos_x;
            int y = cfg.pos_y;
            if (dir == (int)Dir.Left) x = cfg.pos_x - 1;
            if (dir == (int)Dir.Top) y = cfg.pos_y + 1;
            if (dir == (int)Dir.Right) x = cfg.pos_x + 1;
            if (dir == (int)Dir.Bottom) y = cfg.pos_y - 1;

            foreach (var item in Base.CfgMgr.BigNodeCfg_Map.Values)
            {
                if ((item.pos_x == x) && (item.pos_y == y))
                {
                    if (item.ID <= bigNodeCount)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// This only hides objects; objects outside the block and border are left as they are.
        /// </summary>
        public void Refresh(int bigNodeCount) {
            var mListObj = CityMain.Instance.map.objList;
            for (int i = 0; i < mListObj.Count; i++)
            {
                var go = mListObj[i].gameObject;
                bool isShow = !IsInNodeAddOne(go.transform.position);
                if (!isShow) go.SetActive(isShow);
            }
        }

        public bool IsInNodeAddOne(Vector3 pos) 
        {
            var v2 = GetLogicPos(pos);
            // With pos_x = 2 this takes logical x from 15 to 24, one plot past each side of the 16
            // to 23 block.
            if ((v2.x >= cfg.pos_x * 8 -1) && (v2.x <= (cfg.pos_x + 1) * 8) &&
                (v2.y >= cfg.pos_y * 8 - 1) && (v2.y <= (cfg.pos_y + 1) * 8))
                return true;
            else
                return false;
        }

        enum Dir
        {
            None = 0,
            Left,
            Top,
            Right,
            Bottom
        }
    }
}
