/*
 * Snapshots the canvas's component models and puts a snapshot back onto the live canvas.
 * GetCanvasItems clones the model behind each SLDContentControl. SetCanvasItems matches snapshot
 * models to canvas items by Category plus Name. It removes unmatched items, lets matched ones take
 * the snapshot values through ReNewStuff, and hands the rest to CreateComponent.
 * OnlyCrateCanvasItems does only the creating step.
 */
using FenvaLix.SLDEditor.Models;
using FenvaLix.SLDEditor.Templates;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;

namespace FenvaLix.SLDEditor.Biz
{
    public static class RedoUndoExtention
    {
        public static List<object> GetCanvasItems(this ObservableCollection<ContentControl> it)
        {
            List<object> result = new List<object>();
            it.OfType<SLDContentControl>().ToList()
                .ForEach(f => result.Add(((IComponentConfig)f.Ctrl).Clone()));

            return result;
        }

        public static void SetCanvasItems(this ObservableCollection<ContentControl> it, List<object> newItems, Action<AStuffComponent> CreateComponent, Action CheckSeletedItem, bool isGuidanceVisible)
        {
            // An item stays only if some snapshot model shares both its Category and Name.
            // ContentControls that are not SLDContentControl are never removed.
            List<SLDContentControl> itemsToRemove = it.OfType<SLDContentControl>().Where(f => !newItems.OfType<AStuffComponent>().Any(g => g.Category.Equals(f.Ctrl.Category) && g.Name.Equals(f.Ctrl.Name)))
                .ToList();

            // 1.remove the ones we don't need
            foreach (var remove in itemsToRemove)
            {
                it.Remove(remove);
            }

            // 2.then update and add
            foreach (var item in newItems.OfType<AStuffComponent>())
            {
                List<bool> ret = it.OfType<SLDContentControl>()
                    .Where(f => item.Category.Equals(f.Ctrl.Category) && item.Name.Equals(f.Ctrl.Name))
                    .Select(f => ((IComponentConfig)f.Ctrl).ReNewStuff(item, isGuidanceVisible)).ToList();

                // When no canvas item matched, the snapshot model is cloned rather than passed on.
                // AdjustLocation moves the clone before CreateComponent receives it.
                if (ret == null || ret.Count == 0)
                {
                    var copy = (AStuffComponent)((IComponentConfig)item).Clone();
                    copy.AdjustLocation();
                    CreateComponent(copy);
                }
            }

            CheckSeletedItem?.Invoke();
        }

        public static void OnlyCrateCanvasItems(this ObservableCollection<ContentControl> it, List<object> newItems, Action<AStuffComponent> CreateComponent, Action CheckSeletedItem = null)
        {
            foreach (var item in newItems.OfType<AStuffComponent>())
            {
                var copy = (AStuffComponent)((IComponentConfig)item).Clone();
                copy.AdjustLocation();
                CreateComponent(copy);
            }

            CheckSeletedItem?.Invoke();
        }

        

        /// <summary>
        /// Only symbols, labels and data labels are moved, each by half its size on each axis: a 40
        /// by 20 symbol at (100, 50) becomes (120, 60). Other component types keep their location.
        /// </summary>
        public static void AdjustLocation(this AStuffComponent it)
        {
            switch (it)
            {
                case StuffSymbol _:
                case StuffLabel _:
                case StuffDataLabel _:
                    break;
                default:
                    return;
            }

            it.LocX += it.Width / 2;
            it.LocY += it.Height / 2;
        }
    }
}
