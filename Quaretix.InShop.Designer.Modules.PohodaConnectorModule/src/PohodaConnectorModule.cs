using System;
using System.Windows.Forms;
using System.Drawing;

using Quaretix.InShop.Designer.Modules.Menu;
using Quaretix.InShop.Designer.Codebooks;

namespace Quaretix.InShop.Designer.Modules.PohodaConnectorModule
{
	/// <summary>
	/// Modul propojeni s ES Pohoda
	/// </summary>
	public class PohodaConnectorModule : IDesignerModule
	{
		public System.Guid ModuleUniqueID
		{
			get
			{
				return new System.Guid("6C2E8B14-5D7A-4F3B-9E61-0A4C7D95B283");
			}
		}

		public string ModuleName
		{
			get
			{
				// Prefix klicu textu ("PohodaConnectorModule.AgendTreeItem1.ToolTip")
				return this.GetType().Name;
			}
		}

		/// <summary>
		/// Vraci typ instance modulu
		/// </summary>
		public DesignerModuleInstanceType InstanceType
		{
			get
			{
				return DesignerModuleInstanceType.SingleMode;
			}
		}

		/// <summary>
		/// Vraci typ layoutu modulu
		/// </summary>
		public DesignerModuleLayoutType LayoutType
		{
			get
			{
				return DesignerModuleLayoutType.ClientArea;
			}
		}

		/// <summary>
		/// Vraci instanci klientskeho controlu modulu
		/// </summary>
		public UserControl ClientInstance
		{
			get
			{
				return InstanceInfo.Instance;
			}
		}

		/// <summary>
		/// Vraci, zda lze vytvorenou instanci modulu destruovat pri ukonceni hlavniho menu
		/// </summary>
		public bool CanDispose
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Inicializace infrastruktury pro modul (preda odkaz na datovou vrstvu, jazykovou vrstvu, a zpetnou volaci metodu do aplikace)
		/// </summary>
		public void InitInfrastructure(DesignerInfrastructure infrastructure, IDesignerModule moduleInstance, InterModuleMethodInvoker invoker)
		{
			InstanceInfo.Infrastructure = infrastructure;
			InstanceInfo.Invoker = invoker;
			InstanceInfo.ModuleInstance = moduleInstance;
		}

		/// <summary>
		/// Vytvori dalsi polozky pro hlavni menu
		/// </summary>
		public void CreateMenuItems(MenuItems menuItems)
		{
		}

		/// <summary>
		/// Vytvori dalsi polozky pro tree menu (pod ekonomickymi systemy, za Money a Money S5)
		/// </summary>
		public void CreateTreeItems(TreeItems treeItems)
		{
			string resourceBasePath = ModuleName + ".";
			string s = InstanceInfo.Infrastructure.LanguageManager.GetString(resourceBasePath + "AgendTreeItem1.ToolTip");

			treeItems.Items.Add(new TreeItemInfo(InstanceInfo.ModuleInstance.ModuleUniqueID, 100513, 100501, 11, "Pohoda", s, Properties.Resources.pohoda_16));
		}

		/// <summary>
		/// Vytvori polozky pro toolbars.
		/// </summary>
		public void CreateToolBars(ToolBars toolBars)
		{
		}

		/// <summary>
		/// Pri vytvareni instance modulu
		/// </summary>
		public bool CreatingInstance()
		{
			if (InstanceInfo.Instance == null)
				InstanceInfo.Instance = new ModuleControl();

			return true;
		}

		/// <summary>
		/// Zobrazi instanci modulu
		/// </summary>
		/// <param name="clientArea">Control vnejsi aplikace, na ktery je UserControl ClientInstance zavesen</param>
		public bool Show(System.Windows.Forms.ScrollableControl clientArea)
		{
			InstanceInfo.Instance.Dock = DockStyle.Fill;
			InstanceInfo.Instance.BackColor = Color.FromName("Control");

			InstanceInfo.Instance.LoadSettings();

			return true;
		}

		/// <summary>
		/// Pri uvolnovani modulu
		/// </summary>
		public bool DisposingInstance()
		{
			if (InstanceInfo.Instance != null)
			{
				InstanceInfo.Instance.SaveSettings();
				InstanceInfo.Instance.Dispose();
			}
			InstanceInfo.Instance = null;

			return true;
		}

		/// <summary>
		/// Provede volani metody tridy modulu podle jejiho jmena a predanych parametru
		/// </summary>
		public object InvokeMethod(string methodName, params Object[] parameters)
		{
			try
			{
				MethodInvoker mi = new MethodInvoker();
				return mi.InvokeMethod(methodName, parameters);
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
				return null;
			}
		}
	}

	/// <summary>
	/// Uchovava informace o instancich a vyskytech tridy
	/// </summary>
	public class InstanceInfo
	{
		/// <summary>
		/// Instance tridy
		/// </summary>
		public static ModuleControl Instance;

		/// <summary>
		/// Instance tridy invokeru
		/// </summary>
		public static InterModuleMethodInvoker Invoker;

		/// <summary>
		/// Instance tridy infrastruktury (nastavuje i uloha planovace PohodaExchangeTask)
		/// </summary>
		public static DesignerInfrastructure Infrastructure;

		/// <summary>
		/// Instance modulu
		/// </summary>
		public static IDesignerModule ModuleInstance;
	}
}
