/*
 * Lets the user pick a goods row by typing part of its number or name. The list is queried again
 * on load and on each change of the text. OK or a double-click keeps the row under the cursor in
 * DataRowReturn and closes the window only when such a row exists.
 */
using System.Data;
using System.Windows.Forms;
using Torvoza.Core;

namespace Torvoza.KingShop
{
    /// <summary>Goods search: lists the goods whose number or name holds the typed text; OK returns the chosen row.</summary>
    public class FormFilterTableGoods : Torvoza.Controls.Form
    {
        private readonly Label filterTag = new Label { AutoSize = true, Dock = DockStyle.Left, TextAlign = System.Drawing.ContentAlignment.MiddleLeft };
        private readonly TextBox filter = new TextBox { Dock = DockStyle.Fill };
        private readonly DataGridView list;

        public FormFilterTableGoods()
        {
            ClientSize = new System.Drawing.Size(480, 360);
            // The lambda reads list only when it runs on OK, after AddList has returned and list
            // is assigned.
            list = AddList(() => (DataRowReturn = (list.CurrentRow?.DataBoundItem as DataRowView)?.Row) != null);
            Panel top = new Panel { Dock = DockStyle.Top, Height = 26 };
            top.Controls.Add(filter);
            top.Controls.Add(filterTag);
            Controls.Add(top);
            filter.TextChanged += (s, e) => Search();
            Load += (s, e) => Search();
        }

        public string FormID { get; set; }
        public string FilterTagID { get { return filterTag.Text; } set { filterTag.Text = value; } }
        public DataRow DataRowReturn { get; private set; }

        private void Search()
        {
            // The match ignores case and finds the text anywhere in the number, a space and the
            // name. Empty text matches every goods, because strpos with '' gives 1. A goods whose
            // name is null is never listed, because the concatenation becomes null.
            list.DataSource = DbHelper.Query("select goodsid as \"GoodsID\", goodsname as \"GoodsName\" from goods where strpos(upper(goodsid || ' ' || goodsname), upper(@p0)) > 0 order by goodsid", filter.Text.Trim());
        }
    }
}
