using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace EVVADEX.FUNC
{
    // 回覆解析 / 掃描表
    public static class FUNC_DATA
    {
        // "KEY='value'", "OK: KEY='value'", "Key = Value" => (KEY, value)
        private static IEnumerable<KeyValuePair<string, string>> LINES(string text)
        {
            foreach (var LINE in (text ?? string.Empty).Split('\n'))
            {
                var s = LINE.Trim();
                if (s.StartsWith("OK:")) s = s.Substring(3).Trim();
                var i = s.IndexOf('=');
                if (i <= 0) continue;
                yield return new KeyValuePair<string, string>(
                    s.Substring(0, i).Trim().ToUpper().Replace(' ', '_'),
                    s.Substring(i + 1).Trim().Trim('\''));
            }
        }

        private static string KV(URL_RESULT r, string key)
        {
            return LINES(r.RESULT).Where(x => x.Key == key).Select(x => x.Value).FirstOrDefault();
        }

        public static string GET_VALUE(URL_RESULT result)
        {
            return LINES(result.RESULT).Select(x => x.Value).FirstOrDefault() ?? string.Empty;
        }

        public static string GET_STATUS(URL_RESULT result)
        {
            var s = (result.RESULT ?? string.Empty).Trim();
            return s.Contains("=") ? GET_VALUE(result) : s;
        }

        public static SYSTEM_INFO SYSTEM_INFO(this URL_RESULT result)
        {
            object SI = new SYSTEM_INFO();
            foreach (var F in typeof(SYSTEM_INFO).GetFields().Where(f => f.FieldType == typeof(string)))
                F.SetValue(SI, string.Empty);
            string PF = string.Empty;
            foreach (var KV in LINES(result.RESULT))
            {
                var KEY = KV.Key == "CHANNELS" ? "CHANNEL" : KV.Key;
                if (KEY == "PLATFORM") { PF = KV.Value; continue; }
                var F = typeof(SYSTEM_INFO).GetField(KEY);
                if (F != null && F.FieldType == typeof(string)) F.SetValue(SI, KV.Value);
            }
            var R = (SYSTEM_INFO)SI;
            R.PLATFORM = TO_PLATFORM(PF, R.CHANNEL);
            return R;
        }

        // "Platform = X" (+ Channels) => PLATFORM
        private static PLATFORM TO_PLATFORM(string pf, string ch)
        {
            switch (pf)
            {
                case "A": return PLATFORM.A1;
                case "AB": return PLATFORM.AB_S266;
                case "AB2L": return PLATFORM.AB_S288;
                case "V":
                    switch (ch) { case "1": return PLATFORM.V1_01; case "4": return PLATFORM.V1_04; case "8": return PLATFORM.V1_08; case "16": return PLATFORM.V1_16; }
                    return PLATFORM.V1;
            }
            PLATFORM P;
            return Enum.TryParse(pf, out P) ? P : PLATFORM.UNKNOW;
        }

        public static SYSTEM_LOG SYSTEM_LOG(this URL_RESULT result)
        {
            var SL = new SYSTEM_LOG { BOOTLOADER = string.Empty, DEVCAP = string.Empty };
            foreach (var KV in LINES(result.RESULT))
            {
                var ON = KV.Value == "OK" || KV.Value == "1" || KV.Value == "YES";
                if (KV.Key.Contains("ISP")) SL.ISP_FIRMWARE = KV.Value.Replace("ISP-F", "ISP-U");
                else if (KV.Key.Contains("BOOTLOADER")) SL.BOOTLOADER = KV.Value;
                else if (KV.Key.Contains("DEVCAP")) SL.DEVCAP = KV.Value;
                else if (KV.Key == "RTC") SL.RTC = ON;
                else if (KV.Key.StartsWith("SD")) SL.SD_CARD = ON;
                else if (KV.Key.StartsWith("G_SENSOR")) SL.G_SENSOR = ON;
                else if (KV.Key.StartsWith("LIGHT")) SL.LIGHT_SENSOR = ON;
            }
            return SL;
        }

        public static V2_WAN_STATUS V2_WAN_STATUS(this URL_RESULT result)
        {
            var W = new V2_WAN_STATUS();
            int.TryParse(KV(result, "WAN_TYPE"), out W.WAN_TYPE);
            W.WAN_IP = KV(result, "WAN_IP") ?? string.Empty;
            W.WAN_NETMASK = KV(result, "WAN_NETMASK") ?? string.Empty;
            W.WAN_GATEWAY = KV(result, "WAN_GATEWAY") ?? string.Empty;
            W.DNS_PRIMARY = string.IsNullOrEmpty(KV(result, "DNS_PRIMARY")) ? "0.0.0.0" : KV(result, "DNS_PRIMARY");
            W.DNS_SECONDARY = string.IsNullOrEmpty(KV(result, "DNS_SECONDARY")) ? "0.0.0.0" : KV(result, "DNS_SECONDARY");
            W.MAC = KV(result, "MAC") ?? string.Empty;
            W.BONJOUR_CONFIG = KV(result, "BONJOUR_CONFIG") ?? string.Empty;
            W.LLIP = KV(result, "LLIP") ?? string.Empty;
            W.IPv6 = KV(result, "IPV6") ?? string.Empty;
            return W;
        }

        public static PORT_INFO PORT_INFO(URL_RESULT result)
        {
            var P = new PORT_INFO();
            int.TryParse(KV(result, "PORT_HTTP"), out P.PORT_HTTP);
            int.TryParse(KV(result, "PORT_VIDEO"), out P.PORT_VIDEO);
            int.TryParse(KV(result, "PORT_CONTROL"), out P.PORT_CONTROL);
            int.TryParse(KV(result, "V2_PORT_RTSP"), out P.V2_PORT_RTSP);
            return P;
        }

        // DIO_STATUS='0xOI' (DO 高4位, DI 低4位) 或 '0xDDDD,0xOOOO' (16 位)
        public static DIO_STATUS DIO_STATUS(URL_RESULT result)
        {
            var V = GET_VALUE(result).Split(',').Select(x => x.Trim() == "" ? 0 : Convert.ToInt32(x.Trim(), 16)).ToArray();
            return V.Length > 1 ? new DIO_STATUS { DI = V[0], DO = V[1] } : new DIO_STATUS { DI = V[0] & 0x0F, DO = V[0] >> 4 };
        }

        public static AUTO_FIRMWARE_INFO AUTO_FIRMWARE_INFO(URL_RESULT result)
        {
            var A = new AUTO_FIRMWARE_INFO();
            int.TryParse(KV(result, "NEW_FIRMWARE_COUNT"), out A.NEW_FIRMWARE_COUNT);
            return A;
        }

        // 上傳頁 <input type="FILE" name="KEY" ...>
        public static string GET_UPG_KEY(URL_RESULT result)
        {
            var M = Regex.Match(result.RESULT ?? string.Empty, "type=\"FILE\"\\s+name=\"([^\"]*)\"", RegexOptions.IgnoreCase);
            return M.Success ? M.Groups[1].Value : string.Empty;
        }

        // 檔名與目前版本同系列 (前 len 字)
        public static bool CK_UPG_FILE_FORMAT(string name, string fw, int start = 0, int len = 10)
        {
            if (name == null || fw == null || name.Length < start + len || fw.Length < start + len) return false;
            return name.Substring(start, len) == fw.Substring(start, len);
        }

        public static string GetNameFormPath(string path)
        {
            return path.Substring(path.LastIndexOfAny(new[] { '\\', '/' }) + 1);
        }

        public static string S2H(string text)
        {
            return string.Concat(Encoding.ASCII.GetBytes(text).Select(b => b.ToString("X2")));
        }

        // bit: 1 起算
        public static bool IS_BIT_HI_LEVEL(int value, int bit)
        {
            return ((value >> (bit - 1)) & 1) == 1;
        }

        public static bool IsBootOff(STATUS status) { return status == STATUS.BOOT_OFF; }
        public static bool IsBootOn(STATUS status) { return status == STATUS.BOOT_ON; }

        /* TABLE */
        public static string MAC_KEY(string mac)
        {
            return (mac ?? string.Empty).Trim().ToUpper().Replace('-', ':');
        }

        // 找不到 => 空 UID
        public static UID CD_GET(ConcurrentDictionary<string, UID> cd, string mac)
        {
            UID uid;
            return cd.TryGetValue(MAC_KEY(mac), out uid) ? uid : new UID(null, string.Empty, string.Empty);
        }

        public static void CD_STORE(ConcurrentDictionary<string, UID> cd, string mac, UID uid)
        {
            cd[MAC_KEY(mac)] = uid;
        }

        public static void CD_KILL<T>(this ConcurrentDictionary<string, T> cd, string key)
        {
            T v;
            cd.TryRemove(key, out v);
        }

        public static bool CD_FIND<T>(this ConcurrentDictionary<string, T> cd, string key)
        {
            return cd.ContainsKey(key);
        }
    }
}
