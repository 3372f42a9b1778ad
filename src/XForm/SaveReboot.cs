/*
 * A confirmation dialog that reboots each device whose WAN IP is returned by Data.Select and
 * writes each device's progress and result into the shared Data store, keyed by MAC. Confirm_Click
 * switches the dialog to a waiting view and starts a background task that handles the devices in
 * parallel. The task picks a reboot path from the platform string: ONVIF for UniView, ISAPI with
 * digest auth for Hikvision, a CUrl call for Android, and a generic CUrl reboot for anything else.
 * Once every device is done, the task closes the form held in CForm.SaveReboot. Set clears
 * G.StopStop, and FormClosed sets it back to true.
 */
using IP_Utility.Design;
using IP_Utility.Function;
using IP_Utility.Hikvision;
using IP_Utility.Onvif;
using IP_Utility.Parameter;
using IP_Utility.Properties;
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace IP_Utility.XForm
{
	public class SaveReboot : Form
	{
		private Label label2;
		private Label label1;
		private Label label_title;
		private Label label_line;
		private PictureBox pictureBox1;
		private PictureBox SaveRebootCancel;
		private PictureBox SaveRebootConfirm;
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Set must run before SetEvent: the static SetEvent reaches the buttons only through the
		/// CPictureBox fields that Set assigns, so in the other order they would still be unset.
		/// </summary>
		public SaveReboot()
		{
			this.InitializeComponent();
			this.Set();
			this.SetText();
			SaveReboot.SetEvent();
		}
		private void Confirm_Click(object sender, EventArgs e)
		{
			this.label1.Visible = true;
			this.label1.Text = CText.IDS_PP_WAITING;
			this.label2.Visible = false;
			this.pictureBox1.Visible = true;
			this.SaveRebootConfirm.Visible = false;
			this.SaveRebootCancel.Visible = false;
			base.Size = new Size(base.Width, 130);
			// The reboots run off the UI thread so the dialog stays responsive, and closing the
			// form is left to this task.
			Task.Factory.StartNew(delegate
			{
				// Default.ParallelMax caps how many devices are handled at once; a return inside
				// this delegate ends only the current device.
				Parallel.ForEach(Data.Select("DEVICE_WAN_IP", true), Default.ParallelMax, delegate(string sip)
				{
					IPAddress ipAddress = IPAddress.Parse(sip);
					int port = (int)Data.QGet(sip, "DEVICE_PORT", true);
					string mac = (string)Data.QGet(sip, "DEVICE_MAC_ADDRESS", false);
					string platform = (string)Data.QGet(mac, "DEVICE_PLATFORM", false);
					// Platforms listed in G.NoAdvInfo are marked as not supported and get no
					// reboot request.
					if (G.NoAdvInfo.Contains(platform))
					{
						Data.QUpdate(mac, "DEVICE_STATUS_REPORT", CText.NEW_NOT_SUPPORT, Code.NEW_NOT_SUPPORT);
						return;
					}
					if (platform.Contains("UniView"))
					{
						// The device's own UTC time is read first and passed into the reboot
						// request.
						SystemDateAndTime deviceTime = OnvifDeviceClient.GetSystemDateAndTime(OnvifDeviceClient.Targeturl(sip, port.ToString()));
						SystemDateAndTime rebootResult = OnvifDeviceClient.SystemReboot(OnvifDeviceClient.Targeturl(sip, port.ToString()), deviceTime.UTCDateTime);
						if (!rebootResult.IsException)
						{
							// After a short pause the status becomes code 8 while the Wait helpers
							// run; only then is the device marked rebooted.
							Thread.Sleep(3000);
							Data.QUpdate(mac, "DEVICE_STATUS_REPORT", CText.IDS_ST_PROCESS, 8);
							Wait.Ping(mac, sip, false, false);
							Wait.Loop(60, mac);
							Wait.UniViewAutoScan(mac, "OK");
							Data.QUpdate(mac, "DEVICE_STATUS_REPORT", CText.IDS_ST_OK_REBOOT, Code.IDS_ST_OK_REBOOT);
							return;
						}
						// The generic failure is written first and is overwritten when the message
						// reports NotAuthorized. A null message counts as empty, and both sides
						// are lowercased, so the match ignores case.
						Data.QUpdate(mac, "DEVICE_STATUS_REPORT", CText.IDS_ST_FAIL_REBOOT, Code.IDS_ST_FAIL_REBOOT);
						if ((rebootResult.Msg ?? "").ToLower().Contains("NotAuthorized".ToLower()))
						{
							Data.QUpdate(mac, "DEVICE_STATUS_REPORT", CText.IDS_ST_AUTH_FAIL, Code.IDS_ST_AUTH_FAIL);
							return;
						}
					}
					else
					{
						if (platform.Contains("Hikvision"))
						{
							DigestAuthFixer digestAuthFixer = new DigestAuthFixer("http://" + ipAddress + ":" + port, Default.CUser, Default.CPwd);
							try
							{
								string xml = digestAuthFixer.GrabResponse("/ISAPI/System/reboot", "PUT", "", "application/xml");
								XmlSerializer xmlSerializer = new XmlSerializer(typeof(HikvisionXMLLibrary.ResponseStatus));
								using (StringReader stringReader = new StringReader(xml))
								{
									HikvisionXMLLibrary.ResponseStatus responseStatus = (HikvisionXMLLibrary.ResponseStatus)
										xmlSerializer.Deserialize(stringReader);
									// A StatusCode of "1" counts as success; any other code shows
									// the device's own StatusString with code 6.
									if (responseStatus.StatusCode == "1")
									{
										Data.QUpdate(mac, "DEVICE_STATUS_REPORT", CText.IDS_ST_PROCESS, 8);
										Wait.Ping(mac, sip, false, false);
										Wait.Loop(60, mac);
										Wait.HikvisionAutoScan(mac, "OK");
										Data.QUpdate(mac, "DEVICE_STATUS_REPORT", CText.IDS_ST_OK_REBOOT, Code.IDS_ST_OK_REBOOT);
									}
									else
									{
										Data.QUpdate(mac, "DEVICE_STATUS_REPORT", responseStatus.StatusString, 6);
									}
								}
								// The Hikvision path returns here and in its catch block, so it
								// never falls through to the generic reboot below.
								return;
							}
							catch (Exception ex)
							{
								Data.QUpdate(mac, "DEVICE_STATUS_REPORT", CText.IDS_ST_FAIL_REBOOT, Code.IDS_ST_FAIL_REBOOT);
								// Any exception marks the reboot as failed; a WebException
								// carrying an HTTP 401 response overwrites that with an auth
								// failure.
								HttpWebResponse errorResponse = (ex as WebException)?.Response as HttpWebResponse;
								if (errorResponse != null && errorResponse.StatusCode == HttpStatusCode.Unauthorized)
								{
									Data.QUpdate(mac, "DEVICE_STATUS_REPORT", CText.IDS_ST_AUTH_FAIL, Code.IDS_ST_AUTH_FAIL);
									return;
								}
								return;
							}
						}
						if (platform.Contains("Android"))
						{
							using (StreamReader streamReader = CUrl.Android_RebootDevice(ipAddress, port))
							{
								// StreamReader.Null is the sentinel for a failed request and is
								// reported as a TCP failure.
								if (streamReader.Equals(StreamReader.Null))
								{
                                    Data.QUpdate(mac, "DEVICE_STATUS_REPORT", CText.IDS_ST_TCP_FAIL, Code.IDS_ST_TCP_FAIL);
									return;
								}
								// Android skips the Ping and Loop waits and goes straight to the
								// scan after five seconds.
								Thread.Sleep(5000);
								Wait.AutoScan(mac, "OK");
								Data.QUpdate(mac, "DEVICE_STATUS_REPORT", CText.IDS_ST_OK_REBOOT, Code.IDS_ST_OK_REBOOT);
								return;
							}
						}
						// Every platform not handled above reaches this path; CheckError returning
						// false means the reboot request succeeded.
						using (StreamReader rebootReader = CUrl.SAVE_REBOOT(ipAddress, port))
						{
							if (!CUrl.CheckError(ipAddress, rebootReader))
							{
								Wait.Ping(mac, sip, false, false);
								Wait.Loop(60, mac);
								Wait.AutoScan(mac, "OK");
								Data.QUpdate(mac, "DEVICE_STATUS_REPORT", CText.IDS_ST_OK_REBOOT, Code.IDS_ST_OK_REBOOT);
							}
							else
							{
								Data.QUpdate(mac, "DEVICE_STATUS_REPORT", CText.IDS_ST_FAIL_REBOOT, Code.IDS_ST_FAIL_REBOOT);
							}
						}
					}
				});
				// This runs on a pool thread, so when InvokeRequired is true the Close call is
				// marshalled to the UI thread with BeginInvoke.
				if (CForm.SaveReboot.InvokeRequired)
				{
					CForm.SaveReboot.BeginInvoke(new MethodInvoker(delegate
					{
						CForm.SaveReboot.Close();
					}));
					return;
				}
				CForm.SaveReboot.Close();
			});
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
		private void InitializeComponent()
		{
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label_title = new System.Windows.Forms.Label();
            this.label_line = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.SaveRebootCancel = new System.Windows.Forms.PictureBox();
            this.SaveRebootConfirm = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SaveRebootCancel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SaveRebootConfirm)).BeginInit();
            this.SuspendLayout();
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label2.Location = new System.Drawing.Point(14, 47);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(565, 45);
            this.label2.TabIndex = 60;
            // 
            // label1
            // 
            this.label1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label1.Location = new System.Drawing.Point(12, 36);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(560, 18);
            this.label1.TabIndex = 57;
            this.label1.Text = "這需要幾分鐘時間, 請稍候";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.label1.Visible = false;
            // 
            // label_title
            // 
            this.label_title.AutoSize = true;
            this.label_title.Font = new System.Drawing.Font("微軟正黑體", 15.75F);
            this.label_title.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label_title.Location = new System.Drawing.Point(12, 9);
            this.label_title.Name = "label_title";
            this.label_title.Size = new System.Drawing.Size(0, 27);
            this.label_title.TabIndex = 58;
            // 
            // label_line
            // 
            this.label_line.BackColor = System.Drawing.Color.SteelBlue;
            this.label_line.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label_line.Location = new System.Drawing.Point(54, 28);
            this.label_line.Name = "label_line";
            this.label_line.Size = new System.Drawing.Size(530, 2);
            this.label_line.TabIndex = 59;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::IP_Utility.Properties.Resources.Waiting;
            this.pictureBox1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.pictureBox1.Location = new System.Drawing.Point(291, 58);
            this.pictureBox1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(20, 20);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 56;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Visible = false;
            // 
            // SaveRebootCancel
            // 
            this.SaveRebootCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.SaveRebootCancel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.SaveRebootCancel.Image = global::IP_Utility.Properties.Resources.Apply;
            this.SaveRebootCancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.SaveRebootCancel.Location = new System.Drawing.Point(466, 84);
            this.SaveRebootCancel.Name = "SaveRebootCancel";
            this.SaveRebootCancel.Size = new System.Drawing.Size(109, 26);
            this.SaveRebootCancel.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.SaveRebootCancel.TabIndex = 64;
            this.SaveRebootCancel.TabStop = false;
            this.SaveRebootCancel.Click += new System.EventHandler(this.Cancel_Click);
            // 
            // SaveRebootConfirm
            // 
            this.SaveRebootConfirm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.SaveRebootConfirm.Cursor = System.Windows.Forms.Cursors.Hand;
            this.SaveRebootConfirm.Image = global::IP_Utility.Properties.Resources.Apply;
            this.SaveRebootConfirm.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.SaveRebootConfirm.Location = new System.Drawing.Point(351, 84);
            this.SaveRebootConfirm.Name = "SaveRebootConfirm";
            this.SaveRebootConfirm.Size = new System.Drawing.Size(109, 26);
            this.SaveRebootConfirm.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.SaveRebootConfirm.TabIndex = 63;
            this.SaveRebootConfirm.TabStop = false;
            this.SaveRebootConfirm.Click += new System.EventHandler(this.Confirm_Click);
            // 
            // SaveReboot
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(584, 122);
            this.Controls.Add(this.SaveRebootCancel);
            this.Controls.Add(this.SaveRebootConfirm);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label_title);
            this.Controls.Add(this.label_line);
            this.Controls.Add(this.pictureBox1);
            this.Font = new System.Drawing.Font("微軟正黑體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SaveReboot";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.TopMost = true;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.SaveReboot_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SaveRebootCancel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SaveRebootConfirm)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		private void Set()
		{
			base.Icon = Resources.IP_Utility;
			this.label_title.ForeColor = CColor.GyBule;
			this.label_line.BackColor = CColor.GyBule;
			// StopStop stays false while the dialog is open and is set to true again in
			// SaveReboot_FormClosed.
			G.StopStop = false;
			CPictureBox.SaveRebootConfirm = this.SaveRebootConfirm;
			CPictureBox.SaveRebootCancel = this.SaveRebootCancel;
		}
		private void SetText()
		{
			this.label_title.Text = CText.IDS_TT_REBOOT;
			this.label1.Text = CText.IDS_PP_WAITING;
			this.label2.Text = CText.IDS_PP_REBOOT;
		}
		private static void SetEvent()
		{
			// The shared DoEvent handlers give both image buttons their paint, hover and press
			// behaviour.
			CPictureBox.SaveRebootConfirm.Paint += DoEvent.PictureBoxPaint;
			CPictureBox.SaveRebootConfirm.MouseEnter += DoEvent.PictureBoxMouseEnter;
			CPictureBox.SaveRebootConfirm.MouseLeave += DoEvent.PictureBoxMouseLeave;
			CPictureBox.SaveRebootConfirm.MouseDown += DoEvent.PictureBoxMouseDown;
			CPictureBox.SaveRebootConfirm.MouseUp += DoEvent.PictureBoxMouseUp;
			CPictureBox.SaveRebootCancel.Paint += DoEvent.PictureBoxPaint;
			CPictureBox.SaveRebootCancel.MouseEnter += DoEvent.PictureBoxMouseEnter;
			CPictureBox.SaveRebootCancel.MouseLeave += DoEvent.PictureBoxMouseLeave;
			CPictureBox.SaveRebootCancel.MouseDown += DoEvent.PictureBoxMouseDown;
			CPictureBox.SaveRebootCancel.MouseUp += DoEvent.PictureBoxMouseUp;
		}
		/// <summary>
		/// This handler runs for both Cancel and the task's Close, so StopStop is restored either
		/// way.
		/// </summary>
		private void SaveReboot_FormClosed(object sender, FormClosedEventArgs e)
		{
			G.StopStop = true;
		}
		/// <summary>
		/// Cancelling closes the dialog without touching any device.
		/// </summary>
		private void Cancel_Click(object sender, EventArgs e)
		{
			base.Close();
		}
	}
}
