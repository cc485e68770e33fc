/*
 * Provides a content control for an image-and-text button whose look comes from a Style fetched
 * from a shared resource dictionary when the control is built. The class itself only holds values
 * for that style to use. Image, label, layout and checked state are dependency properties, so they
 * can be bound and styled, while MenuState and ActualImageSize are plain properties. Clone builds
 * a new instance that carries the same values.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using FenvaLix.SLDEditor.GlobalResource;
using FenvaLix.SLDEditor.Models;

namespace FenvaLix.SLDEditor.Templates
{
    public class ImageTextButton : ContentControl, ICloneable
    {
        /// <summary>
        /// Defaults are vertical orientation, 20 for ImageSize, 10 for MaxTextLength, a null image,
        /// empty name and tooltip text, visible text, and unchecked. None of these registrations
        /// has a change callback, so only bindings and the applied style react to new values.
        /// </summary>
        public static readonly DependencyProperty AlignVerticalProperty =
            DependencyProperty.Register("AlignVertical", typeof(Orientation), typeof(ImageTextButton),
                new PropertyMetadata(Orientation.Vertical));

        public static readonly DependencyProperty ImageSizeProperty =
            DependencyProperty.Register("ImageSize", typeof(double), typeof(ImageTextButton), new PropertyMetadata(20.0));

        public static readonly DependencyProperty MaxTextLengthProperty =
            DependencyProperty.Register("MaxTextLength", typeof(int), typeof(ImageTextButton), new PropertyMetadata(10));

        public static readonly DependencyProperty ImageSourceProperty =
            DependencyProperty.Register("ImageSource", typeof(ImageSource), typeof(ImageTextButton), new PropertyMetadata(null));
        
        public static readonly DependencyProperty ImageNameProperty = DependencyProperty.Register(
            "ImageName", typeof(string), typeof(ImageTextButton), new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty TooltipContentProperty =
            DependencyProperty.Register("TooltipContent", typeof(string), typeof(ImageTextButton), new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty TextVisibleProperty = DependencyProperty.Register(
            "TextVisible", typeof(Visibility), typeof(ImageTextButton), new PropertyMetadata(Visibility.Visible));

        public Orientation AlignVertical
        {
            get { return (Orientation)GetValue(AlignVerticalProperty); }
            set { SetValue(AlignVerticalProperty, value); }
        }

        public double ImageSize
        {
            get { return (double)GetValue(ImageSizeProperty); }
            set { SetValue(ImageSizeProperty, value); }
        }

        public int MaxTextLength
        {
            get { return (int)GetValue(MaxTextLengthProperty); }
            set { SetValue(MaxTextLengthProperty, value); }
        }

        public ImageSource ImageSource
        {
            get { return (ImageSource)GetValue(ImageSourceProperty); }
            set { SetValue(ImageSourceProperty, value); }
        }

        public string ImageName
        {
            get { return (string)GetValue(ImageNameProperty); }
            set { SetValue(ImageNameProperty, value); }
        }

        public string ToolTipContent
        {
            get { return (string)GetValue(TooltipContentProperty); }
            set { SetValue(TooltipContentProperty, value); }
        }

        public Visibility TextVisible
        {
            get { return (Visibility)GetValue(TextVisibleProperty); }
            set { SetValue(TextVisibleProperty, value); }
        }

        /// <summary>
        /// This is a plain CLR property, not a dependency property, so it cannot be a binding
        /// target or take a style setter, and changing it raises no notification.
        /// </summary>
        public MenuType MenuState { get; set; }

        public bool IsChecked
        {
            get { return (bool)GetValue(IsCkeckedProperty); }
            set { SetValue(IsCkeckedProperty, value); }
        }

        /// <summary>
        /// Like MenuState, this is a plain property that only Clone copies.
        /// </summary>
        public Size ActualImageSize { get; set; }

        public static readonly DependencyProperty IsCkeckedProperty =
            DependencyProperty.Register("IsCkecked", typeof(bool), typeof(ImageTextButton), new PropertyMetadata(false));

        /// <summary>
        /// The style is looked up under the key ButtonContentTemplate. If the lookup yields null or
        /// an object that is not a Style, Style is set to null. Setting AllowDrop to false keeps
        /// the button from acting as a drop target.
        /// </summary>
        public ImageTextButton()
        {
            Style =
                ResourceDic.GetResource(DictionaryType.ImageButton)?["ButtonContentTemplate"] as Style;

            AllowDrop = false;
        }

        /// <summary>
        /// Copies each listed value onto a new instance, whose own constructor has already applied
        /// the shared style. Content and any unlisted property keep the new control's defaults.
        /// ImageSource is duplicated through Freezable.Clone, so the copy gets its own modifiable
        /// image object instead of sharing the original. A null image stays null.
        /// </summary>
        public object Clone()
        {
            return new ImageTextButton
            {
                AlignVertical = this.AlignVertical,
                ImageSize = this.ImageSize,
                MaxTextLength = this.MaxTextLength,
                MaxHeight = this.MaxHeight,
                MaxWidth = this.MaxWidth,
                ImageName = this.ImageName,
                ToolTipContent = this.ToolTipContent,
                TextVisible = this.TextVisible,
                MenuState = this.MenuState,
                ActualImageSize = this.ActualImageSize,
                IsChecked = this.IsChecked,
                ImageSource = this.ImageSource?.Clone(),
            };
        }
    }
}
