/*
 * Classifies device platforms and firmware names into the special cases that upgrade code must
 * handle differently. Platform extension methods sort each PLATFORM into families, and
 * GET_ISP_LOOP uses those families to decide whether to poll the device's system log for an ISP
 * firmware string. IsNeedUpgIspAfterUpgFw reads the same log once and compares the ISP revision
 * and version against thresholds picked by the old firmware's version. The remaining helpers stand
 * alone: a firmware-name test, a motion-config nudge and a registry probe for .NET Framework.
 */
using System;
using System.Linq;

namespace EVVADEX.FUNC
{
    public static class FUNC_SP_CASE
    {
        /// <summary>
        /// Returns true only when the name has at least 13 characters, starts exactly with
        /// "A1D-500-V6", and the two characters at index 11 and 12 form a number of at most 8;
        /// index 10 is skipped. For example, "A1D-500-V6_07x" gives 7 and returns true, while
        /// "A1D-500-V6_09x" gives 9 and returns false. Names shorter than 13 characters make ss
        /// null and return false.
        /// </summary>
        public static bool IsNeedUpgTwoTimes(this string newfile)
        {
            var ss = newfile.Length < 13 ? null : newfile.Substring(0, 10);
            if (ss != "A1D-500-V6")
                return false;

            int n;
            // If the two characters do not parse, TryParse leaves n at 0, which passes the n <= 8
            // test, so the result is true.
            int.TryParse(newfile.Substring(11, 2), out n);
            return n <= 8;
        }

        public static bool IsNeedUpgWaitTwoMin(this PLATFORM platform)
        {
            // Accepts A1 and AS plus every platform that IsVX accepts.
            return platform.Equals(PLATFORM.A1) || platform.Equals(PLATFORM.AS) || platform.Equals(PLATFORM.V1) || platform.Equals(PLATFORM.V1_01) || platform.Equals(PLATFORM.V1_04) || platform.Equals(PLATFORM.V1_08) || platform.Equals(PLATFORM.V1_16) || platform.Equals(PLATFORM.V2);
        }

        public static bool IsCanAutoUpgrade(this PLATFORM platform)
        {
            return platform.Equals(PLATFORM.A1) || platform.Equals(PLATFORM.AS) || platform.Equals(PLATFORM.AB_S266) || platform.Equals(PLATFORM.AB_S288) || platform.Equals(PLATFORM.AH1);
        }

        public static bool IsAMTK(this PLATFORM platform)
        {
            return platform.Equals(PLATFORM.C);
        }

        public static bool IsVX(this PLATFORM platform)
        {
            return platform.Equals(PLATFORM.V1) || platform.Equals(PLATFORM.V1_01) || platform.Equals(PLATFORM.V1_04) || platform.Equals(PLATFORM.V1_08) || platform.Equals(PLATFORM.V1_16) || platform.Equals(PLATFORM.V2);
        }

        public static bool IsENR(this PLATFORM platform)
        {
            // UNKNOW is grouped here, so unknown platforms are skipped wherever ENR platforms are.
            return platform.Equals(PLATFORM.ECD) || platform.Equals(PLATFORM.ENR_G1) || platform.Equals(PLATFORM.ENR_G2) || platform.Equals(PLATFORM.ENR_G3) || platform.Equals(PLATFORM.MNR) || platform.Equals(PLATFORM.iBOX) || platform.Equals(PLATFORM.BNR) || platform.Equals(PLATFORM.UNKNOW);
        }

        /// <summary>
        /// Returns null at once for AMTK, ENR and VX platforms. Otherwise it polls the system log
        /// up to five times and returns the first non-null ISP_FIRMWARE, or null if every attempt
        /// fails.
        /// </summary>
        public static string GET_ISP_LOOP(this CONNECT xConnect, PLATFORM platform)
        {
            if (platform.IsAMTK())
                return null;

            if (platform.IsENR())
                return null;

            if (platform.IsVX())
                return null;

            for (int k = 0; k < 5; k++)
            {
                // The delay runs before each request, including the first, so five failures block
                // the calling thread for at least five seconds plus request time.
                FUNC_WAIT.DELAY(1000).Wait();

                var res = FUNC_URL.SEND_URL(xConnect, URL_CMD.SYSTEM_LOG);
                // A non-OK response uses up an attempt without parsing anything.
                if (res.STATUS != URL_STATUS.OK)
                    continue;

                var x = FUNC_DATA.SYSTEM_LOG(res);
                if (x.ISP_FIRMWARE != null)
                    return x.ISP_FIRMWARE;
            }
            return null;
        }

