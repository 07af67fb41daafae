/*
 * A WinForms editor for a CSS font-family value. It offers a drop-down of named font stacks, a
 * collapsible panel with preview text and the resulting CSS string, and buttons that open a dialog
 * to add or edit a stack. UpdateGUI must run once the infrastructure is set, because it localizes
 * the labels, builds the built-in font dictionary and stacks, and fills the combo; OwnFontFamilies
 * can then merge extra stacks in. The Value setter selects or creates a stack without saving,
 * while a user's own selection saves through the parent window and refreshes the preview. A
 * nesting counter suppresses save and preview while code changes the selection, and Escape is
 * intercepted so the parent window takes over.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Resources;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules.LayoutModule;
using Quaretix.InShop.Designer.Modules.Properties;

namespace Quaretix.InShop.Designer.Modules.CssSettingsClientComponents
{
    /// <summary>
    /// Marks the component with the CSS property name it edits.
    /// </summary>
    [CssElementIdentifier("font-family")]
    public class FontFamilySelect : UserControl, ICssFontFamilySettingsClientComponent
    {
        private Label lblSelectFamilies;
        private ComboBox cbFontFamilies;
        private Label lblPreviewText;
        /// <summary>
        /// Holds the sample text placed into each preview div.
        /// </summary>
        private TextBox ePreviewText;
        /// <summary>
        /// Shows the selected stack's Description; its height is switched between collapsed and
        /// expanded by the show and hide buttons.
        /// </summary>
        private Quaretix.InShop.Designer.GUI.Components.AVHTMLLabel lblDescription;
        /// <summary>
        /// Read-only field showing the selected stack's Names, the string that becomes the CSS
        /// value.
        /// </summary>
        private TextBox editFontFamilies;
        private ToolTip toolTip1;
        private Label lblResult;
        private Button btnAddFont;
        /// <summary>
        /// Hidden at start; it holds the preview text and result field and is moved below the
        /// description whenever it is shown or hidden.
        /// </summary>
        private Panel pnlMore;
        private Button btnShowMore;
        private Button btnHideMore;
        private Button btnEditFont;
        /// <summary>
        /// A 10 by 98 pixel panel; because the control is AutoSize, it keeps the control from
        /// shrinking below roughly that height when other children are hidden.
        /// </summary>
        private Panel pnlMinHeight;
        private IContainer components = null;

        /// <summary>
        /// Source of the language manager used by getText. It has to be assigned before UpdateGUI,
        /// since getText reads infrastructure.LanguageManager without checking infrastructure
        /// itself.
        /// </summary>
        private DesignerInfrastructure infrastructure;
        /// <summary>
        /// Receives saved values, previews and Escape navigation. ShowPreview and both Escape
        /// handlers use it directly, so it has to be set before those run.
        /// </summary>
        private ICssSettingsParentWindow parentWindow;
        private string styleName;
        /// <summary>
        /// Value applied by SetDefaultValue through the Value setter.
        /// </summary>
        private string defaultValue;
        private string elementName;
        /// <summary>
        /// Built-in stacks made by createPredefinedList; null until UpdateGUI has run.
        /// </summary>
        private ListWebFontFamilyList predefinedFamilies;
        /// <summary>
        /// Built-in stacks followed by the own stacks not already present. It is null whenever no
        /// own stacks are set, and AllFontFamilies then falls back to the built-in stacks.
        /// </summary>
        private ListWebFontFamilyList allFontFamilies;
        /// <summary>
        /// Localized text for the blank first combo row, drawn both in the open list and in the
        /// closed edit area when that row is selected.
        /// </summary>
        private string strFontNotSelected;
        /// <summary>
        /// Built-in single fonts keyed by lower-cased name, so lookups through getPredefinedFont
        /// ignore case. The add and edit dialogs also receive it.
        /// </summary>
        private Dictionary<string, WebFontFamily> predefinedFonts;
        /// <summary>
        /// Stacks supplied from outside. Stacks confirmed in the add dialog are appended to it, and
        /// its HasChanges flag is raised whenever it is modified here.
        /// </summary>
        private ListWebFontFamilyList ownFontFamilies;
        private CssXmlElement cssXmlElement;

        /// <summary>
        /// Only an empty dictionary is created here. Filling it needs getText, which needs the
        /// infrastructure, so that work waits for UpdateGUI.
        /// </summary>
        public FontFamilySelect()
        {
            InitializeComponent();
            predefinedFonts = new Dictionary<string, WebFontFamily>();
        }

        #region Component Designer generated code

        /// <summary>
        /// Disposes the designer container, which owns the tooltip, along with the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The combo is OwnerDrawFixed so cbFontFamilies_DrawItem paints every
        /// row. pnlMore and btnHideMore start hidden, and btnShowMore and btnHideMore share one
        /// location and swap visibility.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.lblSelectFamilies = new Label();
            this.cbFontFamilies = new ComboBox();
            this.lblPreviewText = new Label();
            this.ePreviewText = new TextBox();
            this.editFontFamilies = new TextBox();
            this.toolTip1 = new ToolTip(this.components);
            this.lblResult = new Label();
            this.pnlMore = new Panel();
            this.btnHideMore = new Button();
            this.btnEditFont = new Button();
            this.btnAddFont = new Button();
            this.btnShowMore = new Button();
            this.lblDescription = new Quaretix.InShop.Designer.GUI.Components.AVHTMLLabel();
            this.pnlMinHeight = new Panel();
            this.pnlMore.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblSelectFamilies
            // 
            this.lblSelectFamilies.AutoSize = true;
            this.lblSelectFamilies.Location = new Point(14, 11);
            this.lblSelectFamilies.Name = "lblSelectFamilies";
            this.lblSelectFamilies.Size = new Size(35, 13);
            this.lblSelectFamilies.TabIndex = 6;
            this.lblSelectFamilies.Text = "Fonty";
            // 
            // cbFontFamilies
            // 
            this.cbFontFamilies.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.cbFontFamilies.DrawMode = DrawMode.OwnerDrawFixed;
            this.cbFontFamilies.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbFontFamilies.FormattingEnabled = true;
            this.cbFontFamilies.Location = new Point(17, 27);
            this.cbFontFamilies.Name = "cbFontFamilies";
            this.cbFontFamilies.Size = new Size(359, 22);
            this.cbFontFamilies.TabIndex = 7;
            this.cbFontFamilies.DrawItem += new DrawItemEventHandler(this.cbFontFamilies_DrawItem);
            this.cbFontFamilies.SelectedIndexChanged += new EventHandler(this.cbFontFamilies_SelectedIndexChanged);
            this.cbFontFamilies.Format += new ListControlConvertEventHandler(this.cbFontFamilies_Format);
            // 
            // lblPreviewText
            // 
            this.lblPreviewText.AutoSize = true;
            this.lblPreviewText.BackColor = Color.Transparent;
            this.lblPreviewText.Location = new Point(-1, 7);
            this.lblPreviewText.Name = "lblPreviewText";
            this.lblPreviewText.Size = new Size(69, 13);
            this.lblPreviewText.TabIndex = 8;
            this.lblPreviewText.Text = "Text ukázky:";
            // 
            // ePreviewText
            // 
            this.ePreviewText.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.ePreviewText.Location = new Point(0, 23);
            this.ePreviewText.Multiline = true;
            this.ePreviewText.Name = "ePreviewText";
            this.ePreviewText.Size = new Size(404, 54);
            this.ePreviewText.TabIndex = 9;
            this.ePreviewText.Text = "Příliš žluťoučký kůň úpěl ďábelské ódy.\r\nĚŠČŘŽÝÁÍÉÚŮĎŤŇ";
            // 
            // editFontFamilies
            // 
            this.editFontFamilies.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.editFontFamilies.Location = new Point(0, 100);
            this.editFontFamilies.Name = "editFontFamilies";
            this.editFontFamilies.ReadOnly = true;
            this.editFontFamilies.Size = new Size(404, 21);
            this.editFontFamilies.TabIndex = 11;
            // 
            // lblResult
            // 
            this.lblResult.AutoSize = true;
            this.lblResult.BackColor = Color.Transparent;
            this.lblResult.Location = new Point(4, 83);
            this.lblResult.Name = "lblResult";
            this.lblResult.Size = new Size(115, 13);
            this.lblResult.TabIndex = 8;
            this.lblResult.Text = "Výsledná css hodnota:";
            // 
            // pnlMore
            // 
            this.pnlMore.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.pnlMore.Controls.Add(this.editFontFamilies);
            this.pnlMore.Controls.Add(this.ePreviewText);
            this.pnlMore.Controls.Add(this.lblPreviewText);
            this.pnlMore.Controls.Add(this.lblResult);
            this.pnlMore.Location = new Point(17, 85);
            this.pnlMore.Name = "pnlMore";
            this.pnlMore.Size = new Size(407, 136);
            this.pnlMore.TabIndex = 13;
            this.pnlMore.Visible = false;
            // 
            // btnHideMore
            // 
            this.btnHideMore.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnHideMore.Image = Resources.arrow_up_8x8;
            this.btnHideMore.Location = new Point(377, 56);
            this.btnHideMore.Name = "btnHideMore";
            this.btnHideMore.Size = new Size(53, 23);
            this.btnHideMore.TabIndex = 15;
            this.btnHideMore.Text = "Méně";
            this.btnHideMore.TextAlign = ContentAlignment.MiddleRight;
            this.btnHideMore.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.btnHideMore.UseVisualStyleBackColor = true;
            this.btnHideMore.Visible = false;
            this.btnHideMore.Click += new EventHandler(this.btnHideMore_Click);
            // 
            // btnEditFont
            // 
            this.btnEditFont.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnEditFont.FlatAppearance.BorderColor = Color.Silver;
            this.btnEditFont.FlatAppearance.MouseOverBackColor = SystemColors.ControlLight;
            this.btnEditFont.FlatStyle = FlatStyle.Flat;
            this.btnEditFont.Image = Resources.font_edit_24x24;
            this.btnEditFont.Location = new Point(377, 27);
            this.btnEditFont.Name = "btnEditFont";
            this.btnEditFont.Size = new Size(23, 23);
            this.btnEditFont.TabIndex = 12;
            this.btnEditFont.UseVisualStyleBackColor = true;
            this.btnEditFont.EnabledChanged += new EventHandler(this.btnEditFont_EnabledChanged);
            this.btnEditFont.Click += new EventHandler(this.btnEditFont_Click);
            // 
            // btnAddFont
            // 
            this.btnAddFont.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnAddFont.FlatAppearance.BorderColor = Color.Silver;
            this.btnAddFont.FlatAppearance.MouseOverBackColor = SystemColors.ControlLight;
            this.btnAddFont.FlatStyle = FlatStyle.Flat;
            this.btnAddFont.Image = Resources.font_add_24x24;
            this.btnAddFont.Location = new Point(401, 27);
            this.btnAddFont.Name = "btnAddFont";
            this.btnAddFont.Size = new Size(23, 23);
            this.btnAddFont.TabIndex = 12;
            this.btnAddFont.UseVisualStyleBackColor = true;
            this.btnAddFont.Click += new EventHandler(this.btnAddFont_Click);
            // 
            // btnShowMore
            // 
            this.btnShowMore.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnShowMore.Image = Resources.arrow_down_8x8;
            this.btnShowMore.Location = new Point(377, 56);
            this.btnShowMore.Name = "btnShowMore";
            this.btnShowMore.Size = new Size(53, 23);
            this.btnShowMore.TabIndex = 14;
            this.btnShowMore.Text = "Více";
            this.btnShowMore.TextAlign = ContentAlignment.MiddleRight;
            this.btnShowMore.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.btnShowMore.UseVisualStyleBackColor = true;
            this.btnShowMore.Click += new EventHandler(this.btnShowMore_Click);
            // 
            // lblDescription
            // 
            this.lblDescription.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblDescription.AutoEllipsis = true;
            this.lblDescription.AutoHeight = false;
            this.lblDescription.DefaultParagraphBottomMargin = 10f;
            this.lblDescription.FloatAroundRegions = null;
            this.lblDescription.Font = new Font("Tahoma", 8.25f, FontStyle.Italic, GraphicsUnit.Point, ((byte)(238)));
            this.lblDescription.HorizontalLineHeight = 10f;
            this.lblDescription.Hovering = false;
            this.lblDescription.ImageHoverColor = Color.Blue;
            this.lblDescription.ImageHoverEnabled = true;
            this.lblDescription.ImageHoverPercent = 50f;
            this.lblDescription.LeftIndent = 0;
            this.lblDescription.Location = new Point(19, 53);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.ObjectsToFloatAround = null;
            this.lblDescription.Owner = null;
            this.lblDescription.ResourceManager = null;
            this.lblDescription.Size = new Size(357, 26);
            this.lblDescription.TabIndex = 10;
            this.lblDescription.WordBreakingEnabled = true;
            // 
            // pnlMinHeight
            // 
            this.pnlMinHeight.Location = new Point(4, 2);
            this.pnlMinHeight.Name = "pnlMinHeight";
            this.pnlMinHeight.Size = new Size(10, 98);
            this.pnlMinHeight.TabIndex = 16;
            // 
            // FontFamilySelect
            // 
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoSize = true;
            this.Controls.Add(this.pnlMinHeight);
            this.Controls.Add(this.btnEditFont);
            this.Controls.Add(this.btnAddFont);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.cbFontFamilies);
            this.Controls.Add(this.lblSelectFamilies);
            this.Controls.Add(this.pnlMore);
            this.Controls.Add(this.btnShowMore);
            this.Controls.Add(this.btnHideMore);
            this.Font = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.Name = "FontFamilySelect";
            this.Size = new Size(435, 224);
            this.KeyDown += new KeyEventHandler(this.FontFamilySelect_KeyDown);
            this.pnlMore.ResumeLayout(false);
            this.pnlMore.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion Component Designer generated code

        /// <summary>
        /// Returns the merged list when own stacks are set, otherwise the built-in stacks. Before
        /// UpdateGUI both fields are null, and so is the result.
        /// </summary>
        public ListWebFontFamilyList AllFontFamilies
        {
            get { return allFontFamilies != null ? allFontFamilies : predefinedFamilies; }
        }

        #region font families jakozto WebFontFamely

        /// <summary>
        /// Rebuilds the built-in fonts and stacks with localized descriptions. Each font is keyed
        /// by its lower-cased name, and Dictionary.Add throws on a repeated key, so no two names
        /// here may differ only in case. The stacks at the end refer to fonts by name, and
        /// createFamilyList drops names missing from the dictionary, so each stack entry must match
        /// a font added above, ignoring case.
        /// </summary>
        private void createPredefinedList()
        {
            // Clearing first lets repeated UpdateGUI calls rebuild the dictionary without
            // duplicate-key exceptions.
            predefinedFonts.Clear();
            WebFontFamily font = new WebFontFamily("serif", getText("font.serif.description", "Základní patkové písmo"));
            predefinedFonts.Add(font.Name.ToLower(), font);
            font = new WebFontFamily("sans-serif", getText("font.sans-serif.description", "Základní bezpatkové písmo"));
            predefinedFonts.Add(font.Name.ToLower(), font);
            font = new WebFontFamily("monospace", getText("font.monospace.description", "Základní neproporcionální písmo"));
            predefinedFonts.Add(font.Name.ToLower(), font);
            font = new WebFontFamily("cursive",  getText("font.monospace.description", "Základní kurzíva."));
            predefinedFonts.Add(font.Name.ToLower(), font);
            font = new WebFontFamily("fantasy",  getText("font.fantasy.short", "Generické ozdobné"), getText("font.fantasy.description", "Je to celá skupina fontů s ozdobnými charakteristikami."));
            predefinedFonts.Add(font.Name.ToLower(), font);

            font = new WebFontFamily("Times New Roman",  getText("font.times new roman.short", "Oblíbené patkové"), getText("font.times new roman.description", "Times New Roman bývá základní font prohlížečů. Pokud font nezadáte, použije prohlížeč obvykle toto písmo. Jeho patky napomáhají čitelnosti z papíru. Čitelnost na obrazovce je horší, přesto je Times považováno za nejlepší písmo."));
            predefinedFonts.Add(font.Name.ToLower(), font);
            font = new WebFontFamily("Times New Roman CE",  getText("font.times new roman.short", "Oblíbené patkové"), getText("font.times new roman.description", "Times New Roman bývá základní font prohlížečů. Pokud font nezadáte, použije prohlížeč obvykle toto písmo. Jeho patky napomáhají čitelnosti z papíru. Čitelnost na obrazovce je horší, přesto je Times považováno za nejlepší písmo."));
            predefinedFonts.Add(font.Name.ToLower(), font);
            font = new WebFontFamily("Times",  getText("font.times.short", "Rodina patkových písem"), getText("font.times.description", "Jedná se o celou rodinu patkových písem, používá se jako náhradní pro případ, kdy konkrétní Times písmo není dostupné."));
            predefinedFonts.Add(font.Name.ToLower(), font);
            font = new WebFontFamily("Times CE",  getText("font.times.short", "Rodina patkových písem"), getText("font.times ce.description", "Jedná se o celou rodinu patkových písem, používá se jako náhradní pro případ, kdy konkrétní Times písmo není dostupné."));
            predefinedFonts.Add(font.Name.ToLower(), font);
            font = new WebFontFamily("Times New",  getText("font.timesnew.short", "Patkové písmo"), getText("font.times.description", "Varianta Times New Roman. Používá se jako záložní."));
            predefinedFonts.Add(font.Name.ToLower(), font);
            font = new WebFontFamily("Times New CE",  getText("font.timesnewce.short", "Patkové písmo"), getText("font.times ce.description", "Varianta Times New Roman. Používá se jako záložní."));
            predefinedFonts.Add(font.Name.ToLower(), font);
            font = new WebFontFamily("Helvetica",  getText("font.helvetica.short", "Rodina bezpatkových písem"), getText("font.helvetica.description", "Hojně používaná rodina bezpatkového písma. Obvykle se používá jako záložní pro další typy bezpatkových písem"));
            predefinedFonts.Add(font.Name.ToLower(), font);
            font = new WebFontFamily("Helvetica CE",  getText("font.helvetica.short", "Rodina bezpatkových písem"), getText("font.helvetica ce.description", "Hojně používaná rodina bezpatkového písma s podporou českých znaků. Obvykle se používá jako záložní pro další typy bezpatkových písem"));
            predefinedFonts.Add(font.Name.ToLower(), font);
            font = new WebFontFamily("Garamond",  getText("font.garamond.short", "Patkové písmo"), getText("font.Garamond.description", "Garamond je patkové písmo renesančního řezu. Pozoruhodná je zejména kurzíva. Díky patkám je dobře čitelné. Používá se zejména na nadpisy. Pro běžný text se však příliš nedoporučuje, protože je velmi vzdušné. Často toto písmo nebývá nainstalované, proto se jistí Timesem. Řídce se vyskytují problémy s českými znaky."));
            predefinedFonts.Add(font.Name.ToLower(), font);
            font = new WebFontFamily("Arial",  getText("font.arial.short", "Běžné bezpatkové písmo"), getText("font.Arial.description", "Jedná se o jednoduché bezpatkové písmo, je velmi často používáno. Chybějící patky snižují jeho čitelnost z papíru, ale pro obrazovku je velmi vhodné. Jeho atraktivitu snižuje \"okoukanost\" a velká zahuštěnost. Nebývají s ním problémy, protože patří do základních instalací na všech systémech. Přesto se někdy jistí Helveticou a sans-serifem. Chybuje v češtině na Win 3.11 (a tak je lepší deklarovat ho jako \"Arial CE\"). Je třeba dávat pozor na to, že Arial je písmo opticky i fakticky vyšší, protože má vysoké malé znaky. Používáte-li Arial zárověň s Timesem, zmenšete Arial."));
            predefinedFonts.Add(font.Name.ToLower(), font);
            font = new WebFontFamily("Arial CE",  getText("font.arial.short", "Běžné bezpatkové písmo"), getText("font.Arial CE.description", "Jedná se o jednoduché bezpatkové písmo s podporou českých znaků, je velmi často používáno. Chybějící patky snižují jeho čitelnost z papíru, ale pro obrazovku je velmi vhodné. Jeho atraktivitu snižuje \"okoukanost\" a velká zahuštěnost. Nebývají s ním problémy, protože patří do základních instalací na všech systémech. Přesto se někdy jistí Helveticou a sans-serifem. Chybuje v češtině na Win 3.11 (a tak je lepší deklarovat ho jako \"Arial CE\"). Je třeba dávat pozor na to, že Arial je písmo opticky i fakticky vyšší, protože má vysoké malé znaky. Používáte-li Arial zárověň s Timesem, zmenšete Arial."));
            predefinedFonts.Add(font.Name.ToLower(), font);
            font = new WebFontFamily("Verdana",  getText("font.verdana.short", "Oblíbené bezpatkové písmo"), getText("font.Verdana.description", "Nové písmo vynikající svou kulatostí, nyní velmi oblíbené. Patří do skupin bezpatkových písem, je trochu podobné Arialu. Na rozdíl od něj má širší znaky a o něco vyšší malé znaky. Je velmi špatně čitelné, což je možné kompenzovat nastavením malé velikost a vysokého řádkování. Na mnoha starších systémech se nevyskytuje a občas má problémy s českými znaky. Jistí se Arialem nebo Courierem. "));
            predefinedFonts.Add(font.Name.ToLower(), font);
            font = new WebFontFamily("Verdana CE",  getText("font.verdana.short", "Oblíbené bezpatkové písmo"), getText("font.Verdana CE.description", "Nové písmo vynikající svou kulatostí, nyní velmi oblíbené, s podporou českých znaků. Patří do skupin bezpatkových písem, je trochu podobné Arialu. Na rozdíl od něj má širší znaky a o něco vyšší malé znaky. Je velmi špatně čitelné, což je možné kompenzovat nastavením malé velikost a vysokého řádkování. Na mnoha starších systémech se nevyskytuje. Řeší problémy základní varianty s českými znaky. Jistí se Arialem nebo Courierem."));
            predefinedFonts.Add(font.Name.ToLower(), font);
            font = new WebFontFamily("Lucida Grande CE",  getText("font.Lucida grande CE.short", "Bezpatkové písmo"), getText("font.Lucida Grande CE.description", "Patří do skupiny bezpatkových písem Lucida, působí dojmem lehkosti a uměleckého stylu. Má dobrou podporu na systémech Mac OS X a v prohlížeči Safari, proto se používá jako záložní pro fonty vyskytující se na jiných systémech, např. fontu Verdana"));
            predefinedFonts.Add(font.Name.ToLower(), font);
            font = new WebFontFamily("Lucida",  getText("font.lucida.short", "Rodina bezpatkových písem"), getText("font.Lucida.description", "Jedná se o celou skupinu bezpatkových písem. Má dobrou podporu na mnoha systémech, proto se používá jako záloha pro bezpatková písma, např. Verdana."));
            predefinedFonts.Add(font.Name.ToLower(), font);
            font = new WebFontFamily("Tahoma",  getText("font.Tahoma.description", "Alternativní bezpatkové písmo"));
            predefinedFonts.Add(font.Name.ToLower(), font);
            font = new WebFontFamily("Tahoma CE",  getText("font.Tahoma.description", "Alternativní bezpatkové písmo s podporou pro české znaky"));
            predefinedFonts.Add(font.Name.ToLower(), font);
            font = new WebFontFamily("Courier New",  getText("font.courier new.short", "Neproporcionální písmo"), getText("font.Courier New.description", "Strojové písmo. Jeho předností je fakt, že má všechny znaky stejně široké (označuje se jako \"monotype\"). Proto se používá pro různé výpisy kódů, ve kterých musí znaky pod sebe zapadat. Občas se dá použít pro poutavé nadpisy. Prohlížeče toto písmo používají pro elementy <code>, <pre> a podobné. Jistí se starší variantou Courier a generickým monotype."));
            predefinedFonts.Add(font.Name.ToLower(), font);
            font = new WebFontFamily("Courier New CE",  getText("font.courier new ce.short", "Neproporcionální písmo"), getText("font.Courier New.description", "Strojové písmo. Jeho předností je fakt, že má všechny znaky stejně široké (označuje se jako \"monotype\"). Proto se používá pro různé výpisy kódů, ve kterých musí znaky pod sebe zapadat. Občas se dá použít pro poutavé nadpisy. Prohlížeče toto písmo používají pro elementy <code>, <pre> a podobné. Jistí se starší variantou Courier a generickým monotype."));
            predefinedFonts.Add(font.Name.ToLower(), font);
            font = new WebFontFamily("Courier",  getText("font.courier.short", "Neproporcionální písmo"), getText("font.Courier.description", "Starší typ strojového písma."));
            predefinedFonts.Add(font.Name.ToLower(), font);
            font = new WebFontFamily("Courier CE",  getText("font.courier ce.short", "Neproporcionální písmo"), getText("font.Courier.description", "Starší typ strojového písma."));
            predefinedFonts.Add(font.Name.ToLower(), font);
            font = new WebFontFamily("Geneva",  getText("font.geneva.short", "Starší bezpatkové písmo"), getText("font.Geneva.description", "Jedno z nejstarších bezpatkových písem dodávaných s OS Macintosh, používá se jako záložní."));
            predefinedFonts.Add(font.Name.ToLower(), font);
            font = new WebFontFamily("Geneva CE",  getText("font.geneva.short", "Starší bezpatkové písmo"), getText("font.GenevaCE.description", "Jedno z nejstarších bezpatkových písem dodávaných s OS Macintosh, s rozšířenou podporou pro české znaky. Používá se jako záložní."));
            predefinedFonts.Add(font.Name.ToLower(), font);
            font = new WebFontFamily("MS Sans Serif",  getText("font.MSSansSerif.short", "Bezpatkové písmo"), getText("font.MSSansSerif.description", "Systémové písmo. Je na všech PC s OS Windows. Je možné jej jistit sekundárním fontem Geneva. Mívá problémy s českými znaky. Přestože jde o písmo systémové, není moc k vidění. Pohledné jsou obzvláště menší řezy. Kurzívu je lépe nepoužívat."));
            predefinedFonts.Add(font.Name.ToLower(), font);
            font = new WebFontFamily("MS Sans Serif CE",  getText("font.MSSansSerif.short", "Bezpatkové písmo"), getText("font.MSSansSerifCE.description", "Systémové písmo. Je na všech PC s OS Windows. Je možné jej jistit sekundárním fontem Geneva. Mělo by mít vyřešeny problémy s českými znaky. Přestože jde o písmo systémové, není moc k vidění. Pohledné jsou obzvláště menší řezy. Kurzívu je lépe nepoužívat."));
            predefinedFonts.Add(font.Name.ToLower(), font);
            font = new WebFontFamily("Georgia",  getText("font.Georgia.description", "Elegantnější patkové písmo"));
            predefinedFonts.Add(font.Name.ToLower(), font);
            font = new WebFontFamily("Georgia CE",  getText("font.GeorgiaCE.description", "Elegantnější patkové písmo, rozšířená podpora českých znaků."));
            predefinedFonts.Add(font.Name.ToLower(), font);
            font = new WebFontFamily("New York CE",  getText("font.New York CE.description", "Klasické patkové písmo, rozšířená podpora českých znaků."));
            predefinedFonts.Add(font.Name.ToLower(), font);
            font = new WebFontFamily("Impact CE",  getText("font.ImpactCe.description", "Velmi tučné úzké titulkové písmo."));
            predefinedFonts.Add(font.Name.ToLower(), font);
            font = new WebFontFamily("Impact",  getText("font.Impact.description", "Velmi tučné úzké titulkové písmo."));
            predefinedFonts.Add(font.Name.ToLower(), font);
            font = new WebFontFamily("Sand CE",  getText("font.SandCe.description", "Rukou psané tiskací písmo."));
            predefinedFonts.Add(font.Name.ToLower(), font);
            font = new WebFontFamily("Techno CE",  getText("font.TechnoCe.description", "Technické písmo."));
            predefinedFonts.Add(font.Name.ToLower(), font);
            font = new WebFontFamily("Comic Sans MS",  getText("font.ComicSansMS.description", "Bezpatkové, veselé oblé znaky."));
            predefinedFonts.Add(font.Name.ToLower(), font);
            font = new WebFontFamily("Comic Sans MS CE",  getText("font.ComicSansMSCE.description", "Bezpatkové, veselé oblé znaky, rozšířená podpora pro české znaky."));
            predefinedFonts.Add(font.Name.ToLower(), font);
            font = new WebFontFamily("Trebuchet MS",  getText("font.TrebuchetMS.description", "Elegantní bezpatkové písmo."));
            predefinedFonts.Add(font.Name.ToLower(), font);

            // Only this entry passes a fourth argument, a web-font stylesheet address.
            // getHtmlFontImport turns it into a head link, FontUrls reports it, and isUserDefined
            // treats a stack starting with it as editable.
            font = new WebFontFamily("Open Sans",  getText("font.OpenSans.short", "Moderní bezpatkové písmo z Google Web Fonts"), getText("font.Open Sans.description", "Google web font. Bezpatkové písmo s neutrálním, ale příjemným vzhledem. Optimalizované pro web, tisk a mobilní prohlížeče."), @"http://fonts.googleapis.com/css?family=Open+Sans:400,300italic,300,400italic,600,600italic,700,700italic,800,800italic&subset=latin,latin-ext");
            predefinedFonts.Add(font.Name.ToLower(), font);

            // A new list object replaces the previous one. An allFontFamilies built earlier keeps
            // referring to the older stacks until OwnFontFamilies is set again.
            predefinedFamilies = new ListWebFontFamilyList();
            // The first argument is the combo title; the rest are font names in fallback order.
            // Lookup lower-cases them, so a name written as "SERIF" would resolve to the generic
            // serif entry.
            predefinedFamilies.Add(createFamilyList("Times", "Times New Roman CE", "Times New CE", "Times CE", "Times New Roman", "times", "serif"));
            predefinedFamilies.Add(createFamilyList("Garamond", "Garamond", "Times New Roman", "serif"));
            predefinedFamilies.Add(createFamilyList("Arial", "Arial CE", "Helvetica CE", "Arial", "helvetica", "sans-serif"));
            predefinedFamilies.Add(createFamilyList("Verdana", "Verdana CE", "Helvetica CE", "Arial", "helvetica", "sans-serif"));
            predefinedFamilies.Add(createFamilyList("Tahoma", "Tahoma CE", "Arial CE", "Helvetica CE", "Tahoma", "Arial", "lucida", "sans-serif"));
            predefinedFamilies.Add(createFamilyList("Courier New", "Courier New CE", "Courier CE", "Courier New", "courier", "monospace"));
            predefinedFamilies.Add(createFamilyList("MS Sans Serif", "MS Sans Serif CE", "MS Sans Serif", "Geneva", "sans-serif"));
            predefinedFamilies.Add(createFamilyList("Geneva", "Geneva CE", "Arial CE", "Geneva", "Arial", "sans-serif"));
            predefinedFamilies.Add(createFamilyList("Georgia", "Georgia CE", "Times New CE", "New York CE", "Times CE", "Georgia", "times", "serif"));
            predefinedFamilies.Add(createFamilyList("Impact", "Impact CE", "Arial CE", "Techno CE", "Helvetica CE", "Impact", "lucida", "sans-serif"));
            predefinedFamilies.Add(createFamilyList("Comic Sans", "Comic Sans MS CE", "Arial CE", "Sand CE", "Helvetica CE", "Comic Sans MS", "lucida", "fantasy"));
            predefinedFamilies.Add(createFamilyList("Trebuchet", "Trebuchet MS", "Geneva CE", "lucida", "sans-serif"));
            predefinedFamilies.Add(createFamilyList("Open Sans", "Open Sans", "Arial CE", "Helvetica CE", "Arial", "helvetica", "sans-serif"));
        }

        /// <summary>
        /// Builds a titled stack from font names. Each name is looked up case-insensitively, and
        /// unknown names are skipped without error, so a stack can end up shorter than its argument
        /// list or even empty. The found fonts keep their argument order.
        /// </summary>
        private WebFontFamilyList createFamilyList(string title, params string[] fonts)
        {
            WebFontFamilyList list = new WebFontFamilyList();
            list.Title = title;
            if (fonts != null)
            {
                foreach (string fontName in fonts)
                {
                    WebFontFamily f = getPredefinedFont(fontName);
                    if (f != null)
                        list.Families.Add(f);
                }
            }
            return list;
        }

        /// <summary>
        /// Lower-cases the name for the dictionary lookup and returns null for unknown names. A
        /// null name throws on ToLower.
        /// </summary>
        private WebFontFamily getPredefinedFont(string name)
        {
            if (predefinedFonts != null && predefinedFonts.ContainsKey(name.ToLower()))
                return predefinedFonts[name.ToLower()];
            return null;
        }

        /// <summary>
        /// The fallback here is the empty string, so a label set through this overload becomes
        /// blank when no translation exists.
        /// </summary>
        private string getText(string key)
        {
            return getText(key, String.Empty);
        }

        /// <summary>
        /// Looks the key up in the "Normal" section under the prefix
        /// "CssFontFamilySettingComponent.". For example, key "font.serif.description" becomes
        /// "CssFontFamilySettingComponent.font.serif.description". A missing manager or an empty
        /// result yields defValue.
        /// </summary>
        private string getText(string key, string defValue)
        {
            if (infrastructure.LanguageManager != null)
            {
                string ret = infrastructure.LanguageManager.GetString("Normal", "CssFontFamilySettingComponent." + key);
                if (!String.IsNullOrEmpty(ret))
                    return ret;
            }
            return defValue;
        }
        #endregion font families jakozto WebFontFamely

        #region ICssSettingsClientComponent Members

        /// <summary>
        /// The component is its own hosted control.
        /// </summary>
        public UserControl Control
        {
            get { return this; }
        }

        public DesignerInfrastructure Infrastructure
        {
            get { return infrastructure; }
            set { infrastructure = value; }
        }

        public ICssSettingsParentWindow ParentWindow
        {
            get { return parentWindow; }
            set { parentWindow = value; }
        }

        public string StyleName
        {
            get { return styleName; }
            set { styleName = value; }
        }

        public string DefaultValue
        {
            get { return defaultValue; }
            set { defaultValue = value; }
        }

        public string ElementName
        {
            get { return elementName; }
            set { elementName = value; }
        }

        /// <summary>
        /// Passed to the parent's ShowPreview overload, which is asked first to preview the real
        /// element.
        /// </summary>
        public CssXmlElement CssXmlElement { get => cssXmlElement; set => cssXmlElement = value; }

        /// <summary>
        /// Hands this component to the parent window to store its value. Without a parent nothing
        /// is saved.
        /// </summary>
        public void SaveData()
        {
            if (parentWindow != null)
                parentWindow.SaveCssValue(this);
        }

        /// <summary>
        /// Reads as the selected stack's Names. It is empty when nothing is selected, or when the
        /// blank first row is selected, because that row is a string and not a stack.
        /// </summary>
        public string Value
        {
            get
            {
                WebFontFamilyList list = getSelectedFamilyList();
                if (list != null)
                    return list.Names;
                else
                    return String.Empty;
            }
            set
            {
                // The lock keeps the selection change below from saving or previewing through
                // cbFontFamilies_SelectedIndexChanged.
                lockEvents();
                try
                {
                    WebFontFamilyList family = findFamilyListByNames(value);
                    // A parsed stack that no item matches is appended, so the combo can show
                    // values outside the built-in and own lists. It is not added to
                    // OwnFontFamilies.
                    if (family != null && this.cbFontFamilies.Items.IndexOf(family) == -1)
                    {
                        //doplnime novy
                        cbFontFamilies.Items.Add(family);
                    }
                    // A null family (empty or blank value) is not added and clears the selection.
                    this.cbFontFamilies.SelectedItem = family;
                    // Also needed when the new item equals the current one, because then no
                    // SelectedIndexChanged is raised to update the button.
                    btnEditFont.Enabled = isUserDefined(family);
                }
                finally
                {
                    unlockEvents();
                }
                // Runs after unlocking because ShowPreview returns early while events are locked.
                // A caller that holds its own lock around this setter still gets no preview, since
                // the counter stays above zero.
                ShowPreview();
            }
        }

        /// <summary>
        /// The cast yields null for the blank first row, which is a string.
        /// </summary>
        private WebFontFamilyList getSelectedFamilyList()
        {
            return cbFontFamilies.SelectedItem as WebFontFamilyList;
        }

        /// <summary>
        /// First asks each stack already in the combo whether it Equals the raw string. How that
        /// comparison works is defined by WebFontFamilyList. The blank row is skipped because it is
        /// not a stack.
        /// </summary>
        private WebFontFamilyList findFamilyListByNames(string value)
        {
            foreach (object item in cbFontFamilies.Items)
            {
                if (item is WebFontFamilyList)
                {
                    WebFontFamilyList list = item as WebFontFamilyList;
                    if (list != null)
                    {
                        if (list.Equals(value))
                        {
                            return list;
                        }
                    }

                }
            }

            // With no match, a non-blank value is parsed into a new stack whose title is its first
            // font's name. For example, "serif, monospace" gives the two built-in fonts and the
            // title "serif". Null or whitespace returns null.
            if (value != null && value.Trim() != String.Empty)
            {
                WebFontFamilyList result = new WebFontFamilyList();
                string[] pieces = value.Split(',');
                foreach (string p in pieces)
                {
                    // Each piece is trimmed and unquoted only for the lookup. A piece that names
                    // no built-in font becomes a new font built from the piece as split.
                    WebFontFamily f = getPredefinedFont(WebFontFamily.removeQuotes(p.Trim()));
                    if (f == null)
                    {
                        f = new WebFontFamily(p);
                    }
                    result.Families.Add(f);
                }
                if (result.Families.Count > 0)
                    result.Title = result.Families[0].Name;
                return result;
            }
            else
                return null;
        }

        /// <summary>
        /// Localizes labels, rebuilds the built-in fonts and stacks, and refills the combo under
        /// the event lock, so the refill triggers no save or preview. The refill clears the items
        /// and with them the selection, so Value has to be set again afterwards.
        /// </summary>
        public void UpdateGUI()
        {
            lockEvents();
            try
            {
                strFontNotSelected = (getText("FontNotSelected"));
                this.lblSelectFamilies.Text = (getText("lblSelectFamilies"));
                this.lblPreviewText.Text = (getText("lblPreviewText"));
                this.ePreviewText.Text = (getText("ePreviewText.CZ"));
                toolTip1.SetToolTip(this.ePreviewText, getText("ePreviewText.ToolTip"));
                toolTip1.SetToolTip(this.lblSelectFamilies, getText("lblSelectFamilies.ToolTip"));
                toolTip1.SetToolTip(this.btnAddFont, getText("btnAddFont.ToolTip"));
                createPredefinedList();
                refillComboFontFamilies();
            }
            finally
            {
                unlockEvents();
            }
        }

        /// <summary>
        /// The empty string at index 0 is the "no font" row. DrawItem paints it with
        /// strFontNotSelected, and selecting it makes Value empty. BeginUpdate and EndUpdate avoid
        /// a repaint for each added item.
        /// </summary>
        private void refillComboFontFamilies()
        {
            cbFontFamilies.BeginUpdate();
            cbFontFamilies.Items.Clear();
            cbFontFamilies.Items.Add(String.Empty);
            foreach (WebFontFamilyList list in this.AllFontFamilies)
            {
                cbFontFamilies.Items.Add(list);
            }
            cbFontFamilies.EndUpdate();
        }

        public void BeforeControlShow()
        {
        }

        /// <summary>
        /// Goes through the Value setter, so the default is selected and previewed but not saved.
        /// </summary>
        public void SetDefaultValue()
        {
            this.Value = defaultValue;
        }

        /// <summary>
        /// Addresses of the selected stack's fonts in stack order, skipping fonts without one. It
        /// is empty when nothing is selected, and duplicates are kept.
        /// </summary>
        public List<string> FontUrls
        {
            get { return getFontUrls(); }
        }

        public WebFontFamilyList SelectedFontFamily
        {
            get { return getSelectedFamilyList(); }
        }

        /// <summary>
        /// Setting this rebuilds the merged stack list and refills the combo; see
        /// setOwnFontFamilies.
        /// </summary>
        public ListWebFontFamilyList OwnFontFamilies
        {
            get { return ownFontFamilies; }
            set { setOwnFontFamilies(value); }
        }

        /// <summary>
        /// Null or empty input drops the merged list so AllFontFamilies falls back to the built-in
        /// stacks, and the combo is refilled only if a merged list existed. Otherwise the merged
        /// list is rebuilt from the built-in stacks plus each own stack that Contains does not
        /// already find, then refilled. Iterating predefinedFamilies requires UpdateGUI to have run
        /// first.
        /// </summary>
        private void setOwnFontFamilies(ListWebFontFamilyList list)
        {
            ownFontFamilies = list;
            if (list == null || list.Count == 0)
            {
                if (allFontFamilies == null)
                {
                    //uz je vse nastaveno
                    return;
                }
                //uz to neni dostupne
                allFontFamilies = null;
                // Refilling clears the combo's selection, so the caller has to set Value again to
                // show a value.
                refillComboFontFamilies();
            }
            else
            {
                if (allFontFamilies == null)
                    allFontFamilies = new ListWebFontFamilyList();
                else if (allFontFamilies != null)
                {
                    allFontFamilies.Clear();
                }

                foreach (WebFontFamilyList family in this.predefinedFamilies)
                {
                    WebFontFamilyList clonedFamily = family;
                    allFontFamilies.Add(clonedFamily);
                }
                if (list != null)
                {
                    foreach (WebFontFamilyList family in list)
                    {
                        WebFontFamilyList clonedFamily = family;
                        if (!allFontFamilies.Contains(clonedFamily))
                            allFontFamilies.Add(clonedFamily);
                    }
                }

                refillComboFontFamilies();
            }
        }

        /// <summary>
        /// Collects non-empty Url values from the selected stack's fonts; the order follows the
        /// stack.
        /// </summary>
        private List<string> getFontUrls()
        {
            List<string> result = new List<string>();
            WebFontFamilyList selectedFamilyList = getSelectedFamilyList();
            if (selectedFamilyList != null)
            {
                foreach (WebFontFamily family in selectedFamilyList.Families)
                {
                    if (!String.IsNullOrEmpty(family.Url))
                    {
                        result.Add(family.Url);
                    }
                }
            }
            return result;
        }

        #endregion ICssSettingsClientComponent Members

        #region Preview

        /// <summary>
        /// Returns early while events are locked. The parent first gets the chance to preview the
        /// real element; only when it returns false is a local HTML page built. That page shows the
        /// sample text plain, italic, bold and bold italic, styled with "font-family: " plus Value,
        /// with stylesheet links for any web fonts in the head.
        /// </summary>
        private void ShowPreview()
        {
            if (eventsLocked())
                return;

            if (parentWindow.ShowPreview(CssXmlElement))
            {
                //Mame zobrazeny nahled na vlastni divu na strankach
                //neni treba generovat
            }
            else
            {
                string txt = ePreviewText.Text;
                //ok, zkusime se zobrazit divy primo v nasem prohlizeci
                string div = "<div>{0}</div><div><em>{0}</em></div><div><strong>{0}</strong></div><div><strong><em>{0}</em></strong></div>";
                // All four divs use placeholder {0}, so a single String.Format fills every copy
                // with the same text.
                string divs = String.Format(div, txt);

                string head = String.Empty;
                WebFontFamilyList selectedFamilyList = getSelectedFamilyList();
                if (selectedFamilyList != null)
                {
                    head = getHtmlFontImport(selectedFamilyList);
                }

                // For the blank row Value is empty, so the style becomes "font-family: " with
                // nothing after it.
                string s = HTMLPreviewCodeGenerator.GenerateCode("font-family: " + this.Value, divs, head);
                parentWindow.ShowPreview(s);
            }

        }

        private static string getCssFontImport(WebFontFamilyList selectedFamilyList)
        {
            string result = String.Empty;
            string googleFamilies = string.Empty;
            bool localFontExist = false;


            List<string> otherGoogleFontUrlParts = new List<string>();

            foreach (WebFontFamily family in selectedFamilyList.Families)
            {
                if (!String.IsNullOrEmpty(family.Url))
                {
                    if (family.isGoogleFont())
                    {
                        string partFamilyDef = family.getGoogleFamilyDef();
                        List<string> listOfOtherParts = family.getGoogleOtherUrlParts();

                        if (!string.IsNullOrEmpty(googleFamilies) && !string.IsNullOrEmpty(partFamilyDef))
                            googleFamilies += "|";
                        googleFamilies += partFamilyDef;

                        if (listOfOtherParts != null && listOfOtherParts.Count > 0)
                        {
                            otherGoogleFontUrlParts.AddRange(listOfOtherParts);
                        }
                    }
                    else
                    {
                        if (!String.IsNullOrEmpty(family.Url))
                            localFontExist = true;
                    }
                }
            }

            if (!string.IsNullOrEmpty(googleFamilies))
            {
                string strOtherGoogleFontPart = string.Empty;
                if (otherGoogleFontUrlParts != null && otherGoogleFontUrlParts.Count > 0)
                {
                    Dictionary<string, bool> testOfUniquenessDictionary = new Dictionary<string, bool>();
                    foreach (string s in otherGoogleFontUrlParts)
                    {
                        if (!testOfUniquenessDictionary.ContainsKey(s))
                        {
                            testOfUniquenessDictionary.Add(s, true);
                            strOtherGoogleFontPart += "&" + s;
                        }
                    }
                }
                result = @"@import url(http://fonts.googleapis.com/css?family=" + googleFamilies + strOtherGoogleFontPart + ")";
                result += "\r\n";
            }

            if (localFontExist)
            {
                foreach (WebFontFamily family in selectedFamilyList.Families)
                {
                    if (!String.IsNullOrEmpty(family.Url))
                    {
                        if (!family.isGoogleFont())
                        {
                            string s = "@import url(";
                            bool containsSpaces = family.Url.Contains(" ");
                            string url = family.Url;
                            if (containsSpaces)
                                url = "\"" + url + "\"";
                            s += url + ")";
                            result += s;
                            result += "\r\n";
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Turns the stack's font addresses into head markup. Fonts that isGoogleFont accepts are
        /// merged into one Google Fonts stylesheet link, which comes first. Every other address
        /// gets its own link after it, in stack order. Fonts without an address are ignored, and a
        /// stack with none gives an empty string.
        /// </summary>
        private static string getHtmlFontImport(WebFontFamilyList selectedFamilyList)
        {
            string result = String.Empty;
            string googleFamilies = string.Empty;
            bool localFontExist = false;


            List<string> otherGoogleFontUrlParts = new List<string>();

            foreach (WebFontFamily family in selectedFamilyList.Families)
            {
                if (!String.IsNullOrEmpty(family.Url))
                {
                    if (family.isGoogleFont())
                    {
                        string partFamilyDef = family.getGoogleFamilyDef();
                        List<string> listOfOtherParts = family.getGoogleOtherUrlParts();

                        // The separator goes in only between two non-empty definitions. For
                        // example, definitions "A", then empty, then "B" give "A|B".
                        if (!string.IsNullOrEmpty(googleFamilies) && !string.IsNullOrEmpty(partFamilyDef))
                            googleFamilies += "|";
                        googleFamilies += partFamilyDef;

                        if (listOfOtherParts != null && listOfOtherParts.Count > 0)
                        {
                            otherGoogleFontUrlParts.AddRange(listOfOtherParts);
                        }
                    }
                    else
                    {
                        if (!String.IsNullOrEmpty(family.Url))
                            localFontExist = true;
                    }
                }
            }

            if (!string.IsNullOrEmpty(googleFamilies))
            {
                string strOtherGoogleFontPart = string.Empty;
                if (otherGoogleFontUrlParts != null && otherGoogleFontUrlParts.Count > 0)
                {
                    // The dictionary keeps the first occurrence of each extra part. For example,
                    // parts "subset=x", "subset=x" and "y" yield "&subset=x&y".
                    Dictionary<string, bool> testOfUniquenessDictionary = new Dictionary<string, bool>();
                    foreach (string s in otherGoogleFontUrlParts)
                    {
                        if (!testOfUniquenessDictionary.ContainsKey(s))
                        {
                            testOfUniquenessDictionary.Add(s, true);
                            strOtherGoogleFontPart += "&" + s;
                        }
                    }
                }
                result = @"<link rel=""stylesheet"" href=""http://fonts.googleapis.com/css?family=" + googleFamilies + strOtherGoogleFontPart + @""" type=""text/css"">";
                result += "\r\n";
            }

            // The flag from the first pass saves this second pass when no non-Google address
            // exists.
            if (localFontExist)
            {
                foreach (WebFontFamily family in selectedFamilyList.Families)
                {
                    if (!String.IsNullOrEmpty(family.Url))
                    {
                        if (!family.isGoogleFont())
                        {
                            string s = @"<link href=""";
                            // An address containing a space is wrapped in its own quotes before
                            // being placed in the href.
                            bool containsSpaces = family.Url.Contains(" ");
                            string url = family.Url;
                            if (containsSpaces)
                                url = "\"" + url + "\"";
                            s += url + "\" type=\"text/css\">";
                            result += s;
                            result += "\r\n";
                        }
                    }
                }
            }
            return result;
        }

        #endregion Preview

        #region Events

        private void cbPrimaryFont_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (eventsLocked())
                return;
            SaveData();
            ShowPreview();
        }

        private void cbSecondaryFont_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (eventsLocked())
                return;
            SaveData();
        }

        /// <summary>
        /// The buttons and description are refreshed even while events are locked, so a selection
        /// made in code still updates them. Only saving and previewing wait for an unlocked change.
        /// The add button is re-enabled on every change.
        /// </summary>
        private void cbFontFamilies_SelectedIndexChanged(object sender, EventArgs e)
        {
            WebFontFamilyList selectedFamily = cbFontFamilies.SelectedItem as WebFontFamilyList;
            Boolean userDefined = isUserDefined(selectedFamily);
            this.btnEditFont.Enabled = userDefined;
            this.btnAddFont.Enabled = true;
            showFontFamilyInfo(selectedFamily);

            if (eventsLocked())
                return;
            SaveData();
            ShowPreview();
        }

        /// <summary>
        /// A stack counts as user-defined when it is not one of the built-in stacks, or when its
        /// first font has an address. The built-in web-font stack therefore enables the edit button
        /// too, because its first font was created with a stylesheet address.
        /// </summary>
        private bool isUserDefined(WebFontFamilyList family)
        {
            return (!this.predefinedFamilies.Contains(family) || family.Families.Count > 0 && !String.IsNullOrEmpty(family.Families[0].Url));
        }

        /// <summary>
        /// A null stack, such as the blank row, leaves the previous description and result text in
        /// place.
        /// </summary>
        private void showFontFamilyInfo(WebFontFamilyList family)
        {
            if (family != null)
            {
                this.lblDescription.Text = family.Description;
                this.editFontFamilies.Text = family.Names;
            }
        }

        /// <summary>
        /// Supplies the title as the display text for stacks. The blank row keeps its empty string.
        /// </summary>
        private void cbFontFamilies_Format(object sender, ListControlConvertEventArgs e)
        {
            WebFontFamilyList family = e.ListItem as WebFontFamilyList;
            if (family != null)
            {
                e.Value = family.Title;
            }
        }

        /// <summary>
        /// Paints every combo row, because the combo is OwnerDrawFixed. Rows after 0 are stacks:
        /// the title goes in a 140-pixel column indented 16 pixels. The short description fills the
        /// rest of the row, drawn in a font created from the title text. Row 0 is the "no font"
        /// row, drawn bold over a reddish gradient.
        /// </summary>
        private void cbFontFamilies_DrawItem(object sender, DrawItemEventArgs e)
        {
            int twoColumnWidth = 140;
            string StrFontNotSelected = this.strFontNotSelected;

            e.DrawBackground();
// ReSharper disable SuggestUseVarKeywordEvident
            ComboBox combo = sender as ComboBox;
            string familyTitle = string.Empty;
            string familyDescription = string.Empty;
            // Index 0 and index -1 leave both strings empty. Index -1 reaches this handler for the
            // edit area when nothing is selected.
            if (e.Index > 0)
            {
                WebFontFamilyList family = combo.Items[e.Index] as WebFontFamilyList;
                if (family != null)
                {
                    familyTitle = family.Title;
                    familyDescription = family.ShortDescription;
                }
            }
            // The closed edit area shows only the title, or strFontNotSelected when the blank row
            // is selected, trimmed with an ellipsis on one line.
            if ((e.State & DrawItemState.ComboBoxEdit) == DrawItemState.ComboBoxEdit)
            {
                using (StringFormat sf = new StringFormat())
                {
                    sf.Alignment = StringAlignment.Near;
                    sf.LineAlignment = StringAlignment.Center;
                    sf.Trimming = StringTrimming.EllipsisCharacter;
                    sf.FormatFlags = StringFormatFlags.NoWrap;
                    e.Graphics.DrawString(combo.SelectedIndex == 0 ? StrFontNotSelected : familyTitle, combo.Font, ((DrawItemState.Selected & e.State) == DrawItemState.Selected) ? SystemBrushes.HighlightText : SystemBrushes.ControlText, e.Bounds, sf);
                }
            }
            else
            {

                Rectangle rectTwoColumn_FontName = new Rectangle(e.Bounds.X, e.Bounds.Y, twoColumnWidth, e.Bounds.Height);
                Rectangle rectTwoColumn_DescriptionName = new Rectangle(e.Bounds.X + twoColumnWidth, e.Bounds.Y, e.Bounds.Width - twoColumnWidth, e.Bounds.Height);
                Rectangle rectTextPositionWhenNotSelected = new Rectangle(e.Bounds.X + 16, e.Bounds.Y, twoColumnWidth - 16, e.Bounds.Height);

                if (e.Index == 0)
                {
                    //prvni radek s mazanim vybraneho fontu
                    using (Font font = new Font(combo.Font, FontStyle.Bold))
                    {
                        using (StringFormat sf = new StringFormat())
                        {
                            sf.Alignment = StringAlignment.Near;
                            sf.LineAlignment = StringAlignment.Center;
                            sf.Trimming = StringTrimming.EllipsisCharacter;
                            sf.FormatFlags = StringFormatFlags.NoWrap;

                            // The gradient is painted only on unselected rows; selected rows keep
                            // the highlight drawn by DrawBackground.
                            if (!((DrawItemState.Selected & e.State) == DrawItemState.Selected))
                            {
                                using (LinearGradientBrush brush = new LinearGradientBrush(rectTwoColumn_FontName, Color.FromArgb(255, 220, 220), SystemColors.ControlLightLight, 0.0f))
                                {
                                    e.Graphics.FillRectangle(brush, rectTwoColumn_FontName);
                                }
                            }
                            e.Graphics.DrawString(StrFontNotSelected, font, ((DrawItemState.Selected & e.State) == DrawItemState.Selected) ? SystemBrushes.HighlightText : SystemBrushes.ControlText, rectTextPositionWhenNotSelected, sf);
                        }
                    }
                }
                else
                {
                    // This font, named after the stack title, is used only for the description
                    // column. The title itself is drawn in the combo's own font.
                    using (Font font = new Font(familyTitle, this.Font.Size))
                    {
                        using (StringFormat sf = new StringFormat())
                        {
                            sf.Alignment = StringAlignment.Near;
                            sf.LineAlignment = StringAlignment.Center;
                            sf.Trimming = StringTrimming.EllipsisCharacter;
                            sf.FormatFlags = StringFormatFlags.NoWrap;
                            if (!((DrawItemState.Selected & e.State) == DrawItemState.Selected))
                            {

                                using (LinearGradientBrush brush = new LinearGradientBrush(rectTwoColumn_FontName, ControlPaint.LightLight(SystemColors.ControlLight), SystemColors.ControlLightLight, 0.0f))
                                {
                                    e.Graphics.FillRectangle(brush, rectTwoColumn_FontName);
                                }
                            }
                            e.Graphics.DrawString(familyTitle, combo.Font, ((DrawItemState.Selected & e.State) == DrawItemState.Selected) ? SystemBrushes.HighlightText : SystemBrushes.ControlText, rectTextPositionWhenNotSelected, sf);
                            if (!string.IsNullOrEmpty(familyDescription))
                                e.Graphics.DrawString(familyDescription, font, ((DrawItemState.Selected & e.State) == DrawItemState.Selected) ? SystemBrushes.HighlightText : SystemBrushes.ControlText, rectTwoColumn_DescriptionName, sf);
                        }
                    }
                }
            }
            e.DrawFocusRectangle();
        }

        /// <summary>
        /// Opens the font-stack dialog with the current stacks as alternatives and the built-in
        /// font dictionary. A confirmed stack is appended to the combo and passed to
        /// addCustomFamily, then selected. Selecting it raises SelectedIndexChanged, which saves
        /// and previews unless events are locked. The stack reaches the combo even when
        /// OwnFontFamilies is null.
        /// </summary>
        private void btnAddFont_Click(object sender, EventArgs e)
        {
            NewWebfontFamilyForm form = new NewWebfontFamilyForm(infrastructure);
            form.AlternativeFamilies = AllFontFamilies;
            form.AllFontFamilies = predefinedFonts;
            if (form.ShowDialog() == DialogResult.OK)
            {
                if (form.WebFontFamily != null)
                {
                    WebFontFamilyList family = form.WebFontFamily;
                    cbFontFamilies.Items.Add(family);
                    addCustomFamily(family);
                    cbFontFamilies.SelectedItem = family;
                    showFontFamilyInfo(family);
                    this.btnEditFont.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Does nothing when no own list was supplied. A stack the list already contains is not
        /// added again and does not raise HasChanges.
        /// </summary>
        private void addCustomFamily(WebFontFamilyList family)
        {
            if (ownFontFamilies != null)
            {
                if (!ownFontFamilies.Contains(family))
                {
                    ownFontFamilies.Add(family);
                    ownFontFamilies.HasChanges = true;
                }
            }
        }
        #endregion Events

        /// <summary>
        /// Grows the description to its content height, clamped to 26 to 90 pixels; for example,
        /// 120 becomes 90 and 10 becomes 26. It then moves pnlMore 4 pixels below the description
        /// before showing it.
        /// </summary>
        private void btnShowMore_Click(object sender, EventArgs e)
        {
            int contentHeight = lblDescription.ContentHeight();
            lblDescription.Height = Math.Min(Math.Max(26, contentHeight), 90);
            this.pnlMore.Top = this.lblDescription.Top + this.lblDescription.Height + 4;
            pnlMore.Visible = true;
            btnShowMore.Visible = false;
            btnHideMore.Visible = true;
        }

        /// <summary>
        /// Restores the collapsed layout: the description goes back to 26 pixels, and pnlMore
        /// returns to just below the show button. With the designer values that is 56 + 23 + 4 =
        /// 83.
        /// </summary>
        private void btnHideMore_Click(object sender, EventArgs e)
        {
            this.lblDescription.Height = 26;
            this.pnlMore.Top = btnShowMore.Top + btnShowMore.Height + 4;
            pnlMore.Visible = false;
            btnShowMore.Visible = true;
            btnHideMore.Visible = false;
        }

        /// <summary>
        /// Swaps in a gray icon while disabled, because the flat button's image would otherwise
        /// look unchanged.
        /// </summary>
        private void btnEditFont_EnabledChanged(object sender, EventArgs e)
        {
            if (btnEditFont.Enabled)
                btnEditFont.Image = Resources.font_edit_24x24;
            else
                btnEditFont.Image = Resources.font_edit_gray_24x24;
        }

        /// <summary>
        /// Opens the dialog in editing mode on the selected stack, and returns without showing it
        /// when the dialog reports no stack. On OK, UpdateWith is called on the selected stack
        /// object instead of replacing it, so the combo and own list keep the same item. The result
        /// text is refreshed, and HasChanges is raised only when the own list contains the first
        /// font's name.
        /// </summary>
        private void btnEditFont_Click(object sender, EventArgs e)
        {
            NewWebfontFamilyForm form = new NewWebfontFamilyForm(infrastructure);
            form.AlternativeFamilies = AllFontFamilies;
            form.AllFontFamilies = predefinedFonts;
            form.Editing = true;
            WebFontFamilyList family = getSelectedFamilyList();
            form.WebFontFamily = family;
            if (form.WebFontFamily == null)
                return;
            if (form.ShowDialog() == DialogResult.OK)
            {
                if (form.WebFontFamily != null)
                {
                    WebFontFamilyList newWebFontFamily = form.WebFontFamily;
                    family.UpdateWith(newWebFontFamily);
                    this.editFontFamilies.Text = family.Names;
                    if (this.ownFontFamilies != null)
                    {

                        if (family.Families.Count > 0 && ownFontFamilies.ContainsName(family.Families[0].Name))
                        {
                            ownFontFamilies.HasChanges = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// An Escape that no child control handled hands control to the parent window and marks the
        /// key handled.
        /// </summary>
        private void FontFamilySelect_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape && !e.Handled)
            {
                parentWindow.SelectParent();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Intercepts Escape before child controls process it, except when the active control is a
        /// combo with its list open, so that Escape can close the list. Otherwise queued character
        /// messages for this window are discarded so no Escape character arrives later. The parent
        /// window is then selected, and true stops further handling.
        /// </summary>
        protected override bool ProcessKeyPreview(ref System.Windows.Forms.Message m)
        {
            // WParam carries the virtual-key code. OR-ing the current modifier state builds key
            // data whose KeyCode part still holds the key alone, so Shift+Escape matches as well.
            KeyEventArgs e = new KeyEventArgs((Keys)((int)m.WParam.ToInt64() | (int)System.Windows.Forms.Control.ModifierKeys));
            if (m.Msg == WM_KEYDOWN && e.KeyCode == Keys.Escape)
            {
                if (this.ActiveControl != null)
                {
                    bool ok = true;
                    if (this.ActiveControl is System.Windows.Forms.ComboBox)
                    {
                        ComboBox cb = this.ActiveControl as System.Windows.Forms.ComboBox;
                        if (cb.DroppedDown)
                            ok = false;
                    }

                    if (ok)
                    {
                        // In WinForms, setting SuppressKeyPress also sets Handled, so both checks
                        // below pass.
                        e.SuppressKeyPress = true;
                        e.Handled = true;
                        //hlavne zrusime pendingmessages
                        if (e.SuppressKeyPress)
                        {
                            this.RemovePendingMessages(WM_CHAR, WM_CHAR);
                            this.RemovePendingMessages(WM_SYSCHAR, WM_SYSCHAR);
                            this.RemovePendingMessages(WM_IME_CHAR, WM_IME_CHAR);
                        }
                        if (e.Handled)
                        {
                            parentWindow.SelectParent();
                            return e.Handled;
                        }
                    }
                }
            }
            return base.ProcessKeyPreview(ref m);
        }

        #region Obtížné WinFormy - nějaké cvičení pro hard-core programátory. :)
        private const int WM_KEYDOWN = 0x100;
        private const int VK_ESCAPE = 27;
        private const int WM_KEYUP = 0x101;
        private const int WM_CHAR = 0x102;
        private const int WM_SYSCHAR = 0x106;
        private const int WM_SYSKEYDOWN = 0x104;
        private const int WM_SYSKEYUP = 0x105;
        private const int WM_IME_CHAR = 0x286;

        /// <summary>
        /// With the last argument 1, PeekMessage removes each message it finds;
        /// RemovePendingMessages relies on that to drain the queue.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern bool PeekMessage(ref MSG msg, HandleRef hwnd, int msgMin, int msgMax, int remove);

        /// <summary>
        /// The sequential layout matches the Win32 MSG structure that PeekMessage fills, with the
        /// point stored as two ints.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct MSG
        {
            public IntPtr hwnd;
            public int message;
            public IntPtr wParam;
            public IntPtr lParam;
            public int time;
            public int pt_x;
            public int pt_y;
        }
        #endregion Obtížné WinFormy

        /// <summary>
        /// Removes queued messages in the given range for this window until none is left, and skips
        /// disposed controls. Reading Handle creates the window handle if it does not exist yet.
        /// </summary>
        private void RemovePendingMessages(int msgMin, int msgMax)
        {
            if (!this.IsDisposed)
            {
                MSG msg = new MSG();
                IntPtr wnd = this.Handle;
                while (PeekMessage(ref msg, new HandleRef(this, wnd), msgMin, msgMax, 1))
                {
                }
            }            
        }

        /// <summary>
        /// Nesting counter. Each lockEvents must be paired with an unlockEvents in a finally block,
        /// and while the counter is above zero, selection changes neither save nor preview.
        /// unlockEvents stops at zero, so an extra unlock cannot make the counter negative.
        /// </summary>
        private int eventsLock = 0;

        private void lockEvents()
        {
            eventsLock++;
        }
        private void unlockEvents()
        {
            if (eventsLock > 0)
                eventsLock--;
        }
        private bool eventsLocked()
        {
            return eventsLock > 0;
        }
    }
}
