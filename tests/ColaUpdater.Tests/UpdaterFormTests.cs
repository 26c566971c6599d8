/*
 * Shows UpdaterForm as the program does and checks its start-up status, its saved port setting and
 * its Escape key. The status shows the build from an embedded image, or from a Pcam.rom in the
 * working directory when one is there. The chosen port is persisted when the form closes.
 */
using System;
using System.Windows.Forms;
using ColaUpdater.Properties;
using Xunit;

namespace ColaUpdater.Tests
{
    public class UpdaterFormTests
    {
        [Fact]
        public void StartShowsTheBuildOfTheEmbeddedImageOrOfAPcamRomInTheWorkingDirectory()
        {
            FormHelper.InNewDirectory(directory =>
            {
                using (var form = new UpdaterForm())
                {
                    form.Show();
                    Assert.Equal("Pcam Updater", form.Text);
                    // The working directory is new and has no Pcam.rom, so the build shown comes
                    // from the embedded image.
                    Assert.Equal("Ready - Software v1", FormHelper.Find<TextBox>(form, "statusText").Text);
                }
                // 0x48 words cover words 0 to 0x47, so the file holds word 0x46 with build 7.
                FormHelper.WriteRom(directory, 0x48, 7);
                using (var form = new UpdaterForm())
                {
                    form.Show();
                    Assert.Equal("Ready - Software v7", FormHelper.Find<TextBox>(form, "statusText").Text);
                }
            });
        }

        [Fact]
        public void TheChosenPortIsSavedOnClosingAndShownAtTheNextStart()
        {
            // Clearing and saving the setting first keeps a port saved by an earlier run from
            // affecting the result.
            Settings.Default.ComPort = "";
            Settings.Default.Save();
            string port;
            using (var form = new UpdaterForm())
            {
                form.Show();
                var portCombo = FormHelper.Find<ComboBox>(form, "portCombo");
                // The last port listed is chosen; the test needs at least one port, because
                // Items[-1] throws.
                port = (string)portCombo.Items[portCombo.Items.Count - 1];
                portCombo.SelectedItem = port;
                form.Close();
            }
            // A new Settings instance loads from the stored settings, so this shows the port was
            // saved on closing and not only set in memory.
            Assert.Equal(port, new Settings().ComPort);
            using (var form = new UpdaterForm())
            {
                form.Show();
                Assert.Equal(port, FormHelper.Find<ComboBox>(form, "portCombo").SelectedItem);
            }
        }

        [Fact]
        public void EscapeClosesTheWindow()
        {
            var form = new UpdaterForm();
            form.Show();
            // The key as the message loop hands it to the form before any control sees it.
            Message keyDown = Message.Create(form.Handle, 0x100 /* WM_KEYDOWN */, (IntPtr)Keys.Escape, IntPtr.Zero);
            form.PreProcessMessage(ref keyDown);
            // Closing a form shown without ShowDialog disposes it, so IsDisposed shows that Escape
            // closed the window.
            Assert.True(form.IsDisposed);
        }
    }
}
