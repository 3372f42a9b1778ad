/*
 * Shows a fixed-size, read-only help window whose title and two help paragraphs come from CText.
 */
using System.Windows.Forms;
using IP_Utility.Parameter;
using IP_Utility.Properties;

namespace IP_Utility.XForm
{
    public class UrlHelp : Form
    {
        private RichTextBox richTextBox1;
        private System.ComponentModel.IContainer components = null;

        public UrlHelp()
        {
            InitializeComponent();
            Icon = Resources.IP_Utility;
            Text = CText.IDS_UI_URL_TITLE;
            // The paragraphs are joined with a newline, and any literal backslash-n pairs in the
            // text become CRLF line breaks.
            richTextBox1.Text = string.Format("{0}\n{1}", CText.IDS_UI_URL_HELP1, CText.IDS_UI_URL_HELP2)
                .Replace("\\n", "\r\n");
        }


        /// <summary>
        /// Passes straight through to Form.Text; because it is sealed, the constructor's assignment
        /// cannot reach a subclass override.
        /// </summary>
        public override sealed string Text
        {
            get { return base.Text; }
            set { base.Text = value; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // richTextBox1
            // 
            this.richTextBox1.BackColor = System.Drawing.SystemColors.Window;
            this.richTextBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richTextBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richTextBox1.Location = new System.Drawing.Point(0, 0);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.ReadOnly = true;
            this.richTextBox1.Size = new System.Drawing.Size(504, 542);
            this.richTextBox1.TabIndex = 0;
            this.richTextBox1.Text = "";
            // 
            // UrlHelp
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(504, 542);
            this.Controls.Add(this.richTextBox1);
            this.Font = new System.Drawing.Font("微軟正黑體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UrlHelp";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.TopMost = true;
            this.ResumeLayout(false);

        }

        #endregion
    }
}
