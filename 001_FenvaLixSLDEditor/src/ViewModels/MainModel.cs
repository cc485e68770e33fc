/*
 * Drives the editor's main window: it owns the canvas item list, whose first entry is a
 * MultiSelectArea, the selected SLDContentControl list, an undo/redo history and a copy buffer.
 * The constructor resolves the component, settings, canvas-settings and guide view-models from
 * App.Services and sets defaults before subscribing to its own change events, so those defaults
 * skip the handlers. A canvas-settings change is first copied into LatticeMoveSize,
 * CanvasLatticeVisible or GudianceVisible. The resulting PropertyChanged on this model then pushes
 * the value on to ViewPort, ViewBox and every SLDContentControl's Ctrl. Dispose resets the
 * document to an empty canvas instead of releasing the object.
 */
using FenvaLix.SLDEditor.Biz;
using FenvaLix.SLDEditor.Menu;
using FenvaLix.SLDEditor.Models;
using FenvaLix.SLDEditor.Templates;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

using System.Windows.Threading;
using Microsoft.Extensions.DependencyInjection;

using A7300SLDResources.Templates;
using Microsoft.Toolkit.Mvvm.ComponentModel;
using Microsoft.Toolkit.Mvvm.Input;
using A7300SLDResources;

namespace FenvaLix.SLDEditor.ViewModels
{
    public class MainModel : ObservableObject, IDisposable
    {
        #region Member Variables

        #region - private variables -

        private string _mainTitle;
        MenuConfigHeader _menuItem;
        private SLDSettingViewModel _settingView;
        private CanvasSettingViewModel _canvasSettingView;
        private GuideViewModel _guideView;
        private ComponentViewModel _componentView;
        private MenuType _menuState;

        /// <summary>
        /// This is the item with main focus; the changing handler clears IsMainFocused on the
        /// outgoing item and the changed handler sets it on the new one.
        /// </summary>
        private SLDContentControl _selectedItem;
        private Visibility _settingViewVisible;
        private Visibility _canvasLatticeVisible;
        private MultiSelectArea _selectableArea;
        /// <summary>
        /// Grid step, which defaults to 10 and follows the canvas-settings size; ViewPort and
        /// ViewBox are recomputed from it on each change.
        /// </summary>
        private double _latticeMoveSize;

        private Rect _viewPort;
        private Rect _viewBox;

        private bool _gudianceVisible;
        private bool _canvasSettingViewVisible;
        private string _ipAddress;

        private bool _isConnected = false;
        #endregion

        #region - public variables -

        /// <summary>
        /// Typed as ContentControl so the MultiSelectArea and the SLDContentControl items share one
        /// list; every pass over drawing items filters with OfType&lt;SLDContentControl&gt;.
        /// </summary>
        public ObservableCollection<ContentControl> CanvasItems { get; set; }
        /// <summary>
        /// The same instance is handed to SettingView in the constructor, so adding or removing
        /// items here is seen there without copying.
        /// </summary>
        public ObservableCollection<SLDContentControl> SelectedItems { get; set; }
        public ObservableCollection<KeyValuePair<string, double>> LatticeSizeItems { get; set; }
        /// <summary>
        /// Dispose swaps in a fresh instance, so a reference to the history taken earlier keeps
        /// pointing at the old one.
        /// </summary>
        public RedoUndoHandler<List<object>> BizRedoUndo { get; set; }
        public List<object> CopiedItems { get; set; }
       
        #endregion

        #region - public Virtual variable -

        public string MainTitle
        {
            get
            {
                return _mainTitle;
            }
            set
            {
                SetProperty(ref _mainTitle, value);
            }
        }

        public MenuConfigHeader MenuItem
        {
            get
            {
                return _menuItem;
            }
            set
            {
                SetProperty(ref _menuItem, value);
            }
        }

        public SLDSettingViewModel SettingView
        {
            get
            {
                return _settingView;
            }
            set
            {
                SetProperty(ref _settingView, value);
            }
        }

