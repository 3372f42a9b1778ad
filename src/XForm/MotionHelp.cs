using IP_Utility.Parameter;

namespace IP_Utility.XForm
{
    /// <summary>
    /// 移動偵測說明視窗: UrlHelp 的 motion 版
    /// </summary>
    public class MotionHelp : UrlHelp
    {
        public MotionHelp()
        {
            Name = "MotionHelp";
            Text = CText.IDS_UI_MT_TITLE;
            Controls[0].Text = string.Format("{0}\n{1}\n{2}", CText.IDS_UI_MT_HELP1, CText.IDS_UI_MT_HELP2, CText.IDS_UI_MT_HELP3)
                .Replace("\\n", "\r\n");
        }
    }
}
