/*
 * Hosts the layout/skin editing module in a WinForms control. The constructor does its setup with
 * eventsLock raised: it builds the module core, file systems, colour lists and font table, sets
 * the embedded browser's IE emulation in the registry, fills the toolbars and adds a data-exchange
 * strip. Last, it restores saved view properties. CSS parsers are kept in a dictionary keyed by
 * the layout's CSS file name and are created on first request. Custom colours are flattened to one
 * escaped string so the form placement manager can persist them next to the panel sizes.
 * SaveSettings always stores those view properties, and can also ask whether to save pending data.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using Quaretix.InShop.LayoutModule;
using Quaretix.InShop.Modules;
using Quaretix.InShop.Designer.DesignerUtilities;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.Modules.CssSettingsClientComponents;

namespace Quaretix.InShop.Designer.Modules.LayoutModule
{
	/// <summary>
	/// Zakladni ovladaci prvek s implementaci modulu, vytvari se v ramci okna modulu
	/// LayoutModule.
	/// </summary>
	public partial class ModuleControl : UserControl, CssSettingsClientComponents.ICssSettingsParentWindow
	{
		private System.ComponentModel.IContainer components = null;

		Boolean imagesLoaded = false;
		/// <summary>
		/// Placeholders {0} and {1} take width and height, {2} the size text, so 120, 80 and "4 kB"
		/// give "120x80 pixelu, 4 kB".
		/// </summary>
		String strSizeFormat = "{0}x{1} pixelu, {2}"; // rozmer obrazku + velikost

		List<CssClientComponentInstance> cssClientComponentInstances = new List<CssClientComponentInstance>();
		int eventsLock = 0;

		Skin activeSkin = null;

		bool isRetry = false;
		bool isCondensedLayout = false;

		/// <summary>
		/// Vraci instanci parseru pro zvoleny layout
		/// </summary>
		public DesignerUtilities.EnhCSSParser CurrentCssParser {
			// Calls getCurrentCssParser on every read, so it throws ELayoutNotSelected while no
			// layout is selected and may create and register a new parser as a side effect.
			get { return getCurrentCssParser(); }
		}

		/// <summary>
		/// Default only; LoadSettings at the end of the constructor can overwrite it through
		/// PreviewPosition, which is one of the persisted properties.
		/// </summary>
		PreviewPositionEnum previewPosition = PreviewPositionEnum.Bottom;
		DesignerUtilities.EnhCSSParser cachedCssParser = null;

		/// <summary>
		/// The first read stores the parser of the layout selected at that moment. Later reads
		/// return that same object, whichever layout is selected then, for as long as the field
		/// stays non-null. If nothing is selected, the first read throws and nothing is stored.
		/// </summary>
		private DesignerUtilities.EnhCSSParser CachedCssParser {
			get {
				if (cachedCssParser == null)
					cachedCssParser = CurrentCssParser;
				return cachedCssParser;
			}
		}

		/// <summary>
		/// The setter goes through setPreviewPosition instead of writing the field, and the
		/// property is restored and saved by name, so renaming it breaks the stored settings.
		/// </summary>
		public PreviewPositionEnum PreviewPosition {
			get { return previewPosition; }
			set { setPreviewPosition(value); }
		}

		/// <summary>
		/// Returns the stored previewHeight; assignments, including the one made by LoadSettings,
		/// go through setPreviewHeight.
		/// </summary>
		public int PreviewHeight {
			get {
				return previewHeight;
			}
			set { setPreviewHeight(value); }
		}

		/// <summary>
		/// Returns the stored previewWidth; assignments, including the one made by LoadSettings, go
		/// through setPreviewWidth.
		/// </summary>
		public int PreviewWidth {
			get {
				return previewWidth;
			}
			set { setPreviewWidth(value); }
		}

		/// <summary>
		/// Width of the tree side, held directly as cssSplitContainer's splitter distance with no
		/// field of its own, so the value the splitter reports is what gets persisted.
		/// </summary>
		public int TreeWidth {
			set {
				cssSplitContainer.SplitterDistance = value;
			}
			get {
				return cssSplitContainer.SplitterDistance;
			}
		}

		/// <summary>
		/// Held as avGradientPanel1's Width, so the stored value is the panel's actual size.
		/// </summary>
		public int LeftPanelWidth {
			set {
				this.avGradientPanel1.Width = value;
			}
			get {
				return avGradientPanel1.Width;
			}
		}

		/// <summary>
		/// Lets the whole _customColors list travel through the string-based property persistence
		/// as one value.
		/// </summary>
		public string CustomColorsString {
			get { return getCustomColorsString(); }
			set { setCustomColorsString(value); }
		}

		/// <summary>
		/// Builds "name:argb" entries joined by "|". A null or empty list gives an empty string,
		/// and DerivedNamedColor entries are skipped, so only plain named colours are stored. For
		/// example, a colour named "a:b" with value red (ARGB -65536) becomes "a%3Ab:-65536".
		/// </summary>
		private string getCustomColorsString() {
			if (_customColors == null || _customColors.Count == 0)
				return string.Empty;
			string result = string.Empty;
			foreach (NamedColor color in _customColors) {
				if (!(color is DerivedNamedColor)) {
					// Puts the separator only between entries, so the result has no leading or
					// trailing pipe.
					if (!string.IsNullOrEmpty(result))
						result += "|";
					// "%" is escaped first; if it came after the others, the "%" produced by "%3A"
					// or "%7C" would be escaped again into "%253A". The escaping keeps ":" and "|"
					// inside names from splitting the entry when it is read back.
					result += color.CustomName.Replace("%", "%25").Replace(":", "%3A").Replace("|", "%7C") + ":" + color.Value.ToArgb().ToString();
				}
			}
			return result;
		}

		/// <summary>
		/// Replaces the whole list, so colours not in the string are dropped. value must not be
		/// null because Split is called on it directly; an empty string gives one empty piece with
		/// no colon and so an empty list.
		/// </summary>
		private void setCustomColorsString(string value) {
			_customColors = new NamedColorList();
			string[] arColorValues = value.Split('|');
			foreach (string s in arColorValues) {
				string[] colorpart = s.Split(':');
				// Pieces that do not split into exactly two parts are silently skipped; after
				// escaping, a well-formed entry contains a single colon.
				if (colorpart.Length == 2) {
					// Undoes the escaping in reverse order, with "%25" last. A name stored as
					// "%253A" is not matched by "%3A" and only becomes the literal "%3A" at the
					// last step, so it round-trips.
					string name = colorpart[0].Replace("%3A", ":").Replace("%7C", "|").Replace("%25", "%");
					string colorvalue = colorpart[1];
					int color;
					// Parses the signed decimal written by ToArgb; "-65536" gives opaque red. A
					// value that is not an integer drops that entry without error.
					if (int.TryParse(colorvalue, out color)) {
						Color c = Color.FromArgb(color);
						_customColors.Add(new NamedColor(name, c));
					}
				}
			}
		}

		private int _focusChangeLock = 0;

		private bool _previewPrepared = false;
		private ControlLayoutSetting fullLayoutSetting = null;
		private int oldCssSplitterLeft = 0;
		private ToolStripButton selectedButton = null;
		private bool _layoutSelectionCompressed = false;

		/// <summary>
		/// Inicializace ovladaciho prvku
		/// </summary>
		public ModuleControl() {
			// Raised before any setup and lowered in the finally block, so the counter is non-zero
			// for the whole constructor and returns to its old value even if a step throws.
			eventsLock++;
			try {
				InitializeComponent();

				// The property names that LoadSettings hands to the placement manager; the dotted
				// entry addresses the Visible property of the child infoPanel1. This must be set
				// before LoadSettings runs at the end of the constructor.
				PropertiesToLoad = "infoPanel1.Visible;LeftPanelWidth;TreeWidth;PreviewWidth;PreviewHeight;PreviewPosition;CustomColorsString".Split(';');
				// Creates the layout module, both SQL file systems, the colour lists and the font
				// table ahead of the display and profile steps below.
				CreateComponentsEx();

				// Gathers the seven image-group toolbar buttons into one array in this fixed
				// order.
				imageGroupButtons = new ToolStripButton[] { this.btnMerchantImgs, this.btnNavigateImgs, this.btnOtherImgs, this.btnSliderImgs, this.btnCustomImgs, this.btnAllImgs, this.btnMarksImgs };

				// Only writes a registry entry and swallows every failure, so a user without
				// registry rights still gets a working control.
				SetupWebBrowserControl();

				ShowTemplateSets();
				LoadProfiles();
				UpdateGUI();

				// The strip is added to toolStrip2 and given its handler, its infrastructure and
				// its sync settings before LoadStrips, so all of these are in place when it builds
				// its items.
				DataExchangeStrip strip = new DataExchangeStrip();
				toolStrip2.Items.Add(strip);
				DataExchangeStrip.SyncStructure syncStructure = new DataExchangeStrip.SyncStructure();

				// Hooks the strip so that pending edits can be saved before an upload or sync
				// starts; see BeforeAction.
				strip.BeforeAction += new EventHandler(BeforeAction);
				// Layout sync enables full download, full upload and uploading changes, and
				// disables downloading changes and sync itself.
				syncStructure.DownloadAll = true;
				syncStructure.SyncType = "LAYOUT";
				syncStructure.UploadAll = true;
				syncStructure.UploadChanges = true;
				syncStructure.DownloadChanges = false;
				syncStructure.SyncEnabled = false;
				strip.Infrastructure = InstanceInfo.Infrastructure;
				strip.LoadStrips(syncStructure);

				// Runs last so restored widths, preview settings and custom colours override the
				// defaults set above. The property setters therefore run while eventsLock is still
				// raised.
				LoadSettings();
			}
			finally {
				eventsLock--;
			}
			// Set after the lock is released, so whatever the loading steps did to the button, the
			// control opens showing no unsaved changes.
			btnSave.Enabled = false;
		}

		/// <summary>
		/// Acts only when the sender is a ToolStripButton named "tsSync", "tsUploadAll" or
		/// "tsUploadChanges" and btnSave is enabled. It then saves through btnSave_Click, so the
		/// transfer works on the current data. Any other sender, including non-buttons, is ignored.
		/// </summary>
		private void BeforeAction(object sender, EventArgs e) {

			if (sender != null && sender is ToolStripButton && this.btnSave.Enabled && ((sender as ToolStripButton).Name == "tsSync" || (sender as ToolStripButton).Name == "tsUploadAll" || (sender as ToolStripButton).Name == "tsUploadChanges")) {
				btnSave_Click(btnSave, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Vraci verzi IE nainstalovanou v systemu
		/// </summary>
		private string getIEVersion() {
			// Reads the "Version" value under the machine-wide Internet Explorer key. It returns
			// null when the key or the value is missing, and also when the value is not a string,
			// because of the "as string" cast.
			Microsoft.Win32.RegistryKey rkLocalMachine = Microsoft.Win32.Registry.LocalMachine;
			Microsoft.Win32.RegistryKey rkIE = rkLocalMachine.OpenSubKey("Software\\Microsoft\\Internet Explorer");
			if (rkIE != null) {
				object version = rkIE.GetValue("Version");
				if (version != null)
					return version as string;
			}
			return null;
		}

		/// <summary>
		/// Tahle funkce slouzi k tomu, aby se WebBrowser, u ktereho je pouzita emulace
		/// vetsi verze IE v systemu, poradne nacetl na starsim systemu.
		/// Bez teto emulace nastavi document.mode vzdy na hodnotu IE7 bez ohledu
		/// na verzi v systemu.
		/// </summary>
		private void SetupWebBrowserControl() {
			// Sets this executable's FEATURE_BROWSER_EMULATION entry under the current user to a
			// DWORD of 9000, 10000 or 11000, the IE standards modes. The version check is a string
			// comparison, not a numeric one; for example "9.0.8112" compares at or above "9" and
			// gets 9000. A null or empty version leaves the registry untouched.
			try {
				string ieVersion = getIEVersion();
				if (!string.IsNullOrEmpty(ieVersion)) {
					// Emulation entries are keyed by the process image file name alone, so the
					// directory is stripped.
					string am1 = System.IO.Path.GetFileName(Application.ExecutablePath);
					if (ieVersion.CompareTo("9") >= 0) {
						int value = 9000;
						if (ieVersion.StartsWith("10"))
							value = 10000;
						if (ieVersion.StartsWith("11"))
							value = 11000;

						Microsoft.Win32.RegistryKey rkRoot = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Internet Explorer\\MAIN\\FeatureControl\\FEATURE_BROWSER_EMULATION", true);
						// If the feature key is missing, the writable MAIN key is opened and the
						// missing part of the path is created under it. If MAIN itself cannot be
						// opened for writing, the method gives up quietly.
						if (rkRoot == null) {
							Microsoft.Win32.RegistryKey tmpk = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Internet Explorer\\MAIN\\", true);
							if (tmpk == null) {
								//tady nemame opravneni ...
								return;
							}
							rkRoot = EnsureRegistryKey(tmpk, "FeatureControl\\FEATURE_BROWSER_EMULATION");
						}

						// An existing DWORD is overwritten only when it differs, so repeated
						// starts do not rewrite it. An existing value of another type is left
						// alone, and a missing value is created.
						object curraval = rkRoot.GetValue(am1);
						if (curraval != null) {
							if (curraval is int) {
								int ival = (int)curraval;
								if (ival != value)
									rkRoot.SetValue(am1, value, Microsoft.Win32.RegistryValueKind.DWord);
							}
						}
						else {
							//neni tam, takze to tam dame
							rkRoot.SetValue(am1, value, Microsoft.Win32.RegistryValueKind.DWord);
						}
					}
				}
			}
			catch (UnauthorizedAccessException) {
				//pravdepodobne nedostatecna prava
			}
			catch (Exception) {
				//?? ma to jen pomoci, proto to jen tak dame neresit
			}
		}

		//pomocna metoda, ktera zajisti, ze path bude existovat
		//a vrati referenci na posledni element
		private Microsoft.Win32.RegistryKey EnsureRegistryKey(Microsoft.Win32.RegistryKey key, string path) {
			// Walks the path one segment at a time, opening each subkey writable or creating it
			// when absent, and returns the deepest key.
			// "FeatureControl\\FEATURE_BROWSER_EMULATION" takes two steps and returns the
			// FEATURE_BROWSER_EMULATION key.
			string[] items = path.Split('\\');
			Microsoft.Win32.RegistryKey prv = key; //predchozi
			foreach (string s in items) {
				Microsoft.Win32.RegistryKey curr = prv.OpenSubKey(s, true);
				if (curr == null)
					curr = prv.CreateSubKey(s);
				prv = curr;
			}
			return prv;
		}

		/// <summary>
		/// Starts both colour collections empty, so until LoadSettings restores CustomColorsString
		/// there are no custom colours. The CSS work gets its own SQLFileSystem instance, separate
		/// from the general one.
		/// </summary>
		private void CreateComponentsEx() {
			_customColors = new NamedColorList();
			_colorVariables = new List<DerivedNamedColor>();
			//hlavni modul
			layoutModule = new Quaretix.InShop.LayoutModule.LayoutModule(InstanceInfo.Infrastructure.DbEngine, InstanceInfo.Infrastructure.LogObject, InstanceInfo.Infrastructure.CacheManager, InstanceInfo.Infrastructure.BusinessCore);
			//systemy souborů
			sqlFileSystem = new Quaretix.InShop.Designer.SQLFS.SQLFileSystem(InstanceInfo.Infrastructure);
			cssSQLFileSystem = new Quaretix.InShop.Designer.SQLFS.SQLFileSystem(InstanceInfo.Infrastructure);
			fillPredefinedFonts();
			OwnFontFamilies = new Quaretix.InShop.Designer.Modules.CssSettingsClientComponents.ListWebFontFamilyList();
		}
		/// <summary>
		/// Ensures the parser set for the current skin, then looks the parser up by the selected
		/// layout's CSS file name and creates it on first use. An entry created here gets the
		/// changed-image handler but no FileName. One created first by getCssParser has a FileName
		/// but no handler, and the dictionary keeps whichever came first.
		/// </summary>
		private DesignerUtilities.EnhCSSParser getCurrentCssParser() {
			if (this.SelectedLayout != null && SelectedLayout != null) {
				EnsureCssParsersForSkin();

				DesignerUtilities.EnhCSSParser result = null;

				string layoutCssFileName = getLayoutCssFileName((Layout)this.SelectedLayout);
				if (cssParsers.ContainsKey(layoutCssFileName))
					result = cssParsers[layoutCssFileName];
				else {
					result = new EnhCSSParser();
					result.OnGetIsChangedImage += new EventHandler<EnhCSSParser.IsChangedImageEventArgs>(parser_OnGetIsChangedImage);
					cssParsers.Add(layoutCssFileName, result);
				}

				return result;
			}
			throw new ELayoutNotSelected();
		}

		/// <summary>
		/// Answers the parser's question of whether a URL points to an image changed for the
		/// selected skin. Among all images of the given identifier, only those whose IDSchema
		/// equals the skin's count. A match is an exact Path equal to the URL, or "image/" plus the
		/// path compared case-insensitively; for example, Path "Logo.png" matches the URL
		/// "image/logo.png". An empty identifier, no match, or any exception (such as no skin
		/// selected) gives false.
		/// </summary>
		void parser_OnGetIsChangedImage(object sender, EnhCSSParser.IsChangedImageEventArgs e) {
			try {
				if (!string.IsNullOrEmpty(e.ImageIdent)) {
					ImageIdentifier ii = new ImageIdentifier(InstanceInfo.Infrastructure.BusinessCore, e.ImageIdent);
					int idtemplate = SelectedSkin.IDSchema;
					foreach (Quaretix.InShop.LayoutModule.Image img in ii.AllImages) {
						if (img.IDSchema == idtemplate) {
							if (img.Path == e.Url || ("image/" + img.Path.ToLower()) == e.Url.ToLower()) {
								e.IsChanged = true;
								return;
							}
						}
					}
				}
			}
			catch (Exception) { }
			e.IsChanged = false;
		}

		/// <summary>
		/// Like getCurrentCssParser, but for any given layout rather than the selected one, and a
		/// new parser records its FileName.
		/// </summary>
		private DesignerUtilities.EnhCSSParser getCssParser(Layout forLayout) {
			EnsureCssParsersForSkin();
			DesignerUtilities.EnhCSSParser result = null;

			string layoutCssFileName = getLayoutCssFileName(forLayout);
			if (cssParsers.ContainsKey(layoutCssFileName))
				result = cssParsers[layoutCssFileName];
			else {
				result = new EnhCSSParser();
				result.FileName = layoutCssFileName;

				cssParsers.Add(layoutCssFileName, result);
			}
			return result;
		}

		/// <summary>
		/// Keys are lower-cased names, and Dictionary.Add throws on a duplicate key, so each font
		/// name must be unique regardless of case. Each text comes from getText with a key and a
		/// Czech default. Two-argument entries carry one text, three-argument entries a short and a
		/// long one.
		/// </summary>
		private void fillPredefinedFonts() {
			predefinedFonts = new Dictionary<string, WebFontFamily>();
			WebFontFamily wff = new WebFontFamily("serif", getText("font.serif.description", "Základní patkové písmo"));
			predefinedFonts.Add(wff.Name.ToLower(), wff);
			wff = new WebFontFamily("sans-serif", getText("font.sans-serif.description", "Základní bezpatkové písmo"));
			predefinedFonts.Add(wff.Name.ToLower(), wff);
			wff = new WebFontFamily("monospace", getText("font.monospace.description", "Základní neproporcionální písmo"));
			predefinedFonts.Add(wff.Name.ToLower(), wff);
			wff = new WebFontFamily("cursive", getText("font.monospace.description", "Základní kurzíva."));
			predefinedFonts.Add(wff.Name.ToLower(), wff);
			wff = new WebFontFamily("fantasy", getText("font.fantasy.short", "Generické ozdobné"), getText("font.fantasy.description", "Je to celá skupina fontů s ozdobnými charakteristikami."));
			predefinedFonts.Add(wff.Name.ToLower(), wff);

			wff = new WebFontFamily("Times New Roman", getText("font.times new roman.short", "Oblíbené patkové"), getText("font.times new roman.description", "Times New Roman bývá základní font prohlížečů. Pokud font nezadáte, použije prohlížeč obvykle toto písmo. Jeho patky napomáhají čitelnosti z papíru. Čitelnost na obrazovce je horší, přesto je Times považováno za nejlepší písmo."));
			predefinedFonts.Add(wff.Name.ToLower(), wff);
			wff = new WebFontFamily("Times New Roman CE", getText("font.times new roman.short", "Oblíbené patkové"), getText("font.times new roman.description", "Times New Roman bývá základní font prohlížečů. Pokud font nezadáte, použije prohlížeč obvykle toto písmo. Jeho patky napomáhají čitelnosti z papíru. Čitelnost na obrazovce je horší, přesto je Times považováno za nejlepší písmo."));
			predefinedFonts.Add(wff.Name.ToLower(), wff);
			wff = new WebFontFamily("Times", getText("font.times.short", "Rodina patkových písem"), getText("font.times.description", "Jedná se o celou rodinu patkových písem, používá se jako náhradní pro případ, kdy konkrétní Times písmo není dostupné."));
			predefinedFonts.Add(wff.Name.ToLower(), wff);
			wff = new WebFontFamily("Times CE", getText("font.times.short", "Rodina patkových písem"), getText("font.times ce.description", "Jedná se o celou rodinu patkových písem, používá se jako náhradní pro případ, kdy konkrétní Times písmo není dostupné."));
			predefinedFonts.Add(wff.Name.ToLower(), wff);
			wff = new WebFontFamily("Times New", getText("font.timesnew.short", "Patkové písmo"), getText("font.times.description", "Varianta Times New Roman. Používá se jako záložní."));
			predefinedFonts.Add(wff.Name.ToLower(), wff);
			wff = new WebFontFamily("Times New CE", getText("font.timesnewce.short", "Patkové písmo"), getText("font.times ce.description", "Varianta Times New Roman. Používá se jako záložní."));
			predefinedFonts.Add(wff.Name.ToLower(), wff);
			wff = new WebFontFamily("Helvetica", getText("font.helvetica.short", "Rodina bezpatkových písem"), getText("font.helvetica.description", "Hojně používaná rodina bezpatkového písma. Obvykle se používá jako záložní pro další typy bezpatkových písem"));
			predefinedFonts.Add(wff.Name.ToLower(), wff);
			wff = new WebFontFamily("Helvetica CE", getText("font.helvetica.short", "Rodina bezpatkových písem"), getText("font.helvetica ce.description", "Hojně používaná rodina bezpatkového písma s podporou českých znaků. Obvykle se používá jako záložní pro další typy bezpatkových písem"));
			predefinedFonts.Add(wff.Name.ToLower(), wff);
			wff = new WebFontFamily("Garamond", getText("font.garamond.short", "Patkové písmo"), getText("font.Garamond.description", "Garamond je patkové písmo renesančního řezu. Pozoruhodná je zejména kurzíva. Díky patkám je dobře čitelné. Používá se zejména na nadpisy. Pro běžný text se však příliš nedoporučuje, protože je velmi vzdušné. Často toto písmo nebývá nainstalované, proto se jistí Timesem. Řídce se vyskytují problémy s českými znaky."));
			predefinedFonts.Add(wff.Name.ToLower(), wff);

			wff = new WebFontFamily("Arial", getText("font.arial.short", "Běžné bezpatkové písmo"), getText("font.Arial.description", "Jedná se o jednoduché bezpatkové písmo, je velmi často používáno. Chybějící patky snižují jeho čitelnost z papíru, ale pro obrazovku je velmi vhodné. Jeho atraktivitu snižuje \"okoukanost\" a velká zahuštěnost. Nebývají s ním problémy, protože patří do základních instalací na všech systémech. Přesto se někdy jistí Helveticou a sans-serifem. Chybuje v češtině na Win 3.11 (a tak je lepší deklarovat ho jako \"Arial CE\"). Je třeba dávat pozor na to, že Arial je písmo opticky i fakticky vyšší, protože má vysoké malé znaky. Používáte-li Arial zárověň s Timesem, zmenšete Arial."));
			predefinedFonts.Add(wff.Name.ToLower(), wff);
			wff = new WebFontFamily("Arial CE", getText("font.arial.short", "Běžné bezpatkové písmo"), getText("font.Arial CE.description", "Jedná se o jednoduché bezpatkové písmo s podporou českých znaků, je velmi často používáno. Chybějící patky snižují jeho čitelnost z papíru, ale pro obrazovku je velmi vhodné. Jeho atraktivitu snižuje \"okoukanost\" a velká zahuštěnost. Nebývají s ním problémy, protože patří do základních instalací na všech systémech. Přesto se někdy jistí Helveticou a sans-serifem. Chybuje v češtině na Win 3.11 (a tak je lepší deklarovat ho jako \"Arial CE\"). Je třeba dávat pozor na to, že Arial je písmo opticky i fakticky vyšší, protože má vysoké malé znaky. Používáte-li Arial zárověň s Timesem, zmenšete Arial."));
			predefinedFonts.Add(wff.Name.ToLower(), wff);

			wff = new WebFontFamily("Verdana", getText("font.verdana.short", "Oblíbené bezpatkové písmo"), getText("font.Verdana.description", "Nové písmo vynikající svou kulatostí, nyní velmi oblíbené. Patří do skupin bezpatkových písem, je trochu podobné Arialu. Na rozdíl od něj má širší znaky a o něco vyšší malé znaky. Je velmi špatně čitelné, což je možné kompenzovat nastavením malé velikost a vysokého řádkování. Na mnoha starších systémech se nevyskytuje a občas má problémy s českými znaky. Jistí se Arialem nebo Courierem. "));
			predefinedFonts.Add(wff.Name.ToLower(), wff);
			wff = new WebFontFamily("Verdana CE", getText("font.verdana.short", "Oblíbené bezpatkové písmo"), getText("font.Verdana CE.description", "Nové písmo vynikající svou kulatostí, nyní velmi oblíbené, s podporou českých znaků. Patří do skupin bezpatkových písem, je trochu podobné Arialu. Na rozdíl od něj má širší znaky a o něco vyšší malé znaky. Je velmi špatně čitelné, což je možné kompenzovat nastavením malé velikost a vysokého řádkování. Na mnoha starších systémech se nevyskytuje. Řeší problémy základní varianty s českými znaky. Jistí se Arialem nebo Courierem."));
			predefinedFonts.Add(wff.Name.ToLower(), wff);

			wff = new WebFontFamily("Lucida Grande CE", getText("font.Lucida grande CE.short", "Bezpatkové písmo"), getText("font.Lucida Grande CE.description", "Patří do skupiny bezpatkových písem Lucida, působí dojmem lehkosti a uměleckého stylu. Má dobrou podporu na systémech Mac OS X a v prohlížeči Safari, proto se používá jako záložní pro fonty vyskytující se na jiných systémech, např. fontu Verdana"));
			predefinedFonts.Add(wff.Name.ToLower(), wff);
			wff = new WebFontFamily("Lucida", getText("font.lucida.short", "Rodina bezpatkových písem"), getText("font.Lucida.description", "Jedná se o celou skupinu bezpatkových písem. Má dobrou podporu na mnoha systémech, proto se používá jako záloha pro bezpatková písma, např. Verdana."));
			predefinedFonts.Add(wff.Name.ToLower(), wff);
			wff = new WebFontFamily("Tahoma", getText("font.Tahoma.description", "Alternativní bezpatkové písmo"));
			predefinedFonts.Add(wff.Name.ToLower(), wff);
			wff = new WebFontFamily("Tahoma CE", getText("font.Tahoma.description", "Alternativní bezpatkové písmo s podporou pro české znaky"));
			predefinedFonts.Add(wff.Name.ToLower(), wff);
			wff = new WebFontFamily("Courier New", getText("font.courier new.short", "Neproporcionální písmo"), getText("font.Courier New.description", "Strojové písmo. Jeho předností je fakt, že má všechny znaky stejně široké (označuje se jako \"monotype\"). Proto se používá pro různé výpisy kódů, ve kterých musí znaky pod sebe zapadat. Občas se dá použít pro poutavé nadpisy. Prohlížeče toto písmo používají pro elementy <code>, <pre> a podobné. Jistí se starší variantou Courier a generickým monotype."));
			predefinedFonts.Add(wff.Name.ToLower(), wff);
			wff = new WebFontFamily("Courier New CE", getText("font.courier new ce.short", "Neproporcionální písmo"), getText("font.Courier New.description", "Strojové písmo. Jeho předností je fakt, že má všechny znaky stejně široké (označuje se jako \"monotype\"). Proto se používá pro různé výpisy kódů, ve kterých musí znaky pod sebe zapadat. Občas se dá použít pro poutavé nadpisy. Prohlížeče toto písmo používají pro elementy <code>, <pre> a podobné. Jistí se starší variantou Courier a generickým monotype."));
			predefinedFonts.Add(wff.Name.ToLower(), wff);
			wff = new WebFontFamily("Courier", getText("font.courier.short", "Neproporcionální písmo"), getText("font.Courier.description", "Starší typ strojového písma."));
			predefinedFonts.Add(wff.Name.ToLower(), wff);
			wff = new WebFontFamily("Courier CE", getText("font.courier ce.short", "Neproporcionální písmo"), getText("font.Courier.description", "Starší typ strojového písma."));
			predefinedFonts.Add(wff.Name.ToLower(), wff);
			wff = new WebFontFamily("Geneva", getText("font.geneva.short", "Starší bezpatkové písmo"), getText("font.Geneva.description", "Jedno z nejstarších bezpatkových písem dodávaných s OS Macintosh, používá se jako záložní."));
			predefinedFonts.Add(wff.Name.ToLower(), wff);
			wff = new WebFontFamily("Geneva CE", getText("font.geneva.short", "Starší bezpatkové písmo"), getText("font.GenevaCE.description", "Jedno z nejstarších bezpatkových písem dodávaných s OS Macintosh, s rozšířenou podporou pro české znaky. Používá se jako záložní."));
			predefinedFonts.Add(wff.Name.ToLower(), wff);
			wff = new WebFontFamily("MS Sans Serif", getText("font.MSSansSerif.short", "Bezpatkové písmo"), getText("font.MSSansSerif.description", "Systémové písmo. Je na všech PC s OS Windows. Je možné jej jistit sekundárním fontem Geneva. Mívá problémy s českými znaky. Přestože jde o písmo systémové, není moc k vidění. Pohledné jsou obzvláště menší řezy. Kurzívu je lépe nepoužívat."));
			predefinedFonts.Add(wff.Name.ToLower(), wff);
			wff = new WebFontFamily("MS Sans Serif CE", getText("font.MSSansSerif.short", "Bezpatkové písmo"), getText("font.MSSansSerifCE.description", "Systémové písmo. Je na všech PC s OS Windows. Je možné jej jistit sekundárním fontem Geneva. Mělo by mít vyřešeny problémy s českými znaky. Přestože jde o písmo systémové, není moc k vidění. Pohledné jsou obzvláště menší řezy. Kurzívu je lépe nepoužívat."));
			predefinedFonts.Add(wff.Name.ToLower(), wff);
			wff = new WebFontFamily("Georgia", getText("font.Georgia.description", "Elegantnější patkové písmo"));
			predefinedFonts.Add(wff.Name.ToLower(), wff);
			wff = new WebFontFamily("Georgia CE", getText("font.GeorgiaCE.description", "Elegantnější patkové písmo, rozšířená podpora českých znaků."));
			predefinedFonts.Add(wff.Name.ToLower(), wff);
			wff = new WebFontFamily("New York CE", getText("font.New York CE.description", "Klasické patkové písmo, rozšířená podpora českých znaků."));
			predefinedFonts.Add(wff.Name.ToLower(), wff);
			wff = new WebFontFamily("Impact CE", getText("font.ImpactCe.description", "Velmi tučné úzké titulkové písmo."));
			predefinedFonts.Add(wff.Name.ToLower(), wff);
			wff = new WebFontFamily("Impact", getText("font.Impact.description", "Velmi tučné úzké titulkové písmo."));
			predefinedFonts.Add(wff.Name.ToLower(), wff);
			wff = new WebFontFamily("Sand CE", getText("font.SandCe.description", "Rukou psané tiskací písmo."));
			predefinedFonts.Add(wff.Name.ToLower(), wff);
			wff = new WebFontFamily("Techno CE", getText("font.TechnoCe.description", "Technické písmo."));
			predefinedFonts.Add(wff.Name.ToLower(), wff);
			wff = new WebFontFamily("Comic Sans MS", getText("font.ComicSansMS.description", "Bezpatkové, veselé oblé znaky."));
			predefinedFonts.Add(wff.Name.ToLower(), wff);
			wff = new WebFontFamily("Comic Sans MS CE", getText("font.ComicSansMSCE.description", "Bezpatkové, veselé oblé znaky, rozšířená podpora pro české znaky."));
			predefinedFonts.Add(wff.Name.ToLower(), wff);
			wff = new WebFontFamily("Trebuchet MS", getText("font.TrebuchetMS.description", "Elegantní bezpatkové písmo."));
			predefinedFonts.Add(wff.Name.ToLower(), wff);

			// The fourth argument is the web font stylesheet address to load for this family,
			// which the system fonts above do not have.
			wff = new WebFontFamily("Open Sans", getText("font.OpenSans.short", "Moderní bezpatkové písmo z Google Web Fonts"), getText("font.Open Sans.description", "Google web font. Bezpatkové písmo s neutrálním, ale příjemným vzhledem. Optimalizované pro web, tisk a mobilní prohlížeče."), @"http://fonts.googleapis.com/css?family=Open+Sans:400,300italic,300,400italic,600,600italic,700,700italic,800,800italic&subset=latin,latin-ext");
			predefinedFonts.Add(wff.Name.ToLower(), wff);
		}

		/// <summary>
		/// Nacita ulozena nastavení
		/// </summary>
		public void LoadSettings() {
			// The properties are keyed by this module instance's unique ID, so each instance
			// restores its own panel sizes, preview placement and colours.
			InstanceInfo.Infrastructure.FormPlacementManager.LoadProperties(this,
				InstanceInfo.ModuleInstance.ModuleUniqueID.ToString(),
				PropertiesToLoad);
		}

		/// <summary>
		/// Ukladá nastavení
		/// </summary>
		public Boolean SaveSettings(Boolean ask) {
			// View properties are always stored, whatever the user answers. Data is saved only
			// while btnSave is enabled, and only after a Yes when ask is true; ParentForm is read
			// for the dialog title, so it must exist in that case. The method always returns true,
			// even when the user declines.
			SaveUserSettings();
			if (btnSave.Enabled) {
				bool resp = true;
				if (ask)
					resp = StandardHTMLDialog.Show(this.ParentForm.Text + " - " + InstanceInfo.Infrastructure.LanguageManager.GetString(1506), this.getText("QuerySaveChanges"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes;
				if (resp) {
					SaveData();
					btnSave.Enabled = false;
				}
			}
			return true;
		}

		/// <summary>
		/// Ukládá nastavení
		/// </summary>
		private void SaveUserSettings() {
			// Uses the same module-instance key as LoadSettings, so saved values are found again
			// on the next load.
			InstanceInfo.Infrastructure.FormPlacementManager.SaveProperties(this,
				InstanceInfo.ModuleInstance.ModuleUniqueID.ToString());
		}
	}
}