        public CanvasSettingViewModel CanvasSettingView
        {
            get
            {
                return _canvasSettingView;
            }
            set
            {
                SetProperty(ref _canvasSettingView, value);
            }
        }

        public GuideViewModel GuideView
        {
            get
            {
                return _guideView;
            }
            set
            {
                SetProperty(ref _guideView, value);
            }
        }

        public ComponentViewModel ComponentView
        {
            get
            {
                return _componentView;
            }
            set
            {
                SetProperty(ref _componentView, value);
            }
        }

        //메뉴바의 상태를 바인딩 하기 위함 - 일반,그리기,캡쳐
        public MenuType MenuState
        {
            get
            {
                return _menuState;
            }
            set
            {
                SetProperty(ref _menuState, value);
            }
        }

        public SLDContentControl SelectedItem
        {
            get
            {
                return _selectedItem;
            }
            set
            {
                SetProperty(ref _selectedItem, value);
            }
        }

        public Visibility SettingViewVisible
        {
            get
            {
                return _settingViewVisible;
            }
            set
            {
                SetProperty(ref _settingViewVisible, value);
            }
        }

        public Visibility CanvasLatticeVisible
        {
            get
            {
                return _canvasLatticeVisible;
            }
            set
            {
                SetProperty(ref _canvasLatticeVisible, value);
            }
        }

        public MultiSelectArea SelectableArea
        {
            get
            {
                return _selectableArea;
            }
            set
            {
                SetProperty(ref _selectableArea, value);
            }
        }

        //격자 이동 단위
        public double LatticeMoveSize
        {
            get
            {
                return _latticeMoveSize;
            }
            set
            {
                SetProperty(ref _latticeMoveSize, value);
            }
        }
        public Rect ViewPort
        {
            get
            {
                return _viewPort;
            }
            set
            {
                SetProperty(ref _viewPort, value);
            }
        }

        public Rect ViewBox
        {
            get
            {
                return _viewBox;
            }
            set
            {
                SetProperty(ref _viewBox, value);
            }
        }

        public bool GudianceVisible
        {
            get
            {
                return _gudianceVisible;
            }
            set
            {
                SetProperty(ref _gudianceVisible, value);
            }
        }

        public bool CanvasSettingViewVisible {
            get
            {
                return _canvasSettingViewVisible;
            }
            set
            {
                SetProperty(ref _canvasSettingViewVisible, value);
            }
        }

        public string IpAddress
        {
            get
            {
                return _ipAddress;
            }
            set
            {
                SetProperty(ref _ipAddress, value);
            }
        }

        public bool IsConnected
        {
            get
            {
                return _isConnected;
            }
            set
            {
                SetProperty(ref _isConnected, value);
            }
        }
        #endregion

        #endregion

        #region Commands
        public IRelayCommand BtnSave_Click { get; set; }
        public IRelayCommand BtnExport_Click { get; set; }
        public IRelayCommand BtnRefresh_Click { get; set; }
        public IRelayCommand BtnLoad_Click { get; set; }
        public IRelayCommand BtnImport_Click { get; set; }
        public IRelayCommand BtnCanvasSetting_Click { get; set; }
        public IRelayCommand MainCanvas_Drop { get; set; }
        public IRelayCommand MainCanvas_MouseDown { get; set; }
        public IRelayCommand MainCanvas_MouseMove { get; set; }
        public IRelayCommand MainCanvas_PreviewMouseUp { get; set; }
        public IRelayCommand MainCanvas_MouseUp { get; set; }
        public IRelayCommand Main_KeyDown { get; set; }
        public IRelayCommand Main_MouseUp { get; set; }
        public IRelayCommand Main_MouseMove { get; set; }
        public IRelayCommand BtnCanvasSetting_CheckedChanged { get; set; }
        public IRelayCommand PopupCanvasSetting_Closed { get; set; }
        #endregion

        #region ViewModel Constructor

