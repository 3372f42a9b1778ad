using System;
using System.Net.NetworkInformation;
using System.Threading;
using System.Windows.Forms;
using IP_Utility.Parameter;

namespace IP_Utility.Function
{
    // 等待: 設備重開機 (ping 斷線、倒數), 重新搜尋直到設備回到清單
    static class Wait
    {
        public static void Sec(int s) => Thread.Sleep(s * 1000);

        // 等待工作完成, UI 執行緒上繼續處理訊息
        public static void Task(System.Threading.Tasks.Task task)
        {
            while (!task.Wait(100)) Application.DoEvents();
        }

        // ping 到設備不再回應 (開始重開機) 為止: ICMP 或其 HTTP 埠不通 (同 EVVADEX FUNC_WAIT.BOOT_OFF); upgrade: 燒錄較久, 次數加倍; silent: 不改狀態
        public static void Ping(string mac, string ip, bool upgrade, bool silent)
        {
            int port = (int)Data.QGet(mac, "DEVICE_PORT", true);
            if (!silent) Data.QUpdate(mac, "DEVICE_STATUS_REPORT", CText.IDS_ST_REBOOTING, Code.PingStart);
            using (System.Net.NetworkInformation.Ping ping = new System.Net.NetworkInformation.Ping())
                for (int i = 0; i < Default.PingTimes * (upgrade ? 2 : 1); i++)
                {
                    bool on;
                    try { on = ping.Send(ip, 1000).Status == IPStatus.Success && (port == 0 || MDevice.ConnectCheck(System.Net.IPAddress.Parse(ip), port, 1)); }
                    catch (Exception) { on = false; }
                    if (!on)
                    {
                        if (!silent) Data.QUpdate(mac, "DEVICE_STATUS_REPORT", CText.IDS_ST_REBOOTING, Code.PingOff);
                        return;
                    }
                    if (!silent) Data.QUpdate(mac, "DEVICE_STATUS_REPORT", CText.IDS_ST_REBOOTING, Code.PingOn);
                    Thread.Sleep(1000);
                }
            if (!silent) Data.QUpdate(mac, "DEVICE_STATUS_REPORT", CText.IDS_ST_REBOOTING, Code.PingTm);
        }

        // 等設備開機
        public static void Loop(int seconds, string mac)
        {
            Console.WriteLine("{0} wait {1} sec", mac, seconds);
            Sec(seconds);
        }

        public static void AutoScan(string mac, string status) => Scan(mac, status, "ZalvaRel", MDevice.GetDeviceForAuto);

        public static void UniViewAutoScan(string mac, string status) => Scan(mac, status, "Onvif", m => Manual(m, MDevice.GetOnvifDevice));

        public static void HikvisionAutoScan(string mac, string status) => Scan(mac, status, "Hikvision", m => Manual(m, MDevice.GetHikvisionDevice));

        // 手動加入的設備: 直接以 IP 重新取得
        static void Manual(string mac, Action<RowViewFormat> get)
        {
            string ip = (string)Data.QGet(mac, "DEVICE_WAN_IP");
            if (!G.Mip.Contains(ip)) return;
            try { get(new RowViewFormat { Ip = ip, Port = (int)Data.QGet(ip, "DEVICE_PORT", true) }); }
            catch (Exception ex) { Console.WriteLine(ex.Message); }
        }

        // 該列設為 AutoUpdate(11), 重新搜尋, 直到該列被更新 (搜尋到: 12, 手動設備: 其他) 或次數用完
        static void Scan(string mac, string status, string brand, Action<string> manual)
        {
            Data.QUpdate(mac, "DEVICE_STATUS_REPORT", (string)Data.QGet(mac, "DEVICE_STATUS_REPORT"), Code.AutoUpdate);
            for (int i = 0; i == 0 || i < Default.AutoScanTimes && Data.QGet(mac, "CMD_RETURN", true).Equals(Code.AutoUpdate); i++)
            {
                Search(brand);
                manual(mac);
                Sec(Default.AutoScanSec);
            }
            Data.QUpdate(mac, "DEVICE_STATUS_REPORT", status, Code.AutoUpdateOk);
        }

        // 設備搜尋 (自家/ENR UDP, WS-Discovery, SADP)
        static void Search(string brand) => Function.Search.Again(brand);
    }
}
