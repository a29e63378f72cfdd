/*
 * Holds the USB vendor and product IDs, fixed packet bytes and date formats, plus helpers that
 * turn structs into byte arrays and back and turn text into hex. The struct helpers go through an
 * unmanaged block from AllocHGlobal: they write the struct or the bytes into it, copy back out,
 * then free it. The hex helpers work on their own and share no state with the struct helpers.
 */
using System;
using System.Windows.Forms;
using System.Text;
using System.Runtime.InteropServices;
using ZedGraph;

namespace DT_171H
{
    public class AppString
    {
        #region 静态成员
        /// <summary>
        /// Vendor ID
        /// </summary>
        public static short DEVICE_VID = 0x2047;  // 8263
        /// <summary>
        /// Product ID
        /// </summary>
        public static short DEVICE_PID = 0x0301;  // 769
        /// <summary>
        /// 校验头
        /// </summary>
        public static byte pkgHead = 0x3F;        // 63
        /// <summary>
        /// 16进制00 不能改
        /// </summary>
        public static byte hex_00 = 0x00;         // 0

        /// <summary>
        /// 16进制01  不能改
        /// </summary>
        public static byte hex_01 = 0x01;         // 1
        /// <summary>
        /// 16进制 1F 不能改
        /// </summary>
        public static byte hex_1f = 0x1F;         // 31

        /// <summary>
        /// 日期的格式
        /// </summary>
        public static string DATE_FORMAT_YYYYMMDD = "yyyy/MM/dd HH:mm:ss";  // 年月日
        /// <summary>
        /// Has the same time part as the year-first format. Only the order of day, month and year
        /// differs.
        /// </summary>
        public static string DATE_FORMAT_MMDDYYYY = "MM/dd/yyyy HH:mm:ss";  // 美国月日年
        public static string DATE_FORMAT_DDMMYYYY = "dd/MM/yyyy HH:mm:ss";  // 英国日月年


        /// <summary>
        /// The CRLF on both sides puts the dash rule on a line of its own, even when it is appended
        /// straight after other text.
        /// </summary>
        public static string SP_LINE = "\r\n---------------------------------------------------------------------------------------------------\r\n";
        #endregion
        /// <summary>
        /// Writes each byte as two uppercase hex digits followed by a space. So {0x3F, 0x01} gives
        /// "3F 01 " with a trailing space, and an empty array gives "".
        /// </summary>
        public static string showHex(byte[] hexbyte)
        {
            string s = "";
            for (int i = 0; i < hexbyte.Length; i++)
            {
                s = s + hexbyte[i].ToString("X2") + " ";
            }
            return s;

        }
        /// <summary>   
        /// 结构体转换为byte[]   
        /// </summary>   
        public static byte[] StructureToByteArray(object obj)
        {
            // Marshal.SizeOf gives the unmanaged, marshaled size, which follows the struct's
            // layout attributes rather than its managed size.
            int len = Marshal.SizeOf(obj);//结构体大小
            byte[] bytes = new byte[len];
            IntPtr structPtr = Marshal.AllocHGlobal(len);
            // Passing false frees nothing at the fresh block, which holds no old contents.
            Marshal.StructureToPtr(obj, structPtr, false);
            // The bytes must be copied into the managed array before FreeHGlobal releases the
            // block.
            Marshal.Copy(structPtr, bytes, 0, len);
            Marshal.FreeHGlobal(structPtr);
            return bytes;
        }

        /// <summary>   
        /// Byte[]转换为结构体   
        /// </summary>   
        public static object BytesToStuct(byte[] bytes, Type type)
        {
            //得到结构体的大小 
            int size = Marshal.SizeOf(type);
            //byte数组长度小于结构体的大小 
            if (size > bytes.Length)
            {
                //返回空 
                return null;
            }
            //分配结构体大小的内存空间 
            IntPtr structPtr = Marshal.AllocHGlobal(size);
            //将byte数组拷贝到分配好的内存空间 
            Marshal.Copy(bytes, 0, structPtr, size);
            //将内存空间转换为目标结构体 
            object obj = Marshal.PtrToStructure(structPtr, type);
            //释放内存空间 
            Marshal.FreeHGlobal(structPtr);
            //返回结构体 
            return obj;
        }
        /// <summary>
        /// 结构体转换为byte[]
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static byte[] StructureToByteArray2(object obj)
        {
            // Uses the same marshal, copy and free steps as StructureToByteArray. The catch adds
            // no handling of its own, because it rethrows the exception.
            int sz = Marshal.SizeOf(obj);
            byte[] bts = new byte[sz];
            try
            {
                IntPtr ptrOut = Marshal.AllocHGlobal(sz);
                Marshal.StructureToPtr(obj, ptrOut, false);

                //ptrOut包含地址无法输出，需转换byte[]
                Marshal.Copy(ptrOut, bts, 0, sz);
                Marshal.FreeHGlobal(ptrOut);
            }
            catch (Exception e) { throw e; }
            return bts;
        }
        /// <summary>  
        /// 将string转换为十六进制string  
        /// </summary>  
        /// <param name="s">正常字符串</param>  
        /// <param name="spanString">分隔符</param>  
        /// <returns>转换后的string</returns>  
        public static string StringToHexString(string s, string spanString)
        {
            // Encoding.Default depends on the runtime and system settings, so the same string can
            // give different bytes on different machines.
            byte[] bytes = System.Text.Encoding.Default.GetBytes(s);
            string hex = string.Empty;
            for (int i = 0; i < bytes.Length; i++)
            {
                // Convert.ToString with base 16 gives lowercase digits with no leading zero. For
                // example, "A\n" with "-" gives "41-a-", and the separator also follows the last
                // byte.
                hex += Convert.ToString(bytes[i], 16) + spanString;
            }
            return hex;
        }

        public static byte[] StrToHexByte(string hexString)
        {
            // Spaces are dropped before pairing, so "3F 01" becomes "3F01", which parses as {0x3F,
            // 0x01}, two hex digits per byte.
            hexString = hexString.Replace(" ", "");
            if ((hexString.Length % 2) != 0)
                hexString += " ";
            byte[] returnBytes = new byte[hexString.Length / 2];
            for (int i = 0; i < returnBytes.Length; i++)
                returnBytes[i] = Convert.ToByte(hexString.Substring(i * 2, 2), 16);
            return returnBytes;
        }
    }
}
