/*
 * A Windows Forms control that shows a product's details in five collapsible areas: first line,
 * properties, prices, descriptions and picture. The constructor hooks double-click and
 * size-changed handlers onto the gradient header panels and builds minimize/maximize button pairs
 * docked at their right edge. Each Resize method switches its area between a remembered height and
 * a collapsed height taken from its header panel, swaps the visible button and stores the
 * collapsed flag per machine and user. LoadCustomerSetting reads those flags back and repeats the
 * switch for each area stored as minimized. Loading and saving do nothing until the Infrastructure
 * property has been given a non-null value.
 */
namespace Quaretix.InShop.Designer.Modules {
	using Quaretix.InShop.Modules.Aukro;
	using Quaretix.InShop.Designer.GUI.Components;
	using Quaretix.InShop.Designer.Codebooks;
	using System.ComponentModel;
	using System.Windows.Forms;
	using Quaretix.InShop.Designer;
	using System;
	using System.Data;
	using System.Drawing;

	public partial class ProductFullDetail : UserControl {

		//--------------------------------------------------------------------------
		#region Events
		
		public event EventHandler EditProductProperty {
			// Subscriptions are kept in the private editProductProperty delegate field with
			// ordinary delegate combine and remove rules, so removing a handler that was never
			// added leaves the field unchanged.
			add { editProductProperty += value; }
			remove { editProductProperty -= value; }
		}
		#endregion
		//--------------------------------------------------------------------------
		#region Members

		private int oldPnlFirstLineHeight = 0;
		/// <summary>
		/// Heights saved when an area collapses and restored when it expands. They start at 0, so
		/// an expand in this instance that follows no collapse sets the panel height to 0.
		/// </summary>
		private int oldPnlProperties = 0;
		private int oldPnlPrices = 0;
		private int oldPnlDescriptions = 0;
		private int oldPnlPicture = 0;

		/// <summary>
		/// Buttons are created in code rather than by the designer. For each area, the Resize
		/// methods keep exactly one button of the pair visible.
		/// </summary>
		private System.Windows.Forms.Button btnMinFirstLine = new System.Windows.Forms.Button();
		private System.Windows.Forms.Button btnMaxFirstLine = new System.Windows.Forms.Button();
		private System.Windows.Forms.Button btnMinProperties = new System.Windows.Forms.Button();
		private System.Windows.Forms.Button btnMaxProperties = new System.Windows.Forms.Button();
		private System.Windows.Forms.Button btnMinPrices = new System.Windows.Forms.Button();
		private System.Windows.Forms.Button btnMaxPrices = new System.Windows.Forms.Button();
		private System.Windows.Forms.Button btnMinDescriptions = new System.Windows.Forms.Button();
		private System.Windows.Forms.Button btnMaxDescriptions = new System.Windows.Forms.Button();
		private System.Windows.Forms.Button btnMinPicture = new System.Windows.Forms.Button();
		private System.Windows.Forms.Button btnMaxPicture = new System.Windows.Forms.Button();
		private System.Type CLIENT_USER_CONTROL_TYPE = typeof(ProductsCodebookEdit);
		private DateTime dateShowing = DateTime.MinValue;
		#endregion
		//--------------------------------------------------------------------------
		#region CreateDestructors

		public ProductFullDetail() {
			//
			// Required for Windows.Forms Class Composition Designer support
			//
			InitializeComponent();
			// These calls come after InitializeComponent because they use the designer-created gp
			// panels.
			UpgradePanels();
			SetUpMinMaxButtons();
			EditButtons();
		}
		#endregion
		//--------------------------------------------------------------------------
		#region CustomerSettings

