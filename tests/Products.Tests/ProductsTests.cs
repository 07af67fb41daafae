using System;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DataExchange;
using Quaretix.InShop.DataTransfer;
using Quaretix.InShop.Designer;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Designer.SettingControls;
using Quaretix.InShop.Misc.Configuration;
using Xunit;

namespace InShop.Tests.Products
{
	/// <summary>
	/// The products agenda opened from its tree item: the seeded products of a category in the grid, the licence's
	/// product limit on adding; and the templates module with the shop's templates. (The product editor holds
	/// WYSIWYGEditors, which wait for a WebBrowser document Mono never completes: it does not open here.)
	/// </summary>
	[Collection("Designer")]
	public class ProductsTests
	{
		/// <summary>
		/// The products module as it opens: the whole catalogue (four products) listed, over the licence's three, so the
		/// licence's message is shown; its text is returned.
		/// </summary>
		static string OpenProducts(Designer designer, out UserControl module)
		{
			Func<string> licence = Designer.OnDialog<DropShadowForm>(d => d.DialogResult = DialogResult.OK);
			module = designer.Open(Designer.ProductsID);
			return licence();
		}

		/// <summary>The products module with the category chosen in its tree; the codebook lists its products.</summary>
		static BaseCodebook OpenCategory(Designer designer, string category)
		{
			UserControl module;
			OpenProducts(designer, out module);
			TreeView tree = Designer.All<AVCategoryTreeView>(module).Single();
			tree.SelectedNode = tree.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text.Trim() == category);
			Designer.Pump();
			return Designer.All<BaseCodebook>(module).Single();
		}

		static string[] CatalogueNumbers(BaseCodebook codebook)
		{
			return Enumerable.Range(0, codebook.DataCollection.Count).Select(i => ((Product)codebook.DataCollection[i]).CatalogueNumber).OrderBy(c => c).ToArray();
		}

