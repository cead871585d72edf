// Stand-in for DevExpress.XtraGrid (commercial, not served by any registry here): a grid of the
// bound DataTable on a DataGridView, with in-cell combo, lookup and date editors, a new-item row
// and an .xls export written with NPOI.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace DevExpress.XtraGrid
{
    /// <summary>
    /// GridControl.BeginInit and EndInit are empty here. The real control holds back layout and
    /// data updates between the two calls.
    /// </summary>
    public class GridControl : Control, ISupportInitialize
    {
        private object dataSource;

        public GridControl()
        {
            Table.Dock = DockStyle.Fill;
            NewItemRow.Dock = DockStyle.Bottom;
            Footer.Dock = DockStyle.Bottom;
            Controls.AddRange(new Control[] { Table, NewItemRow, Footer });
        }

        internal GridTable Table { get; } = new GridTable();
        /// <summary>
        /// The new-item row is a button docked under the table here. In the real grid it is a row
        /// inside the grid, and editing it starts a new record.
        /// </summary>
        internal Button NewItemRow { get; } = new Button { Text = "点击此处添加新行", Visible = false, Height = 22 };
        /// <summary>
        /// The footer here is an empty bordered panel. The real footer shows column summaries.
        /// </summary>
        internal Panel Footer { get; } = new Panel { Height = 20, Visible = false, BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle };
        public List<BaseView> ViewCollection { get; } = new List<BaseView>();
        public BaseView MainView { get; set; }
        public object MenuManager { get; set; }
        public event EventHandler DataSourceChanged;

        public object DataSource
        {
            get { return dataSource; }
            // Only a DataTable reaches the grid here: any other source binds null, so the grid
            // shows nothing. The real GridControl also binds lists, DataViews and binding sources.
            set
            {
                dataSource = value;
                (MainView as GridView)?.Bind(value as DataTable);
                DataSourceChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public void BeginInit() { }
        public void EndInit() { }
    }

    internal class GridTable : DataGridView
    {
        internal GridView View;

        public GridTable()
        {
            AutoGenerateColumns = false;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            return (View != null && View.ProcessKey(keyData)) || base.ProcessCmdKey(ref msg, keyData);
        }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public class OptionsColumn
    {
        public bool AllowEdit { get; set; } = true;
    }

    public class GridColumn
    {
        private readonly GridView view;
        private readonly bool checkBox;
        private RepositoryItem columnEdit;

        internal GridColumn(GridView view, string fieldName, bool checkBox)
        {
            this.view = view;
            this.checkBox = checkBox;
            FieldName = fieldName;
            Column = MakeColumn(fieldName);
        }

        internal DataGridViewColumn Column { get; private set; }
        public string FieldName { get; private set; }
        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        public OptionsColumn OptionsColumn { get; } = new OptionsColumn();
        public string Caption { get { return Column.HeaderText; } set { Column.HeaderText = value; } }
        public bool Visible { get { return VisibleIndex >= 0; } set { if (value != Visible) VisibleIndex = value ? int.MaxValue : -1; } }
        public int VisibleIndex { get { return view.VisibleColumns.IndexOf(this); } set { view.SetVisibleIndex(this, value); } }

        public RepositoryItem ColumnEdit
        {
            get { return columnEdit; }
            set
            {
                if (value == columnEdit) return;
                columnEdit = value;
                DataGridViewColumn old = Column;
                Column = MakeColumn(old.HeaderText);
                Column.Visible = old.Visible;
                DataGridViewColumnCollection columns = old.DataGridView.Columns;
                int index = old.Index;
                columns.RemoveAt(index);
                columns.Insert(index, Column);
            }
        }

        private DataGridViewColumn MakeColumn(string caption)
        {
            DataGridViewColumn column = checkBox ? new DataGridViewCheckBoxColumn() : (DataGridViewColumn)new DataGridViewTextBoxColumn();
            RepositoryItemLookUpEdit lookUp = columnEdit as RepositoryItemLookUpEdit;
            RepositoryItemComboBox comboBox = columnEdit as RepositoryItemComboBox;
            if (lookUp != null)
                column = new DataGridViewComboBoxColumn { DataSource = lookUp.DataSource, DisplayMember = lookUp.DisplayMember, ValueMember = lookUp.ValueMember };
            else if (comboBox != null)
            {
                DataGridViewComboBoxColumn combo = new DataGridViewComboBoxColumn();
                foreach (object item in comboBox.Items) combo.Items.Add(item);
                column = combo;
            }
            column.Name = FieldName;
            column.DataPropertyName = FieldName;
            column.HeaderText = caption;
            column.SortMode = view.OptionsCustomization.AllowSort ? DataGridViewColumnSortMode.Automatic : DataGridViewColumnSortMode.NotSortable;
            return column;
        }
    }

    public class GridColumnCollection : List<GridColumn>
    {
        public GridColumn this[string fieldName] { get { return Find(c => c.FieldName == fieldName); } }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);

    public class FocusedRowChangedEventArgs : EventArgs
    {
        public FocusedRowChangedEventArgs(int prevFocusedRowHandle, int focusedRowHandle)
        {
            PrevFocusedRowHandle = prevFocusedRowHandle;
            FocusedRowHandle = focusedRowHandle;
        }

        public int PrevFocusedRowHandle { get; private set; }
        public int FocusedRowHandle { get; private set; }
    }

    public class BaseView : Component, ISupportInitialize
    {
        public string Name { get; set; }
        public virtual void BeginInit() { }
        public virtual void EndInit() { }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public delegate void InitNewRowEventHandler(object sender, InitNewRowEventArgs e);

    public class InitNewRowEventArgs : EventArgs
    {
        public InitNewRowEventArgs(int rowHandle) { RowHandle = rowHandle; }
        public int RowHandle { get; private set; }
    }

    public class OptionsBehavior
    {
        private bool editable = true;
        internal Action Changed;

        /// <summary>
        /// AllowAddRows and AllowDeleteRows are stored but never read in this stub. In the real
        /// view they decide whether the user can add or delete rows.
        /// </summary>
        public DefaultBoolean AllowAddRows { get; set; }
        public DefaultBoolean AllowDeleteRows { get; set; }
        public bool Editable { get { return editable; } set { editable = value; Changed?.Invoke(); } }
    }

    public class OptionsCustomization { public bool AllowSort { get; set; } = true; }
    public class OptionsNavigation { public bool EnterMoveNextColumn { get; set; } }
    public class OptionsSelection { public bool InvertSelection { get; set; } }
    /// <summary>
    /// ShowGroupPanel is stored, but no group panel is ever drawn here. The real view shows one
    /// when this is true, which is its default.
    /// </summary>
    public class OptionsView { public bool ShowFooter { get; set; } public bool ShowGroupPanel { get; set; } = true; }

    public class GridView : BaseView
    {
        /// <summary>The handle of a row that is not in the grid.</summary>
        public const int InvalidRowHandle = int.MinValue;
        private GridControl gridControl;
        private ComboBox pickingCombo;
        private int focusedRowHandle = InvalidRowHandle;

        public GridView() { OptionsBehavior.Changed = UpdateNewItemRow; }

        public GridColumnCollection Columns { get; } = new GridColumnCollection();
        internal List<GridColumn> VisibleColumns { get; } = new List<GridColumn>();
        public OptionsBehavior OptionsBehavior { get; } = new OptionsBehavior();
        public OptionsCustomization OptionsCustomization { get; } = new OptionsCustomization();
        public OptionsNavigation OptionsNavigation { get; } = new OptionsNavigation();
        public OptionsSelection OptionsSelection { get; } = new OptionsSelection();
        public OptionsView OptionsView { get; } = new OptionsView();
        public event FocusedRowChangedEventHandler FocusedRowChanged;
        public event KeyEventHandler KeyDown;
        public event InitNewRowEventHandler InitNewRow;

        private GridTable Table { get { return gridControl.Table; } }

        /// <summary>Whether the grid shows its new-item row; a derived view decides.</summary>
        protected virtual bool ShowNewItemRow { get { return false; } }

        public GridControl GridControl
        {
            get { return gridControl; }
            set
            {
                gridControl = value;
                Table.View = this;
                Table.CellBeginEdit += (s, e) => e.Cancel = !OptionsBehavior.Editable || !ColumnOf(e.ColumnIndex).OptionsColumn.AllowEdit;
                Table.CellFormatting += (s, e) => FormatCell(ColumnOf(e.ColumnIndex), e);
                Table.DataError += (s, e) => e.ThrowException = false;
                Table.CurrentCellChanged += (s, e) => OnFocusedCellChanged();
                Table.EditingControlShowing += (s, e) => StartPicking(e.Control as ComboBox);
                Table.CellEndEdit += (s, e) => StartPicking(null);
                gridControl.NewItemRow.Click += (s, e) => AddNewRow();
            }
        }

        public int RowCount { get { return Table.Rows.Count; } }
        /// <summary>
        /// Read-only here. The real FocusedRowHandle can also be set to move the focus to a row.
        /// </summary>
        public int FocusedRowHandle { get { return focusedRowHandle; } }

        public GridColumn FocusedColumn
        {
            get { return Table.CurrentCell == null ? null : ColumnOf(Table.CurrentCell.ColumnIndex); }
        }

        public override void EndInit()
        {
            UpdateNewItemRow();
            gridControl.Footer.Visible = OptionsView.ShowFooter;
        }

        public DataRow GetDataRow(int rowHandle)
        {
            if (rowHandle < 0 || rowHandle >= Table.Rows.Count) return null;
            DataRowView view = Table.Rows[rowHandle].DataBoundItem as DataRowView;
            return view == null ? null : view.Row;
        }

        public DataRow GetFocusedDataRow() { return GetDataRow(FocusedRowHandle); }

        public object GetFocusedRowCellValue(string fieldName)
        {
            DataRow row = GetFocusedDataRow();
            return row == null ? null : row[fieldName];
        }

        public void CloseEditor() { Table.EndEdit(); }

        public void UpdateCurrentRow()
        {
            if (Table.DataSource != null) ((CurrencyManager)Table.BindingContext[Table.DataSource]).EndCurrentEdit();
        }

        public void DeleteRow(int rowHandle) { GetDataRow(rowHandle)?.Delete(); }

        public void BestFitColumns() { Table.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells); }

        /// <summary>Writes the visible columns, in their visible order, to an .xls sheet with the captions as the header row.</summary>
        public void ExportToXls(string path)
        {
            HSSFWorkbook book = new HSSFWorkbook();
            ISheet sheet = book.CreateSheet("Sheet1");
            IRow header = sheet.CreateRow(0);
            for (int c = 0; c < VisibleColumns.Count; c++) header.CreateCell(c).SetCellValue(VisibleColumns[c].Caption);
            for (int r = 0; r < RowCount; r++)
            {
                IRow row = sheet.CreateRow(r + 1);
                for (int c = 0; c < VisibleColumns.Count; c++)
                {
                    object value = GetDataRow(r)[VisibleColumns[c].FieldName];
                    ICell cell = row.CreateCell(c);
                    if (value is decimal || value is int || value is double) cell.SetCellValue(Convert.ToDouble(value));
                    else if (value is DateTime) cell.SetCellValue(((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss"));
                    else cell.SetCellValue(Convert.ToString(value));
                }
            }
            using (FileStream stream = File.Create(path)) book.Write(stream);
        }

        internal void Bind(DataTable table)
        {
            if (Columns.Count == 0 && table != null)
                foreach (DataColumn dataColumn in table.Columns)
                {
                    GridColumn column = new GridColumn(this, dataColumn.ColumnName, dataColumn.DataType == typeof(bool));
                    Columns.Add(column);
                    VisibleColumns.Add(column);
                    Table.Columns.Add(column.Column);
                }
            Table.DataSource = table;
        }

        internal void SetVisibleIndex(GridColumn column, int index)
        {
            VisibleColumns.Remove(column);
            if (index >= 0) VisibleColumns.Insert(Math.Min(index, VisibleColumns.Count), column);
            column.Column.Visible = index >= 0;
            for (int i = 0; i < VisibleColumns.Count; i++) VisibleColumns[i].Column.DisplayIndex = i;
        }

        /// <summary>Raises KeyDown for a key pressed in the grid, before the grid acts on it.</summary>
        internal bool ProcessKey(Keys keyData)
        {
            KeyEventArgs e = new KeyEventArgs(keyData);
            KeyDown?.Invoke(this, e);
            if (e.Handled) return true;
            if (keyData != Keys.Enter || !OptionsNavigation.EnterMoveNextColumn || Table.CurrentCell == null) return false;
            CloseEditor();
            int next = VisibleColumns.IndexOf(FocusedColumn) + 1, row = Table.CurrentCell.RowIndex;
            if (next == VisibleColumns.Count) { next = 0; row = Math.Min(row + 1, RowCount - 1); }
            Table.CurrentCell = Table.Rows[row].Cells[VisibleColumns[next].Column.Index];
            return true;
        }

        protected virtual void FormatCell(GridColumn column, DataGridViewCellFormattingEventArgs e)
        {
            object value = column.DisplayFormat.Format(e.Value);
            if (value == e.Value) return;
            e.Value = value;
            e.FormattingApplied = true;
        }

        protected void UpdateNewItemRow()
        {
            if (gridControl != null) gridControl.NewItemRow.Visible = ShowNewItemRow;
        }

        private GridColumn ColumnOf(int index) { return Columns.Find(c => c.Column.Index == index); }

        private void AddNewRow()
        {
            DataTable table = Table.DataSource as DataTable;
            if (table == null) return;
            CloseEditor();
            UpdateCurrentRow();
            DataRow row = table.NewRow();
            table.Rows.Add(row);
            int handle = Enumerable.Range(0, RowCount).First(i => GetDataRow(i) == row);
            InitNewRow?.Invoke(this, new InitNewRowEventArgs(handle));
            Table.CurrentCell = Table.Rows[handle].Cells[VisibleColumns[0].Column.Index];
            Table.Focus();
        }

        private void OnFocusedCellChanged()
        {
            int handle = Table.CurrentCell == null ? InvalidRowHandle : Table.CurrentCell.RowIndex;
            if (handle == focusedRowHandle) return;
            int previous = focusedRowHandle;
            focusedRowHandle = handle;
            FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs(previous, handle));
        }

        /// <summary>Raises the column's RepositoryItemComboBox.SelectedIndexChanged when a value is picked in the cell.</summary>
        private void StartPicking(ComboBox combo)
        {
            if (pickingCombo != null) pickingCombo.SelectedIndexChanged -= OnPicked;
            pickingCombo = combo != null && FocusedColumn.ColumnEdit is RepositoryItemComboBox ? combo : null;
            if (pickingCombo != null) pickingCombo.SelectedIndexChanged += OnPicked;
        }

        private void OnPicked(object sender, EventArgs e)
        {
            ((RepositoryItemComboBox)FocusedColumn.ColumnEdit).RaiseSelectedIndexChanged(sender);
        }
    }
}
