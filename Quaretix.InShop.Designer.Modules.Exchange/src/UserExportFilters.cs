/*
 * Lets the user limit which records the export includes. LoadConfig builds the options from the
 * shared ExportData: the saved filters of the calling module go into the combo box, and the
 * marked-items option is enabled and preselected when there are marked IDs. UpdateEnabled keeps
 * the combo box and the value box usable only while they matter. ValidateForm writes the final
 * choice into ExportData by calling FillData.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Quaretix.InShop.Designer.Codebooks;

namespace Quaretix.InShop.Designer.Modules.Exchange
{
    /// <summary>
    /// Export wizard page choosing which records go to the export: all of them, those of a saved
    /// filter of the calling module (with its value when the filter asks for one), or only the
    /// items the user marked (ExportData.SelectedIDs). FillData stores the choice as
    /// ExportData.ExportFilter; null exports everything.
    /// </summary>
    public class UserExportFilters : UserControl, IWizzardItem
    {
        private ExportData _Data;

        public UserExportFilters()
        {
            InitializeComponent();
            // If localization fails, the error is logged and the page keeps the texts set in
            // InitializeComponent.
            try
            {
                InstanceInfo.Infrastructure.LanguageManager.LocalizeControl(this);
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        public bool CancelAction()
        {
            return true;
        }

        public void LoadConfig(IExchangeData ExchangeData)
        {
            _Data = (ExportData)ExchangeData;
            ((WizzForm)this.ParentForm).PictureVisible = true;

            // The saved filters of the module that asked for the export.
            cbFilters.Items.Clear();
            // With no module GUID there are no filters to list, so the filter option stays
            // disabled; a GUID string that isn't well formed makes the Guid constructor throw.
            if (!String.IsNullOrEmpty(_Data.ModuleGuid))
            {
                foreach (Filter filter in new FilterManager(InstanceInfo.Infrastructure).GetFilters(new Guid(_Data.ModuleGuid)))
                    cbFilters.Items.Add(filter);
            }
            cbFilters.DisplayMember = "Name";
            rbExportFilter.Enabled = cbFilters.Items.Count > 0;
            // The first filter is preselected, so that choosing the filter option always has a
            // filter to use.
            if (cbFilters.Items.Count > 0 && cbFilters.SelectedIndex < 0)
                cbFilters.SelectedIndex = 0;

            int selected = _Data.SelectedIDs == null ? 0 : _Data.SelectedIDs.Count;
            rbExportSelected.Enabled = selected > 0;
            if (selected > 0)
            {
                // The count text replaces the button caption only when the localized format
                // exists; for example, with 3 marked IDs the caption shows the count 3.
                string format = InstanceInfo.Infrastructure.LanguageManager.GetString("UserExportFilters.rbExportSelectedWithCount");
                if (!String.IsNullOrEmpty(format))
                    rbExportSelected.Text = InstanceInfo.Infrastructure.LanguageManager.FormatCountString(format, selected);
                // Marked items are what the user asked for, so they are offered first.
                if (!rbExportFilter.Checked)
                    rbExportSelected.Checked = true;
            }
            // Runs last, so the enabled state matches the buttons as LoadConfig left them.
            UpdateEnabled();
        }

        public void FillData()
        {
            // Marked items come first: their IDs are copied into a new Filter as an array.
            if (rbExportSelected.Checked && _Data.SelectedIDs != null)
            {
                Filter filter = new Filter();
                filter.SelectedIDs = _Data.SelectedIDs.ToArray();
                _Data.ExportFilter = filter;
            }
            else if (rbExportFilter.Checked && cbFilters.SelectedItem != null)
            {
                Filter filter = new Filter();
                ((Filter)cbFilters.SelectedItem).CopyTo(filter);
                // The typed value is set on the new Filter that CopyTo filled, not on the item in
                // the combo box.
                if (filter.NeedValue)
                    filter.SetValueInConditions(txFilterValue.Text, false);
                _Data.ExportFilter = filter;
            }
            else
                _Data.ExportFilter = null;
        }

        /// <summary>
        /// FillData runs here, so leaving the page stores the choice; no choice is rejected.
        /// </summary>
        public bool ValidateForm()
        {
            FillData();
            return true;
        }

        private void UpdateEnabled()
        {
            cbFilters.Enabled = rbExportFilter.Checked;
            // For example, with the filter option checked and a selected filter whose NeedValue is
            // false, the value label and box stay disabled.
            bool needValue = rbExportFilter.Checked && cbFilters.SelectedItem != null && ((Filter)cbFilters.SelectedItem).NeedValue;
            lblFilterValue.Enabled = txFilterValue.Enabled = needValue;
        }

        /// <summary>
        /// Attached to all three radio buttons and to the combo box's selection change.
        /// </summary>
        private void Choice_Changed(object sender, EventArgs e)
        {
            UpdateEnabled();
        }

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;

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
            this.components = new System.ComponentModel.Container();
            this.lblTitle = new System.Windows.Forms.Label();
            this.rbExportAll = new System.Windows.Forms.RadioButton();
            this.rbExportFilter = new System.Windows.Forms.RadioButton();
            this.cbFilters = new System.Windows.Forms.ComboBox();
            this.lblFilterValue = new System.Windows.Forms.Label();
            this.txFilterValue = new System.Windows.Forms.TextBox();
            this.rbExportSelected = new System.Windows.Forms.RadioButton();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblTitle.Location = new System.Drawing.Point(3, 0);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Text = "Výběr exportovaných položek";
            // 
            // rbExportAll
            // 
            this.rbExportAll.AutoSize = true;
            this.rbExportAll.Checked = true;
            this.rbExportAll.Location = new System.Drawing.Point(6, 32);
            this.rbExportAll.Name = "rbExportAll";
            this.rbExportAll.TabIndex = 0;
            this.rbExportAll.TabStop = true;
            this.rbExportAll.Text = "Exportovat všechny položky";
            this.rbExportAll.CheckedChanged += new System.EventHandler(this.Choice_Changed);
            // 
            // rbExportFilter
            // 
            this.rbExportFilter.AutoSize = true;
            this.rbExportFilter.Location = new System.Drawing.Point(6, 58);
            this.rbExportFilter.Name = "rbExportFilter";
            this.rbExportFilter.TabIndex = 1;
            this.rbExportFilter.Text = "Exportovat podle filtru:";
            this.rbExportFilter.CheckedChanged += new System.EventHandler(this.Choice_Changed);
            // 
            // cbFilters
            // 
            this.cbFilters.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFilters.Location = new System.Drawing.Point(24, 80);
            this.cbFilters.Name = "cbFilters";
            this.cbFilters.Size = new System.Drawing.Size(282, 21);
            this.cbFilters.TabIndex = 2;
            this.cbFilters.SelectedIndexChanged += new System.EventHandler(this.Choice_Changed);
            // 
            // lblFilterValue
            // 
            this.lblFilterValue.AutoSize = true;
            this.lblFilterValue.Location = new System.Drawing.Point(21, 110);
            this.lblFilterValue.Name = "lblFilterValue";
            this.lblFilterValue.Text = "Hodnota filtru:";
            // 
            // txFilterValue
            // 
            this.txFilterValue.Location = new System.Drawing.Point(120, 107);
            this.txFilterValue.Name = "txFilterValue";
            this.txFilterValue.Size = new System.Drawing.Size(186, 20);
            this.txFilterValue.TabIndex = 3;
            // 
            // rbExportSelected
            // 
            this.rbExportSelected.AutoSize = true;
            this.rbExportSelected.Location = new System.Drawing.Point(6, 140);
            this.rbExportSelected.Name = "rbExportSelected";
            this.rbExportSelected.TabIndex = 4;
            this.rbExportSelected.Text = "Exportovat jen označené";
            this.rbExportSelected.CheckedChanged += new System.EventHandler(this.Choice_Changed);
            // 
            // UserExportFilters
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.rbExportAll);
            this.Controls.Add(this.rbExportFilter);
            this.Controls.Add(this.cbFilters);
            this.Controls.Add(this.lblFilterValue);
            this.Controls.Add(this.txFilterValue);
            this.Controls.Add(this.rbExportSelected);
            this.Name = "UserExportFilters";
            this.Size = new System.Drawing.Size(353, 323);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblTitle;
        /// <summary>
        /// Not checked in FillData; "all" falls through to the final branch, which stores a null
        /// filter.
        /// </summary>
        private System.Windows.Forms.RadioButton rbExportAll;
        private System.Windows.Forms.RadioButton rbExportFilter;
        private System.Windows.Forms.ComboBox cbFilters;
        private System.Windows.Forms.Label lblFilterValue;
        private System.Windows.Forms.TextBox txFilterValue;
        private System.Windows.Forms.RadioButton rbExportSelected;
        private System.Windows.Forms.ToolTip toolTip;
    }
}
