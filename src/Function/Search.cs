using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Linq;
using IP_Utility.Hikvision;
using IP_Utility.Parameter;

namespace IP_Utility.Function
{
    /// <summary>
    /// 搜尋設備: 各廠牌的探測封包送到設定檔的搜尋位址, 回覆交給 XData 的解析再 XData.Fill
    /// </summary>
    static class Search
    {
        const int ListenMs = 3000;      //每次搜尋等待回覆的時間

        class Probe
        {
            public string Name, Ip;     //Ip: 一個或多個位址, 以 , 分隔
            public int Port;
            public Func<byte[]> Request;
            public Func<byte[], object>[] Parse;
        }

        //預設: 網路廣播與各協定的多播群組; 設定檔 <SEARCH><PROBE Name Ip Port/></SEARCH> 可改
        static readonly Probe[] Probes =
        {
            //自家設備與 ENR: 同一個請求, EVVADEX FUNC_SCAN 的搜尋請求
            new Probe { Name = "ZalvaRel", Ip = "255.255.255.255", Port = 6005, Request = EVVADEX.FUNC.FUNC_SCAN.SEARCH_REQ,
                Parse = new Func<byte[], object>[] { b => b.Length < Marshal.SizeOf(typeof(UdpPack.DevSearchResp2Pkt)) ? null : XData.UdpDataReceive(b), XData.UdpDataReceiveEnr } },
            //ONVIF WS-Discovery Probe
            new Probe { Name = "Onvif", Ip = "239.255.255.250", Port = 3702, Request = () => Encoding.UTF8.GetBytes(
                "<?xml version=\"1.0\" encoding=\"UTF-8\"?><s:Envelope xmlns:s=\"http://www.w3.org/2003/05/soap-envelope\" xmlns:a=\"http://schemas.xmlsoap.org/ws/2004/08/addressing\" xmlns:d=\"http://schemas.xmlsoap.org/ws/2005/04/discovery\" xmlns:dn=\"http://www.onvif.org/ver10/network/wsdl\">" +
                "<s:Header><a:Action s:mustUnderstand=\"1\">http://schemas.xmlsoap.org/ws/2005/04/discovery/Probe</a:Action><a:MessageID>urn:uuid:" + Guid.NewGuid() + "</a:MessageID>" +
                "<a:ReplyTo><a:Address>http://schemas.xmlsoap.org/ws/2004/08/addressing/role/anonymous</a:Address></a:ReplyTo><a:To s:mustUnderstand=\"1\">urn:schemas-xmlsoap-org:ws:2005:04:discovery</a:To></s:Header>" +
                "<s:Body><d:Probe><d:Types>dn:NetworkVideoTransmitter</d:Types></d:Probe></s:Body></s:Envelope>"),
                Parse = new Func<byte[], object>[] { XData.UdpOnvifDataReceive } },
            //Hikvision SADP XML
            new Probe { Name = "Hikvision", Ip = "239.255.255.250", Port = 37020, Request = () => Encoding.UTF8.GetBytes(
                "<?xml version=\"1.0\" encoding=\"utf-8\"?><Probe><Uuid>" + Guid.NewGuid().ToString().ToUpper() + "</Uuid><Types>inquiry</Types></Probe>"),
                Parse = new Func<byte[], object>[] { XData.UdpHikvisionDataReceive } },
            //Nexcom: 回覆的 10 byte 標頭
            new Probe { Name = "Nexcom", Ip = "255.255.255.255", Port = 10002, Request = () => new byte[] { 20, 25, 214, 138, 0, 223, 17, 191, 161, 15 },
                Parse = new Func<byte[], object>[] { XData.UdpNexcomDataReceive } },
            //DynaColor: 回覆的標頭 "DynaColor," XOR 0xFF 再 base64
            new Probe { Name = "DynaColor", Ip = "255.255.255.255", Port = 10003,
                Request = () => Encoding.ASCII.GetBytes(Convert.ToBase64String(Encoding.ASCII.GetBytes("DynaColor,").Select(b => (byte)(b ^ 0xFF)).ToArray())),
                Parse = new Func<byte[], object>[] { XData.UdpDynaColorDataReceive } },
        };

        static SadpHelper.CallBack sadpCallBack;    //留住委派, 免得被回收

        /// <summary>
        /// 開啟與「重新整理」: 清空列表, 各協定搜尋, 再探測手動加入的設備
        /// </summary>
        public static void Run()
        {
            if (CDataGridView.View.InvokeRequired) { CDataGridView.View.Invoke((MethodInvoker)Run); return; }

            CDataGridView.View.Rows.Clear();
            lock (G.Lmac) G.Lmac.Clear();
            lock (G.Lip) G.Lip.Clear();
            G.Mip.Clear();
            Data.DCount(0);

            List<Tuple<Probe, IPEndPoint[]>> probes = Targets();
            Task.Factory.StartNew(() => Sadp(true));
            foreach (var p in probes) Task.Factory.StartNew(() => Send(p.Item1, p.Item2));
            Task.Factory.StartNew(ManualDevice);
        }

        /// <summary>
        /// Wait.AutoScan 等: 不清列表, 以該協定 (ZalvaRel / Onvif / Hikvision) 再搜尋一次, 等到收完回覆
        /// </summary>
        public static void Again(string name)
        {
            if (name == "Hikvision") Sadp(false);
            Task.WaitAll(Targets().Where(p => p.Item1.Name == name).Select(p => Task.Factory.StartNew(() => Send(p.Item1, p.Item2))).ToArray());
        }

