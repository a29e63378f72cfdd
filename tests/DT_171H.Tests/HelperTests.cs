/*
 * Pins down the observable behaviour of AppString and CsvHelper. It covers hex formatting and
 * parsing, packing a struct to bytes and back, and writing and reading a DataTable as text. Each
 * fact builds its input, calls a helper and compares exact bytes, strings or cell values. Tests
 * that touch files use temp paths and delete them in finally blocks, so nothing is left behind
 * when an assertion fails.
 */
using System;
using System.Data;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using Xunit;

namespace DT_171H
{
    /// <summary>
    /// Tests of AppString and CsvHelper.
    /// </summary>
    public class HelperTests
    {
        /// <summary>
        /// Byte, byte, short and a four-byte array with Pack = 1 give exactly 8 bytes, matching
        /// PacketBytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct Packet
        {
            public byte Head;
            public byte Cmd;
            public short Len;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public byte[] Data;
        }

        /// <summary>
        /// Uses default packing, unlike Packet; it is used only for the round trip through both
        /// packers and BytesToStuct.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct Named
        {
            public string Name;
            public int Id;
        }

        /// <summary>
        /// Len = 0x1234 stored little-endian gives 0x34, 0x12 after Head 0x3F and Cmd 0x01, then
        /// the four data bytes.
        /// </summary>
        private static readonly byte[] PacketBytes = { 0x3F, 0x01, 0x34, 0x12, 1, 2, 3, 4 };

        [Fact]
        public void ShowHexGivesUppercasePairsEachWithATrailingSpace()
        {
            Assert.Equal("3F 01 1F ", AppString.showHex(new byte[] { 0x3F, 0x01, 0x1F }));
        }

        [Fact]
        public void StringToHexStringHasNoZeroPadding()
        {
            // The newline is 0x0A and is expected as a single lowercase "a", unlike the padded
            // uppercase pairs of showHex.
            Assert.Equal("48 69 a ", AppString.StringToHexString("Hi\n", " "));
        }

        [Fact]
        public void StrToHexByteDropsSpacesAndReadsEitherCase()
        {
            // Spaces are removed before pairing, so "3F01 1f" becomes the pairs 3F, 01 and 1F.
            Assert.Equal(new byte[] { 0x3F, 0x01, 0x1F }, AppString.StrToHexByte("3F01 1f"));
            // An odd digit count leaves the pair "C ", which does not parse.
            Assert.Throws<FormatException>(() => AppString.StrToHexByte("ABC"));
        }

        [Fact]
        public void BothStructureToByteArraysPackTheStructLittleEndian()
        {
            Packet packet = new Packet { Head = 0x3F, Cmd = 0x01, Len = 0x1234, Data = new byte[] { 1, 2, 3, 4 } };
            Assert.Equal(PacketBytes, AppString.StructureToByteArray(packet));
            Assert.Equal(PacketBytes, AppString.StructureToByteArray2(packet));
            // A string field is marshalled as a pointer, so no old contents at the fresh block may
            // be freed.
            Named named = new Named { Name = "x", Id = 7 };
            Assert.Equal(named, AppString.BytesToStuct(AppString.StructureToByteArray(named), typeof(Named)));
            Assert.Equal(named, AppString.BytesToStuct(AppString.StructureToByteArray2(named), typeof(Named)));
        }

        [Fact]
        public void BytesToStuctUnpacksTheStructOrGivesNullWhenTooFew()
        {
            Packet packet = (Packet)AppString.BytesToStuct(PacketBytes, typeof(Packet));
            Assert.Equal(0x3F, packet.Head);
            Assert.Equal(0x01, packet.Cmd);
            Assert.Equal(0x1234, packet.Len);
            Assert.Equal(new byte[] { 1, 2, 3, 4 }, packet.Data);
            // Seven bytes is one short of Packet's eight, so the expected result is null rather
            // than an exception.
            Assert.Null(AppString.BytesToStuct(new byte[7], typeof(Packet)));
        }

        [Fact]
        public void Dt2csvWritesUnquotedTabSeparatedUtf16OrGivesFalse()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("A");
            dt.Columns.Add("B");
            dt.Rows.Add("1", "2");
            // This cell holds the tab separator itself; the expected text shows it written
            // unquoted, so the line reads as three fields.
            dt.Rows.Add("3", "4\t5");
            string path = Path.GetTempFileName();
            try
            {
                Assert.True(CsvHelper.dt2csv(dt, path));
                byte[] bytes = File.ReadAllBytes(path);
                // FF FE is the UTF-16 little-endian byte order mark, so the body is decoded with
                // Encoding.Unicode from offset 2.
                Assert.Equal(new byte[] { 0xFF, 0xFE }, new[] { bytes[0], bytes[1] });
                string nl = Environment.NewLine;
                Assert.Equal("A\tB" + nl + "1\t2" + nl + "3\t4\t5" + nl, Encoding.Unicode.GetString(bytes, 2, bytes.Length - 2));
            }
            finally
            {
                File.Delete(path);
            }
            // The directory named by a fresh GUID does not exist, so the write fails and dt2csv is
            // expected to return false rather than throw.
            string missing = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString(), "out.txt");
            Assert.False(CsvHelper.dt2csv(dt, missing));
        }

        [Fact]
        public void Csv2dtTakesTwoHeaderLinesForOneAndTheRestAsRows()
        {
            string path = Path.GetTempFileName();
            try
            {
                // UTF8Encoding(false) writes no byte order mark, so the first column name is
                // exactly "A".
                File.WriteAllText(path, "A,B\nC\n1,2,3\n4,5,6\n", new UTF8Encoding(false));
                // With 1 as the argument, the assertions show both "A,B" and "C" becoming the
                // column names, with data starting at the third line.
                DataTable dt = CsvHelper.csv2dt(path, 1, new DataTable());
                Assert.Equal(new[] { "A", "B", "C" }, new[] { dt.Columns[0].ColumnName, dt.Columns[1].ColumnName, dt.Columns[2].ColumnName });
                Assert.Equal(2, dt.Rows.Count);
                Assert.Equal(new object[] { "1", "2", "3" }, dt.Rows[0].ItemArray);
                Assert.Equal(new object[] { "4", "5", "6" }, dt.Rows[1].ItemArray);
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
