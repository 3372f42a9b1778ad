/*
 * Three shared flags: View starts false, XScan and XUrl start true.
 */
namespace IP_Utility.Parameter
{
    class HeaderCheck
    {
        public static bool View;
        public static bool XScan = true;
        public static bool XUrl = true;
    }
}
