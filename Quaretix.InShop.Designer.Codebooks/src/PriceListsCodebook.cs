/*
 * Loads price lists into a sorted collection and presents them in a codebook grid, with a separate
 * variant that shows only one supplier's price lists. PrepareData fills DataCollection and then
 * checks the loaded count against a licence limit. The grid handlers read from that same
 * collection: CellValueNeeded supplies cell text and PaintCellBitmap supplies the icon.
 * GetMasterEditFormForEdit opens edit forms that share the same collection.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Drawing.Design;
using System.ComponentModel;

using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Designer.Codebooks
{
	/// <summary>
	/// Prevadece udrzuje cenik
	/// </summary>
	public class PriceListsCodebook : BaseCodebook
	{
		#region Constants
		/// <summary>
		/// Passed to Activator.CreateInstance once per new edit form, so each form gets its own
		/// user control instance.
		/// </summary>
		private System.Type CLIENT_USER_CONTROL_TYPE = typeof(PriceListsCodebookEdit);
		#endregion

		#region constructors ......................................................
		public PriceListsCodebook()
		{
		}
		#endregion

		/// <summary>
		/// In Edit mode, a form already open for the item's primary key is restored and brought to
		/// the front, and null is returned, so callers must treat null as "no new form". Otherwise
		/// a new form is built on this codebook's DataCollection.
		/// </summary>
		public override MasterEditForm GetMasterEditFormForEdit(Modules.EditorModes editorMode, int index)
		{

			if (editorMode == EditorModes.Edit) {
				MasterEditForm openedForm = GetOpenedMasterForm(((BaseBusinessObject)DataCollection[index]).PrimaryKey);
				if (openedForm != null) {
					// activate window
					if (openedForm.WindowState == FormWindowState.Minimized) openedForm.WindowState = FormWindowState.Normal;
					openedForm.Activate();
					return null;
				}
			}
			MasterEditForm masterEditForm = new MasterEditForm(this.GetType().Name, this.Infrastructure, this.Infrastructure.InterModuleMethodInvoker, editorMode);
			masterEditForm.Codebook = this;
			masterEditForm.DataCollection = this.DataCollection;
			// Add mode leaves Index unset because the new item has no position in the collection
			// yet.
			if (editorMode != EditorModes.Add) masterEditForm.Index = index;

			// Create user control
			masterEditForm.ClientUserControl = (System.Windows.Forms.UserControl)Activator.CreateInstance(CLIENT_USER_CONTROL_TYPE);

			return masterEditForm;
		}

		protected void AddProperty()
		{

		}


		public override void DeleteItem()
		{
			// Delegates to the base overload, passing text from the language manager.
			DeleteItem(Infrastructure.LanguageManager.GetString(368));
		}

		#region PrepareGUI
		public override void PrepareGUI()
		{
			base.PrepareGUI();
			this.HeaderText = Infrastructure.LanguageManager.GetString(365);
			this.InfoPanelPosition = InfoPanelPositionEnum.RIGHT;

			// PaintCellBitmap refers to images in this list by index, using 0 for the name column.
			this.ImageList.Images.Add(Quaretix.InShop.Designer.Codebooks.Properties.Resources.kostka);

		}
		#endregion

		#region PrepareData............
		public override void PrepareData()
		{
			try {
				// The collection must be assigned before CheckRestrictions, which reads its Count.
				// If GetPriceLists throws, the exception is logged and the previous collection
				// stays in place.
				this.DataCollection = new SortedCollection(Infrastructure.BusinessCore.GetPriceLists());

				CheckRestrictions();
			}
			catch (System.Exception exc) {
				ProtocolSender.Instance.LogException(exc, Infrastructure);
			}
		}



		#endregion

		#region WindowCaption
		public override String ModalWindowCaption
		{
			get
			{
				// With no Infrastructure there is no language manager, so an empty caption is
				// returned.
				if (this.Infrastructure != null) {
					return Infrastructure.LanguageManager.GetString(366);
				}
				return String.Empty;
			}
		}


		#endregion

		#region InitializeComponent


		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// PriceListsCodebook
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.Name = "PriceListsCodebook";
			this.ResumeLayout(false);

		}
		#endregion

		#region CheckRestrictions
		/// <summary>
		/// Applies only when restrictions loaded and the mode is not demo. Stops at the first
		/// "pricelist_count" entry. For example, 5 loaded price lists against a limit of 3 shows a
		/// dialog formatted with 5 and 3. It only informs the user and removes nothing.
		/// </summary>
		private void CheckRestrictions() {
			try {
				//otestovat jestli se nedostal na volnou verzi a nemá mít omezovak
				MSRestrictions.Instance.TryLoadData();
				if (MSRestrictions.Instance.IsDemo) {
					
				} else {
					//vybrat z restrikt listu pro pricelist_count
					if (MSRestrictions.Instance.Loaded && MSRestrictions.Instance.RestrictionProxyList != null) {
						foreach (MSRestrictionProxy item in MSRestrictions.Instance.RestrictionProxyList) {
							if (item.Key == "pricelist_count") {
								int realCount = this.DataCollection.Count;
								// A Value that cannot be cast to int throws, and the exception is
								// caught and logged below.
								int maxCount = (int)item.Value;
								if (realCount > maxCount) {
									string caption = this.Infrastructure.LanguageManager.GetString(GettextConstants.ApplicationTitle);
									string text = this.Infrastructure.LanguageManager.GetString(3792);
									text = String.Format(text, this.Infrastructure.LanguageManager.GetString(3795), realCount, maxCount, MSRestrictions.Instance.Licence, item.Licence);
									StandardHTMLDialog.Show(caption, text, MessageBoxButtons.OK, MessageBoxIcon.Information);
									
								}
								break;//break foreach
							}
						}
					}
				}
			} catch (Exception ex) {
				ProtocolSender.Instance.LogException(ex, Infrastructure);
			}

		}

		#endregion

		#region PaintCellBitmap
		protected override void PaintCellBitmap(object sender, PaintCellBitmapEventArgs e)
		{
			try {
				base.PaintCellBitmap(sender, e);

				// draw icon in normal state
				if (DataGrid.GridDefinition.Columns[e.GridViewCellPaintingEventArgs.ColumnIndex].Name.CompareTo("name") == 0) {
					e.ImageIndex = 0;
				}
			}
			catch (System.Exception exc) {
				ProtocolSender.Instance.LogException(exc, Infrastructure);
			}
		}
		#endregion

		#region CellValueNeeded
		protected override void CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
		{
			try {
				// Without a grid definition or columns, e.Value is left untouched.
				if (this.DataGrid != null && this.DataGrid.GridDefinition != null && this.DataGrid.GridDefinition.Columns.Count > 0) {
					GridColumn col = this.DataGrid.GridDefinition.Columns[e.ColumnIndex];
					// Matched case-insensitively. Shows the supplier's name, or null when the
					// price list has no supplier.
					if (col.Name.ToLower() == "supplier") {
						e.Value = (DataCollection[e.RowIndex] as PriceList).Supplier == null ? null : (DataCollection[e.RowIndex] as PriceList).Supplier.Name;
					}
					else {
						base.CellValueNeeded(sender, e);
					}
					// Leading spaces leave room for the icon drawn in the same cell.
					if (DataGrid.GridDefinition.Columns[e.ColumnIndex].Name.CompareTo("name") == 0) e.Value = "       " + e.Value;
				}
			} catch (System.Exception exc) {
				ProtocolSender.Instance.LogException(exc, Infrastructure);
			}
		}
		#endregion

	}


	/// <summary>
	/// Prevadece udrzuje cenik vázané k dodavateli
	/// </summary>
	[BaseClassType(typeof(PriceListsCodebook))]
	public class SupplierPriceListsCodebook : PriceListsCodebook
	{

		/// <summary>
		/// Must be set before PrepareData; while it is null, PrepareData clears DataCollection.
		/// </summary>
		private Supplier supplier;

		public Supplier Supplier
		{
			get { return supplier; }
			set { supplier = value; }
		}

		#region PrepareData............
		/// <summary>
		/// Uses the supplier's own PriceLists instead of the backend call, and runs no restriction
		/// check.
		/// </summary>
		public override void PrepareData()
		{
			if (supplier != null)
				this.DataCollection = new SortedCollection(supplier.PriceLists);
			else
				this.DataCollection = null;
		}

		#endregion

		#region WindowCaption
		public override String WindowCaption
		{
			get
			{
				if (this.Infrastructure != null) {
					// Inserts the supplier's name into the language string.
					return String.Format(Infrastructure.LanguageManager.GetString(375), supplier.Name);
				}
				return String.Empty;
			}
		}


		#endregion




	}
}
