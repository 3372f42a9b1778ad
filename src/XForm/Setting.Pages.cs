/*
 * Runs the Setting window's custom tab strip and its four setting pages. Five picture boxes above
 * tabControl1 act as tab headers. A header click and a tab change both set the header images, the
 * one-true S.SettingPageN flags and the selected index. The paint handler draws each header's
 * caption from those flags plus the hover flags that Setmouse keeps. Each page has a picture-box
 * checkbox whose S.SettingPageNDo flag marks the page for upload and resizes the window through
 * ChangeUiSize. Other handlers switch the time-mode panels, rebuild the time-saving start list,
 * toggle motion regions, and read the motion fields into a ListMotionFormat that is saved and
 * returned.
 */
using System;
using IP_Utility.Function;

namespace IP_Utility.XForm
{
    using System.Drawing;
    using System.Windows.Forms;
    using Properties;
    using Design;

    using Parameter;

    using S = Parameter.CStatus;
    using P = Parameter.CPictureBox;
    using T = Parameter.CText;

    public partial class Setting : Form
    {
        /// <summary>
        /// Resets the shared static flags so the next Setting window opens on page 1, with no page
        /// marked for upload, no header hovered and time saving off. The S.MotionN flags and
        /// _motionAllc are left as they are.
        /// </summary>
        private void Setting_FormClosed(object sender, FormClosedEventArgs e)
        {
            G.StopStop = true;
            S.SettingPage1 = true;
            S.SettingPage2 = false;
            S.SettingPage3 = false;
            S.SettingPage4 = false;
            S.SettingPage1Do = false;
            S.SettingPage2Do = false;
            S.SettingPage3Do = false;
            S.SettingPage4Do = false;
            S.SettingPage1MouseIn = false;
            S.SettingPage2MouseIn = false;
            S.SettingPage3MouseIn = false;
            S.SettingPage4MouseIn = false;
            S.TimeSaving = false;
        }

        /// <summary>
        /// Shared Paint handler for the header boxes. It finds the P.SettingPageN whose name
        /// matches the sender and copies that page's caption, selected flag and hover flag into a
        /// DoEvent.Pbox, which DoEvent.ReDrawPbString then draws. A box that matches no page is
        /// still passed on, with Text, Click and MouseIn left at their initial values.
        /// </summary>
        private static void pictureBox1_Paint(object sender, PaintEventArgs e)
        {
            var o = sender as PictureBox;
            if (o == null)
                return;
            var p = new DoEvent.Pbox
            {
                E = e,
                C = o,
                Color = Color.Black,
                Color2 = Color.White
            };

            // Matching is by control Name, not by reference. The four checks are independent ifs,
            // so if two P entries shared a name, the later block's values would be drawn.
            if (P.SettingPage1 != null && P.SettingPage1.Name.Equals(o.Name))
            {
                p.Text = T.IDS_UI_DT_TITLE;
                p.Click = S.SettingPage1;
                p.MouseIn = S.SettingPage1MouseIn;
            }
            if (P.SettingPage2 != null && P.SettingPage2.Name.Equals(o.Name))
            {
                p.Text = T.IDS_UI_MT_TITLE;
                p.Click = S.SettingPage2;
                p.MouseIn = S.SettingPage2MouseIn;
            }
            if (P.SettingPage3 != null && P.SettingPage3.Name.Equals(o.Name))
            {
                p.Text = T.IDS_UI_AV_TITLE;
                p.Click = S.SettingPage3;
                p.MouseIn = S.SettingPage3MouseIn;
            }
            if (P.SettingPage4 != null && P.SettingPage4.Name.Equals(o.Name))
            {
                p.Text = T.IDS_UI_URL_TITLE;
                p.Click = S.SettingPage4;
                p.MouseIn = S.SettingPage4MouseIn;
            }
            // Black and White are the two colours passed for every header; only the text and the
            // two flags differ between pages.
            DoEvent.ReDrawPbString(p);
        }

        /// <summary>
        /// Hover enter and leave only record state through Setmouse; the repaint that Setmouse
        /// forces does the actual drawing.
        /// </summary>
        private void pictureBox1_MouseEnter(object sender, EventArgs e)
        {
            var p = sender as PictureBox;
            if (p == null)
                return;
            Setmouse(p, true);
        }

