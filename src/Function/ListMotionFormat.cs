/*
 * Groups three region records of type MotionFormat, each a plain holder of integer and Boolean
 * properties with no logic of its own.
 */
using System;

namespace IP_Utility.Function
{
    class ListMotionFormat
    {
        public MotionFormat Region1 { get; set; }
        public MotionFormat Region2 { get; set; }
        public MotionFormat Region3 { get; set; }

        public ListMotionFormat ( )
        {
            // All three regions are created here, so a new ListMotionFormat never starts with a
            // null region.
            Region1 = new MotionFormat ( );
            Region2 = new MotionFormat ( );
            Region3 = new MotionFormat ( );
        }
    }

    class MotionFormat
    {
        public int Enable { get; set; }
        public Boolean AllV { get; set; }
        public Boolean Old { get; set; }
        public int Sx { get; set; }
        public int Sy { get; set; }
        public int Ex { get; set; }
        public int Ey { get; set; }
        public int Sen { get; set; }
        public int Sec { get; set; }
        public int Size { get; set; }
    }
}
