using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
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
        // 送出的目標: 預設廣播; 執行/測試時以環境變數 IPU_TARGET 指到本機 (127.0.0.1)
        public static IPAddress Target = IPAddress.Parse(System.Environment.GetEnvironmentVariable("IPU_TARGET") ?? "255.255.255.255");
        public const int Port = 10000;         // 設備的搜尋/設定埠
        const int MsgIpChg = 2;                // msgType: 變更 IP

        static byte[] Field(string s, int size)
        {
            byte[] b = new byte[size];
            Encoding.ASCII.GetBytes(s ?? "", 0, System.Math.Min((s ?? "").Length, size), b, 0);
            return b;
        }

        // 依 MAC 變更設備的 IP: 成功送出回傳 Code.UdpOkSend, 失敗 Code.UdpNgSend
        public static int SendIpChg(string mac, string newIp, string cmdReturnCode)
        {
            UdpPack.DevIpChgPattern p = new UdpPack.DevIpChgPattern
            {
                header = Encoding.ASCII.GetBytes("ACTi"),
                msgType = System.BitConverter.GetBytes(MsgIpChg),
                length = System.BitConverter.GetBytes(224),
                mac = Field(mac, 32),
                username = Field(Default.CUser, 32),
                password = Field(Default.CPwd, 64),
                wanType = System.BitConverter.GetBytes(Default.WanType),
                wanIp = Field(newIp, 16),
                wanMask = Field(Default.Mask, 16),
                wanGw = Field(Default.Getway, 16),
                lanIp = new byte[16],
                lanMask = new byte[16]
            };
            try
            {
                byte[] data = UdpPack.StructToBytes(p);
                using (UdpClient udp = new UdpClient())
                {
                    udp.EnableBroadcast = true;
                    udp.Send(data, data.Length, new IPEndPoint(Target, Port));
                }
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
