using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace Torvoza.Controls
{
    public class DevGridControl : GridControl { }

    /// <summary>Kingshop's grid view: switches for the new-item row, deleting by key, edit colours and zeros.</summary>
    public class DevGridView : GridView
    {
        private bool allowAddRow;

        public DevGridView()
        {
            KeyDown += (s, e) =>
            {
                if (e.KeyCode != Keys.Delete || !AllowDeleteRow || !OptionsBehavior.Editable || FocusedRowHandle < 0) return;
                e.Handled = true;
                if (!ShowDeleteMessage || MessageBox.Show("确定要删除当前行吗？", "提示", MessageBoxButtons.YesNo) == DialogResult.Yes) DeleteRow(FocusedRowHandle);
            };
        }

        /// <summary>True: the grid offers a new-item row while the view is editable.</summary>
        public bool AllowAddRow { get { return allowAddRow; } set { allowAddRow = value; UpdateNewItemRow(); } }

        /// <summary>True: the Delete key deletes the focused row while the view is editable.</summary>
        public bool AllowDeleteRow { get; set; }

        /// <summary>True: deleting by key asks first.</summary>
        public bool ShowDeleteMessage { get; set; }

        /// <summary>True: cells the user may edit are tinted.</summary>
        public bool AllowSetEditColumnColor { get; set; }

        /// <summary>False: zero cells show blank.</summary>
        public bool DisplayZeros { get; set; } = true;

        protected override bool ShowNewItemRow { get { return AllowAddRow && OptionsBehavior.Editable; } }

        protected override void FormatCell(GridColumn column, DataGridViewCellFormattingEventArgs e)
        {
            if (AllowSetEditColumnColor && OptionsBehavior.Editable && column.OptionsColumn.AllowEdit) e.CellStyle.BackColor = Color.LightYellow;
            if (!DisplayZeros && (e.Value is decimal || e.Value is int) && Convert.ToDecimal(e.Value) == 0)
            {
                e.Value = "";
                e.FormattingApplied = true;
                return;
            }
            base.FormatCell(column, e);
        }
    }
}
