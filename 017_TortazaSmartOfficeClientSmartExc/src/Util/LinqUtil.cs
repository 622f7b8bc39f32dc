using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Tortaza.SmartOffice.Client.SmartExcelReportPlugin.Util
{
    /// <summary>
    /// Class to assist LINQ operations like converting IEnumerable to DataTable
    /// </summary>
    internal static class LinqUtil
    {
        /// <summary>
        /// Converts IEnumerable list to the datatable
        /// </summary>
        /// <typeparam name="T">Argument of the IEnumerable list</typeparam>
        /// <param name="list">IEnumerable object</param>
        /// <param name="TableName">Name of the dataTable</param>
        /// <returns>Datatable built from the IEnumerable list</returns>
        internal static DataTable AsDataTable<T>(this IEnumerable<T> list, string TableName) where T: class
        {
            DataTable table = new DataTable(TableName);
            try
            {                
                // Count() walks the whole sequence once and the loops below walk it again, so a
                // lazy query is enumerated more than once. An empty list returns a table with no
                // columns and no rows.
                if (list.Count() == 0)
                {
                    return table;
                }
                // Adding columns header on the basis of first collection item
                var properties = list.FirstOrDefault().GetType().GetProperties(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);
                foreach (System.Reflection.PropertyInfo info in properties)
                {
                    // A property of Nullable type is added with its underlying type, since
                    // DataTable rejects Nullable column types.
                    table.Columns.Add(info.Name, Nullable.GetUnderlyingType(info.PropertyType) ?? info.PropertyType);
                }
                // Adding data rows in the table
                foreach (T item in list)
                {
                    DataRow row = table.NewRow();
                    foreach (System.Reflection.PropertyInfo info in properties)
                    {
                        // Once one row fails, the exception is logged and the partly filled table
                        // is returned. Rows added before the failure stay in it.
                        row[info.Name] = info.GetValue(item, null) ?? DBNull.Value;
                    }
                    table.Rows.Add(row);
                }
            }
            catch (Exception ex)
            {
                Tortaza.SmartOffice.Client.SmartExcelReportPlugin.Util.SmartUtil.LogException(ex);
            }
            return table;
        }
    }
}
