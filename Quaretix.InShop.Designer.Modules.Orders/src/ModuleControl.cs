/*
 * Hosts an orders codebook inside this user control and persists its state. The constructor
 * applies the designer layout, creates the codebook and hands it to CodebookHelper along with the
 * shared infrastructure and module parameters. The codebook is then read through the
 * OrdersCodebook property. SaveSettings writes the grid definition first and then the codebook's
 * own settings.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Codebooks;

namespace Quaretix.InShop.Designer.Modules.Orders
{
    /// <summary>
    /// Control for the module
    /// </summary>
    public partial class ModuleControl : UserControl
    {
        /// <summary>
        /// Assigned only in the constructor and exposed read-only through OrdersCodebook.
        /// </summary>
        private OrdersCodebook ordersCodebook;

        #region Public properties
        
        /// <summary>
        /// Gets codebook of orders
        /// </summary>
        public OrdersCodebook OrdersCodebook
        {
            get { return ordersCodebook; }
        }
        
        #endregion
        
        #region Public methods
        
        public void LoadSettings()
        {
          
        }
        
        /// <summary>
        /// Stores fields values into settings
        /// </summary>
        public void SaveSettings()
        {
            // Each link is null-checked, so a codebook with no grid or no grid definition skips
            // this save but still reaches the settings save below.
            if ((ordersCodebook != null) && (ordersCodebook.DataGrid != null) && (ordersCodebook.DataGrid.GridDefinition != null))
            {
                ordersCodebook.DataGrid.GridDefinition.SaveDefinition();
            }

            // Runs after the grid definition save, so grid layout and codebook settings are
            // written in that order.
            if (ordersCodebook != null)
            {
                ordersCodebook.SaveSettings();
            }
        }
        
        #endregion
        
        #region Constructors
        
        /// <summary>
        /// Constructor
        /// </summary>
        public ModuleControl()
        {
            InitializeComponent();

            ordersCodebook = new OrdersCodebook();
            
            // This control is passed as the host. The two named parameters enable the detail
            // client area and tie the codebook to this module instance's unique ID.
            CodebookHelper.InstantiateCodebook(this, true, ordersCodebook, InstanceInfo.Infrastructure, InstanceInfo.Infrastructure.InterModuleMethodInvoker,
                new CodebookParameter("ShowDetailClientArea", true),
                new CodebookParameter("ModuleID", InstanceInfo.ModuleInstance.ModuleUniqueID)
            );
        }
        
        #endregion
    }
}
