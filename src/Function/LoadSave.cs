using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml.Linq;
using IP_Utility.Parameter;

namespace IP_Utility.Function
{
    /// <summary>
    /// 設定檔 (G.SettingName) 與手動設備清單 (G.MDeviceName), 放在程式旁邊
    /// </summary>
    static class LoadSave
    {
        static readonly object Lock = new object();

        static string PathOf(string name)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name);
        }

        public static void OpenXml()
        {
            lock (Lock)
            {
                try
                {
                    G.SettingXml = File.Exists(PathOf(G.SettingName)) ? XElement.Load(PathOf(G.SettingName)) : new XElement("SETTING");
                }
                catch (Exception e)
                {
                    Console.WriteLine("OpenXml: {0}", e.Message);
                    G.SettingXml = new XElement("SETTING");
                }
            }
        }

        public static void SaveXml()
        {
            lock (Lock)
            {
                if (G.SettingXml != null) G.SettingXml.Save(PathOf(G.SettingName));
            }
        }

        public static void SaveLanguage(CultureInfo ci)
        {
            if (G.SettingXml == null) OpenXml();
            G.SettingXml.SetElementValue("LANGUAGE", ci.Name);
            SaveXml();
        }

        //上次的語言, 沒有則 en-US
        public static CultureInfo LoadLanguage()
        {
            if (G.SettingXml == null) OpenXml();
            var name = (string)G.SettingXml.Element("LANGUAGE");
            try
            {
                return new CultureInfo(string.IsNullOrEmpty(name) ? "en-US" : name);
            }
            catch (CultureNotFoundException)
            {
                return new CultureInfo("en-US");
            }
        }

        //上次選的路徑: <PATH Key=".." Folder=".." File=".."/>
        public static void PathFileSave(string folder, string file, string key)
        {
            if (G.SettingXml == null) OpenXml();
            G.SettingXml.Elements("PATH").Where(x => (string)x.Attribute("Key") == key).Remove();
            G.SettingXml.Add(new XElement("PATH", new XAttribute("Key", key), new XAttribute("Folder", folder), new XAttribute("File", file)));
            SaveXml();
        }

        //[0] 資料夾, [1] 檔案; 沒有則 null
        public static string[] PathFileLoad(string key)
        {
            if (G.SettingXml == null) OpenXml();
            var x = G.SettingXml.Elements("PATH").FirstOrDefault(o => (string)o.Attribute("Key") == key);
            return x == null ? null : new[] { (string)x.Attribute("Folder") ?? "", (string)x.Attribute("File") ?? "" };
        }

        //XScan 範圍: <XSCAN><ZONE IpStart IpEnd Port Qty/></XSCAN>, 關閉 XScan 時 SaveXml
        internal static void XScanZoneSave(XForm.XScan.XScanRow row)
        {
            if (G.SettingXml == null) OpenXml();
            var zones = G.SettingXml.Element("XSCAN");
            if (zones == null) G.SettingXml.Add(zones = new XElement("XSCAN"));
            if (XScanZone(row) != null) return;     //載入時 AddRow 會再存一次
            zones.Add(new XElement("ZONE", new XAttribute("IpStart", row.IpStart), new XAttribute("IpEnd", row.IpEnd),
                new XAttribute("Port", row.Port), new XAttribute("Qty", row.Qty)));
        }

        internal static void XScanZoneDelete(XForm.XScan.XScanRow row)
        {
            var x = XScanZone(row);
            if (x != null) x.Remove();
        }

        static XElement XScanZone(XForm.XScan.XScanRow row)
        {
            return G.SettingXml?.Element("XSCAN")?.Elements("ZONE").FirstOrDefault(x => (string)x.Attribute("IpStart") == row.IpStart &&
                (string)x.Attribute("IpEnd") == row.IpEnd && (int?)x.Attribute("Port") == row.Port);
        }

        public static void XScanZoneLoad()
        {
            if (G.SettingXml == null) OpenXml();
            var zones = G.SettingXml.Element("XSCAN");
            if (zones == null) return;
            foreach (var x in zones.Elements("ZONE").ToList())
                XForm.XScan.AddRow(new XForm.XScan.XScanRow { IpStart = (string)x.Attribute("IpStart"), IpEnd = (string)x.Attribute("IpEnd"),
                    Port = (int?)x.Attribute("Port") ?? 0, Qty = (int?)x.Attribute("Qty") ?? 1 });
        }

        public static void ManualDeviceSave(MFormat fm)
        {
            lock (Lock)
            {
                var list = ManualDeviceList();
                list.RemoveAll(x => x.Ip.Equals(fm.Ip));
                list.Add(fm);
                ManualDeviceWrite(list);
            }
        }

        public static void ManualDeviceDelete(MFormat fm)
        {
            lock (Lock)
            {
                var list = ManualDeviceList();
                list.RemoveAll(x => x.Ip.Equals(fm.Ip));
                ManualDeviceWrite(list);
            }
        }

        //csv: Ip,Mac,Port
        internal static List<MFormat> ManualDeviceList()
        {
            if (G.ListManualDevice != null) return G.ListManualDevice;
            G.ListManualDevice = new List<MFormat>();
            if (!File.Exists(PathOf(G.MDeviceName))) return G.ListManualDevice;
            foreach (var s in File.ReadAllLines(PathOf(G.MDeviceName)).Select(l => l.Split(',')).Where(s => s.Length == 3))
            {
                IPAddress ip;
                int port;
                if (IPAddress.TryParse(s[0], out ip) && int.TryParse(s[2], out port))
                    G.ListManualDevice.Add(new MFormat { Ok = true, Ip = ip, Mac = s[1], Port = port });
            }
            return G.ListManualDevice;
        }

        static void ManualDeviceWrite(List<MFormat> list)
        {
            File.WriteAllLines(PathOf(G.MDeviceName), list.Select(x => string.Format("{0},{1},{2}", x.Ip, x.Mac, x.Port)));
        }

        //Setting 視窗的選擇: 物件的屬性存成同名的 attribute
        static XElement ToXml(string name, object o)
        {
            return new XElement(name, o.GetType().GetProperties().Select(p => new XAttribute(p.Name, p.GetValue(o) ?? "")));
        }

        static T FromXml<T>(XElement x) where T : class, new()
        {
            if (x == null) return null;
            var o = new T();
            foreach (var p in typeof(T).GetProperties().Where(p => x.Attribute(p.Name) != null))
                p.SetValue(o, Convert.ChangeType(x.Attribute(p.Name).Value, p.PropertyType, CultureInfo.InvariantCulture));
            return o;
        }

        static void Put(params XElement[] x)
        {
            if (G.SettingXml == null) OpenXml();
            foreach (var e in x) G.SettingXml.Elements(e.Name).Remove();
            G.SettingXml.Add(x);
            SaveXml();
        }

        //日光節約 "type,t1,mon,wk,time[,day],t2,mon,wk,time[,day]" 與日期 "1,MMdd0000yyyy,HH:mm:ss,zone" 或 "2,ip,sec,zone" (SettingDateTime.Load), 與所選時區的 Id
        public static void SaveDateTime(DateTimeSetting s)
        {
            Put(new XElement("DATE_TIME", new XAttribute("Saving", s.Savingcmd ?? ""), new XAttribute("Date", s.Datecmd ?? ""), new XAttribute("Zone", s.ZoneId ?? "")));
        }

        public static DateTimeSavingFormat LoadDateTime()
        {
            var x = G.SettingXml?.Element("DATE_TIME");
            if (x == null) return null;
            var s = ((string)x.Attribute("Saving")).Split(',');
            var d = ((string)x.Attribute("Date")).Split(',');
            if (s[0] == "" || d[0] == "") return null;   //存的時候是 null: 不載入
            var i = 1;
            Func<int> next = () => int.Parse(s[i++]);
            Func<int, int> day = t => t == 1 ? next() % 7 : 0;   //星期日 = 7 => 0
            var f = new DateTimeSavingFormat { Saving = s[0] == "1", TimeServer = d[0] == "2", ServerOrDate = d[0] == "2" ? d[1] : d[1].Remove(4, 4), PeriodOrTime = d[2], ZoneId = (string)x.Attribute("Zone") };
            f.StartType = next() - 1; f.StartMonth = next() - 1; f.StartWeek = next() - 1; f.StartTime = s[i++]; f.StartDay = day(f.StartType + 1);
            f.EndType = next() - 1; f.EndMonth = next() - 1; f.EndWeek = next() - 1; f.EndTime = s[i++]; f.EndDay = day(f.EndType + 1);
            return f;
        }

        public static void SaveMotion(ListMotionFormat o)
        {
            Put(new XElement("MOTION", ToXml("REGION", o.Region1), ToXml("REGION", o.Region2), ToXml("REGION", o.Region3)));
        }

        public static ListMotionFormat LoadMotion()
        {
            var r = G.SettingXml?.Element("MOTION")?.Elements("REGION").Select(FromXml<MotionFormat>).ToList();
            return r == null || r.Count < 3 ? null : new ListMotionFormat { Region1 = r[0], Region2 = r[1], Region3 = r[2] };
        }

        public static void SaveVideo(VideoFormat s1, VideoFormat s2, VideoFormat s3)
        {
            Put(new XElement("VIDEO", ToXml("STREAM", s1), ToXml("STREAM", s2), ToXml("STREAM", s3)));
        }

        //streamNo 1..3
        public static VideoFormat LoadVideo(int streamNo)
        {
            return FromXml<VideoFormat>(G.SettingXml?.Element("VIDEO")?.Elements("STREAM").ElementAtOrDefault(streamNo - 1));
        }

        public static void SaveAudio(AudioFormat o)
        {
            Put(ToXml("AUDIO", o));
        }

        public static AudioFormat LoadAudio()
        {
            return FromXml<AudioFormat>(G.SettingXml?.Element("AUDIO"));
        }

        //URL 命令: <URL_CMD><SEND Cgi Cmd FilePath/>..., 順序同 CDataGridView.XUrl 的列
        public static void XUrlCmdSave(XUrlFormat fm)
        {
            if (G.SettingXml == null) OpenXml();
            var urlSet = G.SettingXml.Element("URL_CMD");
            if (urlSet == null) G.SettingXml.Add(urlSet = new XElement("URL_CMD"));
            urlSet.Add(ToXml("SEND", fm));
            SaveXml();
        }

        public static void XUrlCmdDelete(int rowIndex)
        {
            var send = G.SettingXml?.Element("URL_CMD")?.Elements("SEND").ElementAtOrDefault(rowIndex);
            if (send == null) return;
            send.Remove();
            SaveXml();
        }

        public static void XUrlCmdLoad()
        {
            foreach (var send in G.SettingXml?.Element("URL_CMD")?.Elements("SEND") ?? Enumerable.Empty<XElement>())
                SettingURLCommand.AddUrlRow(FromXml<XUrlFormat>(send));
        }
    }
}