		public void LoadCustomerSetting() {
			try {
				
				
				if (this.infrastructure != null) {
					// Each name must match the string that the matching Resize method passes to
					// SaveCustomerSetting, or the stored flag will not be read back.
					string[] areas = new string[] { "Picture", "Descriptions", "Prices", "Properties", "FirstLine" };
					foreach (string area in areas) {
						// The section name uses GetType().Name, the runtime type, and the key
						// combines machine name, user name and area through the format constant,
						// so each user on each computer has separate flags.
						string isMinimized = infrastructure.SQLConfig.ReadString(String.Format("Modules.GUI.Codebooks.{0}",  this.GetType().Name), String.Format(CONFIG_DETAIL_AREA_COMPUTER_USER_PROPERTY,  System.Environment.MachineName, System.Environment.UserName, area ));
						// Only the exact text "True" collapses an area, because string.Equals here
						// compares ordinally and is case-sensitive, so "true" is ignored.
						if ((!String.IsNullOrEmpty(isMinimized)) && (isMinimized.Equals(bool.TrueString))) {
							// The Resize methods toggle rather than set state, so this assumes the
							// area is still expanded. Each call also writes the flag back, and
							// running the load twice would expand the area again.
							switch (area) {
								case "Picture":
									ResizePicture();
									break;
								case "Descriptions":
									ResizeDescriptions();
									break;
								case "Prices":
									ResizePrices();
									break;
								case "Properties":
									ResizeProperties();
									break;
								case "FirstLine":
									ResizeFirstLine();
									break;
							}
						}						
					}
				}
			} catch (Exception ex) {
				// The first failure, from the config read or a resize, ends the loop, so areas
				// later in the array are not restored.
				MessageBox.Show(ex.Message);
				Quaretix.InShop.Designer.Codebooks.ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
			}
		}

		/// <summary>
		/// Nothing is persisted while infrastructure is null or the area name is empty, so toggles
		/// made before Infrastructure is assigned are not stored.
		/// </summary>
		private void SaveCustomerSetting(string areaName, bool isMinimized) {
			if (this.infrastructure != null) {
				if (!String.IsNullOrEmpty(areaName)) {
					infrastructure.SQLConfig.WriteValue(String.Format("Modules.GUI.Codebooks.{0}", this.GetType().Name), String.Format(CONFIG_DETAIL_AREA_COMPUTER_USER_PROPERTY, System.Environment.MachineName, System.Environment.UserName, areaName), isMinimized);
				}
			}
		}
		#endregion
		//--------------------------------------------------------------------------
		#region AukceCode

		#region properties
		public Quaretix.InShop.Modules.Aukro.AuctionProvider aukroProvider {
			// Unlike the Infrastructure setter, this only passes the value through to the
			// auctionProvider field and triggers nothing.
			get { return auctionProvider; }
			set { auctionProvider = value; }
		}
		#endregion
		//--------------------------------------------------------------------------
		#endregion
		//--------------------------------------------------------------------------
		#region CustomizingResizeAndMinimizeFunctionality
		//--------------------------------------------------------------------------

