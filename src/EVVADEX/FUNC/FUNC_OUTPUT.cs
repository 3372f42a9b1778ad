using System;

namespace EVVADEX.FUNC
{
    // 輸出: 交給 G 上的回呼
    public static class FUNC_OUTPUT
    {
        /* CALLBACK */
        public delegate void CALLBACK_CONSOLE(IntPtr userparam, string message);
        public delegate void CALLBACK_STATUS(IntPtr userparam, FILL_STATUS status);

        /* CLR FUNC */
        public static void SET_CONSOLE_CALLBACK(this G h, IntPtr userparam, CALLBACK_CONSOLE callback)
        {
            if (callback == null) throw new ArgumentNullException("callback");
            h.CONSOLE_CALLBACK_USER_PARAM = userparam;
            h.CONSOLE = callback;
        }

        public static void SET_STATUS_CALLBACK(this G h, IntPtr userparam, CALLBACK_STATUS callback)
        {
            if (callback == null) throw new ArgumentNullException("callback");
            h.STATUS_CALLBACK_USER_PARAM = userparam;
            h.STATUS = callback;
        }

        /* FUNC */
        public static void CONSOLE(G h, string message)
        {
            var CB = h.CONSOLE;
            if (CB != null) CB(h.CONSOLE_CALLBACK_USER_PARAM, message);
        }

        public static void STATUS(G h, FILL_STATUS status)
        {
            var CB = h.STATUS;
            if (CB != null) CB(h.STATUS_CALLBACK_USER_PARAM, status);
        }
    }
}
