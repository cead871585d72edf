/*
 * Loads, edits, validates and saves gift promotion rules in a DevExpress grid. The Load handler
 * applies rights, builds the in-cell editors and channel lookup, fills the query options, restores
 * the saved priority choice and loads rows through GetRefreshData. GetRefreshData sends the filter
 * from GetFilter to KS2_GoodsHandSend.Find and keeps the first returned table in _DsMain, which is
 * also the grid's data source, so grid edits, CheckBefore and Import all work on that one table.
 * The form opens read-only; 修改 calls setControlState(true) to allow editing, and a successful save
 * or 取消 returns it to browse mode. Column editability follows each row's 赠送类型 and is reset when
 * the focused row or the type cell changes, while Import validates a whole file before merging it
 * into _DsMain for the caller to save.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Schema;

using Torvoza.KingShop;

using Torvoza.Fgs.Agent;

using Torvoza.Kingshop.Agent;
using Torvoza.Core;
using Torvoza.Common;
using Torvoza.Eip;

namespace Torvoza.Kingshop.SalesPromotion
{
	/// <summary>
	/// Type values are the four strings 买N送N, 买就送, 满就送 and 全店买就送, compared as exact trimmed text
	/// throughout, and grid columns are addressed by their database field names such as Type,
	/// BuyBarcode, PaymentAmount and KSCustomer_ID.
	/// </summary>
	public class frmSalesPromotion : Torvoza.Controls.Form
	{
		private DevExpress.XtraBars.BarManager barManager1;
		private DevExpress.XtraBars.Bar bar1;
		private DevExpress.XtraBars.BarDockControl barDockControlTop;
		private DevExpress.XtraBars.BarDockControl barDockControlBottom;
		private DevExpress.XtraBars.BarDockControl barDockControlLeft;
		private DevExpress.XtraBars.BarDockControl barDockControlRight;
		private DevExpress.XtraBars.BarButtonItem btnRefresh;
		private DevExpress.XtraBars.BarButtonItem btnSave;
		private DevExpress.XtraBars.BarButtonItem btnDelete;
		private DevExpress.XtraBars.BarButtonItem btnExport;
		private DevExpress.XtraBars.BarButtonItem btnImport;
		private DevExpress.XtraBars.BarButtonItem btnSaveOption;
		private DevExpress.XtraBars.BarButtonItem btnXiaZai;
		private DevExpress.XtraBars.BarButtonItem btnClose;
		public System.Windows.Forms.ImageList imageList1;
        /// <summary>
        /// In-cell combo editor for the Type column; it is created and its SelectedIndexChanged
        /// handler attached in the Load handler, not in InitializeComponent.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox cmbYouXianJi;
        private TableLayoutPanel tableLayoutPanel1;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraEditors.RadioGroup radioGroup1;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.GroupControl groupControl2;
        private Torvoza.Controls.DevGridControl dgSalesPromotion;
        /// <summary>
        /// Lookup editor for the KSCustomer_ID column; display and value member are both
        /// KSCustomer_ID, so the cell stores and shows the channel number.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit lookupSellerNo;
        /// <summary>
        /// Date editors for the StartDate and EndDate cells; they are created in Load and get the
        /// 'G' mask each time the grid's data source changes.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit dateBegin;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit dateEnd;
        private Torvoza.Controls.DevGridView gvSalesPromotion;
        private DevExpress.XtraEditors.GroupControl groupControl3;
        private TableLayoutPanel tableLayoutPanel2;
        private DevExpress.XtraEditors.DateEdit EndDateEnd;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label5;
        private DevExpress.XtraEditors.ComboBoxEdit cmbType;
        private DevExpress.XtraEditors.DateEdit EndDateBegin;
        private DevExpress.XtraEditors.DateEdit StartDateEnd;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label2;
        private DevExpress.XtraEditors.TextEdit txtGroupName;
        private DevExpress.XtraEditors.DateEdit StartDateBegin;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private DevExpress.XtraEditors.TextEdit txtBuyBarcode;
        private DevExpress.XtraEditors.TextEdit txtSendBarcode;
        private DevExpress.XtraBars.BarButtonItem btnEdit;
        private DevExpress.XtraBars.BarButtonItem btnCancel;
        /// <summary>
        /// Shared working table: the grid's data source after each refresh, the table CheckBefore
        /// validates and SaveGoodsHandSendSetting receives, and the target Import merges into. It
        /// stays null until a Find call returns a DataSet, and save, delete and import read it
        /// without a null check, so they rely on a load having set it.
        /// </summary>
        private DataTable _DsMain= null;

        /// <summary>
        /// Both constants label every operation log entry written through RecordOperateLogData in
        /// this form.
        /// </summary>
        private const string ModuleName = "促销设置";
        private const string FileName = "Torvoza.Kingshop.SalesPromotion.dll";
		/// <summary>
		/// Container that owns the bar manager and image list created in InitializeComponent;
		/// Dispose releases it.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Builds the controls only; rights, editors and data are all set up later by the Load
		/// handler.
		/// </summary>
		public frmSalesPromotion()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		#region 事件
        /// <summary>
        /// 窗体加载
        /// </summary>
        private void frmSalesPromotion_Load(object sender, EventArgs e)
        {
         
            // Rights are applied here and again by setControlState, which enables the Delete button
            // and grid editing by mode only for a user holding DeleteRec and Modify.
            if (!AccessRightManager.IsHaveRight("KS_SalesPromotion", "AddNew"))
                gvSalesPromotion.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            // Without Modify the grid is made read-only and row adding is turned off too, whatever
            // the AddNew right says.
            if (!AccessRightManager.IsHaveRight("KS_SalesPromotion", "Modify"))
            {
                gvSalesPromotion.OptionsBehavior.Editable=false;
                gvSalesPromotion.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            }
            if (!AccessRightManager.IsHaveRight("KS_SalesPromotion", "DeleteRec"))
                btnDelete.Enabled = false;
            
            // The in-cell list holds the four types without 全部; its order matters because
            // InitNewRow falls back to Items[0], 买N送N, when the saved priority is not a type.
            cmbYouXianJi = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            cmbYouXianJi.Items.Add("买N送N");
            cmbYouXianJi.Items.Add("买就送");
            cmbYouXianJi.Items.Add("满就送");
            cmbYouXianJi.Items.Add("全店买就送");

            // The lookup defines two columns, channel number and SellerNo, though ShowHeader is
            // turned off below.
            lookupSellerNo = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            DevExpress.XtraEditors.Controls.LookUpColumnInfo columnNo = new DevExpress.XtraEditors.Controls.LookUpColumnInfo();
            columnNo.Caption = "电商渠道编号";
            columnNo.FieldName = "KSCustomer_ID";

            DevExpress.XtraEditors.Controls.LookUpColumnInfo columnName = new DevExpress.XtraEditors.Controls.LookUpColumnInfo();
            columnName.Caption = "电商渠道名称";
            columnName.FieldName = "SellerNo";

            lookupSellerNo.Columns.Add(columnNo);
            lookupSellerNo.Columns.Add(columnName);

            // The first table of the returned DataSet feeds the lookup; Import makes the same call
            // to check channel numbers in a file.
            DataSet data = KS2_Customer.GetRightCustomerByPlatform(GlobalObject.UserID,(int)GlobalObject.KingshopVersion, false).Result;
            lookupSellerNo.DataSource = data.Tables[0];
            lookupSellerNo.DisplayMember = "KSCustomer_ID";
            lookupSellerNo.ValueMember = "KSCustomer_ID";
            lookupSellerNo.ShowHeader = false;
            lookupSellerNo.NullText = "";

            dateBegin = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            dateEnd = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            // DataSourceChanged is attached before GetRefreshData below, so the first load already
            // runs the caption and editor setup.
            this.dgSalesPromotion.DataSourceChanged += new System.EventHandler(this.dgSalesPromotion_DataSourceChanged);
            this.cmbYouXianJi.SelectedIndexChanged += new System.EventHandler(this.cmbYouXianJi_SelectedIndexChanged);
            
            this.gvSalesPromotion.OptionsCustomization.AllowSort = true;

            // The query type list starts at 全部, which GetFilter treats as no type filter;
            // disabling the text editor limits input to these five values.
            cmbType.Properties.Items.Add("全部");
            cmbType.Properties.Items.Add("买N送N");
            cmbType.Properties.Items.Add("买就送");
            cmbType.Properties.Items.Add("满就送");
            cmbType.Properties.Items.Add("全店买就送");
            cmbType.SelectedText = "全部";
            cmbType.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // The four query date editors use the general date-time mask so a time of day can be
            // entered, and show it as yyyy-MM-dd HH:mm:ss.
            StartDateBegin.Properties.EditMask = "G";
            StartDateBegin.Properties.DisplayFormat.FormatString = "yyyy-MM-dd HH:mm:ss";
            StartDateEnd.Properties.EditMask = "G";
            StartDateEnd.Properties.DisplayFormat.FormatString = "yyyy-MM-dd HH:mm:ss";
            EndDateBegin.Properties.EditMask = "G";
            EndDateBegin.Properties.DisplayFormat.FormatString = "yyyy-MM-dd HH:mm:ss";
            EndDateEnd.Properties.EditMask = "G";
            EndDateEnd.Properties.DisplayFormat.FormatString = "yyyy-MM-dd HH:mm:ss";

            // The saved priority text is matched against the radio items' descriptions; the loop
            // keeps the last match, and an unknown or empty value leaves index 0, 买N送N. For
            // example a saved 满就送 selects index 2.
            string lv = KS2_Commons.GetOptionsData("KS2_GoodsLevelSetting");
            int id = 0;
            for (int i = 0; i < radioGroup1.Properties.Items.Count; i++)
            {
                if (radioGroup1.Properties.Items[i].Description == lv)
                {
                    id = i;
                }
            }
           
            radioGroup1.SelectedIndex = id;

            // Data loads before setControlState(false), so the form opens in browse mode with rows
            // already shown.
            GetRefreshData();
            setControlState(false);
        }

        private void btnRefresh_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // setControlState disables this button in edit mode, so a reload cannot happen while
            // edits are open.
            GetRefreshData();
        }

        //刷新数据
        private void GetRefreshData()
        {
            // A null DataSet leaves the grid and _DsMain as they were; otherwise both point at the
            // same new table, and setting the data source raises DataSourceChanged, which
            // reapplies captions and editors.
            DataSet ds = KS2_GoodsHandSend.Find(GetFilter());
            if (ds != null)
            {
                this._DsMain = ds.Tables[0];
                this.dgSalesPromotion.DataSource = ds.Tables[0];
                this.gvSalesPromotion.BestFitColumns();
            }
        }

        //保存数据
        private void btnSave_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // CheckBefore commits the open editor, removes empty rows and validates every grid
            // row; any failure shows a message and nothing is saved.
            if (CheckBefore() == false) return;
            // AcceptChanges runs before the save, so the table handed on has every row in the
            // Unchanged state.
            _DsMain.AcceptChanges();
            if (KS2_GoodsHandSend.SaveGoodsHandSendSetting(_DsMain))
            {
                BusinessCommon.ShowMessage("促销配置成功！", "提示");
                setControlState(false);
                // The log records only the first row's BuyBarcode, or empty text when the table
                // has no rows.
                BusinessCommon.RecordOperateLogData(0, FileName, ModuleName, "保存", "原货品条码：" + (_DsMain.Rows.Count > 0 ? _DsMain.Rows[0]["BuyBarcode"].ToString() : ""),"");
                // The reload replaces _DsMain with a fresh table from Find.
                GetRefreshData();
            }
        }

        /// <summary>
        /// 删除数据
        /// </summary>
        private void btnDelete_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Only the table's row count is checked; the focused row then supplies both the logged
            // BuyBarcode and the ID sent for deletion.
            if (_DsMain.Rows.Count < 1)
            {
                BusinessCommon.ShowMessage("没有可删除的行！","");
                return;
            }

            BusinessCommon.RecordOperateLogData(0, FileName, ModuleName, "删除", "原货品条码：" + this.gvSalesPromotion.GetFocusedDataRow()["BuyBarcode"].ToString(), "");
			// The row is deleted on the server by ID and user, then removed from the grid;
			// AcceptChanges makes the local removal final so no Deleted row remains in _DsMain for
			// a later save.
			KS2_GoodsHandSend.Delete(ConvertService.ConvertToString(this.gvSalesPromotion.GetFocusedDataRow()["ID"]), GlobalObject.UserID);
            gvSalesPromotion.DeleteRow(this.gvSalesPromotion.FocusedRowHandle);
            _DsMain.AcceptChanges();
        }

        private void btnExport_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Nothing is exported before the first successful load.
            if (_DsMain == null) return;
            
            SaveFileDialog fileDialog = new SaveFileDialog();
            fileDialog.Filter = "*.xls|*.*";
            if (fileDialog.ShowDialog() == DialogResult.OK)
            {
                // GroupName is moved to visible position 5 just for the export, then set to
                // position 8 afterwards.
                this.gvSalesPromotion.Columns["GroupName"].VisibleIndex = 5;
                // ".xls" is appended unless the name already ends with it.
                gvSalesPromotion.ExportToXls(fileDialog.FileName.EndsWith(".xls", System.StringComparison.OrdinalIgnoreCase) ? fileDialog.FileName : fileDialog.FileName + ".xls");
                this.gvSalesPromotion.Columns["GroupName"].VisibleIndex = 8;
                // The success message and log entry are written only when the dialog was
                // confirmed.
                BusinessCommon.ShowMessage("导出成功", "提示");
                BusinessCommon.RecordOperateLogData(0, FileName, ModuleName, "导出", "","");
            }
        }

        private void btnImport_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Import only merges the file into _DsMain; the table is saved here, and the grid is
            // rebound and reloaded only if that save succeeds. This path does not call
            // CheckBefore, so the checks applied are the ones inside Import.
            if (Import())
            {
                //设置前台数据源
                if (KS2_GoodsHandSend.SaveGoodsHandSendSetting(_DsMain))
                {
                    // This binding is replaced at once by GetRefreshData, which binds a fresh
                    // table from Find.
                    this.dgSalesPromotion.DataSource = _DsMain;
                    BusinessCommon.ShowMessage("导入成功", "提示");
                    BusinessCommon.RecordOperateLogData(0, FileName, ModuleName, "导入", "", "");
                    GetRefreshData();
                }
            
            }
         
        }

        //保存配置
        private void btnSaveOption_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // The selected item's description text, such as 叠加赠送, is stored rather than its value;
            // Load, 取消 and InitNewRow all read the setting back by that same text.
            string GoodsLevel = ConvertService.ConvertToString(radioGroup1.Properties.Items[radioGroup1.SelectedIndex].Description).Trim();
            KS2_Commons.SavaOptions("KS2_GoodsLevelSetting", GoodsLevel);

            BusinessCommon.ShowMessage("优先级配置成功", "提示");
            BusinessCommon.RecordOperateLogData(0, FileName, ModuleName, "优先级配置", GoodsLevel, "");
        }

        private void btnXiaZai_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // The template headers are exactly the column names Import reads; 是否叠加赠送, 赠品数量 and
            // 已赠数量 are read only when present, so the template leaves them out.
            DataTable dt = new DataTable();
            dt.Columns.Add("赠送类型");
            dt.Columns.Add("原货品条形码");
            dt.Columns.Add("金额");
            dt.Columns.Add("数量");
            dt.Columns.Add("赠品条形码");
            dt.Columns.Add("组号");
            dt.Columns.Add("电商渠道编号");
            dt.Columns.Add("开始时间");
            dt.Columns.Add("结束时间");

            // A single empty row is added to the table before it is exported.
            DataRow row = dt.NewRow();
            dt.Rows.Add(row);
            // The message and log entry follow only when ExportToExcel reports success.
            bool bExport = BusinessCommon.ExportToExcel(dt, "促销配置信息");
            if (bExport)
            {
                BusinessCommon.ShowMessage("下载成功", "提示");
                BusinessCommon.RecordOperateLogData(0, FileName, ModuleName, "下载", "","");
            }
        }

		private void btnClose_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			this.Close();
		}

        private void dgSalesPromotion_DataSourceChanged(object sender, System.EventArgs e)
        {
            // GridViewSetCaption pairs the two arrays by position, so the field list and caption
            // list must keep the same length and order; the captions match the import and template
            // column names.
            Torvoza.Common.GenericCommon.GridViewSetCaption(this.gvSalesPromotion, "", new string[] { "Type", "BuyBarcode", "PaymentAmount", "SendQuantity", "SendBarcode", "KSCustomer_ID", "StartDate", "EndDate", "GroupName", "GroupTotal", "GroupSentQuantity", "IsGroupSendAdd", "ID" }, new string[] { "赠送类型", "原货品条形码", "金额", "数量", "赠品条形码", "电商渠道编号", "开始时间","结束时间","组号", "赠品数量", "已赠数量", "是否叠加赠送", "唯一码" });
            // The 'G' mask lets the cells take a time of day, while the 'g' format set below shows
            // the short date and short time.
            dateBegin.EditMask = "G";
            dateEnd.EditMask = "G";
            // Every field named here must exist in the bound table, since these columns are looked
            // up by name.
            this.gvSalesPromotion.Columns["Type"].ColumnEdit = cmbYouXianJi;
            this.gvSalesPromotion.Columns["KSCustomer_ID"].ColumnEdit = lookupSellerNo;
            this.gvSalesPromotion.Columns["StartDate"].ColumnEdit = dateBegin;
            this.gvSalesPromotion.Columns["EndDate"].ColumnEdit = dateEnd;
            // ID stays in the data for delete and save but is hidden from the user.
            this.gvSalesPromotion.Columns["ID"].Visible = false;
            this.gvSalesPromotion.Columns["StartDate"].DisplayFormat.FormatString = "g";
            this.gvSalesPromotion.Columns["EndDate"].DisplayFormat.FormatString = "g";
        }
        #endregion

        #region 方法

        /// <summary>
        /// 设置优先级设置下拉框
        /// </summary>
        private void cmbYouXianJi_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Closing the editor and updating the row first puts the newly chosen type into the
            // data row before it is read back from the Type cell.
            this.gvSalesPromotion.CloseEditor();
            this.gvSalesPromotion.UpdateCurrentRow();
            string type = ConvertService.ConvertToString(this.gvSalesPromotion.GetFocusedRowCellValue("Type")).Trim();
            DataRow dr = this.gvSalesPromotion.GetDataRow(this.gvSalesPromotion.FocusedRowHandle);
            // SendQuantity is made editable for every type; each branch then sets the other
            // columns and clears values its type does not use.
            this.gvSalesPromotion.Columns["SendQuantity"].OptionsColumn.AllowEdit = true;
            
            // 买就送 needs a bought barcode and a group but no amount, so the amount is zeroed and
            // the stacking flag is cleared and locked.
            if (type == "买就送")
            {
                dr["PaymentAmount"] = 0;
                this.gvSalesPromotion.Columns["PaymentAmount"].OptionsColumn.AllowEdit = false;
                this.gvSalesPromotion.Columns["BuyBarcode"].OptionsColumn.AllowEdit = true;
                this.gvSalesPromotion.Columns["SendBarcode"].OptionsColumn.AllowEdit = true;
                this.gvSalesPromotion.Columns["IsGroupSendAdd"].OptionsColumn.AllowEdit = false;
                this.gvSalesPromotion.Columns["GroupName"].OptionsColumn.AllowEdit = true;
                dr["IsGroupSendAdd"] = 0;
            }
            else if (type == "满就送")
            {
                dr["BuyBarcode"] = System.DBNull.Value;
                this.gvSalesPromotion.Columns["PaymentAmount"].OptionsColumn.AllowEdit = true;
                this.gvSalesPromotion.Columns["BuyBarcode"].OptionsColumn.AllowEdit = false;
                this.gvSalesPromotion.Columns["SendBarcode"].OptionsColumn.AllowEdit = true;
                this.gvSalesPromotion.Columns["IsGroupSendAdd"].OptionsColumn.AllowEdit = true;
                this.gvSalesPromotion.Columns["GroupName"].OptionsColumn.AllowEdit = true;
                dr["GroupName"] = "";
            }
            else if (type == "全店买就送")
            {
                this.gvSalesPromotion.Columns["BuyBarcode"].OptionsColumn.AllowEdit = false;
                this.gvSalesPromotion.Columns["PaymentAmount"].OptionsColumn.AllowEdit = false;
                this.gvSalesPromotion.Columns["SendBarcode"].OptionsColumn.AllowEdit = true;
            }
            else if (type == "买N送N")
            {
                dr["PaymentAmount"] = 0;
                this.gvSalesPromotion.Columns["PaymentAmount"].OptionsColumn.AllowEdit = false;
                this.gvSalesPromotion.Columns["BuyBarcode"].OptionsColumn.AllowEdit = true;
                this.gvSalesPromotion.Columns["SendBarcode"].OptionsColumn.AllowEdit = true;
                this.gvSalesPromotion.Columns["IsGroupSendAdd"].OptionsColumn.AllowEdit = false;
                this.gvSalesPromotion.Columns["GroupName"].OptionsColumn.AllowEdit = true;
                this.gvSalesPromotion.Columns["SendQuantity"].OptionsColumn.AllowEdit = true;
                dr["IsGroupSendAdd"] = 0;
            }
        }
         
        //enter 事件
           private void gvSalesPromotion_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Enter commits the current cell and marks the key handled before deciding whether to
            // open the goods picker.
            if (e.KeyCode == Keys.Return)
            {
                this.gvSalesPromotion.CloseEditor();
                this.gvSalesPromotion.UpdateCurrentRow();

                e.Handled = true;
                // The picker opens only from the two barcode columns and only while a barcode the
                // type needs is blank; on a 满就送 row Enter in BuyBarcode does nothing. Example: a
                // 买就送 row with BuyBarcode filled and SendBarcode empty opens the picker from
                // either barcode column, and EnterToGetGoods writes into whichever one is focused.
                if (this.gvSalesPromotion.FocusedColumn.FieldName == "BuyBarcode" || this.gvSalesPromotion.FocusedColumn.FieldName == "SendBarcode")
                {
                    if (ConvertService.ConvertToString(this.gvSalesPromotion.GetFocusedRowCellValue("Type")).Trim() == "满就送" && this.gvSalesPromotion.FocusedColumn.FieldName == "BuyBarcode")
                    { return; }
                    if ((ConvertService.ConvertToString(this.gvSalesPromotion.GetFocusedRowCellValue("Type")).Trim() != "满就送" && ConvertService.ConvertToString(this.gvSalesPromotion.GetFocusedRowCellValue("BuyBarcode")).Trim() == "") || ConvertService.ConvertToString(this.gvSalesPromotion.GetFocusedRowCellValue("SendBarcode")).Trim() == "")
                    {
                        EnterToGetGoods();
                    }
                }
            }
        }

           /// <summary>
           /// 行变化事件 设置其相应的可编辑性
           /// </summary>
           private void gvSalesPromotion_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
           {

               // Applies the same editability rules as the type combo handler for the newly
               // focused row, but changes no values, so stored rows keep their data while browsed.
               this.gvSalesPromotion.CloseEditor();
               this.gvSalesPromotion.UpdateCurrentRow();
               DevExpress.XtraGrid.Views.Grid.GridView focusedView = (DevExpress.XtraGrid.Views.Grid.GridView)sender;

               // A negative handle means no data row is focused, such as the new-item row or an
               // empty grid, and an unbound grid has no columns; both cases skip the column
               // lookups.
               if (focusedView.FocusedRowHandle > -1)
               {
                   if (focusedView.Columns.Count > 0)
                   {
                       string type = ConvertService.ConvertToString(this.gvSalesPromotion.GetFocusedRowCellValue("Type")).Trim();
                       this.gvSalesPromotion.Columns["SendQuantity"].OptionsColumn.AllowEdit = true;
                       if (type == "买就送")
                       {
                           this.gvSalesPromotion.Columns["PaymentAmount"].OptionsColumn.AllowEdit = false;
                           this.gvSalesPromotion.Columns["BuyBarcode"].OptionsColumn.AllowEdit = true;
                           this.gvSalesPromotion.Columns["SendBarcode"].OptionsColumn.AllowEdit = true;
                           this.gvSalesPromotion.Columns["IsGroupSendAdd"].OptionsColumn.AllowEdit = false;
                           this.gvSalesPromotion.Columns["GroupName"].OptionsColumn.AllowEdit = true;
                       }
                       else if (type == "满就送")
                       {
                           this.gvSalesPromotion.Columns["PaymentAmount"].OptionsColumn.AllowEdit = true;
                           this.gvSalesPromotion.Columns["BuyBarcode"].OptionsColumn.AllowEdit = false;
                           this.gvSalesPromotion.Columns["SendBarcode"].OptionsColumn.AllowEdit = true;
                           this.gvSalesPromotion.Columns["IsGroupSendAdd"].OptionsColumn.AllowEdit = true;
                           this.gvSalesPromotion.Columns["GroupName"].OptionsColumn.AllowEdit = true;
                       }
                       else if (type == "全店买就送")
                       {
                           this.gvSalesPromotion.Columns["BuyBarcode"].OptionsColumn.AllowEdit = false;
                           this.gvSalesPromotion.Columns["PaymentAmount"].OptionsColumn.AllowEdit = false;
                           this.gvSalesPromotion.Columns["SendBarcode"].OptionsColumn.AllowEdit = true;
                       }
                       else if (type == "买N送N")
                       {
                           this.gvSalesPromotion.Columns["PaymentAmount"].OptionsColumn.AllowEdit = false;
                           this.gvSalesPromotion.Columns["BuyBarcode"].OptionsColumn.AllowEdit = true;
                           this.gvSalesPromotion.Columns["SendBarcode"].OptionsColumn.AllowEdit = true;
                           this.gvSalesPromotion.Columns["IsGroupSendAdd"].OptionsColumn.AllowEdit = false;
                           this.gvSalesPromotion.Columns["GroupName"].OptionsColumn.AllowEdit = true;
                           this.gvSalesPromotion.Columns["SendQuantity"].OptionsColumn.AllowEdit = true;
                       }
                   }
               }
           }

           /// <summary>
           /// 增行事件
           /// </summary>
           private void gvSalesPromotion_InitNewRow(object sender, DevExpress.XtraGrid.Views.Grid.InitNewRowEventArgs e)
           {
               
               DataRow dr = this.gvSalesPromotion.GetDataRow(e.RowHandle);
               // A new row takes its type from the saved priority option, so its default type
               // follows the choice saved with 优先级配置; a choice that is not a type (叠加赠送)
               // gives the first type.
               string lv = KS2_Commons.GetOptionsData("KS2_GoodsLevelSetting");
               dr["Type"] = cmbYouXianJi.Items.Contains(lv) ? lv : cmbYouXianJi.Items[0];
               // A new row starts with amount 0 and one gift; its column editability is set by the
               // focused-row and type handlers, not here.
               dr["PaymentAmount"] = 0;
               dr["SendQuantity"] = 1;
           }
           /// <summary>
           /// 回车时弹出框
           /// </summary>
           private void EnterToGetGoods()
           {
               // Two dialogs in sequence: the goods picker returns a goods row, its GoodsID
               // fetches that goods' barcodes, and frmSelectBarcode picks one barcode for the
               // focused cell. Cancelling either dialog leaves the row unchanged.
               string ID = "";

               using (FormFilterTableGoods frmFilter = new FormFilterTableGoods())
               {
                   frmFilter.FormID = "AcceptGoods";
                   frmFilter.Text = LanguageManager.GetLanguage("Common", "PleaseSelectOneRow");
                   frmFilter.FilterTagID = LanguageManager.GetLanguage("Common", "GoodsOrZhuJiMa");

                   if (frmFilter.ShowDialog() != DialogResult.OK)
                   {
                       return;
                   }
                   // DataRowReturn holds the row chosen in the picker; its GoodsID is taken as
                   // text for the barcode lookup.
                   ID = ConvertService.ConvertToString(frmFilter.DataRowReturn["GoodsID"]);
                   DataSet retail = KS2_RetailOrderExpressPrint.GetBarCodeByGoodsNo(ID);
                   // An empty result means the goods has no barcodes, and only a message is shown.
                   if (retail.Tables[0].Rows.Count > 0)
                   {
                       using (frmSelectBarcode childForm = new frmSelectBarcode(ID, retail))
                       {
                           if (childForm.ShowDialog() == DialogResult.Cancel)
                           {
                               return;
                           }


                           // Any focused column other than BuyBarcode writes SendBarcode; the
                           // KeyDown handler calls this only from the two barcode columns.
                           DataRow dataRow = gvSalesPromotion.GetDataRow(this.gvSalesPromotion.FocusedRowHandle);
                           if (this.gvSalesPromotion.FocusedColumn.FieldName == "BuyBarcode")
                               dataRow["BuyBarcode"] = childForm.BarCode;
                           else dataRow["SendBarcode"] = childForm.BarCode;
                       }

                   }
                   else
                       BusinessCommon.ShowMessage("不存在该货号", "提示");
               }
           }

           #endregion

           #region 方法

           /// <summary>
           /// 保存操作前的检查工作
           /// </summary>
           /// <returns></returns>
           private bool CheckBefore()
           {
               // The open editor is committed first so a value still being typed is part of the
               // check.
               this.gvSalesPromotion.CloseEditor();
               this.gvSalesPromotion.UpdateCurrentRow();

               // Rows lacking both a channel and a gift barcode count as empty and are removed
               // from _DsMain before validation, so the loop below neither checks nor saves them.
               DataRow[] drr = _DsMain.Select("KSCustomer_ID is null and  SendBarcode is null");
               foreach (DataRow d in drr)
               {
                   _DsMain.Rows.Remove(d);
               }

               DataTable dt = null;
               // Rows are visited by grid handle from 0 to RowCount-1, and the first failure stops
               // the whole save with a message.
               for (int i = 0; i < gvSalesPromotion.RowCount; i++)
               {
                   DataRow dr = gvSalesPromotion.GetDataRow(i);
                   // Only 买就送 requires BuyBarcode and GroupName here, and the bought barcode must
                   // be found in the BarCode table through SelectTableDataByID.
                   if (dr["Type"].ToString() == "买就送")
                   {
                       if (ConvertService.ConvertToString(dr["BuyBarcode"]).Trim() == "")
                       {
                           BusinessCommon.ShowMessage("原货品不能为空！", "提示");
                           return false;
                       }
                       dt = Generic.SelectTableDataByID("BarCode", "BarCode", "BarCode", ConvertService.ConvertToString(dr["BuyBarcode"]).Trim());
                       if (dt == null || dt.Rows.Count == 0)
                       {
                           BusinessCommon.ShowMessage("原货品条码:" + ConvertService.ConvertToString(dr["BuyBarcode"]).Trim() + ",不存在于系统条码表，请重新输入！", "提示");
                           return false;
                       }
                       if (ConvertService.ConvertToString(dr["GroupName"]).Trim() == "")
                       {
                           BusinessCommon.ShowMessage("组号不能为空！", "提示");
                           return false;
                       }
                   }

                   // Every type needs a gift barcode found in the BarCode table, a channel and
                   // both dates.
                   if (ConvertService.ConvertToString(dr["SendBarcode"]).Trim() == "")
                   {
                       BusinessCommon.ShowMessage("赠送货品不能为空！", "提示");
                       return false;
                   }

                   dt = Generic.SelectTableDataByID("BarCode", "BarCode", "BarCode", ConvertService.ConvertToString(dr["SendBarcode"]).Trim());
                   if (dt == null || dt.Rows.Count == 0)
                   {
                       BusinessCommon.ShowMessage("赠送货品条码:" + ConvertService.ConvertToString(dr["SendBarcode"]).Trim() + ",不存在于系统条码表，请重新输入！", "提示");
                       return false;
                   }

                   if (ConvertService.ConvertToString(dr["KSCustomer_ID"]).Trim() == "")
                   {
                       BusinessCommon.ShowMessage("电商渠道编号不能为空！", "提示");
                       return false;
                   }
                   // A blank StartDate or EndDate blocks the save before the two dates are
                   // compared.
                   if (ConvertService.ConvertToString(dr["StartDate"]).Equals(""))
                   {
                       BusinessCommon.ShowMessage("开始时间不能为空！", "提示");
                       return false;
                   }
                   if (ConvertService.ConvertToString(dr["EndDate"]).Equals(""))
                   {
                       BusinessCommon.ShowMessage("结束时间不能为空！", "提示");
                       return false;
                   }

                   // Equal times pass and only a start later than the end fails; for example 10:00
                   // to 10:00 is accepted.
                   if (ConvertService.ConvertToDateTime(dr["StartDate"]) > ConvertService.ConvertToDateTime(dr["EndDate"]))
                   {
                       BusinessCommon.ShowMessage("开始时间不能晚于结束时间！", "提示");
                       return false;
                   }

                   if (dr["Type"].ToString() == "满就送")
                   {
                       // The overlap check for 满就送 looks for other rows with the same amount,
                       // channel and gift barcode whose EndDate is after this row's StartDate. The
                       // row itself is skipped, and a conflict is reported when this row's
                       // EndDate is on or after another match's StartDate.
                       string filter = string.Format("PaymentAmount = '{0}' and  KSCustomer_ID = '{1}' and SendBarcode = '{2}' and EndDate > '{3}'", dr["PaymentAmount"].ToString().Trim(), dr["KSCustomer_ID"].ToString().Trim(), dr["SendBarcode"].ToString().Trim(), dr["StartDate"].ToString());
                       // Example: rows A (1st to 10th) and B (5th to 20th) share amount, channel
                       // and gift; checking A, B's end 20th is after A's start 1st, and A's end
                       // 10th is on or after B's start 5th, so a conflict is reported. The filter
                       // has no Type term, so matches of any type take part.
                       DataRow[] drs = _DsMain.Select(filter);
                       for (int j = 0; j < drs.Length; j++)
                       {
                           DataRow dr1 = drs[j];
                           if (dr1 != dr && Convert.ToDateTime(dr["EndDate"]) >= Convert.ToDateTime(dr1["StartDate"]))
                           {
                               BusinessCommon.ShowMessage("促销时间有冲突！", "提示");
                               return false;
                           }
                       }
                   }
               }
               // Reached only when every grid row passed all checks.
               return true;
           }

           /// <summary>
           /// Returns true only after every file row passed validation and was merged into _DsMain;
           /// validation covers the whole file before the merge loop starts, so a rejected row
           /// means nothing is merged.
           /// </summary>
           private bool Import()
           {
               bool bResult = false;
               FormImport frmImport = new FormImport("SalesPromotion", "促销设置.xls", "促销设置");
               frmImport.ShowDialog();

               // Cancelling the import dialog disposes it and returns false before anything is
               // read.
               if (frmImport.DialogResult != DialogResult.OK) { frmImport.Dispose(); return bResult; }

               // The file name and format string are copied out before the dialog is disposed.
               string fullFilename = frmImport.SelectFileName;
               string formatString = frmImport.FormatString;
               frmImport.Dispose();

               //显示导入等待窗体
               Torvoza.Controls.FormWaiting frmWaiting = new Torvoza.Controls.FormWaiting();
               frmWaiting.Show();
               // DoEvents lets the waiting form paint before the file read blocks the UI thread.
               Application.DoEvents();

               try
               {

                   DataTable dtImport;
                   // A name ending in .xls or .xlsx, in any letter case, is read as a sheet; any
                   // other name is read as text with the same format string.
                   if (fullFilename.EndsWith(".xls", System.StringComparison.OrdinalIgnoreCase) || fullFilename.EndsWith(".xlsx", System.StringComparison.OrdinalIgnoreCase))
                   {
                       dtImport = BusinessCommon.GetSheetData(fullFilename, formatString);//构建DataSet数据源
                   }
                   else
                   {
                       dtImport = BusinessCommon.GetTxtData(fullFilename, formatString);//构建DataSet数据源
                   }

                   // A null table is reported as an unreadable header row and an empty one as no
                   // data; both return false.
                   if (dtImport == null)
                   {
                       BusinessCommon.ShowMessage(LanguageManager.GetLanguage("", "", "没有读取到数据，数据第一行必须是字段名称，请检查！"), "");
                       return bResult;
                   }
                   if (dtImport.Rows.Count == 0)
                   {
                       BusinessCommon.ShowMessage(LanguageManager.GetLanguage("", "", "没有数据导入，请检查！"), "");
                       return bResult;
                   }

                   //设置进度条的最大值
                   frmWaiting.ProgressBarLength = dtImport.Rows.Count;

                   // The error table copies the file's columns and adds 错误信息, so FormImportError
                   // can show each rejected row with its reason.
                   DataTable dtErrorImport = dtImport.Clone();
                   dtErrorImport.Columns.Add("错误信息", typeof(string));

                   //获取所有的电商渠道信息
                   DataTable customers = KS2_Customer.GetRightCustomerByPlatform(GlobalObject.UserID,(int)GlobalObject.KingshopVersion, false).Result.Tables[0];


                   // These flags record whether the optional columns exist, so the merge loop
                   // reads them only when present.
                   bool isSendAdd = false;
                   bool isGroupTotal = false;
                   bool isGroupSendQuantity = false;
                   //验证EXCEL的格式
                   if (dtImport.Columns.Contains("是否叠加赠送")) isSendAdd = true;
                   if (dtImport.Columns.Contains("赠品数量")) isGroupTotal = true;
                   if (dtImport.Columns.Contains("已赠数量")) isGroupSendQuantity = true;
                   // line counts data rows from 1, so 第1行 in a message is the first row under the
                   // header.
                   int line = 0;
                   foreach (DataRow dr in dtImport.Rows)
                   {
                       line++;//行数
                       frmWaiting.SetProgressValue();//增加一次进度
                       // These eight columns must exist in the file, since indexing a missing
                       // column throws.
                       string type = dr["赠送类型"].ToString();
                       string buybarcode = dr["原货品条形码"].ToString();
                       string amount = dr["金额"].ToString();
                       string sendQuantity = dr["数量"].ToString();
                       string sendBarcode = dr["赠品条形码"].ToString();
                       string kscustomer = dr["电商渠道编号"].ToString();
                       string strStartdate = dr["开始时间"].ToString();
                       string strEnddate = dr["结束时间"].ToString();
                       string strGroup = dtImport.Columns.Contains("组号") ? dr["组号"].ToString().Trim() : "";
                       
                       // Format errors stop at the first bad row with a message; only the channel
                       // existence check collects rows in dtErrorImport and lets the loop go on.
                       if (type != "买就送" && type != "满就送" && type != "买N送N" && type!="全店买就送")
                       {
                           BusinessCommon.ShowMessage("第" + line.ToString() + "行赠送类型列格式错误", "错误");
                           return bResult;
                       }
                       else if (type == "买就送" || type == "买N送N")
                       {
                           //类型为买就送或买N送N 且原货品或赠送货品条码为空＝》错误信息；
                           if (buybarcode == "" || sendBarcode == "" )
                           {
                               BusinessCommon.ShowMessage("第" + line.ToString() + "行原货品或赠送货品列为空", "错误");
                               return bResult;
                           }

                            //类型为买就送 且组号为空＝》错误信息；
                           if(type == "买就送"){
                                if (strGroup == "")
                                {
                                    BusinessCommon.ShowMessage("第" + line.ToString() + "行组号列为空", "错误");
                                    return bResult;
                                }
                           }
                            
                       }
                       else if (type == "满就送")
                       {
                           //类型为满就送 且金额不大于0＝》错误信息；
                           decimal amountValue;
                           // A failed TryParse leaves 0, so blank or non-numeric text fails the
                           // same test as zero or a negative value; for example 'abc' and '-5' are
                           // both rejected while 0.01 passes.
                           decimal.TryParse(amount, out amountValue);
                           if (!(amountValue > 0))
                           {
                               BusinessCommon.ShowMessage("第" + line.ToString() + "行金额列小于0", "错误");
                               return bResult;
                           }
                       }
                       //电商渠道为空＝》错误信息；
                       if (kscustomer == "")
                       {
                           BusinessCommon.ShowMessage("第" + line.ToString() + "行电商渠道编号为空 \n", "错误");
                                return bResult;
                       }
                       #region 判断是否存在
                       //判断电商渠道编号
                       if (customers.Select("KSCustomer_ID='" + kscustomer + "'").Length == 0)
                           AddErrorRow(dtErrorImport, dr, "电商渠道不存在或者已停用");
                       #endregion

                   }

                   // Any error row shows the error list and leaves bResult false, so nothing is
                   // merged.
                   if (dtErrorImport.Rows.Count > 0)
                   {
                       FormImportError frmError = new FormImportError(dtErrorImport);
                       frmError.ShowDialog();
                       frmError.Dispose();
                   }
                   else//数据正确
                   {
                       foreach (DataRow dr in dtImport.Rows)
                       {             
                           
                           int groupSendQuantity = 0;
                           int groupTotal = 0;
                           string groupSend = "";
                           // 组号 is an optional column; without it every row gets an empty group.
                           string strGroup = dtImport.Columns.Contains("组号") ? dr["组号"].ToString().Trim() : "";

                           // 赠品数量 and 已赠数量 are optional columns; the flags set before the loop say
                           // whether the sheet has them. A blank or non-numeric cell gives 0.
                           if (isGroupTotal)
                           {
                               int.TryParse(dr["赠品数量"].ToString(), out groupTotal);
                           }
                           if (isGroupSendQuantity)
                           {
                               int.TryParse(dr["已赠数量"].ToString(), out groupSendQuantity);
                           }

                           // The stacking flag text is upper-cased, and a blank value or missing
                           // column becomes FALSE before ConvertToBool turns it into a boolean.
                           if (isSendAdd)
                           {
                               groupSend = dr["是否叠加赠送"].ToString().ToUpper();
                               if (groupSend == "")
                               {
                                   groupSend = "FALSE";
                               }
                           }
                           else
                           {
                               groupSend = "FALSE";
                           }

                           string amount = dr["金额"].ToString();
                           string sendQuantity = dr["数量"].ToString();
                           // Blank amount and count become 0 so the Select expression and
                           // Convert.ToDecimal get a number; non-numeric text makes
                           // Convert.ToDecimal throw.
                           if (amount == "") amount = "0";
                           if(sendQuantity=="") sendQuantity="0";
                           bool isSendAddTemp = ConvertService.ConvertToBool(groupSend);
                           // A row of _DsMain equal to the file row on all nine fields, with null
                           // BuyBarcode and GroupName compared as empty, is updated in place,
                           // including GroupTotal, GroupSentQuantity and IsGroupSendAdd; otherwise
                           // a new row is appended. Amount and count enter the expression unquoted
                           // as numbers, all other values as quoted text.
                           if (_DsMain.Select(string.Format("[Type] = '{0}' AND ISNULL(BuyBarcode, '') = '{1}' AND PaymentAmount= {2} AND SendQuantity = {3} AND SendBarcode = '{4}' AND KSCustomer_ID = '{5}' AND StartDate = '{6}' AND  EndDate = '{7}' AND ISNULL(GroupName, '') = '{8}'", dr["赠送类型"].ToString(), dr["原货品条形码"].ToString(), amount, sendQuantity, dr["赠品条形码"].ToString(), dr["电商渠道编号"].ToString(), dr["开始时间"].ToString(), dr["结束时间"].ToString(), strGroup)).Length != 0)
                           {
                               DataRow drold = _DsMain.Select(string.Format("[Type] = '{0}' AND ISNULL(BuyBarcode, '') = '{1}' AND PaymentAmount= {2} AND SendQuantity = {3} AND SendBarcode = '{4}' AND KSCustomer_ID = '{5}' AND StartDate = '{6}' AND  EndDate = '{7}' AND ISNULL(GroupName, '') = '{8}'", dr["赠送类型"].ToString(), dr["原货品条形码"].ToString(), amount, sendQuantity, dr["赠品条形码"].ToString(), dr["电商渠道编号"].ToString(), dr["开始时间"].ToString(), dr["结束时间"].ToString(), strGroup))[0];
                               drold["Type"] = dr["赠送类型"];
                               drold["BuyBarcode"] = dr["原货品条形码"];
                               drold["PaymentAmount"] = Convert.ToDecimal(amount);//金额
                               drold["SendQuantity"] = Convert.ToDecimal(sendQuantity);//数量
                               drold["SendBarcode"] = dr["赠品条形码"];
                               drold["KSCustomer_ID"] = dr["电商渠道编号"];
                               drold["StartDate"] = dr["开始时间"];
                               drold["EndDate"] = dr["结束时间"];
                               drold["GroupName"] = strGroup;
                               drold["IsGroupSendAdd"] = isSendAddTemp;
                               drold["GroupTotal"] = groupTotal;
                               drold["GroupSentQuantity"] = groupSendQuantity;

                           }
                           else
                           {
                               // New rows go into _DsMain in the Added state, and the caller then
                               // saves the whole table.
                               DataRow drnew = _DsMain.NewRow();
                               drnew["Type"] = dr["赠送类型"];
                               drnew["BuyBarcode"] = dr["原货品条形码"];
                               drnew["PaymentAmount"] = Convert.ToDecimal(amount);//金额
                               drnew["SendQuantity"] = Convert.ToDecimal(sendQuantity);//数量
                               drnew["SendBarcode"] = dr["赠品条形码"];
                               drnew["KSCustomer_ID"] = dr["电商渠道编号"];
                               drnew["StartDate"] = dr["开始时间"];
                               drnew["EndDate"] = dr["结束时间"];
                               drnew["GroupName"] = strGroup;
                               drnew["IsGroupSendAdd"] = isSendAddTemp;
                               drnew["GroupTotal"] = groupTotal;
                               drnew["GroupSentQuantity"] = groupSendQuantity;
                               _DsMain.Rows.Add(drnew);
                           } 
                       }
                       // Reached only when no row was rejected and every row was merged.
                       bResult = true;
                   }
               }
               finally
               {
                   if (frmWaiting != null)
                   {
                       frmWaiting.Close();
                   }
               }
               return bResult;
           }

           /// <summary>
           /// Copies a rejected file row into the error table by column position and adds the
           /// reason; this relies on the error table being a Clone of the file table, so the first
           /// columns line up and 错误信息 sits last.
           /// </summary>
           private void AddErrorRow(DataTable ErrorTable, DataRow ErrorRow, string ErrorString)
           {
               DataRow dr = ErrorTable.NewRow();
               ErrorTable.Rows.Add(dr);//增加新行。
               for (int i = 0; i < ErrorRow.Table.Columns.Count; i++)
               {
                   dr[i] = ErrorRow[i];
               }
               dr["错误信息"] = ErrorString;
           }

           #endregion

           #region BLL

           //查询数据
           private DataSet GetFilter()
           {
               // Builds the filter DataSet that Find receives: group, bought and gift barcode
               // filters are always added even when blank, while type and the four date bounds are
               // added only when set.
               DataSet ds = BusinessCommon.GetFilterDataSet();
               DataTable dtFix = ds.Tables[0];
               if (ConvertService.ConvertToString(cmbType.EditValue) != "全部")
               {
                   BusinessCommon.AddFilter("type", ConvertService.ConvertToString(cmbType.EditValue), 1, dtFix);
               }
               BusinessCommon.AddFilter("groupname", txtGroupName.Text.Trim(), 1, dtFix);
               // Each date bound is sent only when its editor shows text, and the DateTime sent
               // keeps the time of day entered with the 'G' mask.
               if (StartDateBegin.Text != "")
               {
                   BusinessCommon.AddFilter("startdatebegin", StartDateBegin.DateTime, 1, dtFix);
               }
               if (StartDateEnd.Text != "")
               {
                   BusinessCommon.AddFilter("startdateend", StartDateEnd.DateTime, 1, dtFix);
               }
               if (EndDateBegin.Text != "")
               {
                   BusinessCommon.AddFilter("enddatebegin", EndDateBegin.DateTime, 1, dtFix);
               }
               if (EndDateEnd.Text != "")
               {
                   BusinessCommon.AddFilter("enddateend", EndDateEnd.DateTime, 1, dtFix);
               }
               BusinessCommon.AddFilter("buybarcode", txtBuyBarcode.Text.Trim(), 1, dtFix);
               BusinessCommon.AddFilter("sendbarcode", txtSendBarcode.Text.Trim(), 1, dtFix);

               return ds;
           }
           #endregion

        private void btnEdit_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Enters edit mode; setControlState makes the grid editable only when the user also
            // has Modify.
            setControlState(true);
        }

        private void setControlState(bool isEnable)
        {
            // The edit-mode controls (priority radio, grid editing, save, cancel, priority save)
            // and the browse-mode controls (delete, query, import, export, template, query panel)
            // always take opposite states, so the form is in exactly one mode.
            this.radioGroup1.Enabled = isEnable;
            this.gvSalesPromotion.OptionsBehavior.Editable = isEnable && AccessRightManager.IsHaveRight("KS_SalesPromotion", "Modify");

            this.btnSaveOption.Enabled = isEnable;
            this.btnSave.Enabled = isEnable;
            this.btnCancel.Enabled = isEnable;
            this.btnDelete.Enabled = !isEnable && AccessRightManager.IsHaveRight("KS_SalesPromotion", "DeleteRec");
            this.btnRefresh.Enabled = !isEnable;
            this.btnImport.Enabled = !isEnable;
            this.btnExport.Enabled = !isEnable;
            this.btnXiaZai.Enabled = !isEnable;
            // Disabling the query panel keeps the query fields fixed until the edits are saved or
            // cancelled.
            this.tableLayoutPanel2.Enabled = !isEnable;
        }

        private void btnCancel_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Cancel discards grid edits by reloading from the server, then resets the priority
            // radio with the same lookup as Load: the last item whose description equals the
            // stored text, else index 0.
            setControlState(false);

            GetRefreshData();

            string lv = KS2_Commons.GetOptionsData("KS2_GoodsLevelSetting");

            int id = 0;
            for (int i = 0; i < radioGroup1.Properties.Items.Count; i++)
            {
                if (radioGroup1.Properties.Items[i].Description == lv)
                {
                    id = i;
                }
            }
        
            radioGroup1.SelectedIndex = id;
        }

		#region 窗体设计器生成代码
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Disposing the container also releases the bar manager and image list created with
			// it.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

        #region 自动生成组件
        /// <summary>
        /// Builds a toolbar of ten buttons over a three-row panel holding the query fields (81 px),
        /// the priority radio (78 px) and the grid in the remaining space. The grid's focused-row,
        /// KeyDown and InitNewRow handlers are wired here, while the data source and type combo
        /// handlers are attached in Load. AllowAddRows starts False here and Load only ever sets it
        /// False, and the radio items carry values 3, 0, 1, 2, though the code reads only their
        /// descriptions.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSalesPromotion));
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.bar1 = new DevExpress.XtraBars.Bar();
            this.btnRefresh = new DevExpress.XtraBars.BarButtonItem();
            this.btnEdit = new DevExpress.XtraBars.BarButtonItem();
            this.btnSave = new DevExpress.XtraBars.BarButtonItem();
            this.btnDelete = new DevExpress.XtraBars.BarButtonItem();
            this.btnCancel = new DevExpress.XtraBars.BarButtonItem();
            this.btnExport = new DevExpress.XtraBars.BarButtonItem();
            this.btnImport = new DevExpress.XtraBars.BarButtonItem();
            this.btnSaveOption = new DevExpress.XtraBars.BarButtonItem();
            this.btnClose = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.btnXiaZai = new DevExpress.XtraBars.BarButtonItem();
            this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
            this.dgSalesPromotion = new Torvoza.Controls.DevGridControl();
            this.gvSalesPromotion = new Torvoza.Controls.DevGridView();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.radioGroup1 = new DevExpress.XtraEditors.RadioGroup();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.groupControl3 = new DevExpress.XtraEditors.GroupControl();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.EndDateEnd = new DevExpress.XtraEditors.DateEdit();
            this.label1 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.cmbType = new DevExpress.XtraEditors.ComboBoxEdit();
            this.EndDateBegin = new DevExpress.XtraEditors.DateEdit();
            this.StartDateEnd = new DevExpress.XtraEditors.DateEdit();
            this.label4 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.txtGroupName = new DevExpress.XtraEditors.TextEdit();
            this.StartDateBegin = new DevExpress.XtraEditors.DateEdit();
            this.label8 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.txtBuyBarcode = new DevExpress.XtraEditors.TextEdit();
            this.txtSendBarcode = new DevExpress.XtraEditors.TextEdit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
            this.groupControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgSalesPromotion)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvSalesPromotion)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radioGroup1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl3)).BeginInit();
            this.groupControl3.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.EndDateEnd.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.EndDateEnd.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.EndDateBegin.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.EndDateBegin.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.StartDateEnd.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.StartDateEnd.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtGroupName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.StartDateBegin.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.StartDateBegin.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtBuyBarcode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSendBarcode.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // barManager1
            // 
            this.barManager1.AllowShowToolbarsPopup = false;
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar1});
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Images = this.imageList1;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.btnRefresh,
            this.btnSave,
            this.btnDelete,
            this.btnExport,
            this.btnImport,
            this.btnSaveOption,
            this.btnXiaZai,
            this.btnClose,
            this.btnEdit,
            this.btnCancel});
            this.barManager1.MaxItemId = 10;
            // 
            // bar1
            // 
            this.bar1.BarName = "Tools";
            this.bar1.DockCol = 0;
            this.bar1.DockRow = 0;
            this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.btnRefresh),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.btnEdit, "", true, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.btnSave),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.btnDelete),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.btnCancel),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.btnExport, "", true, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.btnImport),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.btnXiaZai),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.btnSaveOption, "", true, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.btnClose, "", true, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu)});
            this.bar1.OptionsBar.AllowQuickCustomization = false;
            this.bar1.OptionsBar.DrawDragBorder = false;
            this.bar1.Text = "Tools";
            // 
            // btnRefresh
            // 
            this.btnRefresh.Caption = "查询";
            this.btnRefresh.Id = 0;
            this.btnRefresh.ImageIndex = 0;
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnRefresh_ItemClick);
            // 
            // btnEdit
            // 
            this.btnEdit.Caption = "修改";
            this.btnEdit.Id = 8;
            this.btnEdit.ImageIndex = 1;
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnEdit_ItemClick);
            // 
            // btnSave
            // 
            this.btnSave.Caption = "保存";
            this.btnSave.Id = 1;
            this.btnSave.ImageIndex = 2;
            this.btnSave.Name = "btnSave";
            this.btnSave.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnSave_ItemClick);
            // 
            // btnDelete
            // 
            this.btnDelete.Caption = "删除";
            this.btnDelete.Id = 2;
            this.btnDelete.ImageIndex = 4;
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnDelete_ItemClick);
            // 
            // btnCancel
            // 
            this.btnCancel.Caption = "取消";
            this.btnCancel.Id = 9;
            this.btnCancel.ImageIndex = 3;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnCancel_ItemClick);
            // 
            // btnExport
            // 
            this.btnExport.Caption = "导出";
            this.btnExport.Id = 3;
            this.btnExport.ImageIndex = 5;
            this.btnExport.Name = "btnExport";
            this.btnExport.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnExport_ItemClick);
            // 
            // btnImport
            // 
            this.btnImport.Caption = "导入";
            this.btnImport.Id = 4;
            this.btnImport.ImageIndex = 6;
            this.btnImport.Name = "btnImport";
            this.btnImport.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnImport_ItemClick);
            // 
            // btnSaveOption
            // 
            this.btnSaveOption.Caption = "优先级配置";
            this.btnSaveOption.Id = 5;
            this.btnSaveOption.ImageIndex = 9;
            this.btnSaveOption.Name = "btnSaveOption";
            this.btnSaveOption.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnSaveOption_ItemClick);
            // 
            // btnClose
            // 
            this.btnClose.Caption = "关闭";
            this.btnClose.Id = 7;
            this.btnClose.ImageIndex = 10;
            this.btnClose.Name = "btnClose";
            this.btnClose.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnClose_ItemClick);
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Size = new System.Drawing.Size(859, 31);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 545);
            this.barDockControlBottom.Size = new System.Drawing.Size(859, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 31);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 514);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(859, 31);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 514);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "Query");
            this.imageList1.Images.SetKeyName(1, "Edit");
            this.imageList1.Images.SetKeyName(2, "Save");
            this.imageList1.Images.SetKeyName(3, "Undo");
            this.imageList1.Images.SetKeyName(4, "Delete");
            this.imageList1.Images.SetKeyName(5, "Export");
            this.imageList1.Images.SetKeyName(6, "Import");
            this.imageList1.Images.SetKeyName(7, "ImportData");
            this.imageList1.Images.SetKeyName(8, "Download");
            this.imageList1.Images.SetKeyName(9, "ListNumbers");
            this.imageList1.Images.SetKeyName(10, "Close");
            // 
            // btnXiaZai
            // 
            this.btnXiaZai.Caption = "下载模板";
            this.btnXiaZai.Id = 6;
            this.btnXiaZai.ImageIndex = 8;
            this.btnXiaZai.Name = "btnXiaZai";
            this.btnXiaZai.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnXiaZai_ItemClick);
            // 
            // groupControl2
            // 
            this.groupControl2.Controls.Add(this.dgSalesPromotion);
            this.groupControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupControl2.Location = new System.Drawing.Point(3, 162);
            this.groupControl2.Name = "groupControl2";
            this.groupControl2.Size = new System.Drawing.Size(853, 349);
            this.groupControl2.TabIndex = 10;
            this.groupControl2.Text = "配置信息设置";
            // 
            // dgSalesPromotion
            // 
            this.dgSalesPromotion.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgSalesPromotion.Location = new System.Drawing.Point(2, 22);
            this.dgSalesPromotion.MainView = this.gvSalesPromotion;
            this.dgSalesPromotion.MenuManager = this.barManager1;
            this.dgSalesPromotion.Name = "dgSalesPromotion";
            this.dgSalesPromotion.Size = new System.Drawing.Size(849, 325);
            this.dgSalesPromotion.TabIndex = 0;
            this.dgSalesPromotion.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvSalesPromotion});
            // 
            // gvSalesPromotion
            // 
            this.gvSalesPromotion.AllowAddRow = true;
            this.gvSalesPromotion.AllowDeleteRow = false;
            this.gvSalesPromotion.AllowSetEditColumnColor = false;
            this.gvSalesPromotion.DisplayZeros = false;
            this.gvSalesPromotion.GridControl = this.dgSalesPromotion;
            this.gvSalesPromotion.Name = "gvSalesPromotion";
            this.gvSalesPromotion.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.gvSalesPromotion.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.gvSalesPromotion.OptionsNavigation.EnterMoveNextColumn = true;
            this.gvSalesPromotion.OptionsSelection.InvertSelection = true;
            this.gvSalesPromotion.OptionsView.ShowFooter = true;
            this.gvSalesPromotion.OptionsView.ShowGroupPanel = false;
            this.gvSalesPromotion.ShowDeleteMessage = true;
            this.gvSalesPromotion.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gvSalesPromotion_FocusedRowChanged);
            this.gvSalesPromotion.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gvSalesPromotion_KeyDown);
            this.gvSalesPromotion.InitNewRow += new DevExpress.XtraGrid.Views.Grid.InitNewRowEventHandler(this.gvSalesPromotion_InitNewRow);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.groupControl1, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.groupControl2, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.groupControl3, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 31);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 81F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 78F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(859, 514);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // groupControl1
            // 
            this.groupControl1.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.groupControl1.Appearance.Options.UseBackColor = true;
            this.groupControl1.Controls.Add(this.radioGroup1);
            this.groupControl1.Controls.Add(this.labelControl1);
            this.groupControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupControl1.Location = new System.Drawing.Point(3, 84);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(853, 72);
            this.groupControl1.TabIndex = 5;
            this.groupControl1.Text = "优先级设置";
            // 
            // radioGroup1
            // 
            this.radioGroup1.EditValue = "0";
            this.radioGroup1.Location = new System.Drawing.Point(68, 31);
            this.radioGroup1.MenuManager = this.barManager1;
            this.radioGroup1.Name = "radioGroup1";
            this.radioGroup1.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.radioGroup1.Properties.Appearance.Options.UseBackColor = true;
            this.radioGroup1.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem("3", "买N送N"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem("0", "买就送"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem("1", "满就送"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem("2", "叠加赠送")});
            this.radioGroup1.Size = new System.Drawing.Size(384, 33);
            this.radioGroup1.TabIndex = 1;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(26, 40);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(36, 14);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "优先级";
            // 
            // groupControl3
            // 
            this.groupControl3.Controls.Add(this.tableLayoutPanel2);
            this.groupControl3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupControl3.Location = new System.Drawing.Point(3, 3);
            this.groupControl3.Name = "groupControl3";
            this.groupControl3.Size = new System.Drawing.Size(853, 75);
            this.groupControl3.TabIndex = 0;
            this.groupControl3.Text = "查询条件";
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 8;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel2.Controls.Add(this.EndDateEnd, 7, 1);
            this.tableLayoutPanel2.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.label5, 6, 1);
            this.tableLayoutPanel2.Controls.Add(this.cmbType, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.EndDateBegin, 5, 1);
            this.tableLayoutPanel2.Controls.Add(this.StartDateEnd, 7, 0);
            this.tableLayoutPanel2.Controls.Add(this.label4, 6, 0);
            this.tableLayoutPanel2.Controls.Add(this.label2, 2, 0);
            this.tableLayoutPanel2.Controls.Add(this.txtGroupName, 3, 0);
            this.tableLayoutPanel2.Controls.Add(this.StartDateBegin, 5, 0);
            this.tableLayoutPanel2.Controls.Add(this.label8, 4, 0);
            this.tableLayoutPanel2.Controls.Add(this.label3, 4, 1);
            this.tableLayoutPanel2.Controls.Add(this.label6, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.label7, 2, 1);
            this.tableLayoutPanel2.Controls.Add(this.txtBuyBarcode, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this.txtSendBarcode, 3, 1);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(2, 22);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 2;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(849, 51);
            this.tableLayoutPanel2.TabIndex = 2;
            // 
            // EndDateEnd
            // 
            this.EndDateEnd.Dock = System.Windows.Forms.DockStyle.Fill;
            this.EndDateEnd.EditValue = null;
            this.EndDateEnd.Location = new System.Drawing.Point(712, 28);
            this.EndDateEnd.MenuManager = this.barManager1;
            this.EndDateEnd.Name = "EndDateEnd";
            this.EndDateEnd.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.EndDateEnd.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.EndDateEnd.Size = new System.Drawing.Size(134, 20);
            this.EndDateEnd.TabIndex = 11;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.Location = new System.Drawing.Point(3, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(55, 25);
            this.label1.TabIndex = 0;
            this.label1.Text = "赠送类型";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label5.Location = new System.Drawing.Point(627, 25);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(79, 26);
            this.label5.TabIndex = 10;
            this.label5.Text = "失效结束时间";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cmbType
            // 
            this.cmbType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cmbType.Location = new System.Drawing.Point(64, 3);
            this.cmbType.MenuManager = this.barManager1;
            this.cmbType.Name = "cmbType";
            this.cmbType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbType.Size = new System.Drawing.Size(133, 20);
            this.cmbType.TabIndex = 4;
            // 
            // EndDateBegin
            // 
            this.EndDateBegin.Dock = System.Windows.Forms.DockStyle.Fill;
            this.EndDateBegin.EditValue = null;
            this.EndDateBegin.Location = new System.Drawing.Point(488, 28);
            this.EndDateBegin.MenuManager = this.barManager1;
            this.EndDateBegin.Name = "EndDateBegin";
            this.EndDateBegin.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.EndDateBegin.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.EndDateBegin.Size = new System.Drawing.Size(133, 20);
            this.EndDateBegin.TabIndex = 9;
            // 
            // StartDateEnd
            // 
            this.StartDateEnd.Dock = System.Windows.Forms.DockStyle.Fill;
            this.StartDateEnd.EditValue = null;
            this.StartDateEnd.Location = new System.Drawing.Point(712, 3);
            this.StartDateEnd.MenuManager = this.barManager1;
            this.StartDateEnd.Name = "StartDateEnd";
            this.StartDateEnd.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.StartDateEnd.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.StartDateEnd.Size = new System.Drawing.Size(134, 20);
            this.StartDateEnd.TabIndex = 7;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label4.Location = new System.Drawing.Point(627, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(79, 25);
            this.label4.TabIndex = 3;
            this.label4.Text = "生效结束时间";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label2.Location = new System.Drawing.Point(203, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(55, 25);
            this.label2.TabIndex = 1;
            this.label2.Text = "组号";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtGroupName
            // 
            this.txtGroupName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtGroupName.Location = new System.Drawing.Point(264, 3);
            this.txtGroupName.MenuManager = this.barManager1;
            this.txtGroupName.Name = "txtGroupName";
            this.txtGroupName.Size = new System.Drawing.Size(133, 20);
            this.txtGroupName.TabIndex = 5;
            // 
            // StartDateBegin
            // 
            this.StartDateBegin.Dock = System.Windows.Forms.DockStyle.Fill;
            this.StartDateBegin.EditValue = null;
            this.StartDateBegin.Location = new System.Drawing.Point(488, 3);
            this.StartDateBegin.MenuManager = this.barManager1;
            this.StartDateBegin.Name = "StartDateBegin";
            this.StartDateBegin.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.StartDateBegin.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.StartDateBegin.Size = new System.Drawing.Size(133, 20);
            this.StartDateBegin.TabIndex = 6;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label8.Location = new System.Drawing.Point(403, 0);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(79, 25);
            this.label8.TabIndex = 2;
            this.label8.Text = "生效开始时间";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label3.Location = new System.Drawing.Point(403, 25);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(79, 26);
            this.label3.TabIndex = 8;
            this.label3.Text = "失效开始时间";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label6.Location = new System.Drawing.Point(3, 25);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(55, 26);
            this.label6.TabIndex = 12;
            this.label6.Text = "原条形码";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label7.Location = new System.Drawing.Point(203, 25);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(55, 26);
            this.label7.TabIndex = 13;
            this.label7.Text = "赠条形码";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtBuyBarcode
            // 
            this.txtBuyBarcode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtBuyBarcode.Location = new System.Drawing.Point(64, 28);
            this.txtBuyBarcode.MenuManager = this.barManager1;
            this.txtBuyBarcode.Name = "txtBuyBarcode";
            this.txtBuyBarcode.Size = new System.Drawing.Size(133, 20);
            this.txtBuyBarcode.TabIndex = 14;
            // 
            // txtSendBarcode
            // 
            this.txtSendBarcode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtSendBarcode.Location = new System.Drawing.Point(264, 28);
            this.txtSendBarcode.MenuManager = this.barManager1;
            this.txtSendBarcode.Name = "txtSendBarcode";
            this.txtSendBarcode.Size = new System.Drawing.Size(133, 20);
            this.txtSendBarcode.TabIndex = 15;
            // 
            // frmSalesPromotion
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(859, 545);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "frmSalesPromotion";
            this.Text = "促销配置";
            this.Load += new System.EventHandler(this.frmSalesPromotion_Load);
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
            this.groupControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgSalesPromotion)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvSalesPromotion)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.groupControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radioGroup1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl3)).EndInit();
            this.groupControl3.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.EndDateEnd.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.EndDateEnd.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.EndDateBegin.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.EndDateBegin.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.StartDateEnd.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.StartDateEnd.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtGroupName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.StartDateBegin.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.StartDateBegin.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtBuyBarcode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSendBarcode.Properties)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

    }
}
