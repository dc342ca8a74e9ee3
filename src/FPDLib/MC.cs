/*
 * Appends a line stamped with the current time to data/log.txt; the lock keeps writers in one
 * process from interleaving.
 */
using System;
using System.IO;

namespace FPDLib
{
    public static class MC
    {
        static readonly object _log = new object();

        public static void writetxt(string text)
        {
            lock (_log)
            {
                File.AppendAllText(@"data/log.txt", DateTime.Now + " " + text + Environment.NewLine);
            }
        }
    }
}
