// Stand-in for the ExcelDataReader.DataSet package, which no registry here serves. It holds only
// the AsDataSet() extension that TransferLibrary calls.
using System;
using System.Data;

namespace ExcelDataReader
{
    public static class ExcelDataReaderExtensions
    {
        /// <summary>
        /// Reads every row of every sheet, the first row included, into one table per sheet with
        /// object columns; an empty cell becomes DBNull. The reader is reset before and after,
        /// so a caller's Read() loop starts over from the first row of the first sheet.
        /// </summary>
        public static DataSet AsDataSet(this IExcelDataReader reader)
        {
            DataSet dataSet = new DataSet();
            reader.Reset();
            do
            {
                DataTable table = dataSet.Tables.Add(reader.Name);
                while (reader.Read())
                {
                    while (table.Columns.Count < reader.FieldCount)
                        table.Columns.Add(null, typeof(object));
                    DataRow row = table.NewRow();
                    for (int i = 0; i < reader.FieldCount; i++)
                        row[i] = reader.GetValue(i) ?? DBNull.Value;
                    table.Rows.Add(row);
                }
            } while (reader.NextResult());
            reader.Reset();
            return dataSet;
        }
    }
}
