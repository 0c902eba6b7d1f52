using ExcelDataReader;
using System;
using System.Data;
using System.IO;

namespace Alpha.ProcesoExcelSufijos
{
    /// <summary>
    /// Reads the first sheet of an .xls or .xlsx file. The first row names the columns, and every
    /// cell arrives as its text, an empty one as an empty string.
    /// </summary>
    public class ImportadorExcel
    {
        private readonly string pathExcel;

        public ImportadorExcel(string pathExcel)
        {
            this.pathExcel = pathExcel;
        }

        public DataTable GetDataTable()
        {
            using ( var stream = File.Open(pathExcel, FileMode.Open, FileAccess.Read, FileShare.ReadWrite) )
            using ( var reader = ExcelReaderFactory.CreateReader(stream) )
            {
                var dataTable = new DataTable();
                if ( reader.Read() )
                {
                    for ( int i = 0; i < reader.FieldCount; i++ )
                    {
                        dataTable.Columns.Add(Convert.ToString(reader.GetValue(i)), typeof(string));
                    }
                }
                while ( reader.Read() )
                {
                    var fila = dataTable.NewRow();
                    for ( int i = 0; i < dataTable.Columns.Count; i++ )
                    {
                        fila[i] = Convert.ToString(reader.GetValue(i));
                    }
                    dataTable.Rows.Add(fila);
                }
                return dataTable;
            }
        }
    }
}
