/*
 * Pairs a building ID with the top-bubble type shown above it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
    internal class TopBubbleData
    {
        public int bID;
        public eTopBubbleType type = eTopBubbleType.None;
    }
}
