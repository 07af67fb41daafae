/*
 * Prints currency collections through PrintingCore with templates from the test's Data/templates
 * folder and compares the produced text exactly. Each test saves currencies with its own code
 * prefix into the shared fixture database, filters the enabled-currency collection with LIKE on
 * that prefix and orders it by code. This keeps the output to the test's own records in a fixed
 * order. The first test also checks the progress callback, the second the row markers of a
 * three-column listing, and the third a template on its own.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.Designer.Printing;
using Xunit;

namespace InShop.Tests.DesignerTools
{
	/// <summary>
	/// Printing a codebook's collection: PrintingHelper's worker hands the collection (tagged "@base"), the
	/// settings as setvalue tags and an include of the chosen template to the printing core, which expands
	/// the template files through SimpleParser and reports progress over the reported collection.
	/// </summary>
	[Collection("Designer")]
	public class PrintingTests
	{
		readonly DesignerFixture designer;

		/// <summary>
		/// xUnit supplies the DesignerFixture shared by the "Designer" collection, so the saved
		/// currencies remain in its database for the other tests.
		/// </summary>
		public PrintingTests(DesignerFixture designer)
		{
			this.designer = designer;
		}

		[Fact]
		public void CollectionIsPrintedThroughTheTemplates()
		{
			// The codes are saved out of order on purpose; the Code ordering below prints them as
			// PRA, PRB, PRC.
			foreach (string newCode in new string[] { "PRC", "PRA", "PRB" })
			{
				Currency currency = designer.Core.CreateCurrency();
				currency.Code = newCode;
				currency.Symbol = newCode.ToLower();
				currency.Save();
			}
			CurrencyCollection currencies = new CurrencyCollection(designer.Core, "EnabledCurrencies");
			// The filter applies to the "Code" constraint from the business configuration; the
			// pattern "PR%" keeps other tests' currencies out.
			WhereFilterValue code = currencies.DynamicSql.FilterRoot.AddFilterValue(designer.Core.Config.GetConstraint("Code"));
			code.CompareOperator = EnumCompareOperator.LIKE;
			code.Value = "PR%";
			currencies.DynamicSql.Ordering.Add(new Ordering(designer.Core.Config.GetConstraint("Code")));
			Hashtable settings = new Hashtable();
			settings["Title"] = "Seznam měn";

			PrintingCore printing = new PrintingCore();
			// The templates refer to the collection by this tag.
			currencies.Tag = "@base";
			printing.Collections.Add(currencies);
			printing.TemplatesDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "templates");
			List<string> progress = new List<string>();
			// reportText is a format string, and {0} receives "actual/total". With three records,
			// actualItem runs 0, 1, 2, giving "Měny 0/3" through "Měny 2/3".
			printing.CollectionProgress += delegate(object sender, string reportText, int actualItem, int totalItems)
			{
				progress.Add(string.Format(reportText, actualItem + "/" + totalItems));
			};
			string expression = string.Empty;
			// Each setting becomes a setvalue tag ahead of the include, so the template can read
			// Title when it is expanded.
			foreach (object key in settings.Keys)
				expression += string.Format("<setvalue _name=\"{0}\" _value=\"{1}\" />", key, settings[key]);
			expression += string.Format("<include _template=\"{0}\" />", "currencies.dat");

			string result = printing.Parse(expression);

			Assert.Equal("<h1>Seznam měn</h1><table>"
				+ "<tr><td>1</td><td>PRA</td><td>[pra]</td><td>-</td></tr>"
				+ "<tr><td>2</td><td>PRB</td><td>[prb]</td><td>odd</td></tr>"
				+ "<tr><td>3</td><td>PRC</td><td>[prc]</td><td>-</td></tr>"
				+ "</table><p>3&nbsp;měny</p>", result);
			Assert.Equal(new[] { "Měny 0/3", "Měny 1/3", "Měny 2/3" }, progress);
		}

		/// <summary>A collection listed in three columns: each row's first record after the first row is FIIR.</summary>
		[Fact]
		public void ThreeColumnsMarkTheFirstRecordOfEveryRow()
		{
			foreach (string newCode in new string[] { "CIA", "CIB", "CIC", "CID", "CIE", "CIF", "CIG", "CIH" })
			{
				Currency currency = designer.Core.CreateCurrency();
				currency.Code = newCode;
				currency.Symbol = newCode.ToLower();
				currency.Save();
			}
			CurrencyCollection currencies = new CurrencyCollection(designer.Core, "EnabledCurrencies");
			WhereFilterValue code = currencies.DynamicSql.FilterRoot.AddFilterValue(designer.Core.Config.GetConstraint("Code"));
			code.CompareOperator = EnumCompareOperator.LIKE;
			code.Value = "CI%";
			currencies.DynamicSql.Ordering.Add(new Ordering(designer.Core.Config.GetConstraint("Code")));

			PrintingCore printing = new PrintingCore();
			currencies.Tag = "@base";
			printing.Collections.Add(currencies);
			printing.TemplatesDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "templates");

			// Columns is set to 3 before listcollection runs. Eight records fill rows of three
			// (CIA–CIC, CID–CIF, CIG–CIH). So records 3 and 6 close a row, 4 and 7 open one, 1 is
			// the first and 8 the last, which gives the eight tokens below.
			string result = printing.Parse("<setvalue _name=\"Columns\" _value=\"3\" /><listcollection template=\"cellinfo\" />");

			Assert.Equal("F;I;LIIR;FIIR;I;LIIR;FIIR;L;", result);
		}

		/// <summary>A template's text with the &amp;nbsp; entity, which the parser's DOCTYPE defines.</summary>
		[Fact]
		public void TemplateTextWithTheNbspEntityIsPrinted()
		{
			PrintingCore printing = new PrintingCore();
			printing.TemplatesDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "templates");

			// The template is parsed directly by its full path, with no collections added.
			string result = printing.ParseTemplate(Path.Combine(printing.TemplatesDir, "note.dat"), true);

			// Each &nbsp; in the template comes out as the no-break space character U+00A0, not as
			// the entity text.
			Assert.Equal("<p>Ceny\u00A0v\u00A0Kč</p>", result);
		}
	}
}
