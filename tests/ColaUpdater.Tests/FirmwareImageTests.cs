/*
 * Checks how FirmwareImage turns "hexaddress:hexword" lines into bytes. Load builds the image from
 * a temporary file that is deleted straight afterwards.
 */
using System;
using System.IO;
using Xunit;

namespace ColaUpdater.Tests
{
    public class FirmwareImageTests
    {
        private static FirmwareImage Load(params string[] lines)
        {
            string file = Path.GetTempFileName();
            try
            {
                File.WriteAllLines(file, lines);
                return new FirmwareImage(file);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void LinesInAnyOrderGiveLittleEndianWordsWithZeroGapsAndTheBuildFromWord46()
        {
            // Word 1 lands at bytes 2 and 3 with its low byte first (0x34, 0x12); word 0x46 lands
            // at byte 0x8C. The highest word, 0x47, makes the image 0x90 bytes long, and the bytes
            // no line sets stay zero.
            FirmwareImage image = Load("47:434F", "1:1234", "46:4C05");

            byte[] expected = new byte[0x90];
            expected[2] = 0x34;
            expected[3] = 0x12;
            expected[0x8C] = 0x05;
            expected[0x8D] = 0x4C;
            expected[0x8E] = 0x4F;
            expected[0x8F] = 0x43;
            Assert.Equal(expected, image.FirmwareBytes);
            // The build is the low byte of word 0x46, 0x05.
            Assert.Equal(5, image.BuildNumber);
        }

        [Fact]
        public void ALineWithoutAColonOrWithBadHexThrows()
        {
            // A line with no colon fails with IndexOutOfRangeException rather than a format error.
            Assert.Throws<IndexOutOfRangeException>(() => Load("46"));
            Assert.Throws<FormatException>(() => Load("46:4G01"));
        }
    }
}
