/*
 * Registers the products module with the designer: a fixed GUID, client-area layout, and two
 * navigation tree items. It also manages the lifecycle of the single ModuleControl kept in
 * InstanceInfo.Instance. InitInfrastructure must run first, because tree item creation and control
 * construction read InstanceInfo. Show creates the control if none exists; otherwise it runs a
 * "Refresh" through MethodInvoker when RefreshCategory is set. DisposingInstance closes open
 * forms, saves settings, and disposes and clears the instance, so the next Show builds a fresh
 * control.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Quaretix.InShop.Designer.Modules.Menu;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.Modules
{
	public class ProductsModule : IDesignerModuleEx
	{
		/// <summary>
		/// Show reads this flag on the registered module instance and clears it after the refresh.
		/// It has an effect only when the control already exists.
		/// </summary>
		public bool RefreshCategory { get; set; } = false;

		#region IDesignerModule Members

		public Guid ModuleUniqueID
		{
			// A new Guid is parsed on each call, but it is always the same value, so the module's
			// identity stays stable.
			get { return new Guid("{1D518F87-CD77-405d-97EE-C0621487B75A}"); }
		}

		public String ModuleName
		{
			get { return this.GetType().Name; }
		}

		public DesignerModuleInstanceType InstanceType
		{
			get { return DesignerModuleInstanceType.StandardMode; }
		}

		public DesignerModuleLayoutType LayoutType
		{
			get { return DesignerModuleLayoutType.ClientArea; }
		}

		public System.Windows.Forms.UserControl ClientInstance
		{
			get
			{
				if (InstanceInfo.Instance == null)
					return null;
				else
					return InstanceInfo.Instance;
			}
		}

		public bool CanDispose
		{
			get { return true; }
		}

		public void InitInfrastructure(DesignerInfrastructure infrastructure, IDesignerModule moduleInstance, InterModuleMethodInvoker invoker)
		{
            InstanceInfo.Infrastructure = infrastructure;
            InstanceInfo.Invoker = invoker;
            InstanceInfo.ModuleInstance = moduleInstance;
        }

        public void CreateMenuItems(MenuItems menuItems)
		{
		}

		public void CreateTreeItems(TreeItems treeItems)
		{
			string tooltip = InstanceInfo.Infrastructure.LanguageManager.GetString("ProductsModule.AgendTreeItem1.ToolTip");
			string tooltip2 = InstanceInfo.Infrastructure.LanguageManager.GetString("ProductsModule.AgendTreeItem2.ToolTip");
			treeItems.Items.Add(new Quaretix.InShop.Designer.Modules.Menu.TreeItemInfo(InstanceInfo.ModuleInstance.ModuleUniqueID, 111003, -1, 100, InstanceInfo.Infrastructure.LanguageManager.GetString(660), tooltip, global::Quaretix.InShop.Designer.Modules.Properties.Resources.im));
			treeItems.Items.Add(new Quaretix.InShop.Designer.Modules.Menu.TreeItemInfo(InstanceInfo.ModuleInstance.ModuleUniqueID, 111004, 111003, 1101, InstanceInfo.Infrastructure.LanguageManager.GetString(661), tooltip2, global::Quaretix.InShop.Designer.Modules.Properties.Resources.kostka));
		}

		public void CreateToolBars(ToolBars toolBars)
		{
		}

		/// <summary>
		/// Calling this repeatedly is harmless: an existing control is kept, and the result is
		/// always true.
		/// </summary>
		public Boolean CreatingInstance()
		{
			if (InstanceInfo.Instance == null)
				InstanceInfo.Instance = new Quaretix.InShop.Designer.Modules.Products.ModuleControl();
			return true;
		}

		public Boolean Show(System.Windows.Forms.ScrollableControl clientArea)
		{
			if (InstanceInfo.Instance == null)
				InstanceInfo.Instance = new Quaretix.InShop.Designer.Modules.Products.ModuleControl();
			else
				if ((InstanceInfo.ModuleInstance != null) && (((ProductsModule)InstanceInfo.ModuleInstance).RefreshCategory))
				{
					InvokeMethod("Refresh");
					((ProductsModule)InstanceInfo.ModuleInstance).RefreshCategory = false;
				}

			InstanceInfo.Instance.Dock = DockStyle.Fill;
			InstanceInfo.Instance.LoadSettings();

			return true;
		}

		public Boolean DisposingInstance()
		{
			// Open codebook forms are closed before settings are saved and the control is
			// disposed.
			if (InstanceInfo.Instance != null && InstanceInfo.Instance.ProductsCodebook != null) InstanceInfo.Instance.ProductsCodebook.CloseOpenedForms();
			if (InstanceInfo.Instance != null)
			{
				InstanceInfo.Instance.SaveSettings();
				InstanceInfo.Instance.Dispose();
				// Clearing the reference makes the next CreatingInstance or Show build a new
				// ModuleControl.
				InstanceInfo.Instance = null;
			}

			return true;
		}

		public object InvokeMethod(string methodName, params object[] parameters)
		{
			// A new MethodInvoker is created for each call, and its result is returned unchanged.
			var invoker = new Products.MethodInvoker();
			return invoker.InvokeMethod(methodName, parameters);
		}

		public List<ToolStripButton> CreateUnDockedButtons()
		{
			return null;
		}

		public event EventHandler<DesignerModuleEventArgs> UnDockedButtonsChanged;

		public string[] GetKeywords()
		{
			return null;
		}

		#endregion
	}
}
