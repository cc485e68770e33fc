/*
 * Aligns the selected canvas items along a shared edge or centre line by rewriting each item's
 * LocX or LocY in place. Widths and heights are left as they are. AlignAction sends a GuideType to
 * one private method. That method first measures the extent of the whole selection, then moves
 * every item against it. Top and left snap to the smallest coordinate, right and bottom to the
 * largest far edge, and centring uses the middle of the extent.
 */
using FenvaLix.SLDEditor.Models;
using FenvaLix.SLDEditor.Templates;
using System.Collections.Generic;
using System.Linq;

namespace FenvaLix.SLDEditor.Biz
{
    public class AlignHandler
    {
        /// <summary>
        /// An empty list returns at once, which also keeps Min and Max from throwing on an empty
        /// sequence. A GuideType without a case here leaves the items untouched.
        /// </summary>
        public void AlignAction(List<SLDContentControl> seletedItems, GuideType type)
        {
            if (seletedItems.Count == 0)
                return;

            switch (type)
            {
                case GuideType.AlignTop:
                    AlignTopAction(seletedItems);
                    break;
                case GuideType.AlignBottom:
                    AlignBottomAction(seletedItems);
                    break;
                case GuideType.AlignRight:
                    AlignRightAction(seletedItems);
                    break;
                case GuideType.AlignLeft:
                    AlignLeftAction(seletedItems);
                    break;
                case GuideType.VerticalCenter:
                    VerticalCenterAction(seletedItems);
                    break;
                case GuideType.HorizontalCenter:
                    HorizontalCenterAction(seletedItems);
                    break;
            }
        }

        private void AlignLeftAction(List<SLDContentControl> seletedItems)
        {
            var minLocX = seletedItems.Select(f => f.Ctrl.LocX).Min();
            foreach (var item in seletedItems)
            {
                item.Ctrl.LocX = minLocX;
            }
        }

        private void AlignRightAction(List<SLDContentControl> seletedItems)
        {
            // The far edge is LocX plus Width, so items of different widths end flush on the
            // right. For example, width 10 at X 0 and width 30 at X 50 give an edge of 80, and the
            // items move to 70 and 50.
            var maxLocX = seletedItems.Select(f => f.Ctrl.LocX + f.Ctrl.Width).Max();
            foreach (var item in seletedItems)
            {
                item.Ctrl.LocX = maxLocX - item.Ctrl.Width;
            }
        }

        private void AlignBottomAction(List<SLDContentControl> seletedItems)
        {
            var maxLocY = seletedItems.Select(f => f.Ctrl.LocY + f.Ctrl.Height).Max();
            foreach (var item in seletedItems)
            {
                item.Ctrl.LocY = maxLocY - item.Ctrl.Height;
            }
        }

        private void AlignTopAction(List<SLDContentControl> seletedItems)
        {
            var minLocY = seletedItems.Select(f => f.Ctrl.LocY).Min();
            foreach (var item in seletedItems)
            {
                item.Ctrl.LocY = minLocY;
            }
        }

        private void HorizontalCenterAction(List<SLDContentControl> seletedItems)
        {
            var minLocX = seletedItems.Select(f => f.Ctrl.LocX).Min();
            var maxLocX = seletedItems.Select(f => f.Ctrl.LocX + f.Ctrl.Width).Max();
            // This is the centre of the selection's horizontal span, truncated toward zero: a span
            // of 0..81 gives 40.5, then 40. Each item then starts half its own width, also
            // truncated, left of that line, so width 21 lands at 40 - 10 = 30.
            var locXCenter = System.Math.Truncate((minLocX + maxLocX) / 2);
            foreach (var item in seletedItems)
            {
                item.Ctrl.LocX = locXCenter - System.Math.Truncate(item.Ctrl.Width / 2);
            }
        }

        private void VerticalCenterAction(List<SLDContentControl> seletedItems)
        {
            var minLocY = seletedItems.Select(f => f.Ctrl.LocY).Min();
            var maxLocY = seletedItems.Select(f => f.Ctrl.LocY + f.Ctrl.Height).Max();
            // This is the same centring as the horizontal case, on LocY and Height.
            var locYCenter = System.Math.Truncate((minLocY + maxLocY) / 2);
            foreach (var item in seletedItems)
            {
                item.Ctrl.LocY = locYCenter - System.Math.Truncate(item.Ctrl.Height / 2);
            }
        }
    }
}