		[Fact]
		public void GridShowsTheSeededProductsOfTheCategory()
		{
			using (Designer designer = new Designer())
			{
				BaseCodebook codebook = OpenCategory(designer, "Nářadí");
				Assert.Equal(new[] { "HRA-01", "NUZ-01" }, CatalogueNumbers(codebook));
				Assert.Equal(2, codebook.DataGrid.RowCount);
				Assert.Equal("Hrábě", codebook.DataGrid.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells["name"].Value)).Single(n => n.StartsWith("Hr")));
				Assert.Empty(designer.StrayDialogs);
			}
		}

		[Fact]
		public void AddIsRefusedAtTheLicencesProductCount()
		{
			using (Designer designer = new Designer())
			{
				UserControl module;
				Assert.Contains("omezuje agendu Výrobky: používáte 4 položek, povoleno je 3.", OpenProducts(designer, out module));
				BaseCodebook codebook = Designer.All<BaseCodebook>(module).Single();
				Assert.Equal(4, codebook.DataCollection.Count);

				Func<string> message = Designer.OnDialog<DropShadowForm>(d => d.DialogResult = DialogResult.OK);
				codebook.AddItem();
				Designer.Pump();

				Assert.Contains("povoleno je 3", message());
				Assert.Empty(Application.OpenForms.OfType<MasterEditForm>());
				Assert.Equal(4, Convert.ToInt32(ShopDatabase.Scalar("SELECT COUNT(*) FROM Product P INNER JOIN ISObject O ON O.intIDISObject = P.intIDISObject WHERE O.bitIsDeleted = 0")));
			}
		}

		/// <summary>
		/// The detail beside the grid shows the chosen product's manufacturer, supplier, related products and
		/// parameters, as the product editor stores them (the editor itself does not open on Mono).
		/// </summary>
		[Fact]
		public void TheDetailShowsTheProductsManufacturerSupplierRelationsAndParameters()
		{
			using (Designer designer = new Designer())
			{
				BusinessCore core = designer.Infrastructure.BusinessCore;
				Manufacturer manufacturer = core.CreateManufacturer();
				manufacturer.Name = "Zahradní potřeby";
				manufacturer.Save();
				Supplier supplier = core.CreateSupplier();
				supplier.Name = "Agro";
				supplier.Save();
				Property length = core.CreateProperty();
				length.Type = (short)EnumPropertyType.NUMERIC;
				length.Save();
				length.Name = "Délka";
				length.Save();
				Product rake = core.GetProduct("HRA-01");
				rake.Manufacturer = manufacturer;
				rake.Supplier = supplier;
				rake.AddNewCoupledProduct(core.GetProduct("NUZ-01"), CoupledProduct.EnumCoupledSignficance.RECOMMENDED);
				rake.AddNewProductParameter(length).DB_DefaultNumber = 150;
				rake.Save();

				BaseCodebook codebook = OpenCategory(designer, "Nářadí");
				int row = Enumerable.Range(0, codebook.DataCollection.Count).Single(i => ((Product)codebook.DataCollection[i]).CatalogueNumber == "HRA-01");
				codebook.DataGrid.CurrentCell = codebook.DataGrid.Rows[row].Cells[0];
				// the detail follows the selection after the codebook's selection timer
				ProductFullDetail detail = null;
				for (int i = 0; i < 50 && (detail == null || Designer.Find<TextBox>(detail, "tbCatalogueNumber").Text != "HRA-01"); i++)
				{
					Designer.Pump();
					detail = Designer.All<ProductFullDetail>(codebook).SingleOrDefault();
				}
				Assert.Equal("Zahradní potřeby", Designer.Find<AVLabeledEdit>(detail, "leManufacturer").Text);
				Assert.Equal("Agro", Designer.Find<AVLabeledEdit>(detail, "leSupplier").Text);
				DataGridView relations = Designer.Find<DataGridView>(detail, "dgRelations");
				Assert.Equal("NUZ-01", relations.Rows.Cast<DataGridViewRow>().Single().Cells[1].Value);
				DataGridViewRow parameter = Designer.Find<DataGridView>(detail, "dgvProperties").Rows.Cast<DataGridViewRow>().Single();
				Assert.Equal("Délka", parameter.Cells[0].Value);
				Assert.Equal("150", Convert.ToString(parameter.Cells[1].Value));
				Assert.Empty(designer.StrayDialogs);
			}
		}

		/// <summary>
		/// "Kopírovat výrobek" on a product of the category: the copy the record menu makes (Product.CloneItem, before the
		/// product editor opens with it, which Mono cannot show), saved under its own catalogue number as the editor saves
		/// it, is a new product with the source's texts, price and category; deleted again, as the grid deletes it.
		/// </summary>
		[Fact]
		public void CopiedProductHasTheTextsPricesAndCategoryOfTheSource()
		{
			using (Designer designer = new Designer())
			{
				BaseCodebook codebook = OpenCategory(designer, "Nářadí");
				Product rake = (Product)codebook.DataCollection[Enumerable.Range(0, codebook.DataCollection.Count).Single(i => ((Product)codebook.DataCollection[i]).CatalogueNumber == "HRA-01")];
				Product copy = rake.CloneItem(true);
				copy.CatalogueNumber = "HRA-02";
				copy.Save();

				Func<string, string, object> value = (sql, number) => ShopDatabase.Scalar("SELECT " + sql + " FROM Product P INNER JOIN ProductBase B ON B.intIDProductBase = P.intIDProductBase "
					+ "INNER JOIN ISObject O ON O.intIDISObject = P.intIDISObject WHERE O.bitIsDeleted = 0 AND B.strCatalogueNumber = @number", new SqlParameter("@number", number));
				string texts = "(SELECT L.strName + '|' + L.strDescription FROM ProductBaseLangAttrs L INNER JOIN Language G ON G.intIDLanguage = L.intIDLanguage WHERE L.intIDProductBase = B.intIDProductBase AND G.bitIsDefault = {0})";
				Assert.Equal("Hrábě|Hrábě na listí", value(string.Format(texts, 1), "HRA-02"));
				Assert.Equal("Rake|Leaf rake", value(string.Format(texts, 0), "HRA-02"));
				Assert.Equal(399.0, Convert.ToDouble(value("(SELECT R.numValueWithVat FROM Price R WHERE R.intIDProduct = P.intIDProduct)", "HRA-02")));
				Assert.Equal(value("(SELECT I.intIDLevel FROM Inlevels I WHERE I.intIDProduct = P.intIDProduct)", "HRA-01"), value("(SELECT I.intIDLevel FROM Inlevels I WHERE I.intIDProduct = P.intIDProduct)", "HRA-02"));
				copy.SignedAsDeleted(false);
				copy.Save(false);
				Assert.Empty(designer.StrayDialogs);
			}
		}

		/// <summary>
		/// Grid menu "Množstevní ceny → Nastavit množstevní cenu…" on Levandule (99 Kč), "Částka bez DPH" 9 from 5 pieces:
		/// the amount price is stored, and the product's amount prices (the editor's grid) list it.
		/// </summary>
		[Fact]
		public void MassAmountPriceIsStoredAndListedWithTheProduct()
		{
			using (Designer designer = new Designer())
			{
				// frmMain.SetActiveLanguage: the default profile, whose default price list a product without its own takes
				BusinessCore core = designer.Infrastructure.BusinessCore;
				core.ActiveProfile = new Quaretix.InShop.LayoutModule.LayoutModule(designer.Infrastructure.DbEngine, core.LogModule, core.Cache, core).GetDefaultProfile();
				BaseCodebook codebook = OpenCategory(designer, "Rostliny");
				int row = Enumerable.Range(0, codebook.DataCollection.Count).Single(i => ((Product)codebook.DataCollection[i]).CatalogueNumber == "LEV-01");
				codebook.DataGrid.CurrentCell = codebook.DataGrid.Rows[row].Cells[0];
				ToolStripMenuItem amountPrices = codebook.ContextMenuStrip.Items.OfType<ToolStripMenuItem>().Single(m => m.Text == "Množstevní ceny");
				Designer.OnDialog<MassAmountPrice>(d =>
				{
					TableLayoutPanel layout = Designer.All<TableLayoutPanel>(d).Single();
					Func<string, Control> field = label => layout.Controls[layout.Controls.GetChildIndex(layout.Controls.OfType<Label>().Single(l => l.Text == label)) + 1];
					field("Částka bez DPH").Text = "9";
					field("Od množství").Text = "5";
					d.DialogResult = DialogResult.OK;
				});
				Func<string> finished = Designer.OnDialog<DropShadowForm>(d => d.DialogResult = DialogResult.OK);
				amountPrices.DropDownItems[0].PerformClick();
				Designer.Pump();

				Assert.Contains("aktualizováno 1 výrobků, 0 vynecháno", finished());
				Product lavender = (Product)codebook.DataCollection[row];
				Assert.Equal(90.0, Convert.ToDouble(ShopDatabase.Scalar("SELECT R.numValue FROM Price R WHERE R.intIDProduct = @product AND R.numMinAmount = @amount",
					new SqlParameter("@product", lavender.PrimaryKey), new SqlParameter("@amount", 5))));
				PriceCollection listed = core.GetProduct("LEV-01").AmountEndPrices;
				Assert.Equal(new[] { 5.0 }, Enumerable.Range(0, listed.Count).Select(i => listed[i].MinAmount).ToArray());
				Assert.Empty(designer.StrayDialogs);
			}
		}

		/// <summary>
		/// An import gives Růže its first quantity price (50 Kč from 10 pieces), a later import empties that price: the
		/// emptied tier is gone from the product's stored prices.
		/// </summary>
		[Fact]
		public void ImportEmptyingTheLastAmountPriceRemovesIt()
		{
			using (Designer designer = new Designer())
			{
				BusinessCore core = designer.Infrastructure.BusinessCore;
				core.ActiveProfile = new Quaretix.InShop.LayoutModule.LayoutModule(designer.Infrastructure.DbEngine, core.LogModule, core.Cache, core).GetDefaultProfile();
				Product rose = core.GetProduct("ROZ-01");
				rose.MinAmount1 = 10;
				rose.AmountPrice1 = 50;
				rose.Save();
				Func<int> tiers = () => Convert.ToInt32(ShopDatabase.Scalar("SELECT COUNT(*) FROM Price R WHERE R.intIDProduct = @product AND R.numMinAmount = @amount",
					new SqlParameter("@product", rose.PrimaryKey), new SqlParameter("@amount", 10)));
				Assert.Equal(1, tiers());

				Product again = core.GetProduct("ROZ-01");
				again.AmountPrice1 = Quaretix.InShop.DatabaseLayer.DBEngine.NUMBER_NULL_VALUE;
				again.AmountPrice1WithVat = Quaretix.InShop.DatabaseLayer.DBEngine.NUMBER_NULL_VALUE;
				again.Save();
				Assert.Equal(0, tiers());
			}
		}

		/// <summary>
		/// "Vyplnit sloupec s přepsáním" on the price with VAT of Levandule (99 Kč without VAT only) over both plants: Růže
		/// gets Levandule's price with 21 % VAT, not an unset one.
		/// </summary>
		[Fact]
		public void VatPriceColumnFilledFromANetPriceTakesThePriceWithVat()
		{
			using (Designer designer = new Designer())
			{
				BusinessCore core = designer.Infrastructure.BusinessCore;
				core.ActiveProfile = new Quaretix.InShop.LayoutModule.LayoutModule(designer.Infrastructure.DbEngine, core.LogModule, core.Cache, core).GetDefaultProfile();
				BaseCodebook codebook = OpenCategory(designer, "Rostliny");
				int row = Enumerable.Range(0, codebook.DataCollection.Count).Single(i => ((Product)codebook.DataCollection[i]).CatalogueNumber == "LEV-01");
				codebook.DataGrid.SelectAll();
				codebook.ContextMenuStrip.Tag = codebook.DataGrid.Rows[row].Cells["endpricewithvat"];
				Designer.OnDialog<SimpleMassReplace>(d => d.DialogResult = DialogResult.OK);
				Func<string> finished = Designer.OnDialog<DropShadowForm>(d => d.DialogResult = DialogResult.OK);
				codebook.ContextMenuStrip.Items.OfType<ToolStripMenuItem>().Single(m => m.Text == "Vyplnit sloupec s přepsáním").PerformClick();
				Designer.Pump();

				Assert.NotNull(finished());
				Assert.Equal(119.79, Convert.ToDouble(ShopDatabase.Scalar("SELECT ISNULL(MAX(R.numValueWithVat), 0) FROM Price R INNER JOIN Product P ON P.intIDProduct = R.intIDProduct "
					+ "INNER JOIN ProductBase B ON B.intIDProductBase = P.intIDProductBase WHERE B.strCatalogueNumber = @number AND R.numMinAmount = 0", new SqlParameter("@number", "ROZ-01"))), 2);
			}
		}

		/// <summary>A toggle of the codebook's filter toolbar clicked.</summary>
		static void Toggle(BaseCodebook codebook, string name)
		{
			Designer.All<ToolStrip>(codebook.FilterToolbarControl).SelectMany(s => s.Items.OfType<ToolStripButton>()).Single(b => b.Name == name).PerformClick();
			Designer.Pump();
		}

		/// <summary>"Neřazeno" at the whole assortment: the products in no category, here one saved there as the product editor saves a new one.</summary>
		[Fact]
		public void UnsortedListsTheProductsInNoCategory()
		{
			using (Designer designer = new Designer())
			{
				Product loose = designer.Infrastructure.BusinessCore.CreateNewProduct();
				loose.PrefillValues();
				loose.CatalogueNumber = "NEZ-01";
				loose.Save();
				try
				{
					UserControl module;
					OpenProducts(designer, out module);
					BaseCodebook codebook = Designer.All<BaseCodebook>(module).Single();
					Toggle(codebook, "tsbViewUnSorted");
					Assert.Equal(new[] { "NEZ-01" }, CatalogueNumbers(codebook));
				}
				finally
				{
					loose.SignedAsDeleted(false);
					loose.Save(false);
				}
			}
		}

		/// <summary>
		/// "Jen změněné": the products changed since the last upload (the start data's, never sent); after the upload of the
		/// catalogue's changes (the exchange as its client control starts it, to the shop server of config.xml) none, until
		/// one is changed again.
		/// </summary>
		[Fact]
		public void ChangedListsTheProductsNotUploadedSince()
		{
			using (Designer designer = new Designer())
			{
				UserControl module;
				OpenProducts(designer, out module);
				BaseCodebook codebook = Designer.All<BaseCodebook>(module).Single();
				string[] all = CatalogueNumbers(codebook);
				Toggle(codebook, "tsbViewChanged");
				Assert.Equal(all, CatalogueNumbers(codebook));

				ConfigManager config = designer.Infrastructure.ConfigManager;
				config.WriteValue("Shop.Directories.BusinessCore", "Config", Path.Combine(ShopDatabase.OutDir, "bin", "config"));
				config.WriteValue("Shop.Exchange.Config", "ConfigFile", Path.Combine(ShopDatabase.OutDir, "bin", "config", "exchange_cfg.xml"));
				config.WriteValue("Shop.Exchange.Config", "DataDir", Path.Combine(Path.GetTempPath(), ShopDatabase.DatabaseName, "Exchange"));
				string configPath = Path.Combine(Path.GetTempPath(), ShopDatabase.DatabaseName, "config.xml");
				config.SaveConfig(configPath);
				MainExchanger upload = new MainExchanger(configPath, "0", "admin", "demo");
				upload.UserData.ExportXmlDocument = Path.Combine(ShopDatabase.OutDir, "ExchangeClient", "export_catalogue_cfg.xml");
				upload.UserData.ExportType = "CATALOGUE";
				upload.UserData.ExchangeMode = EnumExchangeMode.CHANGES;
				upload.UserData.ProtocolPath = Path.Combine(Path.GetTempPath(), ShopDatabase.DatabaseName, "protocol.xml");
				ResultData result = null;
				upload.onExchangeCompleted += r => result = r;
				upload.UploadToServer(false);
				for (int i = 0; i < 1000 && result == null; i++)
					Designer.Pump();
				Assert.True(result.Result == EnumFinishState.SUCCESS, result.Error?.ToString());

				codebook.RefreshAllData();
				Assert.Empty(CatalogueNumbers(codebook));

				Product rake = designer.Infrastructure.BusinessCore.GetProduct("HRA-01");
				rake.AmountInStore = 7;
				rake.Save();
				codebook.RefreshAllData();
				Assert.Equal(new[] { "HRA-01" }, CatalogueNumbers(codebook));
			}
		}

		[Fact]
		public void TemplatesModuleListsTheShopsTemplates()
		{
			using (Designer designer = new Designer())
			{
				UserControl module = designer.Open(Designer.TemplatesID);
				ListView list = Designer.All<ListView>(module).Single();
				string[] paths = list.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
				Assert.Contains("productdetail.ascx", paths);
				Assert.Contains("cataloguelayout.ascx", paths);
				Assert.Equal(Convert.ToInt32(ShopDatabase.Scalar("SELECT COUNT(*) FROM LAY_Template")), paths.Length);
			}
		}

		/// <summary>
		/// A filter added with the toolbar's filter editor ("Katalogové číslo" containing "NUZ", named and used at once, as the
		/// name query offers): the catalogue lists only the matching product; after a reload "Neřazeno" and "Jen změněné" are
		/// still shown.
		/// </summary>
		[Fact]
		public void SavedFilterListsTheMatchingProductsAndTheTogglesStay()
		{
			using (Designer designer = new Designer())
			{
				UserControl module;
				OpenProducts(designer, out module);
				BaseCodebook codebook = Designer.All<BaseCodebook>(module).Single();
				Designer.OnDialog<FilterEdit>(d =>
				{
					FilterConditionRow row = Designer.All<FilterConditionGrid>(d).Single().Rows[0];
					row.Constraints.SelectedItem = row.Constraints.Items.Cast<Constraint>().Single(c => c.ConstraintDescription == "Katalogové číslo");
					row.ValueComponent.Control.Value = "NUZ";
					d.DialogResult = DialogResult.OK;
				});
				Designer.OnDialog<InputQuery>(d => d.DialogResult = DialogResult.OK);
				Toggle(codebook, "tsbAddFilter");
				Assert.Equal(new[] { "NUZ-01" }, CatalogueNumbers(codebook));

				codebook.RefreshAllData();
				Assert.Equal(new[] { "NUZ-01" }, CatalogueNumbers(codebook));
				ToolStripItem[] toggles = Designer.All<ToolStrip>(codebook.FilterToolbarControl).SelectMany(s => s.Items.OfType<ToolStripButton>()).Where(b => b.Name == "tsbViewUnSorted" || b.Name == "tsbViewChanged").ToArray();
				Assert.Equal(2, toggles.Count(b => b.Available));
				Assert.Empty(designer.StrayDialogs);
			}
		}

		/// <summary>
		/// "Kopírovat výrobek" on Hrábě: the copy is stamped with the time it is made, and the source keeps its own date.
		/// </summary>
		[Fact]
		public void CopiedProductIsStampedWithItsOwnDate()
		{
			using (Designer designer = new Designer())
			{
				Product rake = designer.Infrastructure.BusinessCore.GetProduct("HRA-01");
				DateTime added = rake.AddedOn;
				DateTime before = DateTime.Now;
				Product copy = rake.CloneItem(true);
				Assert.Equal(added, rake.AddedOn);
				Assert.True(copy.AddedOn >= before);
			}
		}
	}
}