        private void pictureBox1_MouseLeave(object sender, EventArgs e)
        {
            var p = sender as PictureBox;
            if (p == null)
                return;
            Setmouse(p, false);
        }

        /// <summary>
        /// Selects a page from its header. The clicked box gets TabFocus (TabHFocus for the first),
        /// and the box to its right gets TabPreFocus. For page 4, the end piece pictureBox5 gets
        /// TabTFocus instead. For example, clicking page 2 gives pictureBox1 TabHBody, pictureBox2
        /// TabFocus, pictureBox3 TabPreFocus, pictureBox4 TabBody and pictureBox5 TabTBody.
        /// </summary>
        private void pictureBox1_Click(object sender, EventArgs e)
        {
            var p = sender as PictureBox;
            if (p == null)
                return;
            tabControl1.Focus();
            if (P.SettingPage1 != null && P.SettingPage1.Name.Equals(p.Name))
            {
                if (pictureBox1 != null) pictureBox1.Image = Resources.TabHFocus;
                if (pictureBox2 != null) pictureBox2.Image = Resources.TabPreFocus;
                if (pictureBox3 != null) pictureBox3.Image = Resources.TabBody;
                if (pictureBox4 != null) pictureBox4.Image = Resources.TabBody;
                if (pictureBox5 != null) pictureBox5.Image = Resources.TabTBody;
                // Exactly one S.SettingPageN is left true; pictureBox1_Paint reads it as the
                // header's selected state.
                S.SettingPage1 = true;
                S.SettingPage2 = false;
                S.SettingPage3 = false;
                S.SettingPage4 = false;
                // Changing SelectedIndex raises tabControl1_SelectedIndexChanged when the index
                // actually changes, which applies the same images and flags a second time.
                tabControl1.SelectedIndex = 0;
                // The window is expanded only if the newly shown page is marked for upload, so the
                // height always follows the visible page's checkbox.
                ChangeUiSize(S.SettingPage1Do);
            }
            if (P.SettingPage2 != null && P.SettingPage2.Name.Equals(p.Name))
            {
                if (pictureBox2 != null) pictureBox2.Image = Resources.TabFocus;
                if (pictureBox1 != null) pictureBox1.Image = Resources.TabHBody;
                if (pictureBox3 != null) pictureBox3.Image = Resources.TabPreFocus;
                if (pictureBox4 != null) pictureBox4.Image = Resources.TabBody;
                if (pictureBox5 != null) pictureBox5.Image = Resources.TabTBody;
                S.SettingPage1 = false;
                S.SettingPage2 = true;
                S.SettingPage3 = false;
                S.SettingPage4 = false;
                tabControl1.SelectedIndex = 1;
                ChangeUiSize(S.SettingPage2Do);
            }
            if (P.SettingPage3 != null && P.SettingPage3.Name.Equals(p.Name))
            {
                if (pictureBox3 != null) pictureBox3.Image = Resources.TabFocus;
                if (pictureBox1 != null) pictureBox1.Image = Resources.TabHBody;
                if (pictureBox2 != null) pictureBox2.Image = Resources.TabBody;
                if (pictureBox4 != null) pictureBox4.Image = Resources.TabPreFocus;
                if (pictureBox5 != null) pictureBox5.Image = Resources.TabTBody;
                S.SettingPage1 = false;
                S.SettingPage2 = false;
                S.SettingPage3 = true;
                S.SettingPage4 = false;
                tabControl1.SelectedIndex = 2;
                ChangeUiSize(S.SettingPage3Do);
            }
            if (P.SettingPage4 != null && P.SettingPage4.Name.Equals(p.Name))
            {
                if (pictureBox4 != null) pictureBox4.Image = Resources.TabFocus;
                if (pictureBox1 != null) pictureBox1.Image = Resources.TabHBody;
                if (pictureBox2 != null) pictureBox2.Image = Resources.TabBody;
                if (pictureBox3 != null) pictureBox3.Image = Resources.TabBody;
                if (pictureBox5 != null) pictureBox5.Image = Resources.TabTFocus;
                S.SettingPage1 = false;
                S.SettingPage2 = false;
                S.SettingPage3 = false;
                S.SettingPage4 = true;
                tabControl1.SelectedIndex = 3;
                ChangeUiSize(S.SettingPage4Do);
            }
        }

