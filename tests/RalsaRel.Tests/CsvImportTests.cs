using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Xml;
using LumenWorks.Framework.IO.Csv;
using RalsaRel;
using Xunit;

namespace InShop.Tests.RalsaRel
{
	/// <summary>
	/// Drives the RalsaRel conversions the way the exchange's CSVTransform action does: the main
	/// conversion object is a CSVImportConversions made with the import's ZI3Context, transform
	/// objects are created by type name around it, and every method is found by name.
	/// </summary>
	public class CsvImportTests : IDisposable
	{
		static readonly Encoding Cp1250 = Encoding.GetEncoding(1250);
		static readonly object Ignored = new object();
		readonly string dir;
		readonly string export;
		readonly CultureInfo culture = Thread.CurrentThread.CurrentCulture;

		public CsvImportTests()
		{
			// The legacy exports were made on Czech Windows; the conversions read numbers and dates
			// in the user's locale first.
			Thread.CurrentThread.CurrentCulture = new CultureInfo("cs-CZ");
			// The conversions rewrite and add files in the export folder: work on a copy.
			dir = Path.Combine(Path.GetTempPath(), "RalsaRel.Tests." + Guid.NewGuid().ToString("N"));
			export = Path.Combine(dir, "Export");
			Directory.CreateDirectory(export);
			string data = Path.Combine(Path.GetDirectoryName(new Uri(typeof(CsvImportTests).Assembly.CodeBase).LocalPath), "Data");
			File.Copy(Path.Combine(data, "UploadPictures.txt"), Path.Combine(dir, "UploadPictures.txt"));
			foreach (string f in Directory.GetFiles(Path.Combine(data, "Export")))
				File.Copy(f, Path.Combine(export, Path.GetFileName(f)));
		}

		public void Dispose()
		{
			Thread.CurrentThread.CurrentCulture = culture;
			Directory.Delete(dir, true);
		}

		object MainTransform(bool importFromInshop3)
		{
			ZI3Context context = new ZI3Context(export, importFromInshop3, Path.Combine(dir, "UploadPictures.txt"), null);
			return Activator.CreateInstance(typeof(CSVImportConversions), new object[] { context });
		}

		static object TransformObject(string typeName, object main)
		{
			return Activator.CreateInstance(Type.GetType(typeName + ", RalsaRel", true), new object[] { main });
		}

		class Field
		{
			public string Column, Property, Operation;
			public Type Type;
			public Field(string column, string property, string operation, Type type) { Column = column; Property = property; Operation = operation; Type = type; }
		}

		/// <summary>
		/// One CSV file through its transform object: initImportTable chooses the quoting, each
		/// record is handed to SetupActualRow and CanReadRow, and each field goes through its
		/// transform operation. Returns the property values of the records read (Ignored where the
		/// operation skipped the value).
		/// </summary>
		List<Dictionary<string, object>> Import(object main, object transform, string fileName, out QuoteHandlingMethod quoteHandling, params Field[] fields)
		{
			string file = Path.Combine(export, fileName);
			object[] args = new object[] { Path.GetFileNameWithoutExtension(file), "\"", QuoteHandlingMethod.Ignore };
			MethodInfo init = transform.GetType().GetMethod("initImportTable");
			if (init != null) init.Invoke(transform, args);
			quoteHandling = (QuoteHandlingMethod)args[2];

			List<Dictionary<string, object>> rows = new List<Dictionary<string, object>>();
			using (CsvReader csv = new CsvReader(new StreamReader(file, Cp1250), true, ';', ((string)args[1])[0], quoteHandling, '\\', '#', true))
			{
				csv.MissingFieldAction = MissingFieldAction.ReplaceByEmpty;
				MethodInfo setup = main.GetType().GetMethod("SetupActualRow");
				MethodInfo canRead = transform.GetType().GetMethod("CanReadRow");
				while (csv.ReadNextRecord())
				{
					setup.Invoke(main, new object[] { csv });
					if (canRead != null && !(bool)canRead.Invoke(transform, new object[] { csv })) continue;
					Dictionary<string, object> row = new Dictionary<string, object>();
					foreach (Field f in fields)
					{
						object[] a = new object[] { f.Column, f.Property, csv[f.Column], f.Type, false };
						object value = transform.GetType().GetMethod(f.Operation).Invoke(transform, a);
						row[f.Property] = (bool)a[4] ? Ignored : value;
					}
					rows.Add(row);
				}
			}
			return rows;
		}

		[Fact]
		public void ImportsQuotedLegacyProducts()
		{
			object main = MainTransform(true);
			QuoteHandlingMethod quoting;
			var rows = Import(main, main, "Products.txt", out quoting,
				new Field("ItemID", "ID", "getField", typeof(int)),
				new Field("Name", "Name", "getField", typeof(string)),
				new Field("Price", "Price", "getField", typeof(decimal)),
				new Field("Visible", "Visible", "getField", typeof(bool)),
				new Field("LevelPath", "LevelPath", "getField", typeof(string)),
				new Field("Created", "Created", "getField", typeof(DateTime)),
				new Field("Description", "Description", "getDescriptionField", typeof(string)),
				new Field("Properties", "Properties", "getField", typeof(int)));

			// The file's fields are quote-enclosed, so it is read strictly.
			Assert.Equal(QuoteHandlingMethod.Strict, quoting);
			Assert.Equal(2, rows.Count);

			Assert.Equal(1, rows[0]["ID"]);
			Assert.Equal("Chair; oak", rows[0]["Name"]);
			Assert.Equal(1234.5m, rows[0]["Price"]);
			Assert.Equal(true, rows[0]["Visible"]);
			Assert.Equal("Furniture/Chairs", rows[0]["LevelPath"]);
			Assert.Equal(new DateTime(2024, 3, 5), rows[0]["Created"]);
			Assert.Equal("Line one<br/>Line two", rows[0]["Description"]);
			// A field named Properties stores 1 as 2.
			Assert.Equal(2, rows[0]["Properties"]);

			Assert.Same(Ignored, rows[1]["Name"]);
			Assert.Equal(1234.5m, rows[1]["Price"]);
			Assert.Equal(false, rows[1]["Visible"]);
			Assert.Null(rows[1]["Created"]);
			Assert.Null(rows[1]["Properties"]);
		}

