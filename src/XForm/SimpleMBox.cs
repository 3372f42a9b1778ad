/*
 * Shows a small topmost dialog with a message label and a picture-box confirm button, centred over
 * the parent form. The label and button are put in the shared CLabel.MBox and CPictureBox.MBox
 * fields, and the button gets the common DoEvent paint and mouse handlers; clicking it closes the
 * dialog.
 */
using IP_Utility.Design;
using IP_Utility.Parameter;
using IP_Utility.Properties;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace IP_Utility.XForm
{
	public class SimpleMBox : Form
	{
		private Label label1;
		private PictureBox MBoxConfirm;
		private System.ComponentModel.IContainer components = null;
		public SimpleMBox(Form parent)
		{
			// This must run first, because the centring below reads this form's Width and Height,
			// which are set here.
			this.InitializeComponent();
			// Integer centring: a parent at X 100 and 800 wide with this form 300 wide gives 100 +
			// 400 - 150 = 350.
			int x = parent.Location.X + parent.Size.Width / 2 - base.Width / 2;
			int y = parent.Location.Y + parent.Size.Height / 2 - base.Height / 2;
			base.Location = new Point(x, y);
			base.Icon = Resources.IP_Utility;
			this.SetText();
			this.SetEvent();
		}
		private void SetText()
		{
			CLabel.MBox = this.label1;
		}
		private void SetEvent()
		{
			CPictureBox.MBox = this.MBoxConfirm;
			CPictureBox.MBox.Paint += DoEvent.PictureBoxPaint;
			CPictureBox.MBox.MouseEnter += DoEvent.PictureBoxMouseEnter;
			CPictureBox.MBox.MouseLeave += DoEvent.PictureBoxMouseLeave;
			CPictureBox.MBox.MouseDown += DoEvent.PictureBoxMouseDown;
			CPictureBox.MBox.MouseUp += DoEvent.PictureBoxMouseUp;
			CPictureBox.MBox.Click += this.MBoxClick;
		}
		private void MBoxClick(object sender, EventArgs e)
		{
			base.Close();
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
            this.label1 = new System.Windows.Forms.Label();
            this.MBoxConfirm = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.MBoxConfirm)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(307, 37);
            this.label1.TabIndex = 0;
            this.label1.Text = "@_@";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // MBoxConfirm
            // 
            this.MBoxConfirm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.MBoxConfirm.Cursor = System.Windows.Forms.Cursors.Hand;
            this.MBoxConfirm.Image = global::IP_Utility.Properties.Resources.Apply;
            this.MBoxConfirm.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.MBoxConfirm.Location = new System.Drawing.Point(111, 51);
            this.MBoxConfirm.Name = "MBoxConfirm";
            this.MBoxConfirm.Size = new System.Drawing.Size(109, 26);
            this.MBoxConfirm.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.MBoxConfirm.TabIndex = 56;
            this.MBoxConfirm.TabStop = false;
            // 
            // SimpleMBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(331, 89);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.MBoxConfirm);
            this.Font = new System.Drawing.Font("微軟正黑體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SimpleMBox";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.TopMost = true;
            ((System.ComponentModel.ISupportInitialize)(this.MBoxConfirm)).EndInit();
            this.ResumeLayout(false);

		}
	}
}
