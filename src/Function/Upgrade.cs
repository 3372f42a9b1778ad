/*
 * Runs firmware, ISP-image, bootloader and download-center upgrades for the devices selected in
 * the shared Data store, fanning out with Parallel.ForEach and writing progress to each device's
 * status report. Go and GoBootFw pick a file and command per device and hand a fresh Upgrade to
 * Set, which uploads through Update, waits out the reboot and calls VerCheck. GoDownloadCenter
 * instead asks devices to fetch firmware themselves. CanUpgType probes devices beforehand and sets
 * G.CanIspUpgItem, which Go reads to decide whether to warn that an ISP upgrade will follow.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using IP_Utility.Parameter;
using IP_Utility.XForm;
using EVVADEX;
using System.Threading.Tasks;
using System.Linq;
using EVVADEX.FUNC;
using G = IP_Utility.Parameter.G;
using Task = System.Threading.Tasks.Task;

namespace IP_Utility.Function
{
    /// <summary>
    /// Serves both as the parameter object passed to Update and as the holder of the static upgrade
    /// routines.
    /// </summary>
    class Upgrade
    {
        public string File { get; set; }
        public string Folder { get; set; }
        bool auto;
        /// <summary>
        /// Settable from outside but readable only inside this class; Go uses it to choose between
        /// the newest file in Folder and the given File.
        /// </summary>
        public bool Auto { private get { return auto; } set { auto = value; } }
        /// <summary>
        /// Selects the command: 1 for ISP_IMAGE, 2 for FIRMWARE_ALL, anything else for FIRMWARE.
        /// </summary>
        public int Mode { get; set; }
        public IPAddress Ip { get; set; }
        public int Port { get; set; }
        public string Cmd { get; set; }
        /// <summary>
        /// Shows the ISP warning dialog on the calling thread, then returns while the per-device
        /// upgrades run on a background task.
        /// </summary>
        public static void Go(Upgrade o)
        {
            bool NeedIspUpg = false;
            // Only checked once CanUpgType has marked some device as ISP-capable. The loop stops
            // at the first device needing an ISP upgrade after its firmware upgrade, so the
            // message box appears at most once.
            if (G.CanIspUpgItem != string.Empty)
            {
                foreach (string selectMac in Data.Select(CText.DEVICE_MAC_ADDRESS, true))
                {
                    string ip = (string)Data.QGet(selectMac, CText.DEVICE_WAN_IP, false);
                    int port = (int)Data.QGet(selectMac, CText.DEVICE_PORT, true);
                    string fw = (string)Data.QGet(selectMac, CText.DEVICE_FIRMWARE_VERSION, false);
                    CONNECT conn = new CONNECT(Default.H, ip, port, 1, Default.CUser, Default.CPwd);
                    string fwpath = string.Empty;
                    // With no file chosen, the candidate is the newest .upg in Folder matching the
                    // device's first 10 and last 2 firmware characters; firmware strings of 10
                    // characters or fewer skip the device.
                    if (o.File == string.Empty)
                    {
                        if (!(fw.Length > 10))
                            continue;
                        string fp = XData.GetLastFirmwareFile(o.Folder, fw.Substring(0, 10), fw.Substring(fw.Length - 2, 2), ".upg");
                        Console.WriteLine("GET LAST FILE = {0}", fp);
                        fwpath = FUNC_DATA.GetNameFormPath(fp);
                        Console.WriteLine("AUTO FW GET ={0}", fwpath);

                    }
                    else
                    {
                        fwpath = o.File;
                        Console.WriteLine("Select FILE = {0}", fwpath);
                    }
                    NeedIspUpg = FUNC_SP_CASE.IsNeedUpgIspAfterUpgFw(fwpath, conn);
                    if (NeedIspUpg)
                    {
                        break;
                    }
                }
                if (NeedIspUpg)
                {
                    var simpleMBox = new SimpleMBox(CForm.Main);
                    CLabel.MBox.Text = CText.NEW_FW_CK_HIT_MSG;
                    simpleMBox.ShowDialog();
                }
                Console.WriteLine("CHECK ISP OK");
            }


            // Each device returns early with its own status when no suitable file or version is
            // found, so one failure does not stop the others.
            Task.Factory.StartNew(() =>
            {
                Parallel.ForEach(
                       Data.Select(CText.DEVICE_MAC_ADDRESS, true),
                      Default.ParallelMax,
                      mac =>
                      {
                          IPAddress ip = IPAddress.Parse((string)Data.QGet(mac, CText.DEVICE_WAN_IP, false));
                          int port = (int)Data.QGet(mac, CText.DEVICE_PORT, true);
                          string fw = (string)Data.QGet(mac, CText.DEVICE_FIRMWARE_VERSION, false);
                          Console.WriteLine("Go Upgrade  {0}:{1} cmd ={2} ", ip, port, o.Mode);
                          string keyFw = null;
                          string cmd;
                          string filePath;
                          // Mode 1 keys on the first 10 characters of the ISP version read from
                          // the device's log and looks for a .bin; other modes key on the stored
                          // firmware version's first 10 and last 2 characters and look for a .upg.
                          if (o.Auto)
                          {
                              switch (o.Mode)
                              {
                                  case 1:
                                      cmd = "ISP_IMAGE";
                                      keyFw = GetIspVer(ip, port);
                                      if (keyFw.Equals(CText.NEW_NOT_SUPPORT))
                                      {
                                          Data.QUpdate(mac, CText.DEVICE_STATUS_REPORT, CText.NEW_NOT_SUPPORT,
                                              (int)CReturn.NOT_SUPPORT);
                                          return;
                                      }
                                      // A version of 10 characters or fewer, including an
                                      // auth-failure text, is reported as not supported before
                                      // Substring(0, 10) could throw.
                                      if (!(keyFw.Length > 10))
                                      {
                                          Data.QUpdate(mac, CText.DEVICE_STATUS_REPORT, CText.NEW_NOT_SUPPORT,
                                              (int)CReturn.NOT_SUPPORT);
                                          return;
                                      }

                                      keyFw = keyFw.Substring(0, 10);
                                      filePath = XData.GetLastFile(o.Folder, keyFw, ".bin");
                                      break;

                                  case 2:
                                      cmd = "FIRMWARE_ALL";

                                      // Here the firmware version is looked up by the IP string
                                      // rather than by MAC.
                                      keyFw = (string)Data.QGet(ip.ToString(), CText.DEVICE_FIRMWARE_VERSION, false);
                                      if (!(keyFw.Length > 10))
                                      {
                                          Data.QUpdate(mac, CText.DEVICE_STATUS_REPORT, CText.NEW_NOT_SUPPORT,
                                              (int)CReturn.NOT_SUPPORT);
                                          return;
                                      }
                                      filePath = XData.GetLastFirmwareFile(o.Folder, keyFw.Substring(0, 10), keyFw.Substring(keyFw.Length - 2, 2), ".upg");
                                      break;

                                  default:
                                      cmd = "FIRMWARE";

                                      keyFw = (string)Data.QGet(ip.ToString(), CText.DEVICE_FIRMWARE_VERSION, false);
                                      if (!(keyFw.Length > 10))
                                      {
                                          Data.QUpdate(mac, CText.DEVICE_STATUS_REPORT, CText.NEW_NOT_SUPPORT,
                                              (int)CReturn.NOT_SUPPORT);
                                          return;

                                      }
                                      filePath = XData.GetLastFirmwareFile(o.Folder, keyFw.Substring(0, 10), keyFw.Substring(keyFw.Length - 2, 2), ".upg");
                                      break;
                              }

                              Console.WriteLine("UPGRADE FILE = {0}", filePath);
                              Console.WriteLine();
                              // The file finder returns the IDS_ST_FINDFILE_FW text itself when
                              // nothing matches, so the path is compared against that text.
                              if (filePath.Equals(CText.IDS_ST_FINDFILE_FW))
                              {
                                  Data.QUpdate(mac, CText.DEVICE_STATUS_REPORT, CText.IDS_ST_FINDFILE_FW, (int)CReturn.FILE_NOT_FOUND);
                                  return;
                              }
                          }
                          else
                          {
                              // Manual mode uses the same File for every device but rejects it per
                              // device with FILE_MODEL_DIFF when CheckFwName fails; mode 1 checks
                              // the file against the device's ISP version instead of its stored
                              // firmware version.
                              switch (o.Mode)
                              {
                                  case 1:
                                      fw = GetIspVer(ip, port);
                                      if (CheckFwName(fw, o.File))
                                      {
                                          filePath = o.File;
                                          cmd = "ISP_IMAGE";
                                      }
                                      else
                                      {
                                          Data.QUpdate(mac, CText.DEVICE_STATUS_REPORT, CText.IDS_PP_VERSION, (int)CReturn.FILE_MODEL_DIFF);
                                          return;
                                      }
                                      break;
                                  case 2:

                                      if (CheckFwName(fw, o.File))
                                      {
                                          filePath = o.File;
                                          cmd = "FIRMWARE_ALL";
                                      }
                                      else
                                      {
                                          Data.QUpdate(mac, CText.DEVICE_STATUS_REPORT, CText.IDS_PP_VERSION, (int)CReturn.FILE_MODEL_DIFF);
                                          return;
                                      }

                                      break;
                                  default:
                                      if (CheckFwName(fw, o.File))
                                      {
                                          filePath = o.File;
                                          cmd = "FIRMWARE";
                                      }
                                      else
                                      {
                                          Data.QUpdate(mac, CText.DEVICE_STATUS_REPORT, CText.IDS_PP_VERSION, (int)CReturn.FILE_MODEL_DIFF);
                                          return;

                                      }
                                      break;
                              }

                          }


                          Console.WriteLine("Upgrade {0} use fw {1} path = {2}", mac, keyFw, filePath);
                          Data.QUpdate(mac, CText.DEVICE_STATUS_REPORT, CText.IDS_ST_UPGRADING, (int)CReturn.UPGRADING);
                          // A new Upgrade per device keeps parallel iterations from sharing Ip,
                          // File and Cmd.
                          var upg = new Upgrade
                          {
                              Ip = ip,
                              Port = port,
                              File = filePath,
                              Cmd = cmd,
                              Mode = o.Mode,
                          };
                          Set(upg);
                      });

                // The form is closed through BeginInvoke when this background thread is not its UI
                // thread.
                if (CForm.Update.InvokeRequired)
                {
                    CForm.Update.BeginInvoke((MethodInvoker)delegate
                    {
                        CForm.Update.Close();
                    });
                }
                else
                {
                    CForm.Update.Close();
                }
            });
        }

        /// <summary>
        /// Uploads File as BOOTLOADER_FIRMWARE to every selected device whose firmware passes
        /// CheckFwName. Unlike Go it runs on the calling thread and returns only after all devices
        /// finish. Mode stays 0, so VerCheck compares firmware versions.
        /// </summary>
        public static void GoBootFw(Upgrade o)
        {
            Parallel.ForEach(
                Data.Select(CText.DEVICE_MAC_ADDRESS, true),
                Default.ParallelMax,
                mac =>
                {
                    IPAddress ip = IPAddress.Parse((string)Data.QGet(mac, CText.DEVICE_WAN_IP, false));
                    int port = (int)Data.QGet(mac, CText.DEVICE_PORT, true);
                    string fw = (string)Data.QGet(mac, CText.DEVICE_FIRMWARE_VERSION, false);
                    o.Ip = ip;
                    string filePath;
                    if (CheckFwName(fw, o.File))
                    {
                        filePath = o.File;
                    }
                    else
                    {
                        Data.QUpdate(mac, CText.DEVICE_STATUS_REPORT, CText.IDS_PP_VERSION, (int)CReturn.FILE_MODEL_DIFF);
                        return;
                    }



                    Console.WriteLine("Go Upgrade  {0}:{1}", ip, port);
                    Console.WriteLine("Upgrade {0} use fw = {1}", mac, filePath);
                    Data.QUpdate(mac, CText.DEVICE_STATUS_REPORT, CText.IDS_ST_UPGRADING, (int)CReturn.UPGRADING);
                    var upg = new Upgrade
                    {
                        Ip = ip,
                        Port = port,
                        File = filePath,
                        Cmd = "BOOTLOADER_FIRMWARE",
                    };
                    Set(upg);
                });
        }

        /// <summary>
        /// Has each selected device fetch new firmware itself: checks whether a new version exists,
        /// triggers the network update with a GET, then waits for the reboot and marks the device
        /// OK. Only platforms 05, 06, 07 and 0E proceed; others, and those in G.NoAdvInfo, are
        /// reported as not supported.
        /// </summary>
        public static void GoDownloadCenter()
        {
            Task.Factory.StartNew(() =>
           {
               Parallel.ForEach(
                    Data.Select(CText.DEVICE_WAN_IP, true),
                    Default.ParallelMax,
                    sip =>
                    {
                        IPAddress ip = IPAddress.Parse(sip);
                        string mac = (string)Data.QGet(sip, CText.DEVICE_MAC_ADDRESS, false);
                        int port = (int)Data.QGet(sip, CText.DEVICE_PORT, true);
                        string platform = (string)Data.QGet(sip, CText.DEVICE_PLATFORM, false);
                        if (G.NoAdvInfo.Contains(platform))
                        {
                            Data.QUpdate(ip.ToString(), CText.DEVICE_STATUS_REPORT, CText.NEW_NOT_SUPPORT, (int)CReturn.NOT_SUPPORT);
                            return;
                        }
                        if ((!platform.Equals("05"))
                        && (!platform.Equals("06"))
                        && (!platform.Equals("07"))
                        && (!platform.Equals("0E")))
                        {
                            Data.QUpdate(sip, CText.DEVICE_STATUS_REPORT, CText.NEW_NOT_SUPPORT, (int)CReturn.NOT_SUPPORT);
                            return;
                        }

                        using (StreamReader src = CUrl.CHECK_NEW_FIRMWARE(ip, port))
                        {
                            if (CUrl.CheckError(ip, src))
                            {
                                // Authorization errors are told apart from other download-center
                                // errors by the exact text in CUrl.ErrorMessage.
                                switch (CUrl.ErrorMessage)
                                {
                                    case "ERROR: not authorized":
                                    case "ERROR: bad account/password":
                                        Data.QUpdate(sip, CText.DEVICE_STATUS_REPORT, CText.IDS_ST_AUTH_FAIL, (int)CReturn.AUTH_FAIL);
                                        break;
                                    default:
                                        Data.QUpdate(sip, CText.DEVICE_STATUS_REPORT, CText.NEW_DOWNLOAD_CENTER_ERROR, (int)CReturn.DOWNLOAD_CENTER_ERR);
                                        break;
                                }
                                return;
                            }
                            // Rewinds the stream and drops the reader's buffered characters so the
                            // scan reads the response from its start; setting Position alone would
                            // leave stale buffered text in the StreamReader.
                            src.BaseStream.Position = 0;
                            src.DiscardBufferedData();
                            string NEW_FIRMWARE_COUNT = "0";
                            while (src.Peek() >= 0)
                            {

                                String htmlLine = src.ReadLine();
                                if (htmlLine == null)
                                {
                                    continue;
                                }
                                String trimmed = htmlLine.Trim(new char[] { ' ', '\r', '\n' });
                                if (trimmed.IndexOf("NEW_FIRMWARE_COUNT", StringComparison.Ordinal) == -1)
                                {
                                    continue;
                                }

                                // A line NEW_FIRMWARE_COUNT='2' leaves 2. With no such line the
                                // count stays "0" and the device is reported as having no new
                                // file.
                                NEW_FIRMWARE_COUNT = trimmed.Replace("NEW_FIRMWARE_COUNT=", "").Replace("'", "");
                                break;
                            }

                            if (NEW_FIRMWARE_COUNT == "0")
                            {
                                Data.QUpdate(sip, CText.DEVICE_STATUS_REPORT, CText.IDS_ST_FINDFILE_FW, (int)CReturn.FILE_NOT_FOUND);
                                return;
                            }

                            Data.QUpdate(sip, CText.DEVICE_STATUS_REPORT, CText.NEW_DOWNLOAD_CENTER_GET_NEW_FW, (int)CReturn.DOWNLOAD_CENTER_GET_NEW_FW);
                            Thread.Sleep(1000);
                            try
                            {
                                string url = string.Format("http://{0}:{1}/cgi-bin/update?USER={2}&PWD={3}&FIRMWARE_NETWORK", ip, port, Default.CUser, Default.CPwd);
                                Data.QUpdate(sip, CText.DEVICE_STATUS_REPORT, CText.IDS_ST_UPGRADING, (int)CReturn.UPGRADING);
                                HttpWebRequest conn = (HttpWebRequest)WebRequest.Create(new Uri(url));
                                {
                                    conn.Method = "GET";
                                    // 30 * 60 * 1000 ms lets the request wait up to 30 minutes for
                                    // the device's reply.
                                    conn.Timeout = 30 * 60 * 1000;
                                    conn.KeepAlive = false;
                                    String req;
                                    using (WebResponse respon = conn.GetResponse())
                                    using (Stream resStream = respon.GetResponseStream())
                                    using (StreamReader reader = new StreamReader(resStream))
                                        req = reader.ReadToEnd();
                                    Console.WriteLine(req);
                                    // Any ERROR text in the reply counts as a failed download;
                                    // otherwise the device is treated as rebooting.
                                    if (req.IndexOf("ERROR", StringComparison.Ordinal) != -1)
                                        Data.QUpdate(sip, CText.DEVICE_STATUS_REPORT, CText.NEW_DOWNLOAD_CENTER_DOWNLOAD_FAIL, (int)CReturn.DOWNLOAD_CENTER_DOWNLOAD_FAIL);
                                    else
                                    {
                                        Data.QUpdate(mac, CText.DEVICE_STATUS_REPORT, CText.IDS_ST_REBOOTING, (int)CReturn.REBOOTING);
                                        Wait.Ping(mac, sip, false, false);
                      
                                       // Wait.Loop gets 120 for the listed platforms and 60 for
                                       // all others.
                                       int w=  ((platform.Equals("05"))
                                        || (platform.Equals("06"))
                                        || (platform.Equals("08"))
                                        || (platform.Equals("09"))
                                        || (platform.Equals("0A"))
                                        || (platform.Equals("0B"))
                                        || (platform.Equals("0C"))
                                        || (platform.Equals("0D"))) ? 120 : 60;
                                        Wait.Loop(w, mac);
                                        Wait.AutoScan(mac, "OK");
                                        Data.QUpdate(mac, CText.DEVICE_STATUS_REPORT, CText.IDS_ST_OK, (int)CReturn.OK);
                                    }
                                }
                            }
                            catch (Exception)
                            {
                                // Any exception from the request or the waits, a timeout included,
                                // is reported as a download failure.
                                Data.QUpdate(sip, CText.DEVICE_STATUS_REPORT, CText.NEW_DOWNLOAD_CENTER_DOWNLOAD_FAIL, (int)CReturn.DOWNLOAD_CENTER_DOWNLOAD_FAIL);
                            }
                        }
                    });

               if (CForm.Update.InvokeRequired)
               {
                   CForm.Update.BeginInvoke((MethodInvoker)delegate
                   {
                       CForm.Update.Close();
                   });
               }
               else
               {
                   CForm.Update.Close();
               }

           });
        }

        /// <summary>
        /// Fails when the file is missing or the old version is shorter than 10 characters. For
        /// oldfw A1D-500-V6-08 the query is A1D-500-V6: a path containing it passes, a path with
        /// A1D but another prefix fails, and a path without A1D passes. The whole path is searched,
        /// so folder names count.
        /// </summary>
        static bool CheckFwName(string oldfw, string newfw)
        {
            if (!System.IO.File.Exists(newfw) || oldfw.Length < 10)
            {
                return false;
            }

            string query = oldfw.Substring(0, 10);
            Console.WriteLine("Fw Rule = {0}", query);
            return (newfw.IndexOf("A1D", StringComparison.Ordinal) == -1) || (newfw.IndexOf(query, StringComparison.Ordinal) != -1);
        }

        /// <summary>
        /// Runs one device's upgrade end to end and leaves the outcome in its status report. For
        /// files needing two passes, NeedUpg2Times runs the first; if CMD_RETURN then shows
        /// DEVICE_UPG_FAIL it stops, otherwise the pass below is the second.
        /// </summary>
        static void Set(Upgrade o)
        {
            string mac = (string)Data.QGet(o.Ip.ToString(), CText.DEVICE_MAC_ADDRESS, false);
            Data.QUpdate(mac, CText.DEVICE_STATUS_REPORT, CText.IDS_ST_UPGRADING, (int)CReturn.UPGRADING);
            string platform = (string)Data.QGet(o.Ip.ToString(), CText.DEVICE_PLATFORM, false);

            bool is2upg = Update.NeedUpg2Times(o);
            if (is2upg)
            {
                if (((int)Data.QGet(mac, CText.CMD_RETURN, true)).Equals((int)CReturn.DEVICE_UPG_FAIL))
                {
                    Data.QUpdate(mac, CText.DEVICE_STATUS_REPORT, CText.IDS_ST_UPG_FAIL, (int)CReturn.DEVICE_UPG_FAIL);
                    return;
                }
                Data.QUpdate(mac, CText.DEVICE_STATUS_REPORT, CText.IDS_ST_UPGRADING, (int)CReturn.UPGRADING);

            }
            // Platforms in G.NoAdvInfo use GoEnr unless the file name contains A1D or ISP, in
            // which case they go through Go like every other platform.
            bool isENR = G.NoAdvInfo.Contains(platform);
            if ((FUNC_DATA.GetNameFormPath(o.File).IndexOf("A1D", StringComparison.Ordinal) != -1) & isENR)
                isENR = false;
            if ((FUNC_DATA.GetNameFormPath(o.File).IndexOf("ISP", StringComparison.Ordinal) != -1) & isENR)
                isENR = false;

            int ret = isENR ? Update.GoEnr(o) : Update.Go(o);

            // Only IDS_ST_REBOOTING goes on to wait and verify; every other code just maps to a
            // status, and any code not listed is shown as a TCP failure.
            switch (ret)
            {
                case Code.IDS_ST_REBOOTING:
                    Data.QUpdate(mac, CText.DEVICE_STATUS_REPORT, CText.IDS_ST_REBOOTING, (int)CReturn.REBOOTING);
                    // Waiting, pinging and rescanning come before VerCheck so it reads what the
                    // device reports after the reboot.
                    Wait.Loop(30, mac);
                    Wait.Ping(mac, o.Ip.ToString(), true, false);
                    Wait.AutoScan(mac, "OK");
                    Console.WriteLine("MODE = {0}", o.Mode);
                    VerCheck(mac, o.File, o.Mode);
                    break;

                case Code.IDS_ST_UPLOAD_FAIL:
                    Data.QUpdate(mac, CText.DEVICE_STATUS_REPORT, CText.IDS_ST_UPLOAD_FAIL, (int)CReturn.FTP_FAIL);
                    break;
                case Code.IDS_ST_UPLOAD_TM:
                    Data.QUpdate(mac, CText.DEVICE_STATUS_REPORT, CText.IDS_ST_UPLOAD_TM, (int)CReturn.CONN_TIMEOUT);
                    break;

                case Code.IDS_ST_AUTH_FAIL:
                    Data.QUpdate(mac, CText.DEVICE_STATUS_REPORT, CText.IDS_ST_AUTH_FAIL, (int)CReturn.AUTH_FAIL);
                    break;

                case Code.NEW_NOT_SUPPORT:
                    Data.QUpdate(mac, CText.DEVICE_STATUS_REPORT, CText.NEW_NOT_SUPPORT, (int)CReturn.NOT_SUPPORT);
                    break;
                default:
                    Data.QUpdate(mac, CText.DEVICE_STATUS_REPORT, CText.IDS_ST_TCP_FAIL, (int)CReturn.TCP_FAIL);
                    break;

            }
        }

        /// <summary>
        /// Returns the last 19 characters of the ISP Firmware Version log line with ISP-F changed
        /// to ISP-U, the form VerCheck and Go compare against file names. Returns IDS_ST_AUTH_FAIL
        /// on a rejected login and NEW_NOT_SUPPORT when the log is unreadable or lacks the line.
        /// </summary>
        public static string GetIspVer(IPAddress ip, int port)
        {

            using (StreamReader src = CUrl.SYSTEM_LOG(ip, port, 1))
            {
                if (src.Equals(StreamReader.Null))
                {
                    return CText.NEW_NOT_SUPPORT;
                }
                while (src.Peek() >= 0)
                {
                    String htmlLine = src.ReadLine();
                    if (htmlLine == null)
                    {
                        continue;
                    }
                    if (CUrl.BadAccount(htmlLine, ip.ToString()))
                        return CText.IDS_ST_AUTH_FAIL;


                    String trimmed = htmlLine.Trim(new char[] { ' ', '\r', '\n' });

                    if (trimmed.IndexOf("ISP Firmware Version ", StringComparison.Ordinal) == -1)
                    {
                        continue;
                    }
                    return XData.Right(trimmed, 19).Replace("ISP-F", "ISP-U").Trim();
                }

            }
            return CText.NEW_NOT_SUPPORT;
        }

        /// <summary>
        /// Judges success by name: in AllISP mode the ISP version from the log must appear in the
        /// file name; otherwise the firmware version stored for the MAC must appear in the path, or
        /// contain no A1D. With noshow the existing status text is kept and only the result code
        /// changes.
        /// </summary>
        public static void VerCheck(string mac, string filepath, int mode, bool noshow = false)
        {
            if (mode.Equals((int)CIspfw.EMode.AllISP))
            {
                string ip = (string)Data.QGet(mac, CText.DEVICE_WAN_IP, false);
                int port = (int)Data.QGet(mac, CText.DEVICE_PORT, true);
                string debuginfo = GetIspVer(IPAddress.Parse(ip), port);
                Console.WriteLine("ISP ={0}", debuginfo);
                Console.WriteLine("FILE = {0}", FUNC_DATA.GetNameFormPath(filepath));
                bool MyVer = FUNC_DATA.GetNameFormPath(filepath).IndexOf(debuginfo, StringComparison.Ordinal) != -1;

                Data.QUpdate(mac, CText.DEVICE_STATUS_REPORT, MyVer ? CText.IDS_ST_OK : CText.IDS_ST_UPG_FAIL, MyVer ? (int)CReturn.OK : (int)CReturn.DEVICE_UPG_FAIL);
                return;
            }
            string fw = (string)Data.QGet(mac, CText.DEVICE_FIRMWARE_VERSION, false);

            bool FwOK = (filepath.IndexOf(fw, StringComparison.Ordinal) != -1) || (fw.IndexOf("A1D", StringComparison.Ordinal) == -1);
            if (FwOK)
            {
                string s = (string)Data.QGet(mac, CText.DEVICE_STATUS_REPORT, false);
                if (!noshow) s = CText.IDS_ST_OK;
                Data.QUpdate(mac, CText.DEVICE_STATUS_REPORT, s, (int)CReturn.OK);
                return;
            }
            string r = (string)Data.QGet(mac, CText.DEVICE_STATUS_REPORT, false);
            if (!noshow) r = CText.IDS_ST_UPG_FAIL;
            Data.QUpdate(mac, CText.DEVICE_STATUS_REPORT, r, (int)CReturn.DEVICE_UPG_FAIL);

        }

        /// <summary>
        /// Probes each selected IP for an ISP generation containing C and on a hit sets
        /// G.CanIspUpgItem to ISP Image, which Go checks later. A wait form opens on its own task
        /// and closes when all probes end; the final Wait blocks the caller until then.
        /// </summary>
        public static void CanUpgType()
        {
            ICollection<String> ips = Data.Select(CText.DEVICE_WAN_IP, true);
            if (ips.Count == 0)
                return;

            Task.Factory.StartNew(() =>
            {
                CForm.SimpleWait = new SimpleWait();
                App.OpenForm(CForm.SimpleWait);
            });
            Task task = Task.Factory.StartNew(() =>
         {
             Parallel.ForEach(
                 ips,
                 Default.ParallelMax,
                 sip =>
                 {
                     // The inner task is waited on at once, so each iteration still ends only when
                     // its probe does.
                     Task.Factory.StartNew(() =>
                     {
                         try
                         {
                             int port = (int)Data.QGet(sip, CText.DEVICE_PORT, true);
                             // Unreachable devices are passed to CUrl.UrlError and skipped.
                             bool conn = MDevice.ConnectCheck(IPAddress.Parse(sip), port, 5);
                             if (conn)
                             {
                             }
                             else
                             {
                                 CUrl.UrlError(sip);
                                 return;
                             }

                             string platform = (string)Data.QGet(sip, CText.DEVICE_PLATFORM, false);
                             if (G.CANNTISPPlatform.Contains(platform))
                                 return;

                             string cgkey = string.Empty;
                             using (StreamReader src = CUrl.SYSTEM_INFO(IPAddress.Parse(sip), port, 1))
                             {
                                 if (src.Equals(StreamReader.Null))
                                 {
                                     return;
                                 }
                                 while (src.Peek() >= 0)
                                 {
                                     String htmlLine = src.ReadLine();
                                     if (htmlLine == null)
                                     {
                                         continue;
                                     }



                                     String trimmed = htmlLine.Trim(new char[] { ' ', '\r', '\n' });

                                     if (trimmed.IndexOf("ISP_GENERATION =", StringComparison.Ordinal) == -1)
                                     {
                                         continue;
                                     }
                                     // The quotes and label are stripped and a newline is
                                     // appended, so cgkey is non-empty once the line is found.
                                     cgkey = string.Format("{0}\n", trimmed.Replace("ISP_GENERATION =", "").Replace("'", ""));
                                     Console.WriteLine(trimmed);
                                     break;
                                 }

                             }

                             // After one device has set the flag, later probes stop here; any key
                             // containing C sets it.
                             if (G.CanIspUpgItem == "ISP Image" || cgkey == string.Empty)
                                 return;
                             if (cgkey.IndexOf("C", StringComparison.Ordinal) == -1)
                                 return;

                             Console.WriteLine("GET From {0} Key ={1} ", sip, cgkey);
                             G.CanIspUpgItem = "ISP Image";
                         }
                         catch
                         {
                             // Any failure while probing calls Data.QCheckSelect with false for
                             // that IP.
                             Data.QCheckSelect(sip, false);
                         }
                     }).Wait();
                 });
             // Pauses one second after all probes before the continuation closes the wait form.
             Thread.Sleep(1000);
         });
            task.ContinueWith((_) =>
            {
                if (CForm.SimpleWait != null)
                    CForm.SimpleWait.BeginInvoke((MethodInvoker)(() => { CForm.SimpleWait.Close(); }));
            }).Wait();

        }
    }
}
