/*
 * Part of the Setting form that keeps the page 3 stream controls consistent and turns them into
 * VideoFormat and AudioFormat values. The stream radio buttons and the encoder, data mode and data
 * rate combos enable or disable each other. Choosing encoder index 2 swaps the quality list from
 * the Quality labels to the numbers 1 to 100. The rest collects the checked URL command rows from
 * CDataGridView.XUrl, opens help forms centred on CForm.Main, and rebuilds the page 1 week list
 * when the type combo changes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using IP_Utility.Function;
using IP_Utility.Parameter;
using IP_Utility.Properties;

namespace IP_Utility.XForm
{
	public partial class Setting : Form
	{
		#region Array
		/// <summary>
		/// Quality labels listed in a stream's quality combo for any encoder except index 2; the
		/// loaders send the selected text unchanged.
		/// </summary>
		private static readonly string[] Quality = { "HIGH", "MIDDLE", "LOW", "NONE" };
		private static readonly string[] Cgi = { "SYSTEM", "ENCODER", "UPDATE", "TEST" };

		#endregion

		#region Event

		#region Page3
		/// <summary>
		/// CheckedChanged fires on both the button being checked and the one being cleared, so only
		/// the checked button acts. Stream 2 is enabled and its quality list rebuilt for the
		/// current encoder, and every stream 3 control is disabled.
		/// </summary>
		private void radioButton_page3_stream2_CheckedChanged(object sender, EventArgs e)
		{
			if (!radioButton_page3_stream2.Checked) return;

			comboBox_page3_encoder2.Enabled    = true;
			comboBox_page3_resolution2.Enabled = true;
			comboBox_page3_fps2.Enabled        = true;

			comboBox_page3_quality2.Items.Clear();
			if (comboBox_page3_encoder2.SelectedIndex.Equals(2))
			{
				// Items are the integers 1 to 100, so index 69 selects the value 70.
				for (var i = 1; i <= 100; i++) comboBox_page3_quality2.Items.Add(i);
				comboBox_page3_quality2.SelectedIndex = 69;
				comboBox_page3_datamode2.Enabled      = false;
				comboBox_page3_datarate2.Enabled      = false;
				comboBox_page3_avgdatarate2.Enabled   = false;
				comboBox_page3_quality2.Enabled       = true;
				comboBox_page3_gop2.Enabled           = false;
			}
			else
			{
				foreach (var qty in Quality) comboBox_page3_quality2.Items.Add(qty);
				// Read before the quality reset below. Mode index 0 enables the rate combos, and
				// any other index enables quality and GOP instead.
				var constantRate = (comboBox_page3_datamode2.SelectedIndex == 0);
				comboBox_page3_quality2.SelectedIndex = 0;
				comboBox_page3_datamode2.Enabled      = true;
				comboBox_page3_datarate2.Enabled      = constantRate;
				comboBox_page3_avgdatarate2.Enabled   = constantRate;
				comboBox_page3_quality2.Enabled       = !constantRate;
				comboBox_page3_gop2.Enabled           = !constantRate;
			}

			// Disabling encoder3 also makes the stream 3 encoder, data mode and data rate handlers
			// return early until stream 3 is chosen again.
			comboBox_page3_encoder3.Enabled    = false;
			comboBox_page3_resolution3.Enabled = false;
			comboBox_page3_fps3.Enabled        = false;
			comboBox_page3_datamode3.Enabled   = false;
			comboBox_page3_datarate3.Enabled   = false;
			comboBox_page3_avgdatarate3.Enabled= false;
			comboBox_page3_quality3.Enabled    = false;
			comboBox_page3_gop3.Enabled        = false;
		}

		/// <summary>
		/// Same stream 2 setup as the stream 2 handler, then the same rules applied to the stream 3
		/// controls, so both extra streams end up active.
		/// </summary>
		private void radioButton_page3_stream3_CheckedChanged(object sender, EventArgs e)
		{
			if (!radioButton_page3_stream3.Checked) return;

			comboBox_page3_encoder2.Enabled    = true;
			comboBox_page3_resolution2.Enabled = true;
			comboBox_page3_fps2.Enabled        = true;

			comboBox_page3_quality2.Items.Clear();
			if (comboBox_page3_encoder2.SelectedIndex.Equals(2))
			{
				for (var i = 1; i <= 100; i++) comboBox_page3_quality2.Items.Add(i);
				comboBox_page3_quality2.SelectedIndex = 69;
				comboBox_page3_datamode2.Enabled      = false;
				comboBox_page3_datarate2.Enabled      = false;
				comboBox_page3_avgdatarate2.Enabled   = false;
				comboBox_page3_quality2.Enabled       = true;
				comboBox_page3_gop2.Enabled           = false;
			}
			else
			{
				foreach (var qty in Quality) comboBox_page3_quality2.Items.Add(qty);
				var constantRate = (comboBox_page3_datamode2.SelectedIndex == 0);
				comboBox_page3_quality2.SelectedIndex = 0;
				comboBox_page3_datamode2.Enabled      = true;
				comboBox_page3_datarate2.Enabled      = constantRate;
				comboBox_page3_avgdatarate2.Enabled   = constantRate;
				comboBox_page3_quality2.Enabled       = !constantRate;
				comboBox_page3_gop2.Enabled           = !constantRate;
			}

			comboBox_page3_encoder3.Enabled    = true;
			comboBox_page3_resolution3.Enabled = true;
			comboBox_page3_fps3.Enabled        = true;

			comboBox_page3_quality3.Items.Clear();
			if (comboBox_page3_encoder3.SelectedIndex.Equals(2))
			{
				for (var i = 1; i <= 100; i++) comboBox_page3_quality3.Items.Add(i);
				comboBox_page3_quality3.SelectedIndex = 69;
				comboBox_page3_datamode3.Enabled      = false;
				comboBox_page3_datarate3.Enabled      = false;
				comboBox_page3_avgdatarate3.Enabled   = false;
				comboBox_page3_quality3.Enabled       = true;
				comboBox_page3_gop3.Enabled           = false;
			}
			else
			{
				foreach (var qty in Quality) comboBox_page3_quality3.Items.Add(qty);
				comboBox_page3_quality3.SelectedIndex = 0;
				comboBox_page3_datamode3.Enabled      = true;
				var constantRate = comboBox_page3_datamode3.SelectedIndex == 0;
				comboBox_page3_datarate3.Enabled      = constantRate;
				comboBox_page3_avgdatarate3.Enabled   = constantRate;
				comboBox_page3_quality3.Enabled       = !constantRate;
				comboBox_page3_gop3.Enabled           = !constantRate;
			}
		}

		/// <summary>
		/// Stream 1 has no enable guard because it is always active. The quality list is rebuilt
		/// and its selection reset on every encoder change, so a quality chosen earlier is lost.
		/// </summary>
		private void comboBox_page3_encoder1_SelectedIndexChanged(object sender, EventArgs e) // Stream1 - Encoder - SelectedIndexChanged
		{
			comboBox_page3_gop1.Enabled = comboBox_page3_datamode1.SelectedIndex.Equals(1) && comboBox_page3_encoder1.Text != "MJPEG";

			comboBox_page3_quality1.Items.Clear();
			// With encoder index 2, only quality stays editable; the data mode, rates and GOP are
			// disabled whatever mode is selected.
			if (comboBox_page3_encoder1.SelectedIndex.Equals(2))
			{
				for (var i = 1; i <= 100; i++) comboBox_page3_quality1.Items.Add(i);
				comboBox_page3_quality1.SelectedIndex = 69;
				comboBox_page3_datamode1.Enabled      = false;
				comboBox_page3_datarate1.Enabled      = false;
				comboBox_page3_avgdatarate1.Enabled   = false;
				comboBox_page3_quality1.Enabled       = true;
				comboBox_page3_gop1.Enabled           = false;
			}
			else
			{
				foreach (var qty in Quality) comboBox_page3_quality1.Items.Add(qty);
				comboBox_page3_quality1.SelectedIndex = 0;
				comboBox_page3_datamode1.Enabled      = true;
				var constantRate = comboBox_page3_datamode1.SelectedIndex == 0;
				comboBox_page3_datarate1.Enabled      = constantRate;
				comboBox_page3_avgdatarate1.Enabled   = constantRate;
				comboBox_page3_quality1.Enabled       = !constantRate;
				comboBox_page3_gop1.Enabled           = !constantRate;
			}
		}

		private void comboBox_page3_encoder2_SelectedIndexChanged(object sender, EventArgs e) // Stream2 - Encoder - SelectedIndexChanged
		{
			// Skips the update while stream 2 is inactive, so an encoder change then cannot
			// re-enable its controls.
			if (!comboBox_page3_encoder2.Enabled) return;

			comboBox_page3_gop2.Enabled = comboBox_page3_datamode2.SelectedIndex.Equals(1) && comboBox_page3_encoder2.Text != "MJPEG";
			comboBox_page3_quality2.Items.Clear();
			if (comboBox_page3_encoder2.SelectedIndex.Equals(2))
			{
				for (var i = 1; i <= 100; i++) comboBox_page3_quality2.Items.Add(i);
				comboBox_page3_quality2.SelectedIndex = 69;
				comboBox_page3_datamode2.Enabled      = false;
				comboBox_page3_datarate2.Enabled      = false;
				comboBox_page3_avgdatarate2.Enabled   = false;
				comboBox_page3_quality2.Enabled       = true;
				comboBox_page3_gop2.Enabled           = false;
			}
			else
			{
				foreach (var qty in Quality) comboBox_page3_quality2.Items.Add(qty);
				comboBox_page3_quality2.SelectedIndex = 0;
				comboBox_page3_datamode2.Enabled      = true;
				var constantRate = comboBox_page3_datamode2.SelectedIndex == 0;
				comboBox_page3_datarate2.Enabled      = constantRate;
				comboBox_page3_avgdatarate2.Enabled   = constantRate;
				comboBox_page3_quality2.Enabled       = !constantRate;
				comboBox_page3_gop2.Enabled           = !constantRate;
			}
		}

		private void comboBox_page3_encoder3_SelectedIndexChanged(object sender, EventArgs e) // Stream3 - Encoder - SelectedIndexChanged
		{
			// Same guard as stream 2: nothing changes while the stream 3 encoder is disabled.
			if (!comboBox_page3_encoder3.Enabled) return;

			comboBox_page3_gop3.Enabled = comboBox_page3_datamode3.SelectedIndex.Equals(1) && comboBox_page3_encoder3.Text != "MJPEG";
			comboBox_page3_quality3.Items.Clear();
			if (comboBox_page3_encoder3.SelectedIndex.Equals(2))
			{
				for (var i = 1; i <= 100; i++) comboBox_page3_quality3.Items.Add(i);
				comboBox_page3_quality3.SelectedIndex = 69;
				comboBox_page3_datamode3.Enabled      = false;
				comboBox_page3_datarate3.Enabled      = false;
				comboBox_page3_avgdatarate3.Enabled   = false;
				comboBox_page3_quality3.Enabled       = true;
				comboBox_page3_gop3.Enabled           = false;
			}
			else
			{
				foreach (var qty in Quality) comboBox_page3_quality3.Items.Add(qty);
				comboBox_page3_quality3.SelectedIndex = 0;
				comboBox_page3_datamode3.Enabled      = true;
				var constantRate = comboBox_page3_datamode3.SelectedIndex == 0;
				comboBox_page3_datarate3.Enabled      = constantRate;
				comboBox_page3_avgdatarate3.Enabled   = constantRate;
				comboBox_page3_quality3.Enabled       = !constantRate;
				comboBox_page3_gop3.Enabled           = !constantRate;
			}
		}

		/// <summary>
		/// Index 0 enables the data rate combo, and index 1 enables quality and GOP, with GOP also
		/// requiring an encoder text other than "MJPEG". Any other index disables all three.
		/// </summary>
		private void comboBox_page3_datamode1_SelectedIndexChanged(object sender, EventArgs e) // Stream1 - Datamode - SelectedIndexChanged
		{
			comboBox_page3_datarate1.Enabled = comboBox_page3_datamode1.SelectedIndex.Equals(0);
			comboBox_page3_quality1.Enabled  = comboBox_page3_datamode1.SelectedIndex.Equals(1);
			comboBox_page3_gop1.Enabled      = comboBox_page3_datamode1.SelectedIndex.Equals(1) && comboBox_page3_encoder1.Text != "MJPEG";
		}

		private void comboBox_page3_datamode2_SelectedIndexChanged(object sender, EventArgs e) // Stream2 - Datamode - SelectedIndexChanged
		{
			// Keyed on the encoder combo, which the stream radio handlers use as the marker for
			// whether stream 2 is active.
			if (!comboBox_page3_encoder2.Enabled) return;

			comboBox_page3_datarate2.Enabled = comboBox_page3_datamode2.SelectedIndex.Equals(0);
			comboBox_page3_quality2.Enabled  = comboBox_page3_datamode2.SelectedIndex.Equals(1);
			comboBox_page3_gop2.Enabled      = comboBox_page3_datamode2.SelectedIndex.Equals(1) && comboBox_page3_encoder2.Text != "MJPEG";
		}

		private void comboBox_page3_datamode3_SelectedIndexChanged(object sender, EventArgs e) // Stream3 - Datamode - SelectedIndexChanged
		{
			if (!comboBox_page3_encoder3.Enabled) return;

			comboBox_page3_datarate3.Enabled = comboBox_page3_datamode3.SelectedIndex.Equals(0);
			comboBox_page3_quality3.Enabled  = comboBox_page3_datamode3.SelectedIndex.Equals(1);
			comboBox_page3_gop3.Enabled      = comboBox_page3_datamode3.SelectedIndex.Equals(1) && comboBox_page3_encoder3.Text != "MJPEG";
		}

		/// <summary>
		/// The average rate combo is editable only when the first data rate entry is selected.
		/// </summary>
		private void comboBox_page3_datarate1_SelectedIndexChanged(object sender, EventArgs e) // Stream1 - Datarate - SelectedIndexChanged
		{
			comboBox_page3_avgdatarate1.Enabled = comboBox_page3_datarate1.SelectedIndex.Equals(0);
		}

		private void comboBox_page3_datarate2_SelectedIndexChanged(object sender, EventArgs e) // Stream2 - Datarate - SelectedIndexChanged
		{
			if (!comboBox_page3_encoder2.Enabled) return;
			comboBox_page3_avgdatarate2.Enabled = comboBox_page3_datarate2.SelectedIndex.Equals(0);
		}

		private void comboBox_page3_datarate3_SelectedIndexChanged(object sender, EventArgs e) // Stream3 - Datarate - SelectedIndexChanged
		{
			if (!comboBox_page3_encoder3.Enabled) return;
			comboBox_page3_avgdatarate3.Enabled = comboBox_page3_datarate3.SelectedIndex.Equals(0);
		}

		/// <summary>
		/// Sensitivity and volume selectors follow the audio enable button, enabled exactly when it
		/// is checked.
		/// </summary>
		private void radioButton_page3_audio_e_CheckedChanged(object sender, EventArgs e)
		{
			radioButton_page3_audio_sen.Enabled = radioButton_page3_audio_e.Checked;
			radioButton_page3_audio_vol.Enabled = radioButton_page3_audio_e.Checked;
		}

		/// <summary>
		/// A GOP text that does not parse becomes 0, because TryParse writes 0 to its out value on
		/// failure. A data rate showing the CText.IDS_MAXBRATE_UNLIMITED text is sent as
		/// "UNLIMITED", and any other text is passed through as shown.
		/// </summary>
		private VideoFormat LoadPage3Stream1()
		{
			int.TryParse(comboBox_page3_gop1.Text, out int gop);
			return new VideoFormat
			{
				StreamNum  = 1,
				Encoder    = comboBox_page3_encoder1.Text,
				Resolution = comboBox_page3_resolution1.Text,
				Fps        = comboBox_page3_fps1.Text,
				VideoMode  = (comboBox_page3_datamode1.SelectedIndex.Equals(0) ? "MODE1" : "MODE2"),
				VideoBitRate    = comboBox_page3_datarate1.Text.Equals(CText.IDS_MAXBRATE_UNLIMITED) ? "UNLIMITED" : comboBox_page3_datarate1.Text,
				VideoBitRateAvg = comboBox_page3_avgdatarate1.Text,
				VideoQuality    = comboBox_page3_quality1.Text,
				VideoGop        = gop
			};
		}

		/// <summary>
		/// StreamNum is 2 when either the stream 2 or the stream 3 button is checked, and 0 when
		/// neither is. The fields are filled from the controls even when the stream is inactive.
		/// </summary>
		private VideoFormat LoadPage3Stream2()
		{
			int.TryParse(comboBox_page3_gop2.Text, out int gop);
			return new VideoFormat
			{
				StreamNum  = (radioButton_page3_stream2.Checked) ? 2 : (radioButton_page3_stream3.Checked) ? 2 : 0,
				Encoder    = comboBox_page3_encoder2.Text,
				Resolution = comboBox_page3_resolution2.Text,
				Fps        = comboBox_page3_fps2.Text,
				VideoMode  = (comboBox_page3_datamode2.SelectedIndex.Equals(0) ? "MODE1" : "MODE2"),
				VideoBitRate    = comboBox_page3_datarate2.Text.Equals(CText.IDS_MAXBRATE_UNLIMITED) ? "UNLIMITED" : comboBox_page3_datarate2.Text,
				VideoBitRateAvg = comboBox_page3_avgdatarate2.Text,
				VideoQuality    = comboBox_page3_quality2.Text,
				VideoGop        = gop
			};
		}

		/// <summary>
		/// StreamNum is 3 only when the stream 3 button is checked, and 0 otherwise.
		/// </summary>
		private VideoFormat LoadPage3Stream3()
		{
			int.TryParse(comboBox_page3_gop3.Text, out int gop);
			return new VideoFormat
			{
				StreamNum  = (radioButton_page3_stream3.Checked) ? 3 : 0,
				Encoder    = comboBox_page3_encoder3.Text,
				Resolution = comboBox_page3_resolution3.Text,
				Fps        = comboBox_page3_fps3.Text,
				VideoMode  = (comboBox_page3_datamode3.SelectedIndex.Equals(0) ? "MODE1" : "MODE2"),
				VideoBitRate    = comboBox_page3_datarate3.Text.Equals(CText.IDS_MAXBRATE_UNLIMITED) ? "UNLIMITED" : comboBox_page3_datarate3.Text,
				VideoBitRateAvg = comboBox_page3_avgdatarate3.Text,
				VideoQuality    = comboBox_page3_quality3.Text,
				VideoGop        = gop
			};
		}

		/// <summary>
		/// Enable is 1 or 0 from the enable button. Sensitivity index 0 maps to "HIGH" and any
		/// other index to "LOW". Volume is the selected index plus one, so index 0 gives 1 and no
		/// selection (-1) gives 0.
		/// </summary>
		private AudioFormat LoadPage3Audio()
		{
			return new AudioFormat
			{
				Enable = (radioButton_page3_audio_e.Checked) ? 1 : 0,
				Mode   = (radioButton_page3_audio_sen.SelectedIndex.Equals(0) ? "HIGH" : "LOW"),
				Volume = radioButton_page3_audio_vol.SelectedIndex + 1
			};
		}
		#endregion

		#region Page4
		/// <summary>
		/// Returns one [cgi, command, file path] list per grid row that is ticked and has a CGI and
		/// a command, in grid row order. Returns an empty list when no row qualifies.
		/// </summary>
		private static List<List<string>> LoadUrlCmd()
		{
			var array = new List<List<string>>();

			for (var i = 0; i < CDataGridView.XUrl.Rows.Count; i++)
			{
				var row = CDataGridView.XUrl.Rows[i];
				// A null DEVICE_SELECT cell counts as unticked, so the row is skipped.
				if (!(bool)(row.Cells["DEVICE_SELECT"].Value ?? false)) continue;
				var cgiValue = row.Cells["URL_CGI"].Value;
				if (cgiValue == null) continue;
				var cgi = cgiValue.ToString();
				var cmdValue = row.Cells["URL_CMD"].Value;
				if (cmdValue == null) continue;
				var cmd = cmdValue.ToString();
				// The file path is optional; a null cell becomes an empty string rather than
				// excluding the row.
				var fpn = row.Cells["URL_FILEPATH"].Value?.ToString() ?? "";
				var url = new List<string>{cgi,cmd,fpn};
				// Rows with blank CGI or command text are dropped here, after the null checks
				// above.
				if (cgi.Equals(string.Empty) || cmd.Equals(string.Empty)) continue;
				array.Add(url);
			}
			return array;
		}
		#endregion
		#region Help
		/// <summary>
		/// Centres the help form over the main form: with the main form at X 100 and width 800, a
		/// 400-wide help form gets X = 100 + 400 - 200 = 300. Each click creates and shows a new
		/// non-modal instance.
		/// </summary>
		private void pictureBox10_Click(object sender, EventArgs e)
		{
			var monHelp = new MotionHelp();
			Console.WriteLine(@"OpenForm {0}", monHelp.Name);
			monHelp.Location = new Point(CForm.Main.Location.X + CForm.Main.Size.Width / 2 - monHelp.Width / 2,
			                             CForm.Main.Location.Y + CForm.Main.Size.Height / 2 - monHelp.Height / 2);
			monHelp.Show();
		}

		/// <summary>
		/// Tab control that answers the adjust-rect message itself outside design mode.
		/// </summary>
		private class CustomTabControl : TabControl
		{
			private const int TCM_ADJUSTRECT = 0x1328;

			protected override void WndProc(ref Message m)
			{
				if (m.Msg == TCM_ADJUSTRECT && !DesignMode)
				{
					// Returning 1 without calling the base handler skips the default rectangle
					// adjustment. Any other message, or any message in the designer, goes through
					// the normal processing.
					m.Result = (IntPtr)1;
				}
				else
					base.WndProc(ref m);
			}
		}

		/// <summary>
		/// Shows the pressed help image while the pointer is over the icon; leaving the icon
		/// restores the normal image.
		/// </summary>
		private void pictureBox10_MouseEnter(object sender, EventArgs e)
		{
			pictureBox10.Image = Resources.Help_Down;
		}

		private void pictureBox10_MouseLeave(object sender, EventArgs e)
		{
			pictureBox10.Image = Resources.Help;
		}

		/// <summary>
		/// Same centring and new-instance behaviour as the other help icon, for the URL help form.
		/// </summary>
		private void pictureBox12_Click(object sender, EventArgs e)
		{
			var urlHelp = new UrlHelp();
			Console.WriteLine(@"OpenForm {0}", urlHelp.Name);
			urlHelp.Location = new Point(CForm.Main.Location.X + CForm.Main.Size.Width / 2 - urlHelp.Width / 2,
			                             CForm.Main.Location.Y + CForm.Main.Size.Height / 2 - urlHelp.Height / 2);
			urlHelp.Show();
		}

		private void pictureBox12_MouseEnter(object sender, EventArgs e)
		{
			pictureBox12.Image = Resources.Help_Down;
		}
		#endregion
		#region Page1
		/// <summary>
		/// Rebuilds the week combo when the type changes. Index 0 lists four ordinal date entries
		/// and shows the day combo, with the time combo at X 354. Any other index lists days "01"
		/// to "31" and hides the day combo, with the time combo moved left to X 244.
		/// </summary>
		private void comboBox_saving_e_type_SelectedIndexChanged(object sender, EventArgs e)
		{
			comboBox_saving_e_week.Items.Clear();

			comboBox_saving_e_day.Visible = comboBox_saving_e_type.SelectedIndex.Equals(0);
			if (comboBox_saving_e_type.SelectedIndex.Equals(0))
			{
				comboBox_saving_e_week.Items.Add(CText.SELECT_DATE_TIME_FIRST);
				comboBox_saving_e_week.Items.Add(CText.SELECT_DATE_TIME_SECOND);
				comboBox_saving_e_week.Items.Add(CText.SELECT_DATE_TIME_THIRD);
				comboBox_saving_e_week.Items.Add(CText.SELECT_DATE_TIME_LAST);
				comboBox_saving_e_day.Visible = true;

				comboBox_saving_e_time.Location = new Point(354, 31);
			}
			else
			{
				for (var i = 1; i <= 31; i++)
				{
					// The "{0:00}" format pads to two digits, so 5 becomes "05".
					comboBox_saving_e_week.Items.Add(string.Format("{0:00}", i));
				}
				comboBox_saving_e_day.Visible = false;

				comboBox_saving_e_time.Location = new Point(244, 31);
			}
			// Safe in both branches because each one adds at least four items before the first is
			// selected.
			comboBox_saving_e_week.SelectedIndex = 0;
		}
		#endregion

		/// <summary>
		/// The label and the checkbox picture both call Page1Enable, so clicking either has the
		/// same effect.
		/// </summary>
		private void label_page1_checkmsg_Click(object sender, EventArgs e)
		{
			Page1Enable();
		}

		private void pictureBox_page1_checkbox_Click(object sender, EventArgs e)
		{
			Page1Enable();
		}
		#endregion

		/// <summary>
		/// Static field, created once and shared by every Setting instance instead of one dialog
		/// per form.
		/// </summary>
		public static OpenFileDialog OpenFileDialog1 = new OpenFileDialog();
	}
}
