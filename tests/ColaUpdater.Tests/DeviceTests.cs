/*
 * Runs a full software update through UpdaterForm against the device on one fixed port, then reads
 * the build back through the diagnostic port. It also checks that a version query gets no answer
 * while the device sits in its bootloader. The tests leave the device in different states for each
 * other, so they depend on the assembly-wide setting that stops tests running in parallel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Xunit;

namespace ColaUpdater.Tests
{
    /// <summary>
    /// Against the Pcam device stand-in on /dev/ttyUSB0 (run under stubs/with-device). Each test
    /// works from whichever state the device was left in.
    /// </summary>
    public class DeviceTests
    {
        private const string Port = "/dev/ttyUSB0";

        /// <summary>
        /// Returns every status text in order, so callers can check the intermediate messages as
        /// well as the final one.
        /// </summary>
        private static List<string> SoftwareUpdate(string directory, int build)
        {
            FormHelper.WriteRom(directory, 300, build); // 600 bytes, three blocks
            var statuses = new List<string>();
            using (var form = new UpdaterForm())
            {
                form.Show();
                var statusText = FormHelper.Find<TextBox>(form, "statusText");
                var connectButton = FormHelper.Find<Button>(form, "connectButton");
                statusText.TextChanged += delegate { statuses.Add(statusText.Text); };
                var portCombo = FormHelper.Find<ComboBox>(form, "portCombo");
                portCombo.SelectedItem = Port;
                Assert.Equal(Port, portCombo.SelectedItem); // never another port

                connectButton.PerformClick();
                // Pump gives up after 60 seconds without failing, so a stalled update shows up as
                // a wrong progress value or final status below.
                FormHelper.Pump(() => connectButton.Enabled);

                Assert.Equal(100, FormHelper.Find<ProgressBar>(form, "progressBar").Value);
            }
            Assert.Equal("Programming complete", statuses[statuses.Count - 1]);
            using (var diagnosticPort = new DiagnosticPortInterface(Port))
                Assert.Equal(build, new DiagnosticFunctions(diagnosticPort).GetSoftwareVersion());
            return statuses;
        }

        [Fact]
        public void SoftwareUpdateWritesTheImageInBlocksAndTheDeviceRunsItsBuild()
        {
            FormHelper.InNewDirectory(directory =>
            {
                List<string> statuses = SoftwareUpdate(directory, 5);
                // With 256-byte blocks, 600 bytes need three blocks, which start at 0, 256 and
                // 512; the status line reports 768, three whole blocks, as the total.
                Assert.Contains("Writing block @ 0/768", statuses);
                Assert.Contains("Writing block @ 256/768", statuses);
                Assert.Contains("Writing block @ 512/768", statuses);

                // The device now runs its application, so the bootloader is reached by the handshake.
                Assert.Contains("Connected OK", SoftwareUpdate(directory, 6));
            });
        }

        [Fact]
        public void TheVersionQueryTimesOutWhileTheDeviceIsInItsBootloader()
        {
            var worker = new BackgroundWorker { WorkerReportsProgress = true };
            using (var bootloader = new BootloaderInterface(Port, worker))
                Assert.True(bootloader.TryConnectToBootloader(TimeSpan.FromSeconds(10), worker));

            using (var diagnosticPort = new DiagnosticPortInterface(Port))
                Assert.Throws<TimeoutException>(() => new DiagnosticFunctions(diagnosticPort).GetSoftwareVersion());
        }
    }
}
