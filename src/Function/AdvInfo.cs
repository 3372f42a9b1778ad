using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using EVVADEX.FLOW;
using IP_Utility.Parameter;

namespace IP_Utility.Function
{
    /// <summary>
    /// 進階資訊: 背景向設備取得, 放在該列 DEVICE_ADVANCE_INFO_PIC 的提示文字
    /// </summary>
    static class AdvInfo
    {
        //ADVANCE_INFO_GO 在同一執行緒上回呼, 各執行緒各自接收
        [ThreadStatic] static EVVADEX.ADVANCE_INFO Received;

        static void Receive(IntPtr userparam, EVVADEX.ADVANCE_INFO data)
        {
            Received = data;
        }

        public static void FillAdvInfo(string ip, int port, string platform, DataGridViewRow row)
        {
            if (G.NoAdvInfo.Contains(platform)) return;

            Task.Factory.StartNew(() =>
            {
                Default.H.SET_ADVANCE_INFO_CALLBACK(IntPtr.Zero, Receive);
                Received = null;
                var status = new EVVADEX.CONNECT(Default.H, ip, port, 1, Default.CUser, Default.CPwd).ADVANCE_INFO_GO();
                var info = Received;
                if (status != EVVADEX.STATUS.ADVANCE_INFO_SCAN_OK || info == null) return;

                var text = string.Join(Environment.NewLine, info.CAMERA_NAME, info.VIDEO_RESOLUTION, info.VIDEO_ENCODER, info.VIDEO_FPS,
                    info.AUDIO_ENABLE, info.PORT_HTTP, info.PORT_VIDEO, info.PORT_CONTROL, info.PORT_RTSP);
                var dgv = row.DataGridView;
                if (dgv != null) dgv.BeginInvoke((MethodInvoker)(() => row.Cells[VCol.APic].ToolTipText = text));
            });
        }
    }
}
