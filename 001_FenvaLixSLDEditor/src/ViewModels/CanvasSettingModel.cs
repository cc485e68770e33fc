/*
 * Holds the canvas grid settings that a settings popup edits: the grid size, whether the grid
 * shows, whether outlines show, and the popup's own visibility. Each setter goes through
 * SetProperty, which raises PropertyChanged only when the value actually differs. A listener keyed
 * on these property names therefore reacts to real changes only. The three option lists pair
 * display text with the value to store, for combo boxes to bind against.
 */
using FenvaLix.SLDEditor.Models;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

using System.Windows.Threading;
using Microsoft.Toolkit.Mvvm.ComponentModel;
using Microsoft.Toolkit.Mvvm.Input;

namespace FenvaLix.SLDEditor.ViewModels
{
    public class CanvasSettingModel : ObservableObject
    {
        #region - private variable -

        private double _latticeSize;
        private VisibleType _latticeEnable;
        private VisibleType _outlineEnable;
        private Visibility _viewVisibility;

        #endregion

        #region - public variables -

        /// <summary>
        /// The key is the text shown, and the value is the number or enum member written back to
        /// the matching property.
        /// </summary>
        public ObservableCollection<KeyValuePair<string, double>> LatticeSizeItems { get; set; }
        public ObservableCollection<KeyValuePair<string, VisibleType>> LatticeEnableItems { get; set; }
        public ObservableCollection<KeyValuePair<string, VisibleType>> OutlineItems { get; set; }

        public double LatticeSize
        {
            get
            {
                return this._latticeSize;
            }
            set
            {
                SetProperty(ref _latticeSize, value);
            }
        }
        public VisibleType LatticeEnable
        {
            get
            {
                return this._latticeEnable;
            }
            set
            {
                SetProperty(ref _latticeEnable, value);
            }
        }
        public VisibleType OutlineEnable
        {
            get
            {
                return this._outlineEnable;
            }
            set
            {
                SetProperty(ref _outlineEnable, value);
            }
        }

        public Visibility ViewVisibility
        {
            get
            {
                return this._viewVisibility;
            }
            set
            {
                SetProperty(ref _viewVisibility, value);
            }
        }


        #endregion

        #region - Commands -

        public IRelayCommand BtnClose_MouseDown { get; set; }
        public IRelayCommand Main_KeyDown { get; set; }

        #endregion

        #region - Constructor -

        public CanvasSettingModel()
        {
            // Offers sizes 10, 20 and 30; each key is the number formatted as text, so 20 becomes
            // "20".
            LatticeSizeItems = new ObservableCollection<KeyValuePair<string, double>>(new double[] { 10, 20, 30 }.Select(f => new KeyValuePair<string, double>(string.Format("{0}", f), f)));
            // Holds one pair per VisibleType member in declaration order, keyed by its name, so
            // Hide shows as "Hide". The outline list below is built the same way but as a separate
            // collection.
            LatticeEnableItems = new ObservableCollection<KeyValuePair<string, VisibleType>>(Enum.GetValues(typeof(VisibleType)).OfType<VisibleType>().Select(f => new KeyValuePair<string, VisibleType>(f.ToString(), f)));
            OutlineItems = new ObservableCollection<KeyValuePair<string, VisibleType>>(Enum.GetValues(typeof(VisibleType)).OfType<VisibleType>().Select(f => new KeyValuePair<string, VisibleType>(f.ToString(), f)));

            // Starts with the grid hidden, outlines visible, size 10 (the first offered size) and
            // the popup collapsed; a listener attached later sees these as current values, not as
            // changes.
            LatticeEnable = VisibleType.Hide;
            OutlineEnable = VisibleType.Visible;
            LatticeSize = 10;
            ViewVisibility = Visibility.Collapsed;
        }

        #endregion
    }
}
