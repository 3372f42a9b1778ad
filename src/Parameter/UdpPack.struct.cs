/*
 * Converts between sequential structs and raw byte arrays, and defines two packet layouts: a
 * 224-byte send layout and a 268-byte receive layout. StructToBytes copies a struct's marshaled
 * image into a new array through a temporary unmanaged buffer. BytesToStruct does the reverse and
 * zero-pads input shorter than the layout. Both layouts use Pack = 1 and only fixed-size byte
 * arrays, so each field's offset is the sum of the sizes before it.
 */
using System;
using System.Runtime.InteropServices;

namespace IP_Utility.Parameter
{
    static class UdpPack
    {
        /// <summary>
        /// 結構 to Byte[]
        /// </summary>        
        public static Byte[] StructToBytes(object Struct)
        {
            // Marshal.SizeOf on the boxed struct gives its unmanaged size, for example 224 for
            // DevIpChgPattern, which sizes both the temporary buffer and the returned array.
            int size = Marshal.SizeOf(Struct);
            IntPtr buffer = Marshal.AllocHGlobal(size);
            try
            {
                // Writes the fields into the buffer in declaration order; the finally block frees
                // the buffer whether this call or the copy succeeds or throws.
                Marshal.StructureToPtr(Struct, buffer, true);
                byte[] bytes = new byte[size];
                Marshal.Copy(buffer, bytes, 0, size);
                return bytes;
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }
        }

        /// <summary>
        /// Byte[] to 結構
        /// </summary>        
        public static object BytesToStruct(byte[] bff, object Struct)
        {
            // bff is a by-value parameter, so resizing it never changes the caller's array.
            // Example: a 200-byte reply read as DevSearchResp2Pkt (268 bytes) grows to 268 with
            // bytes 200 to 267 zero, so the tail fields read as zeros. A longer reply keeps its
            // length, and its extra bytes are ignored. A null bff throws here.
            Array.Resize(ref bff, Math.Max(bff.Length, Marshal.SizeOf(Struct)));    //短的封包: 其餘補 0
            IntPtr buffer = Marshal.AllocHGlobal(bff.Length);
            Marshal.Copy(bff, 0, buffer, bff.Length);
            // Only Struct's size and runtime type are used, never its contents; the result is a
            // new boxed instance that the caller must cast back to the struct type.
            object pkt_1 = Marshal.PtrToStructure(buffer, Struct.GetType());
            Marshal.FreeHGlobal(buffer);
            return pkt_1;
        }
        //--------------------------------------------------------------
        //Send
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct DevIpChgPattern
        {
            /// <summary>
            /// Offsets: header 0, msgType 4, length 8, mac 12, username 44, password 76, wanType
            /// 140, wanIp 144, wanMask 160, wanGw 176, lanIp 192, lanMask 208, for 224 bytes in
            /// all.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public byte[] header;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public byte[] msgType;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public byte[] length;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public byte[] mac;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public byte[] username;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
            public byte[] password;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public byte[] wanType;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] wanIp;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] wanMask;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] wanGw;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] lanIp;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] lanMask;
        }

        //Recv        
        [StructLayout(LayoutKind.Sequential, Pack = 1)]          //SearchV2
        public struct DevSearchResp2Pkt
        {
            /// <summary>
            /// Offsets in the receive layout: WanIp 44, Mac 92, Platform 124, FirmwareVersion 128,
            /// PortHttp 160, ModelName 176, SerialNum 192, CompanyName 230, Rsvd2 264, for 268
            /// bytes in all.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public readonly byte[] Head;

            /// <summary>
            /// The private fields are never read here but still occupy their bytes, so removing or
            /// resizing one would shift every later offset. Being readonly does not stop the
            /// marshaler from filling them.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            private readonly byte[] MsgType;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            private readonly byte[] Length;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 24)]
            private readonly byte[] HostName;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            private readonly byte[] ProductId;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public readonly byte[] WanIp;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            private readonly byte[] LanIp;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] MulticastIp;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public byte[] Mac;

            /// <summary>
            /// Single-byte values are one-element arrays, so a reader takes Platform[0] rather than
            /// a plain byte.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
            public byte[] Platform;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
            public byte[] SearchVersion;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
            public byte[] Channel;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
            public byte[] cap;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public byte[] FirmwareVersion;

            /// <summary>
            /// Each port is two raw bytes. The struct fixes no byte order, so turning these bytes
            /// into a number is left to whoever reads them.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] PortHttp;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] PortSearch1;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] PortSearch2;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] PortRegister;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] PortControl;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] PortStream;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] PortMcast;

            /// <summary>
            /// Pad brings the port block to 16 bytes, which keeps ModelName at offset 176.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] Pad;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] ModelName;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 24)]
            public byte[] SerialNum;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
            public byte[] SystemType;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
            public byte[] DevType;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
            public byte[] ChannelId;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
            public byte[] Multiplexing;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
            public byte[] AudioWays;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
            public byte[] AudioType;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
            public byte[] MotionType;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
            public byte[] ProtocolType;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
            public byte[] EncoderType;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
            public byte[] AnalogVideo;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
            public byte[] Resolution;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
            public byte[] BitRate;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
            public byte[] FpsMode;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
            public byte[] FpsNumber;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
            public byte[] CompanyName;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 24)]
            public byte[] ModelDescription;

            /// <summary>
            /// Rsvd2 fills the last four bytes, so the layout ends at 268; it is also the first
            /// field left zero when a reply falls short.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public byte[] Rsvd2;
        }
    }
}
