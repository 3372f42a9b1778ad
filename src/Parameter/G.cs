/*
 * Global state for the whole program: one embedded browser, per-interface address lists, lists of
 * platform codes and brand names, three parallel time zone string tables, settings file names with
 * the loaded settings, and a set of activity flags. Every member is static, so every caller shares
 * the same values. The one exception in scope is OnLoadManualDevice, which is backed by AsyncLocal
 * and so can differ between asynchronous flows. The three time zone lists each hold 34 entries
 * that line up index for index.
 */
using System.Collections.Generic;
using System.Net;
using System.Windows.Forms;
using IP_Utility.Function;
using System.Xml.Linq;
using System;
using System.ServiceModel;

namespace IP_Utility.Parameter
{
    class G
    {
        public static readonly WebBrowser Web = new WebBrowser();    //網頁

        /// <summary>
        /// Readonly fixes only the references; the contents of these lists can still be cleared and
        /// refilled at run time.
        /// </summary>
        public static readonly ICollection<string> Lmac = new List<string>();    //紀錄所有網卡的MAC資訊
        public static readonly ICollection<string> Lip = new List<string>();     //紀錄所有網卡的IP資訊
        public static readonly ICollection<string> Mip = new List<string>();     //紀錄所有網卡的Mask資訊

        public static int SearchType;                    //搜尋的網卡類型        
        /// <summary>
        /// Null until an interface is bound.
        /// </summary>
        public static IPAddress LockIp;                  //綁定的網卡IP

        /// <summary>
        /// These arrays mix two-character codes with brand names, so a single lookup can match
        /// either kind. Default string comparison is case-sensitive, so "0A" does not match "0a".
        /// Codes "30" to "36" appear in several of the lists.
        /// </summary>
        public static string[] NoAdvInfo = new string[] { "30", "31", "32", "33", "34", "35", "36", "00", "Nexcom", "DynaColor" };
        public static string[] NoBlackBox = new string[] { "02", "0F", "08", "09", "0A", "0B", "0C", "0D", "30", "31", "32", "33", "34", "35", "36", "71", "03", "04", "UniView_IPC", "Hikvision", "Nexcom", "DynaColor" };
        /// <summary>
        /// WISPPlatform and CANNTISPPlatform share no entries. "00" appears in NoAdvInfo and
        /// CANNTChangeIP_Platform but not in CANNTISPPlatform.
        /// </summary>
        public static string[] WISPPlatform = new string[] { "04", "05", "06", "07", "0E" };
        public static string[] CANNTISPPlatform = new string[] { "01", "02", "03", "08", "09", "0A", "0B", "0C", "0D", "0F", "10", "30", "31", "32", "33", "34", "35", "36", "UniView_IPC", "Hikvision", "Nexcom", "DynaColor" };
        public static string[] CANNTChangeIP_Platform = new string[] { "30", "31", "32", "33", "34", "35", "36", "00" };

        /// <summary>
        /// The prefixes differ in length, from "Z" up to "VMGB".
        /// </summary>
        public static string[] Hikvision_Device = new string[] { "Q", "VMGB", "Z", "A", "R" };    //Hikvision的開頭代碼清單
        public static bool DDC_NonBrand = false;        //Non-Brand So客戶端
        /// <summary>
        /// Keys must match exactly under the default case-sensitive comparer, so "Q51" is found but
        /// "Q510" is not.
        /// </summary>
        public static Dictionary<string, string> DDC_NonBrandName = new Dictionary<string, string>() { { "Q51", "SRB-9200" }, { "VMGB-102", "SRB-9400R" }, { "Q960", "SRB-9100" }, { "VMGB-200", "SRB-9300R" } };

