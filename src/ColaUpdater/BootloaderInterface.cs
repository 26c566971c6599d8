/*
 * Drives a serial bootloader at 9600 baud 8N1 to write a new image into flash. A caller constructs
 * it, which opens the port, then calls TryConnectToBootloader, then either ReprogramFirmware or
 * RunApplication, and finally disposes it to release the port. Every binary command goes through
 * SendCommand, which counts a single carriage return from the device as success. Status text and
 * percentages go to the BackgroundWorker given to the constructor, if it is not null.
 */
using System;
using System.ComponentModel;
using System.IO.Ports;
using System.Text;
using System.Threading;

namespace ColaUpdater
{
    public class BootloaderInterface : IDisposable
    {
        /// <summary>
        /// Block length defined in bootloader - do not change!
        /// </summary>
        private const int _blockLength = 256;

        private readonly BackgroundWorker _backgroundWorker;
        private readonly SerialPort _port;

        public BootloaderInterface(string portName, BackgroundWorker worker)
        {
            _backgroundWorker = worker;
            _port = new SerialPort(portName, 9600, Parity.None, 8, StopBits.One);
            _port.Encoding = Encoding.ASCII;
            _port.NewLine = "\r";
            _port.ReadTimeout = 1000;
            // The port opens here, so construction throws if the port cannot be opened, and the
            // caller must dispose the object afterwards.
            _port.Open();
        }

        #region IDisposable Members

        public void Dispose()
        {
            _port.Dispose();
        }

        #endregion

        private void ReportStatus(string newStatus)
        {
            ReportStatus(newStatus, 0, 1);
        }

        private void ReportStatus(string newStatus, int position, int length)
        {
            if (_backgroundWorker != null)
                _backgroundWorker.ReportProgress(100 * position / length, newStatus);
        }

        public bool TryConnectToBootloader(TimeSpan timeout, BackgroundWorker backgroundWorker)
        {
            DateTime connectionTimeOut = DateTime.UtcNow.Add(timeout);
            bool sentPcam = false;
            _port.ReadTimeout = 1000;
            ClearComms();
            if (AlreadyInBootloader())
                return true;

            // After this, the device is expected to send a PCAM line, which is answered with 'B',
            // and then a BOOT line.
            _port.Write("\rBOOT\r"); // start the ball rolling - get the bootloader to tell us the target is Pcam
            int tries = 0;
            // Lines that don't match the current stage are ignored, and read timeouts just start
            // another pass, so only the deadline ends a failed attempt.
            while (DateTime.UtcNow < connectionTimeOut)
            {
                backgroundWorker.ReportProgress(0, string.Format("Connecting to bootloader {0}...", tries++));
                try
                {
                    string response = _port.ReadLine();
                    if (!sentPcam && response == "PCAM")
                    {
                        _port.Write("B");
                        sentPcam = true;
                    }
                    else if (sentPcam && response == "BOOT")
                    {
                        // we're in the bootloader already for this target - downloading can begin
                        ReportStatus("Connected OK");
                        Thread.Sleep(250); // this is necessary to not get comms errors - the bootloader and the compiler disagree about the UART receive timings
                        return true;
                    }
                }
                catch (TimeoutException)
                {
                }
            }
            ReportStatus("Connection failed");
            return false;
        }

        private void ClearComms()
        {
            // The carriage returns end any partial command the device may hold. After the pause,
            // whatever it echoed is discarded, so later reads start clean.
            _port.Write("\r\r\r\r\r\r\r");
            Thread.Sleep(250); // this is necessary to not get comms errors - the bootloader and the compiler disagree about the UART receive timings
            _port.DiscardInBuffer();
        }

        private bool AlreadyInBootloader()
        {
            try
            {
                _port.Write("\r");
                // The device answers a bare carriage return with '?' only when the bootloader is
                // already running. Any other character, or none within the read timeout, means the
                // handshake is still needed.
                return _port.ReadChar() == '?';
            }
            catch (TimeoutException)
            {
                return false;
            }
        }