        public MainModel()
        {
            MainTitle = "7300 SLD Editor";
            CanvasItems = new ObservableCollection<ContentControl>();

            // The selection area is added first and survives Dispose, which removes every item
            // whose exact type is not MultiSelectArea.
            SelectableArea = new MultiSelectArea();
            CanvasItems.Add(SelectableArea);

            MenuState = MenuType.Normal;
            BizRedoUndo = new RedoUndoHandler<List<object>>();
            // The history starts with one empty list as its baseline state; Dispose seeds its new
            // history the same way.
            BizRedoUndo.AddState(new List<object>());
            CopiedItems = new List<object>();
            SelectedItems = new ObservableCollection<SLDContentControl>();
            LatticeSizeItems = new ObservableCollection<KeyValuePair<string, double>>();

            // These are the same 10, 20 and 30 choices the canvas-settings model offers, keyed
            // "10", "20" and "30".
            new double[] { 10, 20, 30 }.Select(f => new KeyValuePair<string, double>(string.Format("{0}", f), f)).ToList().ForEach(f => LatticeSizeItems.Add(f));

            // GetService returns null for an unregistered type, and the as-cast yields null on a
            // type mismatch. SettingView and CanvasSettingView are dereferenced below, so either
            // case throws NullReferenceException inside this constructor.
            ComponentView = App.Services.GetService(typeof(ComponentViewModel)) as ComponentViewModel;
            SettingView = App.Services.GetService(typeof(SLDSettingViewModel)) as SLDSettingViewModel;
            CanvasSettingViewVisible = false;
            SettingView.SetSeletedItem(SelectedItems);
            CanvasSettingView = App.Services.GetService(typeof(CanvasSettingViewModel)) as CanvasSettingViewModel;
            // The canvas-settings view signals its own close through this event, which only turns
            // the popup flag off.
            CanvasSettingView.CallFormClose += (ss, ee) =>
            {
                CanvasSettingViewVisible = false;
            };
            GuideView = App.Services.GetService(typeof(GuideViewModel)) as GuideViewModel;
            MenuItem = new MenuConfigHeader();
            SettingViewVisible = Visibility.Collapsed;
            CanvasLatticeVisible = Visibility.Collapsed;
            GudianceVisible = true;
            LatticeMoveSize = 10;
            // Set directly because the change handlers are attached later. With the default of 10
            // this gives ViewPort (1,1,10,10) and ViewBox (25,25,0,0), since 30 − 10/2 = 25.
            ViewPort = new Rect(1, 1, LatticeMoveSize, LatticeMoveSize);
            ViewBox = new Rect(30 - LatticeMoveSize /2,30 - LatticeMoveSize / 2, 0, 0);

            // Subscribed after all defaults are set, so the assignments above do not pass through
            // these handlers.
            PropertyChanged += MainModel_PropertyChanged;
            PropertyChanging += MainModel_PropertyChanging;
            // Listens on the canvas-settings model so that popup edits reach this model.
            CanvasSettingView.ModelItems.PropertyChanged += CanvasSettingView_PropertyChanged;
        }

