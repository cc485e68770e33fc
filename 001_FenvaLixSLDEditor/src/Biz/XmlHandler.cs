using FenvaLix.SLDEditor.Models;
using Microsoft.Win32;
using System.IO;
using System.Xml.Serialization;

namespace FenvaLix.SLDEditor.Biz
{
    /// <summary>
    /// Export and import of the diagram to and from a file the user picks.
    /// </summary>
    public static class XmlHandler
    {
        private const string FILTER = "SLD Files (*.xml)|*.xml";

        public static StuffXml Data { get; set; }

        /// <summary>
        /// Writes Data to the file chosen in the save dialog; nothing when the dialog is cancelled.
        /// </summary>
        public static void SaveSettings()
        {
            var dialog = new SaveFileDialog { Filter = FILTER, FileName = "SLD.xml", InitialDirectory = UserFileSystemAccess.GetMyDocuments() };
            if (dialog.ShowDialog() != true)
                return;

            using (var stream = File.Create(dialog.FileName))
                new XmlSerializer(typeof(StuffXml)).Serialize(stream, Data);
        }

        /// <summary>
        /// Reads the file chosen in the open dialog into Data. Data is null when the dialog is
        /// cancelled or the file is no diagram, so the canvas is kept.
        /// </summary>
        public static void LoadSettings()
        {
            Data = null;
            var dialog = new OpenFileDialog { Filter = FILTER, InitialDirectory = UserFileSystemAccess.GetMyDocuments() };
            if (dialog.ShowDialog() != true)
                return;

            try
            {
                using (var stream = File.OpenRead(dialog.FileName))
                    Data = (StuffXml)new XmlSerializer(typeof(StuffXml)).Deserialize(stream);
            }
            catch { }
        }
    }
}
