/*
 * Sends HTTP URL commands to each device address returned by Data.Select and manages the list of
 * saved commands shown in a grid. Run walks those addresses in parallel. For each device still
 * marked as in process, it either sends the single command typed in the text box or sends each
 * listed command, handing upgrade entries that carry a file path to Function.Update. UrlAdd,
 * UpdateFile and AddUrlRow keep the grid and the settings XML in step: a new command becomes both
 * a grid row and a saved entry, and a chosen file path is written to both.
 */
using System;
using System.Net;
using System.Xml.Linq;
using System.Windows.Forms;
using System.Collections.Generic;

using IP_Utility.Parameter;
using IP_Utility.Properties;
using System.Threading.Tasks;
using System.Linq;

namespace IP_Utility.Function
{
    

    static class SettingURLCommand
    {
        public static void Run(List<List<string>> cmds)
        {
            
            // Returns early only when both sources are empty; a null list with typed text still
            // enters the loop, but each device then leaves at the null check further down.
            if (cmds == null && CTextBox.XUrlCmd.Text == string.Empty) return;
            // Devices are handled concurrently up to Parameter.Default.ParallelMax; each address
            // string is both parsed as an IP and used as the key into Data.
            Parallel.ForEach(Data.Select("DEVICE_WAN_IP", true), Parameter.Default.ParallelMax, sip =>
            {
                // Only devices whose CMD_RETURN still equals IDS_ST_PROCESS are contacted; the
                // rest are skipped without a status change.
                if (Data.QGet(sip, "CMD_RETURN", true).Equals(Code.IDS_ST_PROCESS))
                {
                    string platform = (string)Data.QGet(sip, "DEVICE_PLATFORM", false);
                    //send url Function Not Support List                
                    if (G.NoAdvInfo.Contains(platform) || platform.Equals("Hikvision") || platform.Equals("UniView_IPC"))
                    {
                        // Marks the device as not supported and skips it without sending anything.
                        Data.QUpdate(sip, "DEVICE_STATUS_REPORT", CText.NEW_NOT_SUPPORT, Code.NEW_NOT_SUPPORT);
                        return;
                    }

                    
                    IPAddress ip = IPAddress.Parse(sip);
                    int port = (int)Data.QGet(sip, "DEVICE_PORT", true);

                    // An empty but non-null list selects single-command mode, which reads the cgi
                    // from the combo box and the command from the text box.
                    if (cmds != null && cmds.Count == 0)
                    {
                        //沒有 ADD 直接寫入
                        Console.WriteLine("NO ADD DO SINGLE");
                        var cgi = CComboBox.XUrlCgi.Text.ToLower();
                        var cmdGet = CTextBox.XUrlCmd.Text;

                        if (cmdGet == string.Empty) return;
                        //目前只接受 ch1
                        using (var stream = CUrl.Urlcmd(ip, port, cgi, cmdGet, 1))
                        {
                            // The response body is printed only when CheckError returns true.
                            if (CUrl.CheckError(ip, stream)) Console.WriteLine(stream.ReadToEnd());
                        }
                    }
                    else
                    {
                        // A null list reaching here means text was typed but no list was passed,
                        // so no command is sent.
                        if (cmds == null) return;
                        foreach (List<string> cmd in cmds)
                        {
                            //***Update 寫法***

                            var cgi = cmd[0].ToLower();
                            // Each entry is read by position: index 0 is the cgi, 1 the command
                            // and 2 a file path, so every inner list needs at least three items.
                            var item = cmd[1];
                            var fpath = cmd[2];

                            // An update cgi with a file path goes to the upgrade routine instead
                            // of a plain URL request; with an empty path it is sent as an ordinary
                            // command.
                            if ((fpath != "") && (cgi == "UPDATE".ToLower()))
                            {
                                Upgrade x = new Upgrade()
                                {
                                    Ip = ip,
                                    Port = port,
                                    File = fpath,
                                    Cmd = item
                                };
                                Function.Update.CmdGo(x);
                                continue;
                            }

                            
                            //***正常的 url command***
                            using (var stream = CUrl.Urlcmd(ip, port, cgi, item, 1))
                            {
                                if (CUrl.CheckError(ip, stream)) Console.WriteLine(stream.ReadToEnd());
                            }
                        }
                    }
                }                    
            });
            
        }

