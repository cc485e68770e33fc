/*
 * Shared dialog texts: warning, error and information messages, plus caption titles. Line breaks
 * are written as \r\n inside the strings, and six of the seven warnings end in a yes/no question.
 * Because the values are static readonly rather than const, they are read at run time instead of
 * being copied into the code that uses them.
 */
using System.Windows;

namespace FenvaLix.SLDEditor.ViewModels
{
    public static class _Extention
    {
        public static readonly string MESSAGE_WARNING_APPLY = "These operations have a significant effect on the system.\r\nDo you want to continue?";
        public static readonly string MESSAGE_WARNING_CONNECTION = "No connection to the device.\r\nPlease confirm.";
        public static readonly string MESSAGE_WARNING_IPCHANGED = "IP Address has changed.\r\nDo you want to load from device?";
        public static readonly string MESSAGE_WARNING_CLOSED = "The SLD Viewer has closed.\r\nDo you want to quit editing?";
        public static readonly string MESSAGE_WARNING_LOAD = "Do you want to load from device?";
        public static readonly string MESSAGE_WARNING_EXIST_LOAD = "Existing content will be deleted.\r\nDo you want to load from device?";
        public static readonly string MESSAGE_WARNING_DEVICE_CHANGED = "The device contents have changed.\r\nDo you want to load from device?";

        public static readonly string MESSAGE_INFO_IPCHANGED = "IP Address has changed.";


        public static readonly string CAPTION_WARNING = "Warning";
        public static readonly string CAPTION_ERROR = "Error";
        public static readonly string CAPTION_INFO = "Information";
    }

}
