using System;
using System.Drawing;
using System.Windows.Forms;
using IP_Utility.Parameter;

namespace IP_Utility.Function
{
    static class App
    {
        //在呼叫的執行緒上開視窗並跑它自己的訊息迴圈, 直到它被關閉
        public static void OpenForm(Form form)
        {
            if (form == null || form.IsDisposed) return;
            Console.WriteLine("OpenForm {0}", form.Name);
            var main = CForm.Main;
            if (main != null)
            {
                form.StartPosition = FormStartPosition.Manual;
                form.Location = new Point(main.Location.X + (main.Width - form.Width) / 2, main.Location.Y + (main.Height - form.Height) / 2);
            }
            Application.Run(form);
        }
    }
}
