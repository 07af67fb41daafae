/*
 * Builds the products module screen: a category tree docked left, the products codebook filling
 * the rest, and a product detail view created on first need inside the codebook's detail area.
 * Selecting a tree node sets the codebook header and reloads products when the level changes. Grid
 * selection changes or reload requests refresh the detail. Clicks on edit icons in the detail open
 * the matching codebook property editor. Construction reads InstanceInfo.Infrastructure, Invoker
 * and ModuleInstance, so these must be set before the control is created. Each handler logs
 * exceptions through ProtocolSender instead of letting them escape.
 */
using System;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Codebooks;

namespace Quaretix.InShop.Designer.Modules.Products
{
	/// <summary>
	/// Products module
	/// </summary>
	public partial class ModuleControl : UserControl
	{
		private Boolean _refreshRequired = false;

		private CategoryTreeViewControl categoryTreeViewControl;
		private ProductsCodebook productsCodebook;

		/// <summary>
		/// Stays null until the first ShowProductDetail call creates it, and is then reused for
		/// every later selection.
		/// </summary>
		private ProductFullDetail fullDetail;

		/// <summary>
		/// Constructor
		/// </summary>
		public ModuleControl()
		{
			// A failure here is only logged, so the control is still returned, possibly without
			// its tree or codebook.
			try
			{
				InitializeComponent();

				// Must follow InitializeComponent, because it adds children into
				// categoryControlPanel and categoryCodebookArea, which are created there.
				this.CreateComponents();
                ThemeColorManager.ThemeForm(this);
            }
			catch (Exception e)
			{
				ProtocolSender.Instance.LogException(e, InstanceInfo.Infrastructure);
			}
		}

		/// <summary>
		/// Products codebook reference
		/// </summary>
		public ProductsCodebook ProductsCodebook
		{
			get { return this.productsCodebook; }
		}

		/// <summary>
		/// Categories codebook reference
		/// </summary>
		public CategoryTreeViewControl CategoryTreeViewControl
		{
			get { return this.categoryTreeViewControl; }
		}

		/// <summary>
		/// Determine if data should be refreshed
		/// </summary>
		public Boolean RefreshRequired
		{
			get { return this._refreshRequired; }
			set { this._refreshRequired = value; }
		}

		/// <summary>
		/// Vytvori vsechny potrebne objekty
		/// </summary>
		private void CreateComponents()
		{
			try
			{
				this.categoryTreeViewControl = new CategoryTreeViewControl();
				categoryControlPanel.Controls.Add(this.categoryTreeViewControl);
				this.categoryTreeViewControl.Dock = DockStyle.Fill;

				// Both codebook events are routed to ShowProductDetail, so any grid selection
				// change or reload request refreshes the detail pane.
				productsCodebook = new ProductsCodebook();
				productsCodebook.OnGridSelectionChanged += new EventHandler(productsCodebook_OnGridSelectionChanged);
				productsCodebook.OnReloadDetailNeeded += new EventHandler<ProductsCodebook.ProductEventArgs>(productsCodebook_OnReloadDetailNeeded);

				// The codebook is given the tree reference before it is instantiated into
				// categoryCodebookArea.
				productsCodebook.CategoryTreeView = categoryTreeViewControl.CategoryTreeView;

				// The initial SourceLevel is whatever the tree has selected at this moment.
				// ShowProductDetail later places its detail control into the codebook's
				// DetailClientArea.
				CodebookHelper.InstantiateCodebook(categoryCodebookArea, true, productsCodebook, InstanceInfo.Infrastructure, InstanceInfo.Invoker,
					   new CodebookParameter("SourceLevel", categoryTreeViewControl.CategoryTreeView.GetSelectedLevel()),
					   new CodebookParameter("ShowDetailClientArea", true),
					   new CodebookParameter("ModuleID", InstanceInfo.ModuleInstance.ModuleUniqueID));

				// Tree events are subscribed only after productsCodebook exists, because both
				// handlers use it.
				this.categoryTreeViewControl.CategoryTreeView.AfterSelect += new TreeViewEventHandler(CategoryTreeView_AfterSelect);
				this.categoryTreeViewControl.CategoryTreeView.AfterLabelEdit += new NodeLabelEditEventHandler(CategoryTreeView_AfterLabelEdit);
			}
			catch (Exception e)
			{
				ProtocolSender.Instance.LogException(e, InstanceInfo.Infrastructure);
			}
		}

