/*
 * Tests FileLogger.Write on a file in a fresh temporary directory: the entry format, console
 * reporting when the write fails, and whole entries under concurrent writes.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace Logger.Tests
{
    public class FileLoggerTests
    {
        /// <summary>
        /// xUnit creates a new instance per test, so each test gets its own empty directory.
        /// </summary>
        private readonly string _path = Path.Combine(Directory.CreateTempSubdirectory().FullName, "test.log");

        [Fact]
        public void WriteAppendsTimestampedEntries()
        {
            FileLogger.Write(_path, "Start", "one");
            FileLogger.Write(_path, "Stop", "two", "three");

            // Layout: timestamp, tab, second argument, tab, lines joined by Environment.NewLine,
            // then \r\n; \z rejects trailing text.
            Match entries = Regex.Match(File.ReadAllText(_path),
                "^([^\t]+)\tStart\tone\r\n([^\t]+)\tStop\ttwo" + Environment.NewLine + "three\r\n\\z");
            Assert.True(entries.Success);
            // Throws unless the timestamps parse.
            DateTime.Parse(entries.Groups[1].Value, CultureInfo.InvariantCulture);
            DateTime.Parse(entries.Groups[2].Value, CultureInfo.InvariantCulture);
        }

        [Fact]
        public void FailedWriteGoesToConsole()
        {
            // _path does not exist yet, so using it as a directory makes the write fail.
            string path = Path.Combine(_path, "test.log");
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                FileLogger.Write(path, "Area", "line");
            }
            finally
            {
                // Restored even if Write throws.
                Console.SetOut(console);
            }

            Assert.Contains(nameof(DirectoryNotFoundException), output.ToString());
            Assert.False(File.Exists(path));
        }

        [Fact]
        public void ConcurrentWritesArriveWhole()
        {
            Thread[] threads = Enumerable.Range(0, 200)
                .Select(i => new Thread(() => FileLogger.Write(_path, "Area", i + new string('x', 99999)))).ToArray();
            Array.ForEach(threads, thread => thread.Start());
            Array.ForEach(threads, thread => thread.Join());

            // Sorting ignores write order, and splitting at the first tab drops the timestamp, so
            // interleaved or lost entries fail.
            Assert.Equal(Enumerable.Range(0, 200).Select(i => "Area\t" + i + new string('x', 99999)).Order(),
                File.ReadAllLines(_path).Select(line => line.Split('\t', 2)[1]).Order());
        }
    }
}
