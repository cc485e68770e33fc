/*
 * Runs the single-line-diagram editor: commands stored on MainModel route canvas, window, key and
 * guide-panel events into handlers that create, select, move, resize and delete SLDContentControl
 * items in ModelItem.CanvasItems. After an edit, SaveActionState snapshots the whole canvas into
 * BizRedoUndo, and undo/redo rebuild the canvas from those snapshots. ModbusService events load
 * the layout XML from a device or save it back. Device events are marshalled onto the UI
 * dispatcher before they touch the model. XmlHandler export and import keep a local copy of the
 * same XML.
 */
using System; 
using System.Collections.Generic; 
using System.Linq; 
using Microsoft.Extensions.DependencyInjection; 

using System.ComponentModel; 
using System.Collections.ObjectModel; 
using System.Windows; 
using System.Windows.Input; 
using System.Windows.Controls; 
using System.Windows.Controls.Primitives; 

using Microsoft.Toolkit.Mvvm.ComponentModel; 
using Microsoft.Toolkit.Mvvm.Input; 
using Microsoft.Toolkit.Mvvm.Messaging; 
 
using FenvaLix.SLDEditor; 
using FenvaLix.SLDEditor.Models; 
using FenvaLix.SLDEditor.Services; 
using FenvaLix.SLDEditor.Biz; 
using FenvaLix.SLDEditor.Templates; 
    
using A7300SLDResources.Util; 
using A7300SLDResources.Controls; 
 
namespace FenvaLix.SLDEditor.ViewModels 
{ 
    /// <summary>
    /// Receives StuffMessage values through the inherited Messenger, and disposes both the model
    /// and the Modbus service in Dispose.
    /// </summary>
    public class MainViewModel : ObservableRecipient, IDisposable 
    { 
        MainModel _modelItem; 
 
        public MainModel ModelItem 
        { 
            get => _modelItem; 
            set => SetProperty(ref _modelItem, value); 
        } 

        #region _Variables... 
        /// <summary>
        /// Press location, rounded to whole pixels by GetLocation; line drawing starts here and is
        /// measured from here.
        /// </summary>
        Point _startPoint; 
 
        /// <summary>
        /// One-shot flag that MainCanvas_MouseUp consumes: set when a press, line release or area
        /// selection has just produced a selection, so the matching mouse-up does not clear it.
        /// </summary>
        bool _isCreatingComponent = false; 
        /// <summary>
        /// True between the "Edit" message and a "Complete" or "NotChanged" message. It blocks
        /// arrow moves, and while the setting view is visible it also blocks Delete, copy, paste
        /// and select-all.
        /// </summary>
        bool _isControlEdit = false; 
        /// <summary>
        /// The first canvas seen by MainCanvas_MouseDown; it is set once and kept, and Main_MouseUp
        /// uses it to test whether a release happened outside the canvas.
        /// </summary>
        object _itemControl = null; 
 
        /// <summary>
        /// Temporary line preview that exists only while a line is being drawn; null otherwise.
        /// </summary>
        public LineComponentHandler LineCtrl = null; 
 
        ZindexHandler _zindexHandler = new ZindexHandler(); 
        AlignHandler _alignHandler = new AlignHandler(); 
 
        public IDialogService UMessageBox = null; 
        public IModbusService ModbusManager = null; 
        #endregion _Variables... 

