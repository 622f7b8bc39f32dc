/*
 * Turns a list of objects into a DataTable by reflection. Each public instance property of T
 * becomes a column, and each list item becomes a row. The table is named after T.
 */
using System;
using System.Reflection;
using System.Data;
using System.Collections.Generic;

using Tortaza.SmartOffice.Client.SmartPost.Util;

namespace Tortaza.SmartOffice.Client.SmartPost.Forms
{
    internal static class LinqUtil
    {
        #region PUBLIC METHODS

        /// <summary>
        /// The columns follow the order of Props, and each row fills its values array in that same
        /// order, so index i always matches column i. If anything throws, for example when items is
        /// null, the exception is logged and the table built so far is returned. In that case you
        /// may get columns but no rows, or only some rows.
        /// </summary>
        internal static DataTable ToDataTable<T>(List<T> items)
        {
            DataTable dataTable = new DataTable(typeof(T).Name);

            try
            {
                //Get all the properties
                PropertyInfo[] Props = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance);
                foreach (PropertyInfo prop in Props)
                {
                    //Setting column names as Property names
                    Type proptype = (prop.PropertyType.IsGenericType && prop.PropertyType.GetGenericTypeDefinition() == typeof(Nullable<>)) ?
                                            Nullable.GetUnderlyingType(prop.PropertyType) : prop.PropertyType;

                    dataTable.Columns.Add(prop.Name, proptype);                    
                }

                foreach (T item in items)
                {
                    object[] values = new object[Props.Length];

                    for (int i = 0; i < Props.Length; i++)
                    {
                        //inserting property values to datatable rows
                        values[i] = Props[i].GetValue(item, null);
                    }

                    dataTable.Rows.Add(values);
                }
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);               
            }

            return dataTable;
        }

        #endregion
    }

}
