/*
 * Static slots for the program's Form objects, so any code can reach a given window; each starts
 * null until some code assigns it.
 */
using System.Windows.Forms;

namespace IP_Utility.Parameter
{
    class CForm
    {
        public static Form Main;
        public static Form ChangeIp;
        public static Form ConfigGet;
        public static Form ConfigSet;
        public static Form ConfigReset;
        public static Form Update;
        public static Form Setting;
        /// <summary>
        /// The getter asks XForm.SimpleWait.OfTask() first and returns the stored field only when
        /// that call yields null, so the setter's value can be hidden.
        /// </summary>
        public static Form SimpleWait { get { return XForm.SimpleWait.OfTask() ?? simpleWait; } set { simpleWait = value; } }
        static Form simpleWait;
        public static Form XScan;
        public static Form DeBug;
        public static Form SaveReboot;
        public static Form ActiveDevice;
        public static Form ForgetPwd;
        
    }
}
