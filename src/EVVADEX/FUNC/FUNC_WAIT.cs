using System;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

namespace EVVADEX.FUNC
{
    // 等待: 延遲, 重開機 (關 / 開)
    public static class FUNC_WAIT
    {
        // 流程延遲的倍率 (測試可縮短)
        public static double TIME_SCALE = 1;

        public static Task DELAY(int ms)
        {
            return Task.Delay((int)(ms * TIME_SCALE));
        }

        // 固定等待 (sec), 每秒回報剩餘
        public static void NORMAL_WAIT(UID uid, int sec)
        {
            for (int i = sec; i > 0; i--)
            {
                FUNC_OUTPUT.STATUS(uid.H, new FILL_STATUS(uid, STATUS.WATING, i.ToString()));
                DELAY(1000).Wait();
            }
        }

        // 等 UI 設定 FLOW_DIO.DIO_WAIT_MSG_PUSH
        public static void LOOP_WAIT(bool flag)
        {
            while (!flag && !FLOW.FLOW_DIO.DIO_WAIT_MSG_PUSH) Thread.Sleep(50);
        }

        // 裝置停止回應 (HTTP 連不上兩次)
        public static STATUS BOOT_OFF(UID uid)
        {
            var H = uid.H;
            if (!H.UID_SCAN.ContainsKey(FUNC_DATA.MAC_KEY(uid.MAC))) FUNC_SCAN.SEARCH(H);
            var X = FUNC_DATA.CD_GET(H.UID_SCAN, uid.MAC);
            if (X.MAC == string.Empty) X = uid;
            var END = DateTime.Now.AddSeconds(H.BOOT_OFF_TIMEOUT);
            for (int MISS = 0; DateTime.Now < END; Thread.Sleep(500))
            {
                MISS = TCP(X.IP, X.PORT) ? 0 : MISS + 1;
                if (MISS < 2) continue;
                H.UID_SCAN.CD_KILL(FUNC_DATA.MAC_KEY(uid.MAC));   // 待 BOOT_ON 搜尋再找到
                FUNC_OUTPUT.STATUS(H, new FILL_STATUS(uid, STATUS.BOOT_OFF));
                return STATUS.BOOT_OFF;
            }
            return STATUS.BOOT_OFF_TM;
        }

        // 搜尋再找到 MAC 且 HTTP 可連 => UID_SCAN 已更新
        public static STATUS BOOT_ON(UID uid)
        {
            var H = uid.H;
            var END = DateTime.Now.AddSeconds(H.BOOT_ON_TIMEOUT);
            while (DateTime.Now < END)
            {
                FUNC_OUTPUT.STATUS(H, new FILL_STATUS(uid, STATUS.AUTO_SCAN));
                FUNC_SCAN.SEARCH(H);
                var X = FUNC_DATA.CD_GET(H.UID_SCAN, uid.MAC);
                if (X.MAC != string.Empty && TCP(X.IP, X.PORT))
                {
                    FUNC_OUTPUT.STATUS(H, new FILL_STATUS(X, STATUS.BOOT_ON));
                    return STATUS.BOOT_ON;
                }
            }
            return STATUS.BOOT_ON_TM;
        }

        private static bool TCP(string ip, int port)
        {
            try
            {
                using (var C = new TcpClient())
                    return C.ConnectAsync(ip, port == 0 ? 80 : port).Wait(1000) && C.Connected;
            }
            catch (Exception) { return false; }
        }
    }
}
