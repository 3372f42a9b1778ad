/*
 * Static references to buttons, shared program-wide so any class can reach them without holding
 * the form; each field stays null until assigned.
 */
using System.Windows.Forms;

namespace IP_Utility.Parameter
{
    class CButon
    {
        public static Button Reset;
        public static Button OpenChangeIp;
        public static Button OpenConfigGet;
        public static Button OpenConfigSet;
        public static Button OpenConfigReset;
        public static Button OpenUpdate;
        public static Button OpenSetting;
        public static Button OpenXScan;
        public static Button OpenTroubleShooting;
        public static Button OpenSaveReboot;
        public static Button OpenACtive;
        public static Button OpenForgetPwd;

    }
}
