/*
 * Builds a DataTable from a list of objects by reflection. The table is named after the element
 * type. It has one column per public instance property and one row per item. If anything throws,
 * the exception is logged and the table built so far is returned, so a caller can get all the
 * columns but fewer rows than items.
 */
using System;
using System.Data;
using System.Reflection;
using System.Collections.Generic;

namespace Tortaza.SmartOffice.Client.SmartReportPro
{
    public static class LinqUtil
    {
        internal static DataTable ToDataTable<T>(List<T> items)
        {
            DataTable dataTable = new DataTable(typeof(T).Name);
            try
            {
                //Get all the properties
                PropertyInfo[] Props = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance);
                // A DataColumn cannot hold a Nullable type, so a Nullable property is added as its
                // underlying type. For example, an int? property becomes an Int32 column.
                foreach (PropertyInfo prop in Props)
                {
                    //Defining type of data column gives proper data table 
                    var type = (prop.PropertyType.IsGenericType && prop.PropertyType.GetGenericTypeDefinition() == typeof(Nullable<>) ? Nullable.GetUnderlyingType(prop.PropertyType) : prop.PropertyType);
                    //Setting column names as Property names
                    dataTable.Columns.Add(prop.Name, type);
                }
                foreach (T item in items)
                {
                    // Values are gathered in the same property order used for the columns, so each
                    // value lands in its matching column.
                    var values = new object[Props.Length];
                    for (var i = 0; i < Props.Length; i++)
                    {
                        //inserting property values to datatable rows
                        values[i] = Props[i].GetValue(item, null);
                    }
                    dataTable.Rows.Add(values);
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return dataTable;
        }

    }
}
