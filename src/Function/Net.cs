using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using EVVADEX;
using EVVADEX.FUNC;
using IP_Utility.Parameter;

namespace IP_Utility.Function
{
    // 本機網卡的 IPv4 位址與遮罩
    static class Net
    {
        static IEnumerable<UnicastIPAddressInformation> V4() =>
            NetworkInterface.GetAllNetworkInterfaces().Where(n => n.OperationalStatus == OperationalStatus.Up)
                .SelectMany(n => n.GetIPProperties().UnicastAddresses).Where(a => a.Address.AddressFamily == AddressFamily.InterNetwork);

        public static IEnumerable<IPAddress> LocationIp() => V4().Select(a => a.Address).ToList();

        public static IEnumerable<IPAddress> LocationMasks() => V4().Where(a => a.IPv4Mask != null).Select(a => a.IPv4Mask).ToList();
    }

    // XScan 要 ping 的設備
    class PingNeed
    {
        public string Ip { get; set; }
        public int Port { get; set; }
    }

    // 自家設備 UDP 指令 (UdpPack.DevIpChgPattern)
    static class UdpSend
    {
        // 依 MAC 變更設備的 IP: 以 EVVADEX FUNC_SCAN.CHG_IP_SEND 送到設定檔自家設備的搜尋位址 (Search.Own);
        // 成功送出回傳 Code.UdpOkSend, 失敗 Code.UdpNgSend
        public static int SendIpChg(string mac, string newIp, string cmdReturnCode)
        {
            try
            {
                foreach (IPEndPoint to in Search.Own())
                    FUNC_SCAN.CHG_IP_SEND(new IPChgReq
                    {
                        H = new EVVADEX.G { SEARCH_IP = to.Address.ToString(), SEARCH_PORT = to.Port },
                        MAC = mac, User = Default.CUser, Pwd = Default.CPwd,
                        WanType = Default.WanType, WanIP = newIp, WanMask = Default.Mask, WanGateway = Default.Getway
                    });
                return Code.UdpOkSend;
            }
            catch (SocketException ex)
            {
                System.Console.WriteLine("SendIpChg {0} {1} {2}", mac, cmdReturnCode, ex.Message);
                return Code.UdpNgSend;
            }
        }
    }
}
