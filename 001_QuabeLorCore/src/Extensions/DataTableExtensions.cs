/*
 * Works on in-memory DataTable and DataSet objects. It provides an inner join of two tables on
 * caller-supplied predicates, plus export to bytes as an .xlsx workbook through NPOI or as CSV
 * through CsvHelper. The single-table exports copy the table into a new DataSet and reuse the
 * DataSet version, so each table becomes one worksheet or one block of CSV records. All work
 * happens in memory, and the whole result is returned as one byte array.
 */
using QuabeLor.Core.Enums;
using Newtonsoft.Json;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;

namespace QuabeLor.Core.Extensions
{
    public static class DataTableExtensions
    {
        /// <summary>
        /// Creates an INNER JOIN between two in-memory DataTables.
        /// Inspired from: http://stackoverflow.com/a/406294/1133396
        /// </summary>
        public static DataTable JoinDataTable(this DataTable t1, DataTable t2, params Func<DataRow, DataRow, bool>[] joinOn)
        {
            DataTable result = new DataTable();
            // Columns are merged by name; when both tables have a column with the same name, only
            // one is created and it keeps the type from t1.
            foreach (DataColumn col in t1.Columns)
                if (result.Columns[col.ColumnName] == null)
                    result.Columns.Add(col.ColumnName, col.DataType);
            foreach (DataColumn col in t2.Columns)
                if (result.Columns[col.ColumnName] == null)
                    result.Columns.Add(col.ColumnName, col.DataType);
            foreach (DataRow row1 in t1.Rows)
            {
                // Each row of t1 scans all of t2, so the cost grows with the product of the row
                // counts. A pair matches only when every predicate returns true, so with no
                // predicates every pair matches.
                var joinRows = t2.AsEnumerable().Where(row2 =>
                {
                    foreach (var parameter in joinOn)
                    {
                        if (!parameter(row1, row2)) return false;
                    }
                    return true;
                });
                // A t1 row with no matching t2 row adds nothing to the result.
                foreach (DataRow fromRow in joinRows)
                {
                    DataRow insertRow = result.NewRow();
                    foreach (DataColumn col1 in t1.Columns)
                        insertRow[col1.ColumnName] = row1[col1.ColumnName];
                    // t2 is copied after t1, so for a shared column name the value from t2
                    // overwrites the one from t1 in the output row.
                    foreach (DataColumn col2 in t2.Columns)
                        insertRow[col2.ColumnName] = fromRow[col2.ColumnName];
                    result.Rows.Add(insertRow);
                }
            }
            return result;
        }


        public static byte[] ToExcel(this DataTable dt)
        {
            var ds = new DataSet();
            // The table is copied because a DataTable that already belongs to a DataSet cannot be
            // added to another one.
            ds.Tables.Add(dt.Copy());
            return ds.ToExcel();
        }

        public static byte[] ToExcel(this DataSet ds)
        {
            using (MemoryStream memoryStream = new MemoryStream())
            {
                // Create Excel Workbook
                IWorkbook workbook = new XSSFWorkbook();

                // Each table becomes its own sheet, with column names in row 0 and data starting
                // at row 1.
                foreach (DataTable dt in ds.Tables)
                {
                    // Create WorkSheet
                    string sheetName = ToSafeSheetName(dt.TableName);

                    ISheet sheet = workbook.CreateSheet(sheetName);

                    //Save Column names for faster lookup later when populating rows
                    List<string> columnNames = new List<string>();

                    // Populate header row with names
                    IRow headerRow = sheet.CreateRow(0);
                    int colIndex = 0;
                    foreach (DataColumn dc in dt.Columns)
                    {
                        columnNames.Add(dc.ColumnName);
                        headerRow.CreateCell(colIndex).SetCellValue(dc.ColumnName);
                        colIndex++;
                    }

                    // Populate data rows
                    int rowIndex = 1;
                    foreach (DataRow dr in dt.Rows)
                    {
                        IRow dataRow = sheet.CreateRow(rowIndex);
                        colIndex = 0;
                        foreach (String colName in columnNames)
                        {
                            // Every value is written as text through ToString, so numbers and
                            // dates lose their type in the sheet and DBNull becomes an empty cell.
                            dataRow.CreateCell(colIndex).SetCellValue(dr[colName].ToString());
                            colIndex++;
                        }
                        rowIndex++;
                    }
                }

                workbook.Write(memoryStream);

                return memoryStream.ToArray();
            }
        }



        public static byte[] ToCSV(this DataTable dt)
        {
            var ds = new DataSet();
            ds.Tables.Add(dt.Copy());
            return ds.ToCSV();
        }

        public static byte[] ToCSV(this DataSet ds)
        {
            MemoryStream memoryStream = new MemoryStream();
            StreamWriter sr = new StreamWriter(memoryStream);
            // InvariantCulture keeps the delimiter and value formatting independent of the
            // machine's current culture.
            CsvHelper.CsvWriter csvWriter = new CsvHelper.CsvWriter(sr, new CsvHelper.Configuration.CsvConfiguration(System.Globalization.CultureInfo.InvariantCulture));
            // Tables are written one after another into the same output, each starting with its
            // own header record, with nothing separating them.
            foreach (DataTable dt in ds.Tables)
            {
                // columns
                foreach (DataColumn column in dt.Columns)
                {
                    csvWriter.WriteField(column.ColumnName);
                }
                csvWriter.NextRecord();

                // Write row values
                foreach (DataRow row in dt.Rows)
                {
                    for (int i = 0; i < dt.Columns.Count; i++)
                    {
                        csvWriter.WriteField(row[i]);
                    }
                    csvWriter.NextRecord();
                }
            }

            // The writer is flushed so buffered text reaches the memory stream before it is read;
            // ToArray still returns the bytes after Dispose closes that stream.
            sr.Flush();
            memoryStream.Position = 0;
            sr.Dispose();
            return memoryStream.ToArray();
        }

        static string ToSafeSheetName(string originalName)
        {
            // A null or empty table name gives an empty sheet name.
            if (string.IsNullOrEmpty(originalName))
                return "";

            // Excel does not allow these characters in sheet names; RemovePieces takes them out of
            // the table name.
            char[] invalidChars = { '*', ':', '/', '?', ']', '[', '\\' };
            return StringExtensions.RemovePieces(originalName, invalidChars);
        }
    }
}
