/*
 * Exercises URL references against the shared shop database from ShopSetup. Each test saves a
 * fresh currency to hold the references, then parses a local page, stores description pictures, or
 * saves a page choice through the control. Pages and pictures are written to fresh folders under
 * the temp directory. Results are checked in the returned HTML, in the element list, and in the
 * stored references and file store. All tests share one database, so each uses its own currency
 * code to keep its holder apart from the others.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.DesignerUtilities;
using Quaretix.InShop.Designer.SQLFS;
using Quaretix.InShop.Designer.UrlReferences;
using Xunit;

namespace InShop.Tests.UrlReferences
{
	/// <summary>
	/// Pages and pictures that objects carry as URL references: a page imported from a local file is
	/// taken apart for the file store, pictures of a description are stored and their addresses
	/// rewritten, and an object's own page is chosen per language.
	/// </summary>
	[Collection(ShopSetup.Collection)]
	public class UrlReferencesTests
	{
		readonly ShopSetup setup;

		public UrlReferencesTests(ShopSetup setup)
		{
			this.setup = setup;
		}

		/// <summary>A saved object that carries URL references (a currency).</summary>
		Currency SavedHolder(string code)
		{
			// Saves a currency that uses the given code as its code, its lower-case symbol and its
			// external ID; ReferID must then equal the code, which names the holder's file folder,
			// for example "Files/PGH/".
			Currency holder = setup.Core.CreateCurrency();
			holder.Code = code;
			holder.Symbol = code.ToLower();
			holder.ISObject.ExternalID = code;
			holder.Save();
			Assert.Equal(code, holder.ReferID);
			return holder;
		}

		static string Folder(string name)
		{
			// Recreates the folder empty, with an img subfolder, so that files from an earlier run
			// cannot affect the checks.
			string dir = Path.Combine(Path.GetTempPath(), "InShopUrlRef", name);
			if (Directory.Exists(dir))
				Directory.Delete(dir, true);
			Directory.CreateDirectory(Path.Combine(dir, "img"));
			return dir;
		}

		[Fact]
		public void PageIsTakenApartIntoHeadItemsBodyAndLocalFiles()
		{
			string dir = Folder("page");
			File.WriteAllText(Path.Combine(dir, "style.css"), "p { color: red; }");
			File.WriteAllText(Path.Combine(dir, "app.js"), "var a = 1;");
			// The file name contains a space, which the page writes as %20.
			File.WriteAllBytes(Path.Combine(dir, "img", "logo a.png"), new byte[] { 1, 2, 3 });
			string page = Path.Combine(dir, "page.html");
			// Written in code page 1250 with a matching meta charset, which CheckHTMLFileCharset
			// must detect.
			File.WriteAllText(page,
				"<html><head><meta charset=\"windows-1250\"><title>Stránka</title>" +
				"<link rel=\"stylesheet\" href=\"style.css\" type=\"text/css\">" +
				"<link rel=\"stylesheet\" href=\"http://cdn.example.com/x.css\">" +
				"<style>h1 { color: blue; }</style><script src=\"app.js\"></script></head>" +
				"<body class=\"main\"><h1>Nadpis</h1><img src=\"img/logo%20a.png\" alt=\"logo\">" +
				"<a href=\"http://example.com/\">web</a> <a href=\"missing.pdf\">chybí</a></body></html>",
				Encoding.GetEncoding(1250));
			Assert.Equal(1250, UrlReferenceControl.CheckHTMLFileCharset(page).CodePage);

			Currency holder = SavedHolder("PGH");
			HTMLParser parser = new HTMLParser(File.ReadAllText(page, Encoding.GetEncoding(1250)));
			parser.Filename = page;
			parser.bKeepRawHTML = true;
			parser.SetChunkHashMode(false);
			StringBuilder body = new StringBuilder();
			List<UrlReferenceControl.ElementInfo> list = new List<UrlReferenceControl.ElementInfo>();
			// Parses with no language: body markup goes into body, head items and local files go
			// into list, and local addresses are rewritten to the holder's folder Files/PGH/.
			UrlReferenceControl.DoParsePage(parser, body, list, false, holder, null);

			string html = body.ToString();
			Assert.StartsWith("<body class=\"main\">", html);
			Assert.Contains("<h1>Nadpis</h1>", html);
			// The image's %20 is decoded, so img/logo%20a.png becomes Files/PGH/logo a.png; the
			// web link is left as it is, and the link to a file that does not exist keeps its
			// address.
			Assert.Contains("src=\"Files/PGH/logo a.png\"", html);
			Assert.Contains("href=\"http://example.com/\"", html);
			Assert.Contains("href=\"missing.pdf\"", html);
			Assert.DoesNotContain("Stránka", html);
			Assert.DoesNotContain("<link", html);

			// The first four entries follow the head in order: the local style sheet, the web
			// style sheet, the inline style and the script; the image is looked up by its type.
			UrlReferenceControl.ElementInfo css = list[0];
			Assert.Equal(UrlReferenceControl.ElementInfoType.Css, css.ElementInfoType);
			Assert.Equal(UrlReferenceControl.ElementInfoLinkType.Local, css.ElementInfoLinkType);
			Assert.Equal("style.css", css.OriginalLocation);
			Assert.Equal("Files/PGH/style.css", css.NewLocation);
			Assert.Equal(UrlReferenceControl.ElementInfoLinkType.Web, list[1].ElementInfoLinkType);
			Assert.Equal("http://cdn.example.com/x.css", list[1].NewLocation);
			Assert.Equal(UrlReferenceControl.ElementInfoLocation.InnerText, list[2].ElementInfoLocation);
			Assert.Equal("h1 { color: blue; }", list[2].Value);
			Assert.Equal(UrlReferenceControl.ElementInfoType.Script, list[3].ElementInfoType);
			Assert.Equal(UrlReferenceControl.ElementInfoLinkType.Local, list[3].ElementInfoLinkType);
			UrlReferenceControl.ElementInfo image = list.Single(i => i.ElementInfoType == UrlReferenceControl.ElementInfoType.File);
			// The original location is the decoded relative path, joined with the platform's
			// separator.
			Assert.Equal(Path.Combine("img", "logo a.png"), image.OriginalLocation);

			// A page without a body tag is wrapped in one; a language's files get their own folder.
			HTMLParser bare = new HTMLParser("<p>Text</p>");
			StringBuilder wrapped = new StringBuilder();
			UrlReferenceControl.DoParsePage(bare, wrapped, new List<UrlReferenceControl.ElementInfo>(), true, holder, "CS");
			Assert.Equal("<body><p>Text</p></body>", wrapped.ToString());
		}

		[Fact]
		public void DescriptionPicturesAreStoredAndTheirAddressesRewritten()
		{
			string dir = Folder("description");
			byte[] picture = new byte[] { 5, 6, 7, 8 };
			File.WriteAllBytes(Path.Combine(dir, "img", "a.png"), picture);
			Currency holder = SavedHolder("DSH");
			Language language = setup.Infrastructure.ActiveLanguage;
			HtmlImageHelper helper = new HtmlImageHelper(holder, setup.Infrastructure, language);
			// Description pictures go to a folder with the language's external ID after an
			// underscore, for example Files/DSH_<ID>/.
			string folder = "Files/DSH_" + language.ISObject.ExternalID + "/";

			// The relative src is looked up from the current directory, so the directory is
			// switched to the test folder and restored in finally, even if parsing throws.
			string current = Environment.CurrentDirectory;
			Environment.CurrentDirectory = dir;
			List<Guid> inserted = null;
			string html;
			try
			{
				html = helper.ParseAndSaveImages(URLReference.EnumUrlReferenceType.DESCRIPTIONFILES,
					"<p>Popis <img src=\"img/a.png\" width=\"20px\"> <img src=\"http://example.com/b.png\"></p>", true, ref inserted, true);
			}
			finally
			{
				Environment.CurrentDirectory = current;
			}
			Assert.Contains("src=\"" + folder + "a.png\"", html);
			Assert.Contains("src=\"http://example.com/b.png\"", html);
			// Only the local picture is inserted; the web picture is neither stored nor rewritten.
			// GetDescriptionPictures gives the stored path with backslashes.
			Assert.Single(inserted);
			Assert.Equal(new string[] { @"Files\DSH_" + language.ISObject.ExternalID + @"\a.png" }, helper.GetDescriptionPictures().ToArray());

			URLReference reference = holder.ISObject.DescriptionFiles.FindFirstUrlReference(URLReference.EnumUrlReferenceType.DESCRIPTIONFILES);
			Assert.Equal("a.png", reference.URLReferenceLangAttrs.FindAttrsByLang(language).FileList);
			// The file store keys the picture by an identity built from the reference, the
			// language and the name without its extension, "a".
			int identity = UrlReferenceControl.CreateItemIndentityForLang(reference, language, "a");
			SQLFileSystem store = new SQLFileSystem(setup.Infrastructure);
			store.LoadFilesFromLevel(SQLLevels.UrlReferences, identity);
			Assert.Equal(picture, store.Files.Single().Data);

			// Without the picture in the text its stored file goes.
			helper.ParseAndSaveImages(URLReference.EnumUrlReferenceType.DESCRIPTIONFILES, "<p>Popis</p>", true, ref inserted, true);
			// The reference and the inserted list from the first call are reused, and the same
			// level and identity are reloaded to show the change.
			store.LoadFilesFromLevel(SQLLevels.UrlReferences, identity);
			Assert.Empty(store.Files);
		}

		[Fact]
		public void ImageWithoutSourceLeavesTheDescriptionAsItIs()
		{
			HtmlImageHelper helper = new HtmlImageHelper(SavedHolder("NSH"), setup.Infrastructure, setup.Infrastructure.ActiveLanguage);
			List<Guid> inserted = null;
			string html = "<p>Popis <img alt=\"obrázek\"></p>";
			// An img without a src leaves the HTML unchanged, character for character.
			Assert.Equal(html, helper.ParseAndSaveImages(URLReference.EnumUrlReferenceType.DESCRIPTIONFILES, html, true, ref inserted, true));
		}

		[Fact]
		public void OwnPageChoiceIsSavedForTheLanguage()
		{
			Currency holder = SavedHolder("PCH");
			Language language = setup.Infrastructure.ActiveLanguage;
			UrlReferenceControl control = new UrlReferenceControl(setup.Infrastructure, null);
			bool changed = false;
			// DataChanged must not fire while the holder is being assigned, but it must fire once
			// the catalogue is picked.
			control.DataChanged += delegate { changed = true; };
			control.ISObjectBase = holder;
			RadioButton standard = (RadioButton)control.Controls.Find("rbStandard", true).Single();
			RadioButton catalogue = (RadioButton)control.Controls.Find("rbCatalogue", true).Single();
			Assert.True(standard.Checked);
			Assert.False(changed);

			catalogue.Checked = true;
			Assert.True(changed);
			// SaveData stores the choice, and a Currency loaded anew by its primary key reads it
			// back.
			control.SaveData();

			Currency reread = new Currency(setup.Core, holder.PrimaryKey);
			URLReference page = reread.ISObject.GetDefaultPage();
			Assert.Equal((short)URLReference.EnumUrlReferenceType.DEFAULTPAGE, page.ReferenceType);
			Assert.False(page.LangInDependent);
			// The catalogue choice is stored as a language-dependent DEFAULTPAGE whose address for
			// the active language is CATALOGUESTARTPAGE.
			Assert.Equal(URLReference.CATALOGUESTARTPAGE, page.URLReferenceLangAttrs.FindAttrsByLang(language).URLAddress);

			// A control built with the reloaded object must show rbCatalogue checked, taken from
			// the stored page.
			UrlReferenceControl again = new UrlReferenceControl(setup.Infrastructure, reread);
			Assert.True(((RadioButton)again.Controls.Find("rbCatalogue", true).Single()).Checked);
			// A category has no separate catalogue choice: the catalogue is its standard page.
			LevelUrlControl level = new LevelUrlControl(setup.Infrastructure, reread);
			Assert.True(((RadioButton)level.Controls.Find("rbStandard", true).Single()).Checked);
		}
	}
}
