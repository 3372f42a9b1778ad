/*
 * Manually adds and removes network devices by IP address. The address comes from four octet boxes
 * and the port from a separate port box. Add validates the input, opens a wait form on one task,
 * and on another task checks TCP reachability and runs GetDevice. GetDevice fills a RowViewFormat
 * from a system-info query and a multicast query, falls back to an XML interface when those could
 * not connect, and then hands the row to ShowDeviceInformation to update the grid and persist it.
 * The Hikvision and ONVIF readers fill the same row type and end in ShowDeviceInformation too.
 * Shared lists G.Lip, G.Mip and G.Lmac, and the flag G.OnLoadManualDevice, tie these paths
 * together.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using IP_Utility.Hikvision;
using static IP_Utility.Hikvision.HikvisionXMLLibrary;
using IP_Utility.Onvif;
using IP_Utility.Parameter;
using IP_Utility.XForm;

using Convert = System.Convert;
using IPAddress = System.Net.IPAddress;

namespace IP_Utility.Function
{
    /// <summary>
    /// Holds static handlers and query helpers only. Every piece of state it touches lives in G,
    /// Default, CTextBox, CForm and Data.
    /// </summary>
    static class MDevice
    {
        /// <summary>
        /// Its Response is created with the object, so a freshly constructed UniDeviceInfo never
        /// has a null Response.
        /// </summary>
        public class UniDeviceInfo
        {
            public UniResponse Response = new UniResponse();
        }

        public class UniResponse
        {
            public string ResponseURL { get; set; }
            public string CreatedID { get; set; }
            public string StatusCode { get; set; }
            public string StatusString { get; set; }
        }

        /// <summary>
        /// A plain holder of device identity strings; every property stays null until assigned.
        /// </summary>
        public class UniData
        {
            public string ID { get; set; }
            public string DeviceName { get; set; }
            public string DeviceCode { get; set; }
            public string DeviceModel { get; set; }
            public string SerialNumber { get; set; }
            public string FirmwareVersion { get; set; }
        }

        /// <summary>
        /// The two early returns are silent because CheckInput has already moved focus to the empty
        /// octet box, and CheckInputOk has already shown its own message.
        /// </summary>
        public static void Add(object sender, EventArgs e)
        {
            string checkInput = CheckInput();

            if (checkInput.Equals(string.Empty)) return;

            MFormat fm = CheckInputOk(checkInput);

            if (fm.Ok == false) return;

            // The wait form is opened on its own task, so probing does not wait for it; the two
            // tasks run in no guaranteed order.
            Task.Factory.StartNew(() =>
            {
                CForm.SimpleWait = new SimpleWait();
                App.OpenForm(CForm.SimpleWait);
            });

            Task.Factory.StartNew(() =>
            {
                try
                {
                    RowViewFormat o = new RowViewFormat
                    {
                        Ip = fm.Ip.ToString(),
                        Port = fm.Port
                    };

                    // A non-numeric timeout makes Convert.ToInt32 throw; the catch logs it and the
                    // finally still closes the wait form.
                    int timeout = Convert.ToInt32(CTextBox.TimeOut.Text);
                    // The timeout is in seconds, because ConnectCheck passes it to
                    // TimeSpan.FromSeconds.
                    if (MDevice.ConnectCheck(fm.Ip, fm.Port, timeout))
                    {
                        o.Status = CText.IDS_ST_MANUALADD_OK;
                        o.Code = Code.IDS_ST_MANUALADD_OK;
                        // The OK status set here is provisional; GetDevice can replace it with
                        // TCP, auth or add-failure codes.
                        GetDevice(o);
                    }
                    else
                    {
                        o.Status = CText.IDS_ST_MANUALADD_FAIL;
                        o.Code = Code.IDS_ST_MANUALADD_FAIL;
                        // An unreachable address is recorded under the G.Lip lock: a known IP gets
                        // its status cell updated, and an unknown IP gets a new row carrying the
                        // failure status.
                        lock (G.Lip)
                            if (G.Lip.Contains(o.Ip)) Data.QUpdate(o.Ip, "DEVICE_STATUS_REPORT", CText.IDS_ST_MANUALADD_FAIL, Code.IDS_ST_MANUALADD_FAIL);
                            else Data.RowAdd(o);
                    }
                }
                catch (Exception ex) { SystemLog.Show(nameof(Add), ex.Message); }
                finally
                {
                    // The form must be closed on its owning thread, so from this worker the close
                    // is marshalled with BeginInvoke.
                    if (CForm.SimpleWait.InvokeRequired) CForm.SimpleWait.BeginInvoke((MethodInvoker)(() => CForm.SimpleWait.Close()));
                    else CForm.SimpleWait.Close();
                }
            });
        }

        /// <summary>
        /// Runs the same validation as Add, then drops the grid row, the G.Lip entry and the saved
        /// manual-device record for that IP.
        /// </summary>
        public static void Remove(object sender, EventArgs e)
        {
            string checkInput = CheckInput();

            if (checkInput.Equals(string.Empty)) return;

            MFormat fm = CheckInputOk(checkInput);

            if (fm.Ok == false) return;

            Data.QDelete(fm.Ip.ToString());
            G.Lip.Remove(fm.Ip.ToString());
            LoadSave.ManualDeviceDelete(fm);
        }

        private static string CheckInput()
        {
            Default.CUser = CTextBox.User.Text;
            Default.CPwd = CTextBox.Pwd.Text;

            if (CTextBox.Ip1.Text == "")
            {
                CTextBox.Ip1.Focus();

                return string.Empty;
            }

            if (CTextBox.Ip2.Text == "")
            {
                CTextBox.Ip2.Focus();

                return string.Empty;
            }

            if (CTextBox.Ip3.Text == "")
            {
                CTextBox.Ip3.Focus();

                return string.Empty;
            }

            if (CTextBox.Ip4.Text == "")
            {
                CTextBox.Ip4.Focus();

                return string.Empty;
            }

            return $@"{CTextBox.Ip1.Text}.{CTextBox.Ip2.Text}.{CTextBox.Ip3.Text}.{CTextBox.Ip4.Text}";
        }

        /// <summary>
        /// All three checks always run, so one input can raise more than one message box; Ok ends
        /// false if any check failed.
        /// </summary>
        private static MFormat CheckInputOk(string input)
        {
            MFormat fm = new MFormat
            {
                Ok = true
            };

            // 檢查是否為 閘道器 or 子網路遮罩 or 廣播位置: 255.255.255.255
            if (input.Equals(Default.Getway) || input.Equals(Default.Mask) || input.Equals(@"255.255.255.255"))
            {
                MessageBox.Show($@"Can't use {input}");
                fm.Ok = false;
            }

            // 檢查IP位置
            if (!IPAddress.TryParse(input, out IPAddress ipa))
            {
                MessageBox.Show($@"Can't use {input}");
                fm.Ok = false;
            }

            // 檢查Port位置
            if (!Int32.TryParse(CTextBox.Port.Text, out int port))
            {
                CTextBox.Port.Focus();
                fm.Ok = false;
            }

            // When parsing fails, ipa is null and port is 0. The Mac lookup is skipped for a null
            // address, and callers must test Ok before using these fields.
            fm.Ip = ipa;
            // The MAC is read from the data table using the IP text as the key.
            fm.Mac = ipa != null ? (string) Data.QGet($@"{ipa}", "DEVICE_MAC_ADDRESS") : string.Empty;
            fm.Port = port;

            return fm;
        }

        /// <summary>
        /// The order matters. System info sets Mac, Sn, Fw, Model and Platform, or TCP_FAIL. The
        /// multicast query can also set TCP_FAIL. The ENR step runs only while Code is TCP_FAIL, so
        /// a failure in either earlier query sends the row to the XML fallback.
        /// </summary>
        public static void GetDevice(RowViewFormat o)
        {
            if (o == null) return;

            GetDeviceSystemInfo(o);

            GetDeviceMulticastIP(o);

            GetDeviceSystemInfo_ENR(o);

            ShowDeviceInformation(o);
        }

        /// <summary>
        /// Issues a digest-authenticated GET, deserializes the XML into NetworkInterfaceList and
        /// copies the gateway and subnet mask. Exceptions propagate; GetHikvisionDevice catches
        /// them.
        /// </summary>
        public static void GetHikvisionNetworkInterface(RowViewFormat o)
        {
            DigestAuthFixer digestAuthFixer = new DigestAuthFixer($@"http://{o.Ip}:{o.Port}", Default.CUser, Default.CPwd);
            string response = digestAuthFixer.GrabResponse(@"/ISAPI/System/Network/interfaces", "GET", "", "application/xml");
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(NetworkInterfaceList));

            using (StringReader stringReader = new StringReader(response))
            {
                NetworkInterfaceList networkInterfaceList = (NetworkInterfaceList) xmlSerializer.Deserialize(stringReader);
                o.Gateway = networkInterfaceList.NetworkInterface.IPAddress.DefaultGateway.IpAddress;
                o.SubNetMask = networkInterfaceList.NetworkInterface.IPAddress.SubnetMask;
            }
        }

        /// <summary>
        /// Selects the protocol entry whose Id is "3" and copies its port into ServerPort. If no
        /// entry matches, FirstOrDefault gives null and reading PortNo throws to the caller.
        /// </summary>
        public static void GetHikvisionAdminAccesses(RowViewFormat o)
        {
            DigestAuthFixer digestAuthFixer = new DigestAuthFixer($@"http://{o.Ip}:{o.Port}", Default.CUser, Default.CPwd);
            string response = digestAuthFixer.GrabResponse(@"/ISAPI/Security/adminAccesses/", "GET", "", "application/xml");
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(AdminAccessProtocolList));

            using (StringReader stringReader = new StringReader(response))
            {
                AdminAccessProtocolList list = (AdminAccessProtocolList) xmlSerializer.Deserialize(stringReader);
                AdminAccessProtocol adminAccessProtocol = list.AdminAccessProtocol.Where(a => a.Id == "3").FirstOrDefault();
                o.ServerPort = adminAccessProtocol.PortNo;
            }
        }

        /// <summary>
        /// Reads the device info over ISAPI and keeps the device only if the trimmed model starts
        /// with one of the G.Hikvision_Device prefixes, compared case-insensitively. The network
        /// and admin-access helpers then complete the row before it is shown.
        /// </summary>
        public static void GetHikvisionDevice(RowViewFormat o)
        {
            if (o == null) return;

            try
            {
                DigestAuthFixer digestAuthFixer = new DigestAuthFixer($@"http://{o.Ip}:{o.Port}", Default.CUser, Default.CPwd);
                string response = digestAuthFixer.GrabResponse(@"/ISAPI/System/deviceInfo", "GET", "", "application/xml");
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(DeviceInfo));

                using (StringReader stringReader = new StringReader(response))
                {
                    DeviceInfo deviceinfo = (DeviceInfo) xmlSerializer.Deserialize(stringReader);
                    if (G.Hikvision_Device.Any(a => deviceinfo.Model.Trim().ToLower().StartsWith(a.ToLower())))
                    {
                        string model = deviceinfo.Model.Trim();
                        o.Sn = deviceinfo.SerialNumber;
                        o.Real_Sn = deviceinfo.SerialNumber;
                        o.Mac = deviceinfo.MacAddress.ToUpper();
                        o.Name = model;
                        // The firmware text is the version and the release date joined with no
                        // separator.
                        o.Fw = deviceinfo.FirmwareVersion + deviceinfo.FirmwareReleasedDate;
                        o.Model = model;
                        o.MulticastIp = string.Empty;
                        o.Platform = "Hikvision";
                        GetHikvisionNetworkInterface(o);
                        GetHikvisionAdminAccesses(o);
                        ShowDeviceInformation(o);
                    }
                }
            }
            catch (Exception)
            {
                // ignored
            }
        }

        /// <summary>
        /// Reads the device time first, because GetScopes is given that UTC time. The accepted case
        /// is then built from the device scope URIs.
        /// </summary>
        public static void GetOnvifDevice(RowViewFormat o)
        {
            if (o == null) return;

            SystemDateAndTime systemDateAndTime = OnvifDeviceClient.GetSystemDateAndTime(OnvifDeviceClient.Targeturl($@"{o.Ip}", o.Port.ToString()));
            ScopeInfo scopeInfo = OnvifDeviceClient.GetScopes(OnvifDeviceClient.Targeturl($@"{o.Ip}", o.Port.ToString()), systemDateAndTime.UTCDateTime);

            if (scopeInfo.IsException == false)
            {
                // Blank scopes are dropped; a scope that is not a valid URI makes the Uri
                // constructor throw, and nothing here catches it.
                List<Uri> scope_list = scopeInfo.Scopes.Where(a => a != "").Select(s => new Uri(s.Trim())).ToList();
                string manufacturer = ScopeHelper.GetManufacturer(scope_list);
                string macaddr = ScopeHelper.GetMacaddr(scope_list).ToUpper();
                string serial = ScopeHelper.GetSerial(scope_list);
                string name = ScopeHelper.GetName(scope_list);
                string type = ScopeHelper.GetType(scope_list);
                string version = ScopeHelper.GetVersion(scope_list);

                // Accepts only when the manufacturer contains "ACTi" (case-sensitive), MAC and
                // serial are non-empty, the name contains "z" in any case, and the type contains
                // "IPC".
                if (manufacturer.Contains("ACTi") && macaddr != "" && serial != "" &&
                    name.ToLower().Contains("Z".ToLower()) && type.Contains("IPC"))
                {
                    string fs_mac = "";

                    // Formats a bare MAC by taking two-character pairs at offsets 0 through 12,
                    // each followed by a colon, then cutting to 17 characters. For example,
                    // "001122AABBCC" gives "00:11:22:AA:BB:CC:", which becomes
                    // "00:11:22:AA:BB:CC". At least 12 characters are needed for the cut to
                    // succeed.
                    for (int i = 0; i < macaddr.Length; i = i + 2)
                        if (i <= 12) fs_mac = $@"{fs_mac}{macaddr.Substring(i, 2) + ":"}";

                    fs_mac = fs_mac.Substring(0, 17).ToUpper();

                    o.Sn = serial;
                    o.Mac = fs_mac;
                    o.Fw = version;
                    o.Model = name;
                    o.MulticastIp = string.Empty;
                    o.Platform = "UniView_IPC";
                    ShowDeviceInformation(o);
                }
            }
        }

        /// <summary>
        /// With G.NoShowMDeviceError set, RealFill skips rows whose Code is not OK. After filling,
        /// only OK rows are saved to the manual list, and never while an automatic reload is
        /// running.
        /// </summary>
        static void ShowDeviceInformation(RowViewFormat o)
        {
            if (G.NoShowMDeviceError)
            {
                RealFill(o, true);
            }
            else
            {
                RealFill(o);
            }

            if (!o.Code.Equals(Code.IDS_ST_MANUALADD_OK)) return;

            if (G.OnLoadManualDevice) return;

            // IPAddress.Parse needs o.Ip to be a valid address string, which holds for rows built
            // from validated input or stored IPs.
            MFormat fm = new MFormat
            {
                Ip = IPAddress.Parse(o.Ip),
                Mac = o.Mac,
                Port = o.Port
            };

            LoadSave.ManualDeviceSave(fm);

            Console.WriteLine(@"ADD DEVICE DONE");
        }

        static void GetDeviceMulticastIP(RowViewFormat o)
        {
            using (StreamReader reader = CUrl.V2_MULTICAST_IP(IPAddress.Parse(o.Ip), o.Port))
            {
                if (reader.Equals(StreamReader.Null))
                {
                    o.Status = CText.IDS_ST_TCP_FAIL;
                    o.Code = Code.IDS_ST_TCP_FAIL;
                }
                else
                {
                    // Peek returns a negative value at end of stream, which ends the loop.
                    while (!(reader.Peek() < 0))
                    {
                        string str = reader.ReadLine();
                        if (str == null) continue;

                        string line = str.Trim(' ', '\r', '\n');

                        // The untrimmed line is what BadAccount receives.
                        if (CUrl.BadAccount(str, o.Ip))
                        {
                            o.Status = CText.IDS_ST_AUTH_FAIL;
                            o.Code = Code.IDS_ST_AUTH_FAIL;
                            break;
                        }

                        if (line.IndexOf("V2_MULTICAST_IP=", StringComparison.Ordinal) == -1) continue;

                        o.MulticastIp = line.Replace("'", "").Replace("V2_MULTICAST_IP=", "").Trim();
                    }
                }
            }
        }

        /// <summary>
        /// Parses "key = value" lines by substring match, and a later matching line overwrites an
        /// earlier one. After the loop, platform and channel are turned into a platform code. A
        /// code of "00" or an empty Mac marks the add as failed; after an auth-failure break,
        /// platform may still be null when it is resolved.
        /// </summary>
        static void GetDeviceSystemInfo(RowViewFormat o)
        {
            using (StreamReader reader = CUrl.SYSTEM_INFO(IPAddress.Parse(o.Ip), o.Port, 1))
            {
                if (reader.Equals(StreamReader.Null))
                {
                    o.Status = CText.IDS_ST_TCP_FAIL;
                    o.Code = Code.IDS_ST_TCP_FAIL;
                }
                else
                {
                    string platform = null;
                    string channel = null;

                    while (!(reader.Peek() < 0))
                    {
                        string str = reader.ReadLine();
                        if (str == null) continue;

                        string line = str.Trim(' ', '\r', '\n');

                        if (CUrl.BadAccount(str, o.Ip))
                        {
                            o.Status = CText.IDS_ST_AUTH_FAIL;
                            o.Code = Code.IDS_ST_AUTH_FAIL;
                            break;
                        }

                        if (line.IndexOf("MAC Address =", StringComparison.Ordinal) != -1)
                            o.Mac = line.Replace("MAC Address = ", "").Trim();
                        if (line.IndexOf("Production ID = ", StringComparison.Ordinal) != -1)
                            o.Sn = line.Replace("Production ID = ", "").Trim();
                        if (line.IndexOf("Firmware Version = ", StringComparison.Ordinal) != -1)
                            o.Fw = line.Replace("Firmware Version = ", "").Trim();
                        if (line.IndexOf("Platform = ", StringComparison.Ordinal) != -1)
                            platform = line.Replace("Platform = ", "").Trim();
                        // Matches both the "Channels = " and "Channel = " forms, and strips
                        // whichever prefix is present.
                        if (line.IndexOf("Channel", StringComparison.Ordinal) != -1)
                            channel = line.Replace("Channels = ", "")
                                .Replace("Channel = ", "").Trim();
                        if (line.IndexOf("Unit Type = ", StringComparison.Ordinal) == -1) continue;

                        o.Model = line.Replace("Unit Type = ", "").Trim();
                    }

                    o.Platform = XData.PlatformBySysInfo(platform, channel);

                    if (o.Platform.Equals("00") || o.Mac == string.Empty)
                    {
                        o.Status = CText.IDS_ST_MANUALADD_FAIL;
                        o.Code = Code.IDS_ST_MANUALADD_FAIL;
                    }
                }
            }
        }

        /// <summary>
        /// Runs only when an earlier step left TCP_FAIL, and tries the XML interface instead. The
        /// XmlResolver is set to null, so external resources named in the document are not fetched.
        /// </summary>
        static void GetDeviceSystemInfo_ENR(RowViewFormat o)
        {
            if (o.Code != Code.IDS_ST_TCP_FAIL) return;

            using (StreamReader reader = CUrl.SYSTEM_INFO_ENR(IPAddress.Parse(o.Ip), o.Port, 1))
            {
                if (reader.Equals(StreamReader.Null))
                {
                    o.Status = CText.IDS_ST_TCP_FAIL;
                    o.Code = Code.IDS_ST_TCP_FAIL;

                    return;
                }
                else
                {
                    /*read XML document into reader*/
                    XmlDocument doc = new XmlDocument { XmlResolver = null };

                    try
                    {
                        doc.Load(reader);
                    }
                    catch (Exception ex)
                    {
                        SystemLog.Show(nameof(GetDeviceSystemInfo_ENR), ex.Message);
                        o.Status = CText.IDS_ST_MANUALADD_FAIL;
                        o.Code = Code.IDS_ST_MANUALADD_FAIL;

                        return;
                    }

                    // Only direct children of the root are examined. FWVersion also determines the
                    // platform, and unknown element names are ignored.
                    foreach (XmlNode node in doc.DocumentElement.ChildNodes)
                    {
                        switch (node.Name)
                        {
                            case "SerialNumber":
                                o.Sn = node.InnerText;
                                break;
                            case "FWVersion":
                                o.Fw = node.InnerText;
                                o.Platform = XData.EnrPlatform(node.InnerText);
                                break;
                            case "ModelDesc":
                                o.Model = node.InnerText;
                                break;
                        }
                    }
                }
            }

            // This reader is not compared with StreamReader.Null. An empty or malformed response
            // makes Load throw, which ends in MANUALADD_FAIL.
            using (StreamReader reader = CUrl.LOAD_NETWORK_ENR(IPAddress.Parse(o.Ip), o.Port, 1))
            {
                /*read XML document into reader*/
                XmlDocument doc = new XmlDocument { XmlResolver = null };

                try
                {
                    doc.Load(reader);
                }
                catch (Exception ex)
                {
                    SystemLog.Show(nameof(GetDeviceSystemInfo_ENR), ex.Message);

                    o.Status = CText.IDS_ST_MANUALADD_FAIL;
                    o.Code = Code.IDS_ST_MANUALADD_FAIL;

                    return;
                }

                // The MAC is taken from a fixed position: the root's second child, that node's
                // third child, then its first child. A document without that shape throws here,
                // and nothing in this method catches it.
                XmlNode node = doc.DocumentElement.ChildNodes[1].ChildNodes[2].ChildNodes[0];
                o.Mac = node.InnerText;
            }

            // OK is set once both XML documents have loaded, whether or not their fields were
            // present.
            o.Status = CText.IDS_ST_MANUALADD_OK;
            o.Code = Code.IDS_ST_MANUALADD_OK;
        }

        /// <summary>
        /// Rows without a MAC are skipped because G.Lmac matches devices by MAC. The IP is recorded
        /// in G.Mip, which GetDeviceForAuto later requires. A known MAC only has its status
        /// updated, while a new MAC becomes a new row through XData.Fill.
        /// </summary>
        private static void RealFill(RowViewFormat o, bool passonly = false)
        {
            if (o.Mac == string.Empty) return;

            if (passonly)
                if (!o.Code.Equals(Code.IDS_ST_MANUALADD_OK)) return;

            lock (G.Mip) G.Mip.Add(o.Ip);

            lock (G.Lmac)
            {
                if (G.Lmac.Contains(o.Mac))
                {
                    Data.QUpdate(o.Mac, "DEVICE_STATUS_REPORT", o.Status, o.Code);
                }
                else
                {
                    XData.Fill(o);
                }
            }
        }

        /// <summary>
        /// Refreshes a device that was added manually, found by MAC, using a fixed 5-second connect
        /// timeout. G.OnLoadManualDevice stays set for the whole refresh so that
        /// ShowDeviceInformation does not save it again, and the finally clears it even on failure.
        /// </summary>
        public static void GetDeviceForAuto(string mac)
        {
            string ip = (string) Data.QGet(mac, "DEVICE_WAN_IP");
            // Only IPs that RealFill has put into G.Mip are refreshed; any other MAC returns at
            // once.
            if (!G.Mip.Contains(ip)) return;

            int port = (int) Data.QGet($@"{ip}", "DEVICE_PORT", true);

            RowViewFormat o = new RowViewFormat
            {
                Ip = ip,
                Port = port,
                Status = CText.IDS_ST_MANUALADD_OK,
                Code = Code.IDS_ST_MANUALADD_OK
            };

            G.OnLoadManualDevice = true;
            try
            {
                if (ConnectCheck(IPAddress.Parse(ip), port, 5))
                {
                    GetDevice(o);
                }
            }
            finally
            {
                G.OnLoadManualDevice = false;
            }
        }

        /// <summary>
        /// Returns true only when the connect completes within timeout seconds. A timeout throws
        /// into the catch and returns false, and an EndConnect error also returns false. The using
        /// block disposes the client, which drops a connection that is still pending after a
        /// timeout.
        /// </summary>
        public static bool ConnectCheck(IPAddress ip, int port, int timeout)
        {
            using (TcpClient client = new TcpClient())
            {
                var result = client.BeginConnect(ip, port, null, null);
                var waitHandle = result.AsyncWaitHandle;
                try
                {
                    if (!result.AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(timeout), false))
                    {
                        throw new TimeoutException();
                    }

                    client.EndConnect(result);
                    return true;
                }
                catch
                {
                    return false;
                }
                finally
                {
                    // The wait handle is closed on both the success path and the failure path.
                    waitHandle.Close();
                }
            }
        }
    }

    /// <summary>
    /// Carries validated manual input and is used to save or delete records. When Ok is false, Ip
    /// may be null and Port 0.
    /// </summary>
    class MFormat
    {
        public bool Ok { get; set; }
        public IPAddress Ip { get; set; }
        public string Mac { get; set; }
        public int Port { get; set; }
    }
}
