/*
 * Builds the header palette entries. XmlExtention reads every ComponentMenuItem property of a new
 * instance by reflection and uses each wrapped template to rebuild stored components. So a
 * property added here also becomes a template for loading.
 */
using FenvaLix.SLDEditor.Models;
using FenvaLix.SLDEditor.Templates;
using System.Windows;
using System.Windows.Media;

namespace FenvaLix.SLDEditor.Menu
{
    /// <summary>
    /// Header palette: a text label and a data label, each wrapping the template placed on the
    /// diagram.
    /// </summary>
    public class MenuConfigHeader
    {
        #region Public Properties
        /// <summary>
        /// Loading matches templates by component type. A second StuffLabel entry would never be
        /// chosen, because the first match wins.
        /// </summary>
        public ComponentMenuItem BtnTextLabel
        {
            get;
            set;
        }
        public ComponentMenuItem BtnDataLabel
        {
            get;
            set;
        }
        #endregion Public Properties

        public MenuConfigHeader()
        {
            // Of these values, a loaded component takes its image, name, category and MinWidth
            // from this template.
            BtnTextLabel = new ComponentMenuItem(new StuffLabel()
            {
                Content = CreateButton("ImageLabel", "Label"),
                OrignName = "Label",
                Category = MenuType.Label,
                Text = "Label",
                Foreground = Brushes.Black,
                Width = 100,
                Height = 25,
                MinWidth = 30,
            });
            BtnDataLabel = new ComponentMenuItem(new StuffDataLabel()
            {
                Content = CreateButton("ImageDataLabel", "Data Label"),
                OrignName = "Data Label",
                Category = MenuType.Data,
                LabelKey = LabelKey.VOL_AB_FUND,
                Width = 180,
                Height = 25,
                MinWidth = 60,
            });
        }

        /// <summary>
        /// ImageSource stays null when GetResource returns null, or when the entry is missing or
        /// not an ImageSource.
        /// </summary>
        private static ImageTextButton CreateButton(string imageName, string toolTip)
        {
            return new ImageTextButton()
            {
                ImageSize = 21,
                ImageSource = GlobalResource.ResourceDic.GetResource(GlobalResource.DictionaryType.Image)?[imageName] as ImageSource,
                ImageName = imageName,
                ToolTipContent = toolTip,
                AlignVertical = System.Windows.Controls.Orientation.Vertical,
                TextVisible = Visibility.Collapsed,
            };
        }
    }
}
