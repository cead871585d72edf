using System.Data;
using Torvoza.Core;

namespace Torvoza.Fgs.Agent
{
    public static class Generic
    {
        /// <summary>
        /// The <paramref name="fields"/> of the rows of <paramref name="table"/> whose
        /// <paramref name="keyField"/> equals <paramref name="value"/>. Table and field names come
        /// from code; the value is a parameter.
        /// </summary>
        public static DataTable SelectTableDataByID(string table, string fields, string keyField, object value)
        {
            return DbHelper.Query("select " + fields + " from " + table + " where " + keyField + " = @p0", value);
        }
    }
}
