/*
 * Shows extra-pay (discount) records in a codebook grid, grouped by the discount types chosen in a
 * toolbar combo. The constructor fills the combo and the parallel list ldtc with the same types in
 * the same order, so a combo index also indexes ldtc. Changing the group calls PrepareData, which
 * builds a fresh collection. SetCollectionParameters stamps the selected type onto a collection,
 * and CellValueNeeded formats each grid cell from its Discount. InstanceInfo holds static
 * references that must be assigned before the codebook is constructed, because the constructor
 * already reads InstanceInfo.Infrastructure.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.GUI.Components;

namespace Quaretix.InShop.Designer.Modules.ExtraPay
{
    /// <summary>
    /// Komunikace s globálně platnými informacemi
    /// </summary>
    class InstanceInfo
    {
        public static ModuleControl Instance; 
        public static InterModuleMethodInvoker Invoker;
        public static DesignerInfrastructure Infrastructure;
        public static IDesignerModule ModuleInstance;

        /// <summary>
        /// Requires ModuleInstance to be set; a module named "ExtraPay" gives "Modules.ExtraPay".
        /// </summary>
        public static String GetSQLConfigModuleSectionName()
        {
            return String.Format("Modules.{0}", ModuleInstance.ModuleName);
        }
    }

    public class ExtraPayCodeBook : BaseCodebook
    {

        private ToolStripLabel lbExtraPaysGroups;
        private ToolStripComboBox cbExtraPaysGroups;
        private ToolStripButton cbExtraPaysSetting;
        /// <summary>
        /// Kept in step with cbExtraPaysGroups.Items: entry i here is the type shown at combo index
        /// i.
        /// </summary>
        private List<DiscountType> ldtc = new List<DiscountType>();
        private Type CLIENT_USER_CONTROL_TYPE = typeof(ExtraPayCodeBookEdit);
        private IContainer components = null;


        /// <summary>
        /// Only valid while a group is selected; with SelectedIndex -1 the list lookup throws.
        /// </summary>
        public int DiscountType
        {
            get { return ldtc[cbExtraPaysGroups.SelectedIndex].IDDiscountType; }
        }


        public ExtraPayCodeBook()
        {
            InitializeComponent();

            lbExtraPaysGroups = new ToolStripLabel();
            cbExtraPaysGroups = new ToolStripComboBox();
            cbExtraPaysGroups.DropDownStyle = ComboBoxStyle.DropDownList;
            cbExtraPaysGroups.SelectedIndexChanged += new EventHandler(cbExtraPayGroups_SelectedIndexChanged);
            cbExtraPaysGroups.Click += new EventHandler(cbExtraPayGroups_Click);
            cbExtraPaysSetting = new ToolStripButton(InstanceInfo.Infrastructure.LanguageManager.GetString(2513));
            cbExtraPaysSetting.Click += new EventHandler(cbExtraPaysSetting_Click);

            UserToolStrip.Items.Add(lbExtraPaysGroups);
            UserToolStrip.Items.Add(cbExtraPaysGroups);
            UserToolStrip.Items.Add(cbExtraPaysSetting);

            cbExtraPaysGroups.AutoSize = false;
            cbExtraPaysGroups.Width = 250;

            UserToolStrip.Visible = true;

            // Only types with an ID above 100 are offered; for example 101 is listed and 100 is
            // not.
            DiscountTypeCollection dtc = InstanceInfo.Infrastructure.BusinessCore.PriceModule.DiscountTypes;
            
            // BeginUpdate/EndUpdate suspend repainting while the items are added one by one.
            cbExtraPaysGroups.BeginUpdate();
            for (int i = 0; i < dtc.Count; i++)
            {
                if (dtc[i].IDDiscountType > 100)
                {
                    ldtc.Add(dtc[i]);

                    cbExtraPaysGroups.Items.Add(dtc[i].Description);
                }
            }
            cbExtraPaysGroups.EndUpdate();
            cbExtraPaysGroups.Invalidate();

            InfoPanelPosition = InfoPanelPositionEnum.LEFT;
            HelpTopic = @"nastaveni\priplatky.html";
        }

        #region ovladače

        void cbExtraPaysSetting_Click(object sender, EventArgs e)
        {
            ExtraPaySetting ExtraPaySetting = new ExtraPaySetting();

            // Passes the type behind the current combo entry, so a group must be selected.
            ExtraPaySetting.DiscountType = ldtc[cbExtraPaysGroups.SelectedIndex];

            ExtraPaySetting.ShowDialog();
        }

        void cbExtraPayGroups_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Disabled so the selection cannot change mid-reload; the finally block re-enables it
            // even when PrepareData throws.
            cbExtraPaysGroups.Enabled = false;

            
                if (cbExtraPaysGroups.SelectedIndex < 0)
                {
                    // Assigning 0 raises this handler again, and that nested call loads the data
                    // and re-enables the combo.
                    cbExtraPaysGroups.SelectedIndex = 0;
                }
                else
                {
                    try
                    {
                    PrepareData();
                }
                    
                    finally
                    {
                        cbExtraPaysGroups.Enabled = true;
                    }
                }
                
                    
            
        }

        void cbExtraPayGroups_Click(object Sender, EventArgs Args)
        {
        }

        #endregion

        public override MasterEditForm GetMasterEditFormForEdit(EditorModes editorMode, int index)
        {
            // In Edit mode an editor already open for the same primary key is restored if
            // minimized and brought to front; returning null means no new form was made.
            if (editorMode == EditorModes.Edit)
            {
                MasterEditForm ed = GetOpenedMasterForm(((BaseBusinessObject)DataCollection[index]).PrimaryKey);
                
                if (ed !=null)
                {
                    if (ed.WindowState == FormWindowState.Minimized)
                        ed.WindowState = FormWindowState.Normal;
                    ed.Activate();
                    return null;
                }
            }

            MasterEditForm form = new MasterEditForm(GetType().Name, 
                                                     Infrastructure, 
                                                     Infrastructure.InterModuleMethodInvoker,
                                                     editorMode);
            form.Codebook = this;
            form.DataCollection = DataCollection;

            // An Add form gets no Index because it has no existing row.
            if (editorMode != EditorModes.Add)
                form.Index = index;

            // The editor control is created by reflection from CLIENT_USER_CONTROL_TYPE, so that
            // type needs a public parameterless constructor.
            form.ClientUserControl = (UserControl)Activator.CreateInstance(CLIENT_USER_CONTROL_TYPE);
            return form;
        }

        public override void DeleteItem()
        {
            DeleteItem(Infrastructure.LanguageManager.GetString(2463));
        }

        public override void PrepareGUI()
        {
            base.PrepareGUI();
            HeaderText = Infrastructure.LanguageManager.GetString(2464);
            cbExtraPaysSetting.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2501);
        }



        /// <summary>
        /// Limits the collection to the selected group, if one is selected. The group's numeric ID is cast straight to
        /// EnumDiscountType.
        /// </summary>
        public override void SetCollectionParameters(SortedCollection collection)
        {
            if (cbExtraPaysGroups.SelectedIndex > -1)
                (collection.BasicCollection as DiscountCollection).DiscountType = (EnumDiscountType)ldtc[cbExtraPaysGroups.SelectedIndex].IDDiscountType;

        }

        public override void PrepareData()
        {
            BasicCollection bc = null;
            // Rows are cleared before the data source is replaced.
            DataGrid.Rows.Clear();

            // Selecting the first group raises SelectedIndexChanged, which runs PrepareData in a
            // nested call before this call continues.
            if (cbExtraPaysGroups.SelectedIndex < 0 && cbExtraPaysGroups.Items.Count > 0)
            {
                cbExtraPaysGroups.SelectedIndex = 0;                
            }

            if (cbExtraPaysGroups.SelectedIndex > -1)
            {
                // With a group selected, all discounts are fetched and turned into a view;
                // otherwise an empty DiscountCollection still gives the grid a collection to bind.
                bc = InstanceInfo.Infrastructure.BusinessCore.GetDiscounts();
                
                bc = bc.GetView();
            }
            else
            {
                bc = InstanceInfo.Infrastructure.BusinessCore.GetEmptyCollection(typeof (DiscountCollection));                
                
            }

            DataCollection = new SortedCollection(bc);
        }


        protected override void PaintCellBitmap(object sender, Quaretix.InShop.Designer.GUI.Components.PaintCellBitmapEventArgs e)
        {
            base.PaintCellBitmap(sender, e);
        }

        protected override void CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            string fd;
            Discount x;

            fd = DataGrid.GridDefinition.Columns[e.ColumnIndex].Name;
            x = GetItemFromCollection(e.RowIndex) as Discount;

            // Stored values are negated for display: a percentage value of -10 shows as "10 %".
            // For absolute values Int32.MinValue or MaxValue shows localized text 2514 instead of
            // a price.
            if (fd == @"value")
            {
                if (!x.IsAbsolute)
                {
                    e.Value = string.Format("{0} %", -x.Value);
                }
                else
                {
                    e.Value = ((x.Value == Int32.MinValue) || (x.Value == Int32.MaxValue)) ? InstanceInfo.Infrastructure.LanguageManager.GetString(2514) : InstanceInfo.Infrastructure.BusinessCore.PriceModule.DefaultCurrency.FormatPrice(-x.Value);
                }
            }
            else if (fd == @"valuewithvat")
            {
                // The percentage branch formats Value, not ValueWithVat, so both columns show the
                // same percentage.
                if (!x.IsAbsolute)
                {
                    e.Value = string.Format("{0} %", -x.Value);
                }
                else
                {
                    e.Value = ((x.ValueWithVat == Int32.MinValue) || (x.ValueWithVat == Int32.MaxValue)) ? InstanceInfo.Infrastructure.LanguageManager.GetString(2514) : InstanceInfo.Infrastructure.BusinessCore.PriceModule.DefaultCurrency.FormatPrice(-x.ValueWithVat);
                }
            }

            else if (fd == @"textid")
            {
                // Three leading spaces indent the text ID within its cell.
                e.Value = @"   " + x.TextID;
            }
            else if (fd == @"isabsolute")
            {
                e.Value = x.IsAbsolute ? InstanceInfo.Infrastructure.LanguageManager.GetString(2470): InstanceInfo.Infrastructure.LanguageManager.GetString(2471);
            }
            else base.CellValueNeeded(sender, e);
        }

        public override string ModalWindowCaption
        {
            // Returns an empty caption until Infrastructure is assigned.
            get {if (Infrastructure != null) return Infrastructure.LanguageManager.GetString(2465); else return string.Empty;}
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
            this.SuspendLayout();
            // 
            // ExtraPayCodeBook
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ExtraPayCodeBook";
            this.ResumeLayout(false);

        }
    }
}
