/*
 * Static references to combo boxes, shared program-wide so settings code can read or change their
 * selections directly; each stays null until assigned.
 */
using System.Windows.Forms;

namespace IP_Utility.Parameter
{
    class CComboBox
    {
        public static ComboBox IpInterface;
        public static ComboBox SearchType;
        public static ComboBox SntpUpdate;
        public static ComboBox TimeZone;
        /// <summary>
        /// TimeSavingS and TimeSavingE form two parallel groups of five boxes each, with the same
        /// Type, Mon, Week, Day and Time order.
        /// </summary>
        public static ComboBox TimeSavingSType;
        public static ComboBox TimeSavingSMon;
        public static ComboBox TimeSavingSWeek;
        public static ComboBox TimeSavingSDay;
        public static ComboBox TimeSavingSTime;
        public static ComboBox TimeSavingEType;
        public static ComboBox TimeSavingEMon;
        public static ComboBox TimeSavingEWeek;
        public static ComboBox TimeSavingEDay;
        public static ComboBox TimeSavingETime;
        public static ComboBox XUrlCgi;
        public static ComboBox Language;
             
    }
}
