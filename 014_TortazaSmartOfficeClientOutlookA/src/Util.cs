/*
 * Turns a sequence of objects into a DataTable with one column per public instance property of the
 * first item, and supplies a text/value pair for combo boxes. For the "Letters" table, column
 * types come from the "type" attributes in the header XML document, and column names are then
 * swapped for header texts. Other tables take their types from the properties. Any failure is
 * logged, and the table as built so far is returned.
 */
#region Directives
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using System.Reflection;

#endregion

namespace Tortaza.SmartOffice.Client.OutlookAddin.SmartClientOLPlugin
{
    public class ComboboxItem
    {
        private string _Text = String.Empty;

        private object _Value;

        public string Text
        {
            get { return _Text; }
            set { _Text = value; }
        }

        public object Value
        {
            get { return _Value; }
            set { _Value = value; }
        }

        /// <summary>
        /// A ComboBox with no DisplayMember shows ToString, so the item appears as its Text.
        /// </summary>
        public override string ToString()
        {
            return _Text;
        }

        public ComboboxItem(string Text, object Value)
        {
            try
            {
                _Text = Text;
                _Value = Value;
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }
    }

    static class LinqUtil
{
        internal static DataTable AsDataTable<T>(this IEnumerable<T> list, string TableName) where T: class
    {
        DataTable dt = new DataTable(TableName);
        try
        {
            // An empty list gives a table with no columns, because the columns are read from the
            // first item.
            if (list.Count() == 0)
            {
                return dt;
            }           
            PropertyInfo[] props = list.FirstOrDefault().GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance);
            if (TableName == "Letters")
            {
                string sDataType = string.Empty;

                foreach (PropertyInfo prop in props)
                {

                    //Get the the data types from Header text document
                    if (Constants.HeaderTextDoc.SelectSingleNode("/Root/Letters/" + prop.Name) != null)
                    {
                        sDataType = Constants.HeaderTextDoc.SelectSingleNode("/Root/Letters/" + prop.Name).Attributes["type"].Value;
                    }
                    if (!string.IsNullOrEmpty(sDataType))
                    {
                        dt.Columns.Add(prop.Name, Type.GetType("System." + sDataType));
                    }
                    else
                    {
                        dt.Columns.Add(prop.Name);
                    }
                    // Reset so that a property with no header node does not inherit the previous
                    // property's type.
                    sDataType = string.Empty;
                }
            }
            else
            {

                foreach (PropertyInfo prop in props)
                {
                    // Nullable types are unwrapped, so an int? property becomes an Int32 column,
                    // and null values are stored as DBNull below.
                    dt.Columns.Add(prop.Name, Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType);
                }
            }
            foreach (T item in list)
            {
                DataRow row = dt.NewRow();
                foreach (PropertyInfo prop in props)
                {
                    row[prop.Name] = prop.GetValue(item, null) ?? DBNull.Value;
                } 
                dt.Rows.Add(row);
            }
            
            if (TableName == "Letters")
            {
                //Get the header text
                string sHeaderColName = string.Empty;
                foreach (DataColumn dc in dt.Columns)
                {
                    // The id and search_Id columns keep their names; the comparison ignores case.
                    if(!(string.Equals(dc.ColumnName ,"id",StringComparison.OrdinalIgnoreCase))&& !(string.Equals(dc.ColumnName ,"search_Id",StringComparison.OrdinalIgnoreCase)))
                    {
                        sHeaderColName = Util.GetHeaderText("Letters/" + dc.ColumnName);
                        if (!string.IsNullOrEmpty(sHeaderColName))
                        {
                            // Renaming happens only after the rows are filled, because the rows
                            // are written by property name.
                            dt.Columns[dc.ColumnName].ColumnName = sHeaderColName;
                        }
                    }                  

                }
            }
        }
        catch (Exception ex)
        {
            SIManager.Instance.LogException(ex);
        }
        return dt;
    }
}
}
