/*
 * Writes each log line to the console, with no level or timestamp.
 */
using System;

namespace Privovia.Tools
{
    public class Logging
    {
        public Logging()
        {
        }

        public void Log(String str)
        {
            System.Console.WriteLine(str);
        }
    }
}
