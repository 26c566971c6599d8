/*
 * Sends one ASCII command at 115200 baud, terminated by a carriage return, and collects the reply
 * up to the next carriage return.
 */
using System;
using System.IO.Ports;
using System.Text;

namespace ColaUpdater
{
    /// <summary>
    /// Simple ASCII command interface over a serial port.
    /// </summary>
    public class DiagnosticPortInterface : ICommandInterface, IDisposable
    {
        private readonly SerialPort _port;

        public DiagnosticPortInterface(string portName)
        {
            _port = new SerialPort(portName, 115200, Parity.None, 8, StopBits.One);
            _port.Encoding = Encoding.ASCII;
            _port.NewLine = "\r";
            _port.ReadTimeout = 1000;
            _port.Open();
        }

        public string SendAsciiCommand(string command)
        {
            // Each ReadByte waits up to 2 s; if no byte comes in that time, TimeoutException goes
            // to the caller.
            _port.ReadTimeout = 2000;
            _port.DiscardInBuffer();
            _port.Write(command + "\r");

            var response = new StringBuilder(100);
            while (true)
            {
                int character = _port.ReadByte();
                if (character == '\r')
                {
                    return response.ToString();
                }
                else if (character != '-' && character >= 32)
                {
                    response.Append((char)character);
                }
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
            _port.Dispose();
        }

        #endregion
    }
}
