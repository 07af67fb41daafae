using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.Modules
{
    partial class ProductExtraPay
    {
        /// <summary>
        /// Ukládá požadovaný zdroj objektu ProductExtraPay
        /// </summary>
        private Quaretix.InShop.BusinessLayer.Product _ActualProduct;
        /// <summary>
        /// Zdroj událostí vyvolaných po změně dat v ovládacím prvku
        /// </summary>
        public System.EventHandler OnDataChanged;
        private System.Windows.Forms.DataGridView dataGrid;
        private System.Windows.Forms.DataGridViewCheckBoxColumn ExtraPaySwitch;
        private System.Windows.Forms.DataGridViewTextBoxColumn ExtraPayLevel;
        private System.Windows.Forms.DataGridViewComboBoxColumn ExtraPayValue;
        /// <summary>
        /// Přístup do infrastruktury designeru
        /// </summary>
        private DesignerInfrastructure Infrastructure = null;
        /// <summary>
        /// true pokud nemají být vyvolávány události OnDataChanged
        /// </summary>
        private bool EventsDisabled = false;
        /// <summary>
        /// Kontejner komponent ovládacího prvku
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Provede nastavení ovládacího prvku
        /// </summary>
        /// <param name="infrastructure">Zprostředkovatel přístupu do infrastruktury</param>
        public ProductExtraPay(DesignerInfrastructure infrastructure)
        {
            try
            {
                InitializeComponent();
                this.Infrastructure = infrastructure;
                this.UpdateGui();
            }
            catch (Exception ex)
            {
                Codebooks.ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }//ProductExtraPay

        /// <summary>
        /// Obnoví vzhled ovládacího prvku
        /// </summary>
        public void UpdateGui()
        {
            EventsDisabled = true;
            try
            {
                try
                {
                    this.ExtraPayLevel.HeaderText = InstanceInfo.Infrastructure.LanguageManager.GetString(2479);
                    this.ExtraPayValue.HeaderText = InstanceInfo.Infrastructure.LanguageManager.GetString(2480);

                    Quaretix.InShop.BusinessLayer.DiscountCollection discounts = null;
                    Quaretix.InShop.BusinessLayer.DiscountTypeCollection types = 
                        ((Quaretix.InShop.BusinessLayer.DiscountTypeCollection)this.Infrastructure.BusinessCore.PriceModule.DiscountTypes.GetView());
                    this.dataGrid.Rows.Clear();

                    for (int i = 0; i < types.Count; i++)
                    {
                        if (types[i].IDDiscountType > 100)
                        {
                            int newRow = this.dataGrid.Rows.Add();
                            this.dataGrid[1, newRow].Tag = types[i];
                            discounts = (Quaretix.InShop.BusinessLayer.DiscountCollection)this.Infrastructure.BusinessCore.GetDiscounts().GetView();
                            discounts.DiscountType = (Quaretix.InShop.BusinessLayer.EnumDiscountType)types[i].IDDiscountType;

                            ((this.dataGrid.Rows[newRow].Cells[2] as System.Windows.Forms.DataGridViewComboBoxCell)).DisplayMember = "FormatedValue";
                            ((this.dataGrid.Rows[newRow].Cells[2] as System.Windows.Forms.DataGridViewComboBoxCell)).ValueMember = "IDDiscount";

                            for (int q = 0; q < discounts.Count; q++)
                            {
                                ((this.dataGrid.Rows[newRow].Cells[2] as System.Windows.Forms.DataGridViewComboBoxCell)).Items.Add(discounts[q]);
                            }
                            if (discounts.Count == 0)
                            {
                                this.dataGrid.Rows[newRow].ReadOnly = true;
                            }
                        }
                    }//for
                }
                catch (Exception ex)
                {
                    Codebooks.ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
                }
            }
            finally
            {
                EventsDisabled = false;
            }

        }

        /// <summary>
        /// Aktualizuje data v ovládacím prvku
        /// </summary>
        public void UpdateGuiData()
        {
            EventsDisabled = true;
            try
            {
                try
                {
                    for (int i = 0; i < dataGrid.Rows.Count; i++)
                    {
                        dataGrid[0, i].Value = false;
                        dataGrid[2, i].Value = null;
                    }

                    for (int i = 0; i < _ActualProduct.ProductInDiscounts.Count; i++)
                    {
                        if (_ActualProduct.ProductInDiscounts[i].Discount.DiscountType > 100)
                        {
                            for (int q = 0; q < dataGrid.Rows.Count; q++)
                            {
                                if (((dataGrid[1, q].Tag as Quaretix.InShop.BusinessLayer.DiscountType).IDDiscountType == _ActualProduct.ProductInDiscounts[i].Discount.DiscountType))
                                {
                                    dataGrid[0, q].Value = true;
                                    System.Windows.Forms.DataGridViewComboBoxCell cell = (this.dataGrid.Rows[q].Cells[2] as System.Windows.Forms.DataGridViewComboBoxCell);
                                    for (int w = 0; w < cell.Items.Count; w++)
                                    {
                                        if ((cell.Items[w] as Quaretix.InShop.BusinessLayer.Discount).IDDiscount == _ActualProduct.ProductInDiscounts[i].IDDiscount)
                                        {
                                            cell.Value = (cell.Items[w] as Quaretix.InShop.BusinessLayer.Discount).IDDiscount;
                                            break;
                                        }
                                    }//for

                                }
                            }//for
                        }
                    }//for

                }
                catch (Exception ex)
                {
                    Codebooks.ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
                }
            }
            finally
            {
                EventsDisabled = false;
            }

        }

        /// <summary>
        /// Najde slevu v cell (ComboBox) na základě jejího ID
        /// </summary>
        /// <param name="IDDiscount">Hledané ID</param>
        /// <param name="cell">Prohledávaný ComboBox</param>
        /// <returns>Slevu pokud ji najde, jinak null</returns>
        public Quaretix.InShop.BusinessLayer.Discount FindDiscount(int IDDiscount, System.Windows.Forms.DataGridViewComboBoxCell cell)
        {
            try
            {
                for (int i = 0; i < cell.Items.Count; i++)
                {
                    if ((cell.Items[i] as Quaretix.InShop.BusinessLayer.Discount).IDDiscount == IDDiscount) return (cell.Items[i] as Quaretix.InShop.BusinessLayer.Discount);
                }//for
            }
            catch (Exception ex)
            {
                Codebooks.ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
            return null;
        }

        /// <summary>
        /// Aktualizuje objekt na základě dat v ovládacím prvku
        /// </summary>
        public void UpdateObject()
        {
            try
            {
                //existující vazby na příplatky -- slouží pro identifikaci již nepotřebných objektů
                List<Quaretix.InShop.BusinessLayer.ProductInDiscount> removeThem = new List<Quaretix.InShop.BusinessLayer.ProductInDiscount>();
                for (int i = 0; i < _ActualProduct.ProductInDiscounts.Count; i++)
                {
                    if (_ActualProduct.ProductInDiscounts[i].Discount.DiscountType > 100)  removeThem.Add(_ActualProduct.ProductInDiscounts[i]);
                }

                for (int i = 0; i < dataGrid.Rows.Count; i++)
                {
                    if (dataGrid[0, i].Value != null && (bool)dataGrid[0, i].Value && dataGrid[2, i].Value != null)
                    {
                        Quaretix.InShop.BusinessLayer.Discount usedFor = FindDiscount((int)dataGrid[2, i].Value, dataGrid[2, i] as System.Windows.Forms.DataGridViewComboBoxCell);

                        //hledáme existující vazbu na vybraný příplatek
                        int iWorkingProduct = -1;
                        for (int q = 0; q < removeThem.Count; q++)
                        {
                            if (removeThem[q].IDDiscount == usedFor.IDDiscount)
                            {
                                iWorkingProduct = q;
                                break;
                            }
                        }//for

                        if (iWorkingProduct == -1)
                        {
                            //Žádná existující vazba nebyla nalezena -> založíme novou
                            Quaretix.InShop.BusinessLayer.ProductInDiscount product = new Quaretix.InShop.BusinessLayer.ProductInDiscount(
                                this.Infrastructure.BusinessCore,
                                _ActualProduct,
                                (Quaretix.InShop.BusinessLayer.Discount)usedFor,
                                true);

                            _ActualProduct.ProductInDiscounts.Add((Quaretix.InShop.BusinessLayer.BaseBusinessObject)product);
                        }
                        else
                        {
                            removeThem.RemoveAt(iWorkingProduct);
                        }
                    }
                }//for

                //ty co nejsou v seznamu, odstraníme
                for (int i = 0; i < removeThem.Count; i++)
                {
                    int iIndex = -1;
                    for (int q = 0; q < _ActualProduct.ProductInDiscounts.Count; q++)
                    {
                        if (_ActualProduct.ProductInDiscounts[q].IDDiscount == removeThem[i].IDDiscount)
                        {
                            iIndex = q;
                            break;
                        }
                    }
                    if (iIndex > -1) _ActualProduct.ProductInDiscounts.Remove(iIndex);
                }//for
            }
            catch (Exception ex)
            {
                Codebooks.ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Poskytuje přístup k objektu dat ovládacího prvku
        /// </summary>
        public Quaretix.InShop.BusinessLayer.Product ActualProduct
        {
            get { return _ActualProduct; }
            set
            {
                _ActualProduct = value;
                this.UpdateGuiData();
            }
        }

        /// <summary>
        /// Doplní hodnoty buněk v seznamu příplatků
        /// </summary>
        private void dataGrid_CellValueNeeded(object sender, System.Windows.Forms.DataGridViewCellValueEventArgs e)
        {
            try
            {
                if (e.RowIndex > -1)
                {
                    switch (e.ColumnIndex)
                    {
                        case 0: break; //zaškrtávací okénko
                        case 1: if (this.dataGrid[1, e.RowIndex].Tag is Quaretix.InShop.BusinessLayer.DiscountType) e.Value = ((Quaretix.InShop.BusinessLayer.DiscountType)this.dataGrid[1, e.RowIndex].Tag).Description; break;    //typ příplatku
                        case 2: break;          //hodnota příplatku
                    }//switch
                }
            }
            catch (Exception ex)
            {
                Codebooks.ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Vyvolá událost informující o změně v datech ovládacího prvku
        /// </summary>
        private void dataGrid_CellValueChanged(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
        {
            try
            {
                if (OnDataChanged != null && !EventsDisabled) OnDataChanged(this, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                Codebooks.ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Formátuje vzhled dat v buňkách gridu
        /// </summary>
        private void dataGrid_CellFormatting(object sender, System.Windows.Forms.DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                if (e.RowIndex > -1)
                {
                    switch (e.ColumnIndex)
                    {
                        case 0: break; //zaškrtávací okénko
                        case 1: if (this.dataGrid[1, e.RowIndex].Tag is Quaretix.InShop.BusinessLayer.DiscountType) e.Value = ((Quaretix.InShop.BusinessLayer.DiscountType)this.dataGrid[1, e.RowIndex].Tag).Description; break;    //typ příplatku
                        case 2: break;          //hodnota příplatku
                    }//switch
                }
            }
            catch (Exception ex)
            {
                Codebooks.ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Po dokončení editace buňky sladí zaškrtnutí řádku s vybraným příplatkem
        /// </summary>
        private void dataGrid_CellEndEdit(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
        {
            try
            {
                if (OnDataChanged != null && !EventsDisabled)
                {
                    OnDataChanged(this, EventArgs.Empty);
                    if (e.ColumnIndex == 0 && e.RowIndex > -1) //vybereme nebo zrušíme výběr slevy
                    {
                        if (this.dataGrid[e.ColumnIndex, e.RowIndex].Value != null && (bool)this.dataGrid[e.ColumnIndex, e.RowIndex].Value)
                        {
                            //vybereme první dostupný příplatek
                            if ((this.dataGrid[2, e.RowIndex] as System.Windows.Forms.DataGridViewComboBoxCell).Items.Count > 0)
                            {
                                this.dataGrid[2, e.RowIndex].Value = (((this.dataGrid[2, e.RowIndex] as System.Windows.Forms.DataGridViewComboBoxCell).Items[0] as Quaretix.InShop.BusinessLayer.Discount).IDDiscount);
                            }
                            else this.dataGrid[e.ColumnIndex, e.RowIndex].Value = false;
                        }
                        else
                        {
                            this.dataGrid[2, e.RowIndex].Value = null;
                        }
                    }//vybereme nebo zrušíme výběr slevy
                    if (e.ColumnIndex == 2 && e.RowIndex > -1)//vyberem slevy a musíme zajistit, že se zaškrtne políčko 
                    {
                        if (this.dataGrid[2, e.RowIndex].Value != null)
                            if (this.dataGrid[0, e.RowIndex].Value == null || !((bool)this.dataGrid[0, e.RowIndex].Value)) this.dataGrid[0, e.RowIndex].Value = true;
                    }
                }
            }
            catch (Exception ex)
            {
                Codebooks.ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        private void dataGrid_CellContentClick(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
        {
        }

        /// <summary>
        /// Probíhá zahájení editace buňky
        /// </summary>
        private void dataGrid_CellBeginEdit(object sender, System.Windows.Forms.DataGridViewCellCancelEventArgs e)
        {
            
        }

        /// <summary>
        /// Uvolní používané prostředky
        /// </summary>
        /// <param name="disposing">true pokud mají být uvolněny spravované prostředky</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Vytvoří a rozmístí ovládací prvky
        /// </summary>
        private void InitializeComponent()
        {
            this.dataGrid = new System.Windows.Forms.DataGridView();
            this.ExtraPaySwitch = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.ExtraPayLevel = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ExtraPayValue = new System.Windows.Forms.DataGridViewComboBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dataGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGrid
            // 
            this.dataGrid.AllowUserToAddRows = false;
            this.dataGrid.AllowUserToDeleteRows = false;
            this.dataGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ExtraPaySwitch,
            this.ExtraPayLevel,
            this.ExtraPayValue});
            this.dataGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGrid.Location = new System.Drawing.Point(0, 0);
            this.dataGrid.MultiSelect = false;
            this.dataGrid.Name = "dataGrid";
            this.dataGrid.RowHeadersVisible = false;
            this.dataGrid.Size = new System.Drawing.Size(334, 151);
            this.dataGrid.TabIndex = 0;
            this.dataGrid.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dataGrid_CellBeginEdit);
            this.dataGrid.CellValueNeeded += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.dataGrid_CellValueNeeded);
            this.dataGrid.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataGrid_CellFormatting);
            this.dataGrid.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGrid_CellEndEdit);
            this.dataGrid.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGrid_CellValueChanged);
            this.dataGrid.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGrid_CellContentClick);
            // 
            // ExtraPaySwitch
            // 
            this.ExtraPaySwitch.HeaderText = "";
            this.ExtraPaySwitch.MinimumWidth = 20;
            this.ExtraPaySwitch.Name = "ExtraPaySwitch";
            this.ExtraPaySwitch.Width = 20;
            // 
            // ExtraPayLevel
            // 
            this.ExtraPayLevel.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.ExtraPayLevel.HeaderText = "Typ příplatku";
            this.ExtraPayLevel.Name = "ExtraPayLevel";
            this.ExtraPayLevel.ReadOnly = true;
            this.ExtraPayLevel.Width = 96;
            // 
            // ExtraPayValue
            // 
            this.ExtraPayValue.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.ExtraPayValue.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.ComboBox;
            this.ExtraPayValue.HeaderText = "Příplatek";
            this.ExtraPayValue.MaxDropDownItems = 100;
            this.ExtraPayValue.Name = "ExtraPayValue";
            this.ExtraPayValue.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.ExtraPayValue.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // ProductExtraPay
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dataGrid);
            this.Name = "ProductExtraPay";
            this.Size = new System.Drawing.Size(334, 151);
            ((System.ComponentModel.ISupportInitialize)(this.dataGrid)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
