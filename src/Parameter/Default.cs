using System.Threading.Tasks;

namespace IP_Utility.Parameter
{
    /// <summary>
    /// Static fields are shared app-wide, so any reassignment is seen everywhere. Const values are
    /// compiled into their callers, so changing one needs those callers rebuilt.
    /// </summary>
    class Default
    {
        public static string WanIp = "192.168.0.100";
        public static string Mask = "255.255.255.0";
        public static string Getway = "192.168.0.254";
        public static string SSID = "";
        public static string SSIDPwd = "";
        public static int ConnectType = 0;
        public static int WanType = 1;
        public static string CUser = "admin";
        public static string CPwd = "";
        public static string ActivePassword = "";
        /// <summary>
        /// A single shared instance; changing its MaxDegreeOfParallelism affects every loop that
        /// passes it.
        /// </summary>
        public static ParallelOptions ParallelMax = new ParallelOptions { MaxDegreeOfParallelism = 20 };    //XScan、AutoScan執行最平行化
        public static ParallelOptions ParallelOne = new ParallelOptions { MaxDegreeOfParallelism = 1 };      //Debug log、Troubleshooting執行

        public const int AutoScanTimes = 20;                //輸出20次後自動做XScan
        public const int AutoScanSec = 5;                   //輸出->XScan需要的秒數(以10Mbps來說)        
        public const int WaitBootSec = 60;                  //點選  「儲存參數並重開機」後需要的秒數
        public const int WaitBootSecEnr = 120;              //點選  「儲存參數並重開機」後需要的秒數//Release web and OD need to wait about 120 or more sec.
        public const int WaitBootSecA1AS = 120;             //點選  「儲存參數並重開機」後需要的秒數//For QVGA need wait 2min or more sec.
        public const int PingTimes = 60;

        public static EVVADEX.G H;
        /// <summary>
        /// An instance field, unlike the statics, so each Default object has its own.
        /// </summary>
        public System.Windows.Forms.Form form;

    }
}