        #region _delegates...  
        /// <summary>
        /// Wiring order: the model and its commands come first, then the guide actions, messenger,
        /// area-selection and Modbus handlers. InitIpAddress is called last, so any event it raises
        /// finds every handler attached.
        /// </summary>
        public MainViewModel(IModbusService modbus, IDialogService dialog) 
        {
            UMessageBox = dialog; 
            ModbusManager = modbus; 

            ModelItem = new MainModel(); 

            ModelItem.BtnSave_Click = new RelayCommand<object>(BtnSave_Click); 
            ModelItem.BtnLoad_Click = new RelayCommand<object>(BtnLoad_Click); 
            ModelItem.BtnExport_Click = new RelayCommand<object>(BtnExport_Click); 
            ModelItem.BtnRefresh_Click = new RelayCommand<object>(BtnRefresh_Click); 
            ModelItem.BtnImport_Click = new RelayCommand<object>(BtnImport_Click); 
            ModelItem.BtnCanvasSetting_Click = new RelayCommand<object>(BtnCanvasSetting_Click); 
 
            ModelItem.MainCanvas_Drop = new RelayCommand<object>(MainCanvas_Drop); 
            ModelItem.MainCanvas_MouseDown = new RelayCommand<object>(MainCanvas_MouseDown); 
            ModelItem.MainCanvas_MouseMove = new RelayCommand<object>(MainCanvas_MouseMove); 
            ModelItem.MainCanvas_PreviewMouseUp = new RelayCommand<object>(MainCanvas_PreviewMouseUp); 
            ModelItem.MainCanvas_MouseUp = new RelayCommand<object>(MainCanvas_MouseUp); 
 
            ModelItem.Main_KeyDown = new RelayCommand<object>(Main_KeyDown); 
            ModelItem.Main_MouseUp = new RelayCommand<object>(Main_MouseUp); 
            ModelItem.Main_MouseMove = new RelayCommand<object>(Main_MouseMove); 
 
            ModelItem.BtnCanvasSetting_CheckedChanged = new RelayCommand<object>(BtnCanvasSetting_CheckedChanged); 
            ModelItem.PopupCanvasSetting_Closed = new RelayCommand<object>(PopupCanvasSetting_Closed); 

            // Copy, paste, undo and redo map directly to their actions. The four Pos cases reorder
            // z-index over all SLDContentControl items, and every other GuideType is treated as an
            // alignment of the selection.
            ModelItem.GuideView.GuideAction += (ss, type) => 
            { 
                switch (type) 
                { 
                    case GuideType.Copy: 
                        CopyAction(); 
                        break; 
                    case GuideType.Paste: 
                        PasteAction(); 
                        break; 
                    case GuideType.Undo: 
                        UndoAction(); 
                        break; 
                    case GuideType.Redo: 
                        RedoAction(); 
                        break; 
                    case GuideType.PosForward: 
                    case GuideType.PosBackward: 
                    case GuideType.PosFront: 
                    case GuideType.PosBack: 
                        _zindexHandler.ZindexAction(ModelItem.CanvasItems.OfType<SLDContentControl>().ToList(), ModelItem.SelectedItems.ToList(), ModelItem.SelectedItem, type); 
                        // False keeps CopiedItems, so a reorder or align does not empty the paste
                        // buffer.
                        SaveActionState(false); 
                        break; 
                    default: 
                        _alignHandler.AlignAction(ModelItem.SelectedItems.ToList(), type); 
                        SaveActionState(false); 
                        break; 
                } 
            }; 
 
            // A MenuType value switches the editing mode. A string value reports the setting
            // editor's state and drives _isControlEdit.
            Messenger.Register<StuffMessage>(this, new MessageHandler<object, StuffMessage> ((recipient, args) => 
            { 
                switch (args.Value) 
                { 
                    case MenuType type: 
                        // An unchanged mode is ignored.
                        if (ModelItem.MenuState.Equals(type))  
                            break; 
                        ModelItem.MenuState = type;                    
                        break; 
                    case string str: 
                        switch (str) 
                        { 
                            case "Complete": 
                                // A finished property edit becomes an undo step, and the paste
                                // buffer is cleared, before key handling is re-enabled.
                                SaveActionState(); 
                                _isControlEdit = false; 
                                break;  
                            case "Edit": 
                                _isControlEdit = true; 
                                break; 
                            case "NotChanged": 
                                _isControlEdit = false; 
                                break; 
                        } 
                        break; 
                } 
            })); 

            // Fires when a rubber-band selection ends. The flag stops the following
            // MainCanvas_MouseUp from clearing the items just selected.
            ModelItem.SelectableArea.GetIncludedCtrl += (ss, ee) => 
            { 
                CheckInnerItems(); 
                _isCreatingComponent = true; 
            }; 
 
            // The SaveResponse handler below takes no action.
            ModbusManager.LoadResponse += ModbusManager_LoadResponse; 
            ModbusManager.SaveResponse += (ss, ee) => 
            { 
                if (ss is ModbusService ms)  
                { 
                } 
            }; 
          
            // Handles address and connection changes from the service and decides whether to
            // reload the device layout, asking first where the current canvas might be
            // overwritten.
            ModbusManager.IpAddressChanged += (ss, ee) => 
            { 
                if (ss is ModbusService ms) 
                { 
                    bool isEmpty = String.IsNullOrWhiteSpace(ModelItem.IpAddress);
 
                    Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action (()  => 
                    {
                        // Same device but the connection has just dropped: only the flag is
                        // updated and a warning shown, with no reload.
                        if (ModelItem.IpAddress == ms.IpAddress && ModelItem.IsConnected && !ms.IsConnected) 
                        { 
                            ModelItem.IsConnected = ms.IsConnected; 
 
                            UMessageBox.ShowMessage(_Extention.MESSAGE_WARNING_CONNECTION, _Extention.CAPTION_WARNING, EDialogHostType.ShowDialog, EMessagePopUpIconType.Warnig, EMessagePopUpBoxType.Confirm); 
                            return; 
                        } 
                        else 
                        { 
                            // Nothing changed, so nothing to do.
                            if (ModelItem.IpAddress == ms.IpAddress && ModelItem.IsConnected == ms.IsConnected) 
                                return; 
                        } 
 
                        ModelItem.IpAddress = ms.IpAddress; 
                        ModelItem.IsConnected = ms.IsConnected; 
 
                        // An address was already known, so this is a switch. When disconnected,
                        // the Confirm box reloads on close whatever the answer. When connected,
                        // YesNo reloads only on Yes.
                        if (!isEmpty)
                        { 
                            if (ms.IsConnected == false) 
                            { 
                                UMessageBox.ShowMessage(_Extention.MESSAGE_INFO_IPCHANGED, _Extention.CAPTION_INFO, EDialogHostType.ShowDialog, EMessagePopUpIconType.Information, EMessagePopUpBoxType.Confirm, msg => ms.LoadSldXml()); 
                            } 
                            else
                            {
                                UMessageBox.ShowMessage(_Extention.MESSAGE_WARNING_IPCHANGED, _Extention.CAPTION_WARNING, EDialogHostType.ShowDialog, EMessagePopUpIconType.Warnig, EMessagePopUpBoxType.YesNo, msg => 
                                { 
                                    if (msg == true) 
                                        ms.LoadSldXml(); 
                                });
                            }
                        }
                        else 
                        { 
                            // First address. With a live connection and components already on the
                            // canvas, the user is asked before they are replaced. A null
                            // CanvasItems makes the comparison false.
                            if (ms.IsConnected == true && ModelItem.CanvasItems?.OfType<SLDContentControl>().Count() > 0) 
							{
                                UMessageBox.ShowMessage(_Extention.MESSAGE_WARNING_IPCHANGED, _Extention.CAPTION_WARNING, EDialogHostType.ShowDialog, EMessagePopUpIconType.Warnig, EMessagePopUpBoxType.YesNo, msg => 
                                { 
									if (msg == true) 
										ms.LoadSldXml(); 
                                });
							}
							else
							{
								// No components: load straight away, but only when connected.
								if (ms.IsConnected == false)
									return;
                            
								ms.LoadSldXml();
							}
                        } 
                    })); 
                } 
            }; 
             
            ModbusManager.InitIpAddress(); 
        } 
 