		private void SetUpMinMaxButtons() {
			// One ToolTip is shared by all ten buttons. InitialDelay is 1 ms, so the caption
			// appears almost at once.
			ToolTip toolTip = new ToolTip();
			toolTip.InitialDelay = 1;
			toolTip.IsBalloon = false;

			// This runs from the constructor, before the Infrastructure property can be assigned,
			// so it reads captions from the static InstanceInfo.Infrastructure.
			String maximizeText = InstanceInfo.Infrastructure.LanguageManager.GetString((int)LanguageManager.TermCodebookRows.maximizeDetailArea);
			string minimizeText = InstanceInfo.Infrastructure.LanguageManager.GetString((int)LanguageManager.TermCodebookRows.minimizeDetailArea);
			// Chained assignments configure both buttons of a group in one statement.
			btnMinFirstLine.BackgroundImage = btnMinProperties.BackgroundImage = Properties.Resources.min_nobg;
			btnMinFirstLine.BackgroundImageLayout = btnMinProperties.BackgroundImageLayout = ImageLayout.Stretch;
			//----------------------------------------------------------
			btnMinFirstLine.Width = btnMinProperties.Width = 15;
			btnMinFirstLine.Height = btnMinProperties.Height = 15;
			btnMinFirstLine.BackColor = btnMinProperties.BackColor = System.Drawing.Color.Transparent;
			btnMinFirstLine.FlatAppearance.BorderSize = btnMinProperties.FlatAppearance.BorderSize = 0;
			btnMinFirstLine.FlatStyle = btnMinProperties.FlatStyle = FlatStyle.Flat;
			// Docking right places the button at the right edge of its header panel. The minimize
			// buttons stay visible by default.
			btnMinFirstLine.Dock = btnMinProperties.Dock = DockStyle.Right;
			btnMinFirstLine.Click += new EventHandler(btnResizeFirstLine_Click);
			btnMinProperties.Click += new EventHandler(btnResizeProperties_Click);
			toolTip.SetToolTip(btnMinProperties, minimizeText);
			toolTip.SetToolTip(btnMinFirstLine, minimizeText);
			// The buttons are placed in header panels: the first-line pair in gpCategories and the
			// properties pair in gpPostage.
			gpCategories.Controls.Add(btnMinFirstLine);
			gpPostage.Controls.Add(btnMinProperties);
			//----------------------------------------------------------
			btnMaxFirstLine.BackgroundImage = btnMaxProperties.BackgroundImage = (Bitmap)Properties.Resources.max_nobg ;
			btnMaxFirstLine.BackgroundImageLayout = btnMaxProperties.BackgroundImageLayout = ImageLayout.Stretch;
			btnMaxFirstLine.Width = btnMaxProperties.Width = 15;
			btnMinFirstLine.Height = btnMinFirstLine.Height = 15;
			btnMaxFirstLine.BackColor = btnMaxProperties.BackColor = System.Drawing.Color.Transparent;
			btnMaxFirstLine.FlatAppearance.BorderSize = btnMaxProperties.FlatAppearance.BorderSize = 0;
			btnMaxFirstLine.FlatStyle = btnMaxProperties.FlatStyle = FlatStyle.Flat;
			btnMaxFirstLine.Dock = btnMaxProperties.Dock = DockStyle.Right;
			// The maximize buttons start hidden, so the control first shows every area as
			// expanded.
			btnMaxFirstLine.Visible = btnMaxProperties.Visible = false;
			btnMaxFirstLine.Click += new EventHandler(btnResizeFirstLine_Click);
			btnMaxProperties.Click += new EventHandler(btnResizeProperties_Click);
			toolTip.SetToolTip(btnMaxProperties, maximizeText);
			toolTip.SetToolTip(btnMaxFirstLine, maximizeText);
			gpCategories.Controls.Add(btnMaxFirstLine);
			gpPostage.Controls.Add(btnMaxProperties);
			//----------------------------------------------------------

			btnMinPrices.BackgroundImage = btnMinDescriptions.BackgroundImage = Properties.Resources.min_nobg;
			btnMinPrices.BackgroundImageLayout = btnMinDescriptions.BackgroundImageLayout = ImageLayout.Stretch;
			//----------------------------------------------------------
			btnMinPrices.Width = btnMinDescriptions.Width = 15;
			btnMinPrices.Height = btnMinDescriptions.Height = 15;
			btnMinPrices.BackColor = btnMinDescriptions.BackColor = System.Drawing.Color.Transparent;
			btnMinPrices.FlatAppearance.BorderSize = btnMinDescriptions.FlatAppearance.BorderSize = 0;
			btnMinPrices.FlatStyle = btnMinDescriptions.FlatStyle = FlatStyle.Flat;
			btnMinPrices.Dock = btnMinDescriptions.Dock = DockStyle.Right;
			btnMinPrices.Click += new EventHandler(btnResizePrices_Click);
			btnMinDescriptions.Click += new EventHandler(btnResizeDescriptions_Click);
			toolTip.SetToolTip(btnMinDescriptions, minimizeText);
			toolTip.SetToolTip(btnMinPrices, minimizeText);
			// The prices pair sits in gpProductsConstraints and the descriptions pair in
			// gpEnhancedDescription.
			gpProductsConstraints.Controls.Add(btnMinPrices);
			gpEnhancedDescription.Controls.Add(btnMinDescriptions);
			//----------------------------------------------------------
			btnMaxPrices.BackgroundImage = btnMaxDescriptions.BackgroundImage = (Bitmap)Properties.Resources.max_nobg ;
			btnMaxPrices.BackgroundImageLayout = btnMaxDescriptions.BackgroundImageLayout = ImageLayout.Stretch;
			btnMaxDescriptions.Width = btnMaxPrices.Width = 15;
			btnMaxDescriptions.Height = btnMaxPrices.Height = 15;
			btnMaxPrices.BackColor = btnMaxDescriptions.BackColor = System.Drawing.Color.Transparent;
			btnMaxPrices.FlatAppearance.BorderSize = btnMaxDescriptions.FlatAppearance.BorderSize = 0;
			btnMaxPrices.FlatStyle = btnMaxDescriptions.FlatStyle = FlatStyle.Flat;
			btnMaxPrices.Dock = btnMaxDescriptions.Dock = DockStyle.Right;
			btnMaxPrices.Visible = btnMaxDescriptions.Visible = false;
			btnMaxPrices.Click += new EventHandler(btnResizePrices_Click);
			btnMaxDescriptions.Click += new EventHandler(btnResizeDescriptions_Click);
			toolTip.SetToolTip(btnMaxDescriptions, maximizeText);
			toolTip.SetToolTip(btnMaxPrices, maximizeText);
			gpProductsConstraints.Controls.Add(btnMaxPrices);
			gpEnhancedDescription.Controls.Add(btnMaxDescriptions);
			//----------------------------------------------------------


			btnMinPicture.BackgroundImageLayout = btnMaxPicture.BackgroundImageLayout = ImageLayout.Stretch;
			//----------------------------------------------------------
			btnMinPicture.Width = btnMaxPicture.Width = 15;
			btnMinPicture.Height = btnMaxPicture.Height = 15;
			btnMinPicture.BackColor = btnMaxPicture.BackColor = System.Drawing.Color.Transparent;
			btnMinPicture.FlatAppearance.BorderSize = btnMaxPicture.FlatAppearance.BorderSize = 0;
			btnMinPicture.FlatStyle = btnMaxPicture.FlatStyle = FlatStyle.Flat;
			btnMinPicture.Dock = btnMaxPicture.Dock = DockStyle.Right;
			btnMinPicture.BackgroundImage = (Bitmap)Properties.Resources.min_nobg ;
			btnMaxPicture.BackgroundImage = (Bitmap)Properties.Resources.max_nobg ;
			btnMaxPicture.Visible = false;
			// Both buttons share one handler. The Resize methods choose the direction by comparing
			// heights, not by which button was clicked.
			btnMinPicture.Click += new EventHandler(btnResizePicture_Click);
			btnMaxPicture.Click += new EventHandler(btnResizePicture_Click);
			toolTip.SetToolTip(btnMinPicture, minimizeText);
			toolTip.SetToolTip(btnMaxPicture, maximizeText);
			gpPictures.Controls.Add(btnMinPicture);
			gpPictures.Controls.Add(btnMaxPicture);
			
			//----------------------------------------------------------		
			
		}

