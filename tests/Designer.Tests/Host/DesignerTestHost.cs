using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Quaretix.InShop.Designer;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Designer.Modules.Menu;
using DesignerApp = Quaretix.InShop.Designer.Designer;

namespace InShop.Tests.Designer.Host
{
	/// <summary>
	/// DesignerTestHost scenario [args]: starts the Designer as Main does (Program.Start, then the main window's
	/// message loop) and answers its dialogs as the scenario says. Prints name=value lines; exit code 0 = the
	/// scenario ran to its end.
	/// </summary>
	static class Program
	{
		static readonly List<Func<Form, bool>> answers = new List<Func<Form, bool>>();
		static readonly HashSet<Form> answered = new HashSet<Form>();
		static readonly Dictionary<Form, DateTime> waiting = new Dictionary<Form, DateTime>();
		static frmMain main;

		[STAThread]
		static int Main(string[] args)
		{
			Application.EnableVisualStyles();
			Timer timer = new Timer();
			timer.Interval = 200;
			timer.Tick += delegate { AnswerDialogs(); };
			timer.Start();
			try
			{
				switch (args[0])
				{
					case "start": return Start(int.Parse(args[1]), int.Parse(args[2]), args.Skip(3).ToArray());
					case "reopen": return Reopen();
					case "logout": return Logout();
					case "refused": return Refused();
					case "mistyped": return Mistyped();
					case "wizard": return Wizard(args[1], args[2], args.Length > 3 ? args[3] : null);
					case "newstore": return NewStore(args[1], args[2]);
					case "gridlayout": return GridLayout();
					case "hold": return Hold();
					case "second": Report("registered", RemoteObject.RegisterInstance()); return 0;
				}
				return 3;
			}
			catch (Exception exc)
			{
				Report("error", exc.ToString().Replace(Environment.NewLine, " | "));
				return 1;
			}
		}

		static void Report(string name, object value)
		{
			Console.WriteLine(name + "=" + value);
		}

		/// <summary>Log in with the demo administrator (the Designer's command-line switches after x y), look at the main
		/// window, leave it at (x, y): the exit asks, "No" keeps the window, "Yes" closes it.</summary>
		static int Start(int x, int y, string[] switches)
		{
			answers.Add(Login("admin", "demo"));
			if (!StartDesigner(switches))
				return 2;
			main.Shown += delegate
			{
				main.BeginInvoke((MethodInvoker)delegate
				{
					ReportMainWindow();
					answers.Add(Exit(DialogResult.No));
					main.Close();
					Report("open after no", main.Visible && !main.IsDisposed);
					main.Location = new Point(x, y);
					answers.Add(Exit(DialogResult.Yes));
					main.Close();
				});
			};
			Application.Run(main);
			Report("closed", main.IsDisposed);
			return 0;
		}

		/// <summary>A second start: where the main window opens.</summary>
		static int Reopen()
		{
			answers.Add(Login("admin", "demo"));
			if (!StartDesigner())
				return 2;
			main.Shown += delegate
			{
				main.BeginInvoke((MethodInvoker)delegate
				{
					Report("location", main.Location.X + "," + main.Location.Y);
					answers.Add(Exit(DialogResult.Yes));
					main.Close();
				});
			};
			Application.Run(main);
			return 0;
		}

		/// <summary>Logout through the core's menu action (MENUITEM_LOGOUT_ID), then the login again.</summary>
		static int Logout()
		{
			answers.Add(Login("admin", "demo"));
			if (!StartDesigner())
				return 2;
			main.Shown += delegate
			{
				main.BeginInvoke((MethodInvoker)delegate
				{
					if (main.Tag != null)
						return;
					main.Tag = "logged out";
					answers.Add(Login("admin", "demo"));
					DesignerApp.ModuleManager.InvokeModuleMethod(DesignerApp.ModuleName, "OnMenuItemClick",
						new MenuItemInfo(DesignerApp.ModuleUniqueID, 1100, -1, 0, new ToolStripMenuItem()));
					ReportMainWindow();
					answers.Add(Exit(DialogResult.Yes));
					main.Close();
				});
			};
			Application.Run(main);
			return 0;
		}

		/// <summary>A wrong password: the error, the login again (cancelled), the warehouse choice (cancelled).</summary>
		static int Refused()
		{
			answers.Add(Login("admin", "wrong password"));
			answers.Add(Message(DialogResult.OK));
			answers.Add(Cancel("frmLogin"));
			answers.Add(Cancel("WarehouseSelection"));
			StartDesigner();
			return 0;
		}

