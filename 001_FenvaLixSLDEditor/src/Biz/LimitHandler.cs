/*
 * Extension checks that return true when a proposed position or size would put a component outside
 * its parent ItemsControl's width or height.
 */
using FenvaLix.SLDEditor.Models;
using System.Windows.Controls;

namespace FenvaLix.SLDEditor.Biz
{
    public static class LimitHandler
    {
        /// <summary>
        /// IsChangedLocation picks what value means: when true it is the new X, checked with the
        /// current width; when false it is the new width, checked at the current X. A missing
        /// component, or a parent that is not an ItemsControl, counts as over the limit. Example: X
        /// 90 and width 20 on a 100-wide canvas gives true.
        /// </summary>
        public static bool LeftWidthOverLimit(this AStuffComponent it, double value, bool IsChangedLocation)
        {
            if (it == null || it.ParentsCanvas == null)
                return true;

            var canvas = it.ParentsCanvas as ItemsControl;
            if (canvas == null)
                return true;

            var x = IsChangedLocation ? value : it.LocX;
            var width = IsChangedLocation ? it.Width : value;
            if (x < 0 || x + width > canvas.Width)
                return true;

            return false;
        }

        /// <summary>
        /// This applies the same rule on the vertical axis, with LocY, Height and the canvas
        /// Height.
        /// </summary>
        public static bool TopHeightOverLimit(this AStuffComponent it, double value, bool IsChangedLocation)
        {
            if (it == null || it.ParentsCanvas == null)
                return true;

            var canvas = it.ParentsCanvas as ItemsControl;
            if (canvas == null)
                return true;

            var y = IsChangedLocation ? value : it.LocY;
            var height = IsChangedLocation ? it.Height : value;
            if (y < 0 || y + height > canvas.Height)
                return true;

            return false;
        }
    }
}
