using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using EVVADEX.EXT;

namespace EVVADEX.FUNC
{
    // URL 命令: http://ip:port/cgi-bin/<cgi>?USER=..&PWD=..&CMD[=value]
    public static class FUNC_URL
    {
        public static URL_RESULT SEND_URL(this CONNECT xConnect, URL_CMD cmd, object value = null)
        {
            var ARG = (value == null) ? cmd.ToString() : string.Format("{0}={1}", cmd, Uri.EscapeDataString(VALUE(value)));
            var URL = string.Format("http://{0}:{1}/cgi-bin/{2}?USER={3}&PWD={4}&{5}", xConnect.Ip, xConnect.Port, CGI(cmd),
                Uri.EscapeDataString(xConnect.User), Uri.EscapeDataString(xConnect.Pwd), ARG);
            var ASYNC = value as SET_ASYNC_URL;
            return ASYNC == null ? SEND_URL_DIRECT(xConnect, URL) : SEND_URL_DIRECT(xConnect, URL, ASYNC);
        }

        // ASYNC: 回覆第一行即返回, 其餘各行在背景讀取, 含 FILTER 者存入 H.COM_STATUS[ip] (閒置 URL_TIMEOUT_MTIME 結束)
        public static URL_RESULT SEND_URL_DIRECT(this CONNECT xConnect, string url, SET_ASYNC_URL async = null)
        {
            var R = new URL_RESULT { STATUS = URL_STATUS.OK, RESULT = string.Empty };
            IPAddress ip;
            if (!IPAddress.TryParse(xConnect.Ip, out ip)) { R.STATUS = URL_STATUS.ERROR_IP_FORMAT; return R; }
            try
            {
                var REQ = (HttpWebRequest)WebRequest.Create(url);
                REQ.Timeout = REQ.ReadWriteTimeout = xConnect.H.URL_TIMEOUT_MTIME;
                REQ.KeepAlive = false;
                var RESP = REQ.GetResponse();
                var SR = new StreamReader(RESP.GetResponseStream());
                if (async == null)
                    using (RESP) using (SR) R.RESULT = SR.ReadToEnd();
                else
                {
                    try { R.RESULT = SR.ReadLine() ?? string.Empty; }
                    catch (Exception) { RESP.Close(); throw; }
                    var HEX = FUNC_DATA.S2H(async.FILTER);
                    Task.Run(() =>
                    {
                        try
                        {
                            for (var LINE = SR.ReadLine(); LINE != null; LINE = SR.ReadLine())
                                if (LINE.Contains(async.FILTER) || LINE.ToUpper().Contains(HEX)) xConnect.H.COM_STATUS[xConnect.Ip] = LINE;
                        }
                        catch (Exception) { }
                        finally { RESP.Close(); }
                    });
                }
            }
            catch (WebException ex)
            {
                R.STATUS = ex.Status == WebExceptionStatus.Timeout ? URL_STATUS.TIMEOUT
                         : ex.Status == WebExceptionStatus.ConnectFailure ? URL_STATUS.CONNECT_FAIL : URL_STATUS.NG;
                return R;
            }
            catch (Exception) { R.STATUS = URL_STATUS.CRASH_ERROR; return R; }

            var ERR = R.RESULT.Split('\n').Select(x => x.Trim()).FirstOrDefault(x => x.StartsWith("ERROR"));
            if (ERR == "ERROR: bad account/password" || ERR == "ERROR: not authorized") R.STATUS = URL_STATUS.ACCOUNT_FAIL;
            else if (ERR != null) R.STATUS = URL_STATUS.NG;
            return R;
        }

        // 成功 => OK, 否則 => ng
        public static STATUS CK_URL(this URL_RESULT result, STATUS ng)
        {
            return result.STATUS == URL_STATUS.OK ? STATUS.OK : ng;
        }

        private static string VALUE(object value)
        {
            var MAC = value as SETMAC_REQ;
            if (MAC != null) return string.Format("{0},{1}", MAC.XCONNECT.MAC, MAC.SN);
            var ENR = value as SETMAC_ENR_REQ;
            if (ENR != null) return string.Format("{0},{1}", ENR.XCONNECT.MAC, ENR.SN);
            var ASYNC = value as SET_ASYNC_URL;
            if (ASYNC != null) return ASYNC.CMD;
            var E = value as Enum;
            return E != null ? E.GetStringValue() : value.ToString();
        }

        private static string CGI(URL_CMD cmd)
        {
            switch (cmd)
            {
                case URL_CMD.MACDEV:
                case URL_CMD.MACDEV_ENR:
                    return "80503736";
                case URL_CMD.CHECK_NEW_FIRMWARE:
                case URL_CMD.FIRMWARE_NETWORK:
                case URL_CMD.FIRMWARE_NETWORK_TEST:
                    return "update";
                case URL_CMD.SYSTEM_INFO:
                case URL_CMD.SYSTEM_LOG:
                case URL_CMD.OEM_INFO:
                case URL_CMD.OEM_REMOVE:
                case URL_CMD.V2_WAN_STATUS:
                case URL_CMD.WAN_TYPE:
                case URL_CMD.WAN_IP:
                case URL_CMD.WAN_NETMASK:
                case URL_CMD.WAN_GATEWAY:
                case URL_CMD.DNS_PRIMARY:
                case URL_CMD.DNS_SECONDARY:
                case URL_CMD.V2_MULTICAST_IP:
                case URL_CMD.SAVE_REBOOT:
                case URL_CMD.FACTORY_DEFAULT:
                case URL_CMD.DATE_CONFIG:
                case URL_CMD.DATE_MANUAL_ZONE:
                case URL_CMD.DAYLIGHT_SAVING_CONFIG:
                case URL_CMD.PORT:
                case URL_CMD.V2_PORT_RTSP:
                    return "system";
                default:
                    return "encoder";
            }
        }
    }
}