		private void productsCodebook_OnReloadDetailNeeded(object sender, ProductsCodebook.ProductEventArgs e)
		{
			try
			{
				ShowProductDetail();
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
			}
		}

		private void productsCodebook_OnGridSelectionChanged(object sender, EventArgs e)
		{
			try
			{
				ShowProductDetail();
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
			}
		}


		void CategoryTreeView_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
		{
			try
			{
				// A cancelled edit leaves the header unchanged. Otherwise the header takes the new
				// label text.
				if (!e.CancelEdit)
				{
					this.productsCodebook.HeaderText = e.Label;
				}
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
			}
		}

		void CategoryTreeView_AfterSelect(object sender, TreeViewEventArgs e)
		{
			// The previous cursor is saved here and restored in the finally block, even when
			// loading data fails.
			Cursor currCursor = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				try
				{
					Quaretix.InShop.BusinessLayer.Level selLevel = categoryTreeViewControl.CategoryTreeView.GetSelectedLevel();

					if (selLevel != null)
					{
						string levelName = string.Empty;
						// If reading Name throws, the name falls back to the default language's
						// level attributes. If those are missing, it falls back to a localized
						// text fetched by its numeric ID.
						try { levelName = selLevel.Name; }
						catch
						{
							Quaretix.InShop.BusinessLayer.LevelLangAttrs levelLangAttrs = selLevel.GetLevelLangAttrs(InstanceInfo.Infrastructure.DefaultLanguage.IDLanguage);
							if (levelLangAttrs != null)
							{
								levelName = levelLangAttrs.Name;
							}
							else
								levelName = InstanceInfo.Infrastructure.LanguageManager.GetString(505);
						}
						// The header is updated on every selection, even when the level is the
						// same and no reload follows.
						productsCodebook.HeaderText = levelName;


						// Data is reloaded only when the level actually changes or no
						// SourceLevel has been set yet.
						if (selLevel != null)
							if (productsCodebook.SourceLevel == null || productsCodebook.SourceLevel.PrimaryKey != selLevel.PrimaryKey)
							{
								// SourceLevel is assigned before PrepareData is called, so the
								// reload uses the newly selected level.
								productsCodebook.SourceLevel = selLevel;
								productsCodebook.PrepareData();
							}
					}
				}
				catch (Exception ex)
				{
					ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
				}
			}
			finally
			{
				Cursor.Current = currCursor;
			}
		}


		/// <summary>
		/// Creates the detail once, loading its customer settings and hooking its edit event before
		/// it is added and docked. On every call it shows the grid's selected object if that object
		/// is a Product. A null selection, or any other object type, hides the detail instead.
		/// </summary>
		private void ShowProductDetail()
		{
			try
			{
				if (fullDetail == null)
				{
					fullDetail = new ProductFullDetail();
					fullDetail.Infrastructure = InstanceInfo.Infrastructure;
                    fullDetail.EditProductProperty += new EventHandler(fullDetail_EditProductProperty);
                    fullDetail.LoadCustomerSetting();
                    productsCodebook.DetailClientArea.Controls.Add(fullDetail);  					
					fullDetail.Dock = DockStyle.Fill;
				}

				Quaretix.InShop.BusinessLayer.Product selectedProduct = productsCodebook.GetSelectedObject() as Quaretix.InShop.BusinessLayer.Product;
				if (selectedProduct != null)
				{
                    // aukroProvider is taken from the codebook again on each call, just before the
                    // product is shown.
                    fullDetail.aukroProvider = this.ProductsCodebook.AukroProvider;
					fullDetail.ShowProductInfo(selectedProduct);
					fullDetail.Visible = true;
				}
				else
					fullDetail.Visible = false;
			}
			catch (Exception e)
			{
				ProtocolSender.Instance.LogException(e, InstanceInfo.Infrastructure);
			}
		}
        