		/// <summary>A first login into an empty database with a mistyped user name: the install stops (its error box),
		/// the warehouse choice (OK), the login of the demo administrator and the main window.</summary>
		static int Mistyped()
		{
			answers.Add(Login("admni", "demo"));
			answers.Add(ErrorBox());
			answers.Add(delegate(Form form)
			{
				if (form.GetType().Name != "WarehouseSelection")
					return false;
				((Button)form.AcceptButton).PerformClick();
				return true;
			});
			answers.Add(Login("admin", "demo"));
			if (!StartDesigner())
				return 2;
			main.Shown += delegate
			{
				main.BeginInvoke((MethodInvoker)delegate
				{
					ReportMainWindow();
					answers.Add(Exit(DialogResult.Yes));
					main.Close();
				});
			};
			Application.Run(main);
			return 0;
		}

		/// <summary>No warehouse in config.xml: the first-run Wizard, its path for an existing data store
		/// (WizzardPage8, WizardPage10; first with the missing database if one is given, its error box answered), then
		/// the login (cancelled).</summary>
		static int Wizard(string server, string database, string missing)
		{
			if (missing != null)
				answers.Add(ErrorBox());
			answers.Add(delegate(Form form)
			{
				if (form.GetType().Name != "Wizard")
					return false;
				Report("wizard", form.Text);
				return true;
			});
			answers.Add(Cancel("frmLogin"));

			Timer wizardSteps = new Timer();
			wizardSteps.Interval = 300;
			wizardSteps.Tick += delegate
			{
				Form wizard = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "Wizard");
				if (wizard == null)
					return;
				Control page = wizard.Controls.Find("pnlClientPanel", true).Single().Controls.Cast<Control>().FirstOrDefault(c => c.Visible);
				Button next = (Button)wizard.Controls.Find("btnNext", true).Single();
				if (page == null)
					return;
				if (page.GetType().Name == "WizardPage00" && next.Enabled)
				{
					Report("wizard page", page.GetType().Name);
					((RadioButton)page.Controls.Find("rbAddWarehouse", true).Single()).Checked = true;
					next.PerformClick();
				}
				else if (page.GetType().Name == "WizzardPage8")
				{
					Report("wizard page", page.GetType().Name);
					page.Controls.Find("cbServers", true).Single().Text = server;
					((RadioButton)page.Controls.Find("rbSQL", true).Single()).Checked = true;
					page.Controls.Find("leLogin", true).Single().Text = "inshop";
					page.Controls.Find("lePassword", true).Single().Text = "InShop-Test-1";
					page.Controls.Find("cbDatabases", true).Single().Text = missing ?? database;
					missing = null;
					page.Controls.Find("leWarehouse", true).Single().Text = "Testovací sklad";
					next.PerformClick();
				}
			};
			wizardSteps.Start();
			StartDesigner();
			return 0;
		}