		[Fact]
		public void NumbersKeepTheirDecimalCommaUnderAnEnglishLocale()
		{
			Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
			CSVImportConversions main = (CSVImportConversions)MainTransform(true);
			bool ignored;
			Assert.Equal(1.5m, main.getField("Price", "Price", "1,5", typeof(decimal), out ignored));
			Assert.Equal(1234.5m, main.getField("Price", "Price", "1.234,5", typeof(decimal), out ignored));
			Assert.Equal(1.5d, main.getField("Weight", "Weight", "1,5", typeof(double), out ignored));
			Assert.Equal(1234.5d, main.getField("Weight", "Weight", "1.234,5", typeof(double), out ignored));
			// an empty short is stored as null, like an empty int
			Assert.Null(main.getField("Order", "Order", "", typeof(short), out ignored));
		}

		[Fact]
		public void TransformObjectsLoadedByTypeNameFilterAndMapRows()
		{
			object main = MainTransform(true);
			QuoteHandlingMethod quoting;

			// Property definitions: only the first row of each name is imported, with its view type.
			var definitions = Import(main, TransformObject("RalsaRel.IS3SelectableProperty", main), "InputFields.txt", out quoting,
				new Field("DefName", "Name", "GetPropertyName", typeof(string)),
				new Field("DefName", "Type", "GetPropertyType", typeof(string)));
			Assert.Equal(new[] { "color:7", "size:4" }, definitions.Select(r => r["Name"] + ":" + r["Type"]));

			// Component values: a value with a catalogue number points to the store product, one
			// without it to the product IS3NewProductInComponentGroups makes for it.
			var components = Import(main, TransformObject("RalsaRel.IS3ComponentInComponentGroups", main), "GPropValues.txt", out quoting,
				new Field("ItemID", "Product", "GetStoreIDES", typeof(string)));
			Assert.Equal(new object[] { "P-100", "IS3NewProductInComponentGroups-101" }, components.Select(r => r["Product"]));

			var newProducts = Import(main, TransformObject("RalsaRel.IS3NewProductInComponentGroups", main), "GPropValues.txt", out quoting,
				new Field("Value_ID", "ID", "GetStoreIDES", typeof(string)),
				new Field("Price", "Price", "GetCataloguePrice", typeof(decimal)));
			Assert.Same(Ignored, newProducts[0]["ID"]);
			Assert.Equal(50m, newProducts[0]["Price"]);
			Assert.Equal("IS3NewProductInComponentGroups-101", newProducts[1]["ID"]);
			Assert.Equal(int.MinValue, newProducts[1]["Price"]);
		}

		[Fact]
		public void GeneratedFilesJoinTheLegacyTables()
		{
			object main = MainTransform(false);
			string components = Path.Combine(export, "Components.txt");
			object generator = TransformObject("RalsaRel.IS3Components", main);
			generator.GetType().GetMethod("GenerateFile").Invoke(generator, new object[] { components });

			// One line per item and group, with store IDs; DiscountProps 1 and 2 swap, the
			// price-list flag inverts and the repeated GPropValues row is written once.
			Assert.Equal(new[] {
				"ItemID;GroupID;Price;PriceWithVat;PriceByPriceList;DiscountProps",
				"P-100;P-300;50;60,5;0;2",
				"P-100;P-100;50;60,5;0;1",
				"2;P-300;0;0;1;2",
				"2;P-100;0;0;1;1" }, File.ReadAllLines(components, Cp1250));

			// Reading store.txt wrote the selectable properties: a product's own definition, then the
			// group's last definition for the rest.
			Assert.Equal(new[] {
				"ItemID;DefName;Identifier;ViewType;Required;DefaultOn;ComboValues;SelectedValue",
				"1;Size;size;text;1;1;;M",
				"1;Color;color;radio;1;0;red|green;green",
				"3;Color;color;radio;1;0;red|green;green" }, File.ReadAllLines(Path.Combine(export, "SelectablePropsFromStore.generate.csv"), Cp1250));

			// ...and, outside an Inshop3 import, the product pictures found in the picture list.
			XmlDocument files = new XmlDocument();
			files.Load(Path.Combine(export, "fileinfos.xml"));
			Assert.Equal(new[] { "Pictures/big/p100_big.jpg|P-100|Pictures", "Pictures/p100.jpg|P-100|Thumbs" },
				files.SelectNodes("/FILES/FILE").Cast<XmlNode>().Select(n => n["Path"].InnerText + "|" + n["ExternalID"].InnerText + "|" + n["Property"].InnerText));
		}
	}
}
