using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ColaUpdater.Tests
{
    /// <summary>
    /// Shows UpdaterForm as the program does and runs its messages; the working directory can be
    /// a fresh one, so that a Pcam.rom placed there is the one the form finds.
    /// </summary>
    internal static class FormHelper
    {
        public static void Pump(Func<bool> until)
        {
            DateTime deadline = DateTime.UtcNow.AddSeconds(60);
            while (!until() && DateTime.UtcNow < deadline)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        public static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls[name];
        }

        public static void InNewDirectory(Action<string> test)
        {
            string previous = Environment.CurrentDirectory;
            string directory = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(directory);
            Environment.CurrentDirectory = directory;
            try
            {
                test(directory);
            }
            finally
            {
                Environment.CurrentDirectory = previous;
                Directory.Delete(directory, true);
            }
        }

        /// <summary>Writes a Pcam.rom of the given length in words whose build number is build.</summary>
        public static void WriteRom(string directory, int words, int build)
        {
            var lines = new string[words];
            for (int word = 0; word < words; word++)
                lines[word] = string.Format("{0:x}:{1:x}", word, word == 0x46 ? 0x4C00 | build : word == 0x47 ? 0x434F : word);
            File.WriteAllLines(Path.Combine(directory, "Pcam.rom"), lines);
        }
    }
}
