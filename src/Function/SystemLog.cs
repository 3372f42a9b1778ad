/*
 * Writes framed, titled log blocks to the console and, between a Record call and the next Save,
 * also to a text file in the working directory. Each public Show overload turns its input into an
 * array of lines and passes it to the locked Show, which prints a centered header, the lines and a
 * closing rule through WriteLine. WriteLine is the only path that also writes to the file, gated
 * by the shared IsOnRecord flag. A separate routine prints installed .NET Framework versions read
 * from the local machine registry.
 */
using System;
using System.IO;
using Microsoft.Win32;

namespace IP_Utility.Function
{
    static class SystemLog
    {
        /// <summary>
        /// Held by Show so that one block's header and lines are not interleaved with another
        /// thread's block.
        /// </summary>
        private static readonly object _locker = new object();
        private static int ConsoleWidth = 80;  //edit for fit Log Info Table
        /// <summary>
        /// Gates file output in WriteLine and makes Save a no-op when nothing is open.
        /// </summary>
        private static bool IsOnRecord = false;
        /// <summary>
        /// Opened by Record and closed by Save; WriteLine writes only through sWriter.
        /// </summary>
        private static FileStream fStream;
        private static StreamWriter sWriter;

        public static void Record()
        {
            // The flag is raised before the file is opened, so WriteLine starts logging to the
            // file once sWriter exists.
            IsOnRecord = true;
            string logFormat = "LOGFILE_{0}.TXT";
            DateTime t_now = DateTime.Now;
            // The name carries month, day, hour and minute, so two Record calls in the same minute
            // produce the same name and FileMode.Create overwrites the earlier file.
            string logFileName = String.Format(logFormat, t_now.ToString("MM_dd_HHmm"));
            fStream = new FileStream(logFileName, FileMode.Create, FileAccess.Write);
            sWriter = new StreamWriter(fStream);
        }

        public static void Save()
        {
            // Lowering the flag before closing keeps later WriteLine calls from touching the
            // closed writer.
            if (!IsOnRecord) return;
            IsOnRecord = false;
            // Closing the writer first flushes its buffered text into the stream before the stream
            // itself closes.
            sWriter.Close();
            fStream.Close();
        }

        public static void Show(string Header, string message)
        {
            Show(Header, new string[] { message });
        }

        public static void Show(string Header, Exception e)
        {
            // Each exception part becomes one line in the block; the embedded newlines break the
            // message and stack trace onto their own console lines.
            string[] exception = new String[] {
                String.Format("An exception ({0}) occurred.", e.GetType().Name),
                String.Format("   Message:\n{0}", e.Message),
                String.Format("   Stack Trace:\n   {0}", e.StackTrace)
            };

            Show(Header, exception);
        }

        public static void Show(string Header, string[] message)
        {
            lock (_locker)
            {
                PrintHeader(Header);
                PrintMessage(message);
            }
        }

        private static void PrintHeader(String Header)
        {
            int headerLength = Header.Length;
            // Odd header lengths get one padding space so both sides receive equal halves; for
            // "Log" (length 3), remain is 1, the margin is 80-3-1 = 76, and 38 '=' per side around
            // "Log " gives exactly 80 characters.
            int remain = headerLength % 2 == 0 ? 0 : 1;
            // A header longer than the width makes this negative, and CombineFrameString then
            // returns an empty string, so the header prints without a frame.
            int spaceMargin = ConsoleWidth - headerLength - remain;
            String spaceL = CombineFrameString('=', spaceMargin / 2);
            String spaceR = CombineFrameString('=', spaceMargin / 2);
            Header += remain == 0 ? "": " ";
            WriteLine(spaceL + Header + spaceR);
        }

        private static void PrintMessage(String[] message)
        {
            foreach(string m in message)
            {
                WriteLine(m);
            }
            
            // The closing rule is a full ConsoleWidth of '=', matching the width of the header
            // line.
            WriteLine(CombineFrameString('=', ConsoleWidth));
            WriteLine("");
        }

        private static String CombineFrameString(char unit, int length)
        {
            String result = "";
            // Returns an empty string when length is zero or negative, since the loop body never
            // runs.
            for (int i = 0; i < length; i++) result += unit.ToString();
            return result;
        }

