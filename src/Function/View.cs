/*
 * Keeps the shared device grid, CDataGridView.View, in step with device reports by adding,
 * refreshing, relabelling, checking, reading and removing rows. Rows are found by comparing a key
 * column with a filter text. Calls that change the grid use BeginInvoke when they come from
 * another thread, so the matching Main method runs later on the grid's thread. Otherwise it runs
 * at once. The Q-prefixed helpers pick the key column themselves: text that parses as an IP
 * address is matched against DEVICE_WAN_IP, and any other text against DEVICE_MAC_ADDRESS. Adding
 * a row records its address in G.Lip, which is used to flag IP conflicts, and deleting a row drops
 * its MAC from G.Lmac.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Net;
using IP_Utility.Parameter;
using IP_Utility.Design;
using IP_Utility.Properties;

namespace IP_Utility.Function
{
    static class Data
    {
        /// <summary>
        /// Commits any cell edit in progress, so that the reads and writes around it work on
        /// committed cell values rather than on an open editor.
        /// </summary>
        static void EndView()
        {
            CDataGridView.View.EndEdit();
        }

        /// <summary>
        /// Refreshes the rows of a device that is already listed, using a RowViewFormat. When
        /// called from a worker thread, it returns before the grid has changed.
        /// </summary>
        public static void RowUpdate(object data)
        {
            if (CDataGridView.View.InvokeRequired) CDataGridView.View.BeginInvoke((MethodInvoker)delegate{ RowUpdateMain(data); });
            else RowUpdateMain(data);
        }

        static void RowUpdateMain(object data)
        {
            RowViewFormat device = (RowViewFormat)data;

            EndView();
            // Only rows whose MAC equals device.Mac and whose CMD_RETURN holds Code.AutoUpdate are
            // changed. Each is then marked Code.AutoUpdateOk, so a repeated report for the same
            // MAC leaves the row alone unless something sets AutoUpdate on it again.
            foreach (DataGridViewRow r in CDataGridView.View.Rows.Cast<DataGridViewRow>().Where(r => (string)r.Cells["DEVICE_MAC_ADDRESS"].Value == device.Mac).Where(r => r.Cells["CMD_RETURN"].Value.Equals(Code.AutoUpdate)))
            {
                // Resets the row colour to black, because RowAddMain may have grayed the row for a
                // conflicting address.
                r.DefaultCellStyle.ForeColor = Color.Black;
                r.Cells["DEVICE_WAN_IP"].Value = device.Ip;
                r.Cells["DEVICE_PRODUCTION_ID"].Value = device.Sn;
                r.Cells["DEVICE_NAME"].Value = NonBrandName(device.Name);
                r.Cells["DEVICE_MAC_ADDRESS"].Value = device.Mac;
                r.Cells["DEVICE_FIRMWARE_VERSION"].Value = device.Fw;
                r.Cells["DEVICE_MODEL"].Value = device.Model;
                r.Cells["DEVICE_MULTICAST_IP"].Value = device.MulticastIp;
                r.Cells["DEVICE_STATUS_REPORT"].Value = device.Status;
                r.Cells["DEVICE_STATUS_REPORT"].Style.ForeColor = GetColor(device.Code);
                r.Cells["DEVICE_PORT"].Value = device.Port;
                r.Cells["CMD_RETURN"].Value = Code.AutoUpdateOk;
                r.Cells["DEVICE_PLATFORM"].Value = device.Platform;
                // Null optional fields are stored as empty strings, so these cells are never left
                // null by this update.
                r.Cells["DEVICE_REAL_PRODUCTION_ID"].Value = device.Real_Sn ?? "";
                r.Cells["DEVICE_SERVER_PORT"].Value = device.ServerPort;
                r.Cells["DEVICE_GATEWAY"].Value = device.Gateway ?? "";
                r.Cells["DEVICE_SUBNETMASK"].Value = device.SubNetMask ?? "";
            }
            EndView();
        }

        public static void RowAdd(object data)
        {
            if (CDataGridView.View.InvokeRequired) CDataGridView.View.BeginInvoke((MethodInvoker)delegate { RowAddMain(data); });
            else RowAddMain(data);
        }

        /// <summary>
        /// Returns the mapped name when G.DDC_NonBrand is set and the name is a key in
        /// G.DDC_NonBrandName; otherwise it returns the input unchanged. For example, with the flag
        /// set and a map entry from A to B, A gives B and C gives C.
        /// </summary>
        public static string  NonBrandName(string str)
        {
            if (G.DDC_NonBrand && G.DDC_NonBrandName.ContainsKey(str))
            {
                var kv = G.DDC_NonBrandName.FirstOrDefault(o => o.Key == str);
                str = kv.Value;
            }

            return str;
        }

        /// <summary>
        /// Builds one new grid row from a RowViewFormat. CheckSerialNumber may rewrite the platform
        /// before it is stored. If the Ip text does not parse as an IP address, no row is added and
        /// the total label is not updated.
        /// </summary>
        static void RowAddMain(object data)
        {
            RowViewFormat device = (RowViewFormat)data;
            CheckSerialNumber(device);

            IPAddress address;
            if (!IPAddress.TryParse(device.Ip, out address)) return;

            int r = CDataGridView.View.Rows.Add();
            DataGridViewRow row = CDataGridView.View.Rows[r];
                row.Cells["DEVICE_SELECT"].Value = false;
                row.Cells["DEVICE_SELECT_PIC"].Value = Resources.UnCheck;
                row.Cells["DEVICE_ADVANCE_INFO_PIC"].Value = Resources.Info;
                // The normalised text of the address is stored here, and the same string is
                // checked against and added to G.Lip.
                row.Cells["DEVICE_WAN_IP"].Value = address.ToString();
                row.Cells["DEVICE_PRODUCTION_ID"].Value = device.Sn;
                row.Cells["DEVICE_NAME"].Value = NonBrandName( device.Name);
                row.Cells["DEVICE_MAC_ADDRESS"].Value = device.Mac;
                row.Cells["DEVICE_FIRMWARE_VERSION"].Value = device.Fw;
                row.Cells["DEVICE_MODEL"].Value = device.Model;
                row.Cells["DEVICE_MULTICAST_IP"].Value = device.MulticastIp;
                row.Cells["DEVICE_PORT"].Value = device.Port;
                row.Cells["DEVICE_PLATFORM"].Value = device.Platform;
                row.Cells["DEVICE_REAL_PRODUCTION_ID"].Value = device.Real_Sn ?? "";
                row.Cells["DEVICE_GATEWAY"].Value = device.Gateway ?? "";
                row.Cells["DEVICE_SUBNETMASK"].Value = device.SubNetMask ?? "";
                row.Cells["DEVICE_SERVER_PORT"].Value = device.ServerPort;

            // An address already in G.Lip and not in G.Mip counts as a conflict. The row is grayed
            // and given the conflict text and code, and in this branch advanced info is not filled
            // and the address is not added to G.Lip. For example, a second device with an address
            // already listed shows gray unless that address is in G.Mip.
            if (G.Lip.Contains(address.ToString()) && !G.Mip.Contains(address.ToString()))
            {
                row.DefaultCellStyle.ForeColor = Color.Gray;
                row.Cells["DEVICE_STATUS_REPORT"].Value = CText.IDS_ST_IPCONFLICT;
                row.Cells["CMD_RETURN"].Value = Code.IDS_ST_IPCONFLICT;
            }
            else
            {
                row.Cells["DEVICE_STATUS_REPORT"].Value = device.Status;
                row.Cells["DEVICE_STATUS_REPORT"].Style.ForeColor = GetColor(device.Code);
                row.Cells["CMD_RETURN"].Value = device.Code;
                // For the inactive-device code, the reported status text is replaced with the
                // fixed inactive text.
                if (device.Code == Code.Hikvision_INACTIVE)
                {
                    row.Cells["DEVICE_STATUS_REPORT"].Value = CText.Hikvision_INACTIVE;
                    row.Cells["CMD_RETURN"].Value = Code.Hikvision_INACTIVE;
                }

                // Advanced info is looked up with the raw device.Ip string, not with the
                // normalised address.
                AdvInfo.FillAdvInfo(device.Ip, device.Port, device.Platform, row);

                lock (G.Lip)
                {
                    G.Lip.Add(address.ToString());
                }
            }
            // Sorting by name after the add moves the new row from the end to its sorted place, so
            // index r is not its final position.
            CDataGridView.View.Sort(CDataGridView.View.Columns["DEVICE_NAME"], ListSortDirection.Ascending);
            CDataGridView.View.ClearSelection();

            DoDraw.RePageLoction();
            EndView();

            // Rows.Add appended the row at index r, so r + 1 is the row count after the add. For
            // example, the first row gets index 0 and the label shows 1.
            DCount(r + 1);
        }

        /// <summary>
        /// Writes report.Text into the report.SelectField cell of every row whose
        /// report.FilterField cell equals report.FilterText. It colours that cell from report.Code
        /// and stores the code in CMD_RETURN.
        /// </summary>
        public static void Update(object data)
        {
            if (CDataGridView.View.InvokeRequired) CDataGridView.View.BeginInvoke((MethodInvoker)delegate { UpdateMain(data); });
            else UpdateMain(data);
        }

        static void UpdateMain(object data)
        {
            Report report = (Report)data;

            EndView();
            // The filter cell is cast to string before comparing, so a null cell matches only a
            // null FilterText.
            foreach (DataGridViewRow row in CDataGridView.View.Rows.Cast<DataGridViewRow>().Where(r => (string)r.Cells[report.FilterField].Value == report.FilterText))
            {
       
                row.Cells[report.SelectField].Value = report.Text;
           
                row.Cells[report.SelectField].Style.ForeColor = GetColor(report.Code);
                row.Cells["CMD_RETURN"].Value = report.Code;
            }
            EndView();
        }

        /// <summary>
        /// Removes every row whose report.FilterField cell equals report.FilterText, on the grid's
        /// thread.
        /// </summary>
        static void Delete(object data)
        {
            if (CDataGridView.View.InvokeRequired) CDataGridView.View.BeginInvoke((MethodInvoker)delegate { DeleteMain(data); });
            else DeleteMain(data);
        }

        static void DeleteMain(object data)
        {
            Report report = (Report)data;
            // Layout is suspended until all matching rows are gone and paging has been recomputed.
            CDataGridView.View.SuspendLayout();
            EndView();
            foreach (DataGridViewRow row in
                CDataGridView.View.Rows.Cast<DataGridViewRow>().Where(r => (string)r.Cells[report.FilterField].Value == report.FilterText).ToList())
            {
                var mac = row.Cells["DEVICE_MAC_ADDRESS"].Value;
                if (mac != null)
                {
                    string m = mac.ToString();
                    // The row's MAC is removed from G.Lmac under a lock on that list, so the list
                    // stops listing a device that no longer has a row.
                    lock (G.Lmac)
                    {
                        if (G.Lmac.Contains(m))
                            G.Lmac.Remove(m);
                    }
                }
                CDataGridView.View.Rows.Remove(row);
            }
            EndView();

            DoDraw.RePageLoction();
            CDataGridView.View.ResumeLayout();
        }

        /// <summary>
        /// Returns the SelectField text of the first matching row whose value is not null; matches
        /// with a null value are skipped. Returns null when FilterText is null or no row has a
        /// value. Unlike the methods that change the grid, this runs on the caller's thread without
        /// BeginInvoke.
        /// </summary>
        static string Get(object data)
        {
            Report report = (Report)data;
            EndView();

            foreach (DataGridViewRow row in
                CDataGridView.View.Rows.Cast<DataGridViewRow>().Where(r=> 
                        report.FilterText != null && (string)r.Cells[report.FilterField].Value == report.FilterText))
            {
                var value = row.Cells[report.SelectField].Value;
                if (value != null) return value.ToString();
            }
            Console.WriteLine(" Get View Data Not Found");
                return null;
        }


        /// <summary>
        /// Reads one cell for a device, found by IP or MAC. When nothing is found it returns 0 if
        /// isint is set and an empty string otherwise. If isint is set and the text is not numeric,
        /// the TryParse result is ignored and the number stays 0. For example, a cell holding 80
        /// read with isint set returns the boxed int 80.
        /// </summary>
        public static object QGet(string filtertext, string selectfield, bool isint = false)
        {
            IPAddress address;

            string filterfield = IPAddress.TryParse(filtertext, out address) ? "DEVICE_WAN_IP" : "DEVICE_MAC_ADDRESS";
            Report report = new Report
            {
                SelectField = selectfield,
                FilterField = filterfield,
                FilterText = filtertext
            };


            string val = Get(report);

            if (val == null)
            {
                return isint ? 0 : (object)string.Empty;
            }
            if (!isint) return Get(report);
            int number;
            int.TryParse(Get(report), out number);
            return number;
        }

        /// <summary>
        /// Builds a Report keyed by IP or MAC and passes it to Update. The default code of 0 is
        /// written to CMD_RETURN and also sets the cell colour through GetColor.
        /// </summary>
        public static void QUpdate(string filtertext, string selectfield, string text, int code = 0)
        {
            IPAddress address;

            string filterfield = IPAddress.TryParse(filtertext, out address) ? "DEVICE_WAN_IP" : "DEVICE_MAC_ADDRESS";

            Report report = new Report
            {
                SelectField = selectfield,
                FilterField = filterfield,
                FilterText = filtertext,
                Text = text,
                Code = code
            };

            Update(report);

        }

        /// <summary>
        /// Sets DEVICE_SELECT and the matching check picture on each matching row, keeping the
        /// picture in step with the value that Select reads.
        /// </summary>
        public static void QCheckSelect(string filtertext, bool check)
        {
            if (CDataGridView.View.InvokeRequired) CDataGridView.View.BeginInvoke((MethodInvoker)delegate { QCheckSelectMain(filtertext, check); });
            else QCheckSelectMain(filtertext, check);
        }

        static void QCheckSelectMain(string filtertext, bool check)
        {
            IPAddress address;

            string filterfield = IPAddress.TryParse(filtertext, out address) ? "DEVICE_WAN_IP" : "DEVICE_MAC_ADDRESS";

            foreach (DataGridViewRow row in CDataGridView.View.Rows.Cast<DataGridViewRow>().Where(r => (string)r.Cells[filterfield].Value == filtertext))
            {
                row.Cells["DEVICE_SELECT"].Value = check;
                row.Cells["DEVICE_SELECT_PIC"].Value = check ? Resources.Check : Resources.UnCheck;
            }
        }


        /// <summary>
        /// Deletes every row whose WAN IP or MAC, chosen by whether filtertext parses as an
        /// address, equals filtertext.
        /// </summary>
        public static void QDelete(string filtertext)
        {
            IPAddress address;

            string filterfield = IPAddress.TryParse(filtertext, out address) ? "DEVICE_WAN_IP" : "DEVICE_MAC_ADDRESS";

            Report report = new Report
            {
                FilterField = filterfield,
                FilterText = filtertext
            };

            Delete(report);
        }

        /// <summary>
        /// Sets the total label to the IDS_UI_TOTAL text followed by a space and s. From another
        /// thread, the label changes later on its own thread.
        /// </summary>
        public static void DCount(int s)
        {
            if (CLabel.DeviceTotal.InvokeRequired)
            {
                CLabel.DeviceTotal.BeginInvoke((MethodInvoker)delegate { CLabel.DeviceTotal.Text = string.Format("{0} {1}", CText.IDS_UI_TOTAL, s); });
            }
            else
                CLabel.DeviceTotal.Text = string.Format("{0} {1}", CText.IDS_UI_TOTAL, s);
        }

        /// <summary>
        /// Collects the filed column as strings from each row whose DEVICE_SELECT equals check. A
        /// null checkbox counts as false, so with check set to false, rows never set are included.
        /// Null cells give null entries.
        /// </summary>
        public static ICollection<string> Select(string filed, bool check = true)
        {
            EndView();
            var select = CDataGridView.View.Rows.Cast<DataGridViewRow>().Where(row => ((bool?)row.Cells["DEVICE_SELECT"].Value ?? false).Equals(check)).
                Select(
                    row =>
                        {
                            var value = row.Cells[filed].Value;
                            return value != null ? value.ToString() : null;
                        }).ToList();
            return select;
        }

        /// <summary>
        /// Maps a status code to a text colour. The cases from Ng through IDS_ST_URLSET_FAIL, and
        /// Hikvision_INACTIVE, give red. The cases from IDS_ST_FINDFILE_FW through AutoUpdate give
        /// gray, RowAdd gives black, and any code without a case gives green.
        /// </summary>
        static Color GetColor(int code)
        {
            switch (code)
            {
                case Code.Ng:
                    return Color.Red;
                case Code.IDS_ST_TCP_FAIL:
                    return Color.Red;
                case Code.IDS_ST_AUTH_FAIL:
                    return Color.Red;
                case Code.UdpNgListen:
                    return Color.Red;
                case Code.UdpNgSend:
                    return Color.Red;
                case Code.IDS_ST_UPLOAD_TM:
                    return Color.Red;
                case Code.IDS_ST_FAIL_SETIP:
                    return Color.Red;
                case Code.IDS_ST_UPLOAD_FAIL:
                    return Color.Red;
                case Code.IDS_ST_FAIL:
                    return Color.Red;
                case Code.IDS_ST_UPG_FAIL:
                    return Color.Red;
                case Code.IDS_ST_MANUALADD_FAIL:
                    return Color.Red;
                case Code.IDS_ST_FAIL_REBOOT:
                    return Color.Red;
                case Code.IDS_ST_URLSET_FAIL:
                    return Color.Red;
                case Code.IDS_ST_FINDFILE_FW:
                    return Color.Gray;
                case Code.IDS_PP_VERSION:
                    return Color.Gray;
                case Code.NEW_NOT_SUPPORT:
                    return Color.Gray;
                case Code.NEW_DOWNLOAD_CENTER_ERROR:
                    return Color.Gray;
                case Code.IDS_ST_IPCONFLICT:
                    return Color.Gray;
                case Code.IDS_ST_PROCESS:
                    return Color.Gray;
                case Code.Ok:
                    return Color.Gray;
                case Code.IDS_ST_UPGRADING:
                    return Color.Gray;
                case Code.PingOff:
                    return Color.Gray;
                case Code.PingOn:
                    return Color.Gray;
                case Code.AutoUpdate:
                    return Color.Gray;
                case Code.RowAdd:
                    return Color.Black;
                case Code.Hikvision_INACTIVE:
                    return Color.Red;
                default:
                    return Color.Green;
            }
        }

        /// <summary>
        /// Sets Platform to 04 only when it is 00 and Sn is 19 characters long and begins with KCM.
        /// RowAddMain calls this before writing the platform into the new row.
        /// </summary>
        static void CheckSerialNumber(RowViewFormat Row)
        {
            var Platform = Row.Platform;
            var SN = Row.Sn;

            //ハードコードすまん
            if (Platform == "00")
            {
                // A null Sn makes Length null, so the test is false and nothing changes.
                if (SN?.Length == 19)
                {
                    if (SN.Substring(0,3) == "KCM")
                    {
                        Row.Platform = "04";
                    }
                }
            }
        }
    }
}
