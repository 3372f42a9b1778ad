/*
 * Prepares the Setting form in three steps. Set stores the form's controls in static members of
 * shared holder classes (CComboBox, CPictureBox, CTextBox, CDataGridView, CDateTimePicker) and
 * sets the accent colours. SetText puts CText captions on the controls, fills the option lists
 * with their defaults, and then replaces those defaults with any values LoadSave returns for
 * date/time, motion, video, audio and URL commands. SetEvent attaches the paint, hover, press and
 * click handlers. Set must run before SetText and SetEvent, because both read CDataGridView.XUrl
 * and CPictureBox.SettingConfirm, which only Set assigns.
 */
#region

using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using IP_Utility.Design;
using IP_Utility.Function;
using IP_Utility.Parameter;
using IP_Utility.Properties;

#endregion

namespace IP_Utility.XForm
{
    public partial class Setting : Form
    {
        /// <summary>
        /// Copies control references into static holder members so that code outside this form can
        /// reach them through those holders. It also turns on double buffering and applies the
        /// accent colour.
        /// </summary>
        private void Set()
        {
            // DoubleBuffered is protected on Control, so it is switched on through reflection (see
            // SetDoubleBuffered). This cuts flicker when the tab control and the two layout panels
            // repaint.
            SetDoubleBuffered(tabControl1);
            SetDoubleBuffered(tableLayoutPanel_page1_t1);
            SetDoubleBuffered(tableLayoutPanel_timesaving);

            //--Common Setting
            label_page1_title.ForeColor = CColor.GyBule;
            // Every page uses the same CColor.GyBule accent: as text colour on the titles and as
            // background on the line labels below.
            label_page2_title.ForeColor = CColor.GyBule;
            label_page3_title.ForeColor = CColor.GyBule;
            label_page4_title.ForeColor = CColor.GyBule;
            // The line labels only show their BackColor, which makes them work as coloured
            // separator rules.
            label_page1_line.BackColor = CColor.GyBule;
            label_page2_line.BackColor = CColor.GyBule;
            label_page3_line.BackColor = CColor.GyBule;
            label_page4_line.BackColor = CColor.GyBule;
            
            //--Page1 TimeSaving Setting
            CPictureBox.SettingPage1TimeSaving = pictureBox_page1_timesaving;

            // The sync-cycle combo, the two date/time pickers and the zone combo are published
            // here. SetText later fills the same controls from the saved date/time record.
            CComboBox.SntpUpdate = comboBox_cycle;
            CDateTimePicker.Date = dateTimePicker1;
            CDateTimePicker.Time = dateTimePicker2;
            CComboBox.TimeZone = comboBox_zone;

            // Daylight-saving start (S) and end (E) each have five combos: type, month, week, day
            // and time. SetText sets the first four by index and the time by text.
            CComboBox.TimeSavingSType = comboBox_saving_s_type;
            CComboBox.TimeSavingSMon = comboBox_saving_s_mon;
            CComboBox.TimeSavingSWeek = comboBox_saving_s_week;
            CComboBox.TimeSavingSDay = comboBox_saving_s_day;
            CComboBox.TimeSavingSTime = comboBox_saving_s_time;
            CComboBox.TimeSavingEType = comboBox_saving_e_type;
            CComboBox.TimeSavingEMon = comboBox_saving_e_mon;
            CComboBox.TimeSavingEWeek = comboBox_saving_e_week;
            CComboBox.TimeSavingEDay = comboBox_saving_e_day;
            CComboBox.TimeSavingETime = comboBox_saving_e_time;

            // These are the four tab header boxes. SetEvent gives all of them the same
            // pictureBox1_Paint handler.
            CPictureBox.SettingPage1 = pictureBox1;
            CPictureBox.SettingPage2 = pictureBox2;
            CPictureBox.SettingPage3 = pictureBox3;
            CPictureBox.SettingPage4 = pictureBox4;

            // This must be assigned before SetEvent subscribes through CPictureBox.SettingConfirm,
            // or that subscription hits a null reference.
            CPictureBox.SettingConfirm = SettingConfirm;

            //--Setting Init
            CStatus.SettingPage1 = true;

            // SetText reads the "URL_CMD" column through this holder and SetEvent subscribes grid
            // events through it, so it has to be set here first.
            CDataGridView.XUrl = dataGridView_url;

            // The page-4 CGI combo and command text box are exposed for the URL command feature.
            CComboBox.XUrlCgi = comboBox_page4_cgi;
            CTextBox.XUrlCmd = textBox_page4_url;

            CTextBox.DIp1 = textBox_ip;

            // Runs last, after every holder above has been assigned.
            SettingDateTime.Set();
        }

