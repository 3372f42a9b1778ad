using System;
using System.IO;
using System.Net;
using System.Text;
using IP_Utility.Parameter;
using Newtonsoft.Json;

namespace IP_Utility.Function
{
    // 自家設備 URL 指令: http://ip:port/cgi-bin/<cgi>?USER=..&PWD=..[&CHANNEL=n|&STREAM=n]&CMD[=value]
    // 回傳整個回應; 連不到設備時回傳 StreamReader.Null
    static class CUrl
    {
        public static string ErrorMessage = string.Empty;

        static StreamReader Send(string url, string method = "GET", string json = null, int timeout = 10000)
        {
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.Method = method;
                request.Timeout = timeout;
                request.ReadWriteTimeout = timeout;
                request.KeepAlive = false;
                if (json != null)
                {
                    byte[] body = Encoding.UTF8.GetBytes(json);
                    request.ContentType = "application/json";
                    request.ContentLength = body.Length;
                    using (Stream s = request.GetRequestStream()) s.Write(body, 0, body.Length);
                }
                using (WebResponse response = request.GetResponse())
                using (MemoryStream ms = new MemoryStream())
                {
                    response.GetResponseStream().CopyTo(ms);
                    return new StreamReader(new MemoryStream(ms.ToArray()));
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("{0} {1}", url, ex.Message);
                return StreamReader.Null;
            }
        }

        // 帳號密碼, 逸出 & # 等字元
        static string Account => $"USER={Uri.EscapeDataString(Default.CUser)}&PWD={Uri.EscapeDataString(Default.CPwd)}";

        static string Query(string cmd, string tag = null, int n = 0) =>
            $"{Account}&{(n > 0 ? $"{tag}={n}&" : "")}{cmd}";

        static StreamReader Cmd(IPAddress ip, int port, string cgi, string cmd, string tag = null, int n = 0, int timeout = 10000) =>
            Send($"http://{ip}:{port}/cgi-bin/{cgi}?{Query(cmd, tag, n)}", timeout: timeout);

        static StreamReader Sys(IPAddress ip, int port, string cmd, int ch = 0) => Cmd(ip, port, "system", cmd, "CHANNEL", ch);

        static StreamReader Encoder(IPAddress ip, int port, string cmd, int stream = 0) => Cmd(ip, port, "encoder", cmd, "STREAM", stream);

        static string Set(string cmd, object value) => value == null ? cmd : $"{cmd}={Uri.EscapeDataString($"{value}")}";

        #region 錯誤處理

        // 回應含 ERROR 或連不到設備時為 true, 並更新該列狀態
        public static bool CheckError(IPAddress ip, StreamReader sr)
        {
            if (sr.Equals(StreamReader.Null))
            {
                ErrorMessage = CText.IDS_ST_TCP_FAIL;
                Data.QUpdate(ip.ToString(), "DEVICE_STATUS_REPORT", CText.IDS_ST_TCP_FAIL, Code.IDS_ST_TCP_FAIL);
                return true;
            }
            while (sr.Peek() >= 0)
            {
                string line = sr.ReadLine();
                if (line == null || line.IndexOf("ERROR", StringComparison.Ordinal) == -1) continue;
                ErrorMessage = line.Trim(' ', '\r', '\n');
                if (!BadAccount(line, ip.ToString()))
                    Data.QUpdate(ip.ToString(), "DEVICE_STATUS_REPORT", CText.IDS_ST_URLSET_FAIL, Code.IDS_ST_URLSET_FAIL);
                return true;
            }
            ErrorMessage = string.Empty;
            return false;
        }

        // 帳號密碼錯誤
        public static bool BadAccount(string line, string ip)
        {
            if (line == null || (line.IndexOf("bad account", StringComparison.OrdinalIgnoreCase) == -1
                && line.IndexOf("not authorized", StringComparison.OrdinalIgnoreCase) == -1)) return false;
            Data.QUpdate(ip, "DEVICE_STATUS_REPORT", CText.IDS_ST_AUTH_FAIL, Code.IDS_ST_AUTH_FAIL);
            return true;
        }

