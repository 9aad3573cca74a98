/*
 * Represents one plot of the grid, with an ID packed from its coordinates and an integer state
 * that is mirrored into the object's name.
 */
using UnityEngine;

namespace HotFix_Project
{
    public class Node : Entity
    {
        const int nodeSize = 48;
        public int ID;
        int state = 0;
        public Node(int x, int y, GameObject go)
        {
            gameObject = go;
            gameObject.name = x + "_" + y;
            ID = GetID(x, y);
            pos_x = x;
            pos_y = y;
        }

        /// <summary>
        /// Packs row-major over 48 columns: (17, 9) gives 17 + 432 = 449, and GetPos(449) returns
        /// (17, 9). The round trip holds only for x from 0 to 47.
        /// </summary>
        public static int GetID(int x, int y)
        {
            return x + nodeSize * y;
        }

        public static Vector2 GetPos(int id)
        {
            int x = id % nodeSize;
            int y = id / nodeSize;
            return new Vector2(x, y);
        }

        public void SetState(int _state)
        {
            state = _state;
            gameObject.name = pos_x + "_" + pos_y + " state->" + _state;
        }

        public int GetState()
        {
            return state;
        }
    }
}