        /// <summary>
        /// The bool argument is not read. The target canvas is taken from MainWindow.Tag, and a
        /// missing canvas or missing SldXml leaves the editor unchanged.
        /// </summary>
        void ModbusManager_LoadResponse(object ss, bool ee) 
        { 
            if (ss is ModbusService ms) 
            { 
                App.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action (()  => 
                { 
                    var canvas = (App.Current.MainWindow).Tag as ItemsControl; 
 
                    if (canvas == null || ms.SldXml == null)
                        return; 

                    SetCanvasItems(ms.SldXml.Components, canvas); 
                    // The loaded layout becomes an undo state, and the paste buffer is cleared.
                    SaveActionState(); 
                }));  
            } 
        } 
        #endregion _delegates... 

        #region _Functions... 
        /// <summary>
        /// Saving needs a live connection and a Yes answer. The whole CanvasItems list is
        /// serialized into ModbusManager.SldXml before SaveSldXml sends it.
        /// </summary>
        void BtnSave_Click(object obj) 
        {
            if (!ModelItem.IsConnected) 
            { 
                UMessageBox.ShowMessage(_Extention.MESSAGE_WARNING_CONNECTION, _Extention.CAPTION_WARNING, EDialogHostType.ShowDialog, EMessagePopUpIconType.Warnig, EMessagePopUpBoxType.Confirm);
            }
            else 
            { 
                UMessageBox.ShowMessage(_Extention.MESSAGE_WARNING_APPLY, _Extention.CAPTION_WARNING, EDialogHostType.ShowDialog, EMessagePopUpIconType.Warnig, EMessagePopUpBoxType.YesNo, msg =>  
                {     
                    if (msg == false) 
                        return; 

                    ModbusManager.SldXml = XmlExtention.SaveXML(ModelItem.CanvasItems.ToList()); 
                    ModbusManager.SaveSldXml(); 
                }); 
            }          
        } 
 
        /// <summary>
        /// Three paths. Without a connection, only a warning is shown. With more than one canvas
        /// entry, an overwrite warning is shown. Otherwise a plain load prompt is shown. Both
        /// prompts call LoadSldXml only on Yes.
        /// </summary>
        void BtnLoad_Click(object obj) 
        {
            if (!ModelItem.IsConnected)  
            { 
                UMessageBox.ShowMessage(_Extention.MESSAGE_WARNING_CONNECTION, _Extention.CAPTION_WARNING, EDialogHostType.ShowDialog, EMessagePopUpIconType.Warnig, EMessagePopUpBoxType.Confirm); 
            } 
            else if (ModelItem.CanvasItems.Count > 1)  
            { 
                UMessageBox.ShowMessage(_Extention.MESSAGE_WARNING_EXIST_LOAD, _Extention.CAPTION_WARNING, EDialogHostType.ShowDialog, EMessagePopUpIconType.Warnig, EMessagePopUpBoxType.YesNo, arg => 
                { 
                    if (arg == true) ModbusManager.LoadSldXml(); 
                }); 
            } 
            else 
            { 
                UMessageBox.ShowMessage(_Extention.MESSAGE_WARNING_LOAD, _Extention.CAPTION_WARNING, EDialogHostType.ShowDialog, EMessagePopUpIconType.Warnig, EMessagePopUpBoxType.YesNo, arg => { if (arg == true) ModbusManager.LoadSldXml(); }); 
            } 
        }  
         
        /// <summary>
        /// Writes the canvas to XmlHandler without needing a connection. SaveActionState then adds
        /// an undo state even though the canvas is unchanged, and clears the paste buffer.
        /// </summary>
        void BtnExport_Click(object obj) 
        { 
            XmlHandler.Data = XmlExtention.SaveXML(ModelItem.CanvasItems.ToList()); 
            XmlHandler.SaveSettings(); 

            SaveActionState();
        } 
        
        void BtnRefresh_Click(object obj) 
        {
            ModbusManager.UpdateConnectionState(); 
        } 
        
        /// <summary>
        /// Only a Button source is accepted, because its Tag supplies the canvas that parsed
        /// components are attached to. When no data loads, the canvas stays as it is but a state is
        /// still recorded.
        /// </summary>
        void BtnImport_Click(object obj) 
        { 
            RoutedEventArgs args = obj as RoutedEventArgs; 
            if (args == null)  
                return; 
 
            if (args.Source is not Button btn) 
                return;
             
            XmlHandler.LoadSettings(); 
            if (XmlHandler.Data != null) 
            { 
                SetCanvasItems(XmlHandler.Data.Components, btn.Tag); 
            }              
            
            SaveActionState();
        } 
        
        void BtnCanvasSetting_Click(object obj) 
        { 
            // Flips between Visible and Collapsed; any other value becomes Visible.
            ModelItem.CanvasSettingView.ModelItems.ViewVisibility = ModelItem.CanvasSettingView.ModelItems.ViewVisibility == Visibility.Visible ? Visibility.Collapsed : Visibility.Visible; 
        } 
 
        /// <summary>
        /// Accepts only an AStuffComponent under the "Object" format, and only when Copy is
        /// allowed. The dropped object itself is positioned at the drop point and wrapped by
        /// CreateSLDComponent.
        /// </summary>
        void MainCanvas_Drop(object obj) 
        { 
            DragEventArgs dEvent = obj as DragEventArgs;  
            if (dEvent == null) 
                return;  
                  
            if (dEvent.Source is not ItemsControl ic) return; 
 
            if (dEvent.Data.GetData("Object") is AStuffComponent data)  
            { 
                if (dEvent.AllowedEffects.HasFlag(DragDropEffects.Copy)) 
                {
                    dEvent.Effects = DragDropEffects.Copy;
                    var pos = dEvent.GetPosition(ic);
                    data.LocY = pos.Y; 
                    data.LocX = pos.X; 
                    data.ParentsCanvas = ic;
 
                    CreateSLDComponent(data); 
 
                    ModelItem.MenuState = MenuType.Normal; 
                    SaveActionState(); 
                }
            } 
        } 
 
        /// <summary>
        /// Only events whose Source is an ItemsControl are handled. What a press does depends on
        /// MenuState: Line starts a preview, Symbol places the component chosen in ComponentView,
        /// and Normal starts a rubber band.
        /// </summary>
        void MainCanvas_MouseDown(object obj) 
        {   
            MouseButtonEventArgs args = obj as MouseButtonEventArgs; 
            if (args == null) 
                return; 
 
            if (args.Source == null) 
                return; 
                     
            if (args.Source is not ItemsControl ic) return; 
 
            if (_itemControl == null) 
                _itemControl = ic; 
 
            _startPoint = GetLocation(args, ic); 
 
            switch(ModelItem.MenuState) 
            { 
                case MenuType.Line: 
                    CreateLineComponent(_startPoint); 
                    break; 
                case MenuType.Symbol: 
                    var data = ModelItem.ComponentView.GetSelectedInfo(); 
                    // No chosen symbol leaves the mode as Symbol and records nothing.
                    if (data == null) return; 
                    data.LocY = _startPoint.Y; 
                    data.LocX = _startPoint.X; 
                    data.ParentsCanvas = ic;  
 
                    CreateSLDComponent(data);  
 
                    ModelItem.MenuState = MenuType.Normal; 
                    // Keeps the new symbol selected through the coming mouse-up.
                    _isCreatingComponent = true; 
 
                    SaveActionState(); 
                    break; 
                case MenuType.Normal: 
                    ModelItem.SelectableArea.DragAbleRectangle_MouseDown(ic, args); 
                    break; 
            } 
        } 
 
        /// <summary>
        /// Grows the preview line only in Line mode while the left button is held.
        /// </summary>
        void MainCanvas_MouseMove(object obj) 
        { 
            MouseEventArgs args = obj as MouseEventArgs; 
            if (args == null) 
                return;  
 
            if (args.Source == null) 
                return; 
 
            if (args.Source is not ItemsControl ic) return; 
 
            if (ModelItem.MenuState == MenuType.Line && args.LeftButton == MouseButtonState.Pressed && LineCtrl != null) 
            { 
                var pos = GetLocation(args, ic); 

                // Moves closer than 8 px to the start are ignored. From (100,100), a move to
                // (105,104) is about 6.4 px and is skipped, while (108,100) is exactly 8 px and
                // draws.
                if (Point.Subtract(pos, _startPoint).Length < 8)
                    return; 
 
                LineCtrl.DrawLineComponent(_startPoint, pos, ic); 
            } 
        } 
 
        /// <summary>
        /// Window-level release. The rubber band is always ended, and a line in progress is
        /// cancelled only when the pointer is released outside the canvas.
        /// </summary>
        void Main_MouseUp(object obj) 
        { 
            MouseButtonEventArgs args = obj as MouseButtonEventArgs; 
 
            if (args == null) 
                return; 
 
            ModelItem.SelectableArea.DragAbleRectangle_MouseUp(null, args); 
 
            ItemsControl ic; 
            if (LineCtrl == null || _itemControl == null || (ic = _itemControl as ItemsControl) == null) 
            { 
                // With no line in progress, the event is left unhandled so others still see it.
                args.Handled = false; 
                return; 
            } 
 
            var pos = args.GetPosition(ic); 
            // The bounds are inclusive. On an 800×600 canvas, a release at (800,600) counts as
            // inside and (810,300) as outside; an inside release is finished by
            // MainCanvas_PreviewMouseUp instead.
            if (pos.X >= 0 && pos.Y >= 0 && pos.X <= ic.ActualWidth && pos.Y <= ic.ActualHeight)  
                return; 
 
            ModelItem.MenuState = MenuType.Normal; 
            
            RemoveDrawingLine(); 
        } 
 
        /// <summary>
        /// Feeds window-wide moves to the rubber band, so the drag continues when the pointer
        /// leaves the canvas.
        /// </summary>
        void Main_MouseMove(object obj) 
        { 
            MouseEventArgs args = obj as MouseEventArgs; 
            if (args == null) 
                return;  
 
            if (ModelItem.MenuState == MenuType.Normal && args.LeftButton == MouseButtonState.Pressed) 
                ModelItem.SelectableArea.DragAbleRectangle_MouseMove(null, args); 
        } 
 
        /// <summary>
        /// Finishing a line sets _isCreatingComponent even when DrawLineComplete discards a short
        /// line. Either way the following MainCanvas_MouseUp does not clear the selection.
        /// </summary>
        void MainCanvas_PreviewMouseUp(object obj) 
        { 
            MouseButtonEventArgs args = obj as MouseButtonEventArgs; 
            if (args == null) 
                return; 
 
            if (args.Source == null) 
                return; 
 
            if (args.Source is not ItemsControl ic) return; 
             
            if (ModelItem.MenuState == MenuType.Line) 
            { 
                DrawLineComplete(ic); 
                ModelItem.MenuState = MenuType.Normal; 
                _isCreatingComponent = true; 
                SaveActionState(); 
            } 
        } 

        /// <summary>
        /// A release on an empty canvas clears the selection unless a component was just created or
        /// area-selected. In that case the flag is only reset.
        /// </summary>
        void MainCanvas_MouseUp(object obj) 
        { 
            MouseButtonEventArgs args = obj as MouseButtonEventArgs; 
            if (args == null) 
                return; 
 
            if (args.Source == null) 
                return; 
 
            if (args.Source is not ItemsControl ic) return; 
            
            if (_isCreatingComponent) _isCreatingComponent = false; else SetSelectedItem(null); 
             
            // Leaves the event unhandled so it keeps routing.
            args.Handled = false; 
        }
        
        /// <summary>
        /// Needs the canvas in MainWindow.Tag. Only the left Shift and left Ctrl keys are read as
        /// modifiers.
        /// </summary>
        void Main_KeyDown(object obj) 
        {
            KeyEventArgs args = obj as KeyEventArgs;  
            if (args == null) 
                return; 
 
            ItemsControl ic; 
            if ((ic = Application.Current.MainWindow.Tag as ItemsControl) == null) 
                return;  
 
            bool isLeftShift = (Keyboard.GetKeyStates(Key.LeftShift) & KeyStates.Down) > 0;  
            bool isLeftCtrl = (Keyboard.GetKeyStates(Key.LeftCtrl) & KeyStates.Down) > 0; 
 
            // Shift moves by the lattice step. For example, with LatticeMoveSize 10, Shift+Right
            // builds the offset (10,0), which AdjustMoveSize then snaps to the lattice.
            double moveSize = isLeftShift ? ModelItem.LatticeMoveSize : 1; 

            Point pos = new Point(0, 0); 
 
            switch (args.Key) 
            { 
                case Key.Delete: 
                    if (ModelItem.SelectedItems.Count == 0) 
                        return; 
 
                    // While a property is being edited in the visible setting view, Delete stays
                    // with the editor instead of removing components.
                    if (ModelItem.SettingViewVisible == Visibility.Visible && _isControlEdit) 
                        return; 
 
                    RemoveSelectedItems(); 
                    SaveActionState(); 
                    break; 
                // Cancels any line preview, returns to Normal mode, clears the selection and
                // empties the paste buffer.
                case Key.Escape:  
                    if (ModelItem.MenuState == MenuType.Line) 
                        RemoveDrawingLine(); 
                    
                    ModelItem.MenuState = MenuType.Normal;  
                             
                    Mouse.SetCursor(Cursors.Arrow); 
                    args.Handled = true; 
                    
                    SetSelectedItem(null); 
                    ModelItem.CopiedItems.Clear(); 
 
                    break; 
                case Key.C:                 //Ctrl + C  
                    if (isLeftCtrl == false) 
                        break;  
 
                    if (ModelItem.SettingViewVisible == Visibility.Visible && _isControlEdit) 
                        return; 
 
                    CopyAction(); 
                    
                    break; 
                case Key.V:                 //Ctrl + V  
                    if (isLeftCtrl == false) 
                        break;  
 
                    if (ModelItem.SettingViewVisible == Visibility.Visible && _isControlEdit) 
                        return; 

                    PasteAction();     
                    
                    break; 
                // Ctrl+Y and Ctrl+Shift+Z redo even while a property edit is in progress; no edit
                // guard applies.
                case Key.Y:                 //Ctrl + Y 

                    if (isLeftCtrl == false) 
                        break;  
                     
                    RedoAction();       
                    break; 
                case Key.Z:                 //Ctrl + Z, Ctrl + Shift + Z 
                    if (isLeftCtrl == false) 
                        break; 
 
                    if (isLeftShift) 
                        RedoAction(); 
                    else 
                        UndoAction(); 
                    break; 
                case Key.A:                 //Ctrl + A 
                    if (isLeftCtrl == false) 
                        break; 
 
                    if (ModelItem.SettingViewVisible == Visibility.Visible && _isControlEdit) 
                        return; 
 
                    // After select-all, the first selected item gets the setting view.
                    ModelItem.SetAllSelectd(); 
                    
                    if (ModelItem.SelectedItems.Count > 0) ShowSettingView(ModelItem.SelectedItems[0]); 
                    
                    break; 
                case Key.Down: 
                    if (ModelItem.SelectedItems.Count == 0) 
                        break; 
 
                    pos.Y += moveSize; 
                    // The edit check follows the offset, so during any property edit an arrow key
                    // does nothing, whether or not the setting view is visible.
                    if (_isControlEdit) return; 
 
                    MoveSelectedItem(pos, isLeftShift); 
                    SaveActionState(); 
                    break; 
                case Key.Up: 
                    if (ModelItem.SelectedItems.Count == 0) 
                        break; 
 
                    pos.Y -= moveSize; 
                    if (_isControlEdit) return; 
 
                    MoveSelectedItem(pos, isLeftShift); 
                    SaveActionState(); 
                    break; 
                case Key.Left: 
                    if (ModelItem.SelectedItems.Count == 0) 
                        break; 
 
                    pos.X -= moveSize; 
                    if (_isControlEdit) return; 
 
                    MoveSelectedItem(pos, isLeftShift); 
                    SaveActionState(); 
                    break; 
                case Key.Right: 
                    if (ModelItem.SelectedItems.Count == 0) 
                        break; 
 
                    pos.X += moveSize; 
                    if (_isControlEdit) return; 
 
                    MoveSelectedItem(pos, isLeftShift); 
                    SaveActionState(); 
                    break; 
            } 
        } 
 
        /// <summary>
        /// Returns the AStuffComponent entries of CopiedItems, ready to paste. Each is offset and
        /// renumbered against the items now on the canvas. Other entries are skipped.
        /// </summary>
        List<object> AdjustLocationCopyItem() 
        { 
            List<object> copyTempList = new List<object>(); 
 
            foreach (AStuffComponent item in ModelItem.CopiedItems.OfType<AStuffComponent>()) 
            { 
                // The item itself is changed, not a copy, so the offset and new Seq are
                // written straight onto the CopiedItems entries. Each paste therefore lands 15 px
                // further from the last one, for example 100 → 115 → 130.
                item.LocX = item.LocX + 15; 
                item.LocY = item.LocY + 15; 

                SetComponentNumber(item); 
 
                copyTempList.Add(item); 
            } 
            return copyTempList; 
        } 
 
        /// <summary>
        /// A null IsChecked counts as unchecked.
        /// </summary>
        void BtnCanvasSetting_CheckedChanged(object obj) 
        { 
            RoutedEventArgs args = obj as RoutedEventArgs; 
            if (args == null) 
                return; 
 
            if (args.Source is not ToggleButton tbtn) 
                return;  
 
            ModelItem.CanvasSettingViewVisible = tbtn.IsChecked == true; 
        } 
 
        /// <summary>
        /// Runs only once the popup is actually closed. The toggle is unchecked when the pointer
        /// lies outside its bounds. A pointer over the toggle leaves its state to the toggle's own
        /// click.
        /// </summary>
        void PopupCanvasSetting_Closed(object obj) 
        { 
            MouseEventArgs args = obj as MouseEventArgs; 
            if (args == null) 
                return; 
 
            if (args.Source is not FrameworkElement btn)  
                return; 
 
            if (btn.Parent is not Popup popup || popup.IsOpen == true)  
                return;  
 
            ToggleButton toggle; 
            if ((toggle = popup.Tag as ToggleButton) == null) 
                return; 
 
            Point pos = args.GetPosition(toggle); 
            if (pos.X < 0 || pos.X > toggle.ActualWidth || pos.Y < 0 || pos.Y > toggle.ActualHeight)  
                toggle.IsChecked = false;
        } 
 
        /// <summary>
        /// Redo does not add a history state; it replaces the canvas with the snapshot returned by
        /// BizRedoUndo.
        /// </summary>
        void RedoAction() 
        { 
            //저장된 사항 적용 
            if (ModelItem.BizRedoUndo.IsCanRedo == false) 
                return; 

            var li = ModelItem.BizRedoUndo.Redo(); 
 
            // The rebuild is bracketed by SettingView Start/StopRedoUndo, and the canvas is
            // rebuilt through the same CreateSLDComponent and SetAllUnSelected routines that
            // normal editing uses.
            ModelItem.SettingView.StartRedoUndo(); 

            RedoUndoExtention.SetCanvasItems(ModelItem.CanvasItems, li, CreateSLDComponent, SetAllUnSelected, ModelItem.GudianceVisible); 
            
            ModelItem.SettingView.StopRedoUndo(); 
        } 

        /// <summary>
        /// Mirrors RedoAction, moving the other way in the history.
        /// </summary>
        void UndoAction() 
        { 
            //저장된 사항 롤백 
            if (ModelItem.BizRedoUndo.IsCanUndo == false)  
                return; 
 
            var li = ModelItem.BizRedoUndo.Undo(); 

            ModelItem.SettingView.StartRedoUndo(); 

            RedoUndoExtention.SetCanvasItems(ModelItem.CanvasItems, li, CreateSLDComponent, SetAllUnSelected, ModelItem.GudianceVisible); 
 
            ModelItem.SettingView.StopRedoUndo(); 
        } 

        void CopyAction() 
        { 
            // The selection is wrapped in an ObservableCollection so the snapshot routine used for
            // CanvasItems can read it. The result replaces the paste buffer instead of adding to
            // it.
            var li = RedoUndoExtention.GetCanvasItems(new ObservableCollection<ContentControl>(ModelItem.SelectedItems)); 

            ModelItem.CopiedItems.Clear(); 
            ModelItem.CopiedItems.AddRange(li); 
        }

        /// <summary>
        /// Paste deselects everything and recreates the shifted copies. It records a state with
        /// false so the buffer survives for repeated pastes.
        /// </summary>
        void PasteAction() 
        { 
            var li = AdjustLocationCopyItem(); 

            SetAllUnSelected(); 

            RedoUndoExtention.OnlyCrateCanvasItems(ModelItem.CanvasItems, li, CreateSLDComponent); 
            
            SaveActionState(false); 
        } 

        /// <summary>
        /// Snapshots the full canvas as one undo step. By default it also empties the paste buffer,
        /// so after most edits Ctrl+V has nothing to paste until the next copy.
        /// </summary>
        void SaveActionState(bool isCopyItemClear = true) 
        { 
            var li = RedoUndoExtention.GetCanvasItems(ModelItem.CanvasItems); 
            
            ModelItem.BizRedoUndo.AddState(li); 
            
            if (isCopyItemClear) 
                ModelItem.CopiedItems.Clear(); 
        } 
 
        void RemoveDrawingLine() 
        { 
            RemoveTempLIneComponent(); 
            // Clearing LineCtrl ends drawing mode for MainCanvas_MouseMove and DrawLineComplete.
            LineCtrl = null; 
        } 
 
        /// <summary>
        /// Removes the selected controls from the canvas, then clears the selection and hides the
        /// setting view through SetSelectedItem(null).
        /// </summary>
        void RemoveSelectedItems() 
        { 
            foreach (SLDContentControl item in ModelItem.SelectedItems)  
            { 
                ModelItem.CanvasItems.Remove(item); 
            } 
 
            SetSelectedItem(null); 
        } 
 
        /// <summary>
        /// Only ModelItem.SelectedItem is repositioned here. IsMoveThumb is set before each
        /// coordinate that actually changes.
        /// </summary>
        void MoveSelectedItem(Point pos, bool isLeftShift) 
        { 
            if (ModelItem.SelectedItems.Count == 0 || ModelItem.SelectedItem == null)
                return;  
 
            var newPos = AdjustMoveSize(ModelItem.SelectedItem, pos, isLeftShift); 
 
            if (newPos.X != ModelItem.SelectedItem.Ctrl.LocX) 
            { 
                ModelItem.SelectedItem.Ctrl.IsMoveThumb = true; 
                ModelItem.SelectedItem.Ctrl.LocX = newPos.X;  
            } 
 
            if (newPos.Y != ModelItem.SelectedItem.Ctrl.LocY) 
            { 
                ModelItem.SelectedItem.Ctrl.IsMoveThumb = true; 
                ModelItem.SelectedItem.Ctrl.LocY = newPos.Y; 
            } 
        }

        /// <summary>
        /// Without Shift, the offset is added directly. With Shift, the target is rounded to the
        /// nearest lattice multiple: LocX 23 + 10 = 33, and 33/10 = 3.3 rounds to 3, giving 30.
        /// Math.Round rounds midpoints to even, so 25/10 = 2.5 gives 20.
        /// </summary>
        Point AdjustMoveSize(SLDContentControl sld, Point pos, bool isLeftShift) 
        { 
            if (isLeftShift == false) 
                return new Point(sld.Ctrl.LocX + pos.X, sld.Ctrl.LocY + pos.Y); 
 
            Double locX = Math.Round((sld.Ctrl.LocX + pos.X) / ModelItem.LatticeMoveSize, 0) * ModelItem.LatticeMoveSize; 
            Double locY = Math.Round((sld.Ctrl.LocY + pos.Y) / ModelItem.LatticeMoveSize, 0) * ModelItem.LatticeMoveSize; 
                     
            return new Point(locX, locY); 
        } 
 
        /// <summary>
        /// Wraps a component in an SLDContentControl, builds its setting items and hooks its focus,
        /// move and resize events. It also binds MenuState, assigns a sequence number, adds the
        /// control to the canvas and makes it the selection.
        /// </summary>
        public void CreateSLDComponent(AStuffComponent item) 
        { 
            item.LatticeMoveSize = ModelItem.LatticeMoveSize; 
            var sldControl = new SLDContentControl(item); 
            sldControl.SettingItems = SettingElement.CreateSettingItems(sldControl.Ctrl);

            sldControl.FocusChangedContentControl += (ss, ee) =>  
            { 
                if (ss is not SLDContentControl newItem) return; 
                SetSelectedItem(newItem); 
            }; 

            // Group move. The moved control has already moved, so it is checked with a zero offset
            // and the others with the offset. If any would leave the canvas, the mover is pushed
            // back by the negated offset; otherwise every other selected item follows by the same
            // offset.
            sldControl.LocationChanged += (ss, offset) =>  
            { 
                if (ss is not SLDContentControl tmpSld) return;             
                if (ModelItem.SelectedItems.Any(f => f == tmpSld ? f.IsOutofLocation(new Point(0, 0)) : f.IsOutofLocation(offset)))  
                { 
                    tmpSld.MoveContent(new Point(-offset.X, -offset.Y)); 
                } 
                else 
                { 
                    foreach (SLDContentControl item in ModelItem.SelectedItems.Where(f => !f.Equals(tmpSld))) 
                    { 
                        item.MoveContent(offset); 
                    } 
                }                 
            }; 
 
            // Group resize applies only to Data and Label categories. Item1 is the position shift
            // and Item2 the size change. An out-of-bounds result undoes both on the resized
            // control; otherwise they are copied to the other selected Data/Label items.
            sldControl.WidthChanged += (ss, change) =>  
            { 
                if (ss is not SLDContentControl tmpSld) return; 
                if (ModelItem.SelectedItems.Where(f => f.Ctrl.Category == MenuType.Data || f.Ctrl.Category == MenuType.Label).Any(f => f == tmpSld ? f.IsOutofSize(new Point(0, 0), new Point(0, 0)) : f.IsOutofSize(change.Item1, change.Item2))) 
                { 
                    tmpSld.MoveContent(new Point(-change.Item1.X, -change.Item1.Y)); 
                    tmpSld.ResizeContent(new Point(-change.Item2.X, -change.Item2.Y)); 
                } 
                else 
                { 
                    if (tmpSld.Ctrl.Category != MenuType.Data && tmpSld.Ctrl.Category != MenuType.Label) 
                        return;  

                    var datas = ModelItem.SelectedItems.Where(f => f.Ctrl.Category == MenuType.Data || f.Ctrl.Category == MenuType.Label).Where(f => !f.Equals(tmpSld));  

                    foreach (var item in datas)  
                    { 
                        // Items that would fall below MinWidth are skipped. For example, Width 50
                        // with change −15 gives 35, which is below a MinWidth of 40.
                        if (item.Ctrl.MinWidth > item.Width + change.Item2.X) 
                            continue; 
                     
                        item.MoveContent(change.Item1); 
                        item.ResizeContent(change.Item2); 
                    } 
                }                 
            }; 
 
            CodeBinder.SetBinding(sldControl, ModelItem, "MenuState", SLDContentControl.MenuStateProperty, null, null, null); 
 
            // Numbered before it is added, so the new item is not counted in its own maximum.
            SetComponentNumber(sldControl.Ctrl); 
             
            ModelItem.CanvasItems.Add(sldControl); 
 
            sldControl.Ctrl.GuidanceVisible = ModelItem.GudianceVisible; 
            sldControl.IsSelected = true; 
 
            SetSelectedItem(sldControl); 
        } 

        /// <summary>
        /// Sequence numbers are counted per kind: labels, data labels and lines each have their own
        /// count, and symbols are counted per Type. The result is the highest existing Seq plus
        /// one, so Seqs 1, 2 and 5 give 6 and gaps are not reused. Any other kind keeps an empty
        /// list and gets 1.
        /// </summary>
        void SetComponentNumber(AStuffComponent item) 
        { 
            List<AStuffComponent> nums = new List<AStuffComponent>(); 
            switch (item) 
            { 
                case StuffLabel:  
                    nums = ModelItem.CanvasItems?.OfType<SLDContentControl>().Select(f => f.Ctrl).OfType<StuffLabel>().ToList<AStuffComponent>(); 
                    break;  
                case StuffDataLabel:  
                    nums = ModelItem.CanvasItems?.OfType<SLDContentControl>().Select(f => f.Ctrl).OfType<StuffDataLabel>().ToList<AStuffComponent>(); 
                    break;  
                case StuffLine: 
                    nums = ModelItem.CanvasItems?.OfType<SLDContentControl>().Select(f => f.Ctrl).OfType<StuffLine>().ToList<AStuffComponent>(); 
                    break;  
                case StuffSymbol stuff:  
                    nums = ModelItem.CanvasItems?.OfType<SLDContentControl>().Select(f => f.Ctrl).OfType<StuffSymbol>().Where(f => f.Type == stuff.Type).ToList<AStuffComponent>();  
                    break;  
            } 
 
            item.Seq = nums.Count > 0 ? nums.Max(f => f.Seq) + 1 : 1; 
        } 
 
        /// <summary>
        /// Without left Ctrl, the selection becomes just this item. With left Ctrl, clicking an
        /// already selected item removes it. Clicking a selected item without Ctrl only refocuses
        /// it, keeping a multi-selection intact for group moves. Null clears everything.
        /// </summary>
        void SetSelectedItem(SLDContentControl sld)  
        { 
            if (sld != null && ModelItem.SelectedItems.Contains(sld)) 
            { 
                if ((Keyboard.GetKeyStates(Key.LeftCtrl) & KeyStates.Down) > 0) // Left Ctrl 
                { 
                    ModelItem.SelectedItems.Remove(sld); 
                    sld = ModelItem.SelectedItems.Count > 0 ? ModelItem.SelectedItems[0] : null; 
                } 
                else 
                { 
                    ShowSettingView(sld); 
                    return; 
                } 
            } 
 
            if ((Keyboard.GetKeyStates(Key.LeftCtrl) & KeyStates.Down) <= 0 || sld == null)  
                ModelItem.SelectedItems.Clear();
 
            if (sld != null && !ModelItem.SelectedItems.Contains(sld)) 
                ModelItem.SelectedItems.Add(sld); 
 
            ModelItem.SetUnSelectdItems(); 
            ShowSettingView(sld); 
        } 

        /// <summary>
        /// Null hides the setting view. Otherwise the view is loaded, and the item either becomes
        /// SelectedItem or, when it already is, is re-marked as the main focus.
        /// </summary>
        void ShowSettingView(SLDContentControl sld) 
        { 
            ModelItem.SettingViewVisible = sld == null ? Visibility.Collapsed : Visibility.Visible; 
            if (sld == null) 
                return; 
            ModelItem.SettingView.SetSLDComponent(sld);

            if (ModelItem.SelectedItem != sld) 
                ModelItem.SelectedItem = sld; 
            else if (sld != null) 
                sld.IsMainFocused = true;               
        } 

        void SetAllUnSelected() 
        { 
            // ToList forces the Select lambda to run, which clears IsSelected on every canvas
            // control.
            ModelItem.CanvasItems.OfType<SLDContentControl>().Select(f => f.IsSelected = false).ToList(); 
            ModelItem.SelectedItems.Clear(); 

            ShowSettingView(null); 
        } 
 
        /// <summary>
        /// Each entry is parsed against the given canvas. When at least one parses, every existing
        /// SLDContentControl is selected and removed, then the new ones are created. Non-SLD
        /// entries are kept, and an empty list leaves the canvas untouched.
        /// </summary>
        void SetCanvasItems(List<object> items, object canvas) 
        { 
            Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() =>  
            {                
                var newSet = items.Select(f => XmlExtention.PageToTabCanvasParse(f, canvas)).ToList(); 

                if (newSet.Count > 0) 
                { 
                    ModelItem.SelectedItems.Clear(); 
                    ModelItem.CanvasItems.OfType<SLDContentControl>().ToList().ForEach(f => ModelItem.SelectedItems.Add(f)); 

                    RemoveSelectedItems(); 
 
                    foreach (AStuffComponent item in newSet) 
                    { 
                        CreateSLDComponent(item); 
                    } 
                } 
            })); 
        } 
 
        /// <summary>
        /// Keeps at most one preview line, anchored at the press point.
        /// </summary>
        void CreateLineComponent(Point pos) 
        { 
            RemoveTempLIneComponent(); 
 
            LineCtrl = new LineComponentHandler(); 

            ModelItem.CanvasItems.Add(LineCtrl); 
            Canvas.SetLeft(LineCtrl, pos.X); 
            Canvas.SetTop(LineCtrl, pos.Y); 
        } 
 
        void RemoveTempLIneComponent()  
        { 
            // Copied to a list first so removal does not change the collection being enumerated.
            var tempLines = ModelItem.CanvasItems.OfType<LineComponentHandler>().ToList(); 
            foreach (var item in tempLines) 
            { 
                ModelItem.CanvasItems.Remove(item); 
            } 
        } 
 
        void DrawLineComplete(object canvas) 
        { 
            if (LineCtrl == null) 
                return;  
 
            if (LineCtrl.ActualWidth == 0 || LineCtrl.ActualHeight == 0 || (LineCtrl.LineState == LinearState.Horizontal && LineCtrl.Width < 8) || (LineCtrl.LineState == LinearState.Vertical && LineCtrl.Height < 8))
            { 
                RemoveDrawingLine(); 
                return; 
            } 
 
            // The preview is cloned into a real component, and the preview itself is then removed.
            var newLine = LineCtrl.Clone(); 
            newLine.ParentsCanvas = canvas;
 
            CreateSLDComponent(newLine); 
            RemoveDrawingLine(); 
        }
        #endregion _Functions... 

        #region _SelectableArea... 
        /// <summary>
        /// Replaces the selection with every SLDContentControl that lies wholly inside the rubber
        /// band; partly overlapping items are left out. ShowSettingView runs for each match, so the
        /// last one contained ends up focused.
        /// </summary>
        void CheckInnerItems() 
        { 
            SetSelectedItem(null); 
 
            Rect areaRect = new Rect(Canvas.GetLeft(ModelItem.SelectableArea), Canvas.GetTop(ModelItem.SelectableArea), ModelItem.SelectableArea.ActualWidth, ModelItem.SelectableArea.ActualHeight); 
 
            foreach (var item in ModelItem.CanvasItems.Where(f => f != ModelItem.SelectableArea).OfType<SLDContentControl>()) 
            { 
                Rect rect = new Rect(Canvas.GetLeft(item), Canvas.GetTop(item), item.ActualWidth, item.ActualHeight); 
                if (areaRect.Contains(rect)) 
                { 
                    item.IsSelected = true; 
                    ModelItem.SelectedItems.Add(item); 
                    ShowSettingView(item); 
                } 
            } 
        } 
        #endregion _SelectableArea... 

        #region _Common...  
         /// <summary>
         /// Rounds the pointer position to whole pixels, with midpoints going to even: 10.5 becomes
         /// 10 and 11.5 becomes 12.
         /// </summary>
         Point GetLocation(MouseEventArgs ee, ItemsControl ic)  
        { 
            var tempLoc = ee.GetPosition(ic); 
            tempLoc.X = Math.Round(tempLoc.X, 0); 
            tempLoc.Y = Math.Round(tempLoc.Y, 0); 
 
            return tempLoc; 
        } 
 
        /// <summary>
        /// Releases the model first, then clears the selection, then disposes the Modbus service.
        /// </summary>
        public void Dispose() 
        { 
            ModelItem.Dispose(); 
 
            SetSelectedItem(null); 

            ModbusManager.Dispose(); 
        } 
        #endregion _Common... 
    } 
}
