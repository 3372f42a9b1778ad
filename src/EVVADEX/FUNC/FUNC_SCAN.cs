using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using IP_Utility.Function;
using IP_Utility.Parameter;

namespace EVVADEX.FUNC
{
    // UDP 搜尋 / 改IP (G.SEARCH_IP : G.SEARCH_PORT)
    public static class FUNC_SCAN
    {
        const string HEAD = "ACTi";
        const int MSG_SEARCH = 1, MSG_IPCHG = 2, IPCHG_SIZE = 224;

        public static void CHG_IP_SEND(IPChgReq REQ)
        {
            var H = REQ.H;
            var P = new UdpPack.DevIpChgPattern
            {
                header = B(HEAD, 4),
                msgType = BitConverter.GetBytes(MSG_IPCHG),
                length = BitConverter.GetBytes(IPCHG_SIZE),
                mac = B(REQ.MAC, 32),
                username = B(REQ.User ?? H.DEFAULT_USER, 32),
                password = B(REQ.Pwd ?? H.DEFAULT_PWD, 64),
                wanType = BitConverter.GetBytes(REQ.WanType),
                wanIp = B(REQ.WanIP, 16),
                wanMask = B(REQ.WanMask, 16),
                wanGw = B(REQ.WanGateway, 16),
                lanIp = B(null, 16),
                lanMask = B(null, 16)
            };
            using (var U = new UdpClient { EnableBroadcast = true })
                U.Send(UdpPack.StructToBytes(P), IPCHG_SIZE, H.SEARCH_IP, H.SEARCH_PORT);
        }

        // 搜尋請求: "ACTi" + 訊息類型 + 長度 (IP_Utility 的搜尋也用)
        public static byte[] SEARCH_REQ()
        {
            return B(HEAD, 4).Concat(BitConverter.GetBytes(MSG_SEARCH)).Concat(BitConverter.GetBytes(12)).ToArray();
        }

        // 搜尋: 回覆 (DevSearchResp2Pkt) 存入 UID_SCAN
        public static void SEARCH(G H)
        {
            var REQ = SEARCH_REQ();
            using (var U = new UdpClient(0) { EnableBroadcast = true })
            {
                U.Send(REQ, REQ.Length, H.SEARCH_IP, H.SEARCH_PORT);
                var END = DateTime.Now.AddMilliseconds(H.SEARCH_TIMEOUT_MTIME);
                while (DateTime.Now < END)
                {
                    byte[] R;
                    try
                    {
                        U.Client.ReceiveTimeout = Math.Max(1, (int)(END - DateTime.Now).TotalMilliseconds);
                        var EP = new IPEndPoint(IPAddress.Any, 0);
                        R = U.Receive(ref EP);
                    }
                    catch (SocketException) { continue; }
                    var E = XData.UdpDataReceiveEnr(R) as RowViewFormat;   // ENR 的回覆: <ENR>...</ENR>
                    if (E != null) { FUNC_DATA.CD_STORE(H.UID_SCAN, E.Mac, new UID(H, E.Mac.ToUpper(), E.Ip, E.Port, E.Fw, E.Sn)); continue; }
                    if (R.Length < 268) continue;
                    var P = (UdpPack.DevSearchResp2Pkt)UdpPack.BytesToStruct(R, new UdpPack.DevSearchResp2Pkt());
                    if (S(P.Head) != HEAD) continue;
                    var MAC = S(P.Mac).ToUpper();
                    var uid = new UID(H, MAC, S(P.WanIp), P.PortHttp[0] | P.PortHttp[1] << 8, S(P.FirmwareVersion), S(P.SerialNum));
                    FUNC_DATA.CD_STORE(H.UID_SCAN, MAC, uid);
                }
            }
        }

        private static byte[] B(string s, int n)
        {
            var R = new byte[n];
            var A = Encoding.ASCII.GetBytes(s ?? string.Empty);
            Array.Copy(A, R, Math.Min(n, A.Length));
            return R;
        }

        private static string S(byte[] b)
        {
            return Encoding.ASCII.GetString(b).Split('\0')[0];
        }
    }

    public static class FUNC_NET
    {
        // 起訖 IP (含), max < 0 不限
        public static IEnumerable<IPAddress> IPS_ZONE(string start, string end, int max)
        {
            uint S = U(start), E = U(end);
            if (S > E) { var t = S; S = E; E = t; }
            for (ulong i = S; i <= E && (max < 0 || i - S < (ulong)max); i++)
                yield return new IPAddress(BitConverter.GetBytes((uint)i).Reverse().ToArray());
        }

        private static uint U(string ip)
        {
            return BitConverter.ToUInt32(IPAddress.Parse(ip).GetAddressBytes().Reverse().ToArray(), 0);
        }
    }
}
