using System.Timers;
using System.Xml.Serialization;
using System.Windows.Forms;

namespace IP_Utility.Function
{
    class DateTimeSavingFormat
    {
        public bool A { get; set; }
        public int B1 { get; set; }
        public int C1 { get; set; }
        public int D1 { get; set; }
        public string E1 { get; set; }
        public int F1 { get; set; }
        public int B2 { get; set; }
        public int C2 { get; set; }
        public int D2 { get; set; }
        public string E2 { get; set; }
        public int F2 { get; set; }
        public bool Ta { get; set; }
        public string Tb { get; set; }
        public string Tc { get; set; }
        public string Td { get; set; }
    }
}