        public void ReprogramFirmware(byte[] firmware)
        {
            TimeSpan fastTimeout = TimeSpan.FromSeconds(2);
            if (!SendCommand(new byte[]
                                 {
                                     (byte) 'A', // Set write address command
                                     0x00, 0x00 // start address = 0x0000
                                 }, fastTimeout))
            {
                ReportStatus("Address set error");
                return;
            }

            // Rounds the image up to whole blocks padded with zeros: a 600-byte image gives 1 +
            // 599/256 = 3 blocks, 768 bytes. An empty image gives 1 + (-1)/256 = 1 block of zeros,
            // because integer division truncates toward zero.
            byte[] imageWithFullBlocks = new byte[_blockLength*(1 + (firmware.Length - 1)/_blockLength)];
            firmware.CopyTo(imageWithFullBlocks, 0);
            // Blocks go out in order from offset 0, after the address command has set the start to
            // 0x0000. The first unacknowledged block stops programming without starting the
            // application.
            for (int b = 0; b < imageWithFullBlocks.Length; b += _blockLength)
            {
                ReportStatus(string.Format("Writing block @ {0}/{1}", b, imageWithFullBlocks.Length), b, imageWithFullBlocks.Length);
                if (!WriteBlock(imageWithFullBlocks, b))
                {
                    ReportStatus(string.Format("Block write failed @ {0}", b));
                    return;
                }
            }
            RunApplication();
            ReportStatus("Programming complete", 1, 1);
        }

        /// <summary>
        /// Runs the loaded application. Must be called AFTER connection has been established.
        /// </summary>
        public void RunApplication()
        {
            _port.Write("E");
        }

        private bool WriteBlock(byte[] image, int sourceOffset)
        {
            // the block is _blockLength long
            // block write cmd+length indicator are 4 bytes
            byte[] blockWriteCommand = new byte[4 + _blockLength];
            // The frame is 260 bytes: four header bytes, then 256 bytes copied from sourceOffset.
            blockWriteCommand[0] = (byte)'B'; // block write command
            blockWriteCommand[1] = 1; // one block
            blockWriteCommand[2] = 0;
            blockWriteCommand[3] = (byte)'F'; // "FLASH" memory
            Array.Copy(image, sourceOffset, blockWriteCommand, 4, _blockLength);
            return SendCommand(blockWriteCommand, TimeSpan.FromSeconds(5));
        }

        private bool SendCommand(string command, TimeSpan timeout)
        {
            return SendCommand(Encoding.ASCII.GetBytes(command), timeout);
        }

        private bool SendCommand(byte[] command, TimeSpan timeout)
        {
            // This timeout covers the single acknowledge byte: 2 s for the address command and 5 s
            // for a block. If nothing arrives, ReadChar throws TimeoutException to the caller.
            _port.ReadTimeout = (int)timeout.TotalMilliseconds;
            _port.DiscardInBuffer();
            _port.Write(command, 0, command.Length);
            int result = _port.ReadChar();
            if (result == '\r')
            {
                return true;
            }
            else
            {
                // Any byte other than CR is reported in hex, together with the whole command as
                // dash-separated hex from BitConverter.ToString.
                ReportStatus(string.Format("Received error 0x{0:x2} from device after sending {1}", result, BitConverter.ToString(command)));
                return false;
            }
        }

        public bool DeviceShouldbeUpdated(byte newFirmwareBuildNumber)
        {
            byte current = ReadVersion();
            // A newer build installs without asking. An equal or older build on the device is only
            // replaced if the user answers Yes.
            if (current < newFirmwareBuildNumber)
                return true;
            
            if (System.Windows.Forms.MessageBox.Show(string.Format("This unit already has firmware version {0} - do you want to force an update anyway?", current), "Version Check", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                return true;

            return false;
        }

        private byte ReadVersion()
        {
            _port.ReadTimeout = 1000;
            _port.DiscardInBuffer();
            ClearComms();
            return 0;
        }
    }
}