        /// <summary>
        /// Translates popup settings into this model's properties; any property other than the
        /// three named is ignored.
        /// </summary>
        private void CanvasSettingView_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(CanvasSettingView.ModelItems.LatticeSize):
                    LatticeMoveSize = CanvasSettingView.ModelItems.LatticeSize;
                    break;
                case nameof(CanvasSettingView.ModelItems.LatticeEnable):
                    // Only VisibleType.Visible shows the grid; any other member collapses it.
                    CanvasLatticeVisible = CanvasSettingView.ModelItems.LatticeEnable != VisibleType.Visible ? Visibility.Collapsed : Visibility.Visible;
                    break;
                case nameof(CanvasSettingView.ModelItems.OutlineEnable):
                    // Outlines show only for VisibleType.Visible.
                    GudianceVisible = CanvasSettingView.ModelItems.OutlineEnable == VisibleType.Visible ? true : false;
                    break;
            }
        }

        /// <summary>
        /// PropertyChanging fires before the field is written, so SelectedItem still returns the
        /// outgoing item here. SetProperty raises nothing when the new value equals the old one, so
        /// reselecting the same item leaves its focus flag set.
        /// </summary>
        private void MainModel_PropertyChanging(object sender, PropertyChangingEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(SelectedItem):
                    if (SelectedItem != null)
                        SelectedItem.IsMainFocused = false;
                    break;
            }
        }

        #endregion

        #region EventHandlers


        private void MainModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(MenuState):
                    // Copies the menu mode to the component view only when the two differ.
                    if (ComponentView.ModelItem.MenuState != MenuState)
                        ComponentView.ModelItem.MenuState = MenuState;

                    //메뉴 상태가 변경된 경우 SettingView에서 SettingControl[] 메뉴를 가리기 위해 MainCanvas에 선택된거 다 풀기
                    if (MenuState != MenuType.Normal)
                    {
                        // Clearing first means SetUnSelectdItems finds no items to keep, so every
                        // drawing item on the canvas gets IsSelected false.
                        SelectedItems.Clear();
                        SetUnSelectdItems();
                    }
                    break;

                case nameof(SelectedItem):
                    if (SelectedItem != null)
                        SelectedItem.IsMainFocused = true;
                    break;

                case nameof(LatticeMoveSize):
                    // Size 20 gives ViewPort (1,1,20,20) and ViewBox (20,20,0,0); size 30 gives
                    // (1,1,30,30) and (15,15,0,0).
                    ViewPort = new Rect(1, 1, LatticeMoveSize, LatticeMoveSize);
                    ViewBox = new Rect(30 - LatticeMoveSize / 2, 30 - LatticeMoveSize / 2, 0, 0);
                    if (CanvasItems.Count > 0)
                        CanvasItems.OfType<SLDContentControl>().Select(f => f.Ctrl.LatticeMoveSize = LatticeMoveSize).ToList();
                    break;

                case nameof(GudianceVisible):
                    // Uses the same forcing pattern, so each drawing item's Ctrl gets the current
                    // outline flag.
                    CanvasItems.OfType<SLDContentControl>().Select(f => f.Ctrl.GuidanceVisible = GudianceVisible).ToList();
                    break;
            }
        }

        #endregion

        #region Method


        /// <summary>
        /// Deselects every drawing item not found in SelectedItems, matched by Equals; items in the
        /// list are left as they are and are not set to selected.
        /// </summary>
        public void SetUnSelectdItems()
        {
            CanvasItems.OfType<SLDContentControl>().Where(f => !SelectedItems.Any(g => g.Equals(f))).Select(f => f.IsSelected = false).ToList();
        }

        /// <summary>
        /// Rebuilds the selection from scratch: after the clear, each drawing item is marked
        /// selected and added, so SelectedItems raises one change notification per item.
        /// </summary>
        public void SetAllSelectd()
        {
            SelectedItems.Clear();
            foreach (SLDContentControl item in CanvasItems.OfType<SLDContentControl>())
            {
                item.IsSelected = true;
                SelectedItems.Add(item);
            }
        }

        #endregion

        #region IDisposable Support

        public void Dispose()
        {
            // Copies to a list first because removing from CanvasItems while enumerating it would
            // throw. The exact-type test keeps only MultiSelectArea itself, not a subclass of it.
            List<ContentControl> list = CanvasItems.Where(f => f.GetType() != typeof(MultiSelectArea)).ToList();

            foreach (ContentControl item in list)
            {
                CanvasItems.Remove(item);
            }

            // Asks any view bound to CanvasItems to re-read the collection after the removals.
            CollectionViewSource.GetDefaultView(CanvasItems).Refresh();
            // Setting null raises the changing handler, which clears the focus flag on the
            // previous item.
            SelectedItem = null;
            SelectedItems.Clear();
            // Resets the history to the same one-state baseline the constructor sets; the
            // connection fields go back to empty and false.
            BizRedoUndo = new RedoUndoHandler<List<object>>();
            BizRedoUndo.AddState(new List<object>());
            IpAddress = string.Empty;
            IsConnected = false;
        }


        #endregion
    }
}
