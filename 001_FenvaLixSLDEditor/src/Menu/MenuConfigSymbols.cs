/*
 * Builds the default symbol palette: eight ComponentMenuItem entries, each wrapping a StuffSymbol
 * of Category Symbol whose content is an icon-only ImageTextButton. The constructor fills each
 * property in turn, and each entry looks up its icon by key in the shared image dictionary, so one
 * instance loads that XAML eight separate times. Every symbol shares the same frame: 51 by 51 with
 * MinWidth 51, ImageSize 21, vertical alignment and hidden text. ActualImageSize gives each icon
 * its own width against a height of 51. The tooltip and OrignName both come from ToDisplayString
 * of the entry's SymbolGroup.
 */
using FenvaLix.SLDEditor.Models;
using FenvaLix.SLDEditor.Templates;
using System.Windows;

namespace FenvaLix.SLDEditor.Menu
{
    public class MenuConfigSymbols
    {
        #region Public Properties
        /// <summary>
        /// Each of the eight properties holds one ready-made menu entry built in the constructor,
        /// and the public setters let a caller swap an entry afterwards.
        /// </summary>
        public ComponentMenuItem BtnCb
        {
            get;
            set;
        }
        public ComponentMenuItem BtnSw
        {
            get;
            set;
        }
        public ComponentMenuItem BtnCoil
        {
            get;
            set;
        }
        public ComponentMenuItem BtnFeeder
        {
            get;
            set;
        }
        public ComponentMenuItem BtnGround
        {
            get;
            set;
        }
        public ComponentMenuItem BtnIncoming
        {
            get;
            set;
        }
        public ComponentMenuItem BtnMotor
        {
            get;
            set;
        }
        public ComponentMenuItem BtnTransformer
        {
            get;
            set;
        }
        #endregion Public Properties

