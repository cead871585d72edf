using System.Data;

namespace Torvoza.KingShop
{
    /// <summary>Shows the rows an import rejected, each with its 错误信息.</summary>
    public class FormImportError : Torvoza.Controls.Form
    {
        public FormImportError(DataTable errors)
        {
            Text = "导入错误";
            ClientSize = new System.Drawing.Size(640, 320);
            AddList(null).DataSource = errors;
        }
    }
}