        /// <summary>
        /// Records hover state for whichever page header has this control's name. Refresh then
        /// forces an immediate repaint so pictureBox1_Paint picks up the new flag. A control that
        /// matches no page is still refreshed.
        /// </summary>
        private static void Setmouse(Control o, bool status)
        {
            if (P.SettingPage1 != null && P.SettingPage1.Name.Equals(o.Name)) S.SettingPage1MouseIn = status;
            if (P.SettingPage2 != null && P.SettingPage2.Name.Equals(o.Name)) S.SettingPage2MouseIn = status;
            if (P.SettingPage3 != null && P.SettingPage3.Name.Equals(o.Name)) S.SettingPage3MouseIn = status;
            if (P.SettingPage4 != null && P.SettingPage4.Name.Equals(o.Name)) S.SettingPage4MouseIn = status;
            o.Refresh();
        }

        /// <summary>
        /// Hover highlight for labels and radio buttons: enter sets CColor.GyBule, and leave
        /// restores the static Control.DefaultForeColor, not any colour set on the control in the
        /// designer.
        /// </summary>
        private static void label1_MouseEnter(object sender, EventArgs e)
        {
            var o = sender as Label;
            if (o == null)
                return;
            o.ForeColor = CColor.GyBule;
        }

        private static void radioButton_MouseEnter(object sender, EventArgs e)
        {
            var o = sender as RadioButton;
            if (o == null)
                return;
            o.ForeColor = CColor.GyBule;
        }

        private static void label1_MouseLeave(object sender, EventArgs e)
        {
            var o = sender as Label;
            if (o == null)
                return;
            o.ForeColor = DefaultForeColor;
        }

        private static void radioButton_MouseLeave(object sender, EventArgs e)
        {
            var o = sender as RadioButton;
            if (o == null)
                return;
            o.ForeColor = DefaultForeColor;
        }

        /// <summary>
        /// The expanded layout is 660 pixels high with a 500-pixel tab area, and it moves the
        /// window to 30 pixels below the top of CForm.Main, keeping its X. The collapsed layout is
        /// 260 pixels with a 100-pixel tab area and leaves the position alone. Widths are never
        /// changed.
        /// </summary>
        private void ChangeUiSize(bool on = false)
        {
            if (on)
            {
                Size = new Size(Width, 660);
                tabControl1.Size = new Size(tabControl1.Width, 500);
                Location = new Point(Location.X, CForm.Main.Location.Y + 30);
            }
            else
            {
                Size = new Size(Width, 260);
                tabControl1.Size = new Size(tabControl1.Width, 100);
            }
        }

        /// <summary>
        /// Toggles whether page 1 is uploaded; the checkbox image, S.SettingPage1Do and the window
        /// height change together. Turning it on also reapplies the time-saving panel's visibility
        /// from S.TimeSaving, so the expanded page matches the time-saving checkbox.
        /// </summary>
        private void Page1Enable()
        {
            if (S.SettingPage1Do)
            {
                pictureBox_page1_checkbox.Image = Resources.UnCheck;
                S.SettingPage1Do = false;
                ChangeUiSize();
            }
            else
            {
                pictureBox_page1_checkbox.Image = Resources.Check;
                S.SettingPage1Do = true;
                ChangeUiSize(true);
                tableLayoutPanel_timesaving.Visible = S.TimeSaving;
            }
        }

        /// <summary>
        /// Both the page's message label and its checkbox picture toggle through Page2Enable, so
        /// clicking either one gives the same result.
        /// </summary>
        private void label_page2_checkmsg_Click(object sender, EventArgs e)
        {
            Page2Enable();
        }

        /// <summary>
        /// Puts the plain Help image back when the pointer leaves pictureBox12.
        /// </summary>
        private void pictureBox12_MouseLeave(object sender, EventArgs e)
        {
            pictureBox12.Image = Resources.Help;
        }

        private void pictureBox_page2_checkbox_Click(object sender, EventArgs e)
        {
            Page2Enable();
        }

        /// <summary>
        /// Same toggle as Page1Enable, for page 2, with no time-saving step.
        /// </summary>
        private void Page2Enable()
        {
            if (S.SettingPage2Do)
            {
                pictureBox_page2_checkbox.Image = Resources.UnCheck;
                S.SettingPage2Do = false;
                ChangeUiSize();
            }
            else
            {
                pictureBox_page2_checkbox.Image = Resources.Check;
                S.SettingPage2Do = true;
                ChangeUiSize(true);
            }
        }

