using System;
using System.Windows.Forms;
using Quaretix.InShop.Misc;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.LayoutModule;

namespace Quaretix.InShop.Designer.Modules.ExtraPay
{
    partial class ExtraPaySetting
    {
        private const string GLOBALSECTION_CODE = "EXTRAPAY";
        private const string GLOBALSECTION_EXTRAPAYINPRICE = "EXTRAPAYINPRICE";
        private const string GLOBALSECTION_INCLUDECOMPONENT = "INCLUDECOMPONENT";
        private const string GLOBALSECTION_ORDEREXTRAPAYINCLUDE = "ORDEREXTRAPAYINCLUDE";
        private const string GLOBALSECTION_DISCOUNTONEXTRAPAY = "DISCOUNTONEXTRAPAY";
        private const string GLOBALSECTION_EXTRAPAYONDELIVERY = "EXTRAPAYONDELIVERY";
        private const string GLOBALSECTION_EXTRAPAYONPAYMENT = "EXTRAPAYONPAYMENT"; 
        private Quaretix.InShop.BusinessLayer.DiscountType _DiscountType;
        private Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties.TagGroupControl groupControl;
        private Quaretix.InShop.Designer.GUI.Components.MKTabControl mkTabControl1;
        private System.Windows.Forms.TabPage tpSetting;
        private System.Windows.Forms.TabPage tabShowExtraPay;
        private System.Windows.Forms.CheckBox chbIncludeComponents;
        private System.Windows.Forms.CheckBox chbExtrapayInPrice;
        private Quaretix.InShop.Designer.GUI.Components.AVThinPanel pDiscount;
        private Quaretix.InShop.Designer.GUI.Components.AVThinPanel pGeneral;
        private Quaretix.InShop.Designer.GUI.Components.AVThinPanel pInclude;
        private System.Windows.Forms.RadioButton rbAllDiscounts;
        private System.Windows.Forms.RadioButton rbOnlyVolumeDiscount;
        private System.Windows.Forms.RadioButton rbOnlyProductDiscount;
        private System.Windows.Forms.RadioButton rbWithoutDiscount;
        private System.Windows.Forms.CheckBox chbIncludePayment;
        private System.Windows.Forms.CheckBox chbIncludeDelivery;
        private System.Windows.Forms.RadioButton rbincludeOrderPrice;
        private System.Windows.Forms.RadioButton rbincludeAllproduct;
        private System.Windows.Forms.RadioButton rbIncludeEndProductPrice;
        private Quaretix.InShop.Designer.GUI.Components.AVThinPanel pDelivery;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel pTags;
        private System.Windows.Forms.Panel pTexts;
        private Quaretix.InShop.Designer.GUI.Components.AVThinPanel avThinPanel1;
        private Quaretix.InShop.Designer.GUI.Components.AVThinPanel avThinPanel2;
        private System.Windows.Forms.RadioButton rbIncludeCataloguePrice;
        private TagText tagText = null;

        private bool GuiUpdated = false;

        private Quaretix.InShop.BusinessLayer.GlobalSettSubSection subSection = null;
        private Quaretix.InShop.BusinessLayer.GlobalSettSection Section = null;

        private bool EventDisabled = false;

        private System.ComponentModel.IContainer components = null;

        public ExtraPaySetting()
        {
            InitializeComponent();
        }
                                                                       
        public Quaretix.InShop.BusinessLayer.DiscountType DiscountType
        {
            get { return _DiscountType; }
            set { _DiscountType = value; if (_DiscountType != null) { UpdateGuiData(); } }
        }

        private void tagText_DataChanged(object Sender, EventArgs e)
        {
            if (!EventDisabled) { button2.Enabled = true; }
        }
        
