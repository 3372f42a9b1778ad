/*
 * Runs bulk configuration jobs against the devices listed in the shared Data table: it saves each
 * device's configuration to a dated .ini file, uploads a configuration file back, or resets the
 * device. Each public entry point starts a background task that handles the devices in parallel
 * and writes per-device progress and results into DEVICE_STATUS_REPORT. When every device is done,
 * the task closes the matching progress form on the UI thread. Devices whose platform is in
 * G.NoAdvInfo are marked not supported and skipped. Reset branches by platform: UniView goes
 * through ONVIF, Hikvision through ISAPI with digest authentication, and all others through CUrl
 * requests.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Serialization;
using IP_Utility.Hikvision;
using IP_Utility.Onvif;
using IP_Utility.Parameter;
using HikvisionXMLLibrary = IP_Utility.Hikvision.HikvisionXMLLibrary;

namespace IP_Utility.Function
{
    static class Config
    {
        /// <summary>
        /// Matches request helpers that take an address and port and return the response reader, as
        /// CUrl.CONFIG_GET does in Get.
        /// </summary>
        public delegate StreamReader Command(System.Net.IPAddress ip, int port);

        /// <summary>
        /// Save Config
        /// </summary>
        /// <param name="path"></param>
        public static void SaveFile(string path)
        {
            // The caller returns at once. Parallel.ForEach blocks this task until every device
            // iteration ends, so the progress form is closed only after all devices are handled.
            Task.Factory.StartNew(() =>
            {
                // Each item is a MAC string, used as the row key for the lookups below.
                // Default.ParallelMax bounds how many devices are processed at the same time.
                Parallel.ForEach(Data.Select("DEVICE_MAC_ADDRESS", true), Default.ParallelMax, mac =>
                {
                    var Ip = System.Net.IPAddress.Parse((string)Data.QGet(mac, "DEVICE_WAN_IP", false));
                    var dpt = (int)Data.QGet(mac, "DEVICE_PORT", true);
                    var plat = (string)Data.QGet(mac, "DEVICE_PLATFORM", false);
                    if (G.NoAdvInfo.Contains(plat))
                    {
                        Data.QUpdate(mac, "DEVICE_STATUS_REPORT", CText.NEW_NOT_SUPPORT, Code.NEW_NOT_SUPPORT);
                    }
                    else
                    {
                        // Processing is shown before the blocking download. Get later replaces it
                        // with OK or failure, and it looks the row up by IP rather than MAC.
                        Data.QUpdate(mac, "DEVICE_STATUS_REPORT", CText.IDS_ST_PROCESS, Code.IDS_ST_PROCESS);
                        Console.WriteLine("ConfigGet {0}:{1}", Ip, dpt);
                        Get(Ip, dpt, path);
                    }
                });
                // Forms must be touched on their UI thread, and this code runs on a pool thread.
                // BeginInvoke posts the close without making the worker wait for it.
                if (CForm.ConfigGet.InvokeRequired)
                    CForm.ConfigGet.BeginInvoke(new MethodInvoker(() => CForm.ConfigGet.Close()));
                else
                    CForm.ConfigGet.Close();
            });
        }

        public static void Restore(string path, bool manual)
        {
            Task.Factory.StartNew(() =>
            {
                Parallel.ForEach(Data.Select("DEVICE_MAC_ADDRESS", true), Default.ParallelMax, mac =>
                {
                    var Ip = System.Net.IPAddress.Parse((string)Data.QGet(mac, "DEVICE_WAN_IP", false));
                    var dpt = (int)Data.QGet(mac, "DEVICE_PORT", true);
                    var plat = (string)Data.QGet(mac, "DEVICE_PLATFORM", false);
                    if (G.NoAdvInfo.Contains(plat))
                    {
                        Data.QUpdate(mac, "DEVICE_STATUS_REPORT", CText.NEW_NOT_SUPPORT, Code.NEW_NOT_SUPPORT);
                    }
                    else
                    {
                        Data.QUpdate(mac, "DEVICE_STATUS_REPORT", CText.IDS_ST_PROCESS, Code.IDS_ST_PROCESS);
                        Console.WriteLine("ConfigSet {0}:{1} Type ={2}", Ip, dpt, manual);
                        //auto : MAC.ini  manual: path.ini
                        string file = manual ? path : XData.GetLastFile(path, mac.Replace(":", ""), "ini");
                        Console.WriteLine("Restore {0} use file = {1}", mac, file);
                        // Set hands this to Update.Go. The CONFIG_SET command string, address,
                        // port and file are all it carries.
                        var o = new Upgrade
                        {
                            Ip = Ip,
                            Port = dpt,
                            File = file,
                            Cmd = "CONFIG_SET"
                        };
                        Set(o);
                    }
                });
                if (CForm.ConfigSet.InvokeRequired)
                    CForm.ConfigSet.BeginInvoke(new MethodInvoker(() => CForm.ConfigSet.Close()));
                else
                    CForm.ConfigSet.Close();
            });
        }

        public static void Reset(string ResetType)
        {
            Task.Factory.StartNew(() =>
            {
                // Reset iterates WAN IPs rather than MACs, so the IP is the key for port and MAC.
                // Status updates and the platform lookup are still keyed by the MAC.
                Parallel.ForEach(Data.Select("DEVICE_WAN_IP", true), Default.ParallelMax, sip =>
                {
                    var Ip = System.Net.IPAddress.Parse(sip);
                    var dpt = (int)Data.QGet(sip, "DEVICE_PORT", true);
                    var mac = (string)Data.QGet(sip, "DEVICE_MAC_ADDRESS", false);
                    var plat = (string)Data.QGet(mac, "DEVICE_PLATFORM", false);
                    if (G.NoAdvInfo.Contains(plat))
                    {
                        Data.QUpdate(mac, "DEVICE_STATUS_REPORT", CText.NEW_NOT_SUPPORT, Code.NEW_NOT_SUPPORT);
                    }
                    else if (plat.Contains("Android"))
                    {
                        Data.QUpdate(mac, "DEVICE_STATUS_REPORT", CText.NEW_NOT_SUPPORT, Code.NEW_NOT_SUPPORT);
                    }
                    else
                    {
                        Data.QUpdate(mac, "DEVICE_STATUS_REPORT", CText.IDS_ST_PROCESS, Code.IDS_ST_PROCESS);
                        if (plat.Contains("UniView"))
                        {
                            // The device's current time is read first, and its UTCDateTime is
                            // passed into the factory-default request. Both calls use the same
                            // target URL built from IP and port.
                            SystemDateAndTime systemDateAndTimeCur = OnvifDeviceClient.GetSystemDateAndTime(OnvifDeviceClient.Targeturl(sip, dpt.ToString()));
                            SystemDateAndTime systemDateAndTimeRes = OnvifDeviceClient.SetSystemFactoryDefault(OnvifDeviceClient.Targeturl(sip, dpt.ToString()), ResetType, systemDateAndTimeCur.UTCDateTime);
                            if (!systemDateAndTimeRes.IsException)
                            {
                                // For UniView and Hikvision, only a hard reset waits on Wait.Ping
                                // and Wait.Loop(60, mac) before rescanning. A soft reset goes
                                // straight to the rescan.
                                if (ResetType == "Hard")
                                {
                                    Wait.Ping(mac, sip, false, false);
                                    Wait.Loop(60, mac);
                                }
                                Wait.UniViewAutoScan(mac, "OK");
                                Data.QUpdate(mac, "DEVICE_STATUS_REPORT", CText.IDS_ST_OK_RESET, Code.IDS_ST_OK_RESET);
                            }
                            else
                            {
                                // A generic failure with code 6 is written first. It is replaced
                                // by an authentication failure when the fault message contains
                                // NotAuthorized, matched case-insensitively by lowering both
                                // sides.
                                Data.QUpdate(mac, "DEVICE_STATUS_REPORT", CText.IDS_ST_FAIL_SETIP, 6);
                                if (systemDateAndTimeRes.Msg.ToLower().Contains("NotAuthorized".ToLower()))
                                {
                                    Data.QUpdate(mac, "DEVICE_STATUS_REPORT", CText.IDS_ST_AUTH_FAIL, Code.IDS_ST_AUTH_FAIL);
                                }
                            }
                        }
                        else if (plat.Contains("Hikvision"))
                        {
                            // Uses the default credentials from Default.CUser and Default.CPwd for
                            // digest authentication against the device's HTTP port.
                            DigestAuthFixer digestAuthFixer = new DigestAuthFixer($"http://{Ip}:{dpt}", Default.CUser, Default.CPwd);
                            try
                            {
                                // Hard maps to mode=full and any other ResetType to mode=basic.
                                // The request is a PUT with an empty body, and the reply is parsed
                                // as a ResponseStatus document.
                                string postData = digestAuthFixer.GrabResponse("/ISAPI/System/factoryReset?mode=" + (ResetType == "Hard" ? "full" : "basic"), "PUT", "", "application/xml");
                                XmlSerializer xmlSerializer = new XmlSerializer(typeof(HikvisionXMLLibrary.ResponseStatus));
                                using (StringReader readerResponseStatus = new StringReader(postData))
                                {
                                    HikvisionXMLLibrary.ResponseStatus responseStatus = (HikvisionXMLLibrary.ResponseStatus)xmlSerializer.Deserialize(readerResponseStatus);
                                    // Only status code "7" counts as success here. Any other code
                                    // puts the device's own StatusString into the report with
                                    // numeric code 6.
                                    if (responseStatus.StatusCode == "7")
                                    {
                                        if (ResetType == "Hard")
                                        {
                                            Wait.Ping(mac, sip, false, false);
                                            Wait.Loop(60, mac);
                                        }
                                        Wait.HikvisionAutoScan(mac, "OK");
                                        Data.QUpdate(mac, "DEVICE_STATUS_REPORT", CText.IDS_ST_OK_RESET, Code.IDS_ST_OK_RESET);
                                    }
                                    else
                                    {
                                        Data.QUpdate(mac, "DEVICE_STATUS_REPORT", responseStatus.StatusString, 6);
                                    }
                                }
                            }
                            catch (System.Net.WebException webEx)
                            {
                                // Reset failure is written first and upgraded to an authentication
                                // failure only when the HTTP response is 401. A WebException with
                                // no response keeps the generic failure.
                                Data.QUpdate(mac, "DEVICE_STATUS_REPORT", CText.IDS_ST_FAIL_RESET, Code.IDS_ST_FAIL_RESET);
                                var httpResponse = webEx.Response as System.Net.HttpWebResponse;
                                if (httpResponse != null && httpResponse.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                                {
                                    Data.QUpdate(mac, "DEVICE_STATUS_REPORT", CText.IDS_ST_AUTH_FAIL, Code.IDS_ST_AUTH_FAIL);
                                }
                            }
                        }
                        else
                        {
                            // Hard selects FACTORY_DEFAULT and anything else selects CONFIG_RESET.
                            // In this branch both reset types wait for the device and rescan.
                            // CheckError returning false means success.
                            using (StreamReader sr = ResetType == "Hard" ? CUrl.FACTORY_DEFAULT(Ip, dpt) : CUrl.CONFIG_RESET(Ip, dpt))
                                if (!CUrl.CheckError(Ip, sr))
                                {
                                    Wait.Ping(mac, sip, false, false);
                                    Wait.Loop(60, mac);
                                    Wait.AutoScan(mac, "OK");
                                    Data.QUpdate(mac, "DEVICE_STATUS_REPORT", CText.IDS_ST_OK_RESET, Code.IDS_ST_OK_RESET);
                                }
                                else
                                {
                                    Data.QUpdate(mac, "DEVICE_STATUS_REPORT", CText.IDS_ST_FAIL_RESET, Code.IDS_ST_FAIL_RESET);
                                }
                        }
                    }
                });
                if (CForm.ConfigReset.InvokeRequired)
                {
                    CForm.ConfigReset.BeginInvoke(new MethodInvoker(() => CForm.ConfigReset.Close()));
                }
                else
                {
                    CForm.ConfigReset.Close();
                }
            });
        }

        /// <summary>
        /// Turns the result code of Update.Go into the device's status. The MAC is looked up by the
        /// IP string because the Upgrade object holds only the address.
        /// </summary>
        private static void Set(Upgrade o)
        {
            var mac = (string)Data.QGet(o.Ip.ToString(), "DEVICE_MAC_ADDRESS", false);
            switch (Update.Go(o))
            {
                // A reboot is the success path: wait for the device to drop and return, rescan it,
                // then report OK.
                case Code.IDS_ST_REBOOTING:
                    Wait.Ping(mac, o.Ip.ToString(), false, false);
                    Wait.Loop(60, mac);
                    Wait.AutoScan(mac, "OK");
                    Data.QUpdate(mac, "DEVICE_STATUS_REPORT", CText.IDS_ST_OK, Code.IDS_ST_OK);
                    break;
                case Code.IDS_ST_UPLOAD_FAIL:
                    Data.QUpdate(mac, "DEVICE_STATUS_REPORT", CText.IDS_ST_UPLOAD_FAIL, Code.IDS_ST_UPLOAD_FAIL);
                    break;
                case Code.IDS_ST_UPLOAD_TM:
                    Data.QUpdate(mac, "DEVICE_STATUS_REPORT", CText.IDS_ST_UPLOAD_TM, Code.IDS_ST_UPLOAD_TM);
                    break;
                case Code.IDS_ST_AUTH_FAIL:
                    Data.QUpdate(mac, "DEVICE_STATUS_REPORT", CText.IDS_ST_AUTH_FAIL, Code.IDS_ST_AUTH_FAIL);
                    break;
                case Code.NEW_NOT_SUPPORT:
                    Data.QUpdate(mac, "DEVICE_STATUS_REPORT", CText.NEW_NOT_SUPPORT, Code.NEW_NOT_SUPPORT);
                    break;
                // Any code not listed above, including unexpected ones, is shown as a TCP failure.
                default:
                    Data.QUpdate(mac, "DEVICE_STATUS_REPORT", CText.IDS_ST_TCP_FAIL, Code.IDS_ST_TCP_FAIL);
                    break;
            }
        }

        private static void Get(System.Net.IPAddress ip, int port, string path)
        {
            // CONFIG_GET signals failure by returning StreamReader.Null. That sentinel is detected
            // by equality, and the device is then marked failed before any file is created.
            using (var sr = CUrl.CONFIG_GET(ip, port))
            {
                if (sr.Equals(StreamReader.Null))
                {
                    Data.QUpdate(ip.ToString(), "DEVICE_STATUS_REPORT", CText.IDS_ST_FAIL, Code.IDS_ST_FAIL);
                    return;
                }
                // The output file is created before anything is read. An account error found
                // mid-stream therefore still leaves a file holding the lines read up to that
                // point.
                using (var sw = new StreamWriter(SaveName(ip, path)))
                {
                    bool Error = false;
                    // Peek returning -1 marks the end of the stream. The null check guards the
                    // read after it.
                    while (sr.Peek() >= 0)
                    {
                        var line = sr.ReadLine();
                        if (line == null) continue;

                        // The first line BadAccount flags stops the copy, and that line is not
                        // written. OK is then never reported, so any status set by BadAccount
                        // stays.
                        if (CUrl.BadAccount(line, ip.ToString()))
                        {
                            Error = true;
                            break;
                        }
                        sw.WriteLine(line);
                    }
                    if (!Error) Data.QUpdate(ip.ToString(), "DEVICE_STATUS_REPORT", CText.IDS_ST_OK,
                            Code.IDS_ST_OK);
                }
            }
        }

        /// <summary>
        /// Builds Conf_&lt;MAC without colons&gt;_01_&lt;local date as yyyyMMdd&gt;.ini in path.
        /// For example, MAC 00:11:22:33:44:55 gives Conf_001122334455_01_ followed by eight date
        /// digits. A second save of the same device on the same day overwrites the first.
        /// </summary>
        private static string SaveName(System.Net.IPAddress ip, string path)
        {
            // A null path falls back to the application's startup folder. An empty string is
            // passed through to Path.Combine unchanged.
            if (path == null)
                path = Application.StartupPath;
            var MAC = Data.QGet(ip.ToString(), "DEVICE_MAC_ADDRESS", false).ToString().Replace(":", "");
            var now = DateTime.Now;
            var yyyyMMdd = now.ToString("yyyyMMdd");
            var name = string.Format("Conf_{0}_{1}_{2}.ini", MAC, "01", yyyyMMdd);
            return Path.Combine(path, name);
        }
    }
}