        // 連不到設備
        public static void UrlError(string ip) => Data.QUpdate(ip, "DEVICE_STATUS_REPORT", CText.IDS_ST_TCP_FAIL, Code.IDS_ST_TCP_FAIL);

        public static void SaveFile(StreamReader sr, string path) => File.WriteAllText(path, sr.ReadToEnd());

        #endregion

        #region system

        public static StreamReader SYSTEM_INFO(IPAddress ip, int port, int ch) => Sys(ip, port, "SYSTEM_INFO", ch);
        public static StreamReader SYSTEM_LOG(IPAddress ip, int port, int ch) => Sys(ip, port, "SYSTEM_LOG", ch);
        public static StreamReader V2_MULTICAST_IP(IPAddress ip, int port) => Sys(ip, port, "V2_MULTICAST_IP");
        public static StreamReader V2_WAN_STATUS(IPAddress ip, int port) => Sys(ip, port, "V2_WAN_STATUS");
        public static StreamReader WAN_TYPE(IPAddress ip, int port, int type) => Sys(ip, port, Set("WAN_TYPE", type));
        public static StreamReader WAN_IP(IPAddress ip, int port, IPAddress value) => Sys(ip, port, Set("WAN_IP", value));
        public static StreamReader WAN_NETMASK(IPAddress ip, int port, IPAddress value) => Sys(ip, port, Set("WAN_NETMASK", value));
        public static StreamReader WAN_GATEWAY(IPAddress ip, int port, IPAddress value) => Sys(ip, port, Set("WAN_GATEWAY", value));
        public static StreamReader DNS_PRIMARY(IPAddress ip, int port, IPAddress value) => Sys(ip, port, Set("DNS_PRIMARY", value));
        public static StreamReader DNS_SECONDARY(IPAddress ip, int port, IPAddress value) => Sys(ip, port, Set("DNS_SECONDARY", value));
        public static StreamReader SAVE_REBOOT(IPAddress ip, int port) => Sys(ip, port, "SAVE_REBOOT");
        public static StreamReader FACTORY_DEFAULT(IPAddress ip, int port) => Sys(ip, port, "FACTORY_DEFAULT");
        public static StreamReader CONFIG_RESET(IPAddress ip, int port) => Sys(ip, port, "CONFIG_RESET");
        public static StreamReader DATE_CONFIG(IPAddress ip, int port, string data) => Sys(ip, port, Set("DATE_CONFIG", data));
        public static StreamReader DAYLIGHT_SAVING_CONFIG(IPAddress ip, int port, string data) => Sys(ip, port, Set("DAYLIGHT_SAVING_CONFIG", data));
        public static StreamReader GetAUTHEN_CONFIG(IPAddress ip, int port) => Sys(ip, port, "AUTHEN_CONFIG");
        public static StreamReader SetAUTHEN_CONFIG(IPAddress ip, int port, string password) => Sys(ip, port, Set("AUTHEN_CONFIG", password));
        public static StreamReader GET_BLACKBOX_MSG(IPAddress ip, int port) => Sys(ip, port, "GET_BLACKBOX_MSG");
        // timeout: 毫秒, -1 = 不限 (報告較大)
        public static StreamReader SERVER_REPORT(IPAddress ip, int port, int timeout, int ch) => Cmd(ip, port, "system", "SERVER_REPORT", "CHANNEL", ch, timeout);

        #endregion

        #region update

        public static StreamReader CONFIG_GET(IPAddress ip, int port) => Cmd(ip, port, "update", "CONFIG_GET");
        public static StreamReader CHECK_NEW_FIRMWARE(IPAddress ip, int port) => Cmd(ip, port, "update", "CHECK_NEW_FIRMWARE");
        public static StreamReader UpdateCmd(IPAddress ip, int port, string cmd) => Cmd(ip, port, "update", cmd);

        #endregion

        #region encoder

