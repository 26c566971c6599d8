// Stand-in for the Pcam device, which these machines lack; not the device's firmware. It plays the
// device on the far end of the pseudo-terminal pair that stubs/with-device makes, holds its flash in
// memory and answers the bootloader and diagnostic commands from that state. Its FPGA version is
// its own fixed value, FpgaVersion.
using System;
using System.IO.Ports;
using System.Text;

namespace PcamDevice
{
    internal static class Program
    {
        private const int FpgaVersion = 2;
        private const int BlockLength = 256;
        private const int BuildNumberOffset = 0x46 * 2;

        private static SerialPort _port;
        private static byte[] _flash = new byte[0];
        private static int _address;

        private static void Main(string[] args)
        {
            _port = new SerialPort(args[0]);
            _port.Open();
            Console.WriteLine("Pcam stand-in on {0}: fresh device, empty flash, listening in its bootloader", args[0]);
            while (true)
            {
                RunBootloader();
                RunApplication();
                // "BOOT" restarts the device into its bootloader, which announces itself.
                Console.WriteLine("Restarting into the bootloader");
                _port.Write("PCAM\r");
                while (_port.ReadByte() != 'B')
                {
                }
                _port.Write("BOOT\r");
                Console.WriteLine("Bootloader listening");
            }
        }

        private static int BuildNumber
        {
            get { return _flash.Length > BuildNumberOffset ? _flash[BuildNumberOffset] : 0; }
        }

        private static void RunBootloader()
        {
            while (true)
            {
                switch (_port.ReadByte())
                {
                    case 'A':
                        _address = _port.ReadByte() << 8 | _port.ReadByte();
                        Console.WriteLine("Write address set to {0}", _address);
                        _port.Write("\r");
                        break;
                    case 'B':
                        int blocks = _port.ReadByte();
                        _port.ReadByte();
                        _port.ReadByte(); // memory type, 'F' for flash
                        for (int i = 0; i < blocks; i++)
                            WriteBlock();
                        _port.Write("\r");
                        break;
                    case 'E':
                        return;
                    default:
                        _port.Write("?");
                        break;
                }
            }
        }

        private static void WriteBlock()
        {
            if (_flash.Length < _address + BlockLength)
                Array.Resize(ref _flash, _address + BlockLength);
            for (int read = 0; read < BlockLength; )
                read += _port.Read(_flash, _address + read, BlockLength - read);
            Console.WriteLine("Block written @ {0}", _address);
            _address += BlockLength;
        }

        private static void RunApplication()
        {
            Console.WriteLine("Application started: build {0}", BuildNumber);
            var line = new StringBuilder();
            while (true)
            {
                int character = _port.ReadByte();
                if (character != '\r')
                {
                    line.Append((char)character);
                    continue;
                }
                string command = line.ToString();
                line.Length = 0;
                if (command == "BOOT")
                    return;
                _port.Write(command == "V" ? string.Format("{0},{1}\r", BuildNumber, FpgaVersion) : "\r");
            }
        }
    }
}