		private void ResizePicture() {
			// The area counts as collapsed when the panel height equals the header's height plus
			// its top offset. Example: gpPictures at Y=4 with height 24 gives 28. If pnlPicture is
			// 28, it returns to oldPnlPicture; otherwise its height is saved and it becomes 28. An
			// expanded panel that is exactly 28 high is treated as collapsed.
			if (pnlPicture.Height == gpPictures.Height + gpPictures.Location.Y) {
				pnlPicture.Height = oldPnlPicture;
				btnMinPicture.Visible = true;
				btnMaxPicture.Visible = false;
			} else {
				oldPnlPicture = pnlPicture.Height;
				pnlPicture.Height = gpPictures.Height + gpPictures.Location.Y;
				btnMinPicture.Visible = false;
				btnMaxPicture.Visible = true;
			}
			// The stored flag is btnMaxPicture.Visible, which is true right after a collapse and
			// false after an expand.
			SaveCustomerSetting("Picture", btnMaxPicture.Visible);
		}
		
		private void ResizeDescriptions() {
			// The collapsed height is gpDescription's height plus pnlDescription's top offset, and
			// this same sum is used both for the test and for the assignment.
			if (pnlDescriptions.Height == gpDescription.Height + pnlDescription.Location.Y) {
				pnlDescriptions.Height = oldPnlDescriptions;
				btnMinDescriptions.Visible = true;
				btnMaxDescriptions.Visible = false;
			} else {
				oldPnlDescriptions = pnlDescriptions.Height;
				pnlDescriptions.Height = gpDescription.Height + pnlDescription.Location.Y;
				btnMinDescriptions.Visible = false;
				btnMaxDescriptions.Visible = true;
			}
			SaveCustomerSetting("Descriptions", btnMaxDescriptions.Visible);
		}
		
		private void ResizePrices() {
			// Same toggle as the picture area, with gpPrices height plus the top offset of
			// pnlPricesContainer.
			if (pnlPrices.Height == gpPrices.Height + pnlPricesContainer.Location.Y) {
				pnlPrices.Height = oldPnlPrices;
				btnMinPrices.Visible = true;
				btnMaxPrices.Visible = false;
			} else {
				oldPnlPrices = pnlPrices.Height;
				pnlPrices.Height = gpPrices.Height + pnlPricesContainer.Location.Y;
				btnMinPrices.Visible = false;
				btnMaxPrices.Visible = true;
			}
			SaveCustomerSetting("Prices", btnMaxPrices.Visible);
		}
		
		private void ResizeProperties() {
			// Same toggle, with gpProperties height plus the top offset of pnlPropertiesContainer.
			if (pnlProperties.Height == gpProperties.Height + pnlPropertiesContainer.Location.Y) {
				pnlProperties.Height = oldPnlProperties;
				btnMinProperties.Visible = true;
				btnMaxProperties.Visible = false;
			} else {
				oldPnlProperties = pnlProperties.Height;
				pnlProperties.Height = gpProperties.Height + pnlPropertiesContainer.Location.Y;
				btnMinProperties.Visible = false;
				btnMaxProperties.Visible = true;
			}
			SaveCustomerSetting("Properties", btnMaxProperties.Visible);
		}
		
