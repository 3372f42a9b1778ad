using IP_Utility.Parameter;
using IP_Utility.Properties;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace IP_Utility.XForm
{
	public class SimpleWait : Form
	{
		private Label label1;
		private PictureBox pictureBox1;
		private System.ComponentModel.IContainer components = null;
		static readonly List<SimpleWait> open = new List<SimpleWait>();	//開了還沒關的
		readonly int? opener = Task.CurrentId;	//開它的工作
		int? closer;	//關它的工作
		public SimpleWait()
		{
			this.InitializeComponent();
			base.Icon = Resources.IP_Utility;
			this.label1.Text = CText.IDS_PP_WAITING;
			this.CreateHandle();	//開它的執行緒上先建好 handle: 另一個工作可能在 App.OpenForm 前就 BeginInvoke(Close)
			lock (open) { open.Add(this); Monitor.PulseAll(open); }
		}
		//工作中讀 CForm.SimpleWait: 開它的工作 (和它訊息迴圈上的 Close) 得到自己開的; 關的工作各領一個還沒人關的, 沒有就等到開了
		//(開和關各自 StartNew, 關可能先到, 也會讀到上一個已關的); 不在工作中 (主執行緒) 為 null
		internal static Form OfTask()
		{
			var id = Task.CurrentId;
			if (id == null) return null;
			lock (open)
			{
				SimpleWait w;
				while ((w = open.FirstOrDefault(x => x.opener == id || x.closer == id) ?? open.FirstOrDefault(x => x.closer == null)) == null) Monitor.Wait(open);
				if (w.opener != id) w.closer = id;
				return w;
			}
		}
		protected override void Dispose(bool disposing)
		{
			lock (open) open.Remove(this);
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
		private void InitializeComponent()
		{
            this.label1 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::IP_Utility.Properties.Resources.Waiting;
            this.pictureBox1.Location = new System.Drawing.Point(20, 28);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(32, 32);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabStop = false;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(64, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(255, 70);
            this.label1.TabIndex = 0;
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // SimpleWait
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(331, 89);
            this.ControlBox = false;
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.label1);
            this.Font = new System.Drawing.Font("微軟正黑體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SimpleWait";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.TopMost = true;
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
	}
}
