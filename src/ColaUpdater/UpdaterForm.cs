/*
 * A form that loads the firmware image and runs a one-shot update on a BackgroundWorker. The
 * button records the operation, disables itself and starts the worker with the selected port.
 * DoWork opens a BootloaderInterface, connects within 10 s, then programs or just starts the
 * application. Progress reports come back through ProgressChanged to the status box and progress
 * bar, and completion re-enables the button. Version checks run on the UI thread over the
 * diagnostic port instead.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.IO.Ports;
using System.Windows.Forms;
using ColaUpdater.Properties;

namespace ColaUpdater
{
    /// <summary>
    /// Implements simple, one-shot programming of the Pcam target (or other device with the same command set).
    /// Uses the embedded resource Pcam.rom as the target image.
    /// </summary>
    public partial class UpdaterForm : Form
    {
        /// <summary>
        /// Set in OnLoad and read later by the worker thread, so OnLoad must run before any update
        /// starts.
        /// </summary>
        private FirmwareImage _firmware;
        private Operation _currentOperation;

        public UpdaterForm()
        {
            InitializeComponent();
            portCombo.DataSource = SerialPort.GetPortNames();
        }

        protected override void OnLoad(EventArgs e)
        {
            FindFirmwareImage();
            statusText.Text = string.Format("Ready - Software v{0}", _firmware.BuildNumber);
            base.OnLoad(e);
        }

        private void FindFirmwareImage()
        {
            // This is a relative path, so a Pcam.rom in the current working directory takes
            // priority over the embedded resource.
            if (File.Exists("Pcam.rom"))
            {
                _firmware = new FirmwareImage("Pcam.rom");
            }
            else
            {
                _firmware = new FirmwareImage();
            }
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // Persists the ComPort setting, which is data-bound to the port combo box.
            Settings.Default.Save();
            base.OnClosing(e);
        }
        
        private void connectButton_Click(object sender, EventArgs e)
        {
            StartAsyncOperation(Operation.FirmwareUpdate);
        }

        private void SetStartButtonEnables(bool enabled)
        {
            connectButton.Enabled = enabled;
        }

        private void StartAsyncOperation(Operation operation)
        {
            // Disabling the button keeps a second RunWorkerAsync from being issued while the
            // worker is busy.
            SetStartButtonEnables(false);
            _currentOperation = operation;

            backgroundWorker.RunWorkerAsync(portCombo.SelectedItem);
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Escape)
                Close();

            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                var portName = (string)e.Argument;
                switch (_currentOperation)
                {
                    case Operation.FirmwareUpdate:
                        ConnectAndReprogram(portName);
                        break;

                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
            catch (Exception ex)
            {
                // Any exception, including a TimeoutException from an unacknowledged command, ends
                // up here. The worker then completes normally, so the button is re-enabled.
                MessageBox.Show("There was a problem during programming:\r\n" + ex);
            }
        }

        private void ConnectAndReprogram(string portName)
        {
            // The using block releases the serial port on every path, including exceptions.
            using (var ifc = new BootloaderInterface(portName, backgroundWorker))
            {
                if (ConnectToBootloader(ifc))
                {
                    if (ifc.DeviceShouldbeUpdated(_firmware.BuildNumber))
                    {
                        ifc.ReprogramFirmware(_firmware.FirmwareBytes);
                    }
                    else
                    {
                        // Even when no update is needed, 'E' is still sent so the device leaves
                        // the bootloader.
                        ifc.RunApplication();
                        backgroundWorker.ReportProgress(0, "Update not required");
                    }
                }
            }
        }

        private bool ConnectToBootloader(BootloaderInterface ifc)
        {
            backgroundWorker.ReportProgress(0, "Connecting to bootloader...");
            if (!ifc.TryConnectToBootloader(TimeSpan.FromSeconds(10.0), backgroundWorker))
            {
                MessageBox.Show("Didn't find device");
                return false;
            }
            backgroundWorker.ReportProgress(0, "Connected to bootloader");
            return true;
        }

        private void backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            string status = e.UserState as string;
            if (!string.IsNullOrEmpty(status))
            {
                statusText.Text = status;
            }

            // Reports with 0% only change the text, so the bar keeps its last value instead of
            // resetting.
            if (e.ProgressPercentage != 0)
            {
                progressBar.Value = e.ProgressPercentage;   
            }
        }

        private enum Operation
        {
            FirmwareUpdate
        }

        private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            SetStartButtonEnables(true);
        }

        private void UpdaterForm_Load(object sender, EventArgs e)
        {

        }

        private void versionCheckButton_Click(object sender, EventArgs e)
        {
            using (var interf = new DiagnosticPortInterface(portCombo.SelectedItem.ToString()))
            {
                try
                {
                    var diagFunctions = new DiagnosticFunctions(interf);
                    int version = diagFunctions.GetSoftwareVersion();
                    // A result of 0 means the reply had fewer than two comma-separated fields. A
                    // timeout also leads to the message below.
                    if (version > 0)
                    {
                        MessageBox.Show(string.Format("Software v{0}", version));
                        return;
                    }
                }
                catch (TimeoutException)
                {
                }
                MessageBox.Show("This version of software doesn't support version queries - try doing a software update.");
            }
        }
    }
}
