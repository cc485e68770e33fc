namespace FenvaLix.SLDEditor.GlobalResource
{
    /// <summary>
    /// Resource dictionaries that ResourceDic maps to pack URIs.
    /// </summary>
    public enum DictionaryType { Color, Image, ImageButton, StatusImage, Combobox, Text, DataLabel, Button, SLD, Scroll }
}
