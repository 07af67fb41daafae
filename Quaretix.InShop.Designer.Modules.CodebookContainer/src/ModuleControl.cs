/*
 * A UserControl that hosts codebook views and shows one at a time. Each Show method first looks
 * for its codebook type in a cached list. On first use it creates the codebook and initializes it
 * through CodebookHelper with the infrastructure and invoker held in InstanceInfo. It then
 * activates the codebook: every other cached codebook is hidden, and this one becomes
 * ActiveCodebook and refreshes its grid. RefreshRequired defers a reload of all cached codebooks
 * until the next activation. RefreshCodebook reloads one cached codebook chosen by a name prefix,
 * or the active one. SaveSettings persists each cached codebook's grid definition.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Xml.Serialization;
using Quaretix.InShop.Designer.Codebooks;

namespace Quaretix.InShop.Designer.Modules
{
    /// <summary>
    /// UserControl kompenentny s prohlížeči
    /// </summary>
    public class ModuleControl : UserControl
    {
        #region Variables

        /// <summary>
        /// Stays null because InitializeComponent creates no components, so Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Cache of created codebooks, at most one per concrete type, because each Show method
        /// looks up its type before creating a new one.
        /// </summary>
        private List<BaseCodebook> codebooks;
        /// <summary>
        /// Null until the first Show method runs. After that it always refers to a member of
        /// codebooks.
        /// </summary>
        private BaseCodebook activeCodebook;

        #endregion

        #region Constructor

        /// <summary>
        /// Konstruktor
        /// </summary>
        public ModuleControl()
        {
            InitializeComponent();

            this.codebooks = new List<BaseCodebook>();
        }

        #endregion

        #region Dispose

        /// <summary>
        /// Uvolnění prostředků
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Owned components are released only when disposing is true, meaning an explicit
            // Dispose call.
            if( disposing && components != null )
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Inicializace komponent
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();

            this.AutoScaleDimensions = new SizeF( 6F, 13F );
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Font = new Font( "Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ( (byte)( 238 ) ) );
            this.Name = "ModuleControl";
            this.Size = new Size( 149, 158 );

            this.ResumeLayout( false );
        }

        #endregion
        /// <summary>
        /// Set from outside through RefreshRequired and consumed lazily by ActivateCodebook, which
        /// triggers RefreshAllCodebooks; that call clears it again.
        /// </summary>
        private bool _refreshRequired = false;

        /// <summary>
        /// Načti nastavení komponenty
        /// </summary>
        public void LoadSettings()
        {
        }

        /// <summary>
        /// Ulož nastavení komponenty
        /// </summary>
        public void SaveSettings()
        {
            // Only codebooks that have been shown at least once are in the list, so only their
            // grid definitions are saved.
            if( this.codebooks != null )
            {
                foreach( BaseCodebook codebook in this.codebooks )
                {
                    codebook.DataGrid.GridDefinition.SaveDefinition();
                }
            }
        }

        /// <summary>
        /// Najdi instanci prohlížeče
        /// </summary>
        /// <param name="codebookType"></param>
        /// <returns></returns>
        private BaseCodebook FindCodebook( Type codebookType )
        {
            BaseCodebook foundCodebook = null;

            foreach( BaseCodebook codebook in this.codebooks )
            {
                // Matches on the exact full type name, so an instance of a subclass of the
                // requested type is not returned. An empty list yields null.
                if( codebook.GetType().FullName.CompareTo( codebookType.FullName ) == 0 )
                {
                    foundCodebook = codebook; break;
                }
            }

            return foundCodebook;
        }

        /// <summary>
        /// Je nutné reloadovat?
        /// </summary>
        public bool RefreshRequired
        {
            // Setting it to true reloads nothing right away. The reload happens on the next
            // codebook activation.
            get { return this._refreshRequired; } set { this._refreshRequired = value; }
        }

        /// <summary>
        /// Aktivuj prohlížeč
        /// </summary>
        /// <param name="codebook"></param>
        private void ActivateCodebook( BaseCodebook codebook )
        {
            // Runs before the visibility switch, so all cached codebooks, including the one about
            // to be shown, are reloaded and the flag is cleared first.
            if( this._refreshRequired ) this.RefreshAllCodebooks();

            // První se všechny skryjí, protože není možnost od sebe oddělit více instancí agend.
            foreach( BaseCodebook code in this.codebooks )
            {
                // Compares by reference, so only the exact instance passed stays visible.
                code.Visible = ( code == codebook );
            }

            this.activeCodebook = codebook;
            // The grid is refreshed on every activation, including right after creation or after a
            // full reload.
            this.activeCodebook.RefreshGrid();
        }

        /// <summary>
        /// Zobrazení číselníku jazyků
        /// </summary>
        public void ShowLanguagesCodebook()
        {
            // Find, create on first use, then activate. The other Show methods follow the same
            // steps for their own codebook type.
            BaseCodebook languagesCodebook = this.FindCodebook( typeof( LanguagesCodebook ) );

            if( languagesCodebook == null )
            {
                languagesCodebook = new LanguagesCodebook();

                // Initializes the new codebook with the infrastructure and invoker stored by
                // InitInfrastructure, so that call must already have happened.
                CodebookHelper.InstantiateCodebook(this, true, languagesCodebook, InstanceInfo.Infrastructure,InstanceInfo.Invoker, new CodebookParameter[0] );

                // The codebook is cached only after initialization. If InstantiateCodebook throws,
                // it is not kept, and the next call starts over.
                this.codebooks.Add( languagesCodebook );
            }

            // A cached codebook and a newly created one are activated the same way.
            if( languagesCodebook != null ) this.ActivateCodebook( languagesCodebook );
        }

        /// <summary>
        /// Zobrazení číselníku zemí
        /// </summary>
        public void ShowCountriesCodebook()
        {
            // Same find, create and activate steps as ShowLanguagesCodebook, for
            // CountriesCodebook.
            BaseCodebook countriesCodebook = this.FindCodebook( typeof( CountriesCodebook ) );

            if( countriesCodebook == null )
            {
                countriesCodebook = new CountriesCodebook();

                CodebookHelper.InstantiateCodebook(this, true, countriesCodebook, InstanceInfo.Infrastructure,InstanceInfo.Invoker, new CodebookParameter[0] );

                this.codebooks.Add( countriesCodebook );
            }

            if( countriesCodebook != null ) this.ActivateCodebook( countriesCodebook );
        }

        /// <summary>
        /// Zobrazení číselníku měn
        /// </summary>
        public void ShowCurrenciesCodebook()
        {
            BaseCodebook currenciesCodebook = this.FindCodebook( typeof( CurrenciesCodebook ) );

            if( currenciesCodebook == null )
            {
                currenciesCodebook = new CurrenciesCodebook();

                CodebookHelper.InstantiateCodebook(this, true, currenciesCodebook, InstanceInfo.Infrastructure, InstanceInfo.Invoker, new CodebookParameter[0] );

                this.codebooks.Add( currenciesCodebook );
            }

            if( currenciesCodebook != null ) this.ActivateCodebook( currenciesCodebook );
        }

        /// <summary>
        /// Zobrazení číselníku dodavatelů
        /// </summary>
        public void ShowSuppliersCodebook()
        {
            BaseCodebook suppliersCodebook = this.FindCodebook( typeof( SuppliersCodebook ) );

            if( suppliersCodebook == null )
            {
                suppliersCodebook = new SuppliersCodebook();

                CodebookHelper.InstantiateCodebook(this, true, suppliersCodebook, InstanceInfo.Infrastructure, InstanceInfo.Invoker, new CodebookParameter[0] );

                this.codebooks.Add( suppliersCodebook );
            }

            if( suppliersCodebook != null ) this.ActivateCodebook( suppliersCodebook );
        }

        /// <summary>
        /// Zobrazení číselníku výrobců
        /// </summary>
        public void ShowManufacturersCodebook()
        {
            // Same steps for ManufacturersCodebook. Each type gets its own cached instance, so
            // switching keeps each codebook's earlier state.
            BaseCodebook manufacturersCodebook = this.FindCodebook( typeof( ManufacturersCodebook ) );

            if( manufacturersCodebook == null )
            {
                manufacturersCodebook = new ManufacturersCodebook();

                CodebookHelper.InstantiateCodebook(this, true, manufacturersCodebook, InstanceInfo.Infrastructure, InstanceInfo.Invoker, new CodebookParameter[0] );

                this.codebooks.Add( manufacturersCodebook );
            }

            if( manufacturersCodebook != null ) this.ActivateCodebook( manufacturersCodebook );
        }

        /// <summary>
        /// Zobrazení číselníku cenových hladin
        /// </summary>
        public void ShowPriceListsCodebook()
        {
            BaseCodebook priceListsCodebook = this.FindCodebook( typeof( PriceListsCodebook ) );

            if( priceListsCodebook == null )
            {
                priceListsCodebook = new PriceListsCodebook();

                CodebookHelper.InstantiateCodebook(this, true, priceListsCodebook, InstanceInfo.Infrastructure, InstanceInfo.Invoker, new CodebookParameter[0] );

                this.codebooks.Add( priceListsCodebook );
            }

            if( priceListsCodebook != null ) this.ActivateCodebook( priceListsCodebook );
        }

        /// <summary>
        /// Zobrazení číselníku sazeb DPH
        /// </summary>
        public void ShowVATRatesCodebook()
        {
            BaseCodebook vatRatesCodebook = this.FindCodebook( typeof( VATRatesCodebook ) );

            if( vatRatesCodebook == null )
            {
                vatRatesCodebook = new VATRatesCodebook();

                CodebookHelper.InstantiateCodebook(this, true, vatRatesCodebook, InstanceInfo.Infrastructure, InstanceInfo.Invoker, new CodebookParameter[0] );

                this.codebooks.Add( vatRatesCodebook );
            }

            if( vatRatesCodebook != null ) this.ActivateCodebook( vatRatesCodebook );
        }

        /// <summary>
        /// Zobrazení číselníku skupin účtů
        /// </summary>
        public void ShowAccountGroupsCodebook()
        {
            BaseCodebook accountGroupsCodebook = this.FindCodebook( typeof( AccountGroupsCodebook ) );

            if( accountGroupsCodebook == null )
            {
                accountGroupsCodebook = new AccountGroupsCodebook();

                CodebookHelper.InstantiateCodebook(this, true, accountGroupsCodebook, InstanceInfo.Infrastructure, InstanceInfo.Invoker, new CodebookParameter[0] );

                this.codebooks.Add( accountGroupsCodebook );
            }

            if( accountGroupsCodebook != null ) this.ActivateCodebook( accountGroupsCodebook );
        }

        /// <summary>
        /// Zobrazení číselníku dopravních metod
        /// </summary>
        public void ShowDeliveryMethodsCodebook()
        {
            BaseCodebook deliveryMethodsCodebook = this.FindCodebook( typeof( DeliveryMethodsCodebook ) );

            if( deliveryMethodsCodebook == null )
            {
                deliveryMethodsCodebook = new DeliveryMethodsCodebook();

                CodebookHelper.InstantiateCodebook(this, true, deliveryMethodsCodebook, InstanceInfo.Infrastructure, InstanceInfo.Invoker, new CodebookParameter[0] );

                this.codebooks.Add( deliveryMethodsCodebook );
            }

            if( deliveryMethodsCodebook != null ) this.ActivateCodebook( deliveryMethodsCodebook );
        }

        /// <summary>
        /// Zobrazení číselníku skupin vlastností
        /// </summary>
        public void ShowPropertyGroupsCodebook()
        {
            BaseCodebook propertyGroupsCodebook = this.FindCodebook( typeof( PropertyGroupsCodebook ) );

            if( propertyGroupsCodebook == null )
            {
                propertyGroupsCodebook = new PropertyGroupsCodebook();

                CodebookHelper.InstantiateCodebook(this, true, propertyGroupsCodebook, InstanceInfo.Infrastructure, InstanceInfo.Invoker, new CodebookParameter[0] );

                this.codebooks.Add( propertyGroupsCodebook );
            }

            if( propertyGroupsCodebook != null ) this.ActivateCodebook( propertyGroupsCodebook );
        }

        /// <summary>
        /// Zobrazení číselníku vlastností
        /// </summary>
        public void ShowPropertiesCodebook()
        {
            BaseCodebook propertiesCodebook = this.FindCodebook( typeof( PropertiesCodebook ) );

            if( propertiesCodebook == null )
            {
                propertiesCodebook = new PropertiesCodebook();

                CodebookHelper.InstantiateCodebook(this, true, propertiesCodebook, InstanceInfo.Infrastructure, InstanceInfo.Invoker, new CodebookParameter[0] );

                this.codebooks.Add( propertiesCodebook );
            }

            if( propertiesCodebook != null ) this.ActivateCodebook( propertiesCodebook );
        }

        /// <summary>
        /// Zobrazení číselníku skupin komponent
        /// </summary>
        public void ShowComponentGroupsCodebook()
        {
            BaseCodebook componentGroupsCodebook = this.FindCodebook( typeof( ComponentGroupsCodebook ) );

            if( componentGroupsCodebook == null )
            {
                componentGroupsCodebook = new ComponentGroupsCodebook();

                CodebookHelper.InstantiateCodebook(this, true, componentGroupsCodebook, InstanceInfo.Infrastructure, InstanceInfo.Invoker, new CodebookParameter[0] );

                this.codebooks.Add( componentGroupsCodebook );
            }

            if( componentGroupsCodebook != null ) this.ActivateCodebook( componentGroupsCodebook );
        }

        /// <summary>
        /// Zobrazení číselníku plateb
        /// </summary>
        public void ShowPaymentsCodebook()
        {
            // Same steps for PaymentsCodebook.
            BaseCodebook componentGroupsCodebook = this.FindCodebook( typeof( PaymentsCodebook ) );

            if( componentGroupsCodebook == null )
            {
                componentGroupsCodebook = new PaymentsCodebook();

                CodebookHelper.InstantiateCodebook(this, true, componentGroupsCodebook, InstanceInfo.Infrastructure, InstanceInfo.Invoker, new CodebookParameter[0] );

                this.codebooks.Add( componentGroupsCodebook );
            }

            if( componentGroupsCodebook != null ) this.ActivateCodebook( componentGroupsCodebook );
        }

        /// <summary>
        /// Reload všech číselníků v seznamu číselníků
        /// </summary>
        public void RefreshAllCodebooks()
        {
            // Reloads every cached codebook. Codebooks never shown are not in the list and are not
            // reloaded.
            foreach( BaseCodebook codebook in this.codebooks )
            {
                codebook.RefreshAllData();
            }

            // The flag is cleared only after all reloads succeed. If one throws, the flag stays
            // set and the next activation tries again.
            this._refreshRequired = false;
        }

        /// <summary>
        /// Obnova codebooku podle názvu (první jeho část do názvu Codebook pouze)
        /// </summary>
        /// <param name="name"></param>
        public void RefreshCodebook( string name )
        {
            // A null or empty name reloads only the active codebook. Before a Show method has run
            // there is none, and nothing is reloaded.
            if( String.IsNullOrEmpty( name ) ) { if( this.ActiveCodebook != null ) this.ActiveCodebook.RefreshAllData(); }
            else
            {
                // Scans every type in BaseCodebook's assembly on each call. Codebook types defined
                // elsewhere are never matched.
                Type[] types = typeof( BaseCodebook ).Assembly.GetTypes();

                foreach( Type type in types )
                {
                    // The name is matched case-insensitively with "codebook" appended. For
                    // example, "Countries" becomes "countriescodebook" and matches
                    // CountriesCodebook, but "CountriesCodebook" becomes
                    // "countriescodebookcodebook" and matches nothing.
                    if( type.Name.ToLower().EndsWith( "codebook" ) && type.Name.ToLower() == name.ToLower() + "codebook" )
                    {
                        // find dynamicaly userControl
                        Type templateType = type;

                        // If codebook is in context - need to refresh it
                        BaseCodebook codebook = this.FindCodebook( templateType );

                        // A codebook that has never been shown is not cached, so nothing is
                        // reloaded for it.
                        if( codebook != null ) codebook.RefreshAllData();

                        // Stops at the first type whose name matches, whether or not a cached
                        // instance was found.
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Aktivní číselník
        /// </summary>
        public BaseCodebook ActiveCodebook
        {
            // Same reference that ActivateCodebook last set. The click handlers in
            // CodebookContainer use it to forward add, edit and delete.
            get { return this.activeCodebook; }
        }
    }
}
