using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using IP_Utility.Parameter;

namespace IP_Utility.Properties
{
    /// <summary>
    /// 資源: 圖片為程式產生的空白替代圖 (Check/UnCheck 例外), 語言表為內嵌的 XML (Properties/Strings/*.xml)
    /// </summary>
    internal static class Resources
    {
        static readonly Color Blue = CColor.GyBule;
        static readonly Color LightBlue = CColor.GyLightBule;

        static Icon icon;   //一個 handle 給所有視窗, 不再每次讀都建新的

        internal static Icon IP_Utility
        {
            get
            {
                if (icon == null) using (var b = Plain(32, 32, Blue)) icon = Icon.FromHandle(b.GetHicon());
                return icon;
            }
        }

        internal static Bitmap Check
        {
            get
            {
                var b = UnCheck;
                using (var g = Graphics.FromImage(b))
                using (var p = new Pen(Blue, 2))
                {
                    g.SmoothingMode = SmoothingMode.AntiAlias;
                    g.DrawLines(p, new[] { new Point(3, 7), new Point(6, 10), new Point(11, 3) });   //勾
                }
                return b;
            }
        }

        internal static Bitmap UnCheck
        {
            get
            {
                var b = Plain(14, 14, Color.White);
                using (var g = Graphics.FromImage(b)) g.DrawRectangle(Pens.Gray, 0, 0, 13, 13);   //空框
                return b;
            }
        }

        internal static Bitmap Apply { get { return Plain(109, 26, Blue); } }
        internal static Bitmap Waiting { get { return Plain(32, 32, Color.Transparent); } }
        internal static Bitmap Info { get { return Plain(16, 16, LightBlue); } }
        internal static Bitmap Help { get { return Plain(20, 20, LightBlue); } }
        internal static Bitmap Help_Down { get { return Plain(20, 20, Blue); } }
        internal static Bitmap TabHFocus { get { return Plain(120, 30, Blue); } }
        internal static Bitmap TabFocus { get { return Plain(120, 30, Blue); } }
        internal static Bitmap TabTFocus { get { return Plain(120, 30, Blue); } }
        internal static Bitmap TabHBody { get { return Plain(120, 30, LightBlue); } }
        internal static Bitmap TabPreFocus { get { return Plain(120, 30, LightBlue); } }
        internal static Bitmap TabBody { get { return Plain(120, 30, LightBlue); } }
        internal static Bitmap TabTBody { get { return Plain(120, 30, LightBlue); } }

        internal static string cs_CZ { get { return Table("cs_CZ"); } }
        internal static string es_ES { get { return Table("es_ES"); } }
        internal static string en_US { get { return Table("en_US"); } }
        internal static string fr_FR { get { return Table("fr_FR"); } }
        internal static string hu_HU { get { return Table("hu_HU"); } }
        internal static string it_IT { get { return Table("it_IT"); } }
        internal static string ja_JP { get { return Table("ja_JP"); } }
        internal static string nl_NL { get { return Table("nl_NL"); } }
        internal static string pl_PL { get { return Table("pl_PL"); } }
        internal static string ro_RO { get { return Table("ro_RO"); } }
        internal static string ru_RU { get { return Table("ru_RU"); } }
        internal static string zh_CN { get { return Table("zh_CN"); } }
        internal static string zh_TW { get { return Table("zh_TW"); } }

        static Bitmap Plain(int w, int h, Color c)
        {
            var b = new Bitmap(w, h);
            using (var g = Graphics.FromImage(b)) g.Clear(c);
            return b;
        }

        // 語言表; 缺少的語言用 en_US
        static string Table(string name)
        {
            var asm = typeof(Resources).Assembly;
            using (var s = asm.GetManifestResourceStream("IP_Utility.Strings." + name + ".xml")
                           ?? asm.GetManifestResourceStream("IP_Utility.Strings.en_US.xml"))
            {
                if (s == null) return "<STRING_TABLE />";
                using (var r = new StreamReader(s)) return r.ReadToEnd();
            }
        }
    }
}