        private void label_page3_checkmsg_Click(object sender, EventArgs e)
        {
            Page3Enable();
        }

        private void pictureBox_page3_checkbox_Click(object sender, EventArgs e)
        {
            Page3Enable();
        }

        /// <summary>
        /// Same toggle for page 3; on means the video and audio fields are gathered by
        /// LoadSettingParameters.
        /// </summary>
        private void Page3Enable()
        {
            if (S.SettingPage3Do)
            {
                pictureBox_page3_checkbox.Image = Resources.UnCheck;
                S.SettingPage3Do = false;
                ChangeUiSize();
            }
            else
            {
                pictureBox_page3_checkbox.Image = Resources.Check;
                S.SettingPage3Do = true;
                ChangeUiSize(true);
            }
        }

        private void label_page4_checkmsg_Click(object sender, EventArgs e)
        {
            Page4Enable();
        }

        private void pictureBox_page4_checkbox_Click(object sender, EventArgs e)
        {
            Page4Enable();
        }

        /// <summary>
        /// Same toggle for page 4; on means the URL command list is gathered by
        /// LoadSettingParameters.
        /// </summary>
        private void Page4Enable()
        {
            if (S.SettingPage4Do)
            {
                pictureBox_page4_checkbox.Image = Resources.UnCheck;
                S.SettingPage4Do = false;
                ChangeUiSize();
            }
            else
            {
                pictureBox_page4_checkbox.Image = Resources.Check;
                S.SettingPage4Do = true;
                ChangeUiSize(true);
            }
        }

        /// <summary>
        /// Keeps the custom headers in step when the tab changes by any means other than a header
        /// click. It applies the same images, flags and height rule as pictureBox1_Click. The
        /// default branch covers index 0 and any other value, such as -1 when nothing is selected,
        /// and treats it as page 1.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            switch (tabControl1.SelectedIndex)
            {
                default:
                    pictureBox1.Image = Resources.TabHFocus;
                    pictureBox2.Image = Resources.TabPreFocus;
                    pictureBox3.Image = Resources.TabBody;
                    pictureBox4.Image = Resources.TabBody;
                    pictureBox5.Image = Resources.TabTBody;
                    S.SettingPage1 = true;
                    S.SettingPage2 = false;
                    S.SettingPage3 = false;
                    S.SettingPage4 = false;
                    // Writing the index back to its current value raises no further event; only an
                    // out-of-range index is actually moved to 0 here.
                    tabControl1.SelectedIndex = 0;
                    ChangeUiSize(S.SettingPage1Do);
                    break;
                case 1:
                    pictureBox2.Image = Resources.TabFocus;
                    pictureBox1.Image = Resources.TabHBody;
                    pictureBox3.Image = Resources.TabPreFocus;
                    pictureBox4.Image = Resources.TabBody;
                    pictureBox5.Image = Resources.TabTBody;
                    S.SettingPage1 = false;
                    S.SettingPage2 = true;
                    S.SettingPage3 = false;
                    S.SettingPage4 = false;
                    tabControl1.SelectedIndex = 1;
                    ChangeUiSize(S.SettingPage2Do);
                    break;
                case 2:
                    pictureBox3.Image = Resources.TabFocus;
                    pictureBox1.Image = Resources.TabHBody;
                    pictureBox2.Image = Resources.TabBody;
                    pictureBox4.Image = Resources.TabPreFocus;
                    pictureBox5.Image = Resources.TabTBody;
                    S.SettingPage1 = false;
                    S.SettingPage2 = false;
                    S.SettingPage3 = true;
                    S.SettingPage4 = false;
                    tabControl1.SelectedIndex = 2;
                    ChangeUiSize(S.SettingPage3Do);
                    break;
                case 3:
                    pictureBox4.Image = Resources.TabFocus;
                    pictureBox1.Image = Resources.TabHBody;
                    pictureBox2.Image = Resources.TabBody;
                    pictureBox3.Image = Resources.TabBody;
                    pictureBox5.Image = Resources.TabTFocus;
                    S.SettingPage1 = false;
                    S.SettingPage2 = false;
                    S.SettingPage3 = false;
                    S.SettingPage4 = true;
                    tabControl1.SelectedIndex = 3;
                    ChangeUiSize(S.SettingPage4Do);
                    break;
            }
        }

