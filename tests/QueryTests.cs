/*
 * Checks the rule search in two ways: through the form's filter panel and query button, and
 * through direct calls to KS2_GoodsHandSend.Find. The first test reads the Type column of the
 * table bound to the grid. The second builds a filter dataset with BusinessCommon and compares the
 * IDs that come back. Each Screen reloads the test database, so the expected IDs come from the
 * same seeded rules in every test.
 */
using System;
using System.Data;
using System.Linq;
using DevExpress.XtraEditors;
using Torvoza.Common;
using Torvoza.Kingshop.Agent;
using Xunit;

namespace Torvoza.Kingshop.SalesPromotion.Tests
{
    public class QueryTests
    {
        [Fact]
        public void QueryShowsTheRulesMatchingTheFilterPanel()
        {
            using (Screen screen = new Screen())
            {
                screen.Get<ComboBoxEdit>("cmbType").EditValue = "满就送";
                screen.Click("查询");
                // After the query, only rules of the chosen type are left in the grid's table.
                Assert.Equal(new object[] { "满就送" }, screen.Rules.Rows.Cast<DataRow>().Select(r => r["Type"]));
                // With the type set back to 全部, the send barcode and start date filters do the
                // narrowing instead, and they again leave only one 满就送 rule.
                screen.Get<ComboBoxEdit>("cmbType").EditValue = "全部";
                screen.Get<TextEdit>("txtSendBarcode").Text = "6903";
                screen.Get<DateEdit>("StartDateBegin").Text = "2026-04-01";
                screen.Click("查询");
                Assert.Equal(new object[] { "满就送" }, screen.Rules.Rows.Cast<DataRow>().Select(r => r["Type"]));
            }
        }

        [Fact]
        public void FindAppliesEachFilterAndSkipsEmptyOnes()
        {
            // The Screen is opened only so that the connection string is set and the database
            // reloaded; Find is then called without the form.
            using (new Screen())
            {
                // Builds a filter table holding one condition and returns the IDs of the matching
                // rules in row order.
                Func<string, object, object[]> find = (name, value) =>
                {
                    DataSet filter = BusinessCommon.GetFilterDataSet();
                    BusinessCommon.AddFilter(name, value, 1, filter.Tables[0]);
                    return KS2_GoodsHandSend.Find(filter).Tables[0].Rows.Cast<DataRow>().Select(r => r["ID"]).ToArray();
                };
                // An empty value adds no condition, so every seeded rule comes back.
                Assert.Equal(new object[] { 1, 2, 3, 4 }, find("groupname", ""));
                Assert.Equal(new object[] { 2 }, find("type", "买N送N"));
                Assert.Equal(new object[] { 1 }, find("groupname", "0"));
                Assert.Equal(new object[] { 1 }, find("buybarcode", "1001"));
                // Two seeded rules share this send barcode, so both are found.
                Assert.Equal(new object[] { 2, 3 }, find("sendbarcode", "6903001"));
                Assert.Equal(new object[] { 3, 4 }, find("startdatebegin", new DateTime(2026, 4, 1)));
                Assert.Equal(new object[] { 1 }, find("startdateend", new DateTime(2026, 2, 1)));
                Assert.Equal(new object[] { 1 }, find("enddatebegin", new DateTime(2026, 11, 12)));
                Assert.Equal(new object[] { 3 }, find("enddateend", new DateTime(2026, 6, 1)));
            }
        }
    }
}
