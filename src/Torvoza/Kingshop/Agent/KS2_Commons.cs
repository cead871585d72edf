using System.Data;
using Torvoza.Core;

namespace Torvoza.Kingshop.Agent
{
    /// <summary>Options kept by name in the options table.</summary>
    public static class KS2_Commons
    {
        /// <summary>The option's value, "" when it is not set.</summary>
        public static string GetOptionsData(string name)
        {
            DataTable found = DbHelper.Query("select value from options where name = @p0", name);
            return found.Rows.Count == 0 ? "" : ConvertService.ConvertToString(found.Rows[0][0]);
        }

        public static void SavaOptions(string name, string value)
        {
            DbHelper.Execute("insert into options (name, value) values (@p0, @p1) on conflict (name) do update set value = excluded.value", name, value);
        }
    }
}
