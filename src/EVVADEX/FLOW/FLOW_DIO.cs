/*
 * Runs pass/fail checks of a device's digital inputs and outputs over URL commands and reports
 * each check as a STATUS value. Every step sends a command through FUNC_URL.SEND_URL and checks it
 * with FUNC_URL.CK_URL. Any status other than OK ends the test at once and is returned as is.
 * Readings are parsed by FUNC_DATA.DIO_STATUS and their DI and DO values are written to the
 * console. The manual test hands control to the UI through a callback stored on the handle, so
 * SET_DIO_CALLBACK has to be called before it. The automatic test configures ports, drives outputs
 * and checks that chosen input bits change from high to low.
 */
using System;
using EVVADEX.FUNC;

namespace EVVADEX.FLOW {
    public static class FLOW_DIO {
        /// <summary>
        /// A static flag shared by every handle and connection. It is cleared here before each UI
        /// wait, and nothing in this class ever sets it to true.
        /// </summary>
        public static bool DIO_WAIT_MSG_PUSH;
        /// <summary>
        /// Stores the user parameter and the callback on the handle. The manual DIO_TEST calls
        /// h.DIO_CALLBACK with no null check, so it needs this to have run first for the same
        /// handle. A null callback is rejected before either field changes.
        /// </summary>
        public static void SET_DIO_CALLBACK(this G h, IntPtr userparam, DIO_CALLBACK callback) {
            if (callback == null) throw new ArgumentNullException("callback");

            h.DIO_MANUAL_CALLBACK_USER_PARAM = userparam;
            h.DIO_CALLBACK = callback;
        }