        /// <summary>
        /// Empty input is ignored. The grid row is added before the XML save, and the text box is
        /// cleared last.
        /// </summary>
        public static void UrlAdd(object sender, EventArgs e)
        {
            var url = CTextBox.XUrlCmd.Text;
            if (url.Length == 0) return;
            var fm = new XUrlFormat()
            {
                Cgi = CComboBox.XUrlCgi.Text,
                Cmd = url
            };
            AddUrlRow(fm);
            //把資料寫入 xml  & load            
            LoadSave.XUrlCmdSave(fm);          
            CTextBox.XUrlCmd.Text = string.Empty;
        }

        public static void UrlDelete(int rowid)
        {
            LoadSave.XUrlCmdDelete(rowid);
        }
        
        /// <summary>
        /// Lets the user pick a file for the row, then copies the row's path cell into the SEND
        /// element of URL_CMD whose trimmed Cgi and Cmd attributes match the row, and saves the
        /// XML. If the dialog is cancelled, the row's existing path is still written and saved; if
        /// no element matches, only the save runs.
        /// </summary>
        public static void UpdateFile(int rowid)
        {
            // Clears the previous choice so the dialog opens without a preset file name.
            XForm.Setting.OpenFileDialog1.FileName = "";
            if (XForm.Setting.OpenFileDialog1.ShowDialog() == DialogResult.OK) {
                CDataGridView.XUrl.Rows[rowid].Cells["URL_FILEPATH"].Value = XForm.Setting.OpenFileDialog1.FileName;
            }      

            var cgi = CDataGridView.XUrl.Rows[rowid].Cells["URL_CGI"].Value;
            if (cgi != null)
            {
                var cmd = CDataGridView.XUrl.Rows[rowid].Cells["URL_CMD"].Value;
                if (cmd != null)
                {
                    var data = new XUrlFormat()
                    {
                        Cgi = cgi.ToString(),
                        Cmd = cmd.ToString(),
                    };

                    XElement root = G.SettingXml;
                    if (root == null) return;
                    XElement urlSet = root.Elements("URL_CMD").FirstOrDefault();
                    if (urlSet == null) return;
                    XElement send = urlSet.Elements("SEND").FirstOrDefault(x => x.Attribute("Cgi").Value.Trim() == data.Cgi
                                                                              && x.Attribute("Cmd").Value.Trim() == data.Cmd);
                    if (send != null)
                    {                        
                        send.Attribute("FilePath").Value = Convert.ToString(CDataGridView.XUrl.Rows[rowid].Cells["URL_FILEPATH"].Value);
                    }

                    LoadSave.SaveXml();

                }
            }

        }

        /// <summary>
        /// Appends a checked row numbered from 1 (row index 0 shows NO 1) and fills its cells from
        /// o; FilePath is null for entries built in UrlAdd.
        /// </summary>
        public static void AddUrlRow(XUrlFormat o)
        {            
            var index = CDataGridView.XUrl.Rows.Add();
            CDataGridView.XUrl.ClearSelection();

            var row = CDataGridView.XUrl.Rows[index];
            row.Cells["DEVICE_SELECT"].Value = true;
            row.Cells["DEVICE_SELECT_PIC"].Value = Resources.Check;
            row.Cells["DEVICE_SELECT_PIC"].ReadOnly = false;

            row.Cells["NO"].Value = index + 1;
            row.Cells["URL_CGI"].Value = o.Cgi;
            row.Cells["URL_CMD"].Value = o.Cmd;
            row.Cells["URL_FILEPATH"].Value = o.FilePath;
            row.Cells["URL_FILE"].Value = CText.IDC_BT_UPG_BROWSE;
            row.Cells["URL_REMOVE"].Value = CText.IDC_BT_REMOVE;
            CDataGridView.XUrl.EndEdit();
        }

    }

    /// <summary>
    /// One saved URL command: its cgi, its command text and an optional file path used by update
    /// entries.
    /// </summary>
    class XUrlFormat
    {  
        public string Cgi { get; set; }
        public string Cmd { get; set; }
        public string FilePath { get; set; }
    }
}