        /// <summary>
        /// Builds each page the same way: captions first, then option lists with default
        /// selections, then saved values from LoadSave on top. A loader that returns null leaves
        /// that page at its defaults.
        /// </summary>
        private void SetText()
        {
            //--Page 1
            label_page1_title.Text = CText.IDS_UI_DT_TITLE;
            label_page1_checkmsg.Text = CText.IDC_CHK_DT_ENABLE;
            radioButtonTimeAuto.Text = CText.IDC_RA_SERVER;
            radioButtonTimeManual.Text = CText.IDC_RA_MANUAL;
            radioButtonTimeLocal.Text = CText.IDC_RA_LOCALTIME;
            label_page1_timesaving.Text = CText.IDC_CHK_DLS;

            // These captions are the server-mode texts. The manual branch below replaces them with
            // date and time captions.
            label_timea.Text = CText.IDS_UI_DT_IP;
            label_timeb.Text = CText.IDS_UI_DT_SYNC;
            label_page1_timezone.Text = CText.IDS_UI_DT_ZONE;
            label_page1_saving1.Text = CText.IDS_UI_DT_STIME;
            label_page1_saving2.Text = CText.IDS_UI_DT_ETIME;
            
            // A null record skips all of page 1's saved state and only sets the time-server flag
            // in the else branch.
            var dateTime = LoadSave.LoadDateTime();
            if (dateTime != null)
            {
                // The stored numbers are used directly as SelectedIndex values. Any value outside
                // a combo's item range throws ArgumentOutOfRangeException. Start and end times are
                // applied through Text instead.
                comboBox_saving_s_type.SelectedIndex = dateTime.StartType;
                comboBox_saving_s_mon.SelectedIndex = dateTime.StartMonth;
                comboBox_saving_s_week.SelectedIndex = dateTime.StartWeek;
                comboBox_saving_s_time.Text = dateTime.StartTime;
                comboBox_saving_s_day.SelectedIndex = dateTime.StartDay;
                comboBox_saving_e_type.SelectedIndex = dateTime.EndType;
                comboBox_saving_e_mon.SelectedIndex = dateTime.EndMonth;
                comboBox_saving_e_week.SelectedIndex = dateTime.EndWeek;
                comboBox_saving_e_time.Text = dateTime.EndTime;
                comboBox_saving_e_day.SelectedIndex = dateTime.EndDay;

                // One Saving flag drives three things: the check image, the panel's visibility
                // and, through the chained assignment, CStatus.TimeSaving.
                pictureBox_page1_timesaving.Image = dateTime.Saving ? Resources.Check : Resources.UnCheck;
                tableLayoutPanel_timesaving.Visible = CStatus.TimeSaving = dateTime.Saving;

                if (dateTime.TimeServer)
                {
                    textBox_ip.Text = dateTime.ServerOrDate;
                    // PeriodOrTime is looked up by position in this fixed list. For example,
                    // "3600" gives index 1 and "86400" gives index 4. A string not in the list
                    // gives -1, which clears the combo's selection.
                    comboBox_cycle.SelectedIndex = Array.IndexOf(new[] { "300", "3600", "21600", "43200", "86400" }, dateTime.PeriodOrTime);

                    // Server mode shows the server panel and the cycle combo and hides both manual
                    // panels. The manual branch does the reverse.
                    panel_timeserver.Visible = true;
                    comboBox_cycle.Visible = true;
                    panel_timemanual.Visible = false;
                    panel_timemanualb.Visible = false;

                    // Restores the server captions here because the manual branch may have changed
                    // them.
                    label_timea.Text = CText.IDS_UI_DT_IP;
                    label_timeb.Text = CText.IDS_UI_DT_SYNC;

                    CStatus.TimeServer = true;
                }
                else
                {
                    int month;
                    // In manual mode ServerOrDate is read as fixed-width digits: characters 0–1
                    // are the month, 2–3 the day and 4–7 the year. A string shorter than 8
                    // characters makes Substring throw. A failed TryParse leaves 0, and a month or
                    // day of 0 makes the DateTime constructor throw.
                    int.TryParse(dateTime.ServerOrDate.Substring(0, 2), out month);
                    int day;
                    int.TryParse(dateTime.ServerOrDate.Substring(2, 2), out day);
                    int year;
                    int.TryParse(dateTime.ServerOrDate.Substring(4, 4), out year);
                    dateTimePicker1.Value = new DateTime(year, month, day);

                    int hour;
                    // PeriodOrTime is read as HH?MM?SS with separators at positions 2 and 5. For
                    // example, "08:30:15" gives 8, 30 and 15.
                    int.TryParse(dateTime.PeriodOrTime.Substring(0, 2), out hour);
                    int minute;
                    int.TryParse(dateTime.PeriodOrTime.Substring(3, 2), out minute);
                    int second;
                    int.TryParse(dateTime.PeriodOrTime.Substring(6, 2), out second);
                    // The time picker reuses the parsed year, month and day so that its date part
                    // matches the date picker.
                    dateTimePicker2.Value = new DateTime(year, month, day, hour, minute, second);

                    panel_timeserver.Visible = false;
                    comboBox_cycle.Visible = false;
                    panel_timemanual.Visible = true;
                    panel_timemanualb.Visible = true;

                    // Both manual panels are moved to the same point, (21, 10), inside their
                    // containers.
                    panel_timemanual.Location = new Point(21, 10);
                    panel_timemanualb.Location = new Point(21, 10);

                    // Replaces the IP/sync captions with date/time captions to match the manual
                    // panels now on screen.
                    label_timea.Text = CText.IDS_UI_DT_DATE;
                    label_timeb.Text = CText.IDS_UI_DT_TIME;

                    CStatus.TimeServer = false;
                }
                // Only the Auto and Manual radios follow the saved mode. The Local radio is not
                // changed here.
                radioButtonTimeAuto.Checked = dateTime.TimeServer;
                radioButtonTimeManual.Checked = !dateTime.TimeServer;

                // Selects the zone item whose Value.Id equals the saved ZoneId. If several items
                // match, the last one ends up selected. If none match, the current selection
                // stays.
                foreach (var item in comboBox_zone.Items.Cast<G.ComboboxItem>().Where(item => item.Value.Id == dateTime.ZoneId))
                    comboBox_zone.SelectedItem = item;
            }
            else
            {
                // With no saved record, only the server-mode flag is set. The panels keep whatever
                // state they started with.
                CStatus.TimeServer = true;
            }

            //--Page 2
            label_page2_title.Text = CText.IDS_UI_MT_TITLE;
            label_page2_checkmsg.Text = CText.IDC_CHK_MT_ENABLE;
            label_page2_area.Text = CText.IDS_UI_MT_REGION;
            label_page2_rule.Text = CText.IDS_UI_MT_SIZE;
            label_page2_sen.Text = CText.IDS_UI_MT_SENSITIVE;
            label_page2_sec.Text = CText.IDS_UI_MT_TM;
            label_page_ratio.Text = CText.IDS_UI_MT_TH;

            // All three motion regions use the same captions for their full-area and keep-size
            // radios.
            radioButtonMontionAll1.Text = CText.IDC_RA_FULL1;
            radioButtonMontionAll2.Text = CText.IDC_RA_FULL1;
            radioButtonMontionAll3.Text = CText.IDC_RA_FULL1;
            radioButtonMontionB1.Text = CText.IDC_BT_KEEPSIZE1;
            radioButtonMontionB2.Text = CText.IDC_BT_KEEPSIZE1;
            radioButtonMontionB3.Text = CText.IDC_BT_KEEPSIZE1;

            // The lists start at 0, so each item's index equals its value: index 70 holds 70. This
            // lets saved numbers be used directly as indices further down.
            for (var i = 0; i <= 100; i++)
            {
                comboBox_montionSen1.Items.Add(i);
                comboBox_montionSen2.Items.Add(i);
                comboBox_montionSen3.Items.Add(i);
                comboBox_montionR1.Items.Add(i);
                comboBox_montionR2.Items.Add(i);
                comboBox_montionR3.Items.Add(i);
            }
            // Seconds run from 0 to 300, again with index equal to value.
            for (var i = 0; i <= 300; i++)
            {
                comboBox_montionSec1.Items.Add(i);
                comboBox_montionSec2.Items.Add(i);
                comboBox_montionSec3.Items.Add(i);
            }

            // These defaults (sensitivity 70, size 10, seconds 1) stay in place when LoadMotion
            // returns null.
            comboBox_montionSen1.SelectedIndex = 70;
            comboBox_montionSen2.SelectedIndex = 70;
            comboBox_montionSen3.SelectedIndex = 70;

            comboBox_montionR1.SelectedIndex = 10;
            comboBox_montionR2.SelectedIndex = 10;
            comboBox_montionR3.SelectedIndex = 10;

            comboBox_montionSec1.SelectedIndex = 1;
            comboBox_montionSec2.SelectedIndex = 1;
            comboBox_montionSec3.SelectedIndex = 1;

            // Each of the three regions is applied the same way from its own Region1–Region3
            // record.
            var motion = LoadSave.LoadMotion();
            if (motion != null)
            {
                // A region counts as enabled only when Enable equals 1. Any other value shows the
                // unchecked image and stores false in CStatus.
                pictureBoxMotionC1.Image = motion.Region1.Enable.Equals(1) ? Resources.Check : Resources.UnCheck;
                CStatus.Motion1 = motion.Region1.Enable.Equals(1);

                pictureBoxMotionC2.Image = motion.Region2.Enable.Equals(1) ? Resources.Check : Resources.UnCheck;
                CStatus.Motion2 = motion.Region2.Enable.Equals(1);

                pictureBoxMotionC3.Image = motion.Region3.Enable.Equals(1) ? Resources.Check : Resources.UnCheck;
                CStatus.Motion3 = motion.Region3.Enable.Equals(1);

                // Each region has three radios. AllV selects the full-area radio, Old selects the
                // keep-size (B) radio, and when both are false the C radio is selected.
                radioButtonMontionAll1.Checked = motion.Region1.AllV;
                radioButtonMontionAll2.Checked = motion.Region2.AllV;
                radioButtonMontionAll3.Checked = motion.Region3.AllV;

                radioButtonMontionC1.Checked = !motion.Region1.AllV && !motion.Region1.Old;
                radioButtonMontionC2.Checked = !motion.Region2.AllV && !motion.Region2.Old;
                radioButtonMontionC3.Checked = !motion.Region3.AllV && !motion.Region3.Old;

                radioButtonMontionB1.Checked = motion.Region1.Old;
                radioButtonMontionB2.Checked = motion.Region2.Old;
                radioButtonMontionB3.Checked = motion.Region3.Old;

                // Sen, Sec and Size are used as indices directly because index equals value. A Sen
                // or Size above 100, or a Sec above 300, throws.
                comboBox_montionSen1.SelectedIndex = motion.Region1.Sen;
                comboBox_montionSen2.SelectedIndex = motion.Region2.Sen;
                comboBox_montionSen3.SelectedIndex = motion.Region3.Sen;

                comboBox_montionSec1.SelectedIndex = motion.Region1.Sec;
                comboBox_montionSec2.SelectedIndex = motion.Region2.Sec;
                comboBox_montionSec3.SelectedIndex = motion.Region3.Sec;

                comboBox_montionR1.SelectedIndex = motion.Region1.Size;
                comboBox_montionR2.SelectedIndex = motion.Region2.Size;
                comboBox_montionR3.SelectedIndex = motion.Region3.Size;

                // Region corner coordinates (start X/Y and end X/Y) are shown as plain text.
                textBoxMotionSX1.Text = motion.Region1.Sx.ToString();
                textBoxMotionSX2.Text = motion.Region2.Sx.ToString();
                textBoxMotionSX3.Text = motion.Region3.Sx.ToString();
                textBoxMotionSY1.Text = motion.Region1.Sy.ToString();
                textBoxMotionSY2.Text = motion.Region2.Sy.ToString();
                textBoxMotionSY3.Text = motion.Region3.Sy.ToString();
                textBoxMotionEX1.Text = motion.Region1.Ex.ToString();
                textBoxMotionEX2.Text = motion.Region2.Ex.ToString();
                textBoxMotionEX3.Text = motion.Region3.Ex.ToString();
                textBoxMotionEY1.Text = motion.Region1.Ey.ToString();
                textBoxMotionEY2.Text = motion.Region2.Ey.ToString();
                textBoxMotionEY3.Text = motion.Region3.Ey.ToString();
            }

            //--Page 3
            label_page3_title.Text = CText.IDS_UI_AV_TITLE;
            label_page3_checkmsg.Text = CText.IDC_CHK_VA_ENABLE;
            label_page3_field1.Text = CText.IDS_UI_AV_STREAM;
            label_page3_field2.Text = CText.IDS_UI_AV_STREAMSET;
            label_page3_field3.Text = CText.IDS_UI_AV_ENCODER;
            label_page3_field4.Text = CText.IDS_UI_AV_RESOLUTION;
            label_page3_field5.Text = CText.IDS_UI_AV_FRATE;
            label_page3_field6.Text = CText.IDS_UI_AV_BMODE;
            label_page3_field7.Text = CText.IDS_UI_AV_MAXBRATE;
            label_page3_field8.Text = CText.IDS_UI_AV_BRATE;
            label_page3_field9.Text = CText.IDS_UI_AV_QUALITY;
            label_page3_field10.Text = CText.IDS_UI_AV_GOP;
            label_page3_field11.Text = CText.IDS_UI_AV_ASTATE;
            label_page3_field12.Text = CText.IDS_UI_AV_ASENSITIVE;
            label_page3_field13.Text = CText.IDS_UI_AV_AVOLUME;

            // The per-stream labels append 1, 2 and 3 to the shared stream caption.
            label_page3_field14.Text = CText.IDS_UI_AV_STREAM + @" 1";
            label_page3_field15.Text = CText.IDS_UI_AV_STREAM + @" 2";
            label_page3_field16.Text = CText.IDS_UI_AV_STREAM + @" 3";

            radioButton_page3_stream1.Text = CText.IDC_RA_SINGLE;
            radioButton_page3_stream2.Text = CText.IDC_RA_DUAL;
            radioButton_page3_stream3.Text = CText.IDC_RA_TRIPLE;

            // All three streams get the same encoder list and default to its first entry.
            var encoders = new[] { "H264", "H265", "MPEG4", "MJPEG" };
            foreach (var encoder in encoders)
            {
                comboBox_page3_encoder1.Items.Add(encoder);
                comboBox_page3_encoder2.Items.Add(encoder);
                comboBox_page3_encoder3.Items.Add(encoder);
            }
            comboBox_page3_encoder1.SelectedIndex = 0;
            comboBox_page3_encoder2.SelectedIndex = 0;
            comboBox_page3_encoder3.SelectedIndex = 0;

            // The first resolution entry is the localised maximum label, which makes it the
            // default at index 0.
            var resolutions = new[] { CText.IDS_VAL_MAX, "1080P", "720P", "D1", "VGA", "CIF", "QVGA" };
            foreach (var resolution in resolutions)
            {
                comboBox_page3_resolution1.Items.Add(resolution);
                comboBox_page3_resolution2.Items.Add(resolution);
                comboBox_page3_resolution3.Items.Add(resolution);
            }
            comboBox_page3_resolution1.SelectedIndex = 0;
            comboBox_page3_resolution2.SelectedIndex = 0;
            comboBox_page3_resolution3.SelectedIndex = 0;

            // The frame-rate list mixes three localised relative entries with two literal values.
            var frameRates = new[] { CText.IDS_VAL_MAX, CText.IDS_VAL_HALF, CText.IDS_VAL_QUARTER, "2", "1" };
            foreach (var frameRate in frameRates)
            {
                comboBox_page3_fps1.Items.Add(frameRate);
                comboBox_page3_fps2.Items.Add(frameRate);
                comboBox_page3_fps3.Items.Add(frameRate);
            }
            comboBox_page3_fps1.SelectedIndex = 0;
            comboBox_page3_fps2.SelectedIndex = 0;
            comboBox_page3_fps3.SelectedIndex = 0;

            var dataModes = new[] { CText.IDS_VAL_CONSTANT, CText.IDS_VAL_VARIABLE };
            foreach (var dataMode in dataModes)
            {
                comboBox_page3_datamode1.Items.Add(dataMode);
                comboBox_page3_datamode2.Items.Add(dataMode);
                comboBox_page3_datamode3.Items.Add(dataMode);
            }
            comboBox_page3_datamode1.SelectedIndex = 0;
            comboBox_page3_datamode2.SelectedIndex = 0;
            comboBox_page3_datamode3.SelectedIndex = 0;

            // The maximum-rate combos get an extra "unlimited" entry ahead of the shared rates,
            // but the average-rate combos do not. So the same index means different rates: index 4
            // is "4.5M" in a maximum combo and "4M" in an average combo.
            var bitRates = new[] { "6M", "5.5M", "5M", "4.5M", "4M", "3.5M", "3M", "2.5M", "2M", "1.5M", "1.2M", "1M", "750K", "500K", "384K", "256K", "128K", "56K", "28K" };
            comboBox_page3_datarate1.Items.Add(CText.IDS_MAXBRATE_UNLIMITED);
            comboBox_page3_datarate2.Items.Add(CText.IDS_MAXBRATE_UNLIMITED);
            comboBox_page3_datarate3.Items.Add(CText.IDS_MAXBRATE_UNLIMITED);
            foreach (var bitRate in bitRates)
            {
                comboBox_page3_datarate1.Items.Add(bitRate);
                comboBox_page3_datarate2.Items.Add(bitRate);
                comboBox_page3_datarate3.Items.Add(bitRate);

                comboBox_page3_avgdatarate1.Items.Add(bitRate);
                comboBox_page3_avgdatarate2.Items.Add(bitRate);
                comboBox_page3_avgdatarate3.Items.Add(bitRate);
            }
            comboBox_page3_datarate1.SelectedIndex = 0;
            comboBox_page3_datarate2.SelectedIndex = 0;
            comboBox_page3_datarate3.SelectedIndex = 0;

            // Index 4 in the average lists, which have no leading entry, selects "4M".
            comboBox_page3_avgdatarate1.SelectedIndex = 4;
            comboBox_page3_avgdatarate2.SelectedIndex = 4;
            comboBox_page3_avgdatarate3.SelectedIndex = 4;

            comboBox_page3_quality1.Items.Clear();
            foreach (var quality in Quality)
            {
                comboBox_page3_quality1.Items.Add(quality);
                comboBox_page3_quality2.Items.Add(quality);
                comboBox_page3_quality3.Items.Add(quality);
            }
            comboBox_page3_quality1.SelectedIndex = 0;
            comboBox_page3_quality2.SelectedIndex = 0;
            comboBox_page3_quality3.SelectedIndex = 0;

            // Volume runs from 1 to 100, so the index is one less than the value. Index 69 selects
            // 70.
            for (var i = 1; i <= 100; i++) radioButton_page3_audio_vol.Items.Add(i);
            radioButton_page3_audio_vol.SelectedIndex = 69;

            for (var i = 1; i <= 5; i++)
            {
                comboBox_page3_gop1.Items.Add(i);
                comboBox_page3_gop2.Items.Add(i);
                comboBox_page3_gop3.Items.Add(i);
            }
            comboBox_page3_gop1.SelectedIndex = 2;
            comboBox_page3_gop2.SelectedIndex = 2;
            comboBox_page3_gop3.SelectedIndex = 2;

            radioButton_page3_audio_s.Text = CText.IDC_RA_AUDIO_DISABLE;
            radioButton_page3_audio_e.Text = CText.IDC_RA_AUDIO_ENABLE;

            radioButton_page3_audio_sen.Items.Add(CText.IDS_AUDIO_HIGH);
            radioButton_page3_audio_sen.Items.Add(CText.IDS_AUDIO_LOW);
            radioButton_page3_audio_sen.SelectedIndex = 0;

            // All three video records and the audio record are loaded before any are applied. The
            // video block is guarded by stream1 alone and reads stream2 and stream3 inside it.
            var stream1 = LoadSave.LoadVideo(1);
            var stream2 = LoadSave.LoadVideo(2);
            var stream3 = LoadSave.LoadVideo(3);
            var audio = LoadSave.LoadAudio();
            if (stream1 != null)
            {
                // Dual is checked when stream 2's StreamNum is non-zero, and triple when stream
                // 3's is. The single radio is not set here.
                radioButton_page3_stream2.Checked = !stream2.StreamNum.Equals(0);
                radioButton_page3_stream3.Checked = !stream3.StreamNum.Equals(0);

                // Setting Text selects the item whose text matches the saved string.
                comboBox_page3_encoder1.Text = stream1.Encoder;
                comboBox_page3_encoder2.Text = stream2.Encoder;
                comboBox_page3_encoder3.Text = stream3.Encoder;

                Console.WriteLine(@"{0}-{1}-{2}", stream1.Resolution, stream2.Resolution, stream3.Resolution);
                // The resolution values are written to the console for tracing. A null resolution
                // falls back to the first entry, the localised maximum.
                if (stream1.Resolution != null)
                    comboBox_page3_resolution1.Text = stream1.Resolution;
                else
                    comboBox_page3_resolution1.SelectedIndex = 0;
                if (stream2.Resolution != null)
                    comboBox_page3_resolution2.Text = stream2.Resolution;
                else
                    comboBox_page3_resolution2.SelectedIndex = 0;
                if (stream3.Resolution != null)
                    comboBox_page3_resolution3.Text = stream3.Resolution;
                else
                    comboBox_page3_resolution3.SelectedIndex = 0;

                comboBox_page3_fps1.Text = stream1.Fps;
                comboBox_page3_fps2.Text = stream2.Fps;
                comboBox_page3_fps3.Text = stream3.Fps;

                // Only the exact string "MODE1" selects the constant mode (index 0). Anything
                // else, including null, selects variable.
                comboBox_page3_datamode1.SelectedIndex = stream1.VideoMode == @"MODE1" ? 0 : 1;
                comboBox_page3_datamode2.SelectedIndex = stream2.VideoMode == @"MODE1" ? 0 : 1;
                comboBox_page3_datamode3.SelectedIndex = stream3.VideoMode == @"MODE1" ? 0 : 1;

                // Saved rates are matched by text, so a saved "4M" selects that entry in whichever
                // list it appears.
                comboBox_page3_datarate1.Text = stream1.VideoBitRate;
                comboBox_page3_datarate2.Text = stream2.VideoBitRate;
                comboBox_page3_datarate3.Text = stream3.VideoBitRate;

                comboBox_page3_avgdatarate1.Text = stream1.VideoBitRateAvg;
                comboBox_page3_avgdatarate2.Text = stream2.VideoBitRateAvg;
                comboBox_page3_avgdatarate3.Text = stream3.VideoBitRateAvg;

                comboBox_page3_quality1.Text = stream1.VideoQuality;
                comboBox_page3_quality2.Text = stream2.VideoQuality;
                comboBox_page3_quality3.Text = stream3.VideoQuality;

                // VideoGop is stored as 1–5 and mapped to indices 0–4, so a stored 3 selects index
                // 2. A stored 0 or anything above 5 throws.
                comboBox_page3_gop1.SelectedIndex = stream1.VideoGop - 1;
                comboBox_page3_gop2.SelectedIndex = stream2.VideoGop - 1;
                comboBox_page3_gop3.SelectedIndex = stream3.VideoGop - 1;
            }
            if (audio != null)
            {
                // Only the enable radio is set, and only when Enable equals 1. The disable radio
                // is not touched here.
                radioButton_page3_audio_e.Checked = audio.Enable.Equals(1);

                // "HIGH" selects index 0. Any other mode string selects Low.
                radioButton_page3_audio_sen.SelectedIndex = audio.Mode == @"HIGH" ? 0 : 1;

                // SelectedItem finds its match with Equals against the boxed ints added above, so
                // the selection only changes when Volume is an equal int.
                radioButton_page3_audio_vol.SelectedItem = audio.Volume;
            }

            //--Page 4
            label_page4_title.Text = CText.IDS_UI_URL_TITLE;
            label_page4_checkmsg.Text = CText.IDC_CHK_URL_ENABLE;
            label_page4_field1.Text = CText.IDS_UI_URL_CGI;
            label_page4_field2.Text = CText.IDS_UI_URL_COMMAND;

            // A lookup by column name returns null when no column has that name. In that case the
            // header is left unchanged.
            var urlCmdColumn = CDataGridView.XUrl.Columns["URL_CMD"];
            if (urlCmdColumn != null) urlCmdColumn.HeaderText = CText.IDS_UI_URL_COMMAND;

            foreach (var cgi in Cgi)
                comboBox_page4_cgi.Items.Add(cgi);
            // Selects the first CGI entry. If Cgi is empty, setting index 0 throws.
            comboBox_page4_cgi.SelectedIndex = 0;

            // Loads the saved URL commands once the grid header and CGI list are ready.
            LoadSave.XUrlCmdLoad();
        }

