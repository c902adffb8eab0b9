/*
 * Writes lines to the process console, red for errors and grey otherwise.
 */
using System;

namespace TestApplication
{
    // The tester's log: requests and replies, errors in red.
    static class TestConsole
    {
        public enum StringType
        {
            eDefault,
            eError
        }

        static readonly object s_locker = new object();

        public static void Write(string text, StringType type)
        {
            // One lock keeps colour, write and reset together when several threads log at once.
            lock (s_locker)
            {
                Console.ForegroundColor = type == StringType.eError ? ConsoleColor.Red : ConsoleColor.Gray;
                Console.WriteLine(text);
                Console.ResetColor();
            }
        }
    }
}
