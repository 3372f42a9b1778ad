using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using IP_Utility.Design;
using IP_Utility.Function;
using IP_Utility.Parameter;
using IP_Utility.Properties;
using IP_Utility.XForm;

namespace IP_Utility
{
    /// <summary>
    /// 主畫面: 建立並登錄各 Parameter 元件, 設備列表, 語言
    /// </summary>
    public partial class FormMain : Form
    {
        public static EVVADEX.G H = new EVVADEX.G();

        public FormMain()
        {
            InitializeComponent();
            Icon = Resources.IP_Utility;
            Default.H = H;
            Set();
            SetEvent();

            LoadSave.OpenXml();
            Load += (s, e) => Search.Run();     //搜尋與匯入設備: 列表要有視窗 handle 才能由其他執行緒填入
            Disposed += (s, e) => Search.Stop();     //關閉程式 (主畫面釋放) 時
            var name = LoadSave.LoadLanguage().Name;
            comboBoxLanguage.SelectedIndex = Enumerable.Range(0, comboBoxLanguage.Items.Count).Where(i => DoEvent.IdexToCultureInfo(i).Name == name).DefaultIfEmpty(2).First();   //ChangeLanguage
            CMD.Listen();
        }

        private void Set()
        {
            CForm.Main = this;
            CButon.Reset = buttonReset;
            CButon.OpenSetting = buttonSetting;
            CButon.OpenChangeIp = buttonChangeIp;
            CButon.OpenUpdate = buttonUpdate;
            CButon.OpenConfigGet = buttonConfigGet;
            CButon.OpenConfigSet = buttonConfigSet;
            CButon.OpenConfigReset = buttonConfigReset;
            CButon.OpenSaveReboot = buttonSaveReboot;
            CButon.OpenXScan = buttonXScan;
            CButon.OpenTroubleShooting = buttonTroubleShooting;
            CButon.OpenACtive = buttonActive;
            CButon.OpenForgetPwd = buttonForgetPwd;

            CLabel.DeviceTotal = labelTotal;
            CLabel.User = labelUser;
            CLabel.Pwd = labelPwd;
            CLabel.AddRemove = labelAddRemove;
            CLabel.Port = labelPort;

            CTextBox.User = textBoxUser;
            CTextBox.Pwd = textBoxPwd;
            CTextBox.Ip1 = textBoxIp1;
            CTextBox.Ip2 = textBoxIp2;
            CTextBox.Ip3 = textBoxIp3;
            CTextBox.Ip4 = textBoxIp4;
            CTextBox.Port = textBoxPort;
            CTextBox.TimeOut = textBoxTimeOut;

            CComboBox.SearchType = comboBoxSearchType;
            CComboBox.Language = comboBoxLanguage;
            CPictureBox.Add = pictureBoxAdd;
            CPictureBox.Remove = pictureBoxRemove;
            CDataGridView.View = dataGridView;
            G.M1 = menuSelect;
            G.M2 = menuUnselect;
            G.M3 = menuRemove;
        }

        private void SetEvent()
        {
            DoDraw.AddHeaderCheckBox(CPictureBox.View);
            CDataGridView.View.CellPainting += DoEvent.DViewCellPainting;
            CDataGridView.View.CellClick += DoEvent.DViewCellClick;
            CDataGridView.View.MouseLeave += DoEvent.DViewMouseLeave;
            CDataGridView.View.MouseMove += DoEvent.DViewMouseMove;

            foreach (var t in new[] { CTextBox.Ip1, CTextBox.Ip2, CTextBox.Ip3, CTextBox.Ip4 })
            {
                t.TextChanged += DoEvent.AutoTab;
                t.KeyPress += DoEvent.DigitFilter;
            }
            CTextBox.Port.KeyPress += DoEvent.DigitFilter;
            CTextBox.TimeOut.KeyPress += DoEvent.DigitFilter;
            CTextBox.User.TextChanged += (s, e) => Default.CUser = CTextBox.User.Text;
            CTextBox.Pwd.TextChanged += (s, e) => Default.CPwd = CTextBox.Pwd.Text;

            foreach (var p in new[] { CPictureBox.Add, CPictureBox.Remove })
            {
                p.Paint += DoEvent.PictureBoxPaint;
                p.MouseEnter += DoEvent.PictureBoxMouseEnter;
                p.MouseLeave += DoEvent.PictureBoxMouseLeave;
                p.MouseDown += DoEvent.PictureBoxMouseDown;
                p.MouseUp += DoEvent.PictureBoxMouseUp;
            }
            CPictureBox.Add.Click += MDevice.Add;
            CPictureBox.Remove.Click += MDevice.Remove;
            CButon.Reset.Click += (s, e) => Search.Run();
            CButon.OpenSetting.Click += (s, e) => { CForm.Setting = new XForm.Setting(); OpenForm(CForm.Setting); };
            CButon.OpenXScan.Click += (s, e) => OpenForm(new XScan());     //XScan 自己登錄 CForm.XScan
            CButon.OpenConfigGet.Click += (s, e) => { CForm.ConfigGet = new ConfigGet(); OpenForm(CForm.ConfigGet); };
            CButon.OpenConfigReset.Click += (s, e) => { CForm.ConfigReset = new ConfigReset(); OpenForm(CForm.ConfigReset); };
            CButon.OpenSaveReboot.Click += (s, e) => { CForm.SaveReboot = new SaveReboot(); OpenForm(CForm.SaveReboot); };
            CButon.OpenTroubleShooting.Click += (s, e) => { CForm.DeBug = new TroubleShooting(); OpenForm(CForm.DeBug); };
            CButon.OpenUpdate.Click += (s, e) => { CForm.Update = new FirmwareUpdate(); OpenForm(CForm.Update); };
            CButon.OpenChangeIp.Click += (s, e) => { CForm.ChangeIp = new IpSetting(); OpenForm(CForm.ChangeIp); };
            CButon.OpenConfigSet.Click += (s, e) => { CForm.ConfigSet = new ConfigSet(); OpenForm(CForm.ConfigSet); };
            CButon.OpenACtive.Click += (s, e) => { CForm.ActiveDevice = new ActiveDevice(); OpenForm(CForm.ActiveDevice); };

            G.M1.Click += (s, e) => SelectedIps().ForEach(ip => Data.QCheckSelect(ip, true));
            G.M2.Click += (s, e) => SelectedIps().ForEach(ip => Data.QCheckSelect(ip, false));
            G.M3.Click += (s, e) =>
            {
                SelectedIps().ForEach(ip =>
                {
                    Data.QDelete(ip);
                    lock (G.Lip) G.Lip.Remove(ip);
                });
            };

            //選語言: 套用並存檔 (ChangeLanguage 內 SaveLanguage)
            CComboBox.Language.SelectedIndexChanged += (s, e) => CText.ChangeLanguage(DoEvent.IdexToCultureInfo(CComboBox.Language.SelectedIndex));
        }

        private static System.Collections.Generic.List<string> SelectedIps()
        {
            return CDataGridView.View.SelectedRows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells[VCol.Ip].Value)).ToList();
        }

        //開子視窗: 置中於主畫面 (CForm.X = new X(); OpenForm(CForm.X);)
        private void OpenForm(Form form)
        {
            form.StartPosition = FormStartPosition.Manual;
            form.Location = new Point(Location.X + (Width - form.Width) / 2, Location.Y + (Height - form.Height) / 2);
            form.Show();
        }
    }
}
