/*
 * A WinForms tab for the loyalty settings of one product: whether it may be bought for points and
 * what it costs in points. A master edit form drives it through IMasterEditControl. Infrastructure
 * must be assigned first, because that creates the LoyaltySetting that showData and
 * validateDepartment read. IndexChanged copies the current Product into the controls while event
 * handling is locked. The checkbox and price handlers then write user edits straight into that
 * Product, re-run the department check and raise DataChanged. UpdateObject has nothing left to
 * save, so it only returns true.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.Designer;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.Loyalty;
using Quaretix.InShop.Designer.GUI.Components;

namespace Quaretix.InShop.Designer.Modules.Loyalty
{
    public class LoyaltyProductEditTab : UserControl, IIntegrableEditControl, IMasterEditControl
    {
        /// <summary>
        /// Holds the language manager and business core used for localization, text lookup and
        /// level lookup; validateDepartment uses its BusinessCore without a null check.
        /// </summary>
        private DesignerInfrastructure _infrastructure;
        private string Title;
        /// <summary>
        /// May hold any business object, but only a Product is shown or edited; for anything else
        /// ActualProduct is null.
        /// </summary>
        private BaseBusinessObject actualItem;
        /// <summary>
        /// RefreshItemInCollection is passed on to this owner, so it must be assigned through Owner
        /// before that call.
        /// </summary>
        private IMasterEditControl owner;
        private IMasterEditForm masterEditForm;
        /// <summary>
        /// Built anew each time Infrastructure is assigned, and null until then; its
        /// BuyingForPointsSetting decides which checkbox is shown and how a check maps to the
        /// product value.
        /// </summary>
        private LoyaltySetting setting;

        private AVGradientPanel lblBuingForPointsTitle;
        private PictureBox helpPointsGainFromOrderPrice;
        private CheckBox chkBuyForPointsEnabled;
        /// <summary>
        /// Sits at the same location as chkBuyForPointsEnabled; showData makes exactly one of the
        /// two visible.
        /// </summary>
        private CheckBox chkBuyForPointsDisabled;
        private CurrencyEdit cePriceInPoints;
        private Label lblPriceInPoints;
        /// <summary>
        /// Shows the department warning added by validateDepartment, and is cleared on every other
        /// outcome.
        /// </summary>
        private WarningPanel warningPanel1;

        private EditorModes editorMode = EditorModes.Edit;
        /// <summary>
        /// A nesting counter: the change handlers write back to the product only while it is zero,
        /// so values set by code are not taken as user edits.
        /// </summary>
        private int _eventsLock = 0;
        /// <summary>
        /// Set by DataChanged and reported through IsDataChanged.
        /// </summary>
        private bool _isDataChanged = false;

        private IContainer components = null;

        #region IMasterEditControl implementace

        /// <summary>
        /// Inicializace. Pøi pøiøazení je potøeba inicializovat vlastnosti tohoto
        /// editaèního prvku na zobrazovanou data
        /// </summary>
        DesignerInfrastructure IMasterEditControl.Infrastructure
        {
            get
            {
                return this._infrastructure;
            }
            set
            {
                // The value must not be null, because the next line reads its BusinessCore.
                this._infrastructure = value;
                this.setting = new LoyaltySetting(_infrastructure.BusinessCore);
                // Localization runs after the setting is created, through the null-safe private
                // UpdateGUI.
                UpdateGUI();
            }
        }

        /// <summary>
        /// Volá se pøi zmìnì indexu na daném prvku
        /// </summary>
        void IMasterEditControl.IndexChanged()
        {
            // Reloads every control from the current product; assigning ActualItem alone does not
            // refresh the display.
            this.showData();
        }

        /// <summary>
        /// Volá se po pøepnutí jazyka (akutální jazyk se dá zjistit z Quaretix.InShop.Designer.GlobalContext.ActiveLanguage)
        /// </summary>
        void IMasterEditControl.ActiveLanguageChanged()
        {
            
        }

        void IMasterEditControl.DefaultCurrencyChanged()
        {

        }

        /// <summary>
        /// V této vlastnosti je pøenášen prvek, který je právì editován a zobrazována v tomto
        /// editaèním prvku
        /// </summary>
        BaseBusinessObject IMasterEditControl.ActualItem
        {
            get { return actualItem; }
            set { actualItem = value; }
        }

        /// <summary>
        /// Metoda odchytávaná pøi uložení dat. Pokud metoda odchytávána, je metoda UpdateCurrentEntity volána takto:
        /// ve tøídì nadøazené - vyvolána metoda ICommitableObject.UpdateCurrentEntity
        /// ve tøídì MasterEditControl - vyvolána metoda SavingObject a pokud metoda neodchytávána, je provedeno UpdateCurrentEntity v editovanéUserControl
        /// ve tøídì BaseWizard a BaseEditForm - vyvolána metoda UpdateCurrentEntity. Ta se o uložení UserControl postará
        /// </summary>
        /// <returns>false - pokud chyba pøi validaci dat (diplo - zdìdit od BaseValidableUserControl, ktery pri Validate() meni hodnotu BaseValidableControl.IsValid na false v pripade chyb)</returns>
        bool IMasterEditControl.UpdateObject(bool showMessage, bool checkVersion)
        {
            // Edits are already written into the product by the change handlers, so there is
            // nothing to copy. The department warning does not block saving.
            return true;
        }

        /// <summary>
        /// Mìní v atributu zprávu, že nastala zmìna v datech
        /// </summary>
        public void DataChanged()
        {
            // The flag is set before the event is raised, so a subscriber that reads IsDataChanged
            // already sees true.
            _isDataChanged = true;
            if (OnDataChanged != null)
                OnDataChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Vrací zprávu, zda nastala zmìna v datech
        /// </summary>
        bool IMasterEditControl.IsDataChanged
        {
            get { return _isDataChanged; }
        }

        /// <summary>
        /// Metoda vrací pøedlohu podøízeného modulu.
        /// </summary>
        UserControl IMasterEditControl.ClientUserControl
        {
            get
            {
                return this;
            }
        }

        /// <summary>
        /// Metoda nastavuje pøíznak editaèního režimu.
        /// </summary>
        EditorModes IMasterEditControl.EditorMode
        {
            set
            {
                this.editorMode = value;
            }
        }

        /// <summary>
        /// Metoda nastavuje pøíznak editaèního režimu.
        /// </summary>
        IMasterEditForm IMasterEditControl.MasterEditForm
        {
            set
            {
                this.masterEditForm = value;
            }
        }

        /// <summary>
        /// Unlike the private UpdateGUI, this one checks neither the infrastructure nor its
        /// language manager for null, so Infrastructure must be assigned first.
        /// </summary>
        void IMasterEditControl.UpdateGUI()
        {
            _infrastructure.LanguageManager.LocalizeControl(this);
        }

        /// <summary>
        /// Metoda pro vytvoøení nové entity
        /// Pokud null, pak chce MasterEditControl vytvoøit novou entitu sám a pak jej pøedat metodou ActualItem
        /// </summary>
        /// <returns></returns>
        BaseBusinessObject IMasterEditControl.CreateNewItem()
        {
            return null;
        }

        /// <summary>
        /// Metoda pro nastavení fokusu na implicitním poli.
        /// </summary>
        void IMasterEditControl.FocusDefaultControl()
        {
        }

        /// <summary>
        /// Titulkový text okna jako celku.
        /// </summary>
        String IMasterEditControl.CurrentWindowText
        {
            get
            {
                return this.Title;
            }
        }

        /// <summary>
        /// ActualItem mam v metode rovnou k dispozici, takze je dost i vraceni itemu
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        BaseBusinessObject IMasterEditControl.OnActualItemChanging(BaseBusinessObject item)
        {
            // Returns the item unchanged, so every change of the current item is accepted.
            return item;
        }

        /// <summary>
        /// T&nbsp;tato metoda je zde pro zpětnou kompatibilitu, neboť pro potomky touto metodou tato tříd 15.11.05 je lepši se
        /// dívat na stejnojmennou metodu v třídě potomka.
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        Boolean IMasterEditControl.RefreshItemInCollection(Int32 index, SortedCollection dataCollection)
        {
            return this.owner.RefreshItemInCollection(index, dataCollection);
        }

        /// <summary>
        /// Metoda je volána tìsnì pøed zavøením formuláøe.
        /// </summary>
        void IMasterEditControl.MasterFormClosing()
        {
        }

        void IMasterEditControl.BeforeMasterFormClosing()
        {

        }

        #endregion

        
        /// <summary>
        /// Null-safe localization, called from the Infrastructure setter.
        /// </summary>
        private void UpdateGUI()
        {
            if (_infrastructure != null && _infrastructure.LanguageManager != null)
                _infrastructure.LanguageManager.LocalizeControl(this);
        }



        /// <summary>
        /// Only builds the controls; setting stays null until Infrastructure is assigned, so
        /// showData must not run before that.
        /// </summary>
        public LoyaltyProductEditTab()
        {
            InitializeComponent();
        }

        public event EventHandler OnDataChanged;

        public IMasterEditControl Owner
        {
            get
            {
                return this.owner;
            }
            set
            {
                this.owner = value;
            }
        }

        /// <summary>
        /// Namapovani do Products
        /// </summary>
        public Product ActualProduct
        {
            // This is null when the current item is not a Product. showData returns early in that
            // case, and the change handlers skip it.
            get { return actualItem as Product; }
        }

        /// <summary>
        /// Assigning Checked and Value below raises the change handlers; the lock makes them skip
        /// the write-back and DataChanged. For example, when the range is InSelectedDepartment and
        /// getCanBuyProduct returns false, the Disabled checkbox is shown and checked and the price
        /// edit is disabled.
        /// </summary>
        private void showData()
        {
            if (ActualProduct == null)
                return;

            // Paired with unlockEvents in finally, so an exception here cannot leave the handlers
            // locked for good.
            lockEvents();
            try
            {
                //Checkboxy se zobrazují podle BuyingForPointsgeneralSetting.ItemsRange
                if (setting.BuyingForPointsSetting.ItemsRange == BuyingForPointsSetting.BuyingItemsRangeEnum.OnlyMarkedItems)
                {
                    chkBuyForPointsEnabled.Visible = true;
                    chkBuyForPointsDisabled.Visible = false;
                    chkBuyForPointsEnabled.Checked = setting.BuyingForPointsSetting.getCanBuyProduct(
                        (CanBuyForPointsEnum)ActualProduct.CanBuyForPoints);
                }
                else
                {
                    chkBuyForPointsEnabled.Visible = false;
                    chkBuyForPointsDisabled.Visible = true;
                    chkBuyForPointsDisabled.Checked = !setting.BuyingForPointsSetting.getCanBuyProduct(
                    (CanBuyForPointsEnum)ActualProduct.CanBuyForPoints);
                }

                // The price can be edited only when the product may be bought for points, the same
                // rule the checkbox handlers apply.
                cePriceInPoints.Enabled = setting.BuyingForPointsSetting.getCanBuyProduct(
                    (CanBuyForPointsEnum)ActualProduct.CanBuyForPoints);
                cePriceInPoints.Value = ActualProduct.PriceInPoints;
                validateDepartment();
            }
            finally 
            {
                unlockEvents();
            }
        }

        /// <summary>
        /// Cislo slouzici pro ignorovani celeho OnTextChange
        /// Pokud lockEvents(), pak cislo se zvetsi o 1
        /// Pokud unlockEvents(), pak cislo se zmensi o 1 (jen pokud je > 0)
        /// </summary>
        private void lockEvents()
        {
            // Calls may nest; each one needs its own unlockEvents before the handlers act again.
            _eventsLock++;
        }

        private void unlockEvents()
        {
            // The counter never goes below zero, so an extra unlock does no harm.
            if (_eventsLock > 0)
                _eventsLock--;
        }

        /// <summary>
        /// The key gets the type name as a prefix, for example
        /// "LoyaltyProductEditTab.ProductNotInSelDepartmentWarning". Without a language manager the
        /// result is an empty string.
        /// </summary>
        private string getText(string key)
        {
            if (_infrastructure != null && _infrastructure.LanguageManager != null)
                return _infrastructure.LanguageManager.GetString(this.GetType().Name + "." + key);
            else
                return String.Empty;
        }


        /// <summary>
        /// A warning appears only when all of these hold: the range is InSelectedDepartment, a
        /// department is named and its level is found, the product is not barred by SaleForbidden,
        /// it may be bought for points, it passes the price-in-points rule, and it is not in the
        /// level. Every other path clears the panel, so a stale warning disappears.
        /// </summary>
        private void validateDepartment()
        {
            Level level;
            Boolean found;

            if ((setting.BuyingForPointsSetting.ItemsRange == BuyingForPointsSetting.BuyingItemsRangeEnum.InSelectedDepartment) &&
                (!String.IsNullOrEmpty(setting.BuyingForPointsSetting.SelectedDepartment)))
            {
                //najdu level definovany v GeneralSetting
                level = _infrastructure.BusinessCore.
                            GetLevelByExternalID(setting.BuyingForPointsSetting.SelectedDepartment);

                if (level != null)
                {
                    if ((ActualProduct.SaleForbidden) && (!setting.BuyingForPointsSetting.SaleForbiddenEnabled))
                    {
                        //pokud je ActualProduct SaleForbidden a iGeneralSetting umoznuje nastavit produkt jako nenakup. za body
                        warningPanel1.ClearAll(); //vymazu zavadejici hlaskuy o patrne zavadejici chybe validace
                        return;
                    }

                    if (setting.BuyingForPointsSetting.getCanBuyProduct(
                    (CanBuyForPointsEnum)ActualProduct.CanBuyForPoints))
                    {
                        //pokud je produkt ve tride umoznujici nakup za body
                        if ((setting.BuyingForPointsSetting.OnlyItemsWithPriceInPoints) &&
                            !(ActualProduct.PriceInPoints > Int32.MinValue))
                        {
                            //pokud je produkt ve tride umoznujici nakup za body, ale jeho PriceInPoints neni Nastaven
                            warningPanel1.ClearAll();
                            return;
                        }

                        found = ActualProduct.IsInLevel(level, true);
                        if (!found)
                        {
                            //kdyz nejaky parent v Product.ProductCategories se vyskytuje v level, pak produkt je v levelu
                            warningPanel1.AddWarning(getText("ProductNotInSelDepartmentWarning"));
                            return;
                        }
                    }
                }
            }

            //ve vsech ostatnich pripadech validace je ok
            warningPanel1.ClearAll();
        }

        /// <summary>
        /// Does nothing while events are locked or no product is loaded. Otherwise it stores the
        /// mapped value, enables the price only when checked, revalidates and marks the data
        /// changed.
        /// </summary>
        private void chkBuyForPointsEnabled_CheckedChanged(object sender, EventArgs e)
        {
            if (_eventsLock == 0 && ActualProduct != null)
            {
                ActualProduct.CanBuyForPoints = (short)BoolToCanBuyForPoints(chkBuyForPointsEnabled.Checked);
                cePriceInPoints.Enabled = chkBuyForPointsEnabled.Checked;
                validateDepartment();

                DataChanged();
            }
        }

        /// <summary>
        /// In the OnlyMarkedItems range, true maps to ENABLED and false maps to UNSPECIFIED. In every
        /// other range, true maps to UNSPECIFIED and false maps to DISABLED.
        /// </summary>
        private CanBuyForPointsEnum BoolToCanBuyForPoints(bool value)
        {
            //Checkboxy se zobrazují podle BuyingForPointsgeneralSetting.ItemsRange
            if (value)
            {
                if (setting.BuyingForPointsSetting.ItemsRange == 
                    BuyingForPointsSetting.BuyingItemsRangeEnum.OnlyMarkedItems)
                {
                    return CanBuyForPointsEnum.ENABLED;
                }
                else
                {
                    return CanBuyForPointsEnum.UNSPECIFIED;
                }
            }
            else
            {
                // InSelectedDepartment and every other range not named here both give DISABLED, so
                // only OnlyMarkedItems unchecks to UNSPECIFIED.
                switch (setting.BuyingForPointsSetting.ItemsRange)
                {
                    case BuyingForPointsSetting.BuyingItemsRangeEnum.OnlyMarkedItems:

                        return CanBuyForPointsEnum.UNSPECIFIED;
                    case BuyingForPointsSetting.BuyingItemsRangeEnum.InSelectedDepartment:
                        return CanBuyForPointsEnum.DISABLED;
                    default:
                        return CanBuyForPointsEnum.DISABLED;
                }
                
            }
        }

        /// <summary>
        /// This checkbox means "cannot buy", so its negation is mapped. In the InSelectedDepartment
        /// range, checking it stores BoolToCanBuyForPoints(false) = DISABLED, and unchecking it
        /// stores UNSPECIFIED.
        /// </summary>
        private void chkBuyForPointsDisabled_CheckedChanged(object sender, EventArgs e)
        {
            if (_eventsLock == 0 && ActualProduct != null)
            {
                ActualProduct.CanBuyForPoints = (short)BoolToCanBuyForPoints(!chkBuyForPointsDisabled.Checked);
                cePriceInPoints.Enabled = !chkBuyForPointsDisabled.Checked;
                validateDepartment();

                DataChanged();
            }
        }

        /// <summary>
        /// Runs for text changes made by code too; the write-back is skipped while events are
        /// locked.
        /// </summary>
        private void cePriceInPoints_TextChanged(object sender, EventArgs e)
        {
            if (_eventsLock == 0 && ActualProduct != null)
            {
                ActualProduct.PriceInPoints = cePriceInPoints.Value;
                validateDepartment();

                DataChanged();
            }
            // The unit format is refreshed on every change, under a lock, so that any TextChanged
            // raised by assigning CurrencyFormat does not write back to the product or mark the
            // data changed.
            lockEvents();
            try
            {
                string currencyFormat = getPointsFormat(cePriceInPoints.Value);
                cePriceInPoints.CurrencyFormat = currencyFormat;
            }
            finally
            {
                unlockEvents();
            }
            
        }

        /// <summary>
        /// The count word comes from FormatCountString on InstanceInfo.Infrastructure's language
        /// manager, not the one in _infrastructure. It then replaces "bod" in the localized format;
        /// for example, the fallback "{0} bod" with ending X becomes "{0} X".
        /// </summary>
        private string getPointsFormat(double pointsValue)
        {
            string result = getText("CountOfPointsFormat");
            string ending = InstanceInfo.Infrastructure.LanguageManager.FormatCountString(result, pointsValue);

            string format = getText("cePriceInPoints.CurrencyFormat");
            if (string.IsNullOrEmpty(format)) 
                format = "{0} bod";

            format = format.Replace("bod", ending);
            return format;
        }

        private void LoyaltyProductEditTab_Enter(object sender, EventArgs e)
        {
            if (ActualProduct != null)
                validateDepartment();   //jinak by se nezvalidoval produkt zdedeny z vychozího nastavení
        }

        /// <summary>
        /// Disposes the designer component container when it exists, then the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Both checkboxes are placed at the same point, so showData's visibility switch makes them
        /// look like one control. The price edit starts at Int32.MinValue, the value
        /// validateDepartment treats as no price, and the warning panel starts hidden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LoyaltyProductEditTab));
            this.lblBuingForPointsTitle = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.chkBuyForPointsEnabled = new System.Windows.Forms.CheckBox();
            this.chkBuyForPointsDisabled = new System.Windows.Forms.CheckBox();
            this.helpPointsGainFromOrderPrice = new System.Windows.Forms.PictureBox();
            this.cePriceInPoints = new Quaretix.InShop.Designer.GUI.Components.CurrencyEdit();
            this.lblPriceInPoints = new System.Windows.Forms.Label();
            this.warningPanel1 = new Quaretix.InShop.Designer.GUI.Components.WarningPanel();
            ((System.ComponentModel.ISupportInitialize)(this.helpPointsGainFromOrderPrice)).BeginInit();
            this.SuspendLayout();
            // 
            // lblBuingForPointsTitle
            // 
            this.lblBuingForPointsTitle.BackgroundImageEnabled = false;
            this.lblBuingForPointsTitle.ColorGradientEnd = System.Drawing.SystemColors.ControlLightLight;
            this.lblBuingForPointsTitle.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.lblBuingForPointsTitle.DoubleBufferedEnabled = true;
            this.lblBuingForPointsTitle.DrawBottomLine = true;
            this.lblBuingForPointsTitle.DrawGradient = true;
            this.lblBuingForPointsTitle.DrawLeftLine = true;
            this.lblBuingForPointsTitle.DrawRightLine = false;
            this.lblBuingForPointsTitle.DrawTopLine = false;
            this.lblBuingForPointsTitle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblBuingForPointsTitle.FrameBottomColor = System.Drawing.SystemColors.ControlLight;
            this.lblBuingForPointsTitle.FrameLeftColor = System.Drawing.SystemColors.ControlLight;
            this.lblBuingForPointsTitle.FrameRightColor = System.Drawing.Color.Gray;
            this.lblBuingForPointsTitle.FrameTopColor = System.Drawing.Color.Gray;
            this.lblBuingForPointsTitle.GradientAngle = 0F;
            this.lblBuingForPointsTitle.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.lblBuingForPointsTitle.Image = null;
            this.lblBuingForPointsTitle.ImageXPos = 1;
            this.lblBuingForPointsTitle.ImageYPos = 0;
            this.lblBuingForPointsTitle.InnerMargin = new System.Windows.Forms.Padding(0);
            this.lblBuingForPointsTitle.Location = new System.Drawing.Point(16, 31);
            this.lblBuingForPointsTitle.Margin = new System.Windows.Forms.Padding(1);
            this.lblBuingForPointsTitle.Name = "lblBuingForPointsTitle";
            this.lblBuingForPointsTitle.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.lblBuingForPointsTitle.Size = new System.Drawing.Size(288, 16);
            this.lblBuingForPointsTitle.TabIndex = 16;
            this.lblBuingForPointsTitle.Text = "Nákup za body";
            this.lblBuingForPointsTitle.ThemesEnabled = false;
            this.lblBuingForPointsTitle.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // chkBuyForPointsEnabled
            // 
            this.chkBuyForPointsEnabled.AutoSize = true;
            this.chkBuyForPointsEnabled.Location = new System.Drawing.Point(31, 56);
            this.chkBuyForPointsEnabled.Name = "chkBuyForPointsEnabled";
            this.chkBuyForPointsEnabled.Size = new System.Drawing.Size(71, 17);
            this.chkBuyForPointsEnabled.TabIndex = 17;
            this.chkBuyForPointsEnabled.Text = "Povoleno";
            this.chkBuyForPointsEnabled.UseVisualStyleBackColor = true;
            this.chkBuyForPointsEnabled.CheckedChanged += new System.EventHandler(this.chkBuyForPointsEnabled_CheckedChanged);
            // 
            // chkBuyForPointsDisabled
            // 
            this.chkBuyForPointsDisabled.AutoSize = true;
            this.chkBuyForPointsDisabled.Location = new System.Drawing.Point(31, 56);
            this.chkBuyForPointsDisabled.Name = "chkBuyForPointsDisabled";
            this.chkBuyForPointsDisabled.Size = new System.Drawing.Size(74, 17);
            this.chkBuyForPointsDisabled.TabIndex = 18;
            this.chkBuyForPointsDisabled.Text = "Zakázáno";
            this.chkBuyForPointsDisabled.UseVisualStyleBackColor = true;
            this.chkBuyForPointsDisabled.CheckedChanged += new System.EventHandler(this.chkBuyForPointsDisabled_CheckedChanged);
            // 
            // helpPointsGainFromOrderPrice
            // 
            this.helpPointsGainFromOrderPrice.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.helpPointsGainFromOrderPrice.Image = ((System.Drawing.Image)(resources.GetObject("helpPointsGainFromOrderPrice.Image")));
            this.helpPointsGainFromOrderPrice.Location = new System.Drawing.Point(273, 1);
            this.helpPointsGainFromOrderPrice.Margin = new System.Windows.Forms.Padding(0);
            this.helpPointsGainFromOrderPrice.Name = "helpPointsGainFromOrderPrice";
            this.helpPointsGainFromOrderPrice.Size = new System.Drawing.Size(14, 14);
            this.helpPointsGainFromOrderPrice.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.helpPointsGainFromOrderPrice.TabIndex = 13;
            this.helpPointsGainFromOrderPrice.TabStop = false;
            // 
            // cePriceInPoints
            // 
            this.cePriceInPoints.AutoUpdateInterval = 1500;
            this.cePriceInPoints.AutoUpdateValue = false;
            this.cePriceInPoints.CurrencyFormat = "{0} Kč";
            this.cePriceInPoints.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cePriceInPoints.IgnoreDecimalSeparator = false;
            this.cePriceInPoints.Location = new System.Drawing.Point(147, 103);
            this.cePriceInPoints.MaxLength = 20;
            this.cePriceInPoints.MinusValueEnabled = false;
            this.cePriceInPoints.Name = "cePriceInPoints";
            this.cePriceInPoints.NullString = "(nezadáno)";
            this.cePriceInPoints.NumberFormat = "#,##0.00";
            this.cePriceInPoints.Size = new System.Drawing.Size(100, 20);
            this.cePriceInPoints.TabIndex = 19;
            this.cePriceInPoints.Text = "(nezadáno)       ";
            this.cePriceInPoints.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.cePriceInPoints.TruncateNumberFormat = "#,##0.";
            this.cePriceInPoints.Value = -2147483648D;
            this.cePriceInPoints.TextChanged += new System.EventHandler(this.cePriceInPoints_TextChanged);
            // 
            // lblPriceInPoints
            // 
            this.lblPriceInPoints.AutoSize = true;
            this.lblPriceInPoints.Location = new System.Drawing.Point(47, 106);
            this.lblPriceInPoints.Name = "lblPriceInPoints";
            this.lblPriceInPoints.Size = new System.Drawing.Size(83, 13);
            this.lblPriceInPoints.TabIndex = 20;
            this.lblPriceInPoints.Text = "Cena v bodech:";
            // 
            // warningPanel1
            // 
            this.warningPanel1.AutoHide = true;
            this.warningPanel1.BackgroundColorEnd = System.Drawing.Color.PaleGoldenrod;
            this.warningPanel1.BackgroundColorStart = System.Drawing.SystemColors.Info;
            this.warningPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.warningPanel1.FrameColor = System.Drawing.Color.Silver;
            this.warningPanel1.Location = new System.Drawing.Point(0, 0);
            this.warningPanel1.Name = "warningPanel1";
            this.warningPanel1.Padding = new System.Windows.Forms.Padding(2);
            this.warningPanel1.SelectedIndex = -1;
            this.warningPanel1.Size = new System.Drawing.Size(340, 30);
            this.warningPanel1.SoundForInfoEnabled = false;
            this.warningPanel1.SoundForLightWarningEnabled = false;
            this.warningPanel1.SoundsEnabled = false;
            this.warningPanel1.Style = default(Quaretix.InShop.Designer.GUI.Components.WarningPanelStyle);
            this.warningPanel1.TabIndex = 21;
            this.warningPanel1.TextColor = System.Drawing.SystemColors.InfoText;
            this.warningPanel1.TextStyle = System.Drawing.FontStyle.Regular;
            this.warningPanel1.Visible = false;
            // 
            // LoyaltyProductEditTab
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.warningPanel1);
            this.Controls.Add(this.lblPriceInPoints);
            this.Controls.Add(this.cePriceInPoints);
            this.Controls.Add(this.lblBuingForPointsTitle);
            this.Controls.Add(this.chkBuyForPointsEnabled);
            this.Controls.Add(this.chkBuyForPointsDisabled);
            this.Name = "LoyaltyProductEditTab";
            this.Size = new System.Drawing.Size(340, 172);
            this.Enter += new System.EventHandler(this.LoyaltyProductEditTab_Enter);
            ((System.ComponentModel.ISupportInitialize)(this.helpPointsGainFromOrderPrice)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }

}