        public void UpdateGui()
        {
            GUI.Components.ThemeColorManager.ThemeForm(this);

            if (groupControl == null)
            {
                groupControl = new LayoutModule.TagProperties.TagGroupControl();
                groupControl.Infrastructure = InstanceInfo.Infrastructure;
                groupControl.TagGroupID = "ExtraPay";
                groupControl.Dock = DockStyle.Fill;
                pTags.Controls.Add(groupControl);

                // vytvoreni zobrazeni
                groupControl.HideTags();
                groupControl.LoadTags();
            }

            if (tagText == null)
            {
                tagText = new TagText();
                tagText.Infrastructure = InstanceInfo.Infrastructure;
                tagText.DataChanged += new EventHandler(tagText_DataChanged);
                tagText.UpdateGui();
                pTexts.Controls.Add(tagText);
            }
            tabShowExtraPay.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2485);
            tpSetting.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2484);
            pGeneral.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2486);
            pInclude.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2487);
            pDiscount.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2488);
            pDelivery.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2489);
            chbExtrapayInPrice.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2490);
            chbIncludeComponents.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2491);
            chbIncludeDelivery.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2499);
            chbIncludePayment.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2500);
            rbAllDiscounts.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2498);
            rbIncludeCataloguePrice.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2516);
            rbincludeAllproduct.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2493);
            rbIncludeEndProductPrice.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2492);
            rbincludeOrderPrice.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2494);
            rbOnlyProductDiscount.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2496);
            rbOnlyVolumeDiscount.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2497);
            rbWithoutDiscount.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2495);
            button1.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(164);
            button2.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(10);
            avThinPanel2.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2505);
            avThinPanel1.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2506);
            GuiUpdated = true;
        }                                                              

        public void UpdateObject()
        {
            Section.PrepareForUpdate();
           if (subSection != null)
            {
                var discountType = ((EnumDiscountType)_DiscountType.IDDiscountType).ToString();
                Section.SetValue(discountType, GLOBALSECTION_EXTRAPAYINPRICE, chbExtrapayInPrice.Checked);
                Section.SetValue(discountType, GLOBALSECTION_INCLUDECOMPONENT, chbIncludeComponents.Checked);
                Section.SetValue(discountType, GLOBALSECTION_EXTRAPAYONDELIVERY, chbIncludeDelivery.Checked);
                Section.SetValue(discountType, GLOBALSECTION_EXTRAPAYONPAYMENT, chbIncludePayment.Checked);
                if (rbIncludeEndProductPrice.Checked) { Section.SetValue(discountType, GLOBALSECTION_ORDEREXTRAPAYINCLUDE, 0); }
                if (rbincludeAllproduct.Checked) { Section.SetValue(discountType, GLOBALSECTION_ORDEREXTRAPAYINCLUDE, 1); }
                if (rbincludeOrderPrice.Checked) { Section.SetValue(discountType, GLOBALSECTION_ORDEREXTRAPAYINCLUDE, 2); }
                if (rbIncludeCataloguePrice.Checked) { Section.SetValue(discountType, GLOBALSECTION_ORDEREXTRAPAYINCLUDE, 3); }
                if (rbWithoutDiscount.Checked) { Section.SetValue(discountType, GLOBALSECTION_DISCOUNTONEXTRAPAY, 0); }
                if (rbOnlyProductDiscount.Checked) { Section.SetValue(discountType, GLOBALSECTION_DISCOUNTONEXTRAPAY, 1); }
                if (rbOnlyVolumeDiscount.Checked) { Section.SetValue(discountType, GLOBALSECTION_DISCOUNTONEXTRAPAY, 2); }
                if (rbAllDiscounts.Checked) { Section.SetValue(discountType, GLOBALSECTION_DISCOUNTONEXTRAPAY, 3); }
                Section.Save(true);
                tagText.UpdateObjectData();
            }
        }

        public void UpdateGuiData()
        {
            EventDisabled = true;
            button2.Enabled = false;
            object Value;
            if (!GuiUpdated) { UpdateGui(); };
            Text = string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(2502), _DiscountType.Description);
            Section = InstanceInfo.Infrastructure.BusinessCore.GetGlobalSettSection(GLOBALSECTION_CODE);
            subSection = Section.FindSubSection(((EnumDiscountType)_DiscountType.IDDiscountType).ToString());
            if (subSection != null)
            {
                Value = subSection.GetSettValue(GLOBALSECTION_EXTRAPAYINPRICE);
                chbExtrapayInPrice.Checked = ((Value != null) && ((bool)Value)) ? true : false;
                Value = subSection.GetSettValue(GLOBALSECTION_INCLUDECOMPONENT);
                chbIncludeComponents.Checked = ((Value != null) && ((bool)Value)) ? true : false;
                Value = subSection.GetSettValue(GLOBALSECTION_EXTRAPAYONDELIVERY);
                chbIncludeDelivery.Checked = ((Value != null) && ((bool)Value)) ? true : false;
                Value = subSection.GetSettValue(GLOBALSECTION_EXTRAPAYONPAYMENT);
                chbIncludePayment.Checked = ((Value != null) && ((bool)Value)) ? true : false;
                Value = subSection.GetSettValue(GLOBALSECTION_ORDEREXTRAPAYINCLUDE);
                switch ((Value != null) ? ((int)Value) : 1)
                {
                    case 0:
                        rbIncludeEndProductPrice.Checked = true;
                        break;
                    case 1:
                        rbincludeAllproduct.Checked = true;
                        break;
                    case 2:
                        rbincludeOrderPrice.Checked = true;
                        break;
                    case 3:
                        rbIncludeCataloguePrice.Checked = true;
                        break;
                }
                Value = subSection.GetSettValue(GLOBALSECTION_DISCOUNTONEXTRAPAY);
                switch ((Value != null) ? ((int)Value) : 0)
                {
                    case 0:
                        rbWithoutDiscount.Checked = true;
                        break;
                    case 1:
                        rbOnlyProductDiscount.Checked = true;
                        break;
                    case 2:
                        rbOnlyVolumeDiscount.Checked = true;
                        break;
                    case 3:
                        rbAllDiscounts.Checked = true;
                        break;
                }
                groupControl.SelectTag(((EnumDiscountType)DiscountType.IDDiscountType).ToString());
                try
                {
                    var s = string.Empty;
                    switch (DiscountType.IDDiscountType)
                    {
                        case 101:
                            s = "settlingextrapay";
                            break;
                        case 102:
                            s = "authorextrapay";
                            break;
                        case 103:
                            s = "userextrapay1";
                            break;
                        case 104:
                            s = "userextrapay2";
                            break;
                        case 105:
                            s = "userextrapay3";
                            break;
                    }
                    tagText.UserText = new Quaretix.InShop.LayoutModule.UserText(InstanceInfo.Infrastructure.BusinessCore, s + "_Label");
                }
                catch (Misc.Exceptions.EdbItmNotExists) { tagText.UserText = null; }
                tagText.UpdateGuiData();
                if (tagText.UserText == null) { tagText.Enabled = false; }
            }
            EventDisabled = false;
        }

        private void ExtraPaySetting_Load(object sender, EventArgs e)
        {
            UpdateGui();
        }

        private void button2_Click(object sender, EventArgs e)
        {
            UpdateObject();
        }

        private void chbExtrapayInPrice_CheckedChanged(object sender, EventArgs e)
        {
            if (!EventDisabled) { button2.Enabled = true; }
        }

        private void ExtraPaySetting_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                if (this.DialogResult == System.Windows.Forms.DialogResult.Cancel)
                {
                    switch (Quaretix.InShop.Designer.GUI.Dialogs.StandardHTMLDialog.Show(
                        InstanceInfo.Infrastructure.LanguageManager.GetString(2503), InstanceInfo.Infrastructure.LanguageManager.GetString(2504),
                        MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
                    {
                        case System.Windows.Forms.DialogResult.Yes:
                            UpdateObject();
                            break;
                        case System.Windows.Forms.DialogResult.Cancel:
                            e.Cancel = true;
                            break;
                    }
                }
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            
        }

        private void avThinPanel1_Paint(object sender, PaintEventArgs e)
        {

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.mkTabControl1 = new Quaretix.InShop.Designer.GUI.Components.MKTabControl();
            this.tpSetting = new System.Windows.Forms.TabPage();
            this.panel2 = new System.Windows.Forms.Panel();
            this.rbIncludeEndProductPrice = new System.Windows.Forms.RadioButton();
            this.rbincludeAllproduct = new System.Windows.Forms.RadioButton();
            this.rbincludeOrderPrice = new System.Windows.Forms.RadioButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.rbWithoutDiscount = new System.Windows.Forms.RadioButton();
            this.rbOnlyProductDiscount = new System.Windows.Forms.RadioButton();
            this.rbOnlyVolumeDiscount = new System.Windows.Forms.RadioButton();
            this.rbAllDiscounts = new System.Windows.Forms.RadioButton();
            this.pDelivery = new Quaretix.InShop.Designer.GUI.Components.AVThinPanel();
            this.chbIncludePayment = new System.Windows.Forms.CheckBox();
            this.chbIncludeDelivery = new System.Windows.Forms.CheckBox();
            this.pInclude = new Quaretix.InShop.Designer.GUI.Components.AVThinPanel();
            this.pDiscount = new Quaretix.InShop.Designer.GUI.Components.AVThinPanel();
            this.pGeneral = new Quaretix.InShop.Designer.GUI.Components.AVThinPanel();
            this.chbIncludeComponents = new System.Windows.Forms.CheckBox();
            this.chbExtrapayInPrice = new System.Windows.Forms.CheckBox();
            this.tabShowExtraPay = new System.Windows.Forms.TabPage();
            this.pTags = new System.Windows.Forms.Panel();
            this.avThinPanel1 = new Quaretix.InShop.Designer.GUI.Components.AVThinPanel();
            this.pTexts = new System.Windows.Forms.Panel();
            this.avThinPanel2 = new Quaretix.InShop.Designer.GUI.Components.AVThinPanel();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.rbIncludeCataloguePrice = new System.Windows.Forms.RadioButton();
            this.mkTabControl1.SuspendLayout();
            this.tpSetting.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tabShowExtraPay.SuspendLayout();
            this.pTags.SuspendLayout();
            this.pTexts.SuspendLayout();
            this.SuspendLayout();
            // 
            // mkTabControl1
            // 
            this.mkTabControl1.Controls.Add(this.tpSetting);
            this.mkTabControl1.Controls.Add(this.tabShowExtraPay);
            this.mkTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mkTabControl1.Location = new System.Drawing.Point(5, 5);
            this.mkTabControl1.Name = "mkTabControl1";
            this.mkTabControl1.SelectedIndex = 0;
            this.mkTabControl1.Size = new System.Drawing.Size(498, 296);
            this.mkTabControl1.TabIndex = 0;
            // 
            // tpSetting
            // 
            this.tpSetting.Controls.Add(this.panel2);
            this.tpSetting.Controls.Add(this.panel1);
            this.tpSetting.Controls.Add(this.pDelivery);
            this.tpSetting.Controls.Add(this.chbIncludePayment);
            this.tpSetting.Controls.Add(this.chbIncludeDelivery);
            this.tpSetting.Controls.Add(this.pInclude);
            this.tpSetting.Controls.Add(this.pDiscount);
            this.tpSetting.Controls.Add(this.pGeneral);
            this.tpSetting.Controls.Add(this.chbIncludeComponents);
            this.tpSetting.Controls.Add(this.chbExtrapayInPrice);
            this.tpSetting.Location = new System.Drawing.Point(4, 22);
            this.tpSetting.Name = "tpSetting";
            this.tpSetting.Padding = new System.Windows.Forms.Padding(3);
            this.tpSetting.Size = new System.Drawing.Size(490, 270);
            this.tpSetting.TabIndex = 0;
            this.tpSetting.Text = "Nastavení typu příplatku";
            this.tpSetting.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.rbIncludeCataloguePrice);
            this.panel2.Controls.Add(this.rbIncludeEndProductPrice);
            this.panel2.Controls.Add(this.rbincludeAllproduct);
            this.panel2.Controls.Add(this.rbincludeOrderPrice);
            this.panel2.Location = new System.Drawing.Point(6, 167);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(239, 97);
            this.panel2.TabIndex = 3;
            // 
            // rbIncludeEndProductPrice
            // 
            this.rbIncludeEndProductPrice.AutoSize = true;
            this.rbIncludeEndProductPrice.Location = new System.Drawing.Point(3, 31);
            this.rbIncludeEndProductPrice.Name = "rbIncludeEndProductPrice";
            this.rbIncludeEndProductPrice.Size = new System.Drawing.Size(151, 17);
            this.rbIncludeEndProductPrice.TabIndex = 3;
            this.rbIncludeEndProductPrice.TabStop = true;
            this.rbIncludeEndProductPrice.Text = "Do ceny výrobku v košíku";
            this.rbIncludeEndProductPrice.UseVisualStyleBackColor = true;
            this.rbIncludeEndProductPrice.CheckedChanged += new System.EventHandler(this.chbExtrapayInPrice_CheckedChanged);
            // 
            // rbincludeAllproduct
            // 
            this.rbincludeAllproduct.AutoSize = true;
            this.rbincludeAllproduct.Location = new System.Drawing.Point(3, 54);
            this.rbincludeAllproduct.Name = "rbincludeAllproduct";
            this.rbincludeAllproduct.Size = new System.Drawing.Size(236, 17);
            this.rbincludeAllproduct.TabIndex = 4;
            this.rbincludeAllproduct.TabStop = true;
            this.rbincludeAllproduct.Text = "Do součtu za všechny objednávané výrobky";
            this.rbincludeAllproduct.UseVisualStyleBackColor = true;
            this.rbincludeAllproduct.CheckedChanged += new System.EventHandler(this.chbExtrapayInPrice_CheckedChanged);
            // 
            // rbincludeOrderPrice
            // 
            this.rbincludeOrderPrice.AutoSize = true;
            this.rbincludeOrderPrice.Location = new System.Drawing.Point(3, 77);
            this.rbincludeOrderPrice.Name = "rbincludeOrderPrice";
            this.rbincludeOrderPrice.Size = new System.Drawing.Size(168, 17);
            this.rbincludeOrderPrice.TabIndex = 5;
            this.rbincludeOrderPrice.TabStop = true;
            this.rbincludeOrderPrice.Text = "Do konečné ceny objednávky";
            this.rbincludeOrderPrice.UseVisualStyleBackColor = true;
            this.rbincludeOrderPrice.CheckedChanged += new System.EventHandler(this.chbExtrapayInPrice_CheckedChanged);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.rbWithoutDiscount);
            this.panel1.Controls.Add(this.rbOnlyProductDiscount);
            this.panel1.Controls.Add(this.rbOnlyVolumeDiscount);
            this.panel1.Controls.Add(this.rbAllDiscounts);
            this.panel1.Location = new System.Drawing.Point(258, 40);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(164, 100);
            this.panel1.TabIndex = 6;
            // 
            // rbWithoutDiscount
            // 
            this.rbWithoutDiscount.AutoSize = true;
            this.rbWithoutDiscount.Location = new System.Drawing.Point(10, 3);
            this.rbWithoutDiscount.Name = "rbWithoutDiscount";
            this.rbWithoutDiscount.Size = new System.Drawing.Size(141, 17);
            this.rbWithoutDiscount.TabIndex = 6;
            this.rbWithoutDiscount.TabStop = true;
            this.rbWithoutDiscount.Text = "Neaplikovat žádné slevy";
            this.rbWithoutDiscount.UseVisualStyleBackColor = true;
            // 
            // rbOnlyProductDiscount
            // 
            this.rbOnlyProductDiscount.AutoSize = true;
            this.rbOnlyProductDiscount.Location = new System.Drawing.Point(10, 25);
            this.rbOnlyProductDiscount.Name = "rbOnlyProductDiscount";
            this.rbOnlyProductDiscount.Size = new System.Drawing.Size(123, 17);
            this.rbOnlyProductDiscount.TabIndex = 7;
            this.rbOnlyProductDiscount.TabStop = true;
            this.rbOnlyProductDiscount.Text = "Pouze slevy výrobku";
            this.rbOnlyProductDiscount.UseVisualStyleBackColor = true;
            this.rbOnlyProductDiscount.CheckedChanged += new System.EventHandler(this.chbExtrapayInPrice_CheckedChanged);
            // 
            // rbOnlyVolumeDiscount
            // 
            this.rbOnlyVolumeDiscount.AutoSize = true;
            this.rbOnlyVolumeDiscount.Location = new System.Drawing.Point(10, 48);
            this.rbOnlyVolumeDiscount.Name = "rbOnlyVolumeDiscount";
            this.rbOnlyVolumeDiscount.Size = new System.Drawing.Size(131, 17);
            this.rbOnlyVolumeDiscount.TabIndex = 8;
            this.rbOnlyVolumeDiscount.TabStop = true;
            this.rbOnlyVolumeDiscount.Text = "Pouze objemové slevy";
            this.rbOnlyVolumeDiscount.UseVisualStyleBackColor = true;
            this.rbOnlyVolumeDiscount.CheckedChanged += new System.EventHandler(this.chbExtrapayInPrice_CheckedChanged);
            // 
            // rbAllDiscounts
            // 
            this.rbAllDiscounts.AutoSize = true;
            this.rbAllDiscounts.Location = new System.Drawing.Point(10, 71);
            this.rbAllDiscounts.Name = "rbAllDiscounts";
            this.rbAllDiscounts.Size = new System.Drawing.Size(93, 17);
            this.rbAllDiscounts.TabIndex = 9;
            this.rbAllDiscounts.TabStop = true;
            this.rbAllDiscounts.Text = "Všechny slevy";
            this.rbAllDiscounts.UseVisualStyleBackColor = true;
            this.rbAllDiscounts.CheckedChanged += new System.EventHandler(this.chbExtrapayInPrice_CheckedChanged);
            // 
            // pDelivery
            // 
            this.pDelivery.BackColor = System.Drawing.SystemColors.ControlLight;
            this.pDelivery.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.pDelivery.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.pDelivery.DrawBottomLine = false;
            this.pDelivery.DrawGradient = true;
            this.pDelivery.DrawLeftLine = false;
            this.pDelivery.DrawRightLine = false;
            this.pDelivery.DrawTopLine = false;
            this.pDelivery.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.pDelivery.FrameBottomColor = System.Drawing.SystemColors.ControlDarkDark;
            this.pDelivery.FrameLeftColor = System.Drawing.SystemColors.ControlDarkDark;
            this.pDelivery.FrameRightColor = System.Drawing.SystemColors.ControlDarkDark;
            this.pDelivery.FrameTopColor = System.Drawing.Color.FromArgb(212, 208, 200);
            this.pDelivery.GradientAngle = 90F;
            this.pDelivery.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.pDelivery.Image = null;
            this.pDelivery.ImageXPos = 4;
            this.pDelivery.ImageYPos = 3;
            this.pDelivery.Location = new System.Drawing.Point(258, 144);
            this.pDelivery.Name = "pDelivery";
            this.pDelivery.Size = new System.Drawing.Size(228, 19);
            this.pDelivery.TabIndex = 4;
            this.pDelivery.Text = "Poštovné a balné";
            this.pDelivery.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // chbIncludePayment
            // 
            this.chbIncludePayment.AutoSize = true;
            this.chbIncludePayment.Location = new System.Drawing.Point(258, 205);
            this.chbIncludePayment.Name = "chbIncludePayment";
            this.chbIncludePayment.Size = new System.Drawing.Size(228, 30);
            this.chbIncludePayment.TabIndex = 11;
            this.chbIncludePayment.Text = "Příplatky ovlivňují výši příplatku za platbu \r\n(vstupují do výpočtu příplatku)";
            this.chbIncludePayment.UseVisualStyleBackColor = true;
            this.chbIncludePayment.CheckedChanged += new System.EventHandler(this.chbExtrapayInPrice_CheckedChanged);
            // 
            // chbIncludeDelivery
            // 
            this.chbIncludeDelivery.AutoSize = true;
            this.chbIncludeDelivery.Location = new System.Drawing.Point(258, 169);
            this.chbIncludeDelivery.Name = "chbIncludeDelivery";
            this.chbIncludeDelivery.Size = new System.Drawing.Size(195, 30);
            this.chbIncludeDelivery.TabIndex = 10;
            this.chbIncludeDelivery.Text = "Příplatky ovlivňují výši poštovného \r\n(vstupují do výpočtu poštovného)";
            this.chbIncludeDelivery.UseVisualStyleBackColor = true;
            this.chbIncludeDelivery.CheckedChanged += new System.EventHandler(this.chbExtrapayInPrice_CheckedChanged);
            // 
            // pInclude
            // 
            this.pInclude.BackColor = System.Drawing.SystemColors.ControlLight;
            this.pInclude.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.pInclude.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.pInclude.DrawBottomLine = false;
            this.pInclude.DrawGradient = true;
            this.pInclude.DrawLeftLine = false;
            this.pInclude.DrawRightLine = false;
            this.pInclude.DrawTopLine = false;
            this.pInclude.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.pInclude.FrameBottomColor = System.Drawing.SystemColors.ControlDarkDark;
            this.pInclude.FrameLeftColor = System.Drawing.SystemColors.ControlDarkDark;
            this.pInclude.FrameRightColor = System.Drawing.SystemColors.ControlDarkDark;
            this.pInclude.FrameTopColor = System.Drawing.Color.FromArgb(212, 208, 200);
            this.pInclude.GradientAngle = 90F;
            this.pInclude.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.pInclude.Image = null;
            this.pInclude.ImageXPos = 4;
            this.pInclude.ImageYPos = 3;
            this.pInclude.Location = new System.Drawing.Point(6, 144);
            this.pInclude.Name = "pInclude";
            this.pInclude.Size = new System.Drawing.Size(239, 19);
            this.pInclude.TabIndex = 4;
            this.pInclude.Text = "Příplatek zahrnout";
            this.pInclude.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // pDiscount
            // 
            this.pDiscount.BackColor = System.Drawing.SystemColors.ControlLight;
            this.pDiscount.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.pDiscount.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.pDiscount.DrawBottomLine = false;
            this.pDiscount.DrawGradient = true;
            this.pDiscount.DrawLeftLine = false;
            this.pDiscount.DrawRightLine = false;
            this.pDiscount.DrawTopLine = false;
            this.pDiscount.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.pDiscount.FrameBottomColor = System.Drawing.SystemColors.ControlDarkDark;
            this.pDiscount.FrameLeftColor = System.Drawing.SystemColors.ControlDarkDark;
            this.pDiscount.FrameRightColor = System.Drawing.SystemColors.ControlDarkDark;
            this.pDiscount.FrameTopColor = System.Drawing.Color.FromArgb(212, 208, 200);
            this.pDiscount.GradientAngle = 90F;
            this.pDiscount.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.pDiscount.Image = null;
            this.pDiscount.ImageXPos = 4;
            this.pDiscount.ImageYPos = 3;
            this.pDiscount.Location = new System.Drawing.Point(257, 15);
            this.pDiscount.Name = "pDiscount";
            this.pDiscount.Size = new System.Drawing.Size(229, 19);
            this.pDiscount.TabIndex = 3;
            this.pDiscount.Text = "Aplikace slev na příplatek";
            this.pDiscount.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // pGeneral
            // 
            this.pGeneral.BackColor = System.Drawing.SystemColors.ControlLight;
            this.pGeneral.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.pGeneral.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.pGeneral.DrawBottomLine = false;
            this.pGeneral.DrawGradient = true;
            this.pGeneral.DrawLeftLine = false;
            this.pGeneral.DrawRightLine = false;
            this.pGeneral.DrawTopLine = false;
            this.pGeneral.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.pGeneral.FrameBottomColor = System.Drawing.SystemColors.ControlDarkDark;
            this.pGeneral.FrameLeftColor = System.Drawing.SystemColors.ControlDarkDark;
            this.pGeneral.FrameRightColor = System.Drawing.SystemColors.ControlDarkDark;
            this.pGeneral.FrameTopColor = System.Drawing.Color.FromArgb(212, 208, 200);
            this.pGeneral.GradientAngle = 90F;
            this.pGeneral.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.pGeneral.Image = null;
            this.pGeneral.ImageXPos = 4;
            this.pGeneral.ImageYPos = 3;
            this.pGeneral.Location = new System.Drawing.Point(6, 15);
            this.pGeneral.Name = "pGeneral";
            this.pGeneral.Size = new System.Drawing.Size(239, 19);
            this.pGeneral.TabIndex = 2;
            this.pGeneral.Text = "Základní parametry";
            this.pGeneral.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // chbIncludeComponents
            // 
            this.chbIncludeComponents.AutoSize = true;
            this.chbIncludeComponents.Location = new System.Drawing.Point(6, 63);
            this.chbIncludeComponents.Name = "chbIncludeComponents";
            this.chbIncludeComponents.Size = new System.Drawing.Size(211, 17);
            this.chbIncludeComponents.TabIndex = 1;
            this.chbIncludeComponents.Text = "Vztahuje se i na komponenty v sestavě";
            this.chbIncludeComponents.UseVisualStyleBackColor = true;
            this.chbIncludeComponents.CheckedChanged += new System.EventHandler(this.chbExtrapayInPrice_CheckedChanged);
            // 
            // chbExtrapayInPrice
            // 
            this.chbExtrapayInPrice.AutoSize = true;
            this.chbExtrapayInPrice.Location = new System.Drawing.Point(6, 40);
            this.chbExtrapayInPrice.Name = "chbExtrapayInPrice";
            this.chbExtrapayInPrice.Size = new System.Drawing.Size(220, 17);
            this.chbExtrapayInPrice.TabIndex = 0;
            this.chbExtrapayInPrice.Text = "Příplatek je již zahrnut v cenách výrobku";
            this.chbExtrapayInPrice.UseVisualStyleBackColor = true;
            this.chbExtrapayInPrice.CheckedChanged += new System.EventHandler(this.chbExtrapayInPrice_CheckedChanged);
            // 
            // tabShowExtraPay
            // 
            this.tabShowExtraPay.Controls.Add(this.pTags);
            this.tabShowExtraPay.Controls.Add(this.pTexts);
            this.tabShowExtraPay.Location = new System.Drawing.Point(4, 22);
            this.tabShowExtraPay.Name = "tabShowExtraPay";
            this.tabShowExtraPay.Padding = new System.Windows.Forms.Padding(3);
            this.tabShowExtraPay.Size = new System.Drawing.Size(490, 270);
            this.tabShowExtraPay.TabIndex = 1;
            this.tabShowExtraPay.Text = "Zobrazování příplatku na webu";
            this.tabShowExtraPay.UseVisualStyleBackColor = true;
            // 
            // pTags
            // 
            this.pTags.Controls.Add(this.avThinPanel1);
            this.pTags.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pTags.Location = new System.Drawing.Point(3, 106);
            this.pTags.Name = "pTags";
            this.pTags.Size = new System.Drawing.Size(484, 161);
            this.pTags.TabIndex = 1;
            // 
            // avThinPanel1
            // 
            this.avThinPanel1.BackColor = System.Drawing.SystemColors.ControlLight;
            this.avThinPanel1.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.avThinPanel1.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.avThinPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.avThinPanel1.DrawBottomLine = false;
            this.avThinPanel1.DrawGradient = true;
            this.avThinPanel1.DrawLeftLine = false;
            this.avThinPanel1.DrawRightLine = false;
            this.avThinPanel1.DrawTopLine = false;
            this.avThinPanel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.avThinPanel1.FrameBottomColor = System.Drawing.SystemColors.ControlDarkDark;
            this.avThinPanel1.FrameLeftColor = System.Drawing.SystemColors.ControlDarkDark;
            this.avThinPanel1.FrameRightColor = System.Drawing.SystemColors.ControlDarkDark;
            this.avThinPanel1.FrameTopColor = System.Drawing.Color.FromArgb(212, 208, 200);
            this.avThinPanel1.GradientAngle = 90F;
            this.avThinPanel1.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.avThinPanel1.Image = null;
            this.avThinPanel1.ImageXPos = 4;
            this.avThinPanel1.ImageYPos = 3;
            this.avThinPanel1.Location = new System.Drawing.Point(0, 0);
            this.avThinPanel1.Name = "avThinPanel1";
            this.avThinPanel1.Size = new System.Drawing.Size(484, 19);
            this.avThinPanel1.TabIndex = 3;
            this.avThinPanel1.Text = "Konfigurace zobrazování";
            this.avThinPanel1.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            this.avThinPanel1.Paint += new System.Windows.Forms.PaintEventHandler(this.avThinPanel1_Paint);
            // 
            // pTexts
            // 
            this.pTexts.Controls.Add(this.avThinPanel2);
            this.pTexts.Dock = System.Windows.Forms.DockStyle.Top;
            this.pTexts.Location = new System.Drawing.Point(3, 3);
            this.pTexts.Name = "pTexts";
            this.pTexts.Size = new System.Drawing.Size(484, 103);
            this.pTexts.TabIndex = 0;
            // 
            // avThinPanel2
            // 
            this.avThinPanel2.BackColor = System.Drawing.SystemColors.ControlLight;
            this.avThinPanel2.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.avThinPanel2.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.avThinPanel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.avThinPanel2.DrawBottomLine = false;
            this.avThinPanel2.DrawGradient = true;
            this.avThinPanel2.DrawLeftLine = false;
            this.avThinPanel2.DrawRightLine = false;
            this.avThinPanel2.DrawTopLine = false;
            this.avThinPanel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.avThinPanel2.FrameBottomColor = System.Drawing.SystemColors.ControlDarkDark;
            this.avThinPanel2.FrameLeftColor = System.Drawing.SystemColors.ControlDarkDark;
            this.avThinPanel2.FrameRightColor = System.Drawing.SystemColors.ControlDarkDark;
            this.avThinPanel2.FrameTopColor = System.Drawing.Color.FromArgb(212, 208, 200);
            this.avThinPanel2.GradientAngle = 90F;
            this.avThinPanel2.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.avThinPanel2.Image = null;
            this.avThinPanel2.ImageXPos = 4;
            this.avThinPanel2.ImageYPos = 3;
            this.avThinPanel2.Location = new System.Drawing.Point(0, 0);
            this.avThinPanel2.Name = "avThinPanel2";
            this.avThinPanel2.Size = new System.Drawing.Size(484, 19);
            this.avThinPanel2.TabIndex = 4;
            this.avThinPanel2.Text = "Texty k příplatku";
            this.avThinPanel2.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button1.Location = new System.Drawing.Point(428, 303);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 13;
            this.button1.Text = "Storno";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button2.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button2.Location = new System.Drawing.Point(347, 303);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 12;
            this.button2.Text = "OK";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // rbIncludeCataloguePrice
            // 
            this.rbIncludeCataloguePrice.AutoSize = true;
            this.rbIncludeCataloguePrice.Location = new System.Drawing.Point(3, 8);
            this.rbIncludeCataloguePrice.Name = "rbIncludeCataloguePrice";
            this.rbIncludeCataloguePrice.Size = new System.Drawing.Size(211, 17);
            this.rbIncludeCataloguePrice.TabIndex = 6;
            this.rbIncludeCataloguePrice.TabStop = true;
            this.rbIncludeCataloguePrice.Text = "Do ceny výrobku zobrazené v katalogu";
            this.rbIncludeCataloguePrice.UseVisualStyleBackColor = true;
            // 
            // ExtraPaySetting
            // 
            this.AcceptButton = this.button2;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button1;
            this.ClientSize = new System.Drawing.Size(508, 331);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.mkTabControl1);
            this.Name = "ExtraPaySetting";
            this.Padding = new System.Windows.Forms.Padding(5, 5, 5, 30);
            this.Text = "ExtraPaySetting";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ExtraPaySetting_FormClosing);
            this.Load += new System.EventHandler(this.ExtraPaySetting_Load);
            this.mkTabControl1.ResumeLayout(false);
            this.tpSetting.ResumeLayout(false);
            this.tpSetting.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.tabShowExtraPay.ResumeLayout(false);
            this.pTags.ResumeLayout(false);
            this.pTexts.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