		/// <summary>No warehouse in config.xml: the first-run Wizard's path for a new data store on a server typed by name
		/// (WizardPage1 "don't install", WizardPage4, the connection test WizardPage5, WizardPage7 creating the database),
		/// then the login of the demo administrator into the new store and the main window.</summary>
		static int NewStore(string server, string storeName)
		{
			answers.Add(delegate(Form form) { return form.GetType().Name == "Wizard"; });
			answers.Add(Login("admin", "demo"));
			Timer wizardSteps = new Timer();
			wizardSteps.Interval = 300;
			string shown = null;
			wizardSteps.Tick += delegate
			{
				Form wizard = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "Wizard");
				if (wizard == null)
					return;
				Control page = wizard.Controls.Find("pnlClientPanel", true).Single().Controls.Cast<Control>().FirstOrDefault(c => c.Visible);
				Button next = (Button)wizard.Controls.Find("btnNext", true).Single();
				if (page == null || page.GetType().Name == shown)
					return;
				shown = page.GetType().Name;
				Report("wizard page", shown);
				if (shown == "WizardPage00")
					next.PerformClick();
				else if (shown == "WizardPage1")
				{
					((RadioButton)page.Controls.Find("rbNotInstall", true).Single()).Checked = true;
					next.PerformClick();
				}
				else if (shown == "WizardPage4")
				{
					((RadioButton)page.Controls.Find("rbUserMode", true).Single()).Checked = true;
					page.Controls.Find("leServerName", true).Single().Text = server;
					page.Controls.Find("tbStoreName", true).Single().Text = storeName;
					((RadioButton)page.Controls.Find("rbSql", true).Single()).Checked = true;
					page.Controls.Find("leLogin", true).Single().Text = "sa";
					Control password = page.Controls.Find("lePassword", true).Single();
					password.Text = "InShop-Test-1";
					// the page's last field lies within the wizard's page area (the user can reach it)
					Report("password field shown", page.RectangleToScreen(page.ClientRectangle).Contains(password.RectangleToScreen(password.ClientRectangle)));
					next.PerformClick();
				}
			};
			wizardSteps.Start();
			if (!StartDesigner())
				return 2;
			main.Shown += delegate
			{
				main.BeginInvoke((MethodInvoker)delegate
				{
					ReportMainWindow();
					answers.Add(Exit(DialogResult.Yes));
					main.Close();
				});
			};
			Application.Run(main);
			return 0;
		}

		/// <summary>The core's EditGridLayout (as a codebook asks for it): the first column hidden, the second moved
		/// up; the layout read back from the database.</summary>
		static int GridLayout()
		{
			answers.Add(Login("admin", "demo"));
			answers.Add(delegate(Form form)
			{
				CheckedListBox columns = form.Controls.OfType<CheckedListBox>().FirstOrDefault();
				if (columns == null)
					return false;
				Report("layout dialog", form.Text + ": " + string.Join(",", columns.Items.Cast<object>()));
				columns.SetItemChecked(0, false);
				columns.SelectedIndex = 1;
				((Button)form.Controls.Find("btnUp", true).Single()).PerformClick();
				((Button)form.AcceptButton).PerformClick();
				return true;
			});
			if (!StartDesigner())
				return 2;
			main.Shown += delegate
			{
				main.BeginInvoke((MethodInvoker)delegate
				{
					AVDataGrid grid = Grid();
					main.Controls.Add(grid);
					DesignerApp.Infrastructure.InterModuleMethodInvoker.InvokeModuleMethod(DesignerApp.ModuleUniqueID, "EditGridLayout", grid);
					Report("grid", string.Join(",", grid.Columns.Cast<DataGridViewColumn>().OrderBy(c => c.DisplayIndex).Select(c => c.Name + (c.Visible ? "" : " (hidden)"))));
					Report("saved", string.Join(",", Grid().Columns.Cast<DataGridViewColumn>().OrderBy(c => c.DisplayIndex).Select(c => c.Name + (c.Visible ? "" : " (hidden)"))));
					answers.Add(Exit(DialogResult.Yes));
					main.Close();
				});
			};
			Application.Run(main);
			return 0;
		}

		/// <summary>The currencies codebook's grid with the user's layout.</summary>
		static AVDataGrid Grid()
		{
			AVDataGrid grid = new AVDataGrid();
			grid.Name = "CODEBOOK_GRID_CurrenciesCodebook";
			grid.GridDefinition = new GridDefinition(grid);
			grid.GridDefinition.DBEngine = DesignerApp.Infrastructure.DbEngine;
			grid.GridDefinition.AccountID = DesignerApp.Infrastructure.Session.UserAccount.IDAccount;
			grid.LoadStructureFromGridDefinition();
			return grid;
		}

		/// <summary>A start as Main does it, single instance included: the window stays 15 s, then closes; the
		/// program ends 5 s after that (a slow exit).</summary>
		static int Hold()
		{
			Report("registered", RemoteObject.RegisterInstance());
			answers.Add(Login("admin", "demo"));
			if (!StartDesigner())
				return 2;
			Timer close = new Timer();
			close.Interval = 15000;
			close.Tick += delegate
			{
				close.Stop();
				answers.Add(Exit(DialogResult.Yes));
				main.Close();
			};
			main.Shown += delegate
			{
				Report("shown", true);
				close.Start();
			};
			Application.Run(main);
			RemoteObject.UnregisterInstance();
			Report("closed", true);
			System.Threading.Thread.Sleep(5000);
			return 0;
		}

		static bool StartDesigner(params string[] switches)
		{
			main = Quaretix.InShop.Designer.Program.Start(switches);
			Report("started", main != null);
			return main != null;
		}

		static void ReportMainWindow()
		{
			Report("title", main.Text);
			Report("menu", string.Join(",", main.MainMenuStrip.Items.Cast<ToolStripItem>().Select(i => i.Text)));
			foreach (string name in new string[] { "ContentPanel", "StatusBar" })
			{
				ModuleInfo module = DesignerApp.ModuleManager.GetModuleInfo(ModuleID(name));
				Report("module " + name, module != null && module.ModuleInstance.ClientInstance != null);
			}
			TreeView tree = (TreeView)main.Controls.Find("tvModules", true).Single();
			Report("tree", string.Join(",", tree.Nodes.Cast<TreeNode>().Select(n => n.Text.Trim())));
			StatusStrip status = (StatusStrip)main.Controls.Find("statusStrip", true).Single();
			foreach (string label in new string[] { "statusLabelUserName", "statusLabelShopName", "statusLabelWarehouse" })
				Report(label, status.Items[label].Text);
		}

		static Guid ModuleID(string name)
		{
			return name == "ContentPanel" ? new Guid("{3EA6C474-9FF0-4D18-A3BE-AD2DBD6B24DB}") : new Guid("{C24814E8-9D31-457D-9C64-5C9665ADB07E}");
		}

		/// <summary>Answers the shown modal dialogs, each with the first waiting answer that takes it.</summary>
		static void AnswerDialogs()
		{
			answered.RemoveWhere(f => !f.Visible);
			foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
			{
				if (!form.Visible || !form.Modal || answered.Contains(form))
					continue;
				Func<Form, bool> answer = answers.FirstOrDefault(a => a(form));
				if (answer == null)
				{
					// a dialog the scenario does not expect: after a while the scenario fails with its text
					if (!waiting.ContainsKey(form))
						waiting[form] = DateTime.Now;
					else if (DateTime.Now - waiting[form] > TimeSpan.FromSeconds(20))
					{
						AVHTMLLabel text = Flatten(form).OfType<AVHTMLLabel>().FirstOrDefault();
						// Mono's MessageBox keeps its text in a field of its own
						System.Reflection.FieldInfo boxText = form.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
						Report("unanswered", form.GetType().Name + ": " + form.Text + ": " + (text != null ? text.Text : boxText != null ? boxText.GetValue(form) : "")
							.ToString().Replace("\n", " | "));
						Environment.Exit(4);
					}
					continue;
				}
				answers.Remove(answer);
				answered.Add(form);
				waiting.Remove(form);
			}
		}

		/// <summary>Mono's MessageBox (its text in a field of its own): reports caption and text, presses its button.</summary>
		static Func<Form, bool> ErrorBox()
		{
			return delegate(Form form)
			{
				System.Reflection.FieldInfo boxText = form.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
				if (boxText == null)
					return false;
				Report("error box", form.Text + ": " + boxText.GetValue(form).ToString().Replace("\n", " | "));
				Flatten(form).OfType<Button>().First().PerformClick();
				return true;
			};
		}

		static Func<Form, bool> Login(string username, string password)
		{
			return delegate(Form form)
			{
				if (!(form is frmLogin))
					return false;
				Report("login", form.Controls.Find("lblWarehouse", true).Single().Text);
				form.Controls.Find("tbUsername", true).Single().Text = username;
				form.Controls.Find("tbPassword", true).Single().Text = password;
				((Button)form.AcceptButton).PerformClick();
				return true;
			};
		}

		static Func<Form, bool> Cancel(string formType)
		{
			return delegate(Form form)
			{
				if (form.GetType().Name != formType)
					return false;
				Report("cancelled", formType);
				if (form is frmLogin)
					Report("login", form.Controls.Find("lblWarehouse", true).Single().Text);
				((Button)form.CancelButton).PerformClick();
				return true;
			};
		}

		/// <summary>An HTML message box (GUI.Dialogs): reports its caption and text, presses the button.</summary>
		static Func<Form, bool> Message(DialogResult button)
		{
			return delegate(Form form)
			{
				Button pressed = form.Controls.Cast<Control>().SelectMany(Flatten).OfType<Button>().FirstOrDefault(b => b.DialogResult == button);
				if (pressed == null || form is frmLogin || form.GetType().Name == "WarehouseSelection" || form.GetType().Name == "Wizard")
					return false;
				AVHTMLLabel text = form.Controls.Cast<Control>().SelectMany(Flatten).OfType<AVHTMLLabel>().FirstOrDefault();
				Report("message", form.Text + ": " + (text == null ? "" : text.Text));
				pressed.PerformClick();
				return true;
			};
		}

		static Func<Form, bool> Exit(DialogResult button)
		{
			Func<Form, bool> message = Message(button);
			return delegate(Form form)
			{
				return form.Text == DesignerApp.Infrastructure.LanguageManager.GetString(63) && message(form);
			};
		}

		static IEnumerable<Control> Flatten(Control control)
		{
			return new[] { control }.Concat(control.Controls.Cast<Control>().SelectMany(Flatten));
		}
	}
}
