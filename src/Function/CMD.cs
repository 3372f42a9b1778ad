/*
 * Reads console input on a background task and dispatches each line as a command. The line is
 * upper-cased so the match ignores case. HELP prints the command table and RESET is accepted
 * without output. Any other line is echoed back with a hint to type Help.
 */
using System;
using System.Threading.Tasks;

namespace IP_Utility.Function
{
    internal static class CMD
    {
        /// <summary>
        /// Holds the upper-cased form of the line being checked; only CheckCommandLine writes it.
        /// </summary>
        private static string NormalCommand;
        public static void Listen()
        {
            // Listen returns at once while the read loop runs on the thread pool, so lines are
            // handled one at a time in the order typed.
            Task.Factory.StartNew(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null)     //輸入結束 (null) 即停
                    CheckCommandLine(line);
            });
        }

        private static void CheckCommandLine(string command)
        {
            // Upper-casing lets "help", "Help" and "HELP" all hit the same case.
            NormalCommand = command.ToUpper();
            switch (NormalCommand)
            {
                case "HELP":
                    ShowCommandTable();
                    break;
                case "RESET":
                    break;
                default:
                    // The original text is passed, not the upper-cased copy, so the message echoes
                    // exactly what was typed.
                    VerifyCommandLine(command);
                    break;
            }
        }

        private static void ShowCommandTable()
        {
            Console.WriteLine("=========== Command Table ==========");
            Console.WriteLine("===                              ===");
            Console.WriteLine("===                              ===");
            Console.WriteLine("===                              ===");
            Console.WriteLine("===                              ===");
            Console.WriteLine("===                              ===");
            Console.WriteLine("===                              ===");
            Console.WriteLine("===                              ===");
            Console.WriteLine("===                              ===");
            Console.WriteLine("===                              ===");
            Console.WriteLine("===                              ===");
            Console.WriteLine("===                              ===");
            Console.WriteLine("===                              ===");
            Console.WriteLine("===                              ===");
            Console.WriteLine("====================================");
            Console.WriteLine();           
        }

        private static void VerifyCommandLine(string command)
        {
            // Prints the typed command followed by the not-a-command hint, then a blank line to
            // separate it from the next output.
            Console.WriteLine("{0}不是內部指令!請輸入Help獲得更多訊息", command);
            Console.WriteLine();
        }
    }
}
