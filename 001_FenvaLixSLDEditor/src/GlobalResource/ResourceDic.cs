/*
 * Resolves each DictionaryType to the pack URI of a XAML resource dictionary in one of two
 * assemblies, and loads that dictionary on demand. Nothing is cached: every GetResource call
 * creates and loads a fresh dictionary.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace FenvaLix.SLDEditor.GlobalResource
{
    internal class ResourceDic
    {
        /// <summary>
        /// Every DictionaryType a caller passes needs an entry here, because a missing key makes
        /// the indexer in GetResource throw KeyNotFoundException.
        /// </summary>
        private static Dictionary<DictionaryType, string> _resourceList = new Dictionary<DictionaryType, string>()
        {
            {DictionaryType.Color, "pack://application:,,,/A7300SLDResources;component/GlobalResource/ColorResources.xaml"},
            {DictionaryType.Image, "pack://application:,,,/A7300SLDResources;component/GlobalResource/ImageTemplate.xaml"},
            {DictionaryType.ImageButton, "pack://application:,,,/FenvaLix.SLDEditor;component/Templates/ImageTextButtonDecorator.xaml"},
            {DictionaryType.StatusImage, "pack://application:,,,/A7300SLDResources;component/Templates/StatusImageDecorator.xaml"},
            {DictionaryType.Combobox, "pack://application:,,,/A7300SLDResources;component/Templates/ComboboxDecorator.xaml"},
            {DictionaryType.Text, "pack://application:,,,/A7300SLDResources;component/Templates/TextDecorator.xaml"},
            {DictionaryType.DataLabel, "pack://application:,,,/A7300SLDResources;component/Templates/DataLabelDecorator.xaml"},
            {DictionaryType.Button, "pack://application:,,,/A7300SLDResources;component/Templates/ButtonDecorator.xaml"},
            {DictionaryType.SLD, "pack://application:,,,/FenvaLix.SLDEditor;component/Templates/SLDContentControlDecorator.xaml"},
            {DictionaryType.Scroll, "pack://application:,,,/A7300SLDResources;component/Templates/UserScrollViewerDecorator.xaml"},
        };

        public static ResourceDictionary GetResource(DictionaryType dType)
        {
            ResourceDictionary resource = new ResourceDictionary();
            // The null check only covers a key stored with a null value, and in that case an empty
            // dictionary comes back. Setting Source loads and parses the XAML at once, so a bad
            // path throws at that point.
            string resourceName = _resourceList[dType];
            if (resourceName != null)
                resource.Source = new Uri(resourceName, UriKind.RelativeOrAbsolute);
            return resource;
        }
    }
}
