/*
 * Reads the CSV file into a DataTable and writes it to a second file. It then turns the hex
 * argument into bytes, unpacks them into an 8-byte Packet, and packs that Packet back to bytes in
 * two ways. Last, it prints the fourth argument as hex. The packet steps run only when the bytes
 * unpack.
 */
using System;
using System.Data;
using System.Runtime.InteropServices;

namespace DT_171H
{
    /// <summary>
    /// A packet of the example's own: head, command, length and four data bytes, 8 bytes in all.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct Packet
    {
        public byte Head;
        public byte Cmd;
        public short Len;
        /// <summary>
        /// SizeConst puts exactly four bytes inline in the marshalled form; Data must hold four
        /// bytes when the struct is packed.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] Data;
    }

    /// <summary>
    /// Runs the library's calls on the user's input: IN.csv OUT.txt HEX TEXT.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            // All four arguments are read below, so fewer would index past the end of args.
            if (args.Length < 4)
            {
                Console.WriteLine("usage: Example IN.csv OUT.txt HEX TEXT");
                return;
            }
            DataTable table = CsvHelper.csv2dt(args[0], 1, new DataTable());
            Console.WriteLine("csv2dt: " + table.Columns.Count + " columns, " + table.Rows.Count + " rows");
            Console.WriteLine("dt2csv: " + CsvHelper.dt2csv(table, args[1]));
            byte[] bytes = AppString.StrToHexByte(args[2]);
            Console.WriteLine("StrToHexByte: " + AppString.showHex(bytes));
            object unpacked = AppString.BytesToStuct(bytes, typeof(Packet));
            // A null result means the input was too short to fill a Packet, as the message below
            // says.
            if (unpacked == null)
            {
                Console.WriteLine("BytesToStuct: the packet is too short (8 bytes needed)");
            }
            else
            {
                Packet packet = (Packet)unpacked;
                Console.WriteLine("BytesToStuct: Head=" + packet.Head + " Cmd=" + packet.Cmd + " Len=" + packet.Len
                    + " Data=" + AppString.showHex(packet.Data));
                Console.WriteLine("StructureToByteArray: " + AppString.showHex(AppString.StructureToByteArray(packet)));
                Console.WriteLine("StructureToByteArray2: " + AppString.showHex(AppString.StructureToByteArray2(packet)));
            }
            Console.WriteLine("StringToHexString: " + AppString.StringToHexString(args[3], " "));
        }
    }
}
