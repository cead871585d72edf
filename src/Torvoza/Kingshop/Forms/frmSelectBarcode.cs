using System.Data;
using System.Windows.Forms;

namespace Torvoza.KingShop
{
    /// <summary>Lists the barcodes of one goods number; OK returns the chosen one in BarCode.</summary>
    public class frmSelectBarcode : Torvoza.Controls.Form
    {
        public frmSelectBarcode(string goodsNo, DataSet barcodes)
        {
            Text = "选择条码：" + goodsNo;
            ClientSize = new System.Drawing.Size(360, 260);
            DataGridView list = null;
            list = AddList(() => (BarCode = (list.CurrentRow?.DataBoundItem as DataRowView)?["BarCode"].ToString()) != null);
            list.DataSource = barcodes.Tables[0];
        }

        public string BarCode { get; private set; }
    }
}
