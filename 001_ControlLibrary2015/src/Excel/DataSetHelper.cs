using System;
using System.Data;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;

namespace ControlLibrary2015.Excel
{
    /// <summary>
    /// Scrie un DataTable intr-un fisier Excel 97-2003 (.xls), prin NPOI.
    /// </summary>
    public static class DataSetHelper
    {
        /// <summary>
        /// One sheet named after the table: a header row with the column names, then one row per
        /// data row. Numbers, dates and booleans keep their type; DBNull leaves the cell empty.
        /// </summary>
        public static void CreateWorkbook(string file, DataTable dt)
        {
            HSSFWorkbook workbook = new HSSFWorkbook();
            // An empty TableName becomes "Sheet1"; CreateSafeSheetName makes the name acceptable
            // to Excel (forbidden characters, 31-character limit).
            ISheet sheet = workbook.CreateSheet(WorkbookUtil.CreateSafeSheetName(dt.TableName == string.Empty ? "Sheet1" : dt.TableName));

            // One style is shared by all date cells, because the .xls format caps the number of
            // cell styles a workbook may hold.
            ICellStyle dateStyle = workbook.CreateCellStyle();
            dateStyle.DataFormat = workbook.CreateDataFormat().GetFormat("dd.MM.yyyy");

            IRow header = sheet.CreateRow(0);
            for (int c = 0; c < dt.Columns.Count; c++)
            {
                header.CreateCell(c).SetCellValue(dt.Columns[c].ColumnName);
            }

            for (int r = 0; r < dt.Rows.Count; r++)
            {
                // Row 0 holds the headers, so data row r goes to sheet row r + 1.
                IRow row = sheet.CreateRow(r + 1);
                for (int c = 0; c < dt.Columns.Count; c++)
                {
                    object value = dt.Rows[r][c];
                    // No cell is created, so DBNull leaves a true blank rather than an empty
                    // string.
                    if (value == DBNull.Value) continue;

                    ICell cell = row.CreateCell(c);
                    switch (Type.GetTypeCode(value.GetType()))
                    {
                        case TypeCode.Byte:
                        case TypeCode.SByte:
                        case TypeCode.Int16:
                        case TypeCode.UInt16:
                        case TypeCode.Int32:
                        case TypeCode.UInt32:
                        case TypeCode.Int64:
                        case TypeCode.UInt64:
                        case TypeCode.Single:
                        case TypeCode.Double:
                        case TypeCode.Decimal:
                            // Every numeric type is stored as a double; large Int64, UInt64 or
                            // Decimal values lose digits, e.g. 12345678901234567 becomes
                            // 12345678901234568.
                            cell.SetCellValue(Convert.ToDouble(value));
                            break;
                        case TypeCode.DateTime:
                            cell.SetCellValue((DateTime)value);
                            // Without this style Excel shows the date as its serial number.
                            cell.CellStyle = dateStyle;
                            break;
                        case TypeCode.Boolean:
                            cell.SetCellValue((bool)value);
                            break;
                        default:
                            // Strings, chars, Guids and any other type are written as text.
                            cell.SetCellValue(value.ToString());
                            break;
                    }
                }
            }

            // The file is opened only after every cell is built, so an earlier exception leaves an
            // existing file untouched; FileMode.Create then overwrites it.
            using (FileStream fs = new FileStream(file, FileMode.Create, FileAccess.Write))
            {
                workbook.Write(fs);
            }
        }
    }
}
