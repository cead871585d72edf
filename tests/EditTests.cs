/*
 * UI tests drive the sales-promotion screen through Screen, starting from a fixture of four stored
 * rules. They check three things: that 修改 and 取消 switch the buttons and restore the saved grid and
 * priority; that a new row gets defaults and picking a type rewrites and locks fields; and that
 * Enter on a barcode cell opens the goods and barcode dialogs.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Torvoza.Controls;
using Xunit;

namespace Torvoza.Kingshop.SalesPromotion.Tests
{
    public class EditTests
    {
        [Fact]
        public void EditSwitchesModesAndCancelRestoresTheSavedRulesAndPriority()
        {
            using (Screen screen = new Screen())
            {
                // Entering edit mode must enable only 保存, 取消 and 优先级配置, and must disable the query
                // panel tableLayoutPanel2.
                screen.Click("修改");
                Assert.True(screen.Button("保存").Enabled && screen.Button("取消").Enabled && screen.Button("优先级配置").Enabled);
                Assert.False(screen.Button("删除").Enabled || screen.Button("查询").Enabled || screen.Button("导入").Enabled || screen.Button("导出").Enabled || screen.Button("下载模板").Enabled);
                Assert.False(screen.Get<TableLayoutPanel>("tableLayoutPanel2").Enabled);
                screen.Edit(0, "GroupName", "Z9");
                screen.Get<RadioGroup>("radioGroup1").SelectedIndex = 3;
                Assert.Equal("Z9", screen.Rules.Rows[0]["GroupName"]);
                // Cancelling must throw away both the cell edit and the priority change, and give
                // back A01 and the saved index 1.
                screen.Click("取消");
                Assert.Equal("A01", screen.Rules.Rows[0]["GroupName"]);
                Assert.Equal(1, screen.Get<RadioGroup>("radioGroup1").SelectedIndex);
                Assert.True(screen.Button("删除").Enabled && !screen.Button("保存").Enabled);
            }
        }

        [Fact]
        public void NewRowTakesDefaultsAndTheTypeSetsItsFields()
        {
            using (Screen screen = new Screen())
            {
                DevGridView view = screen.Get<DevGridView>("gvSalesPromotion");
                screen.Click("修改");
                // The fixture holds rows 0 to 3, so the row added by the new-item button is row 4.
                screen.NewItemRow.PerformClick();
                DataRow row = screen.Rules.Rows[4];
                Assert.Equal(new object[] { "买就送", 0m, 1m }, new[] { row["Type"], row["PaymentAmount"], row["SendQuantity"] });
                row["BuyBarcode"] = "6901001";
                row["GroupName"] = "G7";
                // Picking 满就送 must clear BuyBarcode to DBNull and GroupName to an empty string,
                // and must lock BuyBarcode while leaving PaymentAmount and IsGroupSendAdd
                // editable.
                screen.Pick(4, "Type", "满就送");
                Assert.Equal(new object[] { "满就送", DBNull.Value, "" }, new[] { row["Type"], row["BuyBarcode"], row["GroupName"] });
                Assert.False(view.Columns["BuyBarcode"].OptionsColumn.AllowEdit);
                Assert.True(view.Columns["PaymentAmount"].OptionsColumn.AllowEdit && view.Columns["IsGroupSendAdd"].OptionsColumn.AllowEdit);
                // Picking 买N送N must set IsGroupSendAdd to false and lock PaymentAmount.
                screen.Pick(4, "Type", "买N送N");
                Assert.Equal(false, row["IsGroupSendAdd"]);
                Assert.False(view.Columns["PaymentAmount"].OptionsColumn.AllowEdit);
                // The channel cell is a lookup column, so its editor is a ComboBox whose
                // SelectedValue is the channel ID that gets stored.
                screen.Grid.CurrentCell = screen.Grid.Rows[4].Cells["KSCustomer_ID"];
                screen.Grid.BeginEdit(true);
                ((ComboBox)screen.Grid.EditingControl).SelectedValue = "TB002";
                screen.Grid.EndEdit();
                screen.Edit(4, "StartDate", "2026-07-01 08:00");
                Assert.Equal(new object[] { "TB002", new DateTime(2026, 7, 1, 8, 0, 0) }, new[] { row["KSCustomer_ID"], row["StartDate"] });
                // A saved priority that is not a type (叠加赠送) gives a new row the first type.
                screen.Get<RadioGroup>("radioGroup1").SelectedIndex = 3;
                screen.Click("优先级配置");
                screen.NewItemRow.PerformClick();
                Assert.Equal("买N送N", screen.Rules.Rows[5]["Type"]);
            }
        }

        [Fact]
        public void EnterOnABarcodeCellFillsItFromTheGoodsAndBarcodeChoice()
        {
            using (Screen screen = new Screen())
            {
                screen.Click("修改");
                screen.NewItemRow.PerformClick();
                screen.Grid.CurrentCell = screen.Grid.Rows[4].Cells["SendBarcode"];
                // Press gets one handler for each dialog it expects. The first handler answers the
                // goods search with two values and the second answers the barcode choice with one.
                // Assert.Empty means no message box appeared.
                Assert.Empty(screen.Press(Keys.Enter, Screen.Choose("保温", "G1001"), Screen.Choose(null, "6901002")));
                Assert.Equal("6901002", screen.Rules.Rows[4]["SendBarcode"]);
                screen.Grid.CurrentCell = screen.Grid.Rows[4].Cells["BuyBarcode"];
                // An article number that is not found must show exactly one message and leave
                // BuyBarcode as DBNull.
                Assert.Equal(new[] { "不存在该货号" }, screen.Press(Keys.Enter, Screen.Choose("G9001", "G9001")));
                Assert.Equal(DBNull.Value, screen.Rules.Rows[4]["BuyBarcode"]);
            }
        }
    }
}