        /// <summary>
        /// Maps the name of the clicked PictureBox to an edit kind. The common-properties, flags
        /// and post icons all open EditCommon. Both description icons open EditDescription. An
        /// unknown name does nothing. A sender that is not a PictureBox causes an exception, which
        /// is caught and logged below.
        /// </summary>
        public void fullDetail_EditProductProperty(object sender, EventArgs e)
        {
            try
            {
                if ((sender as PictureBox).Name == "picEditCategories") productsCodebook.EditItemProperties(Quaretix.InShop.Designer.DesignerGlobalConstants.Constants.EnumEditItemProperty.EditCategories);
                if ((sender as PictureBox).Name == "picEditCommonProperties") productsCodebook.EditItemProperties(Quaretix.InShop.Designer.DesignerGlobalConstants.Constants.EnumEditItemProperty.EditCommon);
                if ((sender as PictureBox).Name == "picEditKeyWords") productsCodebook.EditItemProperties(Quaretix.InShop.Designer.DesignerGlobalConstants.Constants.EnumEditItemProperty.EditKeywords);
                if ((sender as PictureBox).Name == "picEditFlags") productsCodebook.EditItemProperties(Quaretix.InShop.Designer.DesignerGlobalConstants.Constants.EnumEditItemProperty.EditCommon);
                if ((sender as PictureBox).Name == "picEditProperties") productsCodebook.EditItemProperties(Quaretix.InShop.Designer.DesignerGlobalConstants.Constants.EnumEditItemProperty.EditProperties);
                if ((sender as PictureBox).Name == "picEditPost") productsCodebook.EditItemProperties(Quaretix.InShop.Designer.DesignerGlobalConstants.Constants.EnumEditItemProperty.EditCommon);
                if ((sender as PictureBox).Name == "picEditPrices") productsCodebook.EditItemProperties(Quaretix.InShop.Designer.DesignerGlobalConstants.Constants.EnumEditItemProperty.EditPrices);
                if ((sender as PictureBox).Name == "picEditRelations") productsCodebook.EditItemProperties(Quaretix.InShop.Designer.DesignerGlobalConstants.Constants.EnumEditItemProperty.EditRelations);
                if ((sender as PictureBox).Name == "picEditDescription") productsCodebook.EditItemProperties(Quaretix.InShop.Designer.DesignerGlobalConstants.Constants.EnumEditItemProperty.EditDescription);
                if ((sender as PictureBox).Name == "picEditLongDescription") productsCodebook.EditItemProperties(Quaretix.InShop.Designer.DesignerGlobalConstants.Constants.EnumEditItemProperty.EditDescription);
                if ((sender as PictureBox).Name == "picEditPictures") productsCodebook.EditItemProperties(Quaretix.InShop.Designer.DesignerGlobalConstants.Constants.EnumEditItemProperty.EditPictures);
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

		public void LoadSettings()
		{
		}

		/// <summary>
		/// The null checks let this run even after a partly failed construction. Tree node states
		/// are saved first, then the grid definition. If the first step throws, the second is
		/// skipped and the exception is logged.
		/// </summary>
		public void SaveSettings()
		{
			try
			{
				// save category state               
				if (categoryTreeViewControl != null && categoryTreeViewControl.CategoryTreeView != null)
					categoryTreeViewControl.CategoryTreeView.DoSaveNodeStates();

				// save grid settings
				if (productsCodebook != null && productsCodebook.DataGrid != null && productsCodebook.DataGrid.GridDefinition != null)
					productsCodebook.DataGrid.GridDefinition.SaveDefinition();
			}
			catch (Exception e)
			{
				ProtocolSender.Instance.LogException(e, InstanceInfo.Infrastructure);
			}
		}
	}
}
