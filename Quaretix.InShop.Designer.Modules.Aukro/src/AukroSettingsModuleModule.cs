/*
 * Adds an auction-settings screen to the designer host through the IDesignerModule members.
 * InitInfrastructure stores the host services in static InstanceInfo fields. CreateTreeItems, Show
 * and the control read those fields later, so InitInfrastructure must run first. CreatingInstance
 * builds one shared ModuleControl, and Show refreshes it, docks it and checks the shop domain and
 * login data. DisposingInstance disposes and clears the control, so a later CreatingInstance
 * builds a new one.
 */
using System;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules.Menu;
using Quaretix.InShop.Designer.Modules.Aukro.Properties;

namespace Quaretix.InShop.Designer.Modules.Aukro
{
	public class AukroSettingsModuleModule : IDesignerModule
	{
		public Guid ModuleUniqueID
		{
			get 
		    {
				return new Guid("{1D518F87-CD77-405d-97EE-C0621487B444}");		
			}
		}
		public string ModuleName
		{
			get 
			{
				return this.GetType().Name;		
			}
		}
		public DesignerModuleInstanceType InstanceType
		{
			get 
			{  
				return DesignerModuleInstanceType.SingleMode;
			}
		}
		public DesignerModuleLayoutType LayoutType
		{
			get { return DesignerModuleLayoutType.ClientArea; }
		}

		public UserControl ClientInstance
		{
			get 
			{
				
				// Both branches return the shared control. It is null until CreatingInstance has
				// run and again after DisposingInstance.
				if (InstanceInfo.Instance == null)
					return null;
				else
					return InstanceInfo.Instance;

			}
		}
		public bool CanDispose {
			get {return true;}
		}
		/// <summary>
		/// CreateTreeItems reads Infrastructure and ModuleInstance from InstanceInfo, and Show also
		/// reads Invoker, so this must run before either of them.
		/// </summary>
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
			string tip = InstanceInfo.Infrastructure.LanguageManager.GetString("AukroSettingsModule.AgendTreeItem1.ToolTip");
			// The two later items pass 151001, this item's ID, in the position where this item
			// passes -1.
			treeItems.Items.Add(new TreeItemInfo(InstanceInfo.ModuleInstance.ModuleUniqueID, 151001, -1, 3000, InstanceInfo.Infrastructure.LanguageManager.GetString(eStringID.AgendModuleName), tip, Quaretix.InShop.Designer.Modules.Aukro.Properties.Resources.aukro32x32));

			tip = InstanceInfo.Infrastructure.LanguageManager.GetString("AukroSettingsModule.AgendTreeItem2.ToolTip");
			treeItems.Items.Add(new TreeItemInfo(InstanceInfo.ModuleInstance.ModuleUniqueID, 151002, 151001, 3000, InstanceInfo.Infrastructure.LanguageManager.GetString(eStringID.AgendTreeItem2Name), tip, Quaretix.InShop.Designer.Modules.Aukro.Properties.Resources.aukro32x32));

			tip = InstanceInfo.Infrastructure.LanguageManager.GetString("AukroSettingsModule.AgendTreeItem3.ToolTip");
			treeItems.Items.Add(new TreeItemInfo(InstanceInfo.ModuleInstance.ModuleUniqueID, 151003, 151001, 3000, InstanceInfo.Infrastructure.LanguageManager.GetString(eStringID.AgendTreeItem3Name), tip, Quaretix.InShop.Designer.Modules.Aukro.Properties.Resources.aukro32x32));
		}
		public void CreateToolBars(ToolBars toolBars)
		{
		}
		public bool CreatingInstance()
		{
			// The control is created only once, so repeated calls keep the existing control and
			// still return true.
			if (InstanceInfo.Instance == null)
				InstanceInfo.Instance = new ModuleControl();	
			return true;	
		}
		public bool Show(ScrollableControl clientArea)
		{
			// Show needs CreatingInstance to have set Instance already, because it uses the
			// control with no null check.
			InstanceInfo.Instance.UpdateGuiData();
			InstanceInfo.Instance.Dock = DockStyle.Fill;
			// If the user answers Yes, the host calls ShowTreeItem on another module with item
			// 900100. Show continues either way.
			if(!AuctionsCodebook.ValidDomain(AuctionsCodebook.GetShopDomain()))
			{
				if (Quaretix.InShop.Designer.GUI.Dialogs.StandardHTMLDialog.Show(Application.ProductName,InstanceInfo.Infrastructure.LanguageManager.GetString(eStringID.GoToFirmDataMsg), MessageBoxButtons.YesNo)==DialogResult.Yes)
					InstanceInfo.Invoker.InvokeModuleMethod(new Guid("{3EA6C474-9FF0-4d18-A3BE-AD2DBD6B24DB}"),"ShowTreeItem", new Guid("{7EFB0106-BCE1-4b41-B918-4DE4D9D6FAA0}"), 900100);
			}
			// If the login data is not filled in, the provider settings are shown before the
			// provider data is refreshed.
			if (!InstanceInfo.Instance.AuctionProvider.CheckFillLoginData())
				InstanceInfo.Instance.ShowProviderSettings();
			InstanceInfo.Instance.UpdateProvidersData();
			return true;
		}
		public bool DisposingInstance()
		{
			if (InstanceInfo.Instance != null)
			{
				// Disposing the control and setting it to null lets a later CreatingInstance build
				// a fresh control.
				InstanceInfo.Instance.Dispose();
				InstanceInfo.Instance = null;
			}
			return true;
		}
		public object InvokeMethod(string methodName, params object[] parameters)
		{
			// Each call creates a new MethodInvoker and returns its result unchanged.
			MethodInvoker mi = new MethodInvoker();
			return mi.InvokeMethod(methodName, parameters);
		}
	}
}