        public static EVVADEX.MOTION_CONFIG AMTK_MOTION_VALUE_MODIFY(this EVVADEX.MOTION_CONFIG req)
        {
            //回home有卡在極值狀況，加一解決
            if (req.START_PONIT.X == req.END_PONIT.X)
                req.END_PONIT.X += 1;

            if (req.START_PONIT.Y == req.END_PONIT.Y)
                req.END_PONIT.Y += 1;

            return req;
        }

        //ISP OLD > Firmware NEW
        public static bool IsNeedUpgIspAfterUpgFw(this string fw, CONNECT xConnect)
        {
            // fw must split on '-' into at least three parts. Part 1 selects the family ("311" or
            // "500"), and the second and third dotted numbers of part 2 form the old version. The
            // method returns false for any other family, a non-OK log request, a null ISP string,
            // or an ISP string with fewer than four dash parts.
            var H = xConnect.H;
            var old = fw.Split('-');
            if (old.Length < 3)
                return false;

            var oldVer = old.ElementAt(2).Split('.');
            if (old[1] != "311" && old[1] != "500")
                return false;

            var result = FUNC_URL.SEND_URL(xConnect, URL_CMD.SYSTEM_LOG);
            if (FUNC_URL.CK_URL(result, STATUS.NG) != STATUS.OK)
                return false;

            var newIsp = FUNC_DATA.SYSTEM_LOG(result).ISP_FIRMWARE;
            // The raw ISP string is logged before it is validated, so a null value is logged too.
            FUNC_OUTPUT.CONSOLE(H, newIsp);
            if (newIsp == null || newIsp.Split('-').Length < 4)
                return false;
            // For the ISP string, dash part 2 is the revision code and part 3 is the dotted
            // version.
            var ispVer = newIsp.Split('-').ElementAt(3).Split('.');
            var ispRev = newIsp.Split('-').ElementAt(2);
            int omain, osub, nmain, nsub, npatch;
            int.TryParse(oldVer[1], out omain);
            int.TryParse(oldVer[2], out osub);
            // Any "V" is removed, so "V1.7.0" yields 1, 7 and 0. Any field that fails to parse
            // stays 0.
            int.TryParse(ispVer[0].Replace("V", ""), out nmain);
            int.TryParse(ispVer[1], out nsub);
            int.TryParse(ispVer[2], out npatch);
            // 版本依序比較
            var o = new Version(omain, osub);
            // Version compares component by component. o has two components, so it is compared
            // only with two-component thresholds, and n is compared with three-component ones.
            var n = new Version(nmain, nsub, npatch);
            Console.WriteLine("ISP = {0}-{1}-{2}", nmain, nsub, npatch);
            var result2 = false;
            // The blocks run in ascending threshold order, and each matching block resets result2,
            // so the highest matching block decides. For example, with o = 13.10 and revision 0300
            // at 1.7.0, the first block sets false because 1.7.0 >= 1.6.0. The second block then
            // resets result2 to true, and it stays true because 1.7.0 < 1.7.1.
            if (old[1] == "311")
            {
                //310->110 02.12 old
                if (o >= new Version(12, 12))
                {
                    result2 = true;
                    switch (ispRev)
                    {
                        case "0100":
                            if (n >= new Version(1, 4, 2))
                                result2 = false;
                            break;

                        case "0200":
                            if (n >= new Version(1, 6, 4))
                                result2 = false;
                            break;

                        case "0300":
                            if (n >= new Version(1, 6, 0))
                                result2 = false;
                            break;

                        case "0310":
                            if (n >= new Version(1, 6, 2))
                                result2 = false;
                            break;

                        case "0500":
                            if (n >= new Version(1, 7, 0))
                                result2 = false;
                            break;

                        case "0510":
                            if (n >= new Version(1, 7, 0))
                                result2 = false;
                            break;

                        // Unlisted revisions never report that an upgrade is needed.
                        default:
                            result2 = false;
                            break;
                    }
                }
                //310->110 01.10 old
                if (o >= new Version(13, 10))
                {
                    result2 = true;
                    switch (ispRev)
                    {
                        case "0100":
                            if (n >= new Version(1, 6, 0))
                                result2 = false;
                            break;

                        case "0200":
                            if (n >= new Version(1, 7, 0))
                                result2 = false;
                            break;

                        case "0300":
                            if (n >= new Version(1, 7, 1))
                                result2 = false;
                            break;

                        case "0310":
                            if (n >= new Version(1, 7, 0))
                                result2 = false;
                            break;

                        case "0500":
                            if (n >= new Version(1, 8, 0))
                                result2 = false;
                            break;

                        case "0510":
                            if (n >= new Version(1, 8, 0))
                                result2 = false;
                            break;

                        default:
                            result2 = false;
                            break;
                    }
                }
            }
            else
            {
                //500
                //500->210 09.45 old
                if (o >= new Version(9, 45))
                {
                    // An old version below 9.45 leaves result2 false. The 9.45 and 10.25 blocks
                    // use identical thresholds; the 11.30 block raises only 0521, to 2.1.16. For
                    // example, revision 0521 at 2.1.12 gives false for o = 10.25 but true for o =
                    // 11.30.
                    result2 = true;
                    switch (ispRev)
                    {
                        case "0221":
                            if (n >= new Version(1, 3, 7))
                                result2 = false;
                            break;

                        case "0331":
                            if (n >= new Version(1, 2, 2))
                                result2 = false;
                            break;

                        case "0521":
                            if (n >= new Version(2, 1, 12))
                                result2 = false;
                            break;

                        default:
                            result2 = false;
                            break;
                    }
                }
                //500->210 10.25 old
                if (o >= new Version(10, 25))
                {
                    result2 = true;
                    switch (ispRev)
                    {
                        case "0221":
                            if (n >= new Version(1, 3, 7))
                                result2 = false;
                            break;

                        case "0331":
                            if (n >= new Version(1, 2, 2))
                                result2 = false;
                            break;

                        case "0521":
                            if (n >= new Version(2, 1, 12))
                                result2 = false;
                            break;

                        default:
                            result2 = false;
                            break;
                    }
                }
                //500->210 11.30 old
                if (o >= new Version(11, 30))
                {
                    result2 = true;
                    switch (ispRev)
                    {
                        case "0221":
                            if (n >= new Version(1, 3, 7))
                                result2 = false;
                            break;

                        case "0331":
                            if (n >= new Version(1, 2, 2))
                                result2 = false;
                            break;

                        case "0521":
                            if (n >= new Version(2, 1, 16))
                                result2 = false;
                            break;

                        default:
                            result2 = false;
                            break;
                    }
                }
                return result2;
            }
            return result2;
        }

