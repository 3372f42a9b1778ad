/*
 * Static references to four panels, each null until assigned.
 */
using System.Windows.Forms;

namespace IP_Utility.Parameter
{
    class CPanel
    {
        public static Panel Main;
        public static Panel View;
        public static Panel Sub;
        public static Panel XScan;
    }
}
