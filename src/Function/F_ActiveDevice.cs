/*
 * Activates every device held in the shared data store on a background task, then closes the
 * activation form. It builds one Device per stored MAC address from four column selections and
 * marks all of them as in process. Each device is then handled by platform: Hikvision devices go
 * through the SADP activate call, UniView_IPC devices are reported as not supported, and all
 * others are checked and activated through CUrl. Each outcome is written back by MAC with
 * Data.QUpdate. G.OnActiveDevice stays true from the call to Run until the batch finishes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Windows.Forms;
using IP_Utility.Hikvision;
using IP_Utility.Parameter;

namespace IP_Utility.Function
{
    static class F_ActiveDevice
    {
        /// <summary>
        /// One device row gathered from the store; every field defaults to an empty string.
        /// </summary>
        public class Device
        {
            public string Mac = "";
            public string Platform = "";
            public string Real_Sn = "";
            public string IP = "";
        }

        public static void Run()
        {
            // The flag is set before the task starts, so it is already true when Run returns.
            G.OnActiveDevice = true;
            Task.Factory.StartNew(() =>
            {
                // The four selections are read as parallel columns: index i of each belongs to the
                // same device. They must come back in the same order, and each must hold at least
                // as many entries as the MAC selection, or the indexing below throws.
                var AllSettedMac = Data.Select("DEVICE_MAC_ADDRESS", true);
                var AllSettedPlatform = Data.Select("DEVICE_PLATFORM", true);
                var AllSettedPSn = Data.Select("DEVICE_PRODUCTION_ID", true);
                var AllSettedIp = Data.Select("DEVICE_WAN_IP", true);
                var DeviceMac = AllSettedMac.ToList();
                var DevicePlatform = AllSettedPlatform.ToList();
                var DevicePSn = AllSettedPSn.ToList();
                var DeviceIp = AllSettedIp.ToList();

                var DeviceList = new List<Device>();
                // The loop bound comes from the MAC selection alone.
                for (var i = 0; i < AllSettedMac.Count(); i++)
                {
                    var o = new Device();
                    o.Mac = DeviceMac[i];
                    o.Platform = DevicePlatform[i];
                    o.Real_Sn = DevicePSn[i];
                    o.IP = DeviceIp[i];
                    DeviceList.Add(o);
                }
                // The whole batch is marked in process before any activation starts, so devices
                // waiting behind slow ones already show progress.
                foreach (var Device in DeviceList)
                {
                    Data.QUpdate(Device.Mac, "DEVICE_STATUS_REPORT", CText.IDS_ST_PROCESS, (int)CEnum.Status.Process);
                }
                foreach (var Device in DeviceList)
                {
                    if (Device.Platform == "Hikvision")
                    {
                        // A return of 1 counts as success; any other value is explained through
                        // the SADP last error.
                        var result = SadpHelper.SADP_ActivateDevice(Device.Real_Sn, Default.ActivePassword);
                        if (result == 1)
                        {
                            Data.QUpdate(Device.Mac, "DEVICE_STATUS_REPORT", "Activate Success!", (int)CEnum.Status.ActiveSuccess);
                        }
                        else
                        {
                            // Known errors get their own text, but every failure gets the same
                            // DangerousActiveFail status. An unknown code is shown as a number
                            // after "Failed! ErrorCode is".
                            var lastError = SadpHelper.SADP_GetLastError();
                            if (lastError == SadpHelper.SADP_HAS_ACTIVATED)
                            {
                                Data.QUpdate(Device.Mac, "DEVICE_STATUS_REPORT", "Activated!", (int)CEnum.Status.DangerousActiveFail);
                            }
                            else if (lastError == SadpHelper.SADP_RISK_PASSWORD)
                            {
                                Data.QUpdate(Device.Mac, "DEVICE_STATUS_REPORT", "High risk password!", (int)CEnum.Status.DangerousActiveFail);
                            }
                            else if (lastError == SadpHelper.SADP_TIMEOUT)
                            {
                                Data.QUpdate(Device.Mac, "DEVICE_STATUS_REPORT", "Time out!", (int)CEnum.Status.DangerousActiveFail);
                            }
                            else if (lastError == SadpHelper.SADP_DEVICE_DENY)
                            {
                                Data.QUpdate(Device.Mac, "DEVICE_STATUS_REPORT", "Activate failed!", (int)CEnum.Status.DangerousActiveFail);
                            }
                            else
                            {
                                Data.QUpdate(Device.Mac, "DEVICE_STATUS_REPORT", "Failed! ErrorCode is " + lastError, (int)CEnum.Status.DangerousActiveFail);
                            }
                        }
                    }
                    else if (Device.Platform != "UniView_IPC")
                    {
                        // IPAddress.Parse throws if the stored IP is not a valid address.
                        var TIP = IPAddress.Parse(Device.IP);
                        // The port is looked up by IP rather than by MAC and cast to int.
                        var TPort = (int)Data.QGet(Device.IP, "DEVICE_PORT", true);
                        var NeedToFix = false;
                        using (var sread = CUrl.GetAUTHEN_CONFIG(TIP, TPort))
                        {
                            // A StreamReader.Null reader from CUrl is taken as a network failure.
                            if (sread.Equals(StreamReader.Null))
                            {
                                Data.QUpdate(Device.Mac, "DEVICE_STATUS_REPORT", CText.IDS_ST_TCP_FAIL, (int)CEnum.Status.NetworkFail);
                            }
                            else
                            {
                                var GetActive = "";
                                // Every line is scanned, and the last one containing AUTHEN_CONFIG
                                // wins. Stripping the key name, "=" and quotes turns
                                // AUTHEN_CONFIG='0' into "0".
                                while (sread.Peek() >= 0)
                                {
                                    var line = sread.ReadLine();
                                    if (line == null) continue;
                                    var Temp = line.Trim(' ', '\r', '\n');
                                    if (Temp.IndexOf("AUTHEN_CONFIG", StringComparison.Ordinal) != -1)
                                    {
                                        GetActive = Temp.Replace("AUTHEN_CONFIG", "").Replace("=", "").Replace("'", "").Trim();
                                    }
                                }
                                // "1" means already active and is reported as a failure. "0" means
                                // activation is needed. Anything else, including an empty value
                                // when the key was never found, means the device does not support
                                // it.
                                if (GetActive == "1")//Activated
                                {
                                    Data.QUpdate(Device.Mac, "DEVICE_STATUS_REPORT", "Activated!", (int)CEnum.Status.DangerousActiveFail);
                                }
                                else if (GetActive == "0")//NOT-Activated
                                {
                                    NeedToFix = true;
                                }
                                else//Not support
                                {
                                    Data.QUpdate(Device.Mac, "DEVICE_STATUS_REPORT", CText.NEW_NOT_SUPPORT, (int)CEnum.Status.NotSupportActive);
                                }
                            }
                        }
                        // The set request is sent only after the query reader has been disposed.
                        // Success is judged only by getting a non-null reader; the response body
                        // is not read.
                        if (NeedToFix)
                        {
                            using (var sread = CUrl.SetAUTHEN_CONFIG(TIP, TPort, Default.ActivePassword))
                            {
                                if (sread.Equals(StreamReader.Null))
                                {
                                    Data.QUpdate(Device.Mac, "DEVICE_STATUS_REPORT", CText.IDS_ST_TCP_FAIL, (int)CEnum.Status.NetworkFail);
                                }
                                else
                                {
                                    Data.QUpdate(Device.Mac, "DEVICE_STATUS_REPORT", "Activate Success!", (int)CEnum.Status.ActiveSuccess);
                                }
                            }
                        }
                    }
                    else
                    {
                        Data.QUpdate(Device.Mac, "DEVICE_STATUS_REPORT", CText.NEW_NOT_SUPPORT, (int)CEnum.Status.NotSupportActive);
                    }
                }
                // The form is closed on its UI thread: from this worker task the close is queued
                // with BeginInvoke.
                if (CForm.ActiveDevice.InvokeRequired)
                {
                    CForm.ActiveDevice.BeginInvoke(new MethodInvoker(() => CForm.ActiveDevice.Close()));
                }
                else
                {
                    CForm.ActiveDevice.Close();
                }
                // The flag is cleared after the close is queued, once every device has a final
                // status.
                G.OnActiveDevice = false;
            });
        }
    }
}
