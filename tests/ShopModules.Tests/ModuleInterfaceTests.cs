/*
 * Tests InShopModuleParametersTable, LayoutInfo and InShopModuleActionProcessorResult on their
 * own, with no database or web server. The parameter tests store string values and read them back
 * through GetValue with a requested type and a default. They show that names match without case,
 * that unreadable or empty values give the default and that numbers parse the same under any
 * culture. They also cover how prefixed names are grouped, cloned and removed. The layout tests
 * store templates by usage name and read them by position, and the result tests cover page
 * identifiers and when a page may be cached.
 */
using System.Collections;
using System.Globalization;
using System.Threading;
using Quaretix.InShop.Misc;
using Quaretix.InShop.Modules;
using Xunit;

namespace InShop.Tests.ShopModules
{
	/// <summary>
	/// The parameters table a tag or action gets (ShopManager.GetTagParams fills it from the tag's
	/// attributes, the query string and the tag's stored properties): names without regard to case,
	/// values read as the type the module asks for.
	/// </summary>
	public class ParametersTableTests
	{
		/// <summary>
		/// Used as the requested type so that GetValue parses enum names. The lower-case "select"
		/// still gives Select.
		/// </summary>
		private enum ShowMode { Link, Select, RadioButton }

		[Fact]
		public void ReadsValuesByNameWithoutCaseAsTheRequestedType()
		{
			InShopModuleParametersTable parameters = new InShopModuleParametersTable();
			parameters.Add("LangID", "3");
			parameters.Add("ShowMode", "select");
			parameters.Add("HasAttributes", "1");
			parameters.Add("Descending", "TRUE");

			// GetValue returns object, so each expected value is compared as a boxed int, enum or
			// bool. Both "1" and "TRUE" read as true.
			Assert.Equal(3, parameters.GetValue("langid", typeof(int), 0));
			Assert.Equal(ShowMode.Select, parameters.GetValue("SHOWMODE", typeof(ShowMode), ShowMode.Link));
			Assert.Equal(true, parameters.GetValue("hasattributes", typeof(bool), false));
			Assert.Equal(true, parameters.GetValue("descending", typeof(bool), false));
			// PageSize was never added, so the default 7 comes back unchanged.
			Assert.Equal(7, parameters.GetValue("PageSize", typeof(int), 7));
		}

		[Fact]
		public void FallsBackToTheDefaultForEmptyOrUnreadableValues()
		{
			InShopModuleParametersTable parameters = new InShopModuleParametersTable();
			parameters.Add("MaxCount", "");
			parameters.Add("PageSize", "ten");
			parameters.Add("ShowMode", "");
			parameters.Add("ItemMode", "nonsense");
			parameters.Add("Enabled", "yes");

			// An empty string and text the requested type cannot parse ("ten", "nonsense") both
			// return the default rather than throwing.
			Assert.Equal(5, parameters.GetValue("MaxCount", typeof(int), 5));
			Assert.Equal(20, parameters.GetValue("PageSize", typeof(int), 20));
			Assert.Equal(ShowMode.Link, parameters.GetValue("ShowMode", typeof(ShowMode), ShowMode.Link));
			Assert.Equal(ShowMode.RadioButton, parameters.GetValue("ItemMode", typeof(ShowMode), ShowMode.RadioButton));
			// Only "true" or "1" mean true.
			Assert.Equal(false, parameters.GetValue("Enabled", typeof(bool), true));
		}

		[Fact]
		public void FallsBackToALongDefaultForAnUnreadableLong()
		{
			InShopModuleParametersTable parameters = new InShopModuleParametersTable();
			parameters.Add("CustomerID", "none");
			parameters.Add("OrderID", "42");

			// Both the fallback 12L and the parsed 42 come back as long, so they equal the long
			// literals; a boxed int would not.
			Assert.Equal(12L, parameters.GetValue("CustomerID", typeof(long), 12L));
			Assert.Equal(42L, parameters.GetValue("OrderID", typeof(long), 12L));
		}

		[Fact]
		public void ReadsNumbersWithADotTheSameUnderEveryCulture()
		{
			// The thread culture is saved and restored in finally so that cs-CZ, which writes
			// decimals with a comma, cannot leak into other tests on this thread.
			CultureInfo culture = Thread.CurrentThread.CurrentCulture;
			try
			{
				Thread.CurrentThread.CurrentCulture = new CultureInfo("cs-CZ");
				InShopModuleParametersTable parameters = new InShopModuleParametersTable();
				parameters.Add("Price", "1.5");
				parameters.Add("Weight", "2,25");
				parameters.Add("Ratio", "x");

				// Under cs-CZ, "1.5" still reads as 1.5 and "2,25" as 2.25, so both separators are
				// accepted.
				Assert.Equal(1.5d, parameters.GetValue("Price", typeof(double), 0d));
				Assert.Equal(2.25d, parameters.GetValue("Weight", typeof(double), 0d));
				// The default is given as the string "4" and comes back as the double 4, so the
				// default itself is converted to the requested type.
				Assert.Equal(4d, parameters.GetValue("Ratio", typeof(double), "4"));
			}
			finally
			{
				Thread.CurrentThread.CurrentCulture = culture;
			}
		}