        /// <summary>
        /// Subscribes handlers with +=, so calling this twice would make every handler fire twice.
        /// </summary>
        private void SetEvent()
        {
            // All four tab header boxes share one paint handler.
            pictureBox1.Paint += pictureBox1_Paint;
            pictureBox2.Paint += pictureBox1_Paint;
            pictureBox3.Paint += pictureBox1_Paint;
            pictureBox4.Paint += pictureBox1_Paint;

            // Each tab page draws its own accent-coloured border through TabBoardColor.
            tabPage1.Paint += TabBoardColor;
            tabPage2.Paint += TabBoardColor;
            tabPage3.Paint += TabBoardColor;
            tabPage4.Paint += TabBoardColor;

            // The four page check-message labels and the daylight-saving label share the same
            // hover handlers.
            label_page1_checkmsg.MouseEnter += label1_MouseEnter;
            label_page1_checkmsg.MouseLeave += label1_MouseLeave;
            label_page2_checkmsg.MouseEnter += label1_MouseEnter;
            label_page2_checkmsg.MouseLeave += label1_MouseLeave;
            label_page3_checkmsg.MouseEnter += label1_MouseEnter;
            label_page3_checkmsg.MouseLeave += label1_MouseLeave;
            label_page4_checkmsg.MouseEnter += label1_MouseEnter;
            label_page4_checkmsg.MouseLeave += label1_MouseLeave;
            label_page1_timesaving.MouseEnter += label1_MouseEnter;
            label_page1_timesaving.MouseLeave += label1_MouseLeave;

            // Only the Auto and Manual time radios get hover handlers. The Local radio gets none.
            radioButtonTimeAuto.MouseEnter += radioButton_MouseEnter;
            radioButtonTimeAuto.MouseLeave += radioButton_MouseLeave;
            radioButtonTimeManual.MouseEnter += radioButton_MouseEnter;
            radioButtonTimeManual.MouseLeave += radioButton_MouseLeave;

            // The confirm box gets the shared DoEvent paint, hover and press handlers.
            CPictureBox.SettingConfirm.Paint += DoEvent.PictureBoxPaint;
            CPictureBox.SettingConfirm.MouseEnter += DoEvent.PictureBoxMouseEnter;
            CPictureBox.SettingConfirm.MouseLeave += DoEvent.PictureBoxMouseLeave;
            CPictureBox.SettingConfirm.MouseDown += DoEvent.PictureBoxMouseDown;
            CPictureBox.SettingConfirm.MouseUp += DoEvent.PictureBoxMouseUp;

            //XUrl
            DoDraw.AddHeaderCheckBox(CPictureBox.XUrl);

            // The URL grid gets cell painting, click and mouse-tracking handlers from DoEvent.
            CDataGridView.XUrl.CellPainting += DoEvent.DViewCellPainting;
            CDataGridView.XUrl.CellClick += DoEvent.DViewCellClick;
            CDataGridView.XUrl.MouseLeave += DoEvent.DViewMouseLeave;
            CDataGridView.XUrl.MouseMove += DoEvent.DViewMouseMove;

            // The add box is published here in SetEvent, not in Set, and gets its handlers right
            // away. Clicking it runs SettingURLCommand.UrlAdd.
            CPictureBox.XUrlAdd = pictureBox_url_add;
            CPictureBox.XUrlAdd.Paint += DoEvent.PictureBoxPaint;
            CPictureBox.XUrlAdd.MouseEnter += DoEvent.PictureBoxMouseEnter;
            CPictureBox.XUrlAdd.MouseLeave += DoEvent.PictureBoxMouseLeave;
            CPictureBox.XUrlAdd.MouseDown += DoEvent.PictureBoxMouseDown;
            CPictureBox.XUrlAdd.MouseUp += DoEvent.PictureBoxMouseUp;
            CPictureBox.XUrlAdd.Click += SettingURLCommand.UrlAdd;
        }

        /// <summary>
        /// Uses reflection because DoubleBuffered is a non-public instance property of Control. The
        /// parameter is typed IDisposable, but InvokeMember fails unless the argument is actually a
        /// Control.
        /// </summary>
        private static void SetDoubleBuffered(IDisposable control)
        {
            typeof(Control).InvokeMember("DoubleBuffered", BindingFlags.SetProperty | BindingFlags.Instance | BindingFlags.NonPublic, null, control, new object[] { true });
        }

        /// <summary>
        /// Draws a 1-pixel accent-coloured border around the page's client area. Width and height
        /// are reduced by 1 because DrawRectangle covers width+1 by height+1 pixels, so without
        /// this the right and bottom edges would fall outside the client area. It then passes the
        /// same arguments to this form's OnPaint.
        /// </summary>
        private void TabBoardColor(object sender, PaintEventArgs e)
        {
            var r = ((Control)sender).ClientRectangle;
            using (var pen = new Pen(CColor.GyBule, 1))
                e.Graphics.DrawRectangle(pen, r.Left, r.Top, r.Width - 1, r.Height - 1);
            OnPaint(e);
        }
    }
}
