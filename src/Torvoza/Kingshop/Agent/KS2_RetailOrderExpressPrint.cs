/*
 * Reads the barcodes of one goods number, sorted by barcode, and returns them as the first and
 * only table of a new DataSet, the table that frmSelectBarcode lists.
 */
using System.Data;
using Torvoza.Core;

namespace Torvoza.Kingshop.Agent
{
    public static class KS2_RetailOrderExpressPrint
    {
        /// <summary>The barcodes of a goods number; first table.</summary>
        public static DataSet GetBarCodeByGoodsNo(string goodsNo)
        {
            DataSet result = new DataSet();
            result.Tables.Add(DbHelper.Query("select barcode as \"BarCode\", goodsid as \"GoodsID\" from barcode where goodsid = @p0 order by barcode", goodsNo));
            return result;
        }
    }
}
