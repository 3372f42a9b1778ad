/*
 * Runs pan/tilt burn-in and smoothness tests on a connected camera by sending a fixed script of
 * commands through FUNC_URL.SEND_URL, checking the replies of the test steps with CK_URL and
 * returning at the first failure. The preset-and-tour methods move to positions, store them as
 * presets, start tour 1, block while it runs, stop it, read a pair of step errors twice and
 * compare all four values with a limit taken from the connection's H object. Their finally blocks
 * call a RESTORE_ method that returns focus to ZOOM_AF and resets the tour and preset indices that
 * were used. The move-only methods issue direct UPLEFT/DOWNRIGHT moves, each followed by STOP, and
 * restore only the focus. Progress goes out through FUNC_OUTPUT.STATUS, tagged with a UID built
 * from the connection's MAC, Ip and Port.
 */
using System;

namespace EVVADEX.FLOW
{
    /// <summary>
    /// Extension methods on CONNECT. The class has no fields, so the only state between steps is
    /// the method locals and whatever the camera keeps, such as presets, tours and focus mode.
    /// </summary>
    public static class FLOW_PTZ_BURN_IN
    {
        /// <summary>
        /// Runs the two-half burn-in with two presets per half. The second half repeats the first
        /// with the first coordinate of every ABSOLUTE position negated, for example 17000 becomes
        /// -17000. It returns the first failing step's NG code, PTZ_BURN_IN_NG if any of the four
        /// error values falls outside the allowed band, and PTZ_BURN_IN_OK otherwise.
        /// </summary>
        public static STATUS PTZ_BURN_IN_B9X(this CONNECT xConnect, int burn_in_time)
        {
            // G supplies PTZ_BURN_IN_STEP for the final range check and is passed to every status
            // report. UID tags those reports with this camera's MAC, Ip and Port.
            var G = xConnect.H; var UID = new UID(G, xConnect.MAC, xConnect.Ip, xConnect.Port);

            // Integer division: each half blocks for half the requested time, so 600 gives 300 per
            // half and 7 gives 3, which drops the odd unit.
            var set_out_time = burn_in_time / 2;

            // LONG_WATING_START is matched by LONG_WATING_END after NORMAL_WAIT. A step that fails
            // in between returns before the END is reported, so the receiver can see a START
            // without an END.
            EVVADEX.FUNC.FUNC_OUTPUT.STATUS(G, new FILL_STATUS(UID, STATUS.LONG_WATING_START));

            EVVADEX.FUNC.FUNC_OUTPUT.STATUS(G, new FILL_STATUS(UID, STATUS.PTZ_BURN_IN_1ST_START));

            //0이면 우측최고점,4500

            var result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.FOCUS, "MANUAL");
            // CK_URL turns the reply into OK or the failure code passed in. Every step follows
            // this pattern, so the caller learns which step failed from the specific NG code
            // returned.
            var status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_ZOOM_FOUCUS_NG);
            // This check runs before the try, so if switching focus to MANUAL fails, nothing is
            // restored. Cleanup only runs once the camera has accepted MANUAL.
            if (status != STATUS.OK) return status;
            // Both strings are declared outside the try so the checks after finally can read them.
            // The compiler accepts this because every path that leaves the try without returning
            // has assigned both of them.
            string ERROR_1ST_STEPS, ERROR_2ST_STEPS;
            // The finally runs on every exit from the try, including each early return.
            // RESTORE_B9X therefore still sends its commands after a failed step, and the value
            // returned is the failing step's code, which was evaluated before the finally ran.
            try   // 중간에 실패해도 복원
            {

            // The first half starts from ABSOLUTE 0,0 before moving to the first position that is
            // stored as a preset.
            result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.POSITION, "ABSOLUTE,0,0,5,5");
            status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_POSITION_NG);
            if (status != STATUS.OK) return status;

            // DELAY returns a task, and .Wait() blocks this thread for the pause so the next
            // command goes out only after it ends.
            EVVADEX.FUNC.FUNC_WAIT.DELAY(500).Wait();

            // The order is move, pause, then PTZ_PRESET_SET. Preset 1 is stored after the move
            // reaches this position.
            result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.POSITION, "ABSOLUTE,1000,1000,5,5");
            status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_POSITION_NG);
            if (status != STATUS.OK) return status;

            EVVADEX.FUNC.FUNC_WAIT.DELAY(500).Wait();

            // The preset command names its index in the first field and its label in the last
            // field (P1). PTZ_BURN_IN_B9X uses only indices 1 and 2, which matches what
            // RESTORE_B9X resets.
            result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.PTZ_PRESET_SET, "1,1,0,0,65535,5,5,7,10,P1");
            status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_PRESET_SET_NG);
            if (status != STATUS.OK) return status;

            // The second position is stored as preset 2 below, after the same 500 pause.
            result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.POSITION, "ABSOLUTE,17000,8000,5,5");
            status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_POSITION_NG);
            if (status != STATUS.OK) return status;

            EVVADEX.FUNC.FUNC_WAIT.DELAY(500).Wait();

            // This overwrites any existing preset 2. The second half writes indices 1 and 2 again
            // with its own positions.
            result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.PTZ_PRESET_SET, "2,1,0,0,65535,5,5,7,10,P2");
            status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_PRESET_SET_NG);
            if (status != STATUS.OK) return status;

            // Tour 1 gets two entries. The two strings differ only in their second, fourth and
            // sixth fields, which are 1 in this one and 2 in the next.
            result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.PTZ_TOUR_SET, "1,1,1,1,216,1,5,5,7");
            status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_TOUR_SET_NG);
            if (status != STATUS.OK) return status;

            // The tour entries must be in place before TOUR1 is sent below, because the tour
            // starts with whatever entries exist at that moment.
            result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.PTZ_TOUR_SET, "1,2,1,2,216,2,5,5,7");
            status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_TOUR_SET_NG);
            if (status != STATUS.OK) return status;

            // Starts tour 1 on the camera. The camera moves on its own while this thread blocks in
            // NORMAL_WAIT.
            result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.PTZ_TOUR_STATE, "TOUR1");
            status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_TOUR_STATE_NG);
            if (status != STATUS.OK) return status;

            // Reports PROCESSING just before the long blocking wait, so observers can tell the
            // tour is running.
            EVVADEX.FUNC.FUNC_OUTPUT.STATUS(G, new FILL_STATUS(UID, STATUS.PROCESSING));

            // Blocks for set_out_time while the tour runs. This wait is where most of the method's
            // duration is spent.
            EVVADEX.FUNC.FUNC_WAIT.NORMAL_WAIT(UID, set_out_time);

            EVVADEX.FUNC.FUNC_OUTPUT.STATUS(G, new FILL_STATUS(UID, STATUS.LONG_WATING_END));

            // Marks the end of the first half's running time. The tour keeps moving until the
            // DISABLE command below.
            EVVADEX.FUNC.FUNC_OUTPUT.STATUS(G, new FILL_STATUS(UID, STATUS.PTZ_BURN_IN_1ST_END));

            // Stops the tour before the final move and the error query, so the head is not still
            // touring when the step error is read.
            result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.PTZ_TOUR_STATE, "DISABLE");
            status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_TOUR_STATE_NG);
            if (status != STATUS.OK) return status;

            // In the first half, one more ABSOLUTE move and a pause come before the error read.
            // The second half reads right after DISABLE, with no extra move.
            result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.POSITION, "ABSOLUTE,-1000,4500,5,5");
            status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_POSITION_NG);
            if (status != STATUS.OK) return status;

            EVVADEX.FUNC.FUNC_WAIT.DELAY(500).Wait();

            // GET_PT_ERROR_IN_STEPS is reported before the query, so a GET_PT_ERROR_IN_STEPS_NG
            // return can be traced to this read.
            EVVADEX.FUNC.FUNC_OUTPUT.STATUS(G, new FILL_STATUS(UID, STATUS.GET_PT_ERROR_IN_STEPS));

            // The query is sent with a null value. Its reply, if CK_URL passes, is parsed by
            // GET_VALUE into comma-separated text.
            result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.PT_ERROR_IN_STEPS, null);
            status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.GET_PT_ERROR_IN_STEPS_NG);
            if (status != STATUS.OK) return status;

            // Kept as raw text here. It is split and parsed only after the finally block, once the
            // camera has been restored.
            ERROR_1ST_STEPS = EVVADEX.FUNC.FUNC_DATA.GET_VALUE(result);

            // The raw error text is published with the 1ST_RESULT status before any range check,
            // so it is logged even when the final verdict is NG.
            EVVADEX.FUNC.FUNC_OUTPUT.STATUS(G, new FILL_STATUS(UID, STATUS.PTZ_BURN_IN_1ST_RESULT, ERROR_1ST_STEPS));


            // The second half opens a new START/END pair for its own long wait.
            EVVADEX.FUNC.FUNC_OUTPUT.STATUS(G, new FILL_STATUS(UID, STATUS.LONG_WATING_START));

            EVVADEX.FUNC.FUNC_OUTPUT.STATUS(G, new FILL_STATUS(UID, STATUS.PTZ_BURN_IN_2ST_START));

            //180이면 좌측최고점,-4500

            result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.POSITION, "ABSOLUTE,0,0,5,5");
            // The second half repeats the setup with negated first coordinates. Presets 1 and 2
            // and tour 1 are rewritten with the same index fields as before.
            status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_POSITION_NG);
            if (status != STATUS.OK) return status;

            // Same 500 pause after each ABSOLUTE move as in the first half.
            EVVADEX.FUNC.FUNC_WAIT.DELAY(500).Wait();

            result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.POSITION, "ABSOLUTE,-1000,1000,5,5");
            status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_POSITION_NG);
            if (status != STATUS.OK) return status;

            EVVADEX.FUNC.FUNC_WAIT.DELAY(500).Wait();

            // Overwrites preset 1 from the first half with the position just reached at
            // -1000,1000.
            result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.PTZ_PRESET_SET, "1,1,0,0,65535,5,5,7,10,P1");
            status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_PRESET_SET_NG);
            if (status != STATUS.OK) return status;

            // Mirror of the first half's 17000,8000 position. It is stored as preset 2 after the
            // pause.
            result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.POSITION, "ABSOLUTE,-17000,8000,5,5");
            status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_POSITION_NG);
            if (status != STATUS.OK) return status;

            EVVADEX.FUNC.FUNC_WAIT.DELAY(500).Wait();

            // Preset 2 now holds the second half's position. The tour entries that follow are
            // identical to the first half's.
            result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.PTZ_PRESET_SET, "2,1,0,0,65535,5,5,7,10,P2");
            status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_PRESET_SET_NG);
            if (status != STATUS.OK) return status;

            // The same two tour entries are sent again, so tour 1 points at the rewritten presets
            // 1 and 2.
            result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.PTZ_TOUR_SET, "1,1,1,1,216,1,5,5,7");
            status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_TOUR_SET_NG);
            if (status != STATUS.OK) return status;

            result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.PTZ_TOUR_SET, "1,2,1,2,216,2,5,5,7");
            status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_TOUR_SET_NG);
            if (status != STATUS.OK) return status;

            // Starts the second half's tour. It runs for the same set_out_time as the first half.
            result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.PTZ_TOUR_STATE, "TOUR1");
            status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_TOUR_STATE_NG);
            if (status != STATUS.OK) return status;

            EVVADEX.FUNC.FUNC_OUTPUT.STATUS(G, new FILL_STATUS(UID, STATUS.PROCESSING));

            // The total of both waits is 2 × (burn_in_time / 2), which equals burn_in_time when it
            // is even and is one less when it is odd.
            EVVADEX.FUNC.FUNC_WAIT.NORMAL_WAIT(UID, set_out_time);

            EVVADEX.FUNC.FUNC_OUTPUT.STATUS(G, new FILL_STATUS(UID, STATUS.LONG_WATING_END));

            EVVADEX.FUNC.FUNC_OUTPUT.STATUS(G, new FILL_STATUS(UID, STATUS.PTZ_BURN_IN_2ST_END));

            // After DISABLE, the error is queried directly. No ABSOLUTE move comes before the
            // second read.
            result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.PTZ_TOUR_STATE, "DISABLE");
            status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_TOUR_STATE_NG);
            if (status != STATUS.OK) return status;

            // Announces the second error query with the same status code as the first.
            EVVADEX.FUNC.FUNC_OUTPUT.STATUS(G, new FILL_STATUS(UID, STATUS.GET_PT_ERROR_IN_STEPS));

            // Same query as the first half. Its reply is parsed into ERROR_2ST_STEPS.
            result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.PT_ERROR_IN_STEPS, null);
            status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.GET_PT_ERROR_IN_STEPS_NG);
            if (status != STATUS.OK) return status;

            // Assigned only on this path. Reaching the end of the try means both error strings
            // hold values.
            ERROR_2ST_STEPS = EVVADEX.FUNC.FUNC_DATA.GET_VALUE(result);

            // Publishes the second half's raw error text before the range check.
            EVVADEX.FUNC.FUNC_OUTPUT.STATUS(G, new FILL_STATUS(UID, STATUS.PTZ_BURN_IN_2ST_RESULT, ERROR_2ST_STEPS));


            }
            finally
            {
                // The replies of RESTORE_B9X's commands are not checked, so they never change the
                // returned status.
                RESTORE_B9X(xConnect);
            }

            //오차가 허용 step을 벗어나면 NG
            EVVADEX.FUNC.FUNC_OUTPUT.STATUS(G, new FILL_STATUS(UID, STATUS.CHECKING));

            // Both strings must have at least two comma-separated fields, because indices 0 and 1
            // are read. For example, "3,-2" becomes ["3","-2"].
            var firstResult = ERROR_1ST_STEPS.Split(',');
            var secondResult = ERROR_2ST_STEPS.Split(',');

            // TryParse leaves 0 when the text is not an integer. For example, "abc" gives 0, which
            // lies inside the band and passes the check below.
            int f_x; int.TryParse(firstResult[0], out f_x);
            int f_y; int.TryParse(firstResult[1], out f_y);
            int f_z; int.TryParse(secondResult[0], out f_z);
            int f_w; int.TryParse(secondResult[1], out f_w);

            // The band is inclusive. With PTZ_BURN_IN_STEP at 10, values from -10 through 10 pass
            // and 11 or -11 returns PTZ_BURN_IN_NG. The checks run in the order x, y, z, w, and
            // the first out-of-range value decides.
            if (f_x > G.PTZ_BURN_IN_STEP || f_x < -G.PTZ_BURN_IN_STEP) return STATUS.PTZ_BURN_IN_NG;
            if (f_y > G.PTZ_BURN_IN_STEP || f_y < -G.PTZ_BURN_IN_STEP) return STATUS.PTZ_BURN_IN_NG;
            if (f_z > G.PTZ_BURN_IN_STEP || f_z < -G.PTZ_BURN_IN_STEP) return STATUS.PTZ_BURN_IN_NG;
            if (f_w > G.PTZ_BURN_IN_STEP || f_w < -G.PTZ_BURN_IN_STEP) return STATUS.PTZ_BURN_IN_NG;

            // Reached only when both values from both halves lie within ±PTZ_BURN_IN_STEP.
            return STATUS.PTZ_BURN_IN_OK;
        }

        /// <summary>
        /// Same two-half structure and verdict as PTZ_BURN_IN_B9X, but each half stores five
        /// presets and builds a five-entry tour. The first half's error read follows two ABSOLUTE
        /// moves, and RESTORE_NON_B9X resets preset indices 1 through 5.
        /// </summary>
        public static STATUS PTZ_BURN_IN_NON_B9X(this CONNECT xConnect, int burn_in_time)
        {
            var G = xConnect.H; var UID = new UID(G, xConnect.MAC, xConnect.Ip, xConnect.Port);

            // Halved with integer division, as in the B9X variant. For example, 601 gives 300 per
            // half.
            var set_out_time = burn_in_time / 2;

            EVVADEX.FUNC.FUNC_OUTPUT.STATUS(G, new FILL_STATUS(UID, STATUS.LONG_WATING_START));

            EVVADEX.FUNC.FUNC_OUTPUT.STATUS(G, new FILL_STATUS(UID, STATUS.PTZ_BURN_IN_1ST_START));

            //0이면 우측최고점,4500

            var result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.FOCUS, "MANUAL");
            // The MANUAL focus check stays outside the try, so a refusal here returns without any
            // restore.
            var status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_ZOOM_FOUCUS_NG);
            if (status != STATUS.OK) return status;
            string ERROR_1ST_STEPS, ERROR_2ST_STEPS;
            // The finally block calls RESTORE_NON_B9X on every exit from the try, early returns
            // included.
            try   // 중간에 실패해도 복원
            {

            // Starts from ABSOLUTE 0,0 before the first stored position.
            result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.POSITION, "ABSOLUTE,0,0,5,5");
            status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_POSITION_NG);
            if (status != STATUS.OK) return status;

            EVVADEX.FUNC.FUNC_WAIT.DELAY(500).Wait();

            // Five positions follow, each stored by move, 500 pause, then PTZ_PRESET_SET with
            // indices 1 to 5. The second half uses the same values with the first coordinate
            // negated.
            result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.POSITION, "ABSOLUTE,17400,8900,5,5");
            status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_POSITION_NG);
            if (status != STATUS.OK) return status;

            EVVADEX.FUNC.FUNC_WAIT.DELAY(500).Wait();

            // Preset 1 holds the 17400,8900 position reached just above.
            result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.PTZ_PRESET_SET, "1,1,0,0,65535,5,5,7,10,P1");
            status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_PRESET_SET_NG);
            if (status != STATUS.OK) return status;

            result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.POSITION, "ABSOLUTE,3570,1800,5,5");
            status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_POSITION_NG);
            if (status != STATUS.OK) return status;

            EVVADEX.FUNC.FUNC_WAIT.DELAY(500).Wait();

            // Preset 2 holds 3570,1800.
            result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.PTZ_PRESET_SET, "2,1,0,0,65535,5,5,7,10,P2");
            status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_PRESET_SET_NG);
            if (status != STATUS.OK) return status;

            result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.POSITION, "ABSOLUTE,14820,7200,5,5");
            status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_POSITION_NG);
            if (status != STATUS.OK) return status;

            EVVADEX.FUNC.FUNC_WAIT.DELAY(500).Wait();

            // Preset 3 holds 14820,7200.
            result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.PTZ_PRESET_SET, "3,1,0,0,65535,5,5,7,10,P3");
            status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_PRESET_SET_NG);
            if (status != STATUS.OK) return status;

            result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.POSITION, "ABSOLUTE,7140,3600,5,5");
            status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_POSITION_NG);
            if (status != STATUS.OK) return status;

            EVVADEX.FUNC.FUNC_WAIT.DELAY(500).Wait();

            // Preset 4 holds 7140,3600.
            result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.PTZ_PRESET_SET, "4,1,0,0,65535,5,5,7,10,P4");
            status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_PRESET_SET_NG);
            if (status != STATUS.OK) return status;

            result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.POSITION, "ABSOLUTE,10710,4500,5,5");
            status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_POSITION_NG);
            if (status != STATUS.OK) return status;

            EVVADEX.FUNC.FUNC_WAIT.DELAY(500).Wait();

            // Preset 5 holds 10710,4500. This is the last preset before the tour entries are
            // written.
            result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.PTZ_PRESET_SET, "5,1,0,0,65535,5,5,7,10,P5");
            status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_PRESET_SET_NG);
            if (status != STATUS.OK) return status;

            // Five tour entries follow. The second and fourth fields run from 1 to 5, and the
            // sixth field is 1 in the first entry and 2 in the other four.
            result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.PTZ_TOUR_SET, "1,1,1,1,216,1,5,5,7");
            status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_TOUR_SET_NG);
            if (status != STATUS.OK) return status;

            result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.PTZ_TOUR_SET, "1,2,1,2,216,2,5,5,7");
            status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_TOUR_SET_NG);
            if (status != STATUS.OK) return status;

            result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.PTZ_TOUR_SET, "1,3,1,3,216,2,5,5,7");
            status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_TOUR_SET_NG);
            if (status != STATUS.OK) return status;

            result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.PTZ_TOUR_SET, "1,4,1,4,216,2,5,5,7");
            status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_TOUR_SET_NG);
            if (status != STATUS.OK) return status;

            result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.PTZ_TOUR_SET, "1,5,1,5,216,2,5,5,7");
            status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_TOUR_SET_NG);
            if (status != STATUS.OK) return status;

            // The tour starts only after all five entries have been sent.
            result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.PTZ_TOUR_STATE, "TOUR1");
            status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_TOUR_STATE_NG);
            if (status != STATUS.OK) return status;

            EVVADEX.FUNC.FUNC_OUTPUT.STATUS(G, new FILL_STATUS(UID, STATUS.PROCESSING));

            // Blocks for set_out_time while the five-entry tour runs.
            EVVADEX.FUNC.FUNC_WAIT.NORMAL_WAIT(UID, set_out_time);

            EVVADEX.FUNC.FUNC_OUTPUT.STATUS(G, new FILL_STATUS(UID, STATUS.LONG_WATING_END));

            EVVADEX.FUNC.FUNC_OUTPUT.STATUS(G, new FILL_STATUS(UID, STATUS.PTZ_BURN_IN_1ST_END));

            // Stops the tour before the two positioning moves and the error read.
            result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.PTZ_TOUR_STATE, "DISABLE");
            status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_TOUR_STATE_NG);
            if (status != STATUS.OK) return status;

            // The first half makes two moves after DISABLE, -2000,4500 and then -17600,4500, each
            // followed by a 500 pause. The second half makes only the -17600,4500 move.
            result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.POSITION, "ABSOLUTE,-2000,4500,5,5");
            status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_POSITION_NG);
            if (status != STATUS.OK) return status;

            EVVADEX.FUNC.FUNC_WAIT.DELAY(500).Wait();

            result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.POSITION, "ABSOLUTE,-17600,4500,5,5");
            status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_POSITION_NG);
            if (status != STATUS.OK) return status;

            EVVADEX.FUNC.FUNC_WAIT.DELAY(500).Wait();

            // Announces the first error query.
            EVVADEX.FUNC.FUNC_OUTPUT.STATUS(G, new FILL_STATUS(UID, STATUS.GET_PT_ERROR_IN_STEPS));

            result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.PT_ERROR_IN_STEPS, null);
            status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.GET_PT_ERROR_IN_STEPS_NG);
            if (status != STATUS.OK) return status;

            // The raw reply value is stored for the range check after finally.
            ERROR_1ST_STEPS = EVVADEX.FUNC.FUNC_DATA.GET_VALUE(result);

            // Publishes the first half's raw error text.
            EVVADEX.FUNC.FUNC_OUTPUT.STATUS(G, new FILL_STATUS(UID, STATUS.PTZ_BURN_IN_1ST_RESULT, ERROR_1ST_STEPS));


            // The second half opens its own START/END pair.
            EVVADEX.FUNC.FUNC_OUTPUT.STATUS(G, new FILL_STATUS(UID, STATUS.LONG_WATING_START));

            EVVADEX.FUNC.FUNC_OUTPUT.STATUS(G, new FILL_STATUS(UID, STATUS.PTZ_BURN_IN_2ST_START));

            // The second half returns to 0,0 before writing presets 1 to 5 again with negated
            // first coordinates.
            result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.POSITION, "ABSOLUTE,0,0,5,5");
            status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_POSITION_NG);
            if (status != STATUS.OK) return status;

            EVVADEX.FUNC.FUNC_WAIT.DELAY(500).Wait();

            result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.POSITION, "ABSOLUTE,-17400,8900,5,5");
            status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_POSITION_NG);
            if (status != STATUS.OK) return status;

            EVVADEX.FUNC.FUNC_WAIT.DELAY(500).Wait();

            // Overwrites preset 1 with the -17400,8900 position.
            result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.PTZ_PRESET_SET, "1,1,0,0,65535,5,5,7,10,P1");
            status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_PRESET_SET_NG);
            if (status != STATUS.OK) return status;

            result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.POSITION, "ABSOLUTE,-3570,1800,5,5");
            status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_POSITION_NG);
            if (status != STATUS.OK) return status;

            EVVADEX.FUNC.FUNC_WAIT.DELAY(500).Wait();

            result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.PTZ_PRESET_SET, "2,1,0,0,65535,5,5,7,10,P2");
            status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_PRESET_SET_NG);
            if (status != STATUS.OK) return status;

            result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.POSITION, "ABSOLUTE,-14820,7200,5,5");
            status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_POSITION_NG);
            if (status != STATUS.OK) return status;

            EVVADEX.FUNC.FUNC_WAIT.DELAY(500).Wait();

            result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.PTZ_PRESET_SET, "3,1,0,0,65535,5,5,7,10,P3");
            status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_PRESET_SET_NG);
            if (status != STATUS.OK) return status;

            result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.POSITION, "ABSOLUTE,-7140,3600,5,5");
            status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_POSITION_NG);
            if (status != STATUS.OK) return status;

            EVVADEX.FUNC.FUNC_WAIT.DELAY(500).Wait();

            // Preset 4 is overwritten here, and preset 5 follows. Indices 1 to 5 end up holding
            // the second half's positions.
            result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.PTZ_PRESET_SET, "4,1,0,0,65535,5,5,7,10,P4");
            status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_PRESET_SET_NG);
            if (status != STATUS.OK) return status;

            result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.POSITION, "ABSOLUTE,-10710,4500,5,5");
            status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_POSITION_NG);
            if (status != STATUS.OK) return status;

            EVVADEX.FUNC.FUNC_WAIT.DELAY(500).Wait();

            result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.PTZ_PRESET_SET, "5,1,0,0,65535,5,5,7,10,P5");
            status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_PRESET_SET_NG);
            if (status != STATUS.OK) return status;

            // The same five tour entries as the first half, now pointing at the rewritten presets.
            result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.PTZ_TOUR_SET, "1,1,1,1,216,1,5,5,7");
            status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_TOUR_SET_NG);
            if (status != STATUS.OK) return status;

            result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.PTZ_TOUR_SET, "1,2,1,2,216,2,5,5,7");
            status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_TOUR_SET_NG);
            if (status != STATUS.OK) return status;

            result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.PTZ_TOUR_SET, "1,3,1,3,216,2,5,5,7");
            status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_TOUR_SET_NG);
            if (status != STATUS.OK) return status;

            result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.PTZ_TOUR_SET, "1,4,1,4,216,2,5,5,7");
            status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_TOUR_SET_NG);
            if (status != STATUS.OK) return status;

            result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.PTZ_TOUR_SET, "1,5,1,5,216,2,5,5,7");
            status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_TOUR_SET_NG);
            if (status != STATUS.OK) return status;

            result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.PTZ_TOUR_STATE, "TOUR1");
            status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_TOUR_STATE_NG);
            if (status != STATUS.OK) return status;

            EVVADEX.FUNC.FUNC_OUTPUT.STATUS(G, new FILL_STATUS(UID, STATUS.PROCESSING));

            // Second wait of set_out_time, so the total wait is 2 × (burn_in_time / 2).
            EVVADEX.FUNC.FUNC_WAIT.NORMAL_WAIT(UID, set_out_time);

            EVVADEX.FUNC.FUNC_OUTPUT.STATUS(G, new FILL_STATUS(UID, STATUS.LONG_WATING_END));

            EVVADEX.FUNC.FUNC_OUTPUT.STATUS(G, new FILL_STATUS(UID, STATUS.PTZ_BURN_IN_2ST_END));

            // Stops the second half's tour before the single positioning move.
            result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.PTZ_TOUR_STATE, "DISABLE");
            status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_TOUR_STATE_NG);
            if (status != STATUS.OK) return status;

            // Same final position as the end of the first half's moves. The 500 pause follows
            // before the read.
            result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.POSITION, "ABSOLUTE,-17600,4500,5,5");
            status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_POSITION_NG);
            if (status != STATUS.OK) return status;

            EVVADEX.FUNC.FUNC_WAIT.DELAY(500).Wait();

            EVVADEX.FUNC.FUNC_OUTPUT.STATUS(G, new FILL_STATUS(UID, STATUS.GET_PT_ERROR_IN_STEPS));

            // Second error query. Its value becomes ERROR_2ST_STEPS.
            result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.PT_ERROR_IN_STEPS, null);
            status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.GET_PT_ERROR_IN_STEPS_NG);
            if (status != STATUS.OK) return status;

            ERROR_2ST_STEPS = EVVADEX.FUNC.FUNC_DATA.GET_VALUE(result);

            EVVADEX.FUNC.FUNC_OUTPUT.STATUS(G, new FILL_STATUS(UID, STATUS.PTZ_BURN_IN_2ST_RESULT, ERROR_2ST_STEPS));


            }
            finally
            {
                // RESTORE_NON_B9X resets preset indices 1 through 5, the same five written in each
                // half.
                RESTORE_NON_B9X(xConnect);
            }

            //오차가 허용 step을 벗어나면 NG
            EVVADEX.FUNC.FUNC_OUTPUT.STATUS(G, new FILL_STATUS(UID, STATUS.CHECKING));

            // Same parsing as the B9X variant: the first two fields of each string are read.
            var firstResult = ERROR_1ST_STEPS.Split(',');
            var secondResult = ERROR_2ST_STEPS.Split(',');

            int f_x; int.TryParse(firstResult[0], out f_x);
            int f_y; int.TryParse(firstResult[1], out f_y);
            int f_z; int.TryParse(secondResult[0], out f_z);
            int f_w; int.TryParse(secondResult[1], out f_w);

            // Uses the same PTZ_BURN_IN_STEP band and NG code as the B9X variant.
            if (f_x > G.PTZ_BURN_IN_STEP || f_x < -G.PTZ_BURN_IN_STEP) return STATUS.PTZ_BURN_IN_NG;
            if (f_y > G.PTZ_BURN_IN_STEP || f_y < -G.PTZ_BURN_IN_STEP) return STATUS.PTZ_BURN_IN_NG;
            if (f_z > G.PTZ_BURN_IN_STEP || f_z < -G.PTZ_BURN_IN_STEP) return STATUS.PTZ_BURN_IN_NG;
            if (f_w > G.PTZ_BURN_IN_STEP || f_w < -G.PTZ_BURN_IN_STEP) return STATUS.PTZ_BURN_IN_NG;

            // Reached only when all four parsed values are within the band.
            return STATUS.PTZ_BURN_IN_OK;
        }

        /// <summary>
        /// Runs three phases with fixed durations instead of a burn_in_time argument. The first is
        /// an untested phase: a five-entry tour over presets 1 to 4 for 90 wait units with no error
        /// read. Then come two measured phases, mirrored in the first coordinate, each with 5000
        /// pauses, a 15-unit tour and an error read. The verdict uses PTZ_SMOOTH_STEP, and
        /// RESTORE_SMOOTH runs in the finally block.
        /// </summary>
        public static STATUS PTZ_SMOOTH(this CONNECT xConnect)
        {
            // G supplies PTZ_SMOOTH_STEP for the final check.
            var G = xConnect.H; var UID = new UID(G, xConnect.MAC, xConnect.Ip, xConnect.Port);

            EVVADEX.FUNC.FUNC_OUTPUT.STATUS(G, new FILL_STATUS(UID, STATUS.LONG_WATING_START));

            // Reports PTZ_SMOOTH_PRE_START. PTZ_MOVE_ONLY_SMOOTH and PTZ_MOVE_ONLY_BURN_IN report
            // the same code.
            EVVADEX.FUNC.FUNC_OUTPUT.STATUS(G, new FILL_STATUS(UID, STATUS.PTZ_SMOOTH_PRE_START));

            //0이면 우측최고점,5000
            var result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.FOCUS, "MANUAL");
            // Outside the try, as in the burn-in methods, so a MANUAL refusal skips
            // RESTORE_SMOOTH.
            var status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_ZOOM_FOUCUS_NG);
            if (status != STATUS.OK) return status;
            string ERROR_1ST_STEPS, ERROR_2ST_STEPS;
            // Every exit from the try after this point, including early returns, runs
            // RESTORE_SMOOTH.
            try   // 중간에 실패해도 복원
            {

            // The first phase's presets are 0,0, then 18000,0, then -18000,0, then 0,90, stored as
            // indices 1 to 4.
            result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.POSITION, "ABSOLUTE,0,0,5,5");
            status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_POSITION_NG);
            if (status != STATUS.OK) return status;

            EVVADEX.FUNC.FUNC_WAIT.DELAY(500).Wait();

            result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.PTZ_PRESET_SET, "1,1,0,0,65535,5,5,7,10,P1");
            status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_PRESET_SET_NG);
            if (status != STATUS.OK) return status;

            // Each move is followed by a 500 pause before the preset is stored, as in the burn-in
            // methods.
            result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.POSITION, "ABSOLUTE,18000,0,5,5");
            status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_POSITION_NG);
            if (status != STATUS.OK) return status;

            EVVADEX.FUNC.FUNC_WAIT.DELAY(500).Wait();

            result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.PTZ_PRESET_SET, "2,1,0,0,65535,5,5,7,10,P2");
            status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_PRESET_SET_NG);
            if (status != STATUS.OK) return status;

            result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.POSITION, "ABSOLUTE,-18000,0,5,5");
            status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_POSITION_NG);
            if (status != STATUS.OK) return status;

            EVVADEX.FUNC.FUNC_WAIT.DELAY(500).Wait();

            result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.PTZ_PRESET_SET, "3,1,0,0,65535,5,5,7,10,P3");
            status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_PRESET_SET_NG);
            if (status != STATUS.OK) return status;

            // The fourth position, 0,90, becomes preset 4. This is the highest preset index
            // PTZ_SMOOTH writes, which matches RESTORE_SMOOTH resetting 1 to 4.
            result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.POSITION, "ABSOLUTE,0,90,5,5");
            status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_POSITION_NG);
            if (status != STATUS.OK) return status;

            EVVADEX.FUNC.FUNC_WAIT.DELAY(500).Wait();

            result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.PTZ_PRESET_SET, "4,1,0,0,65535,5,5,7,10,P4");
            status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_PRESET_SET_NG);
            if (status != STATUS.OK) return status;

            // These tour entries differ from the burn-in ones: the fifth field is 1 instead of
            // 216, and the seventh and eighth fields are 2,2 instead of 5,5. Across the five
            // entries, the fourth field runs 1, 2, 3, 1, 4.
            result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.PTZ_TOUR_SET, "1,1,1,1,1,1,2,2,7");
            status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_TOUR_SET_NG);
            if (status != STATUS.OK) return status;

            result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.PTZ_TOUR_SET, "1,2,1,2,1,1,2,2,7");
            status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_TOUR_SET_NG);
            if (status != STATUS.OK) return status;

            result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.PTZ_TOUR_SET, "1,3,1,3,1,1,2,2,7");
            status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_TOUR_SET_NG);
            if (status != STATUS.OK) return status;

            result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.PTZ_TOUR_SET, "1,4,1,1,1,1,2,2,7");
            status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_TOUR_SET_NG);
            if (status != STATUS.OK) return status;

            result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.PTZ_TOUR_SET, "1,5,1,4,1,1,2,2,7");
            status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_TOUR_SET_NG);
            if (status != STATUS.OK) return status;

            // Starts the five-entry first-phase tour.
            result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.PTZ_TOUR_STATE, "TOUR1");
            status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_TOUR_STATE_NG);
            if (status != STATUS.OK) return status;

            EVVADEX.FUNC.FUNC_OUTPUT.STATUS(G, new FILL_STATUS(UID, STATUS.PROCESSING));

            // Fixed wait of 90 units, independent of any argument.
            EVVADEX.FUNC.FUNC_WAIT.NORMAL_WAIT(UID, 90);

            EVVADEX.FUNC.FUNC_OUTPUT.STATUS(G, new FILL_STATUS(UID, STATUS.LONG_WATING_END));

            EVVADEX.FUNC.FUNC_OUTPUT.STATUS(G, new FILL_STATUS(UID, STATUS.PTZ_SMOOTH_PRE_END));

            // The first phase ends with DISABLE and no error read, so it does not contribute to
            // the verdict.
            result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.PTZ_TOUR_STATE, "DISABLE");
            status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_TOUR_STATE_NG);
            if (status != STATUS.OK) return status;


            // The first measured phase begins. Its positions match PTZ_BURN_IN_B9X's first half,
            // but with 5000 pauses instead of 500.
            EVVADEX.FUNC.FUNC_OUTPUT.STATUS(G, new FILL_STATUS(UID, STATUS.LONG_WATING_START));

            EVVADEX.FUNC.FUNC_OUTPUT.STATUS(G, new FILL_STATUS(UID, STATUS.PTZ_SMOOTH_1ST_START));

            result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.POSITION, "ABSOLUTE,1000,1000,5,5");
            status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_POSITION_NG);
            if (status != STATUS.OK) return status;

            // The 5000 pause blocks this thread before the next absolute move.
            EVVADEX.FUNC.FUNC_WAIT.DELAY(5000).Wait();

            result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.POSITION, "ABSOLUTE,-17400,8900,5,5");
            status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_POSITION_NG);
            if (status != STATUS.OK) return status;

            EVVADEX.FUNC.FUNC_WAIT.DELAY(5000).Wait();

            // Overwrites preset 1 from the first phase with the -17400,8900 position.
            result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.PTZ_PRESET_SET, "1,1,0,0,65535,5,5,7,10,P1");
            status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_PRESET_SET_NG);
            if (status != STATUS.OK) return status;

            result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.POSITION, "ABSOLUTE,17000,8000,5,5");
            status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_POSITION_NG);
            if (status != STATUS.OK) return status;

            EVVADEX.FUNC.FUNC_WAIT.DELAY(5000).Wait();

            // Overwrites preset 2. Presets 3 and 4 keep the first phase's values until
            // RESTORE_SMOOTH runs.
            result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.PTZ_PRESET_SET, "2,1,0,0,65535,5,5,7,10,P2");
            status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_PRESET_SET_NG);
            if (status != STATUS.OK) return status;

            // Two entries this time. The fifth field is 2 and the seventh and eighth fields are
            // 5,5, unlike the first phase's entries.
            result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.PTZ_TOUR_SET, "1,1,1,1,2,1,5,5,7");
            status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_TOUR_SET_NG);
            if (status != STATUS.OK) return status;

            result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.PTZ_TOUR_SET, "1,2,1,2,2,2,5,5,7");
            status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_TOUR_SET_NG);
            if (status != STATUS.OK) return status;

            // TOUR1 now runs over the rewritten two-entry setup. Entries 3 to 5 from the first
            // phase are not rewritten before it starts.
            result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.PTZ_TOUR_STATE, "TOUR1");
            status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_TOUR_STATE_NG);
            if (status != STATUS.OK) return status;

            EVVADEX.FUNC.FUNC_OUTPUT.STATUS(G, new FILL_STATUS(UID, STATUS.PROCESSING));

            // Fixed wait of 15 units.
            EVVADEX.FUNC.FUNC_WAIT.NORMAL_WAIT(UID, 15);

            EVVADEX.FUNC.FUNC_OUTPUT.STATUS(G, new FILL_STATUS(UID, STATUS.LONG_WATING_END));

            EVVADEX.FUNC.FUNC_OUTPUT.STATUS(G, new FILL_STATUS(UID, STATUS.PTZ_SMOOTH_1ST_END));

            // Stops the tour before the final move.
            result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.PTZ_TOUR_STATE, "DISABLE");
            status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_TOUR_STATE_NG);
            if (status != STATUS.OK) return status;

            // One positioning move and a 5000 pause come before the first measured read. The
            // second phase reads right after DISABLE.
            result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.POSITION, "ABSOLUTE,-1000,4500,5,5");
            status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_POSITION_NG);
            if (status != STATUS.OK) return status;

            EVVADEX.FUNC.FUNC_WAIT.DELAY(5000).Wait();



            // Announces the first measured error query.
            EVVADEX.FUNC.FUNC_OUTPUT.STATUS(G, new FILL_STATUS(UID, STATUS.GET_PT_ERROR_IN_STEPS));

            result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.PT_ERROR_IN_STEPS, null);
            status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.GET_PT_ERROR_IN_STEPS_NG);
            if (status != STATUS.OK) return status;

            // The first measured phase's error text, parsed after finally.
            ERROR_1ST_STEPS = EVVADEX.FUNC.FUNC_DATA.GET_VALUE(result);

            // Published with PTZ_SMOOTH_1ST_RESULT before the range check.
            EVVADEX.FUNC.FUNC_OUTPUT.STATUS(G, new FILL_STATUS(UID, STATUS.PTZ_SMOOTH_1ST_RESULT, ERROR_1ST_STEPS));


            // The second measured phase begins: the same steps with the first coordinate negated.
            EVVADEX.FUNC.FUNC_OUTPUT.STATUS(G, new FILL_STATUS(UID, STATUS.LONG_WATING_START));

            EVVADEX.FUNC.FUNC_OUTPUT.STATUS(G, new FILL_STATUS(UID, STATUS.PTZ_SMOOTH_2ST_START));

            // Returns to 0,0 with the longer 5000 pause.
            result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.POSITION, "ABSOLUTE,0,0,5,5");
            status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_POSITION_NG);
            if (status != STATUS.OK) return status;

            EVVADEX.FUNC.FUNC_WAIT.DELAY(5000).Wait();

            result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.POSITION, "ABSOLUTE,-1000,1000,5,5");
            status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_POSITION_NG);
            if (status != STATUS.OK) return status;

            EVVADEX.FUNC.FUNC_WAIT.DELAY(5000).Wait();

            // Overwrites preset 1 with -1000,1000.
            result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.PTZ_PRESET_SET, "1,1,0,0,65535,5,5,7,10,P1");
            status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_PRESET_SET_NG);
            if (status != STATUS.OK) return status;

            result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.POSITION, "ABSOLUTE,-17000,8000,5,5");
            status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_POSITION_NG);
            if (status != STATUS.OK) return status;

            EVVADEX.FUNC.FUNC_WAIT.DELAY(5000).Wait();

            // Overwrites preset 2 with -17000,8000.
            result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.PTZ_PRESET_SET, "2,1,0,0,65535,5,5,7,10,P2");
            status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_PRESET_SET_NG);
            if (status != STATUS.OK) return status;

            // The same two tour entries as the first measured phase.
            result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.PTZ_TOUR_SET, "1,1,1,1,2,1,5,5,7");
            status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_TOUR_SET_NG);
            if (status != STATUS.OK) return status;

            result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.PTZ_TOUR_SET, "1,2,1,2,2,2,5,5,7");
            status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_TOUR_SET_NG);
            if (status != STATUS.OK) return status;

            // Starts the second measured phase's tour.
            result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.PTZ_TOUR_STATE, "TOUR1");
            status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_TOUR_STATE_NG);
            if (status != STATUS.OK) return status;

            EVVADEX.FUNC.FUNC_OUTPUT.STATUS(G, new FILL_STATUS(UID, STATUS.PROCESSING));

            // Fixed wait of 15 units, the same as the first measured phase.
            EVVADEX.FUNC.FUNC_WAIT.NORMAL_WAIT(UID, 15);

            EVVADEX.FUNC.FUNC_OUTPUT.STATUS(G, new FILL_STATUS(UID, STATUS.LONG_WATING_END));

            EVVADEX.FUNC.FUNC_OUTPUT.STATUS(G, new FILL_STATUS(UID, STATUS.PTZ_SMOOTH_2ST_END));

            // Stops the tour. The error read follows immediately, with no positioning move.
            result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.PTZ_TOUR_STATE, "DISABLE");
            status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_TOUR_STATE_NG);
            if (status != STATUS.OK) return status;

            EVVADEX.FUNC.FUNC_OUTPUT.STATUS(G, new FILL_STATUS(UID, STATUS.GET_PT_ERROR_IN_STEPS));

            // Second measured error query.
            result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.PT_ERROR_IN_STEPS, null);
            status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.GET_PT_ERROR_IN_STEPS_NG);
            if (status != STATUS.OK) return status;

            // Assigned only on this path, so both strings are set once the try completes.
            ERROR_2ST_STEPS = EVVADEX.FUNC.FUNC_DATA.GET_VALUE(result);

            // Published with PTZ_SMOOTH_2ST_RESULT.
            EVVADEX.FUNC.FUNC_OUTPUT.STATUS(G, new FILL_STATUS(UID, STATUS.PTZ_SMOOTH_2ST_RESULT, ERROR_2ST_STEPS));


            }
            finally
            {
                // RESTORE_SMOOTH also sends PTZ_AUTO_SPEED "1" and resets presets 1 to 4. Its
                // replies are ignored.
                RESTORE_SMOOTH(xConnect);
            }

            //오차가 허용 step을 벗어나면 NG
            EVVADEX.FUNC.FUNC_OUTPUT.STATUS(G, new FILL_STATUS(UID, STATUS.CHECKING));

            // Same two-field parsing as the burn-in methods. A value that fails to parse becomes 0
            // and passes.
            var firstResult = ERROR_1ST_STEPS.Split(',');
            var secondResult = ERROR_2ST_STEPS.Split(',');

            int f_x; int.TryParse(firstResult[0], out f_x);
            int f_y; int.TryParse(firstResult[1], out f_y);
            int f_z; int.TryParse(secondResult[0], out f_z);
            int f_w; int.TryParse(secondResult[1], out f_w);

            // The band is inclusive, ±PTZ_SMOOTH_STEP. The first value outside it returns
            // PTZ_SMOOTH_NG.
            if (f_x > G.PTZ_SMOOTH_STEP || f_x < -G.PTZ_SMOOTH_STEP) return STATUS.PTZ_SMOOTH_NG;
            if (f_y > G.PTZ_SMOOTH_STEP || f_y < -G.PTZ_SMOOTH_STEP) return STATUS.PTZ_SMOOTH_NG;
            if (f_z > G.PTZ_SMOOTH_STEP || f_z < -G.PTZ_SMOOTH_STEP) return STATUS.PTZ_SMOOTH_NG;
            if (f_w > G.PTZ_SMOOTH_STEP || f_w < -G.PTZ_SMOOTH_STEP) return STATUS.PTZ_SMOOTH_NG;

            // Reached only when all four values lie within ±PTZ_SMOOTH_STEP.
            return STATUS.PTZ_SMOOTH_OK;
        }

        /// <summary>
        /// Performs a fixed move-only cycle: HOME, STOP, then two rounds of UPLEFT,5,5 / STOP /
        /// DOWNRIGHT,5,5 / STOP, with 10000 pauses before each STOP and 500 after it. Nothing is
        /// measured, so the result depends only on the command replies. It returns PTZ_SMOOTH_OK,
        /// the same code PTZ_SMOOTH uses for success.
        /// </summary>
        public static STATUS PTZ_MOVE_ONLY_SMOOTH(this CONNECT xConnect)
        {
            // G and UID are used only for status reports here. There is no range check.
            var G = xConnect.H; var UID = new UID(G, xConnect.MAC, xConnect.Ip, xConnect.Port);

            EVVADEX.FUNC.FUNC_OUTPUT.STATUS(G, new FILL_STATUS(UID, STATUS.LONG_WATING_START));

            EVVADEX.FUNC.FUNC_OUTPUT.STATUS(G, new FILL_STATUS(UID, STATUS.PTZ_SMOOTH_PRE_START));

            // 줌렌즈 AF를 비활성화 한다.
            var result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.FOCUS, "MANUAL");
            // Outside the try, so a MANUAL failure returns without sending ZOOM_AF.
            var status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_ZOOM_FOUCUS_NG);
            if (status != STATUS.OK) return status;
            // The finally block only reassigns result. On an early return, the returned value has
            // already been taken from status, so the failing code goes back to the caller and the
            // ZOOM_AF reply is discarded.
            try   // 중간에 실패해도 AF 복귀
            {

            // Camera HOME으로 이동
            result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.MOVE, "HOME");
            // Every move step reports failure as SET_PTZ_MOVE_NG.
            status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_MOVE_NG);
            if (status != STATUS.OK) return status;

            // Camera 감도를 위해 stop cmd
            EVVADEX.FUNC.FUNC_WAIT.DELAY(10000).Wait();

            // HOME is left running for the 10000 pause and then stopped. Each continuous move in
            // this method is paired with a STOP in the same way.
            result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.MOVE, "STOP");
            status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_MOVE_NG);
            if (status != STATUS.OK) return status;

            // 명령 이후 Delay
            EVVADEX.FUNC.FUNC_WAIT.DELAY(500).Wait();

            // 0(HOME) > +5,+5(UPLEFT) > HOME > -5,-5(DOWNRIGHT) > HOME 이동
            for (int i = 0; i < 2; i++)
            {
                // Each loop pass totals 10000 + 500 + 10000 + 500 = 21000 in pauses. The two
                // passes plus the initial 10500 come to 52500.
                result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.MOVE, "UPLEFT,5,5");
                status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_MOVE_NG);
                if (status != STATUS.OK) return status;

                // Camera 감도를 위해 stop cmd
                EVVADEX.FUNC.FUNC_WAIT.DELAY(10000).Wait();

                result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.MOVE, "STOP");
                status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_MOVE_NG);
                if (status != STATUS.OK) return status;

                // 명령 이후 Delay
                EVVADEX.FUNC.FUNC_WAIT.DELAY(500).Wait();

                // DOWNRIGHT uses the same 5,5 arguments as UPLEFT, so each pass issues opposite
                // moves with equal arguments.
                result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.MOVE, "DOWNRIGHT,5,5");
                status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_MOVE_NG);
                if (status != STATUS.OK) return status;

                // Camera 감도를 위해 stop cmd
                EVVADEX.FUNC.FUNC_WAIT.DELAY(10000).Wait();

                result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.MOVE, "STOP");
                status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_MOVE_NG);
                if (status != STATUS.OK) return status;

                // 명령 이후 Delay
                EVVADEX.FUNC.FUNC_WAIT.DELAY(500).Wait();

            }

            // The END statuses are reported only when both loop passes succeed.
            EVVADEX.FUNC.FUNC_OUTPUT.STATUS(G, new FILL_STATUS(UID, STATUS.LONG_WATING_END));

            EVVADEX.FUNC.FUNC_OUTPUT.STATUS(G, new FILL_STATUS(UID, STATUS.PTZ_SMOOTH_PRE_END));

            }
            finally
            {
                //PTZ고정을 풀고 줌을 AF를 활성화 한다
                result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.FOCUS, "ZOOM_AF");
            }
            // On the normal path, the verdict comes from the ZOOM_AF reply. A focus refusal
            // returns SET_PTZ_FOCUS_NG even though every move succeeded.
            status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_FOCUS_NG);

            // Maps an OK focus reply to PTZ_SMOOTH_OK and passes any other code through.
            return status != STATUS.OK ? status : STATUS.PTZ_SMOOTH_OK;
        }  

        /// <summary>
        /// Same move-only cycle as PTZ_MOVE_ONLY_SMOOTH, but the number of passes comes from
        /// burn_in_time and each pass ends with a 300000 pause instead of 500. It returns
        /// PTZ_MOVE_ONLY_BURN_IN_OK on success and reports the PTZ_SMOOTH_PRE status codes.
        /// </summary>
        public static STATUS PTZ_MOVE_ONLY_BURN_IN(this CONNECT xConnect, int burn_in_time)
        {

            // G and UID are used only for the START/END status reports.
            var G = xConnect.H; var UID = new UID(G, xConnect.MAC, xConnect.Ip, xConnect.Port);

            EVVADEX.FUNC.FUNC_OUTPUT.STATUS(G, new FILL_STATUS(UID, STATUS.LONG_WATING_START));

            EVVADEX.FUNC.FUNC_OUTPUT.STATUS(G, new FILL_STATUS(UID, STATUS.PTZ_SMOOTH_PRE_START));

            // 줌렌즈 AF를 비활성화 한다.
            var result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.FOCUS, "MANUAL");
            // Outside the try. A MANUAL failure returns before the finally block could send
            // ZOOM_AF.
            var status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_ZOOM_FOUCUS_NG);
            if (status != STATUS.OK) return status;
            // As in PTZ_MOVE_ONLY_SMOOTH, an early return keeps its failure code, and ZOOM_AF is
            // still sent.
            try   // 중간에 실패해도 AF 복귀
            {

            // Camera HOME으로 이동
            result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.MOVE, "HOME");
            // Moves HOME and lets it run for 10000 before the STOP.
            status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_MOVE_NG);
            if (status != STATUS.OK) return status;

            // 명령 이후 Delay
            EVVADEX.FUNC.FUNC_WAIT.DELAY(10000).Wait();

            result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.MOVE, "STOP");
            status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_MOVE_NG);
            if (status != STATUS.OK) return status;

            // 명령 이후 Delay
            EVVADEX.FUNC.FUNC_WAIT.DELAY(500).Wait();

            // 0(HOME) > +5,+5(UPLEFT) > HOME > -5,-5(DOWNRIGHT) > HOME 이동
            // 20 Sec 카메라 움직임 및 5Min 대기를 의미

            int loop = burn_in_time / 20;

            // loop = burn_in_time / 20 with integer division, so 100 gives 5 passes and any value
            // from 0 to 19 gives none. In that case only HOME and STOP run, and the method can
            // still return success. Each pass pauses 10000 + 500 + 10000 + 300000 = 320500, so 5
            // passes total 1602500 plus the initial 10500.
            for (int i = 0; i < loop; i++)
            {
                // Each pass starts with UPLEFT,5,5, which runs for the 10000 pause before its
                // STOP.
                result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.MOVE, "UPLEFT,5,5");
                status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_MOVE_NG);
                if (status != STATUS.OK) return status;

                // Camera 감도를 위해 stop cmd
                EVVADEX.FUNC.FUNC_WAIT.DELAY(10000).Wait();

                result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.MOVE, "STOP");
                status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_MOVE_NG);
                if (status != STATUS.OK) return status;

                // 명령 이후 Delay
                EVVADEX.FUNC.FUNC_WAIT.DELAY(500).Wait();

                // DOWNRIGHT mirrors the UPLEFT move within the same pass.
                result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.MOVE, "DOWNRIGHT,5,5");
                status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_MOVE_NG);
                if (status != STATUS.OK) return status;

                // Camera 감도를 위해 stop cmd
                EVVADEX.FUNC.FUNC_WAIT.DELAY(10000).Wait();

                // After this STOP, the 300000 pause is the longest block in the pass.
                result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.MOVE, "STOP");
                status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_MOVE_NG);
                if (status != STATUS.OK) return status;

                // 명령 이후 Delay
                EVVADEX.FUNC.FUNC_WAIT.DELAY(300000).Wait();
            }

            // Reported only after every pass completes.
            EVVADEX.FUNC.FUNC_OUTPUT.STATUS(G, new FILL_STATUS(UID, STATUS.LONG_WATING_END));

            EVVADEX.FUNC.FUNC_OUTPUT.STATUS(G, new FILL_STATUS(UID, STATUS.PTZ_SMOOTH_PRE_END));

            }
            finally
            {
                //PTZ고정을 풀고 줌을 AF를 활성화 한다
                result = EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.FOCUS, "ZOOM_AF");
            }
            // The verdict on the normal path is the ZOOM_AF reply, checked as SET_PTZ_FOCUS_NG.
            status = EVVADEX.FUNC.FUNC_URL.CK_URL(result, STATUS.SET_PTZ_FOCUS_NG);

            // An OK focus reply maps to PTZ_MOVE_ONLY_BURN_IN_OK, and any other code passes
            // through.
            return status != STATUS.OK ? status : STATUS.PTZ_MOVE_ONLY_BURN_IN_OK;
        }

        //초기값 되돌리기
        private static void RESTORE_B9X(this CONNECT xConnect)
        {
            //바로 돌아가서 AF상태값으로 복귀
            EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.FOCUS, "ZOOM_AF");

            // RESTORE_B9X sends ZOOM_AF first, then "n,0" for tour 1 and presets 1 and 2, the
            // indices PTZ_BURN_IN_B9X writes. The replies are discarded, so a refused command does
            // not stop the ones after it.
            EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.PTZ_TOUR_SET, "1,0");
            EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.PTZ_PRESET_SET, "1,0");
            EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.PTZ_PRESET_SET, "2,0");
        }

        /// <summary>
        /// Same as RESTORE_B9X but covers preset indices 1 through 5, the five written by
        /// PTZ_BURN_IN_NON_B9X.
        /// </summary>
        private static void RESTORE_NON_B9X(this CONNECT xConnect)
        {
            //바로 돌아가서 AF상태값으로 복귀
            EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.FOCUS, "ZOOM_AF");

            // Tour 1 is reset before the presets, the same order RESTORE_B9X uses.
            EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.PTZ_TOUR_SET, "1,0");
            EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.PTZ_PRESET_SET, "1,0");
            EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.PTZ_PRESET_SET, "2,0");
            EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.PTZ_PRESET_SET, "3,0");
            EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.PTZ_PRESET_SET, "4,0");
            EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.PTZ_PRESET_SET, "5,0");
        }

        /// <summary>
        /// Sends ZOOM_AF and PTZ_AUTO_SPEED "1", then resets tour 1 and presets 1 to 4, the highest
        /// index PTZ_SMOOTH writes. The replies are ignored, as in the other restore methods.
        /// </summary>
        private static void RESTORE_SMOOTH(this CONNECT xConnect)
        {
            //바로 돌아가서 AF상태값으로 복귀
            EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.FOCUS, "ZOOM_AF");

            //기본값1
            EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.PTZ_AUTO_SPEED, "1");

            // After the speed command, the tour and preset resets follow in the same order as the
            // other restore methods.
            EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.PTZ_TOUR_SET, "1,0");
            EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.PTZ_PRESET_SET, "1,0");
            EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.PTZ_PRESET_SET, "2,0");
            EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.PTZ_PRESET_SET, "3,0");
            EVVADEX.FUNC.FUNC_URL.SEND_URL(xConnect, URL_CMD.PTZ_PRESET_SET, "4,0");
        }
    }
}