        /// <summary>
        /// 默認的物件選單資料排序
        /// </summary>
        public MenuConfigSymbols()
        {
            // CB uses the gray CB image at 39 by 51 inside the 51-wide symbol, binds to status key
            // STATUS_CB and shows guidance. GetResource never returns null, so the ?. never
            // short-circuits. A key absent from the dictionary gives a null ImageSource, and the
            // button then has no image.
            BtnCb = new ComponentMenuItem(new StuffSymbol()
            {
                Content = new Templates.ImageTextButton()
                {
                    ImageSize = 21,
                    ImageSource = GlobalResource.ResourceDic.GetResource(GlobalResource.DictionaryType.Image)?["ImageCBGray"] as System.Windows.Media.ImageSource,
                    ImageName = "ImageCBGray",
                    ToolTipContent = Models.EnumGroups.ToDisplayString(Models.SymbolGroup.CB),
                    AlignVertical = System.Windows.Controls.Orientation.Vertical,
                    TextVisible = Visibility.Collapsed,
                    ActualImageSize = new Size(39,51)
                },
                OrignName = EnumGroups.ToDisplayString(SymbolGroup.CB),
                AddressKey = SymbolKey.STATUS_CB,
                Type = SymbolGroup.CB,
                Category = MenuType.Symbol,
                GuidanceVisible = true,
                Width = 51,
                Height = 51,
                MinWidth = 51,
            });
            // SW has the same layout as CB, but its image fills the full 51 by 51, its status key
            // is STATUS_DI_1, and guidance is shown.
            BtnSw = new ComponentMenuItem(new StuffSymbol()
            {
                Content = new Templates.ImageTextButton()
                {
                    ImageSize = 21,
                    ImageSource = GlobalResource.ResourceDic.GetResource(GlobalResource.DictionaryType.Image)?["ImageSWGray"] as System.Windows.Media.ImageSource,
                    ImageName = "ImageSWGray",
                    ToolTipContent = Models.EnumGroups.ToDisplayString(Models.SymbolGroup.SW),
                    AlignVertical = System.Windows.Controls.Orientation.Vertical,
                    TextVisible = Visibility.Collapsed,
                    ActualImageSize = new Size(51,51)
                },
                OrignName = EnumGroups.ToDisplayString(SymbolGroup.SW),
                Type = SymbolGroup.SW,
                AddressKey = SymbolKey.STATUS_DI_1,
                Category = MenuType.Symbol,
                GuidanceVisible = true,
                Width = 51,
                Height = 51,
                MinWidth = 51,
            });
            // COIL and every entry after it set no AddressKey and hide guidance, so those members
            // keep whatever StuffSymbol starts them with; this image is 33 by 51.
            BtnCoil = new ComponentMenuItem(new StuffSymbol()
            {
                Content = new Templates.ImageTextButton()
                {
                    ImageSize = 21,
                    ImageSource = GlobalResource.ResourceDic.GetResource(GlobalResource.DictionaryType.Image)?["ImageCoil"] as System.Windows.Media.ImageSource,
                    ImageName = "ImageCoil",
                    ToolTipContent = Models.EnumGroups.ToDisplayString(Models.SymbolGroup.COIL),
                    AlignVertical = System.Windows.Controls.Orientation.Vertical,
                    TextVisible = Visibility.Collapsed,
                    ActualImageSize = new Size(33, 51)
                },
                OrignName = EnumGroups.ToDisplayString(SymbolGroup.COIL),
                Type = SymbolGroup.COIL,
                Category = MenuType.Symbol,
                GuidanceVisible = false,
                Width = 51,
                Height = 51,
                MinWidth = 51,
            });
            // FEEDER's image fills the whole 51-by-51 box.
            BtnFeeder = new ComponentMenuItem(new StuffSymbol()
            {
                Content = new Templates.ImageTextButton()
                {
                    ImageSize = 21,
                    ImageSource = GlobalResource.ResourceDic.GetResource(GlobalResource.DictionaryType.Image)?["ImageFeeder"] as System.Windows.Media.ImageSource,
                    ImageName = "ImageFeeder",
                    ToolTipContent = Models.EnumGroups.ToDisplayString(Models.SymbolGroup.FEEDER),
                    AlignVertical = System.Windows.Controls.Orientation.Vertical,
                    TextVisible = Visibility.Collapsed,
                    ActualImageSize = new Size(51,51)
                },
                OrignName = EnumGroups.ToDisplayString(SymbolGroup.FEEDER),
                Type = SymbolGroup.FEEDER,
                Category = MenuType.Symbol,
                GuidanceVisible = false,
                Width = 51,
                Height = 51,
                MinWidth = 51,
            });
            // GROUND's image is 49 by 51, slightly narrower than the 51-wide box.
            BtnGround = new ComponentMenuItem(new StuffSymbol()
            {
                Content = new Templates.ImageTextButton()
                {
                    ImageSize = 21,
                    ImageSource = GlobalResource.ResourceDic.GetResource(GlobalResource.DictionaryType.Image)?["ImageGround"] as System.Windows.Media.ImageSource,
                    ImageName = "ImageGround",
                    ToolTipContent = Models.EnumGroups.ToDisplayString(Models.SymbolGroup.GROUND),
                    AlignVertical = System.Windows.Controls.Orientation.Vertical,
                    TextVisible = Visibility.Collapsed,
                    ActualImageSize = new Size(49,51)
                },
                OrignName = EnumGroups.ToDisplayString(SymbolGroup.GROUND),
                Type = SymbolGroup.GROUND,
                Category = MenuType.Symbol,
                GuidanceVisible = false,
                Width = 51,
                Height = 51,
                MinWidth = 51,
            });
            // INCOMING's image fills the full 51 by 51, like SW and FEEDER.
            BtnIncoming = new ComponentMenuItem(new StuffSymbol()
            {
                Content = new Templates.ImageTextButton()
                {
                    ImageSize = 21,
                    ImageSource = GlobalResource.ResourceDic.GetResource(GlobalResource.DictionaryType.Image)?["ImageIncoming"] as System.Windows.Media.ImageSource,
                    ImageName = "ImageIncoming",
                    ToolTipContent = Models.EnumGroups.ToDisplayString(Models.SymbolGroup.INCOMING),
                    AlignVertical = System.Windows.Controls.Orientation.Vertical,
                    TextVisible = Visibility.Collapsed,
                    ActualImageSize = new Size(51,51)
                },
                OrignName = EnumGroups.ToDisplayString(SymbolGroup.INCOMING),
                Type = SymbolGroup.INCOMING,
                Category = MenuType.Symbol,
                GuidanceVisible = false,
                Width = 51,
                Height = 51,
                MinWidth = 51,
            });
            // MOTOR loads its image by key ImageMotorUp, but its ImageName holds the MOTOR display
            // string rather than that key. Every other entry's ImageName equals its image key, so
            // code reading ImageName gets display text here. The image is 43 by 51.
            BtnMotor = new ComponentMenuItem(new StuffSymbol()
            {
                Content = new Templates.ImageTextButton()
                {
                    ImageSize = 21,
                    ImageSource = GlobalResource.ResourceDic.GetResource(GlobalResource.DictionaryType.Image)?["ImageMotorUp"] as System.Windows.Media.ImageSource,
                    ImageName = EnumGroups.ToDisplayString(Models.SymbolGroup.MOTOR),
                    ToolTipContent = Models.EnumGroups.ToDisplayString(Models.SymbolGroup.MOTOR),
                    AlignVertical = System.Windows.Controls.Orientation.Vertical,
                    TextVisible = Visibility.Collapsed,
                    ActualImageSize = new Size(43,51)
                },
                OrignName = EnumGroups.ToDisplayString(SymbolGroup.MOTOR),
                Type = SymbolGroup.MOTOR,
                Category = MenuType.Symbol,
                GuidanceVisible = false,
                Width = 51,
                Height = 51,
                MinWidth = 51,
            });
            // TRANSFORMER takes its image from key ImageTransistor and, at 27 by 51, has the
            // narrowest image in the set. Its OrignName, tooltip and Type all come from
            // SymbolGroup.TRANSFORMER.
            BtnTransformer = new ComponentMenuItem(new StuffSymbol()
            {
                Content = new Templates.ImageTextButton()
                {
                    ImageSize = 21,
                    ImageSource = GlobalResource.ResourceDic.GetResource(GlobalResource.DictionaryType.Image)?["ImageTransistor"] as System.Windows.Media.ImageSource,
                    ImageName = "ImageTransistor",
                    ToolTipContent = Models.EnumGroups.ToDisplayString(Models.SymbolGroup.TRANSFORMER),
                    AlignVertical = System.Windows.Controls.Orientation.Vertical,
                    TextVisible = Visibility.Collapsed,
                    ActualImageSize = new Size(27,51)
                },
                OrignName = EnumGroups.ToDisplayString(SymbolGroup.TRANSFORMER),
                Type = SymbolGroup.TRANSFORMER,
                Category = MenuType.Symbol,
                GuidanceVisible = false,
                Width = 51,
                Height = 51,
                MinWidth = 51,
            });
        }
    }
}
