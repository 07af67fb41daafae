/*
 * Edits the volume-discount tiers as a three-column grid of minimum price, maximum price and
 * percentage. The tiers are loaded once from BusinessCore into DataCollection and edited in place,
 * and ShowDiscounts redraws the grid from that collection after every change. A cell edit runs in
 * three steps: CellBeginEdit swaps the formatted text for the raw number, CellParsing writes the
 * parsed number into the tier and RecalculatePrices keeps the bands continuous, and CellEndEdit
 * redraws. Adding a tier first passes a licence check on the tier count, and nothing reaches
 * storage until Save writes the whole collection. InstanceInfo.Infrastructure must be set before
 * the control is built, because nearly every method reads it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Data;

using Quaretix.InShop;
using Quaretix.InShop.BusinessLayer;

using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.Codebooks;

namespace Quaretix.InShop.Designer.Modules.Discounts
{
    /// <summary>
    /// Grid row i always shows DataCollection[i], so a row index from any grid event is also the
    /// collection index.
    /// </summary>
    public class ModuleControl : UserControl
    {
        #region Class parameters

        /// <summary>
        /// Sentinel maximum meaning "no upper limit". Only the last tier carries it, and it is
        /// shown as a text instead of a price.
        /// </summary>
        private const double MAX_PRICE = double.MaxValue;

        /// <summary>
        /// Loaded lazily on the first ShowDiscounts call, then edited in place until saved.
        /// </summary>
        private DiscountCollection DataCollection = null;

        #endregion Class parameters

        #region GUI

        private System.Windows.Forms.ImageList ilImages;
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel avGradientPanel2;
        private Quaretix.InShop.Designer.GUI.Components.AVThickPanel tpText;
        private System.Windows.Forms.Panel pnlClientArea;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton btnSaveChanges;
        private Quaretix.InShop.Designer.GUI.Components.DoubleBufferedPanel doubleBufferedPanel1;
        private System.Windows.Forms.DataGridView dgDiscounts;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton btnAdd;
        private System.Windows.Forms.ToolStripButton btnDelete;
        /// <summary>
        /// Column1, Column2 and Column3 are cells 0, 1 and 2: minimum price, maximum price and
        /// percentage.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column3;
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #endregion GUI

        #region Main

        /// <summary>
        /// The order of steps matters. UpdateGUI sets header texts on the columns
        /// InitializeComponent creates, ShowDiscounts loads the collection, and CheckRestrictions
        /// counts that loaded collection.
        /// </summary>
        public ModuleControl()
        {
            try
            {
                InitializeComponent();

                UpdateGUI();

                // The sync strip goes after the designer's items, so it appears to the right of
                // Delete. Its structure is filled before LoadStrips receives it.
                DataExchangeStrip strip = new DataExchangeStrip();
                this.toolStrip1.Items.Add(strip);
                DataExchangeStrip.SyncStructure syn = new DataExchangeStrip.SyncStructure();
                syn.DownloadAll = true;
                syn.SyncType = "SETTINGS";
                syn.UploadAll = true;
                syn.UploadChanges = true;
                syn.DownloadChanges = false;
                syn.SyncEnabled = false;
                strip.Infrastructure = InstanceInfo.Infrastructure;
                strip.LoadStrips(syn);

                this.ShowDiscounts();

                // Warns on open if the stored tiers already exceed the licence limit. The result
                // is ignored here.
                CheckRestrictions(false);
            }
            catch (Exception ex)
            {
                // A failure is only logged, so the control may be shown partly initialised.
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        public void LoadSettings()
        {}

        public void SaveSettings()
        {}

        /// <summary>
        /// This sets the texts first, and ThemeForm is applied last, after the controls have their
        /// final texts and states.
        /// </summary>
        private void UpdateGUI()
        {
            this.tpText.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1414);
            this.btnSaveChanges.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1174);
            this.btnAdd.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1418);
            this.btnDelete.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1419);

            // Save waits for the first change and Delete waits for a selection.
            this.btnSaveChanges.Enabled = this.btnDelete.Enabled = false;

            // Columns 0–2 take header texts 1415–1417 in order.
            for (int i = 0; i <= 2; i++) this.dgDiscounts.Columns[i].HeaderText = InstanceInfo.Infrastructure.LanguageManager.GetString(1415 + i);

            ThemeColorManager.ThemeForm(this);
        }

        /// <summary>
        /// This is safe to call repeatedly. The first call loads the tiers, and later calls only
        /// redraw the in-memory collection, so unsaved edits survive every redraw.
        /// </summary>
        public void ShowDiscounts()
        {
            // After the first load the collection is never fetched again, so discarding edits
            // would need a new control.
            if (this.DataCollection == null) this.DataCollection = InstanceInfo.Infrastructure.BusinessCore.GetVolumeDiscounts();

            // CurrentCellAddress is (-1, -1) when there is no current cell, and the range check
            // below then skips the restore.
            Point currentCell = dgDiscounts.CurrentCellAddress;
            // Rows are rebuilt only when the count changes. Otherwise cells are updated in place
            // and the current cell is kept.
            if (this.DataCollection.Count != dgDiscounts.RowCount)
            {
                // Clearing first and then setting RowCount creates the right number of blank rows,
                // and the loop fills every one of them.
                dgDiscounts.Rows.Clear();
                dgDiscounts.RowCount = this.DataCollection.Count;
            }
            for (int i = 0; i <= this.DataCollection.Count - 1; i++)
            {
                // Prices are shown in the default currency's format, so the cell text is not a
                // plain number. This is why CellBeginEdit puts the raw value back before editing.
                dgDiscounts.Rows[i].Cells[0].Value = InstanceInfo.Infrastructure.DefaultCurrency.FormatPrice(this.DataCollection[i].MinimumPrice);
                dgDiscounts.Rows[i].Cells[1].Value = this.DataCollection[i].MaximumPrice == MAX_PRICE ? InstanceInfo.Infrastructure.LanguageManager.GetString(1420) : InstanceInfo.Infrastructure.DefaultCurrency.FormatPrice(this.DataCollection[i].MaximumPrice);
                // The percentage is shown with a "%" suffix, for example 5 becomes "5%".
                dgDiscounts.Rows[i].Cells[2].Value = this.DataCollection[i].Value.ToString() + "%";

                DataGridViewCellStyle rowStyle = dgDiscounts.Rows[i].DefaultCellStyle;
                // Row 0 takes the odd-line colour and row 1 the even-line colour, so the banding
                // counts rows from one.
                rowStyle.BackColor = i % 2 == 0 ? ThemeColorManager.GetColorElementData(ColorElement.GridOddLineBackground).FirstColor : ThemeColorManager.GetColorElementData(ColorElement.GridEvenLineBackground).FirstColor;

                // The open-ended maximum of the last tier cannot be edited. Its selection colours
                // match its normal colours, so selecting it shows no highlight.
                if (this.DataCollection[i].MaximumPrice == MAX_PRICE)
                {
                    dgDiscounts.Rows[i].Cells[1].ReadOnly = true;
                    dgDiscounts.Rows[i].Cells[1].Style.BackColor = dgDiscounts.Rows[i].Cells[1].Style.SelectionBackColor = i % 2 == 0 ? ThemeColorManager.GetColorElementData(ColorElement.GridOddLineBackground).FirstColor : ThemeColorManager.GetColorElementData(ColorElement.GridEvenLineBackground).FirstColor;
                    dgDiscounts.Rows[i].Cells[1].Style.ForeColor = dgDiscounts.Rows[i].Cells[1].Style.SelectionForeColor = SystemColors.GrayText;
                }
                else
                {
                    // These styles are reset explicitly because rows are reused when the count is
                    // unchanged, and a cell may still carry the read-only look from before.
                    dgDiscounts.Rows[i].Cells[1].ReadOnly = false;
                    dgDiscounts.Rows[i].Cells[1].Style.ForeColor = SystemColors.ControlText;
                    dgDiscounts.Rows[i].Cells[1].Style.BackColor = i % 2 == 0 ? ThemeColorManager.GetColorElementData(ColorElement.GridOddLineBackground).FirstColor : ThemeColorManager.GetColorElementData(ColorElement.GridEvenLineBackground).FirstColor;
                    dgDiscounts.Rows[i].Cells[1].Style.SelectionForeColor = SystemColors.HighlightText;
                    dgDiscounts.Rows[i].Cells[1].Style.SelectionBackColor = SystemColors.Highlight;
                }
            }

            // The previous cell is restored only if it still exists, for example after a delete
            // made the grid shorter.
            if (currentCell.X > -1 && currentCell.X < dgDiscounts.ColumnCount && currentCell.Y > -1 && currentCell.Y < dgDiscounts.RowCount) dgDiscounts.CurrentCell = dgDiscounts[currentCell.X, currentCell.Y];
        }

        /// <summary>
        /// Keeps the tiers continuous and ordered. Each tier's minimum is raised to the previous
        /// tier's maximum, a tier whose minimum passed its maximum gets a one-unit band, and the
        /// last tier is always reopened to MAX_PRICE. For example, [0–100] followed by [50–200]
        /// becomes [0–100], [100–200]; setting that second minimum to 300 gives [300–301]. The
        /// collection must not be empty, because the last element is indexed directly.
        /// </summary>
        private void RecalculatePrices()
        {
            // The loop runs from the first tier to the last, so a raised minimum can push up this
            // tier's maximum and then the next tier's minimum. For example, [0–100], [100–200],
            // [200–MAX] with the first maximum set to 250 gives [0–250], [250–251], [251–MAX].
            for (int i = 0; i <= this.DataCollection.Count - 1; i++)
            {
                if (i > 0)
                { if (this.DataCollection[i].MinimumPrice < this.DataCollection[i - 1].MaximumPrice) this.DataCollection[i].MinimumPrice = this.DataCollection[i - 1].MaximumPrice; }
                if (this.DataCollection[i].MinimumPrice > this.DataCollection[i].MaximumPrice) this.DataCollection[i].MaximumPrice = this.DataCollection[i].MinimumPrice + 1;
            }
            this.DataCollection[this.DataCollection.Count - 1].MaximumPrice = MAX_PRICE;
        }

        /// <summary>
        /// Both '.' and ',' are mapped to the current culture's number decimal separator, one
        /// doubled separator is collapsed, and every character that is not a digit or that
        /// separator is dropped. With a "," separator, "12.5 %" becomes "12,5" and "1.,5" becomes
        /// "1,5". A minus sign is dropped too, so parsed values are never negative.
        /// </summary>
        private string RemoveAlphabetFromString(string value)
        {
            string currencySep = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;

            // Only one pass of collapsing is done. With a "," separator, "1..5" becomes "1,5", but
            // "1...5" becomes "1,,5", which then fails to parse, and the tier is left unchanged.
            value = value.Trim().Replace(".", currencySep).Replace(",", currencySep).Replace(currencySep + currencySep, currencySep);

            string validChars = "0123456789" + CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            StringBuilder result = new StringBuilder();
            // Spaces and other grouping characters are dropped, so "1 000" becomes "1000".
            for (int i = 0; i <= value.Length - 1; i++) { if (validChars.IndexOf(value[i]) >= 0) result.Append(value[i]); }

            return result.ToString();
        }

        /// <summary>
        /// This is called only after CheckRestrictions(true) has allowed one more tier.
        /// </summary>
        private void AddItem()
        {
            try
            {
                double minPrice = 0;

                if (this.DataCollection.Count > 0)
                {
                    // The current last tier loses its open end and becomes a one-unit band, and
                    // the new tier starts where that band ends. For example, [500–MAX] becomes
                    // [500–501] and the new tier is [501–MAX]. With no tiers yet, the new tier
                    // covers [0–MAX].
                    this.DataCollection[this.DataCollection.Count - 1].MaximumPrice = this.DataCollection[this.DataCollection.Count - 1].MinimumPrice + 1;
                    minPrice = this.DataCollection[this.DataCollection.Count - 1].MaximumPrice;
                }

                // The new tier comes from BusinessCore and is only added to the in-memory
                // collection. It is stored only when Save is clicked.
                Discount discount = InstanceInfo.Infrastructure.BusinessCore.CreateVolumeDiscount();

                discount.MinimumPrice = minPrice;
                discount.MaximumPrice = MAX_PRICE;
                discount.Value = 0;

                this.DataCollection.Add(discount);

                this.btnSaveChanges.Enabled = true;
                // The redraw adds the new row because the count changed. The shortened previous
                // tier then shows its one-unit maximum and becomes editable again.
                this.ShowDiscounts();
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        #endregion Main

        #region Restrictions

        /// <summary>
        /// This returns false only when a "volumediscount_count" limit is found and the counted
        /// tiers exceed it. For example, with a limit of 5 and 5 tiers, add mode counts 6 and
        /// blocks the add, while the open check counts 5 and passes.
        /// </summary>
        private bool CheckRestrictions(bool addMode)
        {
            bool result = true;

            try
            {
                // Restriction data is reloaded on every call, so the check uses whatever
                // TryLoadData currently provides.
                MSRestrictions.Instance.TryLoadData();

                if (MSRestrictions.Instance.IsDemo)
                {
                    result = true;
                }
                else
                {
                    if (MSRestrictions.Instance.Loaded && MSRestrictions.Instance.RestrictionProxyList != null)
                    {
                        foreach (MSRestrictionProxy item in MSRestrictions.Instance.RestrictionProxyList)
                        {
                            // Only the first entry with this key is checked. In demo mode, when
                            // restrictions are not loaded, or when loading throws, the result
                            // stays true.
                            if (item.Key == "volumediscount_count")
                            {
                                // In add mode the tier about to be added is counted too, so the
                                // limit blocks the add instead of being exceeded by it. The
                                // message still shows the current count.
                                int currentValue = addMode ? this.DataCollection.Count + 1 : this.DataCollection.Count;
                                int restrictionValue = (int)item.Value;

                                if (currentValue > restrictionValue)
                                {
                                    result = false;
                                    // The format arguments are, in order: the feature text 3839,
                                    // the tier count, the limit, and the two licence values.
                                    StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(0), string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(3792), InstanceInfo.Infrastructure.LanguageManager.GetString(3839), this.DataCollection.Count, restrictionValue, MSRestrictions.Instance.Licence, item.Licence), MessageBoxButtons.OK, MessageBoxIcon.Information);

                                }
                                else
                                {
                                    result = true;
                                }

                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }

            return result;
        }

        #endregion Restrictions

        #region GUI events

        /// <summary>
        /// This fires when editing of a cell starts. It switches the cell to the info colours,
        /// which CellEndEdit switches back.
        /// </summary>
        private void dgDiscounts_CellBeginEdit(object sender, System.Windows.Forms.DataGridViewCellCancelEventArgs e)
        {
            try
            {
                // Add and Delete stay disabled while a cell is edited. This keeps the row index
                // used by CellParsing pointing at the same tier.
                this.btnDelete.Enabled = this.btnAdd.Enabled = false;
                e.Cancel = false;

                this.dgDiscounts.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.ForeColor = SystemColors.InfoText;
                this.dgDiscounts.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.BackColor = SystemColors.Info;

                // The last tier's maximum is read-only, so case 1 never shows MAX_PRICE as a raw
                // number for editing.
                switch (e.ColumnIndex)
                {
                    default:
                        // The grid shows formatted text: a currency string, a "%" suffix, or a
                        // text for the open-ended maximum. While editing, the cell holds the raw
                        // number instead, so CellParsing receives something it can parse. Column 0
                        // falls under default.
                        this.dgDiscounts.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = this.DataCollection[e.RowIndex].MinimumPrice.ToString();
                        break;
                    case 1:
                        this.dgDiscounts.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = this.DataCollection[e.RowIndex].MaximumPrice.ToString();
                        break;
                    case 2:
                        this.dgDiscounts.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = this.DataCollection[e.RowIndex].Value.ToString();
                        break;
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// The theme colours are set back here only for the cell that was edited. ShowDiscounts
        /// then resets the whole row's style anyway.
        /// </summary>
        private void dgDiscounts_CellEndEdit(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
        {
            try
            {
                this.dgDiscounts.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.ForeColor = SystemColors.ControlText;
                // Even rows use the gradient start colour and odd rows the end colour, matching
                // ShowDiscounts.
                this.dgDiscounts.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.BackColor = e.RowIndex % 2 == 0 ? ThemeColorManager.GetColorElementData(ColorElement.GridOddLineBackground).FirstColor : ThemeColorManager.GetColorElementData(ColorElement.GridEvenLineBackground).FirstColor;
                
                // The redraw replaces the raw number left in the cell with the model's formatted
                // value. This also shows any tiers RecalculatePrices moved.
                this.ShowDiscounts();
                // Add and Delete are enabled again after every edit, whether or not the input was
                // accepted.
                this.btnDelete.Enabled = this.btnAdd.Enabled = true;
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// The result is written to the model only. The cell text is not used afterwards, because
        /// CellEndEdit redraws from DataCollection.
        /// </summary>
        private void dgDiscounts_CellParsing(object sender, System.Windows.Forms.DataGridViewCellParsingEventArgs e)
        {
            try
            {
                if (e != null)
                {
                    double value = 0;
                    bool empty = false;
                    empty = e.Value.ToString().Trim() == string.Empty;

                    // Empty input counts as 0. Input that still fails to parse leaves the tier
                    // unchanged, and CellEndEdit then redraws the cell from the model, so the
                    // previous value reappears.
                    if (empty || Double.TryParse(RemoveAlphabetFromString(e.Value.ToString()), out value))
                    {
                        // The row index maps straight to the tier. PrepareForUpdate is called on
                        // the tier before any of its values change.
                        Discount discount = this.DataCollection[e.RowIndex];
                        discount.PrepareForUpdate();

                        switch (e.ColumnIndex)
                        {
                            default:
                                discount.MinimumPrice = value;
                                this.btnSaveChanges.Enabled = true;
                                // Lowering a minimum below the previous maximum is undone. For
                                // example, with [0–100], [100–MAX], setting row 1's minimum to 50
                                // returns it to 100.
                                this.RecalculatePrices();
                                break;
                            case 1:
                                // Raising a maximum pushes the next tier up. For example, with
                                // [0–100], [100–MAX], setting row 0's maximum to 150 makes row 1
                                // start at 150.
                                discount.MaximumPrice = value;
                                this.btnSaveChanges.Enabled = true;
                                this.RecalculatePrices();
                                break;
                            case 2:
                                // The percentage is clamped to 0–100. Only price edits need
                                // RecalculatePrices.
                                discount.Value = Math.Max(0, Math.Min(value, 100));
                                this.btnSaveChanges.Enabled = true;
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        #endregion GUI events

        #region GUI event handlers

        private void btnSaveChanges_Click(object sender, System.EventArgs e)
        {
            // The wait cursor is restored in finally, so it is reset even when saving throws.
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            try
            {
                this.DataCollection.SaveCollection(false);
                // The Save button stays enabled if saving throws, so the save can be retried.
                this.btnSaveChanges.Enabled = false;
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
            finally
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }

        private void dgDiscounts_SelectionChanged(object sender, System.EventArgs e)
        {
            try
            {
                // Delete needs both rows and a selected cell, because btnDelete_Click reads
                // SelectedCells[0].
                this.btnDelete.Enabled = (this.dgDiscounts.RowCount > 0 && this.dgDiscounts.SelectedCells.Count > 0);
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        private void btnDelete_Click(object sender, System.EventArgs e)
        {
            try
            {
                // The selected cell's row index is used directly as the collection index to
                // remove.
                if (this.dgDiscounts.SelectedCells.Count > 0)
                {
                    // Only the row of the first selected cell is removed. Recalculation runs only
                    // when tiers remain, and it reopens the new last tier to MAX_PRICE.
                    this.DataCollection.Remove(this.dgDiscounts.SelectedCells[0].RowIndex);

                    if (this.DataCollection.Count > 0) this.RecalculatePrices();
                    this.btnSaveChanges.Enabled = true;
                    // The redraw rebuilds the rows because the count dropped. The previous current
                    // cell is restored only if it still exists.
                    this.ShowDiscounts();
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        private void btnAdd_Click(object sender, System.EventArgs e)
        {
            try
            {
                // When the limit is reached, CheckRestrictions has already shown the message, so a
                // false result simply ends the click.
                if (CheckRestrictions(true))
                {
                    this.AddItem();
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        #endregion GUI event handlers

        #region Designer

        /// <summary> 
        /// Die verwendeten Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ModuleControl));
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            this.ilImages = new System.Windows.Forms.ImageList(this.components);
            this.pnlClientArea = new System.Windows.Forms.Panel();
            this.avGradientPanel2 = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.doubleBufferedPanel1 = new Quaretix.InShop.Designer.GUI.Components.DoubleBufferedPanel();
            this.dgDiscounts = new System.Windows.Forms.DataGridView();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.btnSaveChanges = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.btnAdd = new System.Windows.Forms.ToolStripButton();
            this.btnDelete = new System.Windows.Forms.ToolStripButton();
            this.tpText = new Quaretix.InShop.Designer.GUI.Components.AVThickPanel();
            this.pnlClientArea.SuspendLayout();
            this.avGradientPanel2.SuspendLayout();
            this.doubleBufferedPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgDiscounts)).BeginInit();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ilImages
            // 
            this.ilImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilImages.ImageStream")));
            this.ilImages.TransparentColor = System.Drawing.Color.Transparent;
            this.ilImages.Images.SetKeyName(0, "kostka_small_bw.png");
            this.ilImages.Images.SetKeyName(1, "kostka_small.png");
            this.ilImages.Images.SetKeyName(2, "kostka_small_orange.png");
            this.ilImages.Images.SetKeyName(3, "outlook_slozka.png");
            // 
            // pnlClientArea
            // 
            this.pnlClientArea.Controls.Add(this.avGradientPanel2);
            this.pnlClientArea.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlClientArea.Location = new System.Drawing.Point(0, 0);
            this.pnlClientArea.Name = "pnlClientArea";
            this.pnlClientArea.Size = new System.Drawing.Size(773, 473);
            this.pnlClientArea.TabIndex = 6;
            // 
            // avGradientPanel2
            // 
            this.avGradientPanel2.ColorGradientEnd = SystemColors.ControlLight;
            this.avGradientPanel2.ColorGradientStart = SystemColors.ControlLightLight;
            this.avGradientPanel2.Controls.Add(this.doubleBufferedPanel1);
            this.avGradientPanel2.Controls.Add(this.tpText);
            this.avGradientPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.avGradientPanel2.DrawBottomLine = true;
            this.avGradientPanel2.DrawGradient = true;
            this.avGradientPanel2.DrawLeftLine = true;
            this.avGradientPanel2.DrawRightLine = true;
            this.avGradientPanel2.DrawTopLine = true;
            this.avGradientPanel2.FrameBottomColor = Color.Gray;
            this.avGradientPanel2.FrameLeftColor = Color.Gray;
            this.avGradientPanel2.FrameRightColor = Color.Gray;
            this.avGradientPanel2.FrameTopColor = Color.Gray;
            this.avGradientPanel2.GradientAngle = 90;
            this.avGradientPanel2.HorizontalStringAlignment = StringAlignment.Center;
            this.avGradientPanel2.Image = null;
            this.avGradientPanel2.ImageXPos = 4;
            this.avGradientPanel2.ImageYPos = 3;
            this.avGradientPanel2.Location = new Point(0, 0);
            this.avGradientPanel2.Name = "avGradientPanel2";
            this.avGradientPanel2.Size = new Size(773, 473);
            this.avGradientPanel2.TabIndex = 0;
            this.avGradientPanel2.VerticalStringAlignment = StringAlignment.Center;
            // 
            // doubleBufferedPanel1
            // 
            this.doubleBufferedPanel1.BackColor = System.Drawing.Color.Transparent;
            this.doubleBufferedPanel1.Controls.Add(this.dgDiscounts);
            this.doubleBufferedPanel1.Controls.Add(this.toolStrip1);
            this.doubleBufferedPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.doubleBufferedPanel1.Location = new System.Drawing.Point(0, 24);
            this.doubleBufferedPanel1.Name = "doubleBufferedPanel1";
            this.doubleBufferedPanel1.Padding = new System.Windows.Forms.Padding(1, 0, 1, 1);
            this.doubleBufferedPanel1.Size = new System.Drawing.Size(773, 449);
            this.doubleBufferedPanel1.TabIndex = 4;
            // 
            // dgDiscounts
            // 
            this.dgDiscounts.AllowUserToAddRows = false;
            this.dgDiscounts.AllowUserToDeleteRows = false;
            this.dgDiscounts.AllowUserToResizeRows = false;
            this.dgDiscounts.BackgroundColor = SystemColors.Window;
            this.dgDiscounts.BorderStyle = BorderStyle.None;
            this.dgDiscounts.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;

            this.dgDiscounts.Columns.AddRange(new DataGridViewColumn[] { Column1, Column2, Column3});
            this.dgDiscounts.Location = new System.Drawing.Point(12, 36);
            this.dgDiscounts.Name = "dgDiscounts";
            this.dgDiscounts.RowHeadersVisible = false;
            this.dgDiscounts.Size = new System.Drawing.Size(336, 400);
            this.dgDiscounts.TabIndex = 4;
            this.dgDiscounts.CellBeginEdit += new DataGridViewCellCancelEventHandler(this.dgDiscounts_CellBeginEdit);
            this.dgDiscounts.CellParsing += new DataGridViewCellParsingEventHandler(this.dgDiscounts_CellParsing);
            this.dgDiscounts.CellEndEdit += new DataGridViewCellEventHandler(this.dgDiscounts_CellEndEdit);
            this.dgDiscounts.SelectionChanged+=new EventHandler(this.dgDiscounts_SelectionChanged);
            // 
            // Column1
            // 
            this.Column1.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleRight;
            this.Column1.DefaultCellStyle = dataGridViewCellStyle1;
            this.Column1.FillWeight = 33F;
            this.Column1.HeaderText = "Column1";
            this.Column1.Name = "Column1";
            // 
            // Column2
            // 
            this.Column2.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleRight;
            this.Column2.DefaultCellStyle = dataGridViewCellStyle2;
            this.Column2.FillWeight = 33F;
            this.Column2.HeaderText = "Column2";
            this.Column2.Name = "Column2";
            // 
            // Column3
            // 
            this.Column3.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleRight;
            this.Column3.DefaultCellStyle = dataGridViewCellStyle3;
            this.Column3.FillWeight = 34F;
            this.Column3.HeaderText = "Column3";
            this.Column3.Name = "Column3";
            // 
            // toolStrip1
            // 
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.btnSaveChanges, this.toolStripSeparator1, this.btnAdd, this.btnDelete });
            this.toolStrip1.Location = new System.Drawing.Point(1, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(771, 25);
            this.toolStrip1.TabIndex = 3;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // btnSaveChanges
            // 
            this.btnSaveChanges.Image = ((System.Drawing.Image)(resources.GetObject("btnSaveChanges.Image")));
            this.btnSaveChanges.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnSaveChanges.Name = "btnSaveChanges";
            this.btnSaveChanges.Size = new System.Drawing.Size(51, 22);
            this.btnSaveChanges.Text = "&Save";
            this.btnSaveChanges.Click += new System.EventHandler(this.btnSaveChanges_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // btnAdd
            // 
            this.btnAdd.Image = ((System.Drawing.Image)(resources.GetObject("btnAdd.Image")));
            this.btnAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(46, 22);
            this.btnAdd.Text = "Add";
            this.btnAdd.Click+=new System.EventHandler(this.btnAdd_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Image = ((System.Drawing.Image)(resources.GetObject("btnDelete.Image")));
            this.btnDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(58, 22);
            this.btnDelete.Text = "Delete";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // tpText
            // 
            this.tpText.BackColor = System.Drawing.SystemColors.ControlDark;
            this.tpText.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.tpText.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.tpText.Dock = System.Windows.Forms.DockStyle.Top;
            this.tpText.DrawBottomLine = false;
            this.tpText.DrawGradient = false;
            this.tpText.DrawLeftLine = true;
            this.tpText.DrawRightLine = true;
            this.tpText.DrawTopLine = true;
            this.tpText.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.tpText.ForeColor = System.Drawing.Color.White;
            this.tpText.FrameBottomColor = System.Drawing.Color.Gray;
            this.tpText.FrameLeftColor = System.Drawing.Color.Gray;
            this.tpText.FrameRightColor = System.Drawing.Color.Gray;
            this.tpText.FrameTopColor = System.Drawing.Color.Gray;
            this.tpText.GradientAngle = 90;
            this.tpText.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.tpText.Image = null;
            this.tpText.ImageXPos = 4;
            this.tpText.ImageYPos = 3;
            this.tpText.Location = new System.Drawing.Point(0, 0);
            this.tpText.Name = "tpText";
            this.tpText.Size = new System.Drawing.Size(773, 24);
            this.tpText.TabIndex = 2;
            this.tpText.Text = "Struktura";
            this.tpText.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // ModuleControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlClientArea);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.Name = "ModuleControl";
            this.Size = new System.Drawing.Size(773, 473);
            this.pnlClientArea.ResumeLayout(false);
            this.avGradientPanel2.ResumeLayout(false);
            this.doubleBufferedPanel1.ResumeLayout(false);
            this.doubleBufferedPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgDiscounts)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        #endregion Designer
    }
}