        /// <summary>
        /// Repaints just the visible tab page after the window moves; any index other than 1 to 3
        /// refreshes tabPage1.
        /// </summary>
        private void Setting_Move(object sender, EventArgs e)
        {
            switch (tabControl1.SelectedIndex)
            {
                default:
                    tabPage1.Refresh();
                    break;
                case 1:
                    tabPage2.Refresh();
                    break;
                case 2:
                    tabPage3.Refresh();
                    break;
                case 3:
                    tabPage4.Refresh();
                    break;
            }
        }

        /// <summary>
        /// Shared CheckedChanged handler for the three time-mode radio buttons. It reads all three
        /// Checked states instead of the sender, so it gives the same result whether raised by the
        /// button being checked or the one being cleared. Auto shows the server panel and cycle
        /// list and sets S.TimeServer. Manual and local both show the date and time panels and
        /// clear S.TimeServer, but only manual leaves the pickers and zone list editable.
        /// </summary>
        private void radioButton_page1_r1_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonTimeAuto.Checked)
            {
                panel_timeserver.Visible = true;
                comboBox_cycle.Visible = true;
                panel_timemanual.Visible = false;
                panel_timemanualb.Visible = false;
                label_timea.Text = T.IDS_UI_DT_IP;
                label_timeb.Text = T.IDS_UI_DT_SYNC;
                S.TimeServer = true;
            }
            if (radioButtonTimeManual.Checked)
            {
                panel_timeserver.Visible = false;
                comboBox_cycle.Visible = false;
                panel_timemanual.Visible = true;
                panel_timemanualb.Visible = true;
                // Both manual panels are placed at (21, 10) inside their own parents every time
                // they are shown.
                panel_timemanual.Location = new Point(21, 10);
                panel_timemanualb.Location = new Point(21, 10);
                label_timea.Text = T.IDS_UI_DT_DATE;
                label_timeb.Text = T.IDS_UI_DT_TIME;
                S.TimeServer = false;
                dateTimePicker1.Enabled = true;
                dateTimePicker2.Enabled = true;
                comboBox_zone.Enabled = true;
            }
            if (radioButtonTimeLocal.Checked)
            {
                panel_timeserver.Visible = false;
                comboBox_cycle.Visible = false;
                panel_timemanual.Visible = true;
                panel_timemanualb.Visible = true;
                panel_timemanual.Location = new Point(21, 10);
                panel_timemanualb.Location = new Point(21, 10);
                label_timea.Text = T.IDS_UI_DT_DATE;
                label_timeb.Text = T.IDS_UI_DT_TIME;
                S.TimeServer = false;
                dateTimePicker1.Enabled = false;
                dateTimePicker2.Enabled = false;
                comboBox_zone.Enabled = false;
                // Local mode fills both pickers with the current local time and selects the zone
                // item whose Value.Id equals TimeZoneInfo.Local.Id. If no item matches, the
                // earlier selection stays; if several match, the last one is kept.
                dateTimePicker1.Value = DateTime.Now;
                dateTimePicker2.Value = DateTime.Now;
                foreach (G.ComboboxItem z in comboBox_zone.Items)
                    if (z.Value.Id == TimeZoneInfo.Local.Id) comboBox_zone.SelectedItem = z;
            }
        }

        private void pictureBox_page1_timesaving_Click(object sender, EventArgs e)
        {
            PageTimesavingClick();
        }

        private void label_page1_timesaving_Click(object sender, EventArgs e)
        {
            PageTimesavingClick();
        }

        /// <summary>
        /// Toggles time saving. The checkbox image, S.TimeSaving and the visibility of the
        /// time-saving table change together, and tabPage1 is refreshed afterwards in both
        /// branches.
        /// </summary>
        private void PageTimesavingClick()
        {
            if (S.TimeSaving)
            {
                pictureBox_page1_timesaving.Image = Resources.UnCheck;
                S.TimeSaving = false;
                tableLayoutPanel_timesaving.Visible = false;
                tabPage1.Refresh();
            }
            else
            {
                pictureBox_page1_timesaving.Image = Resources.Check;
                S.TimeSaving = true;
                tableLayoutPanel_timesaving.Visible = true;
                tabPage1.Refresh();
            }
        }

        /// <summary>
        /// Rebuilds the start list next to the type list whenever the start type changes. Type
        /// index 0 fills it with four ordinal entries, shows the day list and puts the time list at
        /// x 354. Any other index, including -1, fills it with '01' to '31', hides the day list and
        /// moves the time list left to x 244.
        /// </summary>
        private void comboBox_saving_s_type_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clearing first keeps repeated type changes from stacking entries.
            comboBox_saving_s_week.Items.Clear();
            comboBox_saving_s_day.Visible = comboBox_saving_s_type.SelectedIndex.Equals(0);
            if (comboBox_saving_s_type.SelectedIndex.Equals(0))
            {
                comboBox_saving_s_week.Items.Add(T.SELECT_DATE_TIME_FIRST);
                comboBox_saving_s_week.Items.Add(T.SELECT_DATE_TIME_SECOND);
                comboBox_saving_s_week.Items.Add(T.SELECT_DATE_TIME_THIRD);
                comboBox_saving_s_week.Items.Add(T.SELECT_DATE_TIME_LAST);
                comboBox_saving_s_day.Visible = true;
                comboBox_saving_s_time.Location = new Point(354, 31);
            }
            else
            {
                for (var i = 1; i <= 31; i++)
                {
                    // The {0:00} format pads to two digits, so 1 becomes '01' and 31 stays '31'.
                    comboBox_saving_s_week.Items.Add(string.Format("{0:00}", i));
                }
                comboBox_saving_s_day.Visible = false;
                comboBox_saving_s_time.Location = new Point(244, 31);
            }
            // Both fillings have at least two entries, so index 1 always exists; it picks the
            // second ordinal entry or '02'.
            comboBox_saving_s_week.SelectedIndex = 1;
        }

        /// <summary>
        /// Switches all three motion regions on or off together. It is driven by _motionAllc, not
        /// by the current S.MotionN values, so after single-region clicks the next click here still
        /// sets every region to the same state.
        /// </summary>
        private void pictureBoxMotionAllc_Click(object sender, EventArgs e)
        {
            if (_motionAllc)
            {
                pictureBoxMotionAllc.Image = Resources.UnCheck;
                pictureBoxMotionC1.Image = Resources.UnCheck;
                pictureBoxMotionC2.Image = Resources.UnCheck;
                pictureBoxMotionC3.Image = Resources.UnCheck;
                _motionAllc = false;
                S.Motion1 = false;
                S.Motion2 = false;
                S.Motion3 = false;
            }
            else
            {
                pictureBoxMotionAllc.Image = Resources.Check;
                pictureBoxMotionC1.Image = Resources.Check;
                pictureBoxMotionC2.Image = Resources.Check;
                pictureBoxMotionC3.Image = Resources.Check;
                _motionAllc = true;
                S.Motion1 = true;
                S.Motion2 = true;
                S.Motion3 = true;
            }
        }

        private void pictureBoxMotionC1_Click(object sender, EventArgs e)
        {
            bool l;
            // l keeps the old S.Motion1, so a region that was on shows UnCheck and is turned off,
            // and one that was off shows Check and is turned on. _motionAllc and the all box are
            // not changed.
            pictureBoxMotionC1.Image = (l = S.Motion1) ? Resources.UnCheck : Resources.Check;
            S.Motion1 = !l;
        }

        private void pictureBoxMotionC2_Click(object sender, EventArgs e)
        {
            bool l;
            pictureBoxMotionC2.Image = (l = S.Motion2) ? Resources.UnCheck : Resources.Check;
            S.Motion2 = !l;
        }

        private void pictureBoxMotionC3_Click(object sender, EventArgs e)
        {
            bool l;
            pictureBoxMotionC3.Image = (l = S.Motion3) ? Resources.UnCheck : Resources.Check;
            S.Motion3 = !l;
        }

        /// <summary>
        /// Reads the three motion regions into a ListMotionFormat, saves it with
        /// LoadSave.SaveMotion and returns it; LoadSettingParameters calls it when page 2 is
        /// marked. A coordinate box whose text is not a whole number yields 0, because TryParse
        /// sets the out value to 0 on failure. For example, 'abc' or an empty box gives Sx = 0.
        /// </summary>
        private ListMotionFormat LoadMotion()
        {
            int.TryParse(textBoxMotionSX1.Text, out int sx1);
            int.TryParse(textBoxMotionSX2.Text, out int sx2);
            int.TryParse(textBoxMotionSX3.Text, out int sx3);
            int.TryParse(textBoxMotionSY1.Text, out int sy1);
            int.TryParse(textBoxMotionSY2.Text, out int sy2);
            int.TryParse(textBoxMotionSY3.Text, out int sy3);
            int.TryParse(textBoxMotionEX1.Text, out int ex1);
            int.TryParse(textBoxMotionEX2.Text, out int ex2);
            int.TryParse(textBoxMotionEX3.Text, out int ex3);
            int.TryParse(textBoxMotionEY1.Text, out int ey1);
            int.TryParse(textBoxMotionEY2.Text, out int ey2);
            int.TryParse(textBoxMotionEY3.Text, out int ey3);

            // Enable is stored as 1 or 0 from the region's S.MotionN flag. Sen, Sec and Size are
            // the combo boxes' selected indexes, which are -1 when nothing is selected. AllV and
            // Old come from two of each region's three radio buttons.
            var motion = new ListMotionFormat
            {
                Region1 = new MotionFormat
                {
                    Enable = S.Motion1 ? 1 : 0,
                    AllV = radioButtonMontionAll1.Checked,
                    Old = radioButtonMontionB1.Checked,
                    Sx = sx1,
                    Sy = sy1,
                    Ex = ex1,
                    Ey = ey1,
                    Sen = comboBox_montionSen1.SelectedIndex,
                    Sec = comboBox_montionSec1.SelectedIndex,
                    Size = comboBox_montionR1.SelectedIndex
                },
                Region2 = new MotionFormat
                {
                    Enable = S.Motion2 ? 1 : 0,
                    AllV = radioButtonMontionAll2.Checked,
                    Old = radioButtonMontionB2.Checked,
                    Sx = sx2,
                    Sy = sy2,
                    Ex = ex2,
                    Ey = ey2,
                    Sen = comboBox_montionSen2.SelectedIndex,
                    Sec = comboBox_montionSec2.SelectedIndex,
                    Size = comboBox_montionR2.SelectedIndex
                },
                Region3 = new MotionFormat
                {
                    Enable = S.Motion3 ? 1 : 0,
                    AllV = radioButtonMontionAll3.Checked,
                    Old = radioButtonMontionB3.Checked,
                    Sx = sx3,
                    Sy = sy3,
                    Ex = ex3,
                    Ey = ey3,
                    Sen = comboBox_montionSen3.SelectedIndex,
                    Sec = comboBox_montionSec3.SelectedIndex,
                    Size = comboBox_montionR3.SelectedIndex
                }
            };

            // Saving happens here as a side effect, before the caller starts any upload.
            LoadSave.SaveMotion(motion);

            return motion;
        }

        /// <summary>
        /// When stream 1 becomes the chosen stream, every stream 2 and stream 3 combo box is
        /// disabled. Nothing is done when this button is being cleared.
        /// </summary>
        private void radioButton_page3_stream1_CheckedChanged(object sender, EventArgs e)
        {
            if (!radioButton_page3_stream1.Checked) return;
            comboBox_page3_encoder2.Enabled = false;
            comboBox_page3_resolution2.Enabled = false;
            comboBox_page3_fps2.Enabled = false;
            comboBox_page3_datamode2.Enabled = false;
            comboBox_page3_datarate2.Enabled = false;
            comboBox_page3_avgdatarate2.Enabled = false;
            comboBox_page3_quality2.Enabled = false;
            comboBox_page3_gop2.Enabled = false;
            comboBox_page3_encoder3.Enabled = false;
            comboBox_page3_resolution3.Enabled = false;
            comboBox_page3_fps3.Enabled = false;
            comboBox_page3_datamode3.Enabled = false;
            comboBox_page3_datarate3.Enabled = false;
            comboBox_page3_avgdatarate3.Enabled = false;
            comboBox_page3_quality3.Enabled = false;
            comboBox_page3_gop3.Enabled = false;
        }
    }
}