        /// <summary>
        /// 關閉程式時停止 SADP
        /// </summary>
        public static void Stop()
        {
            lock (Probes)
            {
                if (sadpCallBack == null) return;
                try
                {
                    SadpHelper.SADP_Stop();
                    SadpHelper.SADP_Clearup();
                }
                catch (Exception e) { Console.WriteLine(e.Message); }
                sadpCallBack = null;
            }
        }

        //自家設備的位址: UdpSend 的改 IP 也送到這裡
        public static IPEndPoint[] Own()
        {
            return Targets().First(t => t.Item1.Name == "ZalvaRel").Item2;
        }

        //設定檔的搜尋位址; 沒有時寫入預設值
        static List<Tuple<Probe, IPEndPoint[]>> Targets()
        {
            XElement search = G.SettingXml?.Element("SEARCH");
            if (G.SettingXml != null && search == null)
            {
                G.SettingXml.Add(search = new XElement("SEARCH", Probes.Select(p => new XElement("PROBE",
                    new XAttribute("Name", p.Name), new XAttribute("Ip", p.Ip), new XAttribute("Port", p.Port)))));
                LoadSave.SaveXml();
            }

            var list = new List<Tuple<Probe, IPEndPoint[]>>();
            foreach (Probe p in Probes)
            {
                XElement x = search?.Elements("PROBE").FirstOrDefault(o => (string)o.Attribute("Name") == p.Name);
                int port = (int?)x?.Attribute("Port") ?? p.Port;
                string ips = (string)x?.Attribute("Ip") ?? p.Ip;
                list.Add(Tuple.Create(p, ips.Split(',').Select(o => o.Trim()).Where(o => o != "").Select(o => new IPEndPoint(IPAddress.Parse(o), port)).ToArray()));
            }
            return list;
        }

        //送出探測封包, 收回覆直到時間到
        static void Send(Probe p, IPEndPoint[] to)
        {
            if (to.Length == 0) return;
            try
            {
                using (UdpClient udp = new UdpClient(new IPEndPoint(G.LockIp ?? IPAddress.Any, 0)))
                {
                    udp.EnableBroadcast = true;
                    byte[] request = p.Request();
                    foreach (IPEndPoint ep in to) udp.Send(request, request.Length, ep);

                    DateTime end = DateTime.Now.AddMilliseconds(ListenMs);
                    while (DateTime.Now < end)
                    {
                        if (!udp.Client.Poll(Math.Max(0, (int)(end - DateTime.Now).TotalMilliseconds) * 1000, SelectMode.SelectRead)) break;
                        IPEndPoint from = null;
                        byte[] reply;
                        try { reply = udp.Receive(ref from); }
                        catch (SocketException) { continue; }      //Windows 的 ICMP 不可達
                        foreach (var parse in p.Parse)
                        {
                            try { XData.Fill(parse(reply)); }
                            catch (Exception e) { Console.WriteLine(e.Message); }
                        }
                    }
                }
            }
            catch (Exception e) { Console.WriteLine($@"{p.Name} search: {e.Message}"); }
        }

        //Hikvision SADP SDK: 開始(重新開始)搜尋, 或再詢問一次
        static void Sadp(bool restart)
        {
            lock (Probes)
            try
            {
                if (restart && sadpCallBack != null)
                {
                    SadpHelper.SADP_Stop();
                    SadpHelper.SADP_Clearup();
                    sadpCallBack = null;
                }
                if (sadpCallBack == null)
                {
                    sadpCallBack = SadpDevice;
                    if (!SadpHelper.SADP_Start_V40(sadpCallBack)) { Console.WriteLine($@"SADP start: {SadpHelper.SADP_GetLastError()}"); sadpCallBack = null; return; }
                }
                SadpHelper.SADP_SendInquiry();
            }
            catch (Exception e) { Console.WriteLine($@"SADP: {e.Message}"); sadpCallBack = null; }
        }

        static void SadpDevice(ref SadpHelper.SADP_DEVICE_INFO_V40 lpDeviceInfo, IntPtr pUserData)
        {
            if (lpDeviceInfo.struSadpDeviceInfo.iResult == SadpHelper.SADP_DEC) return;    //設備下線
            XData.Fill(XData.SDKHikvisionDataReceive(lpDeviceInfo));
        }

        //匯入設備: ManualDeviceList.csv (Ip,Mac,Port) 的設備逐一探測
        static void ManualDevice()
        {
            G.OnLoadManualDevice = true;
            Parallel.ForEach(LoadSave.ManualDeviceList().ToList(), Default.ParallelMax, fm =>
            {
                RowViewFormat o = new RowViewFormat
                {
                    Ip = fm.Ip.ToString(),
                    Port = fm.Port,
                    Status = CText.IDS_ST_MANUALADD_OK,
                    Code = Code.IDS_ST_MANUALADD_OK
                };
                try
                {
                    if (MDevice.ConnectCheck(fm.Ip, fm.Port, 5)) MDevice.GetDevice(o);
                }
                catch (Exception e) { Console.WriteLine(e.Message); }
            });
            G.OnLoadManualDevice = false;
        }
    }
}
