using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace ColaUpdater
{
    /// <summary>
    /// Builds a byte image from text lines of the form "wordaddress:value", both in hex.
    /// </summary>
    public class FirmwareImage
    {
        private byte[] _firmwareBytes;
        private byte _buildNumber;

        public const int ApplicationVersionSignature = 1129270272;

        /// <summary>
        /// Creates a firmware image from the embedded resource Pcam.rom.
        /// </summary>
        public FirmwareImage()
        {
            // Manifest resource names carry the default namespace as a prefix.
            using (Stream romFileStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("ColaUpdater.Pcam.rom"))
            {
                if (romFileStream == null)
                    throw new NullReferenceException("Can't find the firmware image which should be embedded");

                LoadImage(romFileStream);
                _loadedFromFile = false;
            }
        }

        public FirmwareImage(string filename)
        {
            if (filename == null) throw new ArgumentNullException("filename");

            using (FileStream fileStream = File.OpenRead(filename))
            {
                LoadImage(fileStream);
                _loadedFromFile = true;
            }
        }

        private readonly bool _loadedFromFile;

        public bool LoadedFromFile
        {
            get { return _loadedFromFile; }
        }

        private void LoadImage(Stream romFileStream)
        {
            var bytes = new List<byte>();

            if (romFileStream == null) throw new ArgumentNullException("romFileStream");

            TextReader reader = new StreamReader(romFileStream);

            while (true)
            {
                string line = reader.ReadLine();
                if (line == null)
                    break;

                var fields = line.Split(':');
                // A line without ':' throws IndexOutOfRangeException. Bad hex throws
                // FormatException.
                int address = int.Parse(fields[0], NumberStyles.HexNumber);
                ushort val = ushort.Parse(fields[1], NumberStyles.HexNumber);

                int byteAddress = address * 2; // "address" is in WORD resolution - we need it in bytes
                // Grows the list so index byteAddress+1 exists. Lines may come in any order, and gaps
                // stay zero. Word address 0x10 gives byte 32 and needs 34 bytes.
                int pad = byteAddress + 2 - bytes.Count;
                while (pad-- > 0)
                    bytes.Add(0);
                
                // Words are stored little-endian: 0x1234 becomes 0x34, 0x12.
                bytes[byteAddress] = (byte)(val & 0xFF); // Low byte
                bytes[byteAddress + 1] = (byte)(val >> 8); // High byte
            }
            _firmwareBytes = bytes.ToArray();
            _buildNumber = FindBuildNumber();
        }

        private byte FindBuildNumber()
        {
            // find the records of the app version
            // we can look for the signature, which should be at word address 0x46
            // and then get the build number from its low byte
            uint signatureAndBuildNumber = BitConverter.ToUInt32(_firmwareBytes, 0x46 * 2);
            uint signature = signatureAndBuildNumber & 0xFFFFFF00; // DWORD little-endian
            uint buildNumber = signatureAndBuildNumber & 0xFF;
            if (signature != ApplicationVersionSignature)
                throw new InvalidDataException("The firmware image has no application version signature at word 0x46");

            return (byte)buildNumber;
        }

        public byte[] FirmwareBytes
        {
            get { return _firmwareBytes; }
        }

        public byte BuildNumber
        {
            get { return _buildNumber; }
        }
    }
}
