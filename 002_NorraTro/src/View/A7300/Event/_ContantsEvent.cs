/*
 * Splits the parent folder name of a path, an IPv4 address and a yyyyMMdd_HH_mm_ss timestamp
 * joined by a dash, into address, time and leftover name, and holds COMTRADE export message text.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;

namespace NorraTro.View.A7300.Event
{
    public static class _ContantsEvent
    {
        /////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// パスからIP アドレス、時刻、結線 名を PARSEします。
        /// </summary>
        public static bool TryParse(string path, out string ipAddr, out DateTime? date, out string name)
        {
            // Outputs are set before any early return, so a false result still leaves them
            // defined.
            ipAddr = null;
            date = null;
            name = string.Empty;

            if (string.IsNullOrWhiteSpace(path)) return false;

            try
            {
                // The inner call drops the file name and the outer one keeps only the immediate
                // parent folder's name.
                string FolderName = Path.GetFileName(Path.GetDirectoryName(path));

                Match m = _rFolder.Match(FolderName);

                if (!m.Success) return false;

                ipAddr = m.Groups[1].Value;

                // The regex checks only the digit layout, so an out-of-range value such as month
                // 13 throws here.
                date = DateTime.ParseExact(m.Groups[2].Value, "yyyyMMdd_HH_mm_ss", null);

                // The leftover text keeps no trailing dashes, so a folder named "Feeder-" plus the
                // matched text gives "Feeder".
                name = FolderName.Replace(m.Groups[0].Value, string.Empty).TrimEnd('-');

                return true;

            }
            catch
            {
                // When the date fails to parse, ipAddr still holds the matched address.
                return false;
            }
        }

        /////////////////////////////////////////////////////////////////////////////////////
        public const string MESSAGE_NO_DATA_COMTRADE = "Read failed due to incomplete data.";
        public const string CAPTION_NO_DATA_COMTRADE = "Export as COMTRADE file";


        /////////////////////////////////////////////////////////////////////////////////////
        private static Regex _rFolder
            = new Regex(@"\b((?:\d{1,3}\.){3}\d{1,3})-(\d{8}_\d{2}_\d{2}_\d{2})\b", RegexOptions.Compiled);
    }
}
