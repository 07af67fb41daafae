/*
 * Finds the layout module's tag and action processors the way registration does: the one public,
 * non-abstract type in the module's assembly that implements a given interface, created with
 * Activator. It then checks the tags and actions they report and how the module answers tags and
 * actions it does not own. The query-string test calls the module directly to see how it splits,
 * trims and defaults parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaretix.InShop.Modules;
using Xunit;
using LayoutModuleClass = Quaretix.InShop.LayoutModule.LayoutModule;

namespace InShop.Tests.ShopModules
{
	/// <summary>
	/// The layout module as the installer registers it (InshopInstaller.RegisterModules creates each
	/// public tag or action processor of the module's dll with Activator and stores its tags with their
	/// type numbers) and as ShopManager calls it.
	/// </summary>
	public class LayoutModuleRegistrationTests
	{
		/// <summary>
		/// Single throws when the assembly has no matching type or more than one, so each test also
		/// proves there is exactly one processor of that kind. GetInterface matches the interface
		/// by its full name.
		/// </summary>
		private static T Processor<T>() where T : class
		{
			Type type = typeof(LayoutModuleClass).Assembly.GetTypes()
				.Single(t => t.IsPublic && !t.IsAbstract && t.GetInterface(typeof(T).FullName) != null);
			return (T)Activator.CreateInstance(type);
		}

		[Fact]
		public void RegistersItsTagsSoCollectionsGoToGetCollection()
		{
			List<InShopModuleTagInfo> tags = Processor<IInShopModuleTagProcessor>().GetSupportedTags();

			Assert.Equal(27, tags.Count);
			// Comparing the count of distinct lower-cased names with 27 proves that no two tags
			// differ only in case.
			Assert.Equal(27, tags.Select(t => t.TagName.ToLower()).Distinct().Count());
			// InShopModuleManager sends a tag stored with type 1 to GetCollection, type 0 to ProcessTag.
			Assert.Equal(new[] { "CurrencyList", "LanguageList" },
				tags.Where(t => (int)t.TagType == 1).Select(t => t.TagName).OrderBy(n => n).ToArray());
			Assert.All(tags.Where(t => t.TagType != InShopModuleTagType.Collection), t => Assert.Equal(0, (int)t.TagType));
			Assert.Equal(new[] { "GetConfigValue", "GetText", "PageLayout" },
				tags.Where(t => t.PrecompilableType == InShopModulePrecompilableType.Processable).Select(t => t.TagName).ToArray());

			InShopModuleTagInfo languageSelect = tags.Single(t => t.TagName == "LanguageSelect");
			Assert.Equal(new[] { "ShowMode", "ItemMode" }, languageSelect.TagParameters.Select(p => p.ParamName).ToArray());
		}

		[Fact]
		public void RegistersTheActionsItProcesses()
		{
			IInShopModuleActionProcessor processor = Processor<IInShopModuleActionProcessor>();

			Assert.Equal(new[] { "DoChangeLanguage", "DoChangeCurrency", "ViewTemplate" },
				processor.GetSupportedActions().Select(a => a.ActionName).ToArray());
			// An action the processor never registered raises EInShopModuleActionIsNotExists
			// instead of returning a result.
			Assert.Throws<EInShopModuleActionIsNotExists>(() => processor.ProcessAction("DoChangeSkin", new InShopModuleParametersTable()));
		}

		[Fact]
		public void LeavesUnknownTagsToOtherModules()
		{
			LayoutModuleClass module = new LayoutModuleClass();

			// A tag the module does not own makes both ProcessTag and GetCollection return null,
			// not throw.
			Assert.Null(module.ProcessTag("GetProductName", new InShopModuleParametersTable()));
			Assert.Null(module.GetCollection("ProductList", new InShopModuleParametersTable()));
		}

		[Fact]
		public void ReadsParametersFromAQueryString()
		{
			// The string holds an empty pair (&&), a name with no '=' (Print), spaces around a
			// name and value, and a value with a second '='. The empty pair is dropped and Print
			// gets "1", leaving 4 entries. Names and values are trimmed, and a=1=2 keeps only "1".
			// Lookups ignore case.
			InShopModuleParametersTable parameters = new LayoutModuleClass().GetParametersFromQueryString("LangID=2&&Print& CurrID = 3 &a=1=2");

			Assert.Equal(4, parameters.Count);
			Assert.Equal("2", parameters["langid"]);
			Assert.Equal("1", parameters["print"]);
			Assert.Equal("3", parameters["CurrID"]);
			Assert.Equal("1", parameters["a"]);
		}
	}
}
