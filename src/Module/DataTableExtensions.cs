using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;

namespace sydaRio.Module
{
    public static class DataTableExtensions
    {
        /// <summary>
        /// Turns each row into a new T, filling every writable property whose name matches a
        /// column (case-insensitive). A null table gives null.
        /// </summary>
        public static List<T> ToListof<T>(this DataTable dt)
        {
            if (dt == null) { return null; }
            List<T> list = new List<T>();
            foreach (DataRow row in dt.Rows)
            {
                T item = Activator.CreateInstance<T>();
                foreach (PropertyInfo prop in typeof(T).GetProperties())
                {
                    if (prop.CanWrite && dt.Columns.Contains(prop.Name) && row[prop.Name] != DBNull.Value)
                    {
                        prop.SetValue(item, Convert.ChangeType(row[prop.Name], Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType), null);
                    }
                }
                list.Add(item);
            }
            return list;
        }
    }
}