		private void UpgradePanels() {
			// Double-click handlers go on nine header panels, including gpParameters, gpPrices,
			// gpProperties and gpDescription, which hold no min/max buttons.
			gpParameters.DoubleClick += new EventHandler(gpParameters_DoubleClick);
			gpProperties.DoubleClick += new EventHandler(gpProperties_DoubleClick);
			gpPrices.DoubleClick += new EventHandler(gpPrices_DoubleClick);
			gpCategories.DoubleClick += new EventHandler(gpCategories_DoubleClick);
			gpPostage.DoubleClick += new EventHandler(gpPostage_DoubleClick);
			gpProductsConstraints.DoubleClick += new EventHandler(gpProductsConstraints_DoubleClick);
			gpDescription.DoubleClick += new EventHandler(gpDescription_DoubleClick);
			gpEnhancedDescription.DoubleClick += new EventHandler(gpEnhancedDescription_DoubleClick);
			gpPictures.DoubleClick += new EventHandler(gpPictures_DoubleClick);
		}
		
		private void ResizeFirstLine() {
			// The first line collapses to the plain height of gpParameters, with no offset added.
			if (pnlFirstLine.Height == gpParameters.Height) {
				pnlFirstLine.Height = oldPnlFirstLineHeight;
				btnMinFirstLine.Visible = true;
				btnMaxFirstLine.Visible = false;
			} else {
				oldPnlFirstLineHeight = pnlFirstLine.Height;
				pnlFirstLine.Height = gpParameters.Height;
				// Moves gpCategories to the front of its parent's z-order, which in Windows Forms
				// also changes the order in which docked siblings are laid out.
				gpCategories.BringToFront();
				btnMinFirstLine.Visible = false;
				btnMaxFirstLine.Visible = true;
			}
			SaveCustomerSetting("FirstLine", btnMaxFirstLine.Visible);
		}
		#endregion
		//--------------------------------------------------------------------------
		#region DataServices
		public DesignerInfrastructure Infrastructure {
			get {
				return this.infrastructure;
			}
			set {
				// Null values and the current value are ignored, so the infrastructure cannot be
				// cleared. Only a new non-null value calls UpdateGUI.
				if ((this.infrastructure != value) && (value != null)) {
					this.infrastructure = value;
					this.UpdateGUI();
				}
			}
		}
		#endregion
		//--------------------------------------------------------------------------

		private void EditButtons() {
			// Eleven header panels share this handler, including gpKeywords and gpFlags.
			gpPrices.SizeChanged += new EventHandler(gPanel_SizeChanged);
			gpParameters.SizeChanged += new EventHandler(gPanel_SizeChanged);
			gpCategories.SizeChanged += new EventHandler(gPanel_SizeChanged);
			gpKeywords.SizeChanged += new EventHandler(gPanel_SizeChanged);
			gpProperties.SizeChanged += new EventHandler(gPanel_SizeChanged);
			gpFlags.SizeChanged += new EventHandler(gPanel_SizeChanged);
			gpPostage.SizeChanged += new EventHandler(gPanel_SizeChanged);
			gpProductsConstraints.SizeChanged += new EventHandler(gPanel_SizeChanged);
			gpDescription.SizeChanged += new EventHandler(gPanel_SizeChanged);
			gpEnhancedDescription.SizeChanged += new EventHandler(gPanel_SizeChanged);
			gpPictures.SizeChanged += new EventHandler(gPanel_SizeChanged);
		}

		private void gPanel_SizeChanged(object sender, EventArgs e) {
			if(sender is AVGradientPanel){
				AVGradientPanel source = sender as AVGradientPanel;
				// Only the first child is checked. If the panel has no children, Controls[0]
				// throws ArgumentOutOfRangeException.
				if(source.Controls[0] is PictureBox){
					PictureBox pb = source.Controls[0] as PictureBox;
					// The Label is never shown. It only measures the panel's text in the panel's
					// font through PreferredSize, so a text width of 80 places the picture at Left
					// 85.
					Label lbl = new Label();
					lbl.Text = source.Text;
					lbl.Font = source.Font;
					pb.Left = lbl.PreferredSize.Width + 5;				
				}
			}
		}
	}
}
