/*
 * Moves DataTable contents to and from text files. dt2csv writes a header line of column names and
 * then one tab-separated line per row. csv2dt reads a UTF-8 file, splits each line on commas,
 * turns the first n+1 lines into columns and adds the rest as rows to the table it is given.
 */
using System;
using System.Text;
using System.Data;
using System.IO;

namespace DT_171H
{
    public static class CsvHelper
    {
        /// <summary>
        /// 将DataTable写成以制表符分隔的文本文件
        /// </summary>
        /// <param name="dt">数据表</param>
        /// <param name="strFilePath">文件路径</param>
        /// <returns>是否成功</returns>
        public static bool dt2csv(DataTable dt, string strFilePath)
        {
            try
            {
                string strLine = "";
                // The file is overwritten and written as UTF-16, so it carries a byte order mark.
                StreamWriter sw = new StreamWriter(strFilePath, false, System.Text.Encoding.Unicode);

                // A tab goes before every field except the first, so no line ends with a tab.
                for (int i = 0; i < dt.Columns.Count; i++)//表头
                {
                    if (i > 0)
                        strLine += "\t";
                    strLine += dt.Columns[i].ToString();
                }
                sw.WriteLine(strLine);
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    strLine = "";
                    for (int j = 0; j < dt.Columns.Count; j++)
                    {
                        if (j > 0)
                            strLine += "\t";
                        // A DBNull value prints as an empty field.
                        strLine += dt.Rows[i][j].ToString();
                    }
                    sw.WriteLine(strLine);
                }
                sw.Close();
                return true;
            }
            catch
            {
                // Any exception, such as an unwritable path, is reported only as false.
                return false;
            }
        }
        /// <summary>
        /// 将指定的csv 转换成datatable
        /// </summary>
        /// <param name="filePath">csv 文件路径</param>
        /// <param name="n">表头行数（从1开始计数）</param>
        /// <param name="dt">要转换的目标table</param>
        /// <returns>返回目标表</returns>
        public static DataTable csv2dt(string filePath, int n, DataTable dt)
        {
            // The encoding is fixed to UTF-8, and the false argument turns off detection from a
            // byte order mark.
            StreamReader sr = new StreamReader(filePath, System.Text.Encoding.UTF8, false);

            int i = 0;
            sr.Peek();
            // Peek returns -1 at the end of the stream, which ends the loop.
            while (sr.Peek() > 0)
            {
                i = i + 1;
                string str = sr.ReadLine();//读取每一行数据
                if (i > n + 1)            // 开始读取行。 如果n=1， 那么就从第三行开始读取数据行
                {
                    string[] splittedString = str.Split(',');//如果数据值中有 ','  那么需要用其他字符替代
                                                             //将每行的数据插入到datatable中
                    DataRow dr = dt.NewRow();
                    // A line with more fields than the table has columns makes this assignment
                    // throw.
                    dr.ItemArray = splittedString;
                    dt.Rows.Add(dr);
                }
                else
                {
                    //增加列
                    string[] splittedString = str.Split(',');
                    foreach (string colname in splittedString)
                    {
                        dt.Columns.Add(colname);
                    }
                }

            }
            // Returns the same table that was passed in, with the new columns and rows appended.
            sr.Close();
            return dt;
        }
    }
}
