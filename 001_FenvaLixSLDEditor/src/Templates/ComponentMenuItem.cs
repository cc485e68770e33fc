/*
 * Shows one component as a 30-pixel radio button in a shared group and starts a copy drag of that
 * component. A press checks the button and records where it started. Moving at least 60 pixels
 * with the left button held puts the component and a new ComponentAdorner into a DataObject and
 * runs DoDragDrop, which does not return until the drag ends. During the drag, feedback events
 * read the screen cursor, move the adorner to centre on it and choose the cursor shape. The
 * adorner is removed from the main window's layer once DoDragDrop returns.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

using FenvaLix.SLDEditor.Models;
using FenvaLix.SLDEditor.GlobalResource;

namespace FenvaLix.SLDEditor.Templates
{
    /// <summary>
    /// Component List의 아이템, 모델 클래스인 Component Maximo 변경 처리
    /// </summary>
    public class ComponentMenuItem : ContentControl, IDragAdorner
    {
        private ComponentAdorner _componentAdorner;
        /// <summary>
        /// Filled by GetCursorPos with the cursor position in screen coordinates during a drag.
        /// </summary>
        private CursorPoint _cursorPoint = new CursorPoint( );
        private Point _startPos = new Point();
        private RadioButton _radioButton;

        /// <summary>
        /// Component Modeling 되어 있는 Model class
        /// </summary>
        public AStuffComponent Ctrl { get; set; }

        /// <summary>
        /// GiveFeedback events carry no pointer position, so the Win32 cursor position is read
        /// directly.
        /// </summary>
        [System.Runtime.InteropServices.DllImport( "user32.dll" )]
        static extern void GetCursorPos( ref CursorPoint point );

        public ComponentMenuItem(AStuffComponent item)
        {
            Ctrl = item;
            InitComponent();
            InitDragNDrop();
        }

        private void InitComponent()
        {
            Height = Width = 30;
            AllowDrop = false;
            IsTabStop = false;
            FocusVisualStyle = null;

            _radioButton = new RadioButton();
            _radioButton.Style = ResourceDic.GetResource( DictionaryType.Button )?["RadioButtonDecorator"] as Style;
            _radioButton.Content = Ctrl.Content;
            _radioButton.Height = _radioButton.Width = 30;
            // All items share this group name, so checking one unchecks the others.
            _radioButton.GroupName = "GroupComponent";
            _radioButton.AllowDrop = false;

            Content = _radioButton;
        }

        private void InitDragNDrop()
        {
            PreviewMouseDown += (s, e) =>
            {
                _startPos = e.GetPosition( _radioButton );
                // The start point is recorded on every press, even when the button is already
                // checked.
                if( _radioButton.IsChecked.GetValueOrDefault( ) ) return;
                _radioButton.IsChecked = true;
            };

            PreviewMouseMove += (s, e) =>
            {
                if (_radioButton.IsChecked.GetValueOrDefault() && Mouse.LeftButton == MouseButtonState.Pressed)
                {
                    Point position = e.GetPosition( _radioButton );

                    // Example: from (5,5) to (50,40) the distance is about 57, so no drag starts.
                    // At (65,5) the distance is 60, and the drag begins.
                    if( ( Point.Subtract( position, _startPos ) ).Length < 60 ) return;

                    DataObject data = new DataObject( );
                    // "Object" and "ADorner" are the format keys a drop target must use to read
                    // the component and its adorner.
                    data.SetData( "Object", Ctrl );

                    // The adorner layer is found from the main window's content, which is cast to
                    // DockPanel.
                    var uiElement = System.Windows.Application.Current.MainWindow.Content as DockPanel;

                    AdornerLayer adornerLayer = AdornerLayer.GetAdornerLayer( uiElement );
                    _componentAdorner = new ComponentAdorner( this );
                    adornerLayer.Add( _componentAdorner );
                    data.SetData( "ADorner", _componentAdorner );
                    
                    // DoDragDrop blocks until a drop or cancel, so Remove runs only after the drag
                    // ends.
                    DragDrop.DoDragDrop( this, data, DragDropEffects.Copy  );
                    adornerLayer.Remove( _componentAdorner );
                }
            };

            PreviewGiveFeedback += (s, e) =>
            {
                GetCursorPos( ref _cursorPoint );
                // GetPoint receives CenterPointOffset, and its result is converted from screen
                // coordinates to this control's coordinates.
                var p = PointFromScreen( _cursorPoint.GetPoint( _componentAdorner.CenterPointOffset ) );

                // Without this call, there would be a lag in the image presentation.
                _componentAdorner.Arrange( new Rect( p, _componentAdorner.DesiredSize ) );

                // When both flags are set, Copy wins and the cursor becomes a cross.
                if( e.Effects.HasFlag( DragDropEffects.Copy ) )
                {
                    Mouse.SetCursor( Cursors.Cross );
                }
                else if( e.Effects.HasFlag( DragDropEffects.Move ) )
                {
                    Mouse.SetCursor( Cursors.Pen );
                }
                else
                {
                    Mouse.SetCursor( Cursors.Arrow );
                }
                // Marking the event handled stops it from reaching later handlers on its route.
                e.Handled = true;
            };
        }
    }
}