		[Fact]
		public void TellsSetParametersFromDefaults()
		{
			InShopModuleParametersTable parameters = new InShopModuleParametersTable();
			parameters.Add("Mode", "AUTO");
			parameters.Add("FilterColor", "red");
			parameters.Add("FilterSize", " ");
			parameters.Add("FilterPage", "2");

			// IsDefined is false when the value equals the given default without regard to case
			// ("AUTO" and "auto") and when the name is missing. "red" differs from the empty
			// default, so FilterColor counts as defined.
			Assert.False(parameters.IsDefined("mode", "auto"));
			Assert.False(parameters.IsDefined("Missing", null));
			Assert.True(parameters.IsDefined("FilterColor", ""));
			// A filter counts as set unless it is empty or named in the except list.
			Assert.True(parameters.IsAnyDefinedExcept("filter", "", "FilterPage"));
			// The except list is split on semicolons and matched without case. Only FilterSize is
			// left, and its single space counts as empty, so nothing is defined.
			Assert.False(parameters.IsAnyDefinedExcept("filter", "", "filtercolor;FILTERPAGE"));
		}

		[Fact]
		public void GroupsPrefixedParametersInNameOrder()
		{
			InShopModuleParametersTable parameters = new InShopModuleParametersTable();
			parameters.Add("Order2", "price");
			parameters.Add("Order1", "name");
			parameters.Add("Other", "x");
			parameters.Add("order3", "");

			// Order1, Order2 and order3 come back in name order whatever the case or the order
			// they were added. GetSortParamsWithKeyPrefix keeps the empty order3 value, and
			// GetValuesWithKeyPrefix leaves it out.
			Assert.Equal(new object[] { "name", "price", "" }, parameters.GetSortParamsWithKeyPrefix("order").ToArray());
			Assert.Equal(new object[] { "name", "price" }, parameters.GetValuesWithKeyPrefix("ORDER").ToArray());

			// The clone is independent: taking its three order entries leaves one entry in the
			// copy, while the original still holds all four.
			InShopModuleParametersTable copy = (InShopModuleParametersTable)parameters.Clone();
			Assert.Equal("x", copy["OTHER"]);
			Hashtable taken = copy.GetAndRemoveParamsWithKeyPrefix("order", true);
			Assert.Equal(3, taken.Count);
			Assert.Single(copy);
			Assert.Equal(4, parameters.Count);
		}
	}

	/// <summary>
	/// The layout of a page: the layout module fills the template of each position under the
	/// usage type's name and the shop page takes the layout template by its TemplatePosition.
	/// </summary>
	public class LayoutInfoTests
	{
		[Fact]
		public void TemplatesFilledByUsageNameAreFoundByPosition()
		{
			LayoutInfo layout = new LayoutInfo();
			layout.UpdateTemplateByUsageType("Layout", "~/layout/templates/default/layout.ascx");
			layout.UpdateTemplateByUsageType("MainBar", "~/layout/templates/default/main.ascx");
			layout.UpdateTemplateByUsageType(GlobalConstants.TemplatePosition.MAINBAR, "~/layout/templates/default/catalogue.ascx");

			// The MAINBAR position written after "MainBar" replaced that path, so usage names and
			// positions share one key without regard to case.
			Assert.Equal("~/layout/templates/default/layout.ascx", layout.GetTemplatePathByPosition(GlobalConstants.TemplatePosition.LAYOUT));
			Assert.Equal("~/layout/templates/default/catalogue.ascx", layout.GetTemplatePathByPosition(GlobalConstants.TemplatePosition.MAINBAR));
			Assert.True(layout.ContainsTemplate("mainbar"));
			// A missing position gives an empty string once the layout holds templates, but a new
			// LayoutInfo gives null, so callers meet both.
			Assert.Equal(string.Empty, layout.GetTemplatePathByPosition(GlobalConstants.TemplatePosition.FOOTER));
			Assert.Null(new LayoutInfo().GetTemplatePathByPosition(GlobalConstants.TemplatePosition.LAYOUT));

			LayoutInfo copy = new LayoutInfo();
			// Copy takes the paths themselves: changing the original's layout afterwards leaves
			// the copy's path as it was.
			copy.Copy(layout);
			layout.UpdateTemplateByUsageType("LAYOUT", "~/other.ascx");
			Assert.Equal("~/layout/templates/default/layout.ascx", copy.GetTemplatePathByPosition("layout"));
		}
	}

	/// <summary>
	/// What an action returns to the shop: the page it leads to and whether the page may be cached.
	/// </summary>
	public class ActionResultTests
	{
		[Fact]
		public void MatchesPageIdentifiersWithoutCase()
		{
			InShopModuleActionProcessorResult result = new InShopModuleActionProcessorResult(true, "ProductDetailSimple");

			// The identifier must match whole and without case. The prefix productdetail does not
			// match, and a result built with no arguments matches nothing.
			Assert.True(result.HasPageIdentifier("productdetailsimple"));
			Assert.False(result.HasPageIdentifier("productdetail"));
			Assert.False(new InShopModuleActionProcessorResult().HasPageIdentifier("welcome"));
		}

		[Fact]
		public void CachesPagesButNotMissingStaticPages()
		{
			// A staticpage result stays cacheable while its mainbar template is a real file.
			Assert.True(new InShopModuleActionProcessorResult(true, "welcome").canCache());

			InShopModuleActionProcessorResult found = new InShopModuleActionProcessorResult(true, "staticpage");
			found.TemplatesPath["mainbar"] = "~/files/about.ascx";
			Assert.True(found.canCache());

			// Pointing mainbar at the 404 page marks a missing static page, which must not be
			// cached.
			InShopModuleActionProcessorResult missing = new InShopModuleActionProcessorResult(true, "staticpage");
			missing.TemplatesPath["mainbar"] = "~/layout/pages/404.ascx";
			Assert.False(missing.canCache());

			// A layout turned off by parameter also stops caching, even for an ordinary page.
			InShopModuleActionProcessorResult disabled = new InShopModuleActionProcessorResult(true, "welcome");
			disabled.LayoutDisabledByParameter = true;
			Assert.False(disabled.canCache());
		}
	}
}
