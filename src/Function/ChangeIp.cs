/*
 * Changes the IP settings of the selected devices, choosing a method for each device from its
 * platform string: UniView devices through an HTTP LAPI call with digest authentication, Android
 * devices through CUrl network-info requests, Hikvision devices through SADP native calls, and all
 * other devices through a UDP command. Run1 requests DHCP from the UniView, Android and Hikvision
 * devices, Run2 assigns static addresses picked from a free range, and RunD2S makes each device's
 * current settings static. Each run works on a background task. Per-device columns come from
 * Data.Select and are matched by index, so entries at the same position must describe the same
 * device. Progress goes to DEVICE_STATUS_REPORT through Data.QUpdate, and each run closes
 * CForm.ChangeIp when it finishes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IP_Utility.Parameter;
using System.Net.Sockets;
using System.Threading;
using IP_Utility.Function;
using System.Threading.Tasks;
using System.Net;
using IP_Utility.XForm;
using System.Windows.Forms;
using Newtonsoft.Json;
using IP_Utility.Hikvision;
using IP_Utility.Uniview;
using System.IO;
using System.Runtime.InteropServices;

namespace IP_Utility.Function
{
    /// <summary>
    /// Holds no state of its own: the runs share only the Data store, the Default settings, the
    /// G.OnChangeIp flag and the CForm.ChangeIp form.
    /// </summary>
    static class ChangeIp
    {
        /// <summary>
        /// Per-device work item built by Run1 and Run2 from parallel Data columns, and built partly
        /// by RunD2S. The same record is passed to every platform branch, so a field filled in here
        /// is visible to UniviewChangeIp and the SADP pass.
        /// </summary>
        public class IpInfo
        {
            /// <summary>
            /// DeviceIp is the address the device answers on now and is used to reach it; Ip is the
            /// address being assigned, which VerCheck later compares against.
            /// </summary>
            public string DeviceIp = "";
            public string Ip = "";
            public string Gateway = "";
            public string SubNetMask = "";
            public string Mac = "";
            public string Platform = "";
            /// <summary>
            /// Port is the HTTP port: it is used for the UniView and Android requests and becomes
            /// wHttpPort for SADP. cmdPort comes from DEVICE_SERVER_PORT and becomes the SADP
            /// wPort.
            /// </summary>
            public string Port = "";
            public string cmdPort = "";
            public bool IsChanged = false;
            /// <summary>
            /// Taken from the CMD_RETURN column and passed unchanged to UdpSend.SendIpChg for the
            /// generic UDP path.
            /// </summary>
            public string code = "";
        }

        /// <summary>
        /// Reads network interface 1 with a GET, copies its fields into a fresh InterfacesData,
        /// sets the address mode, and for Static replaces the address list with one entry before
        /// writing it back with a PUT. Keep=true keeps the device's current address and derives a
        /// /24 mask and a .254 gateway; Keep=false uses ipInfo.Ip with Default.Mask and
        /// Default.Getway. WebException and any other exception propagate to the caller, which maps
        /// them to a status.
        /// </summary>
        public static void UniviewChangeIp(IpInfo ipInfo, IPGetType iPGetType, bool Keep = false)
        {
            // Whole seconds since the Unix epoch, sent as the randomKey query value. The
            // post-increment in the request string sends the current value and only then bumps the
            // local variable.
            var time1 = DateTime.UtcNow;
            var ts = time1.Subtract(new DateTime(1970, 1, 1));
            double seconds = ts.TotalSeconds;

            // DeviceIp and Port must be set, since they form the base URL; RunD2S sets only these
            // two fields plus the defaults.
            var ip = ipInfo.DeviceIp;
            var port = ipInfo.Port;
            var _NetworkDataForChange = new InterfacesData();

            var reqMan = new DigestAuthFixer("http://" + ip + ":" + port, Default.CUser, Default.CPwd);
            // The GET response is parsed as a RootObject; if the body does not match that shape,
            // Response or Data can be missing and the following line throws, which the callers
            // report as a TCP failure.
            var interfaces = JsonConvert.DeserializeObject<RootObject>(
                            reqMan.GrabResponse($"/LAPI/V1.0/Network/Interfaces/1?randomKey={seconds++}", "GET", "", "application/xml"));
            // Serializing Response.Data and reading it back as InterfacesData turns the
            // generically parsed payload into the typed interface object.
            InterfacesData _recData = JsonConvert.DeserializeObject<InterfacesData>(JsonConvert.SerializeObject(interfaces.Response.Data));
            // Only these seven fields are carried over, so the PUT body holds what the device
            // reported plus the two IPv4 changes below.
            _NetworkDataForChange.ID = _recData.ID;
            _NetworkDataForChange.Name = _recData.Name;
            _NetworkDataForChange.MAC = _recData.MAC;
            _NetworkDataForChange.MTU = _recData.MTU;
            _NetworkDataForChange.NegotiationMode = _recData.NegotiationMode;
            _NetworkDataForChange.IPv4 = _recData.IPv4;
            _NetworkDataForChange.IPv6 = _recData.IPv6;

            // The enum value is sent as its integer, and AddressNum is fixed at 1 to match the
            // single entry that the static branch writes.
            _NetworkDataForChange.IPv4.IPGetType = (int)iPGetType;
            _NetworkDataForChange.IPv4.AddressNum = 1;

            // For DHCP the address list stays as the device reported it; only a static request
            // rewrites it.
            if (iPGetType == IPGetType.Static)
            {
                // The list is cleared first so that exactly one address is sent, whatever the
                // device held before.
                _NetworkDataForChange.IPv4.AddressList.Clear();
                if (Keep)
                {
                    var ips = ip.Split('.');
                    var tmpGw = new List<string>();
                    string Gw;
                    tmpGw.Add(ips[0]);
                    tmpGw.Add(ips[1]);
                    tmpGw.Add(ips[2]);
                    tmpGw.Add("254");

                    Gw = string.Join(".", tmpGw.ToArray());
                    var AddressList = new AddressList()
                    {
                        Address = ip,
                        Netmask = "255.255.255.0",
                        Gateway = Gw,
                    };
                    _NetworkDataForChange.IPv4.AddressList.Add(AddressList);
                }
                else
                {
                    // Uses the target address from ipInfo.Ip together with the shared Default mask
                    // and gateway, so every device in the same Run2 batch gets the same gateway
                    // and mask.
                    var AddressList = new AddressList()
                    {
                        Address = ipInfo.Ip,
                        Netmask = Default.Mask,
                        Gateway = Default.Getway,
                    };
                    _NetworkDataForChange.IPv4.AddressList.Add(AddressList);
                }
            }

            // The whole modified object is written back in one PUT on the same interface path that
            // was read.
            string data = JsonConvert.SerializeObject(_NetworkDataForChange);
            var _request = reqMan.GrabResponse("/LAPI/V1.0/Network/Interfaces/1", "PUT", data, "application/json");

            // The PUT response is parsed with the same RootObject shape, so only its StatusCode is
            // checked.
            interfaces = JsonConvert.DeserializeObject<RootObject>(_request);

            // StatusCode 0 means the device accepted the change. The code waits three seconds,
            // sets status code 8 and hands off to Wait.UniViewAutoScan keyed by MAC.
            if (interfaces.Response.StatusCode == 0)
            {
                Thread.Sleep(3000);
                Data.QUpdate(ipInfo.Mac, "DEVICE_STATUS_REPORT", CText.IDS_ST_PROCESS, 8);
                Wait.UniViewAutoScan(ipInfo.Mac, "OK");
            }
            else
            {
                // A non-zero status is reported as "Error!" with code 0 and no scan is started.
                Data.QUpdate(ipInfo.Mac, "DEVICE_STATUS_REPORT", "Error!", 0);
            }
        }


        /// <summary>
        /// Starts the DHCP run on a background task and returns at once; the task builds an IpInfo
        /// list, processes non-Hikvision devices in parallel, then runs SADP for Hikvision devices
        /// one by one and parallelizes their follow-up scans.
        /// </summary>
        public static void Run1()
        {
            // Set before the task starts and cleared only at its end, after the close of the form
            // has been posted.
            G.OnChangeIp = true;
            Task.Factory.StartNew(() =>
            {
                Console.WriteLine("Go ChangeIp");
                // Target addresses: one entry per selected MAC, filled by the loop below.
                ICollection<string> ips = new List<string>();

                // Each Select returns one column; the loop at index i reads entry i from each, so
                // every column must be in the same device order and at least as long as ips.
                ICollection<string> devip = Data.Select("DEVICE_WAN_IP");
                ICollection<string> gws = Data.Select("DEVICE_GATEWAY");
                ICollection<string> subs = Data.Select("DEVICE_SUBNETMASK");
                ICollection<string> macs = Data.Select("DEVICE_MAC_ADDRESS");
                ICollection<string> pls = Data.Select("DEVICE_PLATFORM");
                ICollection<string> pts = Data.Select("DEVICE_PORT");
                ICollection<string> sps = Data.Select("DEVICE_SERVER_PORT");
                ICollection<string> cp = Data.Select("CMD_RETURN");
                // Appends the value of Default.WanIp once per pass and stops when the list is as
                // long as the MAC column, with a cap of 255 passes; three selected MACs give three
                // entries.
                var b = 0;
                while (b < 255)
                {
                    var freeip = Default.WanIp;
                    ips.Add(freeip);
                    if (ips.Count.Equals(macs.Count))
                        break;
                    b++;
                }

                List<string> iip = devip.ToList();
                List<string> igw = gws.ToList();
                List<string> isub = subs.ToList();

                List<string> newips = ips.ToList();
                List<string> mac = macs.ToList();
                List<string> plat = pls.ToList();

                List<string> ports = pts.ToList();
                List<string> sports = sps.ToList();
                List<string> codes = cp.ToList();

                List<IpInfo> iis = new List<IpInfo>();

                // Zips the columns by index into IpInfo records; a column shorter than ips makes
                // the indexer throw inside the task.
                for (var i = 0; i < ips.Count(); i++)
                {
                    var o = new IpInfo();
                    o.DeviceIp = iip[i];
                    o.Ip = newips[i];
                    o.SubNetMask = isub[i];
                    o.Gateway = igw[i];
                    o.Mac = mac[i];
                    o.Platform = plat[i];
                    o.Port = ports[i];
                    o.cmdPort = sports[i];
                    o.code = codes[i];
                    iis.Add(o);
                }

                // ConnectType 0 counts as LAN. Off LAN only Android devices are handled; every
                // other platform is marked not supported.
                bool IsLAN = Default.ConnectType == 0;
                // Runs the per-device work in parallel with the Default.ParallelMax options, so
                // several devices can be waiting in sleeps and scans at the same time.
                Parallel.ForEach(iis, Default.ParallelMax, (o, index) =>
                {
                    if (!IsLAN && !o.Platform.Contains("Android"))
                    {
                        Data.QUpdate(o.Mac, "DEVICE_STATUS_REPORT", CText.NEW_NOT_SUPPORT, Code.NEW_NOT_SUPPORT);
                        return;
                    }

                    // Marks the device as in progress before branching; each branch then
                    // overwrites this with its own result.
                    Data.QUpdate(o.Mac, "DEVICE_STATUS_REPORT", CText.IDS_ST_PROCESS, Code.IDS_ST_PROCESS);
                    // Hikvision devices return from this lambda without any change and are handled
                    // by the SADP pass after Parallel.ForEach returns.
                    if (o.Platform.Contains("UniView"))
                    {
                        try
                        {
                            // Asks the UniView device for DHCP; the catches map a missing response
                            // and any other error to a TCP failure, and an HTTP 401 to an
                            // authentication failure.
                            UniviewChangeIp(o, IPGetType.DHCP, false);
                        }
                        catch (WebException ex)
                        {
                            // A WebException without a Response means no HTTP reply arrived, so it
                            // is reported as a TCP failure rather than being cast.
                            if (ex.Response == null)
                            {
                                Data.QUpdate(o.Mac, "DEVICE_STATUS_REPORT", CText.IDS_ST_TCP_FAIL, Code.IDS_ST_TCP_FAIL);
                            }
                            else if (((HttpWebResponse)ex.Response).StatusCode == HttpStatusCode.Unauthorized)
                            {
                                Data.QUpdate(o.Mac, "DEVICE_STATUS_REPORT", CText.IDS_ST_AUTH_FAIL, Code.IDS_ST_AUTH_FAIL);
                            }
                            else
                            {
                                Data.QUpdate(o.Mac, "DEVICE_STATUS_REPORT", CText.IDS_ST_TCP_FAIL, Code.IDS_ST_TCP_FAIL);
                            }
                        }
                        catch (Exception ee)
                        {
                            Data.QUpdate(o.Mac, "DEVICE_STATUS_REPORT", CText.IDS_ST_TCP_FAIL, Code.IDS_ST_TCP_FAIL);
                        }
                    }
                    else if (o.Platform.Contains("Hikvision"))
                        return;
                    else if (o.Platform.Contains("Android"))
                    {
                        // Android branch: mode dhcp on eth0 when on LAN, otherwise on wifi with
                        // the SSID and password from Default.
                        var deviceMac = o.Mac;
                        var ip = o.Ip;
                        var netInfo = new Andriod.Data.SetNetworkInfo() { mode = "dhcp" };
                        if (IsLAN)
                        {
                            netInfo.type = "eth0";
                        } else
                        {
                            netInfo.type = "wifi";
                            netInfo.wifiSSID = Default.SSID;
                            netInfo.wifiPass = Default.SSIDPwd;
                        }
                        // The request goes to the current DeviceIp and HTTP Port.
                        // StreamReader.Null signals that no response was received, and only a body
                        // that is exactly "Success" counts as accepted.
                        using (StreamReader sr = CUrl.Android_SetNetworkInfo(IPAddress.Parse(o.DeviceIp), Convert.ToInt32(o.Port), netInfo))
                        {
                            if (sr.Equals(StreamReader.Null))
                            {
                                Data.QUpdate(o.Mac, "DEVICE_STATUS_REPORT", CText.IDS_ST_TCP_FAIL, Code.IDS_ST_TCP_FAIL);
                            } else
                            {
                                var response = sr.ReadToEnd();
                                if (response == "Success" && !string.IsNullOrEmpty(response))
                                {
                                    // After acceptance the code waits three seconds, sets code 8
                                    // and waits for the device to show up again through
                                    // Wait.AutoScan.
                                    Thread.Sleep(3000);
                                    Data.QUpdate(o.Mac, "DEVICE_STATUS_REPORT", CText.IDS_ST_PROCESS, 8);
                                    Wait.AutoScan(deviceMac, "OK");
                                    return;
                                }
                                else
                                {
                                    Data.QUpdate(o.Mac, "DEVICE_STATUS_REPORT", CText.IDS_ST_TCP_FAIL, Code.IDS_ST_TCP_FAIL);
                                    return;
                                }
                            }    
                        }
                    }
                    else
                    {
                        // Every other platform gets a UDP change command built from MAC, target
                        // address and the CMD_RETURN code.
                        var deviceMac = o.Mac;

                        var code = o.code;
                        var ip = o.Ip;

                        // Only a result equal to Code.UdpOkSend starts the waiting sequence; any
                        // other result is reported as a TCP failure.
                        var returnResult = UdpSend.SendIpChg(deviceMac, ip, code);

                        if (returnResult == Code.UdpOkSend)
                        {
                            // The address is read from Data by MAC before the rescan, so the ping
                            // goes to the address stored for the device at that moment.
                            var deviceip = (string)Data.QGet(deviceMac, "DEVICE_WAN_IP", false);
                            Data.QUpdate(deviceMac, "DEVICE_STATUS_REPORT", CText.IDS_ST_PROCESS, 8);
                            // Ping, a 60-step wait loop and an auto scan run in this order, so
                            // VerCheck sees the address that the scan stored.
                            Wait.Ping(deviceMac, deviceip, false, false);
                            Wait.Loop(60, deviceMac);

                            Wait.AutoScan(deviceMac, "OK");

                            // Compares the rescanned address with the requested one when
                            // Default.WanType is 2.
                            VerCheck(deviceMac, ip);

                        }
                        else
                        {
                            Data.QUpdate(deviceMac, "DEVICE_STATUS_REPORT", CText.IDS_ST_TCP_FAIL, Code.IDS_ST_TCP_FAIL);
                        }
                    }

                });

                // Runs after every parallel device has finished; SADP calls are made one at a time
                // in list order.
                var hik = iis.Where(o => o.Platform.Contains("Hikvision"));

                var okhik = new List<IpInfo>();
                foreach (var o in hik)
                {
                    // SADP is only used on LAN; off LAN each Hikvision device gets the
                    // not-supported status.
                    if (!IsLAN)
                    {
                        Data.QUpdate(o.Mac, "DEVICE_STATUS_REPORT", CText.NEW_NOT_SUPPORT, Code.NEW_NOT_SUPPORT);
                        continue;
                    }

                    // Only the ports and the DHCP flag are set; byDhcpEnable 1 asks the device to
                    // use DHCP.
                    var param = new SadpHelper.SADP_DEV_NET_PARAM();
                    param.wPort = Convert.ToUInt16(o.cmdPort);
                    param.wHttpPort = Convert.ToUInt16(o.Port);
                    param.byDhcpEnable = 1;

                    var result = new SadpHelper.SADP_DEV_RET_NET_PARAM();
                    IntPtr ptrComand = Marshal.AllocHGlobal(Marshal.SizeOf(result));
                    Marshal.StructureToPtr(result, ptrComand, false);

                    // SADP identifies the device by MAC in lowercase with hyphens, so
                    // AA:BB:CC:DD:EE:FF becomes aa-bb-cc-dd-ee-ff; Default.CPwd is the device
                    // password.
                    var re = SadpHelper.SADP_ModifyDeviceNetParam_V40(o.Mac.ToLower().Replace(":", "-"), Default.CPwd, ref param, ref result, (uint)Marshal.SizeOf(result));
                    if (re)
                    {
                        okhik.Add(o);
                        continue;
                    }
                    else
                    {
                        // On failure the SADP last-error code picks the status text, and every
                        // case uses code 45; unknown codes are shown with their number.
                        int errcode = SadpHelper.SADP_GetLastError();

                        if (errcode == SadpHelper.SADP_LOCKED)
                        {
                            Data.QUpdate(o.Mac, "DEVICE_STATUS_REPORT", "Device Lock!", 45);
                        }
                        else if (errcode == SadpHelper.SADP_NOT_ACTIVATED)
                        {
                            Data.QUpdate(o.Mac, "DEVICE_STATUS_REPORT", "Inactive!", 45);
                        }
                        else if (errcode == SadpHelper.SADP_PASSWORD_ERROR || errcode == SadpHelper.SADP_DEVICE_DENY)
                        {
                            Data.QUpdate(o.Mac, "DEVICE_STATUS_REPORT", "Password Error!", 45);
                        }
                        else
                        {
                            Data.QUpdate(o.Mac, "DEVICE_STATUS_REPORT", "Failed! ErrorCode is " + errcode, 45);
                        }
                    }
                }

                // Devices that accepted the change are followed up in parallel: a three-second
                // wait, code 8, a Hikvision scan, then VerCheck against o.Ip.
                Parallel.ForEach(okhik, Default.ParallelMax, (o, index) =>
                {
                    Thread.Sleep(3000);
                    var deviceip = (string)Data.QGet(o.Mac, "DEVICE_WAN_IP", false);
                    Data.QUpdate(o.Mac, "DEVICE_STATUS_REPORT", CText.IDS_ST_PROCESS, 8);
                    Wait.HikvisionAutoScan(o.Mac, "OK");

                    VerCheck(o.Mac, o.Ip);
                });
                // The form may only be closed on its UI thread, so from the task the close is
                // posted with BeginInvoke.
                if (CForm.ChangeIp.InvokeRequired)
                    CForm.ChangeIp.BeginInvoke((MethodInvoker)(() => CForm.ChangeIp.Close()));
                else
                    CForm.ChangeIp.Close();
                // Lets the rest of the program see that no change run is active.
                G.OnChangeIp = false;
            });
        }

        public static void HikvisionCheck(string mac)
        {
        }

        /// <summary>
        /// Starts the static-address run on a background task. It first picks one unused address
        /// per selected MAC in the subnet of Default.WanIp, aborts with a message if it cannot find
        /// enough, and otherwise dispatches by platform as Run1 does, with static settings.
        /// </summary>
        public static void Run2()
        {
            G.OnChangeIp = true;
            Task.Factory.StartNew(
                () =>
                {
                    // Same rule as Run1: ConnectType 0 is LAN, and off LAN only Android devices
                    // are changed.
                    bool IsLAN = Default.ConnectType == 0;

                    Console.WriteLine("Go ChangeIp");
                    ICollection<string> ips = new List<string>();
                    ICollection<string> macs = Data.Select("DEVICE_MAC_ADDRESS");
                    // Start of the exclusion set: addresses already held by devices, then
                    // broadcast, the default gateway and mask, and the local addresses and masks
                    // are added.
                    ICollection<string> useips = Data.Select("DEVICE_WAN_IP", false);
                    useips.Add("255.255.255.255");
                    useips.Add(Default.Getway);
                    useips.Add(Default.Mask);

                    // Local interface addresses and masks are excluded so that no device is given
                    // the PC's own address.
                    foreach (var ip in Net.LocationIp())
                        useips.Add(ip.ToString());

                    foreach (var mask in Net.LocationMasks())
                        useips.Add(mask.ToString());

                    var sp = Default.WanIp.Split('.');
                    var preip = string.Format("{0}.{1}.{2}", sp[0], sp[1], sp[2]);
                    var sid = sp[3];

                    int id;
                    // If the fourth octet does not parse, id stays 0 and the search starts at .0.
                    int.TryParse(sid, out id);

                    // Tries prefix.(id+i) for i from 0 to 254; with start 250 and .250 in use, two
                    // MACs get .251 and .252.
                    for (var i = 0; i < 255; i++)
                    {
                        var newip = string.Format("{0}.{1}", preip, i + id);
                        IPAddress result;
                        if (!IPAddress.TryParse(newip, out result))
                            continue;

                        // Skips any address found in the exclusion set built above.
                        if (useips.Contains(newip))
                            continue;
                        Console.WriteLine("Can use ip {0}", newip);
                        ips.Add(newip);

                        // Stops as soon as every MAC has an address.
                        if (ips.Count.Equals(macs.Count))
                            break;
                    }
                        
                    // Too few free addresses: the form is closed, the flag cleared and a message
                    // box shown, and no device is changed.
                    if (macs.Count > ips.Count)
                    {
                        if (CForm.ChangeIp.InvokeRequired)
                            CForm.ChangeIp.BeginInvoke((MethodInvoker)(() => CForm.ChangeIp.Close()));
                        else
                            CForm.ChangeIp.Close();
                        G.OnChangeIp = false;
                        // The dialog text is set through the shared CLabel.MBox label before
                        // ShowDialog.
                        SimpleMBox mBox = new SimpleMBox(CForm.Main);
                        CLabel.MBox.Text = "There is not enough IP address for selected devices.";
                        mBox.ShowDialog();
                        return;
                    }

                    // Read after the address search; as in Run1 each column is matched by index
                    // with the MAC list, so the order must agree.
                    ICollection<string> devip = Data.Select("DEVICE_WAN_IP");
                    ICollection<string> gws = Data.Select("DEVICE_GATEWAY");
                    ICollection<string> subs = Data.Select("DEVICE_SUBNETMASK");
                    ICollection<string> pls = Data.Select("DEVICE_PLATFORM");
                    ICollection<string> pts = Data.Select("DEVICE_PORT");
                    ICollection<string> sps = Data.Select("DEVICE_SERVER_PORT");
                    ICollection<string> cp = Data.Select("CMD_RETURN");

                    List<string> iip = devip.ToList();
                    List<string> igw = gws.ToList();
                    List<string> isub = subs.ToList();

                    List<string> newips = ips.ToList();
                    List<string> mac = macs.ToList();
                    List<string> plat = pls.ToList();

                    List<string> ports = pts.ToList();
                    List<string> sports = sps.ToList();
                    List<string> codes = cp.ToList();

                    List<IpInfo> iis = new List<IpInfo>();

                    // Runs once per found address, which equals the MAC count here because the
                    // shortfall case has already returned.
                    for (var i = 0; i < ips.Count(); i++)
                    {
                        var o = new IpInfo();
                        o.DeviceIp = iip[i];
                        o.Ip = newips[i];
                        o.Mac = mac[i];
                        o.Platform = plat[i];
                        o.Port = ports[i];
                        o.SubNetMask = isub[i];
                        o.Gateway = igw[i];
                        o.Port = ports[i];
                        o.cmdPort = sports[i];
                        o.code = codes[i];

                        iis.Add(o);
                    }

                    // Same dispatch as Run1, but every non-Hikvision device is first marked in
                    // progress, even one that is then marked not supported.
                    Parallel.ForEach(iis, Default.ParallelMax,
                        (o) =>
                        {
                            Data.QUpdate(o.Mac, "DEVICE_STATUS_REPORT", CText.IDS_ST_PROCESS, Code.IDS_ST_PROCESS);
                            if (!IsLAN && !o.Platform.Contains("Android"))
                            {
                                Data.QUpdate(o.Mac, "DEVICE_STATUS_REPORT", CText.NEW_NOT_SUPPORT, Code.NEW_NOT_SUPPORT);
                            }
                            else if (o.Platform.Contains("UniView"))
                            {
                                try
                                {
                                    // Static mode with Keep=false: the device gets its allocated
                                    // o.Ip with Default.Mask and Default.Getway.
                                    UniviewChangeIp(o, IPGetType.Static, false);
                                }
                                catch (WebException ex)
                                {
                                    if (ex.Response == null)
                                    {
                                        Data.QUpdate(o.Mac, "DEVICE_STATUS_REPORT", CText.IDS_ST_TCP_FAIL, Code.IDS_ST_TCP_FAIL);
                                    }
                                    else if (((HttpWebResponse)ex.Response).StatusCode == HttpStatusCode.Unauthorized)
                                    {
                                        Data.QUpdate(o.Mac, "DEVICE_STATUS_REPORT", CText.IDS_ST_AUTH_FAIL, Code.IDS_ST_AUTH_FAIL);
                                    }
                                    else
                                    {
                                        Data.QUpdate(o.Mac, "DEVICE_STATUS_REPORT", CText.IDS_ST_TCP_FAIL, Code.IDS_ST_TCP_FAIL);
                                    }
                                }
                                catch (Exception ee)
                                {
                                    Data.QUpdate(o.Mac, "DEVICE_STATUS_REPORT", CText.IDS_ST_TCP_FAIL, Code.IDS_ST_TCP_FAIL);
                                }
                            }
                            else if (o.Platform.Contains("Hikvision"))
                                return;
                            else if (o.Platform.Contains("Android"))
                            {
                                // Android static request on eth0 or wifi, as in Run1, now carrying
                                // the address settings.
                                var netInfo = new Andriod.Data.SetNetworkInfo() { mode = "static" };
                                if (IsLAN)
                                {
                                    netInfo.type = "eth0";
                                }
                                else
                                {
                                    netInfo.type = "wifi";
                                    netInfo.wifiSSID = Default.SSID;
                                    netInfo.wifiPass = Default.SSIDPwd;
                                }
                                netInfo.ip = o.Ip;
                                netInfo.gateway = Default.Getway;
                                netInfo.prefixLength = Onvif.OnvifXmlLibrary.SubnetMaskToPrefixLength(Default.Mask);

                                // Sent to the device's current address and port; an empty reader
                                // or any body other than "Success" is reported as a TCP failure.
                                using (StreamReader sr = CUrl.Android_SetNetworkInfo(IPAddress.Parse(o.DeviceIp), Convert.ToInt32(o.Port), netInfo))
                                {
                                    if (sr.Equals(StreamReader.Null))
                                    {
                                        Data.QUpdate(o.Mac, "DEVICE_STATUS_REPORT", CText.IDS_ST_TCP_FAIL, Code.IDS_ST_TCP_FAIL);
                                        return;
                                    }
                                    else
                                    {
                                        var response = sr.ReadToEnd();
                                        // Success path: a three-second wait, code 8, then
                                        // Wait.AutoScan by MAC.
                                        if (response == "Success" && !string.IsNullOrEmpty(response))
                                        {
                                            Thread.Sleep(3000);
                                            Data.QUpdate(o.Mac, "DEVICE_STATUS_REPORT", CText.IDS_ST_PROCESS, 8);
                                            Wait.AutoScan(o.Mac, "OK");
                                            return;
                                        }
                                        else
                                        {
                                            Data.QUpdate(o.Mac, "DEVICE_STATUS_REPORT", CText.IDS_ST_TCP_FAIL, Code.IDS_ST_TCP_FAIL);
                                            return;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Generic UDP path, the same as Run1 but with the address
                                // allocated above.
                                var deviceMac = o.Mac; var code = o.code; var ip = o.Ip;
                                Console.WriteLine("Assign mac {0} ues new ip {1}", deviceMac, ip);
                                // Sends MAC, new address and CMD_RETURN code; success leads to
                                // ping, wait loop, scan and VerCheck.
                                var returnResult = UdpSend.SendIpChg(deviceMac, ip, code);

                                if (returnResult == Code.UdpOkSend)
                                {
                                    var deviceip = (string)Data.QGet(deviceMac, "DEVICE_WAN_IP", false);
                                    Data.QUpdate(deviceMac, "DEVICE_STATUS_REPORT", CText.IDS_ST_PROCESS, 8);
                                    Wait.Ping(deviceMac, deviceip, false, false);
                                    Wait.Loop(60, deviceMac);

                                    Wait.AutoScan(deviceMac, "OK");

                                    VerCheck(deviceMac, ip);

                                }
                                else
                                {
                                    Data.QUpdate(deviceMac, "DEVICE_STATUS_REPORT", CText.IDS_ST_TCP_FAIL, Code.IDS_ST_TCP_FAIL);
                                }
                            }
                        });

                    // The SADP pass runs only when at least one device's platform contains
                    // Hikvision.
                    var isHikvision = iis.Any(o => o.Platform.Contains("Hikvision"));

                    if (isHikvision)
                    {
                        List<IpInfo> okhik = new List<IpInfo>();
                        foreach (var o in iis)
                        {
                            if (o.Platform.Contains("Hikvision"))
                            {
                                // Static SADP request: allocated address, Default gateway and
                                // mask, the stored ports, and byDhcpEnable 0.
                                var param = new SadpHelper.SADP_DEV_NET_PARAM();
                                param.szIPv4Address = o.Ip;
                                param.szIPv4Gateway = Default.Getway;
                                param.szIPv4SubNetMask = Default.Mask;
                                param.wPort = Convert.ToUInt16(o.cmdPort);
                                param.wHttpPort = Convert.ToUInt16(o.Port);
                                param.byDhcpEnable = 0;

                                var result = new SadpHelper.SADP_DEV_RET_NET_PARAM();
                                IntPtr ptrComand = Marshal.AllocHGlobal(Marshal.SizeOf(result));
                                Marshal.StructureToPtr(result, ptrComand, false);

                                // Same MAC format and password as in Run1; success adds the device
                                // to the follow-up list, failure maps the SADP error to a code-45
                                // status.
                                var re = SadpHelper.SADP_ModifyDeviceNetParam_V40(o.Mac.ToLower().Replace(":", "-"), Default.CPwd, ref param, ref result, (uint)Marshal.SizeOf(result));
                                if (re)
                                {
                                    okhik.Add(o);
                                }
                                else
                                {
                                    int errcode = SadpHelper.SADP_GetLastError();

                                    if (errcode == SadpHelper.SADP_LOCKED)
                                    {
                                        Data.QUpdate(o.Mac, "DEVICE_STATUS_REPORT", "Device Lock!", 45);
                                    }
                                    else if (errcode == SadpHelper.SADP_NOT_ACTIVATED)
                                    {
                                        Data.QUpdate(o.Mac, "DEVICE_STATUS_REPORT", "Inactive!", 45);
                                    }
                                    else if (errcode == SadpHelper.SADP_PASSWORD_ERROR || errcode == SadpHelper.SADP_DEVICE_DENY)
                                    {
                                        Data.QUpdate(o.Mac, "DEVICE_STATUS_REPORT", "Password Error!", 45);
                                    }
                                    else
                                    {
                                        Data.QUpdate(o.Mac, "DEVICE_STATUS_REPORT", "Failed! ErrorCode is " + errcode, 45);
                                    }
                                }
                            }
                        }

                        // Accepted devices are followed up in parallel: a three-second wait, code
                        // 8, a Hikvision scan, then VerCheck against the allocated address.
                        Parallel.ForEach(okhik, Default.ParallelMax, (o, index) =>
                        {
                            Thread.Sleep(3000);
                            Data.QUpdate(o.Mac, "DEVICE_STATUS_REPORT", CText.IDS_ST_PROCESS, 8);
                            Wait.HikvisionAutoScan(o.Mac, "OK");
                            VerCheck(o.Mac, o.Ip);
                        });
                    }
                    // Posts the form close to the UI thread when called from the task, then clears
                    // the run flag.
                    if (CForm.ChangeIp.InvokeRequired)
                        CForm.ChangeIp.BeginInvoke((MethodInvoker)(() => CForm.ChangeIp.Close()));
                    else
                        CForm.ChangeIp.Close();
                    G.OnChangeIp = false;
                });
        }

        /// <summary>
        /// Makes each device's current network settings static without picking new addresses. Rows
        /// are looked up by their DEVICE_WAN_IP value, non-Hikvision devices are processed in
        /// parallel, then Hikvision devices go through SADP one by one. This run does not set or
        /// clear G.OnChangeIp.
        /// </summary>
        public static void RunD2S()
        {
            Task.Factory.StartNew(
               () =>
               {
                   bool IsLAN = Default.ConnectType == 0;
                   // Iterates the address column and uses each address as the Data key for the
                   // other fields, whereas Run1 and Run2 key status updates by MAC.
                   Parallel.ForEach(Data.Select("DEVICE_WAN_IP"), Default.ParallelMax,
                       (sip) =>
                       {
                           var platform = (string)Data.QGet(sip, "DEVICE_PLATFORM");
                           var ip = IPAddress.Parse(sip);
                           var mac = (string)Data.QGet(sip, "DEVICE_MAC_ADDRESS");
                           // The stored port is unboxed straight to int, so the value kept under
                           // DEVICE_PORT must be a boxed int or the cast throws.
                           var port = (int)Data.QGet(sip, "DEVICE_PORT", true);
                           // Off LAN only Android devices are changed; other platforms get the
                           // not-supported status.
                           if (!IsLAN && !platform.Contains("Android"))
                           {
                               Data.QUpdate(mac, "DEVICE_STATUS_REPORT", CText.NEW_NOT_SUPPORT, Code.NEW_NOT_SUPPORT);
                           }
                           else if (platform.Contains("UniView"))
                           {
                               // Marks the UniView device in progress before the request; its MAC
                               // comes from this row, not from the IpInfo.
                               Data.QUpdate(mac, "DEVICE_STATUS_REPORT", CText.IDS_ST_PROCESS, Code.IDS_ST_PROCESS);

                               // Only DeviceIp and Port are filled, which is all UniviewChangeIp
                               // needs when Keep is true.
                               var ipinfo = new IpInfo() { DeviceIp = sip, Port = port.ToString() };
                               try
                               {
                                   UniviewChangeIp(ipinfo, IPGetType.Static, true);
                               }
                               catch (WebException ex)
                               {
                                   if (ex.Response == null)
                                   {
                                       Data.QUpdate(mac, "DEVICE_STATUS_REPORT", CText.IDS_ST_TCP_FAIL, Code.IDS_ST_TCP_FAIL);
                                   }
                                   else if (((HttpWebResponse)ex.Response).StatusCode == HttpStatusCode.Unauthorized)
                                   {
                                       Data.QUpdate(mac, "DEVICE_STATUS_REPORT", CText.IDS_ST_AUTH_FAIL, Code.IDS_ST_AUTH_FAIL);
                                   }
                                   else
                                   {
                                       Data.QUpdate(mac, "DEVICE_STATUS_REPORT", CText.IDS_ST_TCP_FAIL, Code.IDS_ST_TCP_FAIL);
                                   }
                               }
                               catch (Exception ee)
                               {
                                   Data.QUpdate(mac, "DEVICE_STATUS_REPORT", CText.IDS_ST_TCP_FAIL, Code.IDS_ST_TCP_FAIL);
                               }
                           }
                           else if (platform.Contains("Hikvision"))
                           {
                               // Hikvision devices are only marked in progress here; the SADP pass
                               // after this loop changes them.
                               Data.QUpdate(mac, "DEVICE_STATUS_REPORT", CText.IDS_ST_PROCESS, Code.IDS_ST_PROCESS);
                           }
                           else if (platform.Contains("Android"))
                           {
                               // Android: the current settings are read first and then written
                               // back in static mode.
                               var netInfo = new Andriod.Data.SetNetworkInfo() { mode = "static" };
                               if (IsLAN)
                               {
                                   netInfo.type = "eth0";
                               }
                               else
                               {
                                   netInfo.type = "wifi";
                                   netInfo.wifiSSID = Default.SSID;
                                   netInfo.wifiPass = Default.SSIDPwd;
                               }

                               // Reads the device's current network list; an empty reader is a TCP
                               // failure.
                               Andriod.Data.GetNetworkInfo getInfo = null;
                               using (StreamReader sr = CUrl.Android_GetNetworkInfo(ip, port))
                               {
                                   if (sr.Equals(StreamReader.Null))
                                   {
                                       Data.QUpdate(mac, "DEVICE_STATUS_REPORT", CText.IDS_ST_TCP_FAIL, Code.IDS_ST_TCP_FAIL);
                                       return;
                                   } else
                                   {
                                       var getResult = sr.ReadToEnd();
                                       var getInfos = JsonConvert.DeserializeObject<List<Andriod.Data.GetNetworkInfo>>(getResult);
                                       // Picks the first entry whose connectionType is Ethernet on
                                       // LAN or WIFI otherwise; with no match getInfo stays null.
                                       getInfo = getInfos.Where(o => o.connectionType == (IsLAN?"Ethernet":"WIFI")).FirstOrDefault();
                                   }
                               }   
                               // With no matching entry the device is left without a new status;
                               // with an error message that text is shown with code 5.
                               if(getInfo == null || !string.IsNullOrEmpty(getInfo.errMsg))
                               {
                                    if(getInfo!=null)
                                        Data.QUpdate(mac, "DEVICE_STATUS_REPORT", getInfo.errMsg, 5);
                                    return;
                               }

                               // The reported address, gateway and mask, the mask turned into a
                               // prefix length, become the static settings.
                               netInfo.ip = getInfo.ipAddress;
                               netInfo.gateway = getInfo.gateway;
                               netInfo.prefixLength = Onvif.OnvifXmlLibrary.SubnetMaskToPrefixLength(getInfo.netMask);

                               // Same success check as the other Android paths: only a body that
                               // is exactly "Success" counts.
                               using (StreamReader sr = CUrl.Android_SetNetworkInfo(ip, port, netInfo))
                               {
                                   if (sr.Equals(StreamReader.Null))
                                   {
                                       Data.QUpdate(mac, "DEVICE_STATUS_REPORT", CText.IDS_ST_TCP_FAIL, Code.IDS_ST_TCP_FAIL);
                                       return;
                                   }
                                   else
                                   {
                                       var response = sr.ReadToEnd();
                                       if (response == "Success" && !string.IsNullOrEmpty(response))
                                       {
                                           Thread.Sleep(3000);
                                           Data.QUpdate(mac, "DEVICE_STATUS_REPORT", CText.IDS_ST_PROCESS, 8);
                                           Wait.AutoScan(mac, "OK");
                                           return;
                                       }
                                       else
                                       {
                                           Data.QUpdate(mac, "DEVICE_STATUS_REPORT", CText.IDS_ST_TCP_FAIL, Code.IDS_ST_TCP_FAIL);
                                           return;
                                       }
                                   }
                               }
                           }
                           else
                           {
                               // Generic devices: reads the current WAN status, then writes its
                               // values back with WAN_TYPE 2.
                               var Info = XData.WAN_STATUS(ip, port);
                               Console.WriteLine(Info.WAN_TYPE);
                               // When WAN_TYPE is already 2, the device is first set to type 1,
                               // saved and rebooted, waited for and rescanned, and its status is
                               // read again from the address that the scan stored.
                               if (Info.WAN_TYPE == 2)
                               {
                                   // Each CUrl call returns a reader that CheckError inspects; any
                                   // reported error ends this device's work with no further
                                   // writes.
                                   using (var errorReader = CUrl.WAN_TYPE(ip, port, 1)) { if (CUrl.CheckError(ip, errorReader)) return; }
                                   using (var errorReader = CUrl.SAVE_REBOOT(ip, port)) { if (CUrl.CheckError(ip, errorReader)) return; };
                                   Wait.Ping(mac, ip.ToString(), false, false);
                                   Wait.Loop(60, mac);
                                   Wait.AutoScan(mac, "OK");
                                   // The address may have changed after the reboot, so it is read
                                   // again from Data by MAC before the second status read.
                                   ip = IPAddress.Parse((string)Data.QGet(mac, "DEVICE_WAN_IP", false));
                                   Info = XData.WAN_STATUS(ip, port);
                               }

                               // Type 2 followed by the captured address, mask, gateway and DNS
                               // values, each written separately and checked before the next.
                               using (var errorReader = CUrl.WAN_TYPE(ip, port, 2)) { if (CUrl.CheckError(ip, errorReader)) return; };

                               Console.WriteLine(Info.WAN_IP);
                               // These values come from Info as read last, so after the type-1
                               // round trip they are the ones the device reported after its
                               // reboot.
                               using (var errorReader = CUrl.WAN_IP(ip, port, Info.WAN_IP)) { if (CUrl.CheckError(ip, errorReader)) return; };

                               Console.WriteLine(Info.WAN_NETMASK);
                               using (var errorReader = CUrl.WAN_NETMASK(ip, port, Info.WAN_NETMASK)) { if (CUrl.CheckError(ip, errorReader)) return; };

                               Console.WriteLine(Info.WAN_GATEWAY);
                               using (var errorReader = CUrl.WAN_GATEWAY(ip, port, Info.WAN_GATEWAY)) { if (CUrl.CheckError(ip, errorReader)) return; };

                               Console.WriteLine(Info.DNS_PRIMARY);
                               using (var errorReader = CUrl.DNS_PRIMARY(ip, port, Info.DNS_PRIMARY)) { if (CUrl.CheckError(ip, errorReader)) return; };

                               Console.WriteLine(Info.DNS_SECONDARY);
                               using (var errorReader = CUrl.DNS_SECONDARY(ip, port, Info.DNS_SECONDARY)) { if (CUrl.CheckError(ip, errorReader)) return; }

                               // Saves and reboots so the device applies the new settings; then
                               // ping, wait loop and scan as in the other paths.
                               using (var errorReader = CUrl.SAVE_REBOOT(ip, port)) { if (CUrl.CheckError(ip, errorReader)) return; };

                               // The ping targets the address used for the writes, since the
                               // static settings keep that address.
                               Wait.Ping(mac, ip.ToString(), false, false);
                               Wait.Loop(60, mac);
                               Wait.AutoScan(mac, "OK");

                               // Checks the rescanned address against the WAN_IP the device
                               // reported, when Default.WanType is 2.
                               VerCheck(mac, Info.WAN_IP.ToString());
                           }
                       });

                   // The SADP pass runs only when some platform value contains Hikvision.
                   var isHikvision = Data.Select("DEVICE_PLATFORM", true).ToList().Any(o => o.Contains("Hikvision"));

                   if (isHikvision)
                   {
                       var hiks = new List<IpInfo>();
                       // Rows are walked one by one, so SADP calls go out one at a time in column
                       // order.
                       foreach (var sip in Data.Select("DEVICE_WAN_IP"))
                       {
                           var platform = (string)Data.QGet(sip, "DEVICE_PLATFORM");
                           if (platform.Contains("Hikvision"))
                           {
                               // The MAC read for this row keys every status update and becomes
                               // the SADP device id.
                               var mac = Convert.ToString(Data.QGet(sip, "DEVICE_MAC_ADDRESS"));
                               // SADP is used only on LAN; off LAN each Hikvision device is marked
                               // not supported.
                               if (!IsLAN)
                               {
                                   Data.QUpdate(mac, "DEVICE_STATUS_REPORT", CText.NEW_NOT_SUPPORT, Code.NEW_NOT_SUPPORT);
                                   continue;
                               }

                               // Static request built from the row's own address, gateway, mask
                               // and ports, with byDhcpEnable 0, so the device keeps its current
                               // settings.
                               var param = new SadpHelper.SADP_DEV_NET_PARAM();
                               param.szIPv4Address = sip;
                               param.szIPv4Gateway = Convert.ToString(Data.QGet(sip, "DEVICE_GATEWAY"));
                               param.szIPv4SubNetMask = Convert.ToString(Data.QGet(sip, "DEVICE_SUBNETMASK"));
                               // Convert.ToUInt16 throws for values that are not numbers or lie
                               // outside 0 to 65535, and nothing here catches that.
                               param.wPort = Convert.ToUInt16(Data.QGet(sip, "DEVICE_SERVER_PORT"));
                               param.wHttpPort = Convert.ToUInt16(Data.QGet(sip, "DEVICE_PORT"));
                               param.byDhcpEnable = 0;

                               var result = new SadpHelper.SADP_DEV_RET_NET_PARAM();
                               IntPtr ptrComand = Marshal.AllocHGlobal(Marshal.SizeOf(result));
                               Marshal.StructureToPtr(result, ptrComand, false);

                               // MAC lowercased with hyphens and Default.CPwd as password, as in
                               // the other runs; failures map the SADP error to a code-45 status.
                               var re = SadpHelper.SADP_ModifyDeviceNetParam_V40(mac.ToLower().Replace(":", "-"), Default.CPwd, ref param, ref result, (uint)Marshal.SizeOf(result));
                               if (re)
                               {
                                   // Success records MAC and current address, so VerCheck later
                                   // compares against the address the device already had.
                                   hiks.Add(new IpInfo() { Mac = mac, Ip = sip });
                                   continue;
                               }
                               else
                               {
                                   int errcode = SadpHelper.SADP_GetLastError();

                                   if (errcode == SadpHelper.SADP_LOCKED)
                                   {
                                       Data.QUpdate(mac, "DEVICE_STATUS_REPORT", "Device Lock!", 45);
                                   }
                                   else if (errcode == SadpHelper.SADP_NOT_ACTIVATED)
                                   {
                                       Data.QUpdate(mac, "DEVICE_STATUS_REPORT", "Inactive!", 45);
                                   }
                                   else if (errcode == SadpHelper.SADP_PASSWORD_ERROR || errcode == SadpHelper.SADP_DEVICE_DENY)
                                   {
                                       Data.QUpdate(mac, "DEVICE_STATUS_REPORT", "Password Error!", 45);
                                   }
                                   else
                                   {
                                       Data.QUpdate(mac, "DEVICE_STATUS_REPORT", "Failed! ErrorCode is " + errcode, 45);
                                   }
                               }
                           }
                       }
                       // Follow-up runs in parallel with no three-second wait: code 8, a Hikvision
                       // scan, then VerCheck.
                       Parallel.ForEach(hiks, Default.ParallelMax, (o, index) =>
                       {
                           var deviceip = (string)Data.QGet(o.Mac, "DEVICE_WAN_IP", false);
                           Data.QUpdate(o.Mac, "DEVICE_STATUS_REPORT", CText.IDS_ST_PROCESS, 8);

                           Wait.HikvisionAutoScan(o.Mac, "OK");
                           VerCheck(o.Mac, o.Ip);
                       });
                   }
                   // Closes the form on its UI thread once both passes are done.
                   if (CForm.ChangeIp.InvokeRequired)
                       CForm.ChangeIp.BeginInvoke((MethodInvoker)(() => CForm.ChangeIp.Close()));
                   else
                       CForm.ChangeIp.Close();
               });
        }


        private static void VerCheck(string mac, string ip)
        {
            // Any WanType other than 2 skips the comparison.
            if (Default.WanType.Equals(2))
            {
                // The stored value is an object compared with Equals, so it matches only when it
                // is a string equal to ip; a null stored value throws here.
                if (Data.QGet(mac, "DEVICE_WAN_IP", false).Equals(ip))
                    Data.QUpdate(mac, "DEVICE_STATUS_REPORT", CText.IDS_ST_OK_SETIP, Code.IDS_ST_OK_SETIP);
                else
                    Data.QUpdate(mac, "DEVICE_STATUS_REPORT", CText.IDS_ST_FAIL_SETIP, Code.IDS_ST_FAIL_SETIP);
            }
            else
                Data.QUpdate(mac, "DEVICE_STATUS_REPORT", CText.IDS_ST_OK_SETIP, Code.IDS_ST_OK_SETIP);
        }
    }
}
