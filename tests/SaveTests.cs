/*
 * Exercises saving and deleting promotion rules through the Screen. Rules are added with the
 * grid's new-item button and filled column by column. The texts of the message boxes each button
 * click shows are compared. The goodshandsend and operatelog tables are then queried to confirm
 * what reached the database. Good is one rule that passes every check, and GoodWith changes chosen
 * fields so that a single bad value triggers each validation message.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Torvoza.Core;
using Xunit;

namespace Torvoza.Kingshop.SalesPromotion.Tests
{
    public class SaveTests
    {
        /// <summary>Adds a rule in the new-item row, filled from the given fields, and returns its row.</summary>
        private static DataRow AddRule(Screen screen, params object[] fields)
        {
            screen.NewItemRow.PerformClick();
            // The new row is taken as the last row of the bound table; fields must alternate
            // column name and value.
            DataRow row = screen.Rules.Rows[screen.Rules.Rows.Count - 1];
            for (int i = 0; i < fields.Length; i += 2) row[(string)fields[i]] = fields[i + 1];
            return row;
        }

        private static readonly object[] Good = { "Type", "买就送", "PaymentAmount", 0m, "BuyBarcode", "6902001", "GroupName", "C3", "SendBarcode", "6903001", "KSCustomer_ID", "TB002", "StartDate", new DateTime(2026, 7, 1), "EndDate", new DateTime(2026, 7, 31) };

        private static object[] GoodWith(params object[] changes)
        {
            List<object> fields = Good.ToList();
            // IndexOf finds the column name and the element after it is replaced; for example,
            // GoodWith("BuyBarcode", "999") puts "999" after "BuyBarcode". A name missing from
            // Good gives index -1 and would overwrite element 0, so names must be among Good's
            // keys.
            for (int i = 0; i < changes.Length; i += 2) fields[fields.IndexOf(changes[i]) + 1] = changes[i + 1];
            return fields.ToArray();
        }

        [Fact]
        public void SaveInsertsNewRulesUpdatesTheOthersLogsAndReloads()
        {
            using (Screen screen = new Screen())
            {
                screen.Click("修改");
                screen.Edit(0, "GroupName", "B2");
                AddRule(screen, Good);
                // A second new row is added and left empty; since only five rules exist after
                // saving, an untouched blank row is not stored.
                screen.NewItemRow.PerformClick();
                Assert.Equal(new[] { "促销配置成功！" }, screen.Click("保存"));
                // The first rule took the edit, the next three keep an empty group name, and the
                // added rule comes last by ID.
                Assert.Equal(new object[] { "B2", "", "", "", "C3" }, DbHelper.Query("select groupname from goodshandsend order by id").Rows.Cast<DataRow>().Select(r => r[0]));
                Assert.Equal(5, screen.Rules.Rows.Count);
                // The reload after saving fills in the ID the database assigned to the new rule.
                Assert.False(screen.Rules.Rows[4].IsNull("ID"));
                Assert.Equal(1, DbHelper.Query("select 1 from operatelog where operation = '保存' and content = '原货品条码：6901001'").Rows.Count);
                // A successful save leaves the save button disabled.
                Assert.False(screen.Button("保存").Enabled);
            }
        }

        [Fact]
        public void CheckBeforeRefusesEachIncompleteRuleWithItsMessage()
        {
            // Each expected message is paired with the one rule that must trigger it; the last
            // case changes type, amount, channel and start date together to produce a time clash.
            Dictionary<string, object[]> cases = new Dictionary<string, object[]>
            {
                { "原货品不能为空！", GoodWith("BuyBarcode", DBNull.Value) },
                { "原货品条码:999,不存在于系统条码表，请重新输入！", GoodWith("BuyBarcode", "999") },
                { "组号不能为空！", GoodWith("GroupName", " ") },
                { "赠送货品不能为空！", GoodWith("SendBarcode", "") },
                { "赠送货品条码:888,不存在于系统条码表，请重新输入！", GoodWith("SendBarcode", "888") },
                { "电商渠道编号不能为空！", GoodWith("KSCustomer_ID", DBNull.Value) },
                { "开始时间不能为空！", GoodWith("StartDate", DBNull.Value) },
                { "结束时间不能为空！", GoodWith("EndDate", DBNull.Value) },
                { "开始时间不能晚于结束时间！", GoodWith("StartDate", new DateTime(2026, 8, 1)) },
                { "促销时间有冲突！", GoodWith("Type", "满就送", "PaymentAmount", 199m, "KSCustomer_ID", "TB001", "StartDate", new DateTime(2026, 5, 20)) },
            };
            foreach (KeyValuePair<string, object[]> check in cases)
                using (Screen screen = new Screen())
                {
                    screen.Click("修改");
                    AddRule(screen, check.Value);
                    Assert.Equal(new[] { check.Key }, screen.Click("保存"));
                    // A refused save must leave the table at its four seeded rules.
                    Assert.Equal(4, DbHelper.Query("select id from goodshandsend").Rows.Count);
                }
        }

        [Fact]
        public void SaveMendsHold()
        {
            using (Screen screen = new Screen())
            {
                // A 满就送 rule listed after an overlapping-keys rule that is later in time does not clash with itself.
                screen.Click("修改");
                AddRule(screen, GoodWith("Type", "满就送", "PaymentAmount", 199m, "KSCustomer_ID", "TB001", "StartDate", new DateTime(2026, 4, 1), "EndDate", new DateTime(2026, 4, 15)));
                Assert.Equal(new[] { "促销配置成功！" }, screen.Click("保存"));

                // A refused save keeps the user's edits.
                screen.Click("修改");
                screen.Edit(0, "GroupName", new string('X', 60));
                // This refusal shows no message box, so Click returns an empty list.
                Assert.Empty(screen.Click("保存"));
                Assert.Equal(new string('X', 60), screen.Rules.Rows[0]["GroupName"]);
                screen.Click("取消");

                // Saving an empty grid logs an empty barcode.
                DbHelper.Execute("delete from goodshandsend");
                screen.Click("查询");
                screen.Click("修改");
                Assert.Equal(new[] { "促销配置成功！" }, screen.Click("保存"));
                Assert.Equal(1, DbHelper.Query("select 1 from operatelog where operation = '保存' and content = '原货品条码：'").Rows.Count);
            }
        }

        [Fact]
        public void DeleteRemovesTheFocusedRuleAndLogsIt()
        {
            using (Screen screen = new Screen())
            {
                screen.Grid.CurrentCell = screen.Grid.Rows[1].Cells["Type"];
                // Deleting with the second grid row focused shows no message box, removes rule 2
                // and logs its buy barcode.
                Assert.Empty(screen.Click("删除"));
                Assert.Equal(new object[] { 1, 3, 4 }, DbHelper.Query("select id from goodshandsend order by id").Rows.Cast<DataRow>().Select(r => r[0]));
                Assert.Equal(3, screen.Grid.Rows.Count);
                Assert.Equal(1, DbHelper.Query("select 1 from operatelog where operation = '删除' and content = '原货品条码：6902001'").Rows.Count);
                DbHelper.Execute("delete from goodshandsend");
                screen.Click("查询");
                // With no rows left, delete only reports that there is nothing to remove.
                Assert.Equal(new[] { "没有可删除的行！" }, screen.Click("删除"));
            }
        }
    }
}
