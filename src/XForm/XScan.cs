/*
 * Lets a user enter IPv4 address ranges with a port, keeps them as rows in a grid, and scans the
 * selected rows for reachable devices. Set publishes this form's controls into shared static
 * holders (CDataGridView, CTextBox, CPictureBox, CPanel, CForm) so the static methods can reach
 * them. AddRank validates the input boxes and hands a range to AddRow, which saves it and appends
 * a grid row. StartXscan starts RunRank on a task, which posts RunRankMain to the grid's thread;
 * RankPing expands each selected range and pings every address, and PingCompleted sends each
 * address that answers and passes MDevice.ConnectCheck once to three MDevice lookups. The scan
 * shares the static IpsLevel lists, TimeoutSec and the G.StopStop flag.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Net;
using System.Net.NetworkInformation;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Script.Serialization;
using System.Windows.Forms;

using IP_Utility.Design;
using IP_Utility.Function;
using IP_Utility.Parameter;
using IP_Utility.Properties;
#endregion

namespace IP_Utility.XForm
{
    public class XScan : Form
    {

        private Label label1;
        private Label label_title;
        private Label label_line;
        private PictureBox pictureBox1;
        private Panel panel1;
        private DataGridView dataGridView_scan;
        private Panel panel2;
        private TableLayoutPanel tableLayoutPanel1;
        private Label labelt1;
        private Label labelt3;
        private Label labelt2;
        private CheckBox checkBox1;
        private DataGridViewImageColumn dataGridViewImageColumn1;
        private PictureBox pictureBoxAdd;
        private PictureBox pictureBoxGo;
        private PictureBox pictureBoxStop;
        private DataGridViewImageColumn RUN;
        private DataGridViewCheckBoxColumn DEVICE_SELECT;
        private DataGridViewImageColumn DEVICE_SELECT_PIC;
        private DataGridViewTextBoxColumn NO;

        private DataGridViewTextBoxColumn IP_START;

        private DataGridViewTextBoxColumn IP_END;

        private DataGridViewTextBoxColumn PORT;

        private DataGridViewTextBoxColumn QTY;

        private DataGridViewTextBoxColumn STATUS;

        private DataGridViewButtonColumn REMOVE;
        private Panel panel3;
        private TextBox textBox_timeout;
        private Panel panel4;
        private TextBox textBox_eIp4;
        private Label label5;
        private TextBox textBox_eIp3;
        private Label label6;
        private TextBox textBox_eIp2;
        private Label label7;
        private TextBox textBox_eIp1;
        private Panel panel7;
        private TextBox textBox_ip4;
        private Label label4;
        private TextBox textBox_ip3;
        private Label label3;
        private TextBox textBox_ip2;
        private Label label2;
        private TextBox textBox_ip1;
        private Panel panel6;
        private TextBox textBox_port;
        private Label label8;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Addresses of the range currently being pinged; RankPing refills this list for each grid
        /// row.
        /// </summary>
        private static readonly ICollection<string> IpsLevel1 = new List<string>();
        /// <summary>
        /// Addresses that already passed the connection check in this run, used by PingCompleted to
        /// skip repeat work; it also serves as the lock object for IpsLevel2 and IpsLevel3.
        /// </summary>
        private static readonly ICollection<string> IpsLevel2 = new List<string>();
        /// <summary>
        /// Second record of accepted addresses, checked and filled under the IpsLevel2 lock right
        /// before device lookup.
        /// </summary>
        private static readonly ICollection<string> IpsLevel3 = new List<string>();
        private static readonly ICollection<string> IpsLevel4 = new List<string>();
        /// <summary>
        /// Ping timeout in seconds, multiplied by 1000 in PingIp. It starts at 5 and is overwritten
        /// whenever the timeout box holds a number.
        /// </summary>
        private static int TimeoutSec = 5;
        /// <summary>
        /// InitializeComponent must run first so the controls exist. Set must come before SetText,
        /// because SetText reaches the grid through CDataGridView.XScan, which Set assigns.
        /// </summary>
        public XScan()
        {
            InitializeComponent();
            Icon = Resources.IP_Utility;
            Set();
            SetText();
        }

        /// <summary>
        /// Set binds this to the Add picture box's Click event.
        /// </summary>
        private static void button1_Click(object sender, EventArgs e)
        {
            AddRank();
        }

        /// <summary>
        /// Set binds this to the Go picture box. It starts the scan in the background and then
        /// switches the form into running mode: the input table and the add and go buttons are
        /// hidden, and the wait label, spinner and stop button are shown.
        /// </summary>
        private void StartXscan(object sender, EventArgs e)
        {
            Task.Factory.StartNew(RunRank); //背景執行RunRank()
            Parameter.G.StopStop = false; label1.Visible = true;
            pictureBox1.Visible = true;
            pictureBoxStop.Visible = true;
            pictureBoxAdd.Visible = false;
            pictureBoxGo.Visible = false;
            tableLayoutPanel1.Visible = false;
            // The grid panel is disabled while scanning so rows can't be edited or removed
            // mid-run.
            panel2.Enabled = false;//無法動作

            // Change DataGridView  // Form Size
            panel2.Location = new Point(13, 90);
            panel2.Anchor = AnchorStyles.Top;

            // The form height is the panel's top plus the grid height reported by DoDraw.DgvHeight
            // plus 50. For example, a top of 90 and a grid height of 100 give a form height of
            // 240.
            var top = CPanel.XScan.Top + DoDraw.DgvHeight(CDataGridView.XScan) + 50;
            CForm.XScan.Height =top ;

            //縮放大小
            CPanel.XScan.Anchor = (((AnchorStyles.Top | AnchorStyles.Bottom)
                                   | AnchorStyles.Left)
                                  | AnchorStyles.Right);
            // The checkbox value is copied into the shared G flag here, at start, so changes
            // during the run have no effect.
            G.NoShowMDeviceError = checkBox1.Checked;
            checkBox1.Visible = false;
        }

        /// <summary>
        /// Set binds this to the Stop picture box's Click event.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            Stop();
        }

        /// <summary>
        /// Returns the form to its idle layout and sets G.StopStop, which RunRankMain checks after
        /// each row. Both the stop button and the end of RunRankMain call this, so it runs on the
        /// UI thread. Suspend and ResumeLayout batch the control changes into one layout pass.
        /// </summary>
        private void Stop()
        {
            SuspendLayout();
            label1.Visible = false;
            pictureBox1.Visible = false;
            pictureBoxStop.Visible = false;
            pictureBoxAdd.Visible = true;
            pictureBoxGo.Visible = true;
            tableLayoutPanel1.Visible = true;

            panel2.Location = new Point(13, 175);
            panel2.Enabled = true;
            // Setting this flag is the only way the row loop in RunRankMain is told to stop early.
            G.StopStop = true;

            //Change DataGridView  //Form Size
            var top = CPanel.XScan.Top + DoDraw.DgvHeight(CDataGridView.XScan) + 50;
            CForm.XScan.Height=top;
            DoDraw.ChangSize(CPanel.XScan, DoDraw.DgvHeight(CDataGridView.XScan),true);

            ResumeLayout();
        }

        /// <summary>
        /// Runs on the task started by StartXscan. Clearing the shared lists first keeps addresses
        /// found in an earlier run from being skipped as duplicates.
        /// </summary>
        private void RunRank()
        {
            IpsLevel1.Clear();
            IpsLevel2.Clear();
            IpsLevel3.Clear();
            IpsLevel4.Clear();
            // The grid and text boxes belong to the UI thread, so the main loop is posted there
            // with BeginInvoke when this is called from the task.
            if (CDataGridView.XScan.InvokeRequired)
            {
                CDataGridView.XScan.BeginInvoke(new MethodInvoker(RunRankMain));
            }
            else
            {
                RunRankMain();
            }
        }

        /// <summary>
        /// Works through the grid in two passes. The first blanks the Status of every selected row.
        /// The second pings each selected row's range in grid order and then marks that row OK, or
        /// marks it stopped and leaves the loop if G.StopStop has been set. Unselected rows are
        /// left untouched, and Stop is called at the end either way.
        /// </summary>
        private void RunRankMain()
        {
            G.OnXScan = true;
            CDataGridView.XScan.EndEdit();
            // A parsed value is used as is, including 0. Text that is not a number also keeps the
            // previous value.
            if (int.TryParse(textBox_timeout.Text, out var t)) TimeoutSec = t;   //空白: 沿用上次的
            //清除舊值
            for (var i = 0; i < CDataGridView.XScan.Rows.Count; i++)
            {
                var b = CDataGridView.XScan.Rows[i];
                // A Select cell with no value counts as unselected.
                var u = (bool)(b.Cells[XScanVCol.Select].Value ?? false);
                if (u == false)
                {
                    continue;
                }

                b.Cells[XScanVCol.Status].Value = "";
            }

            for (var i = 0; i < CDataGridView.XScan.Rows.Count; i++)
            {
                var b = CDataGridView.XScan.Rows[i];

                var u = (bool)(b.Cells[XScanVCol.Select].Value ?? false);

                if (u == false)
                {
                    continue;
                }

                var stra = b.Cells[XScanVCol.IpStart].Value;
                if (stra != null)
                {
                    var a = stra.ToString();
                    var strb = b.Cells[XScanVCol.IpEnd].Value;
                    if (strb != null)
                    {
                        var c = strb.ToString();
                        // AddRow stores Port and Qty as int, so these unboxing casts match what it
                        // wrote.
                        var e = (int)b.Cells[XScanVCol.Port].Value;
                        var q = (int)b.Cells[XScanVCol.Qty].Value;
                        Wait.Sec(1);
                        var x = new XScanRow
                        {
                            IpStart = a,
                            IpEnd = c,
                            Port = e,
                            Qty = q
                        };
                        b.Cells[XScanVCol.Status].Value = CText.NEW_XSCAN;

                        RankPing(x);
                    }//end ipEnd
                }//end IpStart

                // The flag is only checked after a row's range has finished, so a stop request
                // takes effect between rows.
                if (G.StopStop == true)
                {
                    b.Cells[XScanVCol.Status].Value= CText.NEW_XSCAN_STOP;break;
                }
                b.Cells[XScanVCol.Status].Value = "OK";
            }//end for

            Stop();
        }

        private static void RankPing(XScanRow x)
        {
            var sIpA = IPAddress.Parse(x.IpStart);
            var sIpZ = IPAddress.Parse(x.IpEnd);

            var sip = new int[4];
            var eip = new int[4];

            sip[0] = Convert.ToInt32(sIpA.GetAddressBytes()[0]);
            sip[1] = Convert.ToInt32(sIpA.GetAddressBytes()[1]);
            sip[2] = Convert.ToInt32(sIpA.GetAddressBytes()[2]);
            sip[3] = Convert.ToInt32(sIpA.GetAddressBytes()[3]);

            eip[0] = Convert.ToInt32(sIpZ.GetAddressBytes()[0]);
            eip[1] = Convert.ToInt32(sIpZ.GetAddressBytes()[1]);
            eip[2] = Convert.ToInt32(sIpZ.GetAddressBytes()[2]);
            eip[3] = Convert.ToInt32(sIpZ.GetAddressBytes()[3]);

            var sIpAdd = (sip[0] << 24) | (sip[1] << 16) | (sip[2] << 8) | sip[3]; //sIpAdd is the address of the starting IP //sIpAdd是開始使用的IP位址
            var eIpAdd = (eip[0] << 24) | (eip[1] << 16) | (eip[2] << 8) | eip[3]; //eIpAdd is the address of the IP at the end //eIpAdd是結束時使用的IP位址
            IpsLevel1.Clear();  //只 ping 這一列的範圍
            for (var ipw = sIpAdd; ipw <= eIpAdd; ipw++)
            {
                // The masks are unsigned constants, so each expression is evaluated as long and
                // every part comes out as 0 to 255.
                var ip = string.Format("{0}.{1}.{2}.{3}",
                    (ipw & 0xFF000000) >> 24,
                    (ipw & 0x00FF0000) >> 16,
                    (ipw & 0x0000FF00) >> 8,
                     ipw & 0x000000FF);

                if (!IpsLevel1.Contains(ip))
                {
                    IpsLevel1.Add(ip);
                }
            }
                // Parallel.ForEach uses the options from Default.ParallelMax. PingIp only starts
                // an asynchronous send, so replies can reach PingCompleted after this loop and the
                // following rows have moved on.
                Wait.Task(Task.Factory.StartNew(() =>
                {
                    Parallel.ForEach(IpsLevel1, Default.ParallelMax, scanip =>
                    {
                        var p = new Function.PingNeed
                                                    {
                                                        Ip = scanip,
                                                        Port = x.Port
                                                    };
                        PingIp(p);
                    });
                }));
            
        }

        /// <summary>
        /// Sends one asynchronous echo with a 32-byte payload of the letter a, a TTL of 32 and the
        /// don't-fragment flag set. The PingNeed travels as the user state so the completion
        /// handler knows the address and port.
        /// </summary>
        private static void PingIp(PingNeed info)
        {
            var buffer = Encoding.ASCII.GetBytes(new string('a', 32));
            var pingOption = new PingOptions(32, true);
            using (var pingSender = new Ping())
            {
                pingSender.PingCompleted += PingCompleted;
                pingSender.SendAsync(IPAddress.Parse(info.Ip), TimeoutSec * 1000, buffer, pingOption, info);
            }
        }

        /// <summary>
        /// Handles each ping reply, possibly on several threads at once. A missing or unsuccessful
        /// reply ends here.
        /// </summary>
        private static void PingCompleted(object sender, PingCompletedEventArgs e)
        {
            var p = (PingNeed)e.UserState;
            var ip = p.Ip;
            var port = p.Port;

            if (e.Reply?.Status != IPStatus.Success)
            {
                return;
            }

            // This is a cheap check before the connection attempt, so an address that is already
            // accepted is not checked again.
            lock (IpsLevel2)
                if (IpsLevel2.Contains(ip))
                {
                    return;
                }

            Console.WriteLine("Ping Ok ip {0}", ip);

            if (!MDevice.ConnectCheck(IPAddress.Parse(ip), port, 5))
            {
                return;
            }

            // The address is checked again under the lock and added to both lists together, so
            // only one handler per address reaches the device lookups even if two got past the
            // first check.
            lock (IpsLevel2)
            {
                if (IpsLevel3.Contains(ip))
                {
                    return;
                }

                IpsLevel2.Add(ip);
                IpsLevel3.Add(ip);
            }
            Console.WriteLine("Connect Ok ip {0}:{1}", ip, port);
            var i = new RowViewFormat
            {
                Ip = ip,
                Port = port,
                Status = CText.IDS_ST_MANUALADD_OK,
                Code = Code.IDS_ST_MANUALADD_OK
            };
            // Each MDevice call gets its own copy of the row, made by serializing it to JSON and
            // back, so no call sees another call's changes.
            var serializer = new JavaScriptSerializer();
            MDevice.GetDevice(serializer.Deserialize<RowViewFormat>(serializer.Serialize(i)));
            MDevice.GetHikvisionDevice(serializer.Deserialize<RowViewFormat>(serializer.Serialize(i)));
            MDevice.GetOnvifDevice(serializer.Deserialize<RowViewFormat>(serializer.Serialize(i)));
        }

        /// <summary>
        /// Set binds this through button1_Click. It reads both addresses and the port, checks them,
        /// counts the addresses in the range, clears the input boxes and adds the row.
        /// </summary>
        private static void AddRank()
        {
            // CheckInput returns an empty string when a box is blank and has already moved focus
            // there, so this just returns.
            var strip = CheckInput(); if (strip != null && strip.Equals(string.Empty)) { return; }
            var endip = CheckInput2(); if (endip != null && endip.Equals(string.Empty)) { return; }

            if (CheckInputOk(strip) == false || CheckInputOk(endip) == false) { return; }

            int.TryParse(CTextBox.SIp1.Text, out var in11);//先轉int 再相減
            int.TryParse(CTextBox.SIp2.Text, out var in12);
            int.TryParse(CTextBox.SIp3.Text, out var in13);
            int.TryParse(CTextBox.SIp4.Text, out var in14);

            int.TryParse(CTextBox.EIp1.Text, out var in21);
            int.TryParse(CTextBox.EIp2.Text, out var in22);
            int.TryParse(CTextBox.EIp3.Text, out var in23);
            int.TryParse(CTextBox.EIp4.Text, out var in24);

            int.TryParse(CTextBox.SPort.Text, out var p);


            var q = (in21 - in11) * 256 * 256 * 256 + (in22 - in12) * 256 * 256 + (in23 - in13) * 256 + (in24 - in14);
          
            q += 1;//AB 為0 但尚有C 或 D

            if (q < 0)
            {
                MessageBox.Show(String.Format("Error End of Ip {0} < Start Ip {1}", endip, strip));
                return;
            }
            
            if (q > 5000)
            {
                MessageBox.Show(String.Format("Error Totol {0} over limit 5000", q));
                return;
            }

            CTextBox.SIp1.Text = "";
            CTextBox.SIp2.Text = "";
            CTextBox.SIp3.Text = "";
            CTextBox.SIp4.Text = "";
            CTextBox.SPort.Text = "";

            CTextBox.EIp1.Text = "";
            CTextBox.EIp2.Text = "";
            CTextBox.EIp3.Text = "";
            CTextBox.EIp4.Text = "";

            var x = new XScanRow
            {
                IpStart = strip,
                IpEnd = endip,
                Port = p,
                Qty = (q.Equals(0) ? 1 : q)
            };

            AddRow(x);

        }

        /// <summary>
        /// Casts the argument to XScanRow and saves it through LoadSave before the row is shown.
        /// The new row starts selected, is numbered from its index plus one, has a remove button
        /// caption, and the form is resized to fit.
        /// </summary>
        public static void AddRow(object x)
        {
            var y = (XScanRow)x;

            LoadSave.XScanZoneSave(y);
            var w = CDataGridView.XScan.Rows.Add();
            CDataGridView.XScan.ClearSelection();
            var xdgvc = CDataGridView.XScan.Rows[w];
            xdgvc.Cells[XScanVCol.Select].Value = true;
            xdgvc.Cells[XScanVCol.SPic].Value = Resources.Check;
            xdgvc.Cells[XScanVCol.SPic].ReadOnly = false;
            xdgvc.Cells[XScanVCol.No].Value = (w + 1);
            xdgvc.Cells[XScanVCol.IpStart].Value = y.IpStart;
            xdgvc.Cells[XScanVCol.IpEnd].Value = y.IpEnd;
            xdgvc.Cells[XScanVCol.Port].Value = y.Port;
            xdgvc.Cells[XScanVCol.Qty].Value = y.Qty;
            xdgvc.Cells[XScanVCol.Status].Value = y.Status;
            xdgvc.Cells[XScanVCol.Remove].Value = CText.IDC_BT_REMOVE; xdgvc.Cells[XScanVCol.Remove].ReadOnly = false;
            CDataGridView.XScan.EndEdit();
            NewSize();
        }
        /// <summary>
        /// Uses the same height rule as StartXscan and Stop: panel top plus grid height plus 50.
        /// DoDraw.ChangSize then adjusts the panel.
        /// </summary>
        public static void NewSize()
        {
            //Change DataGridView  //Form Size
            var top = CPanel.XScan.Top + DoDraw.DgvHeight(CDataGridView.XScan) + 50;
            CForm.XScan.Height = top;
            DoDraw.ChangSize(CPanel.XScan, DoDraw.DgvHeight(CDataGridView.XScan), true);
        }

        /// <summary>
        /// Checks the start boxes in order, puts focus in the first empty one and returns an empty
        /// string as the missing signal. Otherwise it joins the four texts with dots and leaves
        /// range checking to CheckInputOk.
        /// </summary>
        private static string CheckInput()
        {
            if (CTextBox.SIp1.Text == "")
            {
                CTextBox.SIp1.Focus(); return string.Empty;
            }

            if (CTextBox.SIp2.Text == "")
            {
                CTextBox.SIp2.Focus(); return string.Empty;
            }

            if (CTextBox.SIp3.Text == "")
            {
                CTextBox.SIp3.Focus(); return string.Empty;
            }

            if (CTextBox.SIp4.Text == "")
            {
                CTextBox.SIp4.Focus(); return string.Empty;
            }

            return string.Format("{0}.{1}.{2}.{3}", CTextBox.SIp1.Text, CTextBox.SIp2.Text, CTextBox.SIp3.Text,
                                   CTextBox.SIp4.Text);
        }

        /// <summary>
        /// Works like CheckInput, but on the four end-address boxes.
        /// </summary>
        private static string CheckInput2()
        {
            if (CTextBox.EIp1.Text == "")
            {
                CTextBox.EIp1.Focus(); return string.Empty;
            }

            if (CTextBox.EIp2.Text == "")
            {
                CTextBox.EIp2.Focus(); return string.Empty;
            }

            if (CTextBox.EIp3.Text == "")
            {
                CTextBox.EIp3.Focus(); return string.Empty;
            }

            if (CTextBox.EIp4.Text == "")
            {
                CTextBox.EIp4.Focus(); return string.Empty;
            }

            return string.Format("{0}.{1}.{2}.{3}", CTextBox.EIp1.Text, CTextBox.EIp2.Text, CTextBox.EIp3.Text,
                                   CTextBox.EIp4.Text);
        }

        /// <summary>
        /// Refuses the gateway, the mask and the broadcast address, as well as text that IPAddress
        /// cannot parse. It also requires the port box to hold an integer; if it doesn't, focus
        /// goes to that box and false is returned without a message. AddRank calls this once per
        /// address, so the port is checked twice.
        /// </summary>
        private static bool CheckInputOk(string input)
        {

            if (Equals(input, Default.Getway) || Equals(input, Default.Mask) || Equals(input, "255.255.255.255"))
            {
                MessageBox.Show(string.Format("Can't use {0}", input));
                return false;
            }

            if (!IPAddress.TryParse(input, out var x))
            {
                MessageBox.Show(string.Format("Can't use {0}", input));
                return false;
            }

            if (int.TryParse(CTextBox.SPort.Text, out var port)) return true;
            CTextBox.SPort.Focus();
            return false;
        }

        /// <summary>
        /// Closing the form stops any running row loop, clears the scanning flag and saves state to
        /// XML.
        /// </summary>
        private void XScan_FormClosed(object sender, FormClosedEventArgs e)
        {
            G.StopStop = true;
            G.OnXScan = false;
            LoadSave.SaveXml();
        }

        private void XScan_Load(object sender, EventArgs e)
        {
        }
        /// <summary>
        ///     清除任何使用的資源。
        /// </summary>
        /// <param name="disposing">如果應該處置 Managed 資源則為 true，否則為 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region 設計工具產生的程式碼

        /// <summary>
        ///     此為設計工具支援所需的方法 - 請勿使用程式碼編輯器修改
        ///     這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            label1 = new Label();
            label_title = new Label();
            label_line = new Label();
            panel1 = new Panel();
            dataGridView_scan = new DataGridView();
            RUN = new DataGridViewImageColumn();
            DEVICE_SELECT = new DataGridViewCheckBoxColumn();
            DEVICE_SELECT_PIC = new DataGridViewImageColumn();
            NO = new DataGridViewTextBoxColumn();
            IP_START = new DataGridViewTextBoxColumn();
            IP_END = new DataGridViewTextBoxColumn();
            PORT = new DataGridViewTextBoxColumn();
            QTY = new DataGridViewTextBoxColumn();
            STATUS = new DataGridViewTextBoxColumn();
            REMOVE = new DataGridViewButtonColumn();
            panel2 = new Panel();
            tableLayoutPanel1 = new TableLayoutPanel();
            panel4 = new Panel();
            textBox_eIp4 = new TextBox();
            label5 = new Label();
            textBox_eIp3 = new TextBox();
            label6 = new Label();
            textBox_eIp2 = new TextBox();
            label7 = new Label();
            textBox_eIp1 = new TextBox();
            labelt1 = new Label();
            labelt3 = new Label();
            labelt2 = new Label();
            panel7 = new Panel();
            textBox_ip4 = new TextBox();
            label4 = new Label();
            textBox_ip3 = new TextBox();
            label3 = new Label();
            textBox_ip2 = new TextBox();
            label2 = new Label();
            textBox_ip1 = new TextBox();
            panel6 = new Panel();
            textBox_port = new TextBox();
            panel3 = new Panel();
            textBox_timeout = new TextBox();
            checkBox1 = new CheckBox();
            dataGridViewImageColumn1 = new DataGridViewImageColumn();
            pictureBoxStop = new PictureBox();
            pictureBoxGo = new PictureBox();
            pictureBoxAdd = new PictureBox();
            pictureBox1 = new PictureBox();
            label8 = new Label();
            panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)dataGridView_scan).BeginInit();
            panel2.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            panel4.SuspendLayout();
            panel7.SuspendLayout();
            panel6.SuspendLayout();
            panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)pictureBoxStop).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pictureBoxGo).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pictureBoxAdd).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pictureBox1).BeginInit();
            SuspendLayout();
            // 
            // label1
            // 
            label1.Anchor = ((AnchorStyles.Top | AnchorStyles.Left)
                             | AnchorStyles.Right);
            label1.ImeMode = ImeMode.NoControl;
            label1.Location = new Point(4, 43);
            label1.Name = "label1";
            label1.Size = new Size(740, 18);
            label1.TabIndex = 43;
            label1.Text = "這需要幾分鐘時間, 請稍候";
            label1.TextAlign = ContentAlignment.MiddleCenter;
            label1.Visible = false;
            // 
            // label_title
            // 
            label_title.AutoSize = true;
            label_title.Font = new Font("微軟正黑體", 15.75F);
            label_title.ImeMode = ImeMode.NoControl;
            label_title.Location = new Point(8, 12);
            label_title.Name = "label_title";
            label_title.Size = new Size(96, 27);
            label_title.TabIndex = 41;
            label_title.Text = "指定掃描";
            // 
            // label_line
            // 
            label_line.BackColor = Color.SteelBlue;
            label_line.Dock = DockStyle.Fill;
            label_line.ImeMode = ImeMode.NoControl;
            label_line.Location = new Point(0, 0);
            label_line.Name = "label_line";
            label_line.Size = new Size(660, 2);
            label_line.TabIndex = 42;
            // 
            // panel1
            // 
            panel1.Anchor = ((AnchorStyles.Top | AnchorStyles.Left)
                             | AnchorStyles.Right);
            panel1.Controls.Add(label_line);
            panel1.Location = new Point(84, 34);
            panel1.Name = "panel1";
            panel1.Size = new Size(660, 2);
            panel1.TabIndex = 44;
            // 
            // dataGridView_scan
            // 
            dataGridView_scan.AllowUserToAddRows = false;
            dataGridView_scan.AllowUserToDeleteRows = false;
            dataGridView_scan.AllowUserToResizeRows = false;
            dataGridView_scan.Anchor = (((AnchorStyles.Top | AnchorStyles.Bottom)
                                         | AnchorStyles.Left)
                                        | AnchorStyles.Right);
            dataGridView_scan.BackgroundColor = SystemColors.Window;
            dataGridView_scan.BorderStyle = BorderStyle.None;
            dataGridView_scan.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
            dataGridView_scan.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridView_scan.Columns.AddRange(new DataGridViewColumn[] { RUN, DEVICE_SELECT, DEVICE_SELECT_PIC, NO, IP_START, IP_END, PORT, QTY, STATUS, REMOVE });
            dataGridView_scan.GridColor = SystemColors.ActiveBorder;
            dataGridView_scan.Location = new Point(0, 0);
            dataGridView_scan.Name = "dataGridView_scan";
            dataGridView_scan.ReadOnly = true;
            dataGridView_scan.RowHeadersVisible = false;
            dataGridView_scan.RowTemplate.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridView_scan.RowTemplate.DefaultCellStyle.SelectionBackColor = SystemColors.Window;
            dataGridView_scan.RowTemplate.DefaultCellStyle.SelectionForeColor = SystemColors.ControlText;
            dataGridView_scan.RowTemplate.Height = 24;
            dataGridView_scan.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dataGridView_scan.Size = new Size(719, 70);
            dataGridView_scan.TabIndex = 45;
            // 
            // RUN
            // 
            RUN.HeaderText = "Column1";
            RUN.Name = "RUN";
            RUN.ReadOnly = true;
            RUN.Visible = false;
            // 
            // DEVICE_SELECT
            // 
            DEVICE_SELECT.HeaderText = "CHECK";
            DEVICE_SELECT.Name = "DEVICE_SELECT";
            DEVICE_SELECT.ReadOnly = true;            
            DEVICE_SELECT.Visible = false;
            DEVICE_SELECT.Width = 50;
            // 
            // DEVICE_SELECT_PIC
            // 
            DEVICE_SELECT_PIC.HeaderText = "";
            DEVICE_SELECT_PIC.Image = (Image)Resources.Check;
            DEVICE_SELECT_PIC.Name = "DEVICE_SELECT_PIC";
            DEVICE_SELECT_PIC.ReadOnly = true;
            DEVICE_SELECT_PIC.Width = 30;
            // 
            // NO
            // 
            NO.HeaderText = "NO";
            NO.Name = "NO";
            NO.ReadOnly = true;
            NO.Width = 50;
            // 
            // IP_START
            // 
            IP_START.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            IP_START.HeaderText = "IP 起始位址";
            IP_START.Name = "IP_START";
            IP_START.ReadOnly = true;
            // 
            // IP_END
            // 
            IP_END.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            IP_END.HeaderText = "IP 結束位址";
            IP_END.Name = "IP_END";
            IP_END.ReadOnly = true;
            // 
            // PORT
            // 
            PORT.HeaderText = "PORT";
            PORT.Name = "PORT";
            PORT.ReadOnly = true;
            PORT.Width = 80;
            // 
            // QTY
            // 
            QTY.HeaderText = "數量";
            QTY.Name = "QTY";
            QTY.ReadOnly = true;
            QTY.Width = 80;
            // 
            // STATUS
            // 
            STATUS.HeaderText = "狀態";
            STATUS.Name = "STATUS";
            STATUS.ReadOnly = true;
            // 
            // REMOVE
            // 
            REMOVE.HeaderText = "";
            REMOVE.Name = "REMOVE";
            REMOVE.ReadOnly = true;
            REMOVE.Width = 80;
            // 
            // panel2
            // 
            panel2.Anchor = (((AnchorStyles.Top | AnchorStyles.Bottom)
                              | AnchorStyles.Left)
                             | AnchorStyles.Right);
            panel2.Controls.Add(dataGridView_scan);
            panel2.Location = new Point(13, 175);
            panel2.Name = "panel2";
            panel2.Size = new Size(719, 70);
            panel2.TabIndex = 46;
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.BackColor = SystemColors.Control;
            tableLayoutPanel1.CellBorderStyle = TableLayoutPanelCellBorderStyle.Single;
            tableLayoutPanel1.ColumnCount = 2;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 42.10526F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 57.89474F));
            tableLayoutPanel1.Controls.Add(panel4, 1, 1);
            tableLayoutPanel1.Controls.Add(labelt1, 0, 0);
            tableLayoutPanel1.Controls.Add(labelt3, 0, 2);
            tableLayoutPanel1.Controls.Add(labelt2, 0, 1);
            tableLayoutPanel1.Controls.Add(panel7, 1, 0);
            tableLayoutPanel1.Controls.Add(panel6, 1, 2);
            tableLayoutPanel1.Location = new Point(13, 64);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 3;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 25F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 25F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 25F));
            tableLayoutPanel1.Size = new Size(344, 104);
            tableLayoutPanel1.TabIndex = 47;
            // 
            // panel4
            // 
            panel4.BackColor = SystemColors.Info;
            panel4.BorderStyle = BorderStyle.FixedSingle;
            panel4.Controls.Add(textBox_eIp4);
            panel4.Controls.Add(label5);
            panel4.Controls.Add(textBox_eIp3);
            panel4.Controls.Add(label6);
            panel4.Controls.Add(textBox_eIp2);
            panel4.Controls.Add(label7);
            panel4.Controls.Add(textBox_eIp1);
            panel4.Location = new Point(148, 38);
            panel4.Name = "panel4";
            panel4.Size = new Size(190, 23);
            panel4.TabIndex = 1;
            // 
            // textBox_eIp4
            // 
            textBox_eIp4.BackColor = SystemColors.Info;
            textBox_eIp4.BorderStyle = BorderStyle.None;
            textBox_eIp4.Font = new Font("微軟正黑體", 9F);
            textBox_eIp4.Location = new Point(148, 2);
            textBox_eIp4.MaxLength = 3;
            textBox_eIp4.Name = "textBox_eIp4";
            textBox_eIp4.Size = new Size(32, 16);
            textBox_eIp4.TabIndex = 3;
            textBox_eIp4.TextAlign = HorizontalAlignment.Center;
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.BackColor = SystemColors.Info;
            label5.Font = new Font("微軟正黑體", 9F);
            label5.ImeMode = ImeMode.NoControl;
            label5.Location = new Point(134, 6);
            label5.Margin = new Padding(0);
            label5.Name = "label5";
            label5.Size = new Size(20, 16);
            label5.TabIndex = 5;
            label5.Text = "．";
            label5.TextAlign = ContentAlignment.TopCenter;
            // 
            // textBox_eIp3
            // 
            textBox_eIp3.BackColor = SystemColors.Info;
            textBox_eIp3.BorderStyle = BorderStyle.None;
            textBox_eIp3.Font = new Font("微軟正黑體", 9F);
            textBox_eIp3.Location = new Point(99, 2);
            textBox_eIp3.MaxLength = 3;
            textBox_eIp3.Name = "textBox_eIp3";
            textBox_eIp3.Size = new Size(32, 16);
            textBox_eIp3.TabIndex = 2;
            textBox_eIp3.TextAlign = HorizontalAlignment.Center;
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.BackColor = SystemColors.Info;
            label6.Font = new Font("微軟正黑體", 9F);
            label6.ImeMode = ImeMode.NoControl;
            label6.Location = new Point(85, 6);
            label6.Margin = new Padding(0);
            label6.Name = "label6";
            label6.Size = new Size(20, 16);
            label6.TabIndex = 3;
            label6.Text = "．";
            label6.TextAlign = ContentAlignment.TopCenter;
            // 
            // textBox_eIp2
            // 
            textBox_eIp2.BackColor = SystemColors.Info;
            textBox_eIp2.BorderStyle = BorderStyle.None;
            textBox_eIp2.Font = new Font("微軟正黑體", 9F);
            textBox_eIp2.Location = new Point(52, 2);
            textBox_eIp2.MaxLength = 3;
            textBox_eIp2.Name = "textBox_eIp2";
            textBox_eIp2.Size = new Size(32, 16);
            textBox_eIp2.TabIndex = 1;
            textBox_eIp2.TextAlign = HorizontalAlignment.Center;
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.BackColor = SystemColors.Info;
            label7.Font = new Font("微軟正黑體", 9F);
            label7.ImeMode = ImeMode.NoControl;
            label7.Location = new Point(38, 6);
            label7.Margin = new Padding(0);
            label7.Name = "label7";
            label7.Size = new Size(20, 16);
            label7.TabIndex = 3;
            label7.Text = "．";
            label7.TextAlign = ContentAlignment.TopCenter;
            // 
            // textBox_eIp1
            // 
            textBox_eIp1.BackColor = SystemColors.Info;
            textBox_eIp1.BorderStyle = BorderStyle.None;
            textBox_eIp1.Font = new Font("微軟正黑體", 9F);
            textBox_eIp1.Location = new Point(3, 2);
            textBox_eIp1.MaxLength = 3;
            textBox_eIp1.Name = "textBox_eIp1";
            textBox_eIp1.Size = new Size(32, 16);
            textBox_eIp1.TabIndex = 0;
            textBox_eIp1.TextAlign = HorizontalAlignment.Center;
            // 
            // labelt1
            // 
            labelt1.BackColor = Color.Silver;
            labelt1.Dock = DockStyle.Fill;
            labelt1.ImeMode = ImeMode.NoControl;
            labelt1.Location = new Point(1, 1);
            labelt1.Margin = new Padding(0);
            labelt1.Name = "labelt1";
            labelt1.Size = new Size(143, 33);
            labelt1.TabIndex = 0;
            labelt1.Text = "起始位址";
            labelt1.TextAlign = ContentAlignment.MiddleRight;
            // 
            // labelt3
            // 
            labelt3.BackColor = Color.Silver;
            labelt3.Dock = DockStyle.Fill;
            labelt3.ImeMode = ImeMode.NoControl;
            labelt3.Location = new Point(1, 69);
            labelt3.Margin = new Padding(0);
            labelt3.Name = "labelt3";
            labelt3.Size = new Size(143, 34);
            labelt3.TabIndex = 2;
            labelt3.Text = "HTTP 埠";
            labelt3.TextAlign = ContentAlignment.MiddleRight;
            // 
            // labelt2
            // 
            labelt2.BackColor = Color.Silver;
            labelt2.Dock = DockStyle.Fill;
            labelt2.ImeMode = ImeMode.NoControl;
            labelt2.Location = new Point(1, 35);
            labelt2.Margin = new Padding(0);
            labelt2.Name = "labelt2";
            labelt2.Size = new Size(143, 33);
            labelt2.TabIndex = 1;
            labelt2.Text = "結束位址";
            labelt2.TextAlign = ContentAlignment.MiddleRight;
            // 
            // panel7
            // 
            panel7.BackColor = SystemColors.Info;
            panel7.BorderStyle = BorderStyle.FixedSingle;
            panel7.Controls.Add(textBox_ip4);
            panel7.Controls.Add(label4);
            panel7.Controls.Add(textBox_ip3);
            panel7.Controls.Add(label3);
            panel7.Controls.Add(textBox_ip2);
            panel7.Controls.Add(label2);
            panel7.Controls.Add(textBox_ip1);
            panel7.Location = new Point(148, 4);
            panel7.Name = "panel7";
            panel7.Size = new Size(190, 23);
            panel7.TabIndex = 0;
            // 
            // textBox_ip4
            // 
            textBox_ip4.BackColor = SystemColors.Info;
            textBox_ip4.BorderStyle = BorderStyle.None;
            textBox_ip4.Font = new Font("微軟正黑體", 9F);
            textBox_ip4.Location = new Point(148, 2);
            textBox_ip4.MaxLength = 3;
            textBox_ip4.Name = "textBox_ip4";
            textBox_ip4.Size = new Size(32, 16);
            textBox_ip4.TabIndex = 3;
            textBox_ip4.TextAlign = HorizontalAlignment.Center;
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.BackColor = SystemColors.Info;
            label4.Font = new Font("微軟正黑體", 9F);
            label4.ImeMode = ImeMode.NoControl;
            label4.Location = new Point(134, 6);
            label4.Margin = new Padding(0);
            label4.Name = "label4";
            label4.Size = new Size(20, 16);
            label4.TabIndex = 5;
            label4.Text = "．";
            label4.TextAlign = ContentAlignment.TopCenter;
            // 
            // textBox_ip3
            // 
            textBox_ip3.BackColor = SystemColors.Info;
            textBox_ip3.BorderStyle = BorderStyle.None;
            textBox_ip3.Font = new Font("微軟正黑體", 9F);
            textBox_ip3.Location = new Point(99, 2);
            textBox_ip3.MaxLength = 3;
            textBox_ip3.Name = "textBox_ip3";
            textBox_ip3.Size = new Size(32, 16);
            textBox_ip3.TabIndex = 2;
            textBox_ip3.TextAlign = HorizontalAlignment.Center;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.BackColor = SystemColors.Info;
            label3.Font = new Font("微軟正黑體", 9F);
            label3.ImeMode = ImeMode.NoControl;
            label3.Location = new Point(85, 6);
            label3.Margin = new Padding(0);
            label3.Name = "label3";
            label3.Size = new Size(20, 16);
            label3.TabIndex = 3;
            label3.Text = "．";
            label3.TextAlign = ContentAlignment.TopCenter;
            // 
            // textBox_ip2
            // 
            textBox_ip2.BackColor = SystemColors.Info;
            textBox_ip2.BorderStyle = BorderStyle.None;
            textBox_ip2.Font = new Font("微軟正黑體", 9F);
            textBox_ip2.Location = new Point(52, 2);
            textBox_ip2.MaxLength = 3;
            textBox_ip2.Name = "textBox_ip2";
            textBox_ip2.Size = new Size(32, 16);
            textBox_ip2.TabIndex = 1;
            textBox_ip2.Tag = ("");
            textBox_ip2.TextAlign = HorizontalAlignment.Center;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.BackColor = SystemColors.Info;
            label2.Font = new Font("微軟正黑體", 9F);
            label2.ImeMode = ImeMode.NoControl;
            label2.Location = new Point(38, 6);
            label2.Margin = new Padding(0);
            label2.Name = "label2";
            label2.Size = new Size(20, 16);
            label2.TabIndex = 3;
            label2.Text = "．";
            label2.TextAlign = ContentAlignment.TopCenter;
            // 
            // textBox_ip1
            // 
            textBox_ip1.BackColor = SystemColors.Info;
            textBox_ip1.BorderStyle = BorderStyle.None;
            textBox_ip1.Font = new Font("微軟正黑體", 9F);
            textBox_ip1.Location = new Point(3, 2);
            textBox_ip1.MaxLength = 3;
            textBox_ip1.Name = "textBox_ip1";
            textBox_ip1.Size = new Size(32, 16);
            textBox_ip1.TabIndex = 0;
            textBox_ip1.Tag = ("");
            textBox_ip1.TextAlign = HorizontalAlignment.Center;
            // 
            // panel6
            // 
            panel6.BackColor = SystemColors.Info;
            panel6.BorderStyle = BorderStyle.FixedSingle;
            panel6.Controls.Add(textBox_port);
            panel6.Location = new Point(148, 72);
            panel6.Name = "panel6";
            panel6.Size = new Size(60, 25);
            panel6.TabIndex = 7;
            // 
            // textBox_port
            // 
            textBox_port.BackColor = SystemColors.Info;
            textBox_port.BorderStyle = BorderStyle.None;
            textBox_port.Font = new Font("微軟正黑體", 9F);
            textBox_port.Location = new Point(3, 4);
            textBox_port.MaxLength = 5;
            textBox_port.Name = "textBox_port";
            textBox_port.Size = new Size(52, 16);
            textBox_port.TabIndex = 5;
            textBox_port.TextAlign = HorizontalAlignment.Center;
            // 
            // panel3
            // 
            panel3.BackColor = SystemColors.Info;
            panel3.BorderStyle = BorderStyle.FixedSingle;
            panel3.Controls.Add(textBox_timeout);
            panel3.Location = new Point(652, 56);
            panel3.Name = "panel3";
            panel3.Size = new Size(60, 25);
            panel3.TabIndex = 8;
            // 
            // textBox_timeout
            // 
            textBox_timeout.BackColor = SystemColors.Info;
            textBox_timeout.BorderStyle = BorderStyle.None;
            textBox_timeout.Font = new Font("微軟正黑體", 9F);
            textBox_timeout.Location = new Point(3, 4);
            textBox_timeout.MaxLength = 5;
            textBox_timeout.Name = "textBox_timeout";
            textBox_timeout.Size = new Size(52, 16);
            textBox_timeout.TabIndex = 5;
            textBox_timeout.Text = "5";
            textBox_timeout.TextAlign = HorizontalAlignment.Center; 
            // 
            // checkBox1
            // 
            checkBox1.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom)
                      | AnchorStyles.Right);
            checkBox1.AutoSize = true;
            checkBox1.Checked = true;
            checkBox1.CheckState = CheckState.Checked;
            checkBox1.Location = new Point(645, 250);
            checkBox1.Name = "checkBox1";
            checkBox1.Size = new Size(87, 20);
            checkBox1.TabIndex = 51;
            checkBox1.Text = "不顯示錯誤";
            checkBox1.UseVisualStyleBackColor = true;
            checkBox1.Visible = false;
            // 
            // dataGridViewImageColumn1
            // 
            dataGridViewImageColumn1.HeaderText = "";
            dataGridViewImageColumn1.Image = (Image)Resources.Check;
            dataGridViewImageColumn1.Name = "dataGridViewImageColumn1";
            dataGridViewImageColumn1.Width = 30;
            // 
            // pictureBoxStop
            // 
            pictureBoxStop.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
            pictureBoxStop.Cursor = Cursors.Hand;
            pictureBoxStop.Image = (Image) Resources.Apply;
            pictureBoxStop.ImeMode = ImeMode.NoControl;
            pictureBoxStop.Location = new Point(504, 51);
            pictureBoxStop.Name = "pictureBoxStop";
            pictureBoxStop.Size = new Size(109, 26);
            pictureBoxStop.SizeMode = PictureBoxSizeMode.StretchImage;
            pictureBoxStop.TabIndex = 54;
            pictureBoxStop.TabStop = false;
            pictureBoxStop.Visible = false;
            // 
            // pictureBoxGo
            // 
            pictureBoxGo.Cursor = Cursors.Hand;
            pictureBoxGo.Image = (Image) Resources.Apply;
            pictureBoxGo.ImeMode = ImeMode.NoControl;
            pictureBoxGo.Location = new Point(623, 142);
            pictureBoxGo.Name = "pictureBoxGo";
            pictureBoxGo.Size = new Size(109, 26);
            pictureBoxGo.SizeMode = PictureBoxSizeMode.StretchImage;
            pictureBoxGo.TabIndex = 53;
            pictureBoxGo.TabStop = false;
            // 
            // pictureBoxAdd
            // 
            pictureBoxAdd.Cursor = Cursors.Hand;
            pictureBoxAdd.Image = (Image) Resources.Apply;
            pictureBoxAdd.ImeMode = ImeMode.NoControl;
            pictureBoxAdd.Location = new Point(363, 142);
            pictureBoxAdd.Name = "pictureBoxAdd";
            pictureBoxAdd.Size = new Size(109, 26);
            pictureBoxAdd.SizeMode = PictureBoxSizeMode.StretchImage;
            pictureBoxAdd.TabIndex = 52;
            pictureBoxAdd.TabStop = false;
            // 
            // pictureBox1
            // 
            pictureBox1.Anchor = AnchorStyles.Top;
            pictureBox1.Image = (Image) Resources.Waiting;
            pictureBox1.ImeMode = ImeMode.NoControl;
            pictureBox1.Location = new Point(357, 65);
            pictureBox1.Margin = new Padding(3, 4, 3, 4);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new Size(20, 20);
            pictureBox1.SizeMode = PictureBoxSizeMode.AutoSize;
            pictureBox1.TabIndex = 40;
            pictureBox1.TabStop = false;
            pictureBox1.Visible = false;
            // 
            // label8
            // 
            label8.AutoSize = true;
            label8.Location = new Point(642, 39);
            label8.Name = "label8";
            label8.Size = new Size(78, 16);
            label8.TabIndex = 55;
            label8.Text = "Timeout Sec";            
            // 
            // XScan
            // 
            AutoScaleDimensions = new SizeF(7F, 16F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = SystemColors.Window;
            ClientSize = new Size(744, 278);
            Controls.Add(label8);
            Controls.Add(pictureBoxStop);
            Controls.Add(panel3);
            Controls.Add(pictureBoxGo);
            Controls.Add(pictureBoxAdd);
            Controls.Add(checkBox1);
            Controls.Add(tableLayoutPanel1);
            Controls.Add(panel2);
            Controls.Add(label_title);
            Controls.Add(panel1);
            Controls.Add(label1);
            Controls.Add(pictureBox1);
            Font = new Font("微軟正黑體", 9F, FontStyle.Regular, GraphicsUnit.Point, 136);
            Margin = new Padding(3, 4, 3, 4);
            MinimizeBox = false;
            MinimumSize = new Size(760, 130);
            Name = "XScan";
            StartPosition = FormStartPosition.Manual;
            TopMost = true;
            FormClosed += XScan_FormClosed;
            Load += XScan_Load;
            panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)dataGridView_scan).EndInit();
            panel2.ResumeLayout(false);
            tableLayoutPanel1.ResumeLayout(false);
            panel4.ResumeLayout(false);
            panel4.PerformLayout();
            panel7.ResumeLayout(false);
            panel7.PerformLayout();
            panel6.ResumeLayout(false);
            panel6.PerformLayout();
            panel3.ResumeLayout(false);
            panel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)pictureBoxStop).EndInit();
            ((System.ComponentModel.ISupportInitialize)pictureBoxGo).EndInit();
            ((System.ComponentModel.ISupportInitialize)pictureBoxAdd).EndInit();
            ((System.ComponentModel.ISupportInitialize)pictureBox1).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        /// <summary>
        /// Registers this form's controls in the shared static holders and wires their events.
        /// Everything static in this class reaches the UI through these holders, so they must be
        /// set before AddRow, NewSize or a scan runs. The saved ranges are loaded last, after the
        /// grid and its handlers are in place.
        /// </summary>
        private void Set()
        {
            G.StopStop = false;
            CDataGridView.XScan = dataGridView_scan;
            CForm.XScan = this;
            CPanel.XScan = panel2;
            DoDraw.AddHeaderCheckBox(CPictureBox.XScan);

            CDataGridView.XScan.CellPainting += DoEvent.DViewCellPainting;
            CDataGridView.XScan.CellClick += DoEvent.DViewCellClick;
            CDataGridView.XScan.MouseLeave += DoEvent.DViewMouseLeave;
            CDataGridView.XScan.MouseMove += DoEvent.DViewMouseMove;

            CTextBox.SIp1 = textBox_ip1;
            CTextBox.SIp2 = textBox_ip2;
            CTextBox.SIp3 = textBox_ip3;
            CTextBox.SIp4 = textBox_ip4;

            CTextBox.EIp1 = textBox_eIp1;
            CTextBox.EIp2 = textBox_eIp2;
            CTextBox.EIp3 = textBox_eIp3;
            CTextBox.EIp4 = textBox_eIp4;

            CTextBox.SPort = textBox_port;

            // Each octet box gets the same auto-tab and digit-only handlers; the port and timeout
            // boxes get only the digit filter.
            CTextBox.SIp1.TextChanged += DoEvent.AutoTab;
            CTextBox.SIp2.TextChanged += DoEvent.AutoTab;
            CTextBox.SIp3.TextChanged += DoEvent.AutoTab;
            CTextBox.SIp4.TextChanged += DoEvent.AutoTab;

            CTextBox.EIp1.TextChanged += DoEvent.AutoTab;
            CTextBox.EIp2.TextChanged += DoEvent.AutoTab;
            CTextBox.EIp3.TextChanged += DoEvent.AutoTab;
            CTextBox.EIp4.TextChanged += DoEvent.AutoTab;

            CTextBox.SIp1.KeyPress += DoEvent.DigitFilter;
            CTextBox.SIp2.KeyPress += DoEvent.DigitFilter;
            CTextBox.SIp3.KeyPress += DoEvent.DigitFilter;
            CTextBox.SIp4.KeyPress += DoEvent.DigitFilter;

            CTextBox.EIp1.KeyPress += DoEvent.DigitFilter;
            CTextBox.EIp2.KeyPress += DoEvent.DigitFilter;
            CTextBox.EIp3.KeyPress += DoEvent.DigitFilter;
            CTextBox.EIp4.KeyPress += DoEvent.DigitFilter;
            CTextBox.SPort.KeyPress += DoEvent.DigitFilter;

            CPictureBox.MScanAdd = pictureBoxAdd;
            CPictureBox.MScanAdd.Paint += DoEvent.PictureBoxPaint;
            CPictureBox.MScanAdd.MouseEnter += DoEvent.PictureBoxMouseEnter;
            CPictureBox.MScanAdd.MouseLeave += DoEvent.PictureBoxMouseLeave;
            CPictureBox.MScanAdd.MouseDown += DoEvent.PictureBoxMouseDown;
            CPictureBox.MScanAdd.MouseUp += DoEvent.PictureBoxMouseUp;
            CPictureBox.MScanAdd.Click += button1_Click;

            CPictureBox.MScanGo = pictureBoxGo;
            CPictureBox.MScanGo.Paint += DoEvent.PictureBoxPaint;
            CPictureBox.MScanGo.MouseEnter += DoEvent.PictureBoxMouseEnter;
            CPictureBox.MScanGo.MouseLeave += DoEvent.PictureBoxMouseLeave;
            CPictureBox.MScanGo.MouseDown += DoEvent.PictureBoxMouseDown;
            CPictureBox.MScanGo.MouseUp += DoEvent.PictureBoxMouseUp;
            CPictureBox.MScanGo.Click += StartXscan;

            CPictureBox.MScanStop = pictureBoxStop;
            CPictureBox.MScanStop.Paint += DoEvent.PictureBoxPaint;
            CPictureBox.MScanStop.MouseEnter += DoEvent.PictureBoxMouseEnter;
            CPictureBox.MScanStop.MouseLeave += DoEvent.PictureBoxMouseLeave;
            CPictureBox.MScanStop.MouseDown += DoEvent.PictureBoxMouseDown;
            CPictureBox.MScanStop.MouseUp += DoEvent.PictureBoxMouseUp;
            CPictureBox.MScanStop.Click += button3_Click;
            LoadSave.XScanZoneLoad();

            textBox_timeout.KeyPress += DoEvent.DigitFilter;
        }

        /// <summary>
        /// Replaces the designer's fixed texts with strings from CText. Grid headers are found by
        /// the XScanVCol names, so this depends on Set having assigned CDataGridView.XScan.
        /// </summary>
        private void SetText()
        {
            label_title.Text = CText.NEW_XSCAN;
            label1.Text = CText.IDS_PP_WAITING;
            labelt1.Text = CText.IDS_UI_IP_STARTIP;
            labelt2.Text = CText.NEW_END_RANGE;
            labelt3.Text = CText.IDS_UI_HTTPPORT;
            CDataGridView.XScan.Columns[XScanVCol.IpStart].HeaderText = CText.IDS_UI_IP_STARTIP;
            CDataGridView.XScan.Columns[XScanVCol.IpEnd].HeaderText = CText.NEW_END_RANGE;
            CDataGridView.XScan.Columns[XScanVCol.Status].HeaderText = CText.IDS_HEAD_STATUS;
            CDataGridView.XScan.Columns[XScanVCol.Qty].HeaderText = CText.NEW_QTY;
            CDataGridView.XScan.Columns[XScanVCol.Remove].HeaderText = CText.NEW_RANGE;
        }

        #region Nested type: XScanRow

        /// <summary>
        /// One scan range as entered or loaded: start and end in dotted form, the port, and the
        /// address count computed by AddRank.
        /// </summary>
        internal class XScanRow
        {
            public string IpStart { get; set; }
            public string IpEnd { get; set; }
            public int Port{get;set;}
            public int Qty{get;set;}
            /// <summary>
            /// 跑完顯示[成功][失敗]
            /// </summary>
            public string Status{get;set;}
        }

        #endregion

        #region Nested type: XScanVCol

        /// <summary>
        /// Column Name strings used to index grid Cells and Columns. Each one must equal a column
        /// Name set in InitializeComponent, or the lookups fail.
        /// </summary>
        internal class XScanVCol
        {
            /// <summary>
            /// Name of the hidden first column.
            /// </summary>
            public const string Run = "RUN";
            /// <summary>
            /// 範圍右邊的check box
            /// </summary>
            public const string Select = "DEVICE_SELECT";
            /// <summary>
            /// Image column that shows the Check picture beside each row.
            /// </summary>
            public const string SPic = "DEVICE_SELECT_PIC";
            /// <summary>
            /// 下面number
            /// </summary>
            public const string No = "NO";//順位

            public const string IpStart = "IP_START";

            public const string IpEnd = "IP_END";

            public const string Port = "PORT";

            public const string Qty = "QTY";

            public const string Status = "STATUS";

            public const string Remove = "REMOVE";
        }

        #endregion
    }
}