        private static void WriteLine(string message)
        {
            Console.WriteLine(message);
            // Console output always happens; the file copy happens only while recording.
            if (IsOnRecord)
            {
                sWriter.WriteLine(message);
            }
        }

        //https://msdn.microsoft.com/zh-tw/library/hh925568(v=vs.110).aspx
        public static void ShowDotNetFrameworkRevision()
        {
            PrintHeader("Function.SystemLog.ShowDotNetFrameworkRevision");
            // Output from the registry routines goes straight to Console.WriteLine, so only the
            // frame lines here reach the log file.
            ShowRegistryVersion();
            WriteLine(CombineFrameString('=', ConsoleWidth));
            Get45or451FromRegistry();
            WriteLine(CombineFrameString('=', ConsoleWidth));
            WriteLine("");
        }

        public static void ShowRegistryVersion()
        {
            using (RegistryKey ndpKey = RegistryKey.OpenRemoteBaseKey(RegistryHive.LocalMachine, "").OpenSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\"))
            {
                foreach (string versionKeyName in ndpKey.GetSubKeyNames())
                {
                    // Only subkeys whose names begin with "v" are treated as version entries.
                    if (versionKeyName.StartsWith("v"))
                    {
                        using (RegistryKey versionKey = ndpKey.OpenSubKey(versionKeyName))
                        {
                            String name = (string)versionKey.GetValue("Version", "");
                            String sp = versionKey.GetValue("SP", "").ToString();
                            String install = versionKey.GetValue("Install", "").ToString();
                            // An entry with no Install value is printed with its version alone; an
                            // installed entry is printed only when it also has a service pack
                            // value.
                            if (install == "") //No install info; it must be in a child subkey
                                Console.WriteLine(versionKeyName + "  " + name);
                            else
                            {
                                if (sp != "" && install == "1")
                                {
                                    Console.WriteLine(versionKeyName + "  " + name + "  SP" + sp);
                                }
                            }
                            // A version key that has its own Version value is complete, so its
                            // child subkeys are skipped.
                            if (name != "")
                            {
                                continue;
                            }
                            foreach (string subKeyName in versionKey.GetSubKeyNames())
                            {
                                using (RegistryKey subKey = versionKey.OpenSubKey(subKeyName))
                                {
                                    name = (string)subKey.GetValue("Version", "");
                                    if (name != "")
                                        sp = subKey.GetValue("SP", "").ToString();
                                    install = subKey.GetValue("Install", "").ToString();
                                    if (install == "") //No install info; it must be in a child subkey
                                        Console.WriteLine(versionKeyName + "  " + name);
                                    else
                                    {
                                        if (sp != "" && install == "1")
                                        {
                                            Console.WriteLine("  " + subKeyName + "  " + name + "  SP" + sp);
                                        }
                                        else if (install == "1")
                                        {
                                            Console.WriteLine("  " + subKeyName + "  " + name);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        private static void Get45or451FromRegistry()
        {
            // The 32-bit registry view is opened explicitly, so the v4\Full key is read from that
            // view on any process bitness.
            using (RegistryKey ndpKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).OpenSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full\"))
            {
                if (ndpKey != null && ndpKey.GetValue("Release") != null)
                {
                    // The Release value is cast to int, so it is expected to be stored as a DWORD.
                    Console.WriteLine("Version: " + CheckFor45DotVersion((int)ndpKey.GetValue("Release")));
                }
                else
                {
                    Console.WriteLine("Version 4.5 or later is not detected.");
                }
            }
        }

        // Checking the version using >= will enable forward compatibility, 
        // however you should always compile your code on newer versions of
        // the framework to ensure your app works the same.
        private static string CheckFor45DotVersion(int releaseKey)
        {
            // Thresholds are tested from highest to lowest, so the first match wins; for 379000,
            // the first two tests fail and 378675 passes, giving "4.5.1 or later".
            if (releaseKey >= 393295)
            {
                return "4.6 or later";
            }
            if ((releaseKey >= 379893))
            {
                return "4.5.2 or later";
            }
            if ((releaseKey >= 378675))
            {
                return "4.5.1 or later";
            }
            if ((releaseKey >= 378389))
            {
                return "4.5 or later";
            }
            // This line should never execute. A non-null release key should mean
            // that 4.5 or later is installed.
            return "No 4.5 or later version detected";
        }
    }

}