        public static string CanIspUpgItem = string.Empty;              //Canon 韌體更新的Device
        /// <summary>
        /// A value set inside a child task does not flow back to its parent, and any flow that
        /// never sets it reads false.
        /// </summary>
        public static bool OnLoadManualDevice { get { return onLoadManualDevice.Value; } set { onLoadManualDevice.Value = value; } }    //on「匯入設備」的事件 (只在設定它的工作及其子工作中)
        static readonly System.Threading.AsyncLocal<bool> onLoadManualDevice = new System.Threading.AsyncLocal<bool>();
        /// <summary>
        /// Unlike OnLoadManualDevice, these are plain statics, so every thread and task sees one
        /// shared value.
        /// </summary>
        public static bool OnXScan = false;                             //on「XScan」的事件
        public static bool OnChangeIp = false;                          //on「裝置IP設定」的事件
        public static bool OnActiveDevice = false;                     //on「搜尋DDC/B10」的事件
        /// <summary>
        /// Pairs display text with a TimeZoneInfo. Because ToString returns Text, a ComboBox
        /// without a DisplayMember shows Text for each item.
        /// </summary>
        public class ComboboxItem
        {
            public string Text { get; set; }
            public TimeZoneInfo Value { get; set; }

            public override string ToString() { return Text; }
        }
        /// <summary>
        /// Offsets run from -12 to +13, half- and quarter-hour zones included. Index i here
        /// corresponds to index i in the two CST lists below.
        /// </summary>
        public static List<string> TimeZone = new List<string>() { "-12", "-11", "-10", "-09", "-08", "-07", "-06", "-05", "-04:30", "-04", "-03:30", "-03", "-02", "-01", "+00", "+01", "+02", "+03", "+03:30", "+04", "+04:30",
                                                                    "+05", "+05:30", "+05:45", "+06", "+06:30", "+07", "+08", "+09", "+09:30", "+10", "+11", "+12", "+13" };

        /// <summary>
        /// The sign is reversed relative to TimeZone. For example, index 27 is "+08" in TimeZone,
        /// "CST-8" here and "CST-8:00:00" in TimeZoneforHikvision.
        /// </summary>
        public static List<string> TimeZoneforUniview = new List<string>() { "CST12", "CST11", "CST10", "CST9", "CST8", "CST7", "CST6", "CST5", "CST4:30", "CST4", "CST3:30", "CST3", "CST2", "CST1", "CST0", "CST-1", "CST-2", "CST-3", "CST-3:30", "CST-4",
                                                                    "CST-4:30", "CST-5", "CST-5:30", "CST-5:45", "CST-6", "CST-6:30", "CST-7", "CST-8", "CST-9", "CST-9:30", "CST-10", "CST-11", "CST-12", "CST-13" };

        /// <summary>
        /// Same order and reversed sign as TimeZoneforUniview, but written as full
        /// hours:minutes:seconds with an explicit sign, including "CST+0:00:00".
        /// </summary>
        public static List<string> TimeZoneforHikvision = new List<string>() { "CST+12:00:00", "CST+11:00:00", "CST+10:00:00", "CST+9:00:00", "CST+8:00:00", "CST+7:00:00", "CST+6:00:00", "CST+5:00:00", "CST+4:30:00", "CST+4:00:00", "CST+3:30:00",
                                                                    "CST+3:00:00", "CST+2:00:00", "CST+1:00:00", "CST+0:00:00", "CST-1:00:00", "CST-2:00:00", "CST-3:00:00", "CST-3:30:00", "CST-4:00:00", "CST-4:30:00", "CST-5:00:00", "CST-5:30:00",
                                                                    "CST-5:45:00", "CST-6:00:00", "CST-6:30:00", "CST-7:00:00", "CST-8:00:00", "CST-9:00:00", "CST-9:30:00", "CST-10:00:00", "CST-11:00:00", "CST-12:00:00", "CST-13:00:00" };

        /// <summary>
        /// Bare file names with no directory part.
        /// </summary>
        public const string SettingName = "IP_Utility_Setting.xml";
        public const string MDeviceName = "ManualDeviceList.csv";
        public static XElement SettingXml;
        public static List<MFormat> ListManualDevice;

        public static ToolStripMenuItem M1;
        public static ToolStripMenuItem M2;
        public static ToolStripMenuItem M3;
        public static bool StopStop;
        public static bool NoShowMDeviceError;
    }
}
