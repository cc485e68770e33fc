using FenvaLix.SLDEditor.Models;
using FenvaLix.SLDEditor.Templates;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;

namespace FenvaLix.SLDEditor.Biz
{
    /// <summary>
    /// Moves the selected items to the front or back, or one step forward or backward.
    /// </summary>
    public class ZindexHandler
    {
        // Items are created at z-index 9; the top item keeps it, so a new item still lands on top.
        internal const int TOP_LEVEL = 9;

        public void ZindexAction(List<SLDContentControl> allItems, List<SLDContentControl> seletedItems, SLDContentControl mainItem, GuideType type)
        {
            // Bottom to top: the resting level the focus logic restores (-1 until first focused),
            // ties in canvas order.
            var order = allItems.OrderBy(f => f.ZIndex == -1 ? Panel.GetZIndex(f) : f.ZIndex).ToList();

            switch (type)
            {
                case GuideType.PosFront:
                    order = order.Except(seletedItems).Concat(order.Intersect(seletedItems)).ToList();
                    break;
                case GuideType.PosBack:
                    order = order.Intersect(seletedItems).Concat(order.Except(seletedItems)).ToList();
                    break;
                case GuideType.PosForward:
                    // From the top down, so a selected group moves up as one: [S1,S2,U] gives [U,S1,S2].
                    for (int i = order.Count - 2; i >= 0; i--)
                        if (seletedItems.Contains(order[i]) && !seletedItems.Contains(order[i + 1]))
                            Swap(order, i, i + 1);
                    break;
                case GuideType.PosBackward:
                    for (int i = 1; i < order.Count; i++)
                        if (seletedItems.Contains(order[i]) && !seletedItems.Contains(order[i - 1]))
                            Swap(order, i, i - 1);
                    break;
            }

            // The new level is both shown and stored as the resting level.
            for (int i = 0; i < order.Count; i++)
            {
                order[i].ZIndex = TOP_LEVEL - (order.Count - 1 - i);
                Panel.SetZIndex(order[i], order[i].ZIndex);
            }
        }

        private static void Swap(List<SLDContentControl> list, int a, int b)
        {
            var tmp = list[a];
            list[a] = list[b];
            list[b] = tmp;
        }
    }
}
