using System;
using System.Collections.Concurrent;
using EVVADEX.FLOW;
using EVVADEX.FUNC;

namespace EVVADEX
{
    // API 控制代碼 (handle): 掃描表, 設定, 回呼
    public class G
    {
        /* TABLE: KEY = MAC */
        public ConcurrentDictionary<string, UID> UID_SCAN = new ConcurrentDictionary<string, UID>();
        public ConcurrentDictionary<string, UID> UID_MDEVICE = new ConcurrentDictionary<string, UID>();
        public ConcurrentDictionary<string, string> COM_STATUS = new ConcurrentDictionary<string, string>(); // KEY = IP

        /* ACCOUNT (出廠) */
        public string DEFAULT_USER = "admin";
        public string DEFAULT_PWD = "123456";

        /* UDP 搜尋 / 改IP 目標 */
        public string SEARCH_IP = "255.255.255.255";
        public int SEARCH_PORT = 6005;

        /* TIME */
        public int URL_TIMEOUT_MTIME = 5000;
        public int UPLOAD_TIMEOUT_MTIME = 1800000;
        public int SEARCH_TIMEOUT_MTIME = 1000;
        public int BOOT_OFF_TIMEOUT = 60;       // sec
        public int BOOT_ON_TIMEOUT = 100;       // sec
        public int BOOT_ON_WAIT_TIME = 60;      // sec
        public int AFTER_UPG_WAIT_TIME = 120;   // sec

        /* PTZ 容許誤差 (steps) */
        public int PTZ_BURN_IN_STEP = 10;
        public int PTZ_SMOOTH_STEP = 10;

        /* CALLBACK */
        public FUNC_OUTPUT.CALLBACK_CONSOLE CONSOLE;
        public IntPtr CONSOLE_CALLBACK_USER_PARAM;
        public FUNC_OUTPUT.CALLBACK_STATUS STATUS;
        public IntPtr STATUS_CALLBACK_USER_PARAM;
        public FLOW_MDEVICE_SCAN.CALLBACK_MDEVICE MDEVICE;
        public IntPtr MDEVICE_CALLBACK_USER_PARAM;
        public FLOW_ADVANCE_INFO_SCAN.CALLBACK_ADVANCE_INFO ADVANCE_INFO;
        public IntPtr ADVANCE_INFO_CALLBACK_USER_PARAM;
        public FLOW_DIO.DIO_CALLBACK DIO_CALLBACK;
        public IntPtr DIO_MANUAL_CALLBACK_USER_PARAM;
    }
}