        /// <summary>
        /// Called by the manual test with the stored user parameter and the action the operator is
        /// asked to perform.
        /// </summary>
        public delegate void DIO_CALLBACK(IntPtr userparam, UI_ACTION action);
        /// <summary>
        /// Manual test that needs an operator. It takes a baseline DIO reading, asks the UI for an
        /// action through the stored callback, waits, reads the status again and compares the two
        /// readings.
        /// </summary>
        public static STATUS DIO_TEST(this DIO_MANUAL_REQ REQ) {
            CONNECT XCONNECT = REQ.XCONNECT;
            G h = XCONNECT.H;
            DIO_MANUAL_CMD req = REQ.CMD;
            // Baseline reading A. Both manual commands use it for their later checks.
            URL_RESULT url = FUNC_URL.SEND_URL(XCONNECT, URL_CMD.DIO_STATUS, null);
            STATUS ck = FUNC_URL.CK_URL(url, STATUS.GET_DIO_STATUS_NG);
            if (ck != STATUS.OK) return ck;

            DIO_STATUS A = FUNC_DATA.DIO_STATUS(url);
            FUNC_OUTPUT.CONSOLE(h, string.Format("DI   {0}", A.DI));
            FUNC_OUTPUT.CONSOLE(h, string.Format("DO {0}", A.DO));

            FUNC_OUTPUT.CONSOLE(h, "WAIT_UI_MSG_ACTION");
            // Cleared before the switch, so the first wait in either case starts with the flag
            // false.
            DIO_WAIT_MSG_PUSH = false;
            switch (req) {
                case DIO_MANUAL_CMD.DI: {
                        // The operator is asked to push the input switch. After the wait, the DI
                        // value must differ from baseline A.
                        h.DIO_CALLBACK(h.DIO_MANUAL_CALLBACK_USER_PARAM, UI_ACTION.PUSH_INPUT_SW);
                        FUNC_WAIT.LOOP_WAIT(DIO_WAIT_MSG_PUSH);
                        FUNC_OUTPUT.CONSOLE(h, "EXIT_UI_MSG_WAIT_LOOP");

                        url = FUNC_URL.SEND_URL(XCONNECT, URL_CMD.DIO_STATUS, null);
                        ck = FUNC_URL.CK_URL(url, STATUS.GET_DIO_STATUS_NG);
                        if (ck != STATUS.OK) return ck;

                        DIO_STATUS B = FUNC_DATA.DIO_STATUS(url);
                        FUNC_OUTPUT.CONSOLE(h, string.Format("DI   {0}", B.DI));
                        FUNC_OUTPUT.CONSOLE(h, string.Format("DO {0}", B.DO));
                        // Compares the whole DI value, not one bit. For example, A.DI 5 and B.DI 5
                        // fail here, but 5 and 4 pass, whichever bit changed.
                        if (A.DI == B.DI) return STATUS.DI_1_CK_NG;

                        // Cleared again before the second wait, so a value left over from the push
                        // step is not carried into the release step.
                        DIO_WAIT_MSG_PUSH = false;
                        h.DIO_CALLBACK(h.DIO_MANUAL_CALLBACK_USER_PARAM, UI_ACTION.RELEASE_INPUT_SW);
                        FUNC_WAIT.LOOP_WAIT(DIO_WAIT_MSG_PUSH);
                        FUNC_OUTPUT.CONSOLE(h, "EXIT_UI_MSG_WAIT_LOOP");

                        url = FUNC_URL.SEND_URL(XCONNECT, URL_CMD.DIO_STATUS, null);
                        ck = FUNC_URL.CK_URL(url, STATUS.GET_DIO_STATUS_NG);
                        if (ck != STATUS.OK) return ck;

                        DIO_STATUS C = FUNC_DATA.DIO_STATUS(url);
                        FUNC_OUTPUT.CONSOLE(h, string.Format("DI   {0}", C.DI));
                        FUNC_OUTPUT.CONSOLE(h, string.Format("DO {0}", C.DO));
                        // Releasing the switch must change DI again, now compared with B and not
                        // with baseline A. Both steps return the same DI_1_CK_NG on failure.
                        if (B.DI == C.DI) return STATUS.DI_1_CK_NG;
                        return STATUS.DI_OK;
                    }
                case DIO_MANUAL_CMD.DI4DO2: {
                        // Drives the outputs with 0x03 before the operator acts. The later check
                        // then expects input bits 1 to 4 to read low.
                        url = FUNC_URL.SEND_URL(XCONNECT, URL_CMD.DIO_OUTPUT, "0x03");
                        ck = FUNC_URL.CK_URL(url, STATUS.SET_DIO_OUTPUT_NG);
                        if (ck != STATUS.OK) return ck;

                        // Blocks on the delay task before the UI is asked to act, so the outputs
                        // are driven before the operator is prompted.
                        FUNC_WAIT.DELAY(1000).Wait();
                        h.DIO_CALLBACK(h.DIO_MANUAL_CALLBACK_USER_PARAM, UI_ACTION.BY_UI_DESIGN_INPUT);
                        // Unlike the DI case, the flag is not cleared again here. It relies on the
                        // clear done before the switch.
                        FUNC_WAIT.LOOP_WAIT(DIO_WAIT_MSG_PUSH);

                        url = FUNC_URL.SEND_URL(XCONNECT, URL_CMD.DIO_STATUS, null);
                        ck = FUNC_URL.CK_URL(url, STATUS.GET_DIO_STATUS_NG);
                        if (ck != STATUS.OK) return ck;

                        DIO_STATUS B = FUNC_DATA.DIO_STATUS(url);
                        FUNC_OUTPUT.CONSOLE(h, string.Format("DI   {0}", B.DI));
                        FUNC_OUTPUT.CONSOLE(h, string.Format("DO {0}", B.DO));

                        // Bits are checked in order 1 to 4, and the first high bit decides the
                        // failure code, so only one failing input is reported.
                        if (FUNC_DATA.IS_BIT_HI_LEVEL(B.DI, 1)) return STATUS.DI_1_CK_NG;
                        if (FUNC_DATA.IS_BIT_HI_LEVEL(B.DI, 2)) return STATUS.DI_2_CK_NG;
                        if (FUNC_DATA.IS_BIT_HI_LEVEL(B.DI, 3)) return STATUS.DI_3_CK_NG;
                        if (FUNC_DATA.IS_BIT_HI_LEVEL(B.DI, 4)) return STATUS.DI_4_CK_NG;
                        return STATUS.DI4DO2_OK;
                    }
                default: throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Automatic test with no operator. It configures the port pins named in the command (DIO4,
        /// DIO8 and DIO16 only), sets all outputs to 0, checks that the chosen inputs read high,
        /// then drives the matching outputs. After a delay it checks that those inputs now read
        /// low.
        /// </summary>
        public static STATUS DIO_TEST(this DIO_REQ REQ) {
            CONNECT XCONNECT = REQ.XCONNECT;
            G h = XCONNECT.H;
            DIO_CMD req = REQ.CMD;

            // DIO1 and DIO2 skip port configuration and go straight to the zero output.
            if (req == DIO_CMD.DIO4) {
                URL_RESULT url1 = FUNC_URL.SEND_URL(XCONNECT, URL_CMD.DIO_PORT_CONFIG, "DO,1");
                STATUS ck1 = FUNC_URL.CK_URL(url1, STATUS.SET_DIO_PORT_CONFIG_NG);
                if (ck1 != STATUS.OK) return ck1;

                url1 = FUNC_URL.SEND_URL(XCONNECT, URL_CMD.DIO_PORT_CONFIG, "DO,2");
                ck1 = FUNC_URL.CK_URL(url1, STATUS.SET_DIO_PORT_CONFIG_NG);
                if (ck1 != STATUS.OK) return ck1;
            }

            // Configures pins 1, 2, 5 and 6. This matches the later output 0x33, binary 0011 0011,
            // which has bits 0, 1, 4 and 5 set.
            if (req == DIO_CMD.DIO8) {
                URL_RESULT url2 = FUNC_URL.SEND_URL(XCONNECT, URL_CMD.DIO_PORT_CONFIG, "DO,1");
                STATUS ck2 = FUNC_URL.CK_URL(url2, STATUS.SET_DIO_PORT_CONFIG_NG);
                if (ck2 != STATUS.OK) return ck2;

                url2 = FUNC_URL.SEND_URL(XCONNECT, URL_CMD.DIO_PORT_CONFIG, "DO,2");
                ck2 = FUNC_URL.CK_URL(url2, STATUS.SET_DIO_PORT_CONFIG_NG);
                if (ck2 != STATUS.OK) return ck2;

                url2 = FUNC_URL.SEND_URL(XCONNECT, URL_CMD.DIO_PORT_CONFIG, "DO,5");
                ck2 = FUNC_URL.CK_URL(url2, STATUS.SET_DIO_PORT_CONFIG_NG);
                if (ck2 != STATUS.OK) return ck2;

                url2 = FUNC_URL.SEND_URL(XCONNECT, URL_CMD.DIO_PORT_CONFIG, "DO,6");
                ck2 = FUNC_URL.CK_URL(url2, STATUS.SET_DIO_PORT_CONFIG_NG);
                if (ck2 != STATUS.OK) return ck2;
            }

            // Configures pins 1, 2, 5, 6, 9, 10, 13 and 14. This matches the later output 0x3333,
            // which repeats the 0x33 pattern in both bytes.
            if (req == DIO_CMD.DIO16) {
                URL_RESULT url3 = FUNC_URL.SEND_URL(XCONNECT, URL_CMD.DIO_PORT_CONFIG, "DO,1");
                STATUS ck3 = FUNC_URL.CK_URL(url3, STATUS.SET_DIO_PORT_CONFIG_NG);
                if (ck3 != STATUS.OK) return ck3;

                url3 = FUNC_URL.SEND_URL(XCONNECT, URL_CMD.DIO_PORT_CONFIG, "DO,2");
                ck3 = FUNC_URL.CK_URL(url3, STATUS.SET_DIO_PORT_CONFIG_NG);
                if (ck3 != STATUS.OK) return ck3;

                url3 = FUNC_URL.SEND_URL(XCONNECT, URL_CMD.DIO_PORT_CONFIG, "DO,5");
                ck3 = FUNC_URL.CK_URL(url3, STATUS.SET_DIO_PORT_CONFIG_NG);
                if (ck3 != STATUS.OK) return ck3;

                url3 = FUNC_URL.SEND_URL(XCONNECT, URL_CMD.DIO_PORT_CONFIG, "DO,6");
                ck3 = FUNC_URL.CK_URL(url3, STATUS.SET_DIO_PORT_CONFIG_NG);
                if (ck3 != STATUS.OK) return ck3;

                url3 = FUNC_URL.SEND_URL(XCONNECT, URL_CMD.DIO_PORT_CONFIG, "DO,9");
                ck3 = FUNC_URL.CK_URL(url3, STATUS.SET_DIO_PORT_CONFIG_NG);
                if (ck3 != STATUS.OK) return ck3;

                url3 = FUNC_URL.SEND_URL(XCONNECT, URL_CMD.DIO_PORT_CONFIG, "DO,10");
                ck3 = FUNC_URL.CK_URL(url3, STATUS.SET_DIO_PORT_CONFIG_NG);
                if (ck3 != STATUS.OK) return ck3;

                url3 = FUNC_URL.SEND_URL(XCONNECT, URL_CMD.DIO_PORT_CONFIG, "DO,13");
                ck3 = FUNC_URL.CK_URL(url3, STATUS.SET_DIO_PORT_CONFIG_NG);
                if (ck3 != STATUS.OK) return ck3;

                url3 = FUNC_URL.SEND_URL(XCONNECT, URL_CMD.DIO_PORT_CONFIG, "DO,14");
                ck3 = FUNC_URL.CK_URL(url3, STATUS.SET_DIO_PORT_CONFIG_NG);
                if (ck3 != STATUS.OK) return ck3;
            }


            // All outputs are driven to 0 before the baseline read, so the default check sees
            // inputs with no output active. For a command outside the handled cases, these two
            // calls still go out before the switch below throws.
            URL_RESULT url = FUNC_URL.SEND_URL(XCONNECT, URL_CMD.DIO_OUTPUT, "0x0");
            STATUS ck = FUNC_URL.CK_URL(url, STATUS.SET_DIO_OUTPUT_NG);
            if (ck != STATUS.OK) return ck;

            url = FUNC_URL.SEND_URL(XCONNECT, URL_CMD.DIO_STATUS, null);
            ck = FUNC_URL.CK_URL(url, STATUS.GET_DIO_STATUS_NG);
            if (ck != STATUS.OK) return ck;

            var A = FUNC_DATA.DIO_STATUS(url);

            FUNC_OUTPUT.CONSOLE(h, string.Format("DI   {0}", A.DI));
            FUNC_OUTPUT.CONSOLE(h, string.Format("DO {0}", A.DO));

            // Default check: each input tied to the command must read high in baseline A. Only
            // after that are the outputs driven.
            switch (req) {
                case DIO_CMD.DIO1: {
                        // DIO1 and DIO2 each check one input and drive one output bit: 0x01 for
                        // input 1 and 0x02 for input 2.
                        if (!FUNC_DATA.IS_BIT_HI_LEVEL(A.DI, 1)) return STATUS.DI_1_DEFAULT_NG;

                        url = FUNC_URL.SEND_URL(XCONNECT, URL_CMD.DIO_OUTPUT, "0x01");
                        ck = FUNC_URL.CK_URL(url, STATUS.SET_DIO_OUTPUT_NG);
                        if (ck != STATUS.OK) return ck;
                    } break;
                case DIO_CMD.DIO2: {
                        if (!FUNC_DATA.IS_BIT_HI_LEVEL(A.DI, 2)) return STATUS.DI_2_DEFAULT_NG;

                        url = FUNC_URL.SEND_URL(XCONNECT, URL_CMD.DIO_OUTPUT, "0x02");
                        ck = FUNC_URL.CK_URL(url, STATUS.SET_DIO_OUTPUT_NG);
                        if (ck != STATUS.OK) return ck;
                    } break;
                case DIO_CMD.DIO4: {
                        if (!FUNC_DATA.IS_BIT_HI_LEVEL(A.DI, 3)) return STATUS.DI_3_DEFAULT_NG;
                        if (!FUNC_DATA.IS_BIT_HI_LEVEL(A.DI, 4)) return STATUS.DI_4_DEFAULT_NG;

                        // 0x03 sets the two low output bits, and inputs 3 and 4 are expected to
                        // follow. Each output pair is checked through the input pair two positions
                        // higher.
                        url = FUNC_URL.SEND_URL(XCONNECT, URL_CMD.DIO_OUTPUT, "0x03");
                        ck = FUNC_URL.CK_URL(url, STATUS.SET_DIO_OUTPUT_NG);
                        if (ck != STATUS.OK) return ck;
                    } break;
                case DIO_CMD.DIO8: {
                        if (!FUNC_DATA.IS_BIT_HI_LEVEL(A.DI, 3)) return STATUS.DI_3_DEFAULT_NG;
                        if (!FUNC_DATA.IS_BIT_HI_LEVEL(A.DI, 4)) return STATUS.DI_4_DEFAULT_NG;
                        if (!FUNC_DATA.IS_BIT_HI_LEVEL(A.DI, 7)) return STATUS.DI_7_DEFAULT_NG;
                        if (!FUNC_DATA.IS_BIT_HI_LEVEL(A.DI, 8)) return STATUS.DI_8_DEFAULT_NG;

                        // 0x33 drives outputs 1, 2, 5 and 6, and inputs 3, 4, 7 and 8 were checked
                        // above. That is the same offset of two repeated in the next group of
                        // four.
                        url = FUNC_URL.SEND_URL(XCONNECT, URL_CMD.DIO_OUTPUT, "0x33");
                        ck = FUNC_URL.CK_URL(url, STATUS.SET_DIO_OUTPUT_NG);
                        if (ck != STATUS.OK) return ck;
                    } break;
                case DIO_CMD.DIO16: {
                        if (!FUNC_DATA.IS_BIT_HI_LEVEL(A.DI, 3)) return STATUS.DI_3_DEFAULT_NG;
                        if (!FUNC_DATA.IS_BIT_HI_LEVEL(A.DI, 4)) return STATUS.DI_4_DEFAULT_NG;
                        if (!FUNC_DATA.IS_BIT_HI_LEVEL(A.DI, 7)) return STATUS.DI_7_DEFAULT_NG;
                        if (!FUNC_DATA.IS_BIT_HI_LEVEL(A.DI, 8)) return STATUS.DI_8_DEFAULT_NG;
                        if (!FUNC_DATA.IS_BIT_HI_LEVEL(A.DI, 11)) return STATUS.DI_11_DEFAULT_NG;
                        if (!FUNC_DATA.IS_BIT_HI_LEVEL(A.DI, 12)) return STATUS.DI_12_DEFAULT_NG;
                        if (!FUNC_DATA.IS_BIT_HI_LEVEL(A.DI, 15)) return STATUS.DI_15_DEFAULT_NG;
                        if (!FUNC_DATA.IS_BIT_HI_LEVEL(A.DI, 16)) return STATUS.DI_16_DEFAULT_NG;

                        // 0x3333 extends the DIO8 pattern to 16 bits, pairing with inputs 3, 4, 7,
                        // 8, 11, 12, 15 and 16.
                        url = FUNC_URL.SEND_URL(XCONNECT, URL_CMD.DIO_OUTPUT, "0x3333");
                        ck = FUNC_URL.CK_URL(url, STATUS.SET_DIO_OUTPUT_NG);
                        if (ck != STATUS.OK) return ck;
                    } break;
                // Unknown commands throw here, after port configuration (if any) and the
                // zero-output baseline have already been sent.
                default: throw new ArgumentOutOfRangeException();
            }

            // Blocks on a delay of 1000 before the second reading, so the inputs have time to
            // follow the outputs just driven.
            FUNC_WAIT.DELAY(1000).Wait();
            url = FUNC_URL.SEND_URL(XCONNECT, URL_CMD.DIO_STATUS, null);
            ck = FUNC_URL.CK_URL(url, STATUS.GET_DIO_STATUS_NG);
            if (ck != STATUS.OK) return ck;

            var B = FUNC_DATA.DIO_STATUS(url);

            FUNC_OUTPUT.CONSOLE(h, string.Format("DI   {0}", B.DI));
            FUNC_OUTPUT.CONSOLE(h, string.Format("DO {0}", B.DO));

            // Pass condition: every input that read high in A must now read low. The first input
            // still high returns its own CK_NG code, and the DIOn_OK status is returned only when
            // all of them are low.
            switch (req) {
                case DIO_CMD.DIO1:
                    if (FUNC_DATA.IS_BIT_HI_LEVEL(B.DI, 1)) return STATUS.DI_1_CK_NG;
                    return STATUS.DIO1_OK;
                case DIO_CMD.DIO2:
                    if (FUNC_DATA.IS_BIT_HI_LEVEL(B.DI, 2)) return STATUS.DI_2_CK_NG;
                    return STATUS.DIO2_OK;
                case DIO_CMD.DIO4:
                    if (FUNC_DATA.IS_BIT_HI_LEVEL(B.DI, 3)) return STATUS.DI_3_CK_NG;
                    if (FUNC_DATA.IS_BIT_HI_LEVEL(B.DI, 4)) return STATUS.DI_4_CK_NG;
                    return STATUS.DIO4_OK;
                case DIO_CMD.DIO8:
                    if (FUNC_DATA.IS_BIT_HI_LEVEL(B.DI, 3)) return STATUS.DI_3_CK_NG;
                    if (FUNC_DATA.IS_BIT_HI_LEVEL(B.DI, 4)) return STATUS.DI_4_CK_NG;
                    if (FUNC_DATA.IS_BIT_HI_LEVEL(B.DI, 7)) return STATUS.DI_7_CK_NG;
                    if (FUNC_DATA.IS_BIT_HI_LEVEL(B.DI, 8)) return STATUS.DI_8_CK_NG;
                    return STATUS.DIO8_OK;
                case DIO_CMD.DIO16:
                    // The bits are checked in ascending order, so with both 7 and 12 still high,
                    // DI_7_CK_NG is returned.
                    if (FUNC_DATA.IS_BIT_HI_LEVEL(B.DI, 3)) return STATUS.DI_3_CK_NG;
                    if (FUNC_DATA.IS_BIT_HI_LEVEL(B.DI, 4)) return STATUS.DI_4_CK_NG;
                    if (FUNC_DATA.IS_BIT_HI_LEVEL(B.DI, 7)) return STATUS.DI_7_CK_NG;
                    if (FUNC_DATA.IS_BIT_HI_LEVEL(B.DI, 8)) return STATUS.DI_8_CK_NG;
                    if (FUNC_DATA.IS_BIT_HI_LEVEL(B.DI, 11)) return STATUS.DI_11_CK_NG;
                    if (FUNC_DATA.IS_BIT_HI_LEVEL(B.DI, 12)) return STATUS.DI_12_CK_NG;
                    if (FUNC_DATA.IS_BIT_HI_LEVEL(B.DI, 15)) return STATUS.DI_15_CK_NG;
                    if (FUNC_DATA.IS_BIT_HI_LEVEL(B.DI, 16)) return STATUS.DI_16_CK_NG;
                    return STATUS.DIO16_OK;
                default: throw new ArgumentOutOfRangeException();
            }
        }
    }
}
