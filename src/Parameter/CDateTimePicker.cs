/*
 * Static references to one date picker and one time picker.
 */
using System.Windows.Forms;

namespace IP_Utility.Parameter
{
    class CDateTimePicker
    {
        public static DateTimePicker Date;
        public static DateTimePicker Time;
    }
}
