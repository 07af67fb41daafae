using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Reflection;

using Quaretix.InShop.Designer.Modules.Menu;
using Quaretix.InShop.Designer.Codebooks;



namespace Quaretix.InShop.Designer.Modules.MoneyConnectorModule
{
	/// <summary>
	/// Modul propojeni s Money S3
	/// </summary>
	public class MoneyConnectorModule : IDesignerModule
	{

		public System.Guid ModuleUniqueID
		{
			get
			{
				// This value must stay the same so the tree item and any stored references keep
				// pointing at this module.
				return new System.Guid("5C0D7E21-8A4B-4F3C-9E61-2B7A90D4C318");
			}
		}


		public string ModuleName
		{
			get
			{
				// The type name is used as the resource key prefix and the configuration section
				// name, so renaming the class changes both.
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
		/// <param name="moduleInstance">Instance modulu</param>
		public void InitInfrastructure(DesignerInfrastructure infrastructure, IDesignerModule moduleInstance, InterModuleMethodInvoker invoker)
		{
			// These static fields are shared by every user of InstanceInfo. CreateTreeItems and
			// the error log in InvokeMethod read them, so this must run before either.
			InstanceInfo.Infrastructure = infrastructure;
			InstanceInfo.Invoker = invoker;
			InstanceInfo.ModuleInstance = moduleInstance;
		}


		/// <summary>
		/// Vytvori dalsi polozky pro hlavni menu
		/// </summary>
		/// <remarks>
		/// Volano pri spousteni aplikace, tato metoda definuje seznam polozek do hl. menu aplikace
		/// </remarks>
		public void CreateMenuItems(MenuItems menuItems)
		{
		}


		/// <summary>
		/// Vytvori dalsi polozky pro tree menu
		/// </summary>
		/// <remarks>
		/// Volano pri spousteni aplikace, tato metoda definuje seznam polozek do tree menu aplikace
		/// </remarks>
		public void CreateTreeItems(TreeItems treeItems)
		{
			// The resource key is the module's type name followed by a dot, for example
			// "MoneyConnectorModule.AgendTreeItem1.ToolTip".
			string resourceBasePath = ModuleName + ".";
			string s = InstanceInfo.Infrastructure.LanguageManager.GetString(resourceBasePath + "AgendTreeItem1.ToolTip");

			treeItems.Items.Add(new TreeItemInfo(InstanceInfo.ModuleInstance.ModuleUniqueID, 100511, 100501, 9, InstanceInfo.Infrastructure.LanguageManager.GetString(LMKey.Caption), s, Properties.Resources.money_16));
		}


		/// <summary>
		/// Vytvori polozky pro toolbars.
		/// </summary>
		/// <remarks>
		/// Volano pri spousteni aplikace, tato metoda definuje seznam polozek do jednotlivych toolbars aplikace.
		/// </remarks>
		public void CreateToolBars(ToolBars toolBars)
		{
		}




		/// <summary>
		/// Pri vytvareni instance mmodulu
		/// </summary>
		/// <returns></returns>
		public bool CreatingInstance()
		{
			// A panel is created only when none exists, so repeated calls reuse the single shared
			// panel kept in the static InstanceInfo.
			if (InstanceInfo.Instance == null) 
				InstanceInfo.Instance = new ModuleControl();

			return true;
		}


		/// <summary>
		/// Zobrazi instanci modulu
		/// </summary>
		/// <param name="clientArea">Control vnejsi aplikace, na ktery je UserControl ClientInstance zavesen</param>
		/// <returns></returns>
		public bool Show(System.Windows.Forms.ScrollableControl clientArea)
		{
			// Show relies on CreatingInstance having run first; if it did not, Instance is null
			// and these lines throw.
			InstanceInfo.Instance.Dock = DockStyle.Fill;
			InstanceInfo.Instance.BackColor = Color.FromName("Control");

			// Settings are read each time the panel is shown, so a panel that is kept between
			// showings picks up values saved after it was created.
			InstanceInfo.Instance.LoadSettings();

			return true;
		}



		/// <summary>
		/// Pri uvolnovani modulu
		/// </summary>
		/// <returns></returns>
		public bool DisposingInstance()
		{
			// Settings are saved before Dispose because the panel can't be used after it is
			// disposed. Instance is cleared even when it was already null, so the next
			// CreatingInstance builds a new panel.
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
		/// <param name="methodName">Nazev metody</param>
		/// <param name="parameters">Parametry</param>
		/// <returns>Navratova hodnota volane metody</returns>
		public object InvokeMethod(string methodName, params Object[] parameters)
		{
			// Any exception from the named method is logged and turned into a null result, so
			// callers can't tell a failure from a method that returned null.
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

	#region helper classes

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
		/// Instance tridy infrastruktury
		/// </summary>
		public static DesignerInfrastructure Infrastructure;

		/// <summary>
		/// Instance modulu
		/// </summary>
		public static IDesignerModule ModuleInstance;


		/// <summary>
		/// Nazev sekce s konfiguraci modulu
		/// </summary>
		public static string GetSQLConfigModuleSectionName()
		{
			// The section name is the module name with a "Modules." prefix, for example
			// "Modules.MoneyConnectorModule".
			return String.Format("Modules.{0}", ModuleInstance.ModuleName);
		}
	}




	/// <summary>
	/// Rok zakazky.
	/// </summary>
	internal enum ExportOrderYear
	{
		/// <summary>
		/// Hodnota z Money
		/// </summary>
		FromMoney, 

		/// <summary>
		/// Nenastavuje zadnou hodnotu
		/// </summary>
		None,

		/// <summary>
		/// Manualne zadana hodnota
		/// </summary>
		Manually
	}


	/// <summary>
	/// Odkud se bere popis objednavky; cislo se uklada v nastaveni (OrderDescriptionFrom).
	/// </summary>
	internal enum ExportOrderDescriptionFrom
	{
		/// <summary>
		/// Standardni popis
		/// </summary>
		Default,

		/// <summary>
		/// Nazev prvni polozky objednavky
		/// </summary>
		FirstItemFromOrder
	}


	#endregion



}
