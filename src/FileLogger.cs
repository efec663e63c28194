/*
 * Appends one timestamped, tab-separated record to a text file, with all calls to Write serialised
 * through one static lock. Failures are printed to the console, not thrown.
 */
using System;
using System.Globalization;
using System.IO;

namespace Logger
{
    public class FileLogger
    {
        private static object _fileLock = new object();
        
        public static void Write(string pathAndFileName, string functionalArea, params string[] linesToWrite)
        {
            StreamWriter sWriter = null;

            try
            {
                lock (_fileLock)
                {
                    using (sWriter = new StreamWriter(pathAndFileName, true))
                    {
                        // Only the first joined line carries the timestamp and area; later lines
                        // follow on their own.
                        string lines = string.Join(Environment.NewLine, linesToWrite);

                        // The UTC time is formatted with the invariant culture, and every record
                        // ends in CRLF on any platform.
                        sWriter.Write(DateTime.Now.ToUniversalTime().ToString(CultureInfo.InvariantCulture) + "\t" + functionalArea + "\t" + lines + "\r\n");

                        sWriter.Close();
                        sWriter.Dispose();
                    }
                }
            }
            catch (Exception e)
            {
                // The caller never learns that the write failed.
                Console.WriteLine(e);
            }
            finally
            {
                if (sWriter != null && sWriter.BaseStream != null)
                {
                    sWriter.Close();
                    sWriter.Dispose();
                }
            }
        }
    }
}
