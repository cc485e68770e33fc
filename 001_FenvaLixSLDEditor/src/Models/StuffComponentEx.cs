using System;
using System.ComponentModel;
using FenvaLix.SLDEditor.Templates;

namespace FenvaLix.SLDEditor.Models
{
    /// <summary>
    /// The copying every kind of component shares for IComponentConfig.Clone and ReNewStuff.
    /// </summary>
    internal static class StuffComponentEx
    {
        /// <summary>
        /// Copies the shared state into copy, a new component of the same kind. MinWidth goes
        /// before Width so the clamp uses it, and the canvas goes last so no limit applies while
        /// copying. VisibleObject is not copied: a WPF element can have one parent only.
        /// </summary>
        internal static T CopyStuff<T>(this AStuffComponent it, T copy) where T : AStuffComponent
        {
            copy.Content = (ImageTextButton)it.Content?.Clone();
            copy.OrignName = it.OrignName;
            copy.Seq = it.Seq;
            copy.Category = it.Category;
            copy.MinWidth = it.MinWidth;
            copy.GuidanceVisible = it.GuidanceVisible;
            copy.LatticeMoveSize = it.LatticeMoveSize;
            SetPlace(copy, it);
            copy.ParentsCanvas = it.ParentsCanvas;
            return copy;
        }

        /// <summary>
        /// Takes place, size and angle from source, then the kind's own state through copyOwn. The
        /// snapshot was valid on the canvas, so the canvas limits are lifted meanwhile: otherwise a
        /// move plus a resize could be refused in one order or the other. Changes are counted from
        /// PropertyChanged, which SetProperty raises only for a new value.
        /// </summary>
        internal static bool RenewStuff(this AStuffComponent it, AStuffComponent source, bool isGuidanceVisible, Action copyOwn)
        {
            var canvas = it.ParentsCanvas;
            int changes = 0;
            PropertyChangedEventHandler count = (s, e) => changes++;

            it.ParentsCanvas = null;
            it.PropertyChanged += count;
            SetPlace(it, source);
            it.GuidanceVisible = isGuidanceVisible;
            copyOwn();
            it.PropertyChanged -= count;
            it.ParentsCanvas = canvas;
            return changes > 0;
        }

        private static void SetPlace(AStuffComponent to, AStuffComponent from)
        {
            to.Width = from.Width;
            to.Height = from.Height;
            to.LocX = from.LocX;
            to.LocY = from.LocY;
            to.Angle = from.Angle;
        }
    }
}
