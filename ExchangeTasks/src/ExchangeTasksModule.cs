/*
 * Registers the exchange-related scheduler task kinds, turns task records and action names into
 * display text, and opens the result log of a finished run. Text comes from the language manager's
 * "ScheduledTasks" section under keys prefixed "ExchangeTasks.", with built-in Czech strings used
 * where a lookup gives nothing. Init must run before the instance members, since most of them read
 * Infrastructure without checking it for null. Task descriptions are computed by a static method,
 * so the scheduler can also describe a task without a module instance.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules.Exchange;
using Quaretix.InShop.DataConnectors.Configurations.Designer;
using Quaretix.InShop.DataExchange;
using Quaretix.InShop.DataExchange.DataConnectors;
using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.Modules.Scheduler;

namespace Quaretix.InShop.Designer.Modules.Scheduler.ExchangeTasks
{
	public class ExchangeTasksModule : ITaskModule
	{
		/// <summary>
		/// Assigned only by Init and stays null until then.
		/// </summary>
		private TaskInfrastructure Infrastructure;

		/// <summary>
		/// Each entry pairs a task ident with the editor control type for its settings. "Test" has
		/// no editor (null), and MoneyExchange and PohodaExchange share BaseESTaskEdit. getTasks
		/// copies these entries and never hands them out directly.
		/// </summary>
		private TaskInfo[] myTasks = new TaskInfo[]
		{
			new TaskInfo("Test", null),
			new TaskInfo("RefreshOrders", typeof(RefreshOrdersTaskEdit)),
			new TaskInfo("MoneyS5Exchange", typeof(MoneyS5TaskEdit)),
			new TaskInfo("MoneyExchange", typeof(BaseESTaskEdit)),
			new TaskInfo("PohodaExchange", typeof(BaseESTaskEdit)),
			new TaskInfo("ClearExchangeData", typeof(ClearExchangeDataTaskEdit)),
			new TaskInfo("ESReport", typeof(ESReportTaskEdit)),
			new TaskInfo("GenerateAvailabilityFeed", typeof(GenerateAvailabilityFeedTaskEdit))
		};

		public ExchangeTasksModule()
		{
		}

		/// <summary>
		/// With no language manager, the key itself is returned, without the prefix. Otherwise
		/// GetString's result is returned as is, even if empty, so callers check for empty
		/// themselves. For example, "RefreshOrders.name" is looked up as
		/// "ExchangeTasks.RefreshOrders.name".
		/// </summary>
		private string getText(string key)
		{
			if (Infrastructure.LanguageManager != null)
				return Infrastructure.LanguageManager.GetString("ScheduledTasks", "ExchangeTasks." + key);
			return key;
		}

		/// <summary>
		/// Static variant for the static description code. It returns def both when there is no
		/// manager and when the lookup gives null or empty.
		/// </summary>
		private static string getText(LanguageManager languageManager, string key, string def)
		{
			if (languageManager == null)
				return def;
			string text = languageManager.GetString("ScheduledTasks", "ExchangeTasks." + key);
			if (string.IsNullOrEmpty(text))
				return def;
			return text;
		}

		/// <summary>
		/// A translated "ActionTitle.&lt;name&gt;" entry wins over the built-in table. The table
		/// matches names in upper case, so "csvTransform" and "CSVTRANSFORM" both reach the same
		/// entry. A null name gives an empty string.
		/// </summary>
		private string getActionTitle(string actionName)
		{
			if (actionName == null)
				return string.Empty;

			string title = this.getText("ActionTitle." + actionName);
			if (!string.IsNullOrEmpty(title))
				return title;

			switch (actionName.ToUpper())
			{
				case "UPLOADTOSERVERFROMDB":
					return "Export a odeslání dat (Manager -> server)";
				case "DOWNLOADFROMSERVERTODB":
					return "Stažení dat (server -> Manager)";
				case "UPLOADDATAACTION":
					return "Odeslání dat na server";
				case "DATATRANSFORMATION":
					return "Transformace dat";
				case "IMPORTFROMESTOINSHOP":
					return "Import dat z ES do Manageru";
				case "ONLYIMPORT":
					return "Import dat z ES do Manageru";
				case "DATACHECKACTION":
					return "Kontrola dat";
				case "LOCALEXPORTACTION":
					return "Export dat z Manageru do souboru";
				case "REMOTEEXPORTACTION":
					return "Export dat na serveru";
				case "DBFILEEXPORTACTION":
					return "Export souborů z databáze (obrázky)";
				case "EXPORTPICTURESFROMDB":
					return "Export obrázků z DB";
				case "DATAPACKING":
					return "Komprese dat";
				case "UPLOADDATA":
					return "Upload dat na server";
				case "REMOTEMAKEDIRECTORY":
					return "Vytvoření adresáře na serveru";
				case "CSVTRANSFORM":
					return "Převod z CSV souboru";
				case "UPLOADDBFILESACTION":
					return "Upload souborů";
				case "UPLOADFILESTODB":
					return "Nahrát obrázky do serverové DB";
				case "DELETEUNREFERENCEDFILES":
					return "Smazat nadbytečné soubory (obrázky)";
				case "FINISHDOWNLOADACTION":
					return "Dokončovací operace";
				case "LOGIN":
					return "Přihlášení k datové výměně";
				case "UNPACKING":
					return "Rozbalení dat";
				case "DOWNLOADDATAACTION":
					return "Stažení dat ze serveru";
				case "LOCALIMPORTACTION":
					return "Import dat do DB";
				case "REMOTEIMPORTACTION":
					return "Import dat na serveru";
				case "REMOTEUNPACKING":
					return "Rozbalování dat na serveru";
				case "XSLTRANSFORMACTION":
					return "Transformace podle šablony";
				case "SENDMAILABOUTORDERSTATECHANGE":
					return "Odeslání emailů o změně stavu objednávek";
				case "REMOTEPREGENERATEACTION":
					return "Dokončení";
				case "GENERATEFRIENDLYURL":
					return "Vytvoření přátelských odkazů";
				case "CLEARCACHE":
					return "Smazání keše";
				case "STORESTATE":
					return "Stav skladu";
				case "CATALOGUE":
					return "Katalog";
				case "PRODUCT":
					return "Zboží";
				case "PRODUCTTEXTS":
					return "Texty zboží";
				case "PRICES":
					return "Ceny";
				case "INLEVELS":
					return "Zařazení do kategorií";
				case "PROPERTY":
					return "Vlastnosti";
				case "PROPERTYTEXTVALUE":
					return "Hodnoty vlastností";
				case "PRODUCTPROPERTYREFINEMENT":
					return "Přiřazení vlastností ke zboží";
				case "ORDER":
					return "Objednávky";
				case "ORDEREDPRODUCT":
					return "Objednané zboží";
				case "CUSTOMER":
					return "Zákazníci";
				case "LANGUAGE":
					return "Jazyky";
				case "PRICELIST":
					return "Ceníky";
				case "LEVEL":
					return "Kategorie";
			}
			// Names not found in the table come back unchanged.
			return actionName;
		}

		/// <summary>
		/// The Catalog flag takes priority: it chooses between the full and change catalog texts by
		/// ModeIsAll. Store comes next. Otherwise a key is built from the flags, and that key is
		/// also the default text. For example, prefix "MS5." with Import and Orders set and
		/// ModeIsAll false gives "MS5.ImportOrdersChange".
		/// </summary>
		private static string getConnectorTaskDescription(ESTaskData data, LanguageManager languageManager, string prefix,
			string catalogAllDef, string catalogChangeDef, string storeStateDef)
		{
			if (data.Catalog)
			{
				if (data.ModeIsAll)
					return getText(languageManager, prefix + "ImportCatalogAll", catalogAllDef);
				return getText(languageManager, prefix + "ImportCatalogChange", catalogChangeDef);
			}
			if (data.Store)
				return getText(languageManager, prefix + "ImportStoreState", storeStateDef);

			// The flag parts are appended in a fixed order (Import, Export, Orders, Customers),
			// then "All" or "Change". Translation keys must follow this same order.
			string key = prefix;
			if (data.Import) key += "Import";
			if (data.Export) key += "Export";
			if (data.Orders) key += "Orders";
			if (data.Customers) key += "Customers";
			if (data.Catalog) key += "Catalog";
			if (data.ModeIsAll) key += "All"; else key += "Change";
			return getText(languageManager, key, key);
		}

		/// <summary>
		/// Picks the description by TaskIdent. ESReport builds its text from Num1 and Str1, and the
		/// three connector tasks go through getConnectorTaskDescription with their own key prefix
		/// and defaults.
		/// </summary>
		public static string getTaskDescription(TaskBase task, LanguageManager languageManager)
		{
			ESTaskData data = new ESTaskData(task);

			if (task.TaskIdent == "Test")
				return "Testovací úloha";

			if (task.TaskIdent == "ESReport")
			{
				string title;
				// Num1 holds the report period. Any value other than Day, Week or Month gives the
				// generic "regular report" title.
				switch ((ESReportTaskSetting.PeriodEnum)task.Num1)
				{
					case ESReportTaskSetting.PeriodEnum.Day:
						title = getText(languageManager, "DailyReport", "Denní report");
						break;
					case ESReportTaskSetting.PeriodEnum.Week:
						title = getText(languageManager, "WeeklyReport", "Týdenní report");
						break;
					case ESReportTaskSetting.PeriodEnum.Month:
						title = getText(languageManager, "MonthlyReport", "Měsíční report");
						break;
					default:
						title = getText(languageManager, "RegularReport", "Pravidelný report");
						break;
				}

				// The catalog text replaces the generic "aktualizace" rather than appending to it,
				// while orders and customers are appended. For example, Str1 "catalog" with Num1 =
				// Week and no translations gives "Týdenní report katalogu".
				string agendas = string.Empty;
				if (!string.IsNullOrEmpty(task.Str1))
					agendas = getText(languageManager, "AgendRefresh", "aktualizace");
				// Matching is case-insensitive substring search, and a null Str1 counts as empty.
				string agendaList = (task.Str1 ?? string.Empty).ToLower();
				if (agendaList.Contains("catalog"))
				{
					agendas = getText(languageManager, "CatalogRefresh", "katalogu");
				}
				if (agendaList.Contains("order"))
				{
					if (!string.IsNullOrEmpty(agendas))
						agendas = agendas + " " + getText(languageManager, "and", "a");
					agendas += getText(languageManager, "OrdersRefresh", "objednávek");
				}
				if (agendaList.Contains("customer"))
				{
					if (!string.IsNullOrEmpty(agendas))
						agendas = agendas + " " + getText(languageManager, "and", "a");
					agendas += getText(languageManager, "CustomersRefresh", "zákazníků");
				}
				if (!string.IsNullOrEmpty(agendas))
					agendas = " " + agendas;

				// Here Str1 is compared as an exact connector ident. A match prepends the
				// connector name with no space, e.g. "Money S3:Denní report".
				switch (task.Str1)
				{
					case "MoneyS5Exchange":
						title = "Money S5:" + title;
						break;
					case "MoneyExchange":
						title = "Money S3:" + title;
						break;
					case "PohodaExchange":
						title = "Pohoda:" + title;
						break;
				}
				return title + agendas;
			}

			if (task.TaskIdent == "ClearExchangeData")
				return "Smazání dat z logovacích složek";

			if (task.TaskIdent == "MoneyS5Exchange")
				return getConnectorTaskDescription(data, languageManager, "MS5.",
					"Money S5: Import celého katalogu", "Money S5: Import celého katalogu", "Money S5: Import stavu skladu");

			if (task.TaskIdent == "MoneyExchange")
				return getConnectorTaskDescription(data, languageManager, "Money.",
					"Money: Import celého katalogu", "Money: Import celého katalogu", "Money: Import stavu skladu");

			if (task.TaskIdent == "PohodaExchange")
				return getConnectorTaskDescription(data, languageManager, "Pohoda.",
					"Pohoda: Import celého katalogu z Pohody", "Pohoda: Import celého katalogu z Pohody", "Pohoda: Import stavu skladu");

			// Any other ident, e.g. RefreshOrders, is described by its ident.
			return task.TaskIdent;
		}

		/// <summary>
		/// Switches the manager's language first when none is selected, or when a non-empty
		/// LangCode differs from the current one. Each entry is then copied into a new TaskInfo, so
		/// callers can change the list without affecting myTasks.
		/// </summary>
		public List<TaskInfo> getTasks(string LangCode)
		{
			if (Infrastructure != null && Infrastructure.LanguageManager != null)
			{
				if (Infrastructure.LanguageManager.SelectedLanguage == null
					|| (!string.IsNullOrEmpty(LangCode) && Infrastructure.LanguageManager.SelectedLanguage.LanguageCode != LangCode))
					Infrastructure.LanguageManager.SelectLanguage(LangCode);
			}

			List<TaskInfo> result = new List<TaskInfo>();
			foreach (TaskInfo task in myTasks)
			{
				TaskInfo info = new TaskInfo(task.TaskIdent);
				info.Label = this.getText(task.TaskIdent + ".name");
				// A missing translation falls back to the ident. The description has no such
				// fallback.
				if (string.IsNullOrEmpty(info.Label))
					info.Label = task.TaskIdent;
				info.Description = this.getText(task.TaskIdent + ".description");
				info.EditControlType = task.EditControlType;
				result.Add(info);
			}
			return result;
		}

		public void Init(TaskInfrastructure infrastructure)
		{
			Infrastructure = infrastructure;
		}

		/// <summary>
		/// Needs Init to have run, because Infrastructure is read here without a check.
		/// </summary>
		public string getTaskDescription(TaskBase task)
		{
			return getTaskDescription(task, Infrastructure.LanguageManager);
		}

		public string translateTaskAction(TaskBase task, string action)
		{
			// An empty title only arises for a null action, which is then returned as given.
			string title = getActionTitle(action);
			if (string.IsNullOrEmpty(title))
				return action;
			return title;
		}

		public string translateTaskAction(string taskIdent, string action)
		{
			// Same lookup as the other overload; the task ident plays no part.
			string title = getActionTitle(action);
			if (string.IsNullOrEmpty(title))
				return action;
			return title;
		}

		/// <summary>
		/// Run result folders are named in "dd-MM-yyyy-HH-mm-ss" form. A name that does not parse
		/// leaves result as DateTime.MinValue instead of throwing.
		/// </summary>
		private static DateTime splitLogDirName(string logDirName)
		{
			DateTime result = DateTime.MinValue;
			DateTime.TryParseExact(logDirName, "dd-MM-yyyy-HH-mm-ss", null, DateTimeStyles.AssumeLocal, out result);
			return result;
		}

		private static string getMonthYearDirName(int loadYear, int loadMonth)
		{
			// Pads the month to two digits: for DateTime.MinValue, month 1 and year 1 give "01-1".
			string month = loadMonth.ToString();
			if (month.Length == 1)
				month = "0" + month;
			return month + "-" + loadYear.ToString();
		}

		/// <summary>
		/// Looks for the run folder in up to four places, in this order: LogFolder/&lt;context&gt;,
		/// OldLogFolder/&lt;context&gt;, then the same two under a "MM-yyyy" subfolder taken from
		/// the folder name's date. If none exists, the message shows the first LogFolder path.
		/// </summary>
		private void showConnectorLog(BaseSetuper setuper, string resultContext)
		{
			string logDir = Path.Combine(setuper.LogFolder, resultContext);
			string oldLogDir = Path.Combine(setuper.OldLogFolder, resultContext);
			DateTime runDate = splitLogDirName(resultContext);
			string monthDir = getMonthYearDirName(runDate.Year, runDate.Month);
			string monthLogDir = Path.Combine(Path.Combine(setuper.LogFolder, monthDir), resultContext);
			string monthOldLogDir = Path.Combine(Path.Combine(setuper.OldLogFolder, monthDir), resultContext);

			if (!Directory.Exists(logDir) && Directory.Exists(oldLogDir))
			{
				logDir = oldLogDir;
			}
			if (!Directory.Exists(logDir))
			{
				if (Directory.Exists(monthLogDir))
					logDir = monthLogDir;
				else if (Directory.Exists(monthOldLogDir))
					logDir = monthOldLogDir;
			}

			if (Directory.Exists(logDir))
			{
				// The form is shown modally, so the caller blocks until it is closed.
				FormDCExchangeResult form = new FormDCExchangeResult(Infrastructure.LanguageManager);
				form.ProtocolPath = logDir;
				form.ShowDialog();
			}
			else
			{
				string message = string.Format(getText(Infrastructure.LanguageManager, "msgLogDirectoryNotFound", "Lituji, logovací složka \"{0}\" nebyla nalezena!"), logDir);
				string caption = getText(Infrastructure.LanguageManager, "captionLogNotFound", "Informace nejsou k dispozici");
				MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		/// <summary>
		/// Matches the ident case-insensitively. Connector tasks deploy their setuper to learn the
		/// log folder locations, and RefreshOrders reads a protocol file from the user's Personal
		/// folder. ResultContext is the folder or file name of the run, and other idents show
		/// nothing.
		/// </summary>
		public void ShowTaskRunResult(ScheduledTask task, int IDRunTask, string ResultContext)
		{
			string taskIdent = task.TaskIdent.ToLower();
			if (taskIdent == "moneys5exchange")
			{
				DataConnectorDeployer.GetConfigPath(typeof(Quaretix.InShop.MoneyS5Connectors.MoneyS5Connector));
				Quaretix.InShop.MoneyS5Connectors.MoneyS5Setuper setuper = DataConnectorDeployer.Deploy<Quaretix.InShop.MoneyS5Connectors.MoneyS5Setuper>(typeof(Quaretix.InShop.MoneyS5Connectors.MoneyS5Connector));
				showConnectorLog(setuper, ResultContext);
			}
			else if (taskIdent == "moneyexchange")
			{
				DataConnectorDeployer.GetConfigPath(typeof(Quaretix.InShop.MoneyConnectors.MoneyConnector));
				Quaretix.InShop.MoneyConnectors.MoneySetuper setuper = DataConnectorDeployer.Deploy<Quaretix.InShop.MoneyConnectors.MoneySetuper>(typeof(Quaretix.InShop.MoneyConnectors.MoneyConnector));
				showConnectorLog(setuper, ResultContext);
			}
			else if (taskIdent == "pohodaexchange")
			{
				DataConnectorDeployer.GetConfigPath(typeof(Quaretix.InShop.PohodaConnectors.PohodaConnector));
				Quaretix.InShop.PohodaConnectors.PohodaSetuper setuper = DataConnectorDeployer.Deploy<Quaretix.InShop.PohodaConnectors.PohodaSetuper>(typeof(Quaretix.InShop.PohodaConnectors.PohodaConnector));
				showConnectorLog(setuper, ResultContext);
			}
			else if (taskIdent == "refreshorders")
			{
				// The subfolder is a fixed relative path joined under the user's Personal folder.
				string protocolDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "InShop4\\Datové výměny");
				string protocolFile = Path.Combine(protocolDir, ResultContext);
				if (File.Exists(protocolFile))
				{
					ProtocolForm form = new ProtocolForm(Infrastructure.LanguageManager);
					form.ProtocolFile = protocolFile;
					form.ShowDialog();
				}
				else
				{
					string message = string.Format(getText(Infrastructure.LanguageManager, "msgLogDirectoryNotFound", "Lituji, protokol datové výměny \"{0}\" nebyl nalezen!"), protocolFile);
					string caption = getText(Infrastructure.LanguageManager, "captionLogNotFound", "Informace nejsou k dispozici");
					MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
			}
		}

		/// <summary>
		/// Only the three connector tasks are checked, each by creating its connector manager and
		/// asking IsConnected. Every other ident counts as prepared. A designer infrastructure is
		/// created on each call, whatever the ident.
		/// </summary>
		public bool TaskIsPrepared(string taskIdent)
		{
			DesignerInfrastructure designerInfrastructure = Infrastructure.createDesignerInfrastructure();
			DataConnectorManager manager = null;
			switch (taskIdent.ToLower())
			{
				case "moneys5exchange":
					manager = new Quaretix.InShop.DataExchange.DataConnectors.MoneyS5.MoneyS5ConnectorManager(designerInfrastructure);
					break;
				case "moneyexchange":
					manager = new Quaretix.InShop.DataExchange.DataConnectors.Money.MoneyConnectorManager(designerInfrastructure);
					break;
				case "pohodaexchange":
					manager = new Quaretix.InShop.DataExchange.DataConnectors.Pohoda.PohodaConnectorManager(designerInfrastructure);
					break;
			}
			if (manager != null)
				return manager.IsConnected();
			return true;
		}
	}
}
