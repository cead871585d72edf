/*
 * Reads, saves and deletes the gift rules in goodshandsend. Find builds its where clause from
 * filter rows, turning each named filter into a fixed condition with a numbered parameter.
 * SaveGoodsHandSendSetting writes a whole edited table in one transaction, and Delete removes one
 * rule by id.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Npgsql;
using Torvoza.Core;

namespace Torvoza.Kingshop.Agent
{
    /// <summary>The gift rules (赠品设置) of the goodshandsend table.</summary>
    public static class KS2_GoodsHandSend
    {
        private static readonly string[] Fields = { "Type", "BuyBarcode", "PaymentAmount", "SendQuantity", "SendBarcode", "KSCustomer_ID", "StartDate", "EndDate", "GroupName", "GroupTotal", "GroupSentQuantity", "IsGroupSendAdd" };

        /// <summary>The conditions the filter names stand for; {0} is the value's parameter.</summary>
        private static readonly Dictionary<string, string> Conditions = new Dictionary<string, string>
        {
            { "type", "type = {0}" },
            { "groupname", "strpos(coalesce(groupname, ''), {0}) > 0" },
            { "buybarcode", "strpos(coalesce(buybarcode, ''), {0}) > 0" },
            { "sendbarcode", "strpos(coalesce(sendbarcode, ''), {0}) > 0" },
            { "startdatebegin", "startdate >= {0}" },
            { "startdateend", "startdate <= {0}" },
            { "enddatebegin", "enddate >= {0}" },
            { "enddateend", "enddate <= {0}" },
        };

        /// <summary>The rules matching the filter rows; a filter whose value is empty adds no condition.</summary>
        public static DataSet Find(DataSet filter)
        {
            // Columns are selected in lower case but aliased back to these names, so the returned
            // columns match what SaveGoodsHandSendSetting reads with row[field]; "where true" lets
            // each condition start with " and".
            string sql = "select " + string.Join(", ", Fields.Select(f => f.ToLower() + " as \"" + f + "\"")) + ", id as \"ID\" from goodshandsend where true";
            List<object> values = new List<object>();
            foreach (DataRow row in filter.Tables[0].Rows)
            {
                if (ConvertService.ConvertToString(row["Value"]) == "") continue;
                // The parameter number is the count of values already added. With type = 1, an
                // empty groupname and buybarcode = "A", this gives "type = @p0 and
                // strpos(coalesce(buybarcode, ''), @p1) > 0". A name missing from Conditions
                // throws KeyNotFoundException.
                sql += " and " + string.Format(Conditions[ConvertService.ConvertToString(row["Name"])], "@p" + values.Count);
                values.Add(row["Value"]);
            }
            DataSet result = new DataSet();
            result.Tables.Add(DbHelper.Query(sql + " order by id", values.ToArray()));
            return result;
        }

        /// <summary>In one transaction, updates each row that has an ID and inserts each that has none; false when the database refuses.</summary>
        public static bool SaveGoodsHandSendSetting(DataTable table)
        {
            // The insert leaves out id, so the database supplies it.
            string insert = "insert into goodshandsend (" + string.Join(", ", Fields) + ") values (" + string.Join(", ", Fields.Select((f, i) => "@p" + i)) + ")";
            string update = "update goodshandsend set " + string.Join(", ", Fields.Select((f, i) => f + " = @p" + i)) + " where id = @p" + Fields.Length;
            try
            {
                using (NpgsqlConnection connection = DbHelper.Open())
                using (NpgsqlTransaction transaction = connection.BeginTransaction())
                {
                    foreach (DataRow row in table.Rows)
                    {
                        // Reading a deleted row's fields would throw, so deleted rows are skipped
                        // here and removed through Delete.
                        if (row.RowState == DataRowState.Deleted) continue;
                        List<object> values = new List<object>();
                        foreach (string field in Fields) values.Add(row[field]);
                        values.Add(row["ID"]);
                        DbHelper.Command(connection, row.IsNull("ID") ? insert : update, values.ToArray()).ExecuteNonQuery();
                    }
                    // If a row fails before this line, the transaction is disposed without a
                    // commit and rolled back, so none of the table's rows are kept.
                    transaction.Commit();
                }
                return true;
            }
            catch (NpgsqlException)
            {
                // Only database errors become false; any other exception reaches the caller.
                return false;
            }
        }

        public static void Delete(string id, string userId)
        {
            // The id is compared as text so the string argument can match whatever type the column
            // has.
            DbHelper.Execute("delete from goodshandsend where cast(id as text) = @p0", id);
        }
    }
}
