/*
 * Reads the first worksheet of an Excel workbook into a list of T, using the header row to find
 * each mapped column. GetData and Columns both open the file, try the legacy binary format first
 * and fall back to the XML format. Both store the sheet in a shared field that GetCellNumberByName
 * reads, so that method works only after one of them has run. Each data row becomes a new T whose
 * mapped properties are set from cell values, converted according to cell type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using QuabeLor.Core.DataObjects;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using QuabeLor.Core.Utils;

namespace QuabeLor.Pages.DataImport
{
    public class XLSDataGetter<T> : IDataGetter where T :new()
    {
        /// <summary>
        /// Set by GetData and Columns; GetCellNumberByName reads header row 0 from it.
        /// </summary>
        private ISheet sheet = null;

        public String Path { get; set; }

        public List<T> GetData(ImportMapper mapper)
        {
            List<T> array = new List<T>();

            IWorkbook workbook = null;

            #region getworkbook

            // Any exception from the HSSF (.xls) parser triggers a second open with XSSF (.xlsx);
            // a failure there propagates to the caller.
            try
            {
                using (FileStream fs = new FileStream(Path, FileMode.Open, FileAccess.Read))
                {
                    workbook = new HSSFWorkbook(fs);
                }
            }
            catch (Exception)
            {
                using (FileStream fs = new FileStream(Path, FileMode.Open, FileAccess.Read))
                {
                    workbook = new XSSFWorkbook(fs);
                }
            }
            #endregion

            //load the worksheet by defaults, its the index 0
            sheet = workbook.GetSheetAt(0);

            ReflectionCacheType<T> reflection = ReflectionCache.Get<T>();

            //reach for all the lines
            for (int i = 0; i <= sheet.LastRowNum; i++)
            {
                //ignore the first line, it holds the column names
                if (i == 0)
                    continue;

                //create a new object for asign the line search
                T item = new T();

                // A missing row ends the read: rows after the first absent one are never read.
                if (sheet.GetRow(i) == null)
                    return array;

                //check for all the properties from the list object
                foreach (PropertyInfo prop in reflection.Properties)
                {

                    object value = null;

                    //catch the map from the dictionary, for their line
                    string propName = mapper.GetSourceProperty(prop.Name);
                    // Unmapped properties keep their default value.
                    if (propName == null || propName == "")
                    {
                        continue;
                    }
                    // The column index comes from an exact, case-sensitive match against the
                    // header text.
                    ICell cell = sheet.GetRow(i).GetCell(GetCellNumberByName(propName));
                    string strValue = "";
                    // An absent cell leaves the property at its default.
                    if (cell == null)
                    {
                        continue;
                    }

                       // Cell types not listed here, such as Error, leave value null, and that
                       // null is still passed to Set.
                       switch (cell.CellType)
                    {
                        case CellType.Blank:
                            strValue = cell.StringCellValue;
                            value = XLSDataGetter<T>.Parse(i, prop, value, strValue);

                            break;
                        case CellType.Boolean:
                            // Stored as the string "True" or "False", not as a bool.
                            value = cell.BooleanCellValue.ToString();
                            break;
                        case CellType.Numeric:
                            // Date-formatted numeric cells give a DateTime directly and skip
                            // Parse.
                            if (DateUtil.IsCellDateFormatted(cell))
                            {
                                value = cell.DateCellValue;
                            }
                            else
                            {
                                // Example: 42 becomes "42" and is then parsed into the property
                                // type, such as int.
                                strValue = cell.NumericCellValue.ToString();
                                value = XLSDataGetter<T>.Parse(i, prop, value, strValue);
                            }
                            break;
                        case CellType.String:
                            value = cell.StringCellValue;
                            break;
                        case CellType.Formula:
                            // Reads the cached formula result without evaluating it again; any
                            // non-numeric result is read as a string.
                            strValue = cell.CachedFormulaResultType == CellType.Numeric ? cell.NumericCellValue.ToString() : cell.StringCellValue.ToString();
                            value = XLSDataGetter<T>.Parse(i, prop, value, strValue);
                            break;
                    }

                    // Strings, booleans and dates reach Set without conversion to the property
                    // type.
                    reflection.Set(item, prop.Name, value);

                }

                array.Add(item);
            }

            return array;
        }

        /// <summary>
        /// Turns any parse failure into one message with a one-based row number, so row index 4 is
        /// reported as linha 5; the value passed in is overwritten.
        /// </summary>
        private static object Parse(int row, PropertyInfo prop, object value, string strValue)
        {
            try
            {
                value = Parser.Parse(prop.PropertyType, strValue);
            }
            catch (Exception)
            {
                throw new Exception("Erro ao fazer parse na linha:" + (row + 1).ToString() + ", coluna:" + prop.Name);
            }

            return value;
        }

        /// <summary>
        /// Scans header cells 0 to LastCellNum - 1 and returns -1 when no header matches.
        /// </summary>
        public int GetCellNumberByName(string columnName)
        {
            IRow row = sheet.GetRow(0);

            for (int i = 0; i < row.LastCellNum; i++)
            {
                if (row.GetCell(i).StringCellValue == columnName)
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// Opens the file again on each access and, as a side effect, replaces the shared sheet.
        /// </summary>
        public string[] Columns
        {
            get
            {
                IWorkbook workbook = null;

                #region getworkbook

                try
                {
                    using (FileStream fs = new FileStream(Path, FileMode.Open, FileAccess.Read))
                    {
                        workbook = new HSSFWorkbook(fs);
                    }
                }
                catch (Exception)
                {
                    using (FileStream fs = new FileStream(Path, FileMode.Open, FileAccess.Read))
                    {
                        workbook = new XSSFWorkbook(fs);
                    }
                }
                #endregion

                //load the worksheet by defaults, its the index 0
                sheet = workbook.GetSheetAt(0);

                IRow header = sheet.GetRow(0);

                // Returns the header texts in cell order.
                var columns = header.Cells.Select((p) => p.StringCellValue).ToArray();

                return columns;
            }
        }

        IList IDataGetter.GetData(ImportMapper mapper) => GetData(mapper);

    }
}
