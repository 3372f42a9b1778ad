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
    }
}