        public static StreamReader MOTION_CONFIG(IPAddress ip, int port, string data) => Encoder(ip, port, Set("MOTION_CONFIG", data));
        public static StreamReader PIR_MD_CONFIG(IPAddress ip, int port, string data) => Encoder(ip, port, Set("PIR_MD_CONFIG", data));
        public static StreamReader V2_VIDEO_RESOLUTION(IPAddress ip, int port, string data, int ch) => Cmd(ip, port, "encoder", Set("V2_VIDEO_RESOLUTION", data), "CHANNEL", ch);
        public static StreamReader V2_AUDIO_ENABLED(IPAddress ip, int port, int enable) => Encoder(ip, port, Set("V2_AUDIO_ENABLED", enable));
        public static StreamReader AUDIO_OUT_VOLUME(IPAddress ip, int port, int volume) => Encoder(ip, port, Set("AUDIO_OUT_VOLUME", volume));
        public static StreamReader AUDIO_IN_SENSITIVITY(IPAddress ip, int port, string mode) => Encoder(ip, port, Set("AUDIO_IN_SENSITIVITY", mode));
        public static StreamReader VIDEO_ENCODER(IPAddress ip, int port, string encoder, int stream) => Encoder(ip, port, Set("VIDEO_ENCODER", encoder), stream);
        public static StreamReader VIDEO_RESOLUTION(IPAddress ip, int port, string resolution, int stream) => Encoder(ip, port, Set("VIDEO_RESOLUTION", resolution), stream);
        public static StreamReader VIDEO_RESOLUTION_CAP(IPAddress ip, int port, int stream) => Encoder(ip, port, "VIDEO_RESOLUTION_CAP", stream);
        public static StreamReader VIDEO_FPS_NUM(IPAddress ip, int port, int fps, int stream) => Encoder(ip, port, Set("VIDEO_FPS_NUM", fps), stream);
        // 依編碼選指令: VIDEO_MJPEG_QUALITY / VIDEO_MPEG4_QUALITY / VIDEO_H264_QUALITY / VIDEO_H265_QUALITY
        public static StreamReader VIDEO_QUALITY(IPAddress ip, int port, string encoder, string quality, int stream) =>
            Encoder(ip, port, Set($"VIDEO_{(string.IsNullOrEmpty(encoder) ? "H264" : encoder.ToUpper())}_QUALITY", quality), stream);
        public static StreamReader VIDEO_MAX_BITRATE(IPAddress ip, int port, string bitrate, int stream) => Encoder(ip, port, Set("VIDEO_MAX_BITRATE", bitrate), stream);
        public static StreamReader VIDEO_BITRATE(IPAddress ip, int port, string bitrate, int stream) => Encoder(ip, port, Set("VIDEO_BITRATE", bitrate), stream);
        public static StreamReader VIDEO_GOP_LENGTH(IPAddress ip, int port, int gop, int stream) => Encoder(ip, port, Set("VIDEO_GOP_LENGTH", gop), stream);

        #endregion

        // 使用者自訂 URL 指令 (cgi 為小寫)
        public static StreamReader Urlcmd(IPAddress ip, int port, string cgi, string cmd, int ch) => Cmd(ip, port, cgi, cmd, "CHANNEL", ch);

        #region ENR (XML 回應)

        public static StreamReader SYSTEM_INFO_ENR(IPAddress ip, int port, int ch) => Sys(ip, port, "SYSTEM_INFO_ENR", ch);
        public static StreamReader LOAD_NETWORK_ENR(IPAddress ip, int port, int ch) => Sys(ip, port, "LOAD_NETWORK_ENR", ch);

        #endregion

        #region Android (JSON): http://ip:port/<指令>?USER=..&PWD=..

        static string Android(IPAddress ip, int port, string cmd) => $"http://{ip}:{port}/{cmd}?{Account}";

        public static StreamReader Android_GetNetworkInfo(IPAddress ip, int port) => Send(Android(ip, port, "Android_GetNetworkInfo"));
        public static StreamReader Android_SetNetworkInfo(IPAddress ip, int port, Andriod.Data.SetNetworkInfo info) =>
            Send(Android(ip, port, "Android_SetNetworkInfo"), "POST", JsonConvert.SerializeObject(info));
        public static StreamReader Android_SetTime(IPAddress ip, int port, Andriod.Data.Time time) =>
            Send(Android(ip, port, "Android_SetTime"), "POST", JsonConvert.SerializeObject(time));
        public static StreamReader Android_RebootDevice(IPAddress ip, int port) => Send(Android(ip, port, "Android_RebootDevice"));

        #endregion
    }
}