        /// <summary>
        /// Walks the "v"-prefixed subkeys under NDP in the LocalMachine hive and prints the
        /// versions it finds. It returns true as soon as a key with no Install value has "v4" in
        /// its name, and false if NDP is missing or no such key appears.
        /// </summary>
        public static bool CHECK_NET_VER()
        {
            using (var baseKey = Microsoft.Win32.RegistryKey.OpenRemoteBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, ""))
            using (var ndpKey = baseKey.OpenSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\"))
            {
                if (ndpKey == null)
                    return false;

                foreach (string versionKeyName in ndpKey.GetSubKeyNames())
                {
                    // Only entries whose names begin with "v" are treated as version keys.
                    if (!versionKeyName.StartsWith("v"))
                        continue;

                    using (Microsoft.Win32.RegistryKey versionKey = ndpKey.OpenSubKey(versionKeyName))
                    {
                    if (versionKey == null)
                        continue;

                    // GetValue defaults to "", so an empty string below means the value is absent.
                    string version = (string)versionKey.GetValue("Version", "");
                    string sp = versionKey.GetValue("SP", "").ToString();
                    string install = versionKey.GetValue("Install", "").ToString();

                    if (install == "")
                    {
                        Console.WriteLine(versionKeyName + "  " + version);
                        // The "v4" check is reached only for keys without an Install value, so a
                        // v4 key that has Install set does not return true here.
                        if (versionKeyName.IndexOf("v4", StringComparison.Ordinal) != -1)
                            return true;
                    }
                    else
                    {
                        if (sp != "" && install == "1")
                            Console.WriteLine(versionKeyName + "  " + version + "  SP" + sp);
                    }

                    // A key with its own Version is finished; only keys without one have their
                    // subkeys read.
                    if (version != "")
                        continue;

                    foreach (string subKeyName in versionKey.GetSubKeyNames())
                    {
                        using (Microsoft.Win32.RegistryKey subKey = versionKey.OpenSubKey(subKeyName))
                        if (subKey != null)
                        {
                            // sp is refreshed only when the subkey has a Version, so otherwise the
                            // parent's SP is printed with the subkey.
                            version = (string)subKey.GetValue("Version", "");
                            if (version != "")
                                sp = subKey.GetValue("SP", "").ToString();
                            install = subKey.GetValue("Install", "").ToString();
                        }

                        // If a subkey fails to open, the previous values are printed again under
                        // the new subkey name.
                        if (install == "")
                            Console.WriteLine(versionKeyName + "  " + version);
                        else
                        {
                            if (sp != "" && install == "1")
                                Console.WriteLine("  " + subKeyName + "  " + version + "  SP" + sp);
                            else if (install == "1")
                                Console.WriteLine("  " + subKeyName + "  " + version);
                        }
                    }
                    }
                }
            }
            // Reached when no qualifying v4 key was found.
            return false;
        }
    }
}
