/*
 * Static label references shared program-wide; each stays null until assigned.
 */
using System.Windows.Forms;

namespace IP_Utility.Parameter
{
    class CLabel
    {
        /// <summary>
        /// Copied from CText.IDS_UI_TOTAL when CLabel is first used, and kept apart from the
        /// DeviceTotal label itself.
        /// </summary>
        public static string DeviceTotalText = CText.IDS_UI_TOTAL;
        public static Label DeviceTotal;
        public static Label User;
        public static Label Pwd;
        public static Label AddRemove;
        public static Label Port;
        public static Label MBox;
    }
}
