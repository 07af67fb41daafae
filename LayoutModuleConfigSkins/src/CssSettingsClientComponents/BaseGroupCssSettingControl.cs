/*
 * Builds one settings editor for each CSS element grouped under MainCssXmlElement and acts as the
 * parent window of those editors. Each editor's type is found by scanning this assembly for
 * classes tagged with CssElementIdentifier, and the editors are placed either in a plain panel or
 * on tab pages. Prepare must run after CssParser, ParentWindow, MainCssXmlElement and the color
 * and font properties are set; it creates the editors with preview events locked and then renders
 * one preview. Editors are kept in creation order, and getAllCss joins their values in that order
 * to build the preview CSS. showChangeState colors each editor's heading label after creation,
 * after every save and on UpdateSaveState.
 */
namespace Quaretix.InShop.Designer.Modules.CssSettingsClientComponents {
    using Quaretix.InShop.Designer.Modules.LayoutModule;
    using Quaretix.InShop.Designer.DesignerUtilities;
    using System.Windows.Forms;
    using System;
    using Quaretix.InShop.Designer.GUI.Components;
    using Quaretix.InShop.Misc.Profiling;
    using System.Collections.Generic;
    using System.Reflection;
    using System.Drawing;

    public partial class BaseGroupCssSettingControl : UserControl, ICssSettingsParentWindow {
        /// <summary>
        /// getPageLayout returns TwoColumns only for a tab named "position", in any letter case.
        /// Such a tab holds its editors in a two-column TableLayoutPanel, while every other tab
        /// stacks them in one column.
        /// </summary>
        public enum PageLayoutEnum {
            OneColumn,
            TwoColumns
        }

        /// <summary>
        /// Both lists stay empty until Prepare calls createCssControls.
        /// </summary>
        public BaseGroupCssSettingControl() {
            InitializeComponent();

            _cssControls = new List<ICssSettingsClientComponent>();
            _cssComponents = new List<CssClientComponentInstance>();
        }

        #region Main Properties

        private ICssSettingsClientComponent _mainControl;

        /// <summary>
        /// showCssClientComponentInstance, showChangeState and the preview builders all read
        /// element values and styles from here, so it must be set before Prepare.
        /// </summary>
        public EnhCSSParser CssParser { get; set; }

        /// <summary>
        /// ActualSchema, SelectedSkin, SaveCssValue, SelectParent, showChangeState and the element
        /// overload of ShowPreview all dereference this without a null check. Only Parser and the
        /// final preview push check it for null.
        /// </summary>
        public ICssSettingsParentWindow ParentWindow { get; set; }

        public CssXmlElement MainCssXmlElement { get; set; }

        public DesignerInfrastructure Infrastructure { get; set; }

        public ListWebFontFamilyList OwnFontFamilies { get; set; }

        public Quaretix.InShop.LayoutModule.Schema ActualSchema {
            get {
                return ParentWindow.ActualSchema;
            }
        }

        public Quaretix.InShop.LayoutModule.Skin SelectedSkin {
            get {
                return ParentWindow.SelectedSkin;
            }
        }

        #endregion Main Properties

        #region Child Controls Support

        /// <summary>
        /// getOtherElements leaves out editors whose ElementName equals this value.
        /// </summary>
        private string _elementName;

        private string[] _nextElements;

        private string[] _allowedValues;

        /// <summary>
        /// Handed to every color editor in showCssClientComponentInstance, together with
        /// PredefinedColors.
        /// </summary>
        public NamedColorList CustomColors { get; set; }

        public List<DerivedNamedColor> PredefinedColors { get; set; }

        /// <summary>
        /// Filled in step with _cssComponents, so the two lists hold the same editors in the same
        /// order.
        /// </summary>
        private List<ICssSettingsClientComponent> _cssControls;

        private List<CssClientComponentInstance> _cssComponents;
        private bool _transparentEnabled = false;

        /// <summary>
        /// Gives the same array to every enumeration editor and leaves all other editors untouched.
        /// </summary>
        private void setAllowedValues(string[] values) {
            foreach (ICssSettingsClientComponent ctrl in _cssControls) {
                if (ctrl is ICssEnumerationSettingComponent) {
                    ICssEnumerationSettingComponent comp = ctrl as ICssEnumerationSettingComponent;
                    comp.AllowedValues = values;
                }
            }
        }

        private void setTransparentEnabled(bool value) {
            foreach (ICssSettingsClientComponent ctrl in _cssControls) {
                if (ctrl is ICssColorSettingComponent) {
                    ICssColorSettingComponent colorCtrl = ctrl as ICssColorSettingComponent;
                    colorCtrl.TransparentEnabled = value;
                }
            }
        }

        /// <summary>
        /// Collects distinct element names in first-seen order, using the dictionary only to drop
        /// duplicates. For example, with _elementName "color", editors named "color" and
        /// "font-size", and a group editor whose OtherElements are "font-size" and "line-height",
        /// the result is {"font-size", "line-height"}.
        /// </summary>
        private string[] getOtherElements() {
            List<string> other = new List<string>();
            Dictionary<string, bool> otherDict = new Dictionary<string, bool>();
            foreach (ICssSettingsClientComponent ctrl in _cssControls) {
                if (ctrl.ElementName != _elementName && !otherDict.ContainsKey(ctrl.ElementName)) {
                    otherDict.Add(ctrl.ElementName, true);
                    other.Add(ctrl.ElementName);
                }
                if (ctrl is ICssGroupSettingsClientComponent) {
                    ICssGroupSettingsClientComponent grpCtrl = ctrl as ICssGroupSettingsClientComponent;
                    foreach (string otherElm in grpCtrl.OtherElements) {
                        if (!otherDict.ContainsKey(otherElm)) {
                            otherDict.Add(otherElm, true);
                            other.Add(otherElm);
                        }
                    }
                }
            }
            return other.ToArray();
        }

        private string[] getFontUrls() {
            return mergeProperty<ICssFontFamilySettingsClientComponent>("FontUrls");
        }

        /// <summary>
        /// T only filters which editors are inspected. The property is then looked up by name on
        /// each editor's runtime type, with return type IEnumerable&lt;string&gt;, and read through
        /// reflection. A matching property must return a non-null sequence, because its values are
        /// enumerated directly. The result keeps the first occurrence of each value, in editor
        /// order.
        /// </summary>
        private string[] mergeProperty<T>(string property) where T : class {
            List<string> other = new List<string>();
            Dictionary<string, bool> otherDict = new Dictionary<string, bool>();
            foreach (ICssSettingsClientComponent ctrl in _cssControls) {
                if (ctrl is T) {
                    T comp = ctrl as T;
                    System.Type compType = comp.GetType();
                    PropertyInfo propInfo = compType.GetProperty(property, typeof(IEnumerable<string>));
                    if (propInfo != null) {
                        IEnumerable<string> values = propInfo.GetValue(comp, null) as IEnumerable<string>;
                        foreach (string val in values) {
                            if (!otherDict.ContainsKey(val)) {
                                otherDict.Add(val, true);
                                other.Add(val);
                            }
                        }
                    }
                }
            }
            return other.ToArray();
        }

        /// <summary>
        /// Resolves the editor type for the element's name and throws for names with no tagged
        /// type. It then creates the editor through Activator, which needs a public parameterless
        /// constructor. The editor goes into the given container, or into a new cell panel when
        /// that container is a table. It is then wired to this control as its parent window, and
        /// UpdateGUI is called before showCssClientComponentInstance assigns any values.
        /// </summary>
        private CssClientComponentInstance createClientComponentInstance(CssXmlElement selectedElement, Panel mainContainer) {
            System.Type controlType = GetCssClientComponentType(selectedElement.ElementName);
            Panel container = mainContainer;
            if (controlType == null)
                throw new System.Exception("Unsupported element: " + selectedElement.ElementName);

            CssClientComponentInstance instance = new CssClientComponentInstance();
            Point positionInTable = Point.Empty;
            using (Profiler.Profile(this, "Activator.CreateInstance", controlType.ToString())) {
                instance.Instance = (ICssSettingsClientComponent)Activator.CreateInstance(controlType);
            }
            // For a table, the heading label and the editor below are added to the new cell panel
            // rather than to the table itself.
            if (mainContainer is TableLayoutPanel) {
                // Predpokladame, ze mame par stlpcov a idu jeden za druhym
                container = createNextTablePanel(mainContainer as TableLayoutPanel, instance.Instance.Control);
            }
            string tabPageName = string.Empty;
            if (mainContainer is TabPage) {
                tabPageName = (mainContainer as TabPage).Text;
            }
            // A heading is added only when the element has a Name that repeats neither the main
            // element's ElementName nor the title of the tab page it is placed on.
            if (!string.IsNullOrEmpty(selectedElement.Name)
                && selectedElement.Name != MainCssXmlElement.ElementName
                && selectedElement.Name != tabPageName) {
                UnderlineLabel lbl = new UnderlineLabel();
                instance.Label = lbl;
                lbl.Text = selectedElement.Name;
                lbl.GradientStartColor = Color.Gray;
                lbl.GradientEndColor = Color.LightGray;
                lbl.Dock = DockStyle.Top;
                addToContainer(container, lbl, positionInTable);
                // With top docking, WinForms docks controls from the back of the z-order first.
                // Bringing each new control to the front therefore places it below the earlier
                // ones, so headings and editors appear top to bottom in creation order.
                lbl.BringToFront();
                lbl.Margin = new System.Windows.Forms.Padding(0, 15, 0, 0);
                lbl.Height = 24;
                lbl.TextAlign = ContentAlignment.BottomLeft;
                lbl.LineStartTop = 22;
            }
            instance.Instance.Control.Dock = DockStyle.Top;
            // Editors take this control's background so they blend into the page.
            instance.Instance.Control.BackColor = this.BackColor;
            addToContainer(container, instance.Instance.Control, positionInTable);
            instance.Instance.Control.BringToFront();
            instance.Instance.Control.AutoScroll = true;

            instance.Instance.Infrastructure = InstanceInfo.Infrastructure;
            instance.ElementID = selectedElement.ElementName;
            instance.Instance.ParentWindow = this;
            instance.Instance.ElementName = selectedElement.ElementName;
            instance.Instance.UpdateGUI();
            return instance;
        }

        /// <summary>
        /// Table cell placement is already done by createNextTablePanel, so this only appends the
        /// control to the container.
        /// </summary>
        private void addToContainer(Panel container, Control control, Point positionInTable) {
            container.Controls.Add(control);
        }

        /// <summary>
        /// Wraps the editor in a panel that is 25 pixels taller than the editor and puts it in the
        /// next free cell. An editor wider than half the table spans both columns. If the free cell
        /// is in the second column, a row is added and the panel starts that new row. For example,
        /// in a 400-wide table with next free cell (1,0), a 250-wide editor goes to (0,1) with span
        /// 2, and cell (1,0) stays empty.
        /// </summary>
        private Panel createNextTablePanel(TableLayoutPanel tableLayout, Control control) {
            Point nextPos = getNextFreeTablePosition(tableLayout);
            Panel result = new Panel();
            result.Width = control.Width;
            result.Height = control.Height + 25;
            int columnSpan = 1;
            if (control.Width > tableLayout.Width / 2) {
                if (nextPos.X > 0) {
                    nextPos.X = 0;
                    nextPos.Y += 1;
                    tableLayout.RowStyles.Add(new RowStyle());
                    tableLayout.RowCount++;
                }
                columnSpan = 2;
            }
            tableLayout.Controls.Add(result, nextPos.X, nextPos.Y);
            if (columnSpan > 1)
                tableLayout.SetColumnSpan(result, columnSpan);
            return result;
        }

        /// <summary>
        /// Scans the cells row by row. When an occupied cell spans several columns, j jumps past
        /// the covered columns. When no free cell is found, a row is appended and its first cell is
        /// returned. For example, with one row whose cell (0,0) spans 2, j goes to 1 and then 2,
        /// the loop ends, RowCount becomes 2 and the result is (0,1).
        /// </summary>
        private Point getNextFreeTablePosition(TableLayoutPanel tableLayout) {
            for (int i = 0; i < tableLayout.RowCount; i++) {
                for (int j = 0; j < tableLayout.ColumnCount; j++) {
                    Control c = tableLayout.GetControlFromPosition(j, i);
                    if (c == null) {
                        return new Point(j, i);
                    } else {
                        int columnSpan = tableLayout.GetColumnSpan(c);
                        if (columnSpan > 1)
                            j += columnSpan - 1;
                    }
                }
            }
            tableLayout.RowStyles.Add(new RowStyle());
            tableLayout.RowCount++;
            return new Point(0, tableLayout.RowCount - 1);
        }

        /// <summary>
        /// Copies the element's metadata into the editor, reads its current value from the parser,
        /// and fills in the extra settings for each kind of editor. It ends by showing the editor
        /// and coloring its heading label.
        /// </summary>
        private void showCssClientComponentInstance(CssXmlElement selectedElement, CssClientComponentInstance instance) {

            instance.XmlElement = selectedElement;
            instance.Instance.DefaultValue = selectedElement.DefaultValue;
            instance.Instance.StyleName = selectedElement.StyleName;
            instance.Instance.ElementName = selectedElement.ElementName;
            instance.Instance.CssXmlElement = selectedElement;
            bool isColorSetting = instance.Instance is ICssColorSettingComponent;
            if (instance.Instance is ICssFontFamilySettingsClientComponent) {
                ICssFontFamilySettingsClientComponent ffCtrl = instance.Instance as ICssFontFamilySettingsClientComponent;
                ffCtrl.OwnFontFamilies = OwnFontFamilies;
            }
            // Non-color editors receive this value at once. Color editors receive it only after
            // their color lists, transparency flag and AutoEnabled are in place.
            string elementValue = CssParser.GetElementData(selectedElement.StyleName, selectedElement.ElementName, selectedElement.DefaultValue, true);
            if (!isColorSetting)
                instance.Instance.Value = elementValue;

            if (instance.Instance is ICssGroupSettingsClientComponent) {
                ICssGroupSettingsClientComponent groupControl = instance.Instance as ICssGroupSettingsClientComponent;
                foreach (string elName in groupControl.OtherElements) {
                    string elDefaultValue = string.Empty;
                    // Each extra element of a group takes its default from the attribute
                    // "defaultvalue-<name>" on the XML node, trimmed. A missing node or attribute
                    // gives an empty default, which is then not passed to SetElementDefaultValue.
                    if (selectedElement.XmlNode != null && selectedElement.XmlNode.Attributes["defaultvalue-" + elName] != null)
                        elDefaultValue = selectedElement.XmlNode.Attributes["defaultvalue-" + elName].Value.Trim();
                    string elVal = CssParser.GetElementData(selectedElement.StyleName, elName, elDefaultValue, true);
                    groupControl.SetElementValue(elName, elVal);
                    if (!string.IsNullOrEmpty(elDefaultValue))
                        groupControl.SetElementDefaultValue(elName, elDefaultValue);
                }
            }

            if (isColorSetting) {
                ICssColorSettingComponent colorControl = instance.Instance as ICssColorSettingComponent;
                colorControl.CustomColors = CustomColors;
                colorControl.PredefinedColors = PredefinedColors;
                colorControl.TransparentEnabled = getTransparentColorEnabled(selectedElement.ElementName);
                BaseStyle st = CssParser.GetStyle(selectedElement.StyleName);
                if (st != null) {
                    List<BaseElement> stElements = st.GetElements(selectedElement.ElementName);
                    // The declarations of this element in the style are checked from the last down
                    // to the second, while index 0 is never checked. The first one whose raw value
                    // is, or contains, a color is used, and its SourceValue is preferred when that
                    // is not empty.
                    if (stElements.Count > 1) {
                        for (int i = stElements.Count - 1; i > 0; i--) {
                            if (ColorCssValue.isColor(stElements[i].RawValue) || ColorCssValue.ContainsColor(stElements[i].RawValue)) {
                                if (string.IsNullOrEmpty(stElements[i].SourceValue))
                                    instance.Instance.Value = stElements[i].RawValue;
                                else
                                    instance.Instance.Value = stElements[i].SourceValue;
                                break;
                            }
                        }
                    }
                }
                colorControl.AutoEnabled = selectedElement.AutoEnabled;
                instance.Instance.Value = elementValue;
            }

            if (instance.Instance is ICssEnumerationSettingComponent) {
                ICssEnumerationSettingComponent enumControl = instance.Instance as ICssEnumerationSettingComponent;
                enumControl.AllowedValues = selectedElement.AllowedValues;
            }

            // BeforeControlShow runs before the editor becomes visible, and showChangeState runs
            // after that to color its label.
            instance.Instance.BeforeControlShow();
            instance.Instance.Control.Visible = true;
            showChangeState(instance);
        }

        /// <summary>
        /// Transparent colors are offered only for exactly "background-color" and "background"; the
        /// comparison is case-sensitive.
        /// </summary>
        private bool getTransparentColorEnabled(string elementName) {
            if ((elementName == "background-color") || (elementName == "background")) {
                return true;
            } else
                return false;
        }

        /// <summary>
        /// Reads every type in this assembly on each call. It keeps public, non-abstract types that
        /// implement ICssSettingsClientComponent and reads their own CssElementIdentifier
        /// attributes, not inherited ones. ComponentID is a comma-separated list compared trimmed
        /// and without regard to case, so "margin, padding" matches "Padding". The first matching
        /// type in GetTypes order wins, and null makes createClientComponentInstance throw.
        /// </summary>
        private System.Type GetCssClientComponentType(string elementName) {
            System.Type[] types = this.GetType().Assembly.GetTypes();
            foreach (System.Type type in types) {
                if (!type.IsPublic || type.IsAbstract)
                    continue;
                if (type.GetInterface(typeof(ICssSettingsClientComponent).FullName) != null) {
                    // We have founded ICssClientComponentSetting
                    object[] instAttrs = type.GetCustomAttributes(typeof(CssElementIdentifier), false);
                    foreach (CssElementIdentifier attr in instAttrs) {
                        string[] elements = attr.ComponentID.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
                        foreach (string element in elements) {
                            if (string.Compare(element.Trim(), elementName, true) == 0)
                                return type;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Tabs are shown when there are two or more distinct tab names, or a single name other
        /// than "main" in any case. With no tab names, or only "main", every editor goes into
        /// mainPanel. Elements without a tab name go to mainPage. Each container's layout is
        /// suspended when it becomes current and resumed when the loop moves to another container.
        /// The last container is resumed after the loop.
        /// </summary>
        private void createCssControls() {
            if (MainCssXmlElement == null || MainCssXmlElement.GroupedElements == null)
                return;
            this.SuspendLayout();
            mainTabControl.SuspendLayout();
            try {
                Panel parentContainer = mainPanel;
                List<string> tabNames = getTabNames();
                bool showTabs = tabNames.Count > 1 || (tabNames.Count == 1 && !string.IsNullOrEmpty(tabNames[0]) && tabNames[0].ToLower() != "main");
                mainTabControl.Visible = showTabs;
                Panel lastPanel = null;
                bool mainPageAdded = false;
                foreach (CssXmlElement elm in MainCssXmlElement.GroupedElements) {
                    if (showTabs)
                        parentContainer = mainPage;
                    if (showTabs && !string.IsNullOrEmpty(elm.TabName)) {
                        parentContainer = getTabPageContainer(elm.TabName);
                    }
                    parentContainer.Visible = true;
                    // mainPage counts as used when it is the container itself or holds the
                    // container, so an unused main page can be removed afterwards.
                    if (parentContainer == mainPage || parentContainer.Parent == mainPage)
                        mainPageAdded = true;
                    if (parentContainer != lastPanel)
                        parentContainer.SuspendLayout();
                    CssClientComponentInstance ctrl = createClientComponentInstance(elm, parentContainer);
                    _cssComponents.Add(ctrl);
                    _cssControls.Add(ctrl.Instance);
                    parentContainer.AutoScroll = true;

                    showCssClientComponentInstance(elm, ctrl);
                    if (lastPanel != parentContainer && lastPanel != null)
                        lastPanel.ResumeLayout(true);
                    lastPanel = parentContainer;
                }

                if (lastPanel != null)
                    lastPanel.ResumeLayout(true);

                // The main page is removed only while tabs are shown, and only when no element
                // landed on it.
                if (!mainPageAdded && mainTabControl.Visible) {
                    mainTabControl.TabPages.Remove(mainPage);
                }
            } finally {
                mainTabControl.ResumeLayout(true);
                this.ResumeLayout(false);
                this.PerformLayout();
            }
        }

        /// <summary>
        /// The lookup key is this control's Name, a dot and the key, for example
        /// "BaseGroupCssSettingControl.MainTabPage". defValue is returned when Infrastructure is
        /// null or the lookup gives an empty string.
        /// </summary>
        private string getText(string key, string defValue) {
            if (Infrastructure != null) {
                string result = Infrastructure.LanguageManager.GetString(this.Name + "." + key);
                if (!string.IsNullOrEmpty(result))
                    return result;
            }
            return defValue;
        }

        /// <summary>
        /// A one-column tab returns the page itself. A two-column tab reuses a table already on the
        /// page. If the page holds other controls but no table, the page itself is returned. An
        /// empty page gets a new 1-row, 2-column table that fills it.
        /// </summary>
        private Panel getTabPageContainer(string tabName) {
            TabPage page = getTabPage(tabName);
            PageLayoutEnum layout = getPageLayout(tabName);
            if (layout == PageLayoutEnum.OneColumn)
                return page;
            else {
                if (page.Controls.Count > 0) {
                    TableLayoutPanel table = findTableLayoutPanel(page);
                    if (table != null) {
                        return table;
                    } else {
                        return page;
                    }
                } else {
                    TableLayoutPanel tableLayout = new TableLayoutPanel();
                    tableLayout.RowCount = 1;
                    tableLayout.ColumnCount = 2;
                    page.Controls.Add(tableLayout);
                    tableLayout.Dock = DockStyle.Fill;
                    return tableLayout;
                }
            }
        }

        private TableLayoutPanel findTableLayoutPanel(TabPage page) {
            foreach (Control ctrl in page.Controls) {
                if (ctrl is TableLayoutPanel)
                    return ctrl as TableLayoutPanel;
            }
            return null;
        }

        /// <summary>
        /// Only "position", in any letter case, gets two columns.
        /// </summary>
        private PageLayoutEnum getPageLayout(string tabName) {
            if (tabName.ToLower() == "position")
                return PageLayoutEnum.TwoColumns;
            else
                return PageLayoutEnum.OneColumn;
        }

        /// <summary>
        /// "main" is matched case-sensitively and maps to the designer's page. Any other name
        /// reuses the page with that Name, or appends a new page whose title is the localized
        /// "TabPage.&lt;name&gt;", falling back to the name. Tabs therefore appear in the order
        /// they are first used.
        /// </summary>
        private TabPage getTabPage(string name) {
            if (name == "main")
                return mainPage;
            else {
                foreach (TabPage page in mainTabControl.TabPages) {
                    if (page.Name == name) {
                        return page;
                    }
                }
                TabPage result = new TabPage(getText("TabPage." + name, name));
                result.Name = name;
                result.Padding = new System.Windows.Forms.Padding(3, 10, 3, 3);
                mainTabControl.TabPages.Add(result);
                return result;
            }
        }

        /// <summary>
        /// Distinct, non-empty tab names in the order they first appear; createCssControls uses the
        /// count to decide whether tabs are shown.
        /// </summary>
        private List<string> getTabNames() {
            List<string> result = new List<string>();
            Dictionary<string, bool> dict = new Dictionary<string, bool>();
            foreach (CssXmlElement elm in MainCssXmlElement.GroupedElements) {
                if (!string.IsNullOrEmpty(elm.TabName) && !dict.ContainsKey(elm.TabName)) {
                    result.Add(elm.TabName);
                    dict.Add(elm.TabName, true);
                }
            }
            return result;
        }

        /// <summary>
        /// Unlike getText, this calls Infrastructure directly, so Infrastructure must be set before
        /// this is called.
        /// </summary>
        internal void UpdateGUI() {
            Infrastructure.LanguageManager.LocalizeControl(this);
            mainPage.Text = getText("MainTabPage", "Obecné");
        }

        /// <summary>
        /// While the lock is held, ShowPreview calls made during editor creation return without
        /// doing anything. The lock is released in finally, so one failing element cannot leave
        /// previews blocked. The initial preview is then rendered once.
        /// </summary>
        internal void Prepare() {
            lockEvents();
            try {
                createCssControls();
            } finally {
                unlockEvents();
            }
            ShowPreview(string.Empty);
        }

        /// <summary>
        /// Matches by reference against the XmlElement assigned in showCssClientComponentInstance,
        /// and returns null when no editor holds that element.
        /// </summary>
        private CssClientComponentInstance getClientComponentInstance(CssXmlElement cssXmlElement) {
            foreach (CssClientComponentInstance inst in _cssComponents) {
                if (inst.XmlElement == cssXmlElement)
                    return inst;
            }
            return null;
        }

        #endregion Child Controls Support

        #region ICssSettingsParentWindow Members

        /// <summary>
        /// Forwards to ParentWindow and returns null without a parent. It is separate from the
        /// CssParser property, which this control reads its values from.
        /// </summary>
        public EnhCSSParser Parser {
            get {
                if (ParentWindow != null)
                    return ParentWindow.Parser;
                else
                    return null;
            }
        }

        /// <summary>
        /// The parent saves first, so the label color afterwards reflects the element's new state.
        /// </summary>
        public void SaveCssValue(ICssSettingsClientComponent sender) {
            ParentWindow.SaveCssValue(sender);
            CssClientComponentInstance instance = getClientComponentInstance(sender.CssXmlElement);
            if (instance != null) {
                showChangeState(instance);
            }
        }

        /// <summary>
        /// A counter rather than a flag, so locks can nest. unlockEvents never lowers it below
        /// zero.
        /// </summary>
        private int eventsLock = 0;

        private bool eventsLocked() {
            return eventsLock > 0;
        }

        private void lockEvents() {
            eventsLock++;
        }

        private void unlockEvents() {
            if (eventsLock > 0)
                eventsLock--;
        }

        /// <summary>
        /// Only editors with a heading label are changed. The label turns red for a New element. It
        /// turns blue for a Modified element only when a schema exists and is not built-in. In
        /// every other case it takes this control's ForeColor.
        /// </summary>
        private void showChangeState(CssClientComponentInstance instance) {
            CssXmlElement cssXmlElement = instance.XmlElement;
            bool isImplicitValue = false;
            if (ParentWindow.ActualSchema != null && !ParentWindow.ActualSchema.ISObject.BuiltIn)
                isImplicitValue = true;
            if (instance.Label != null) {
                BaseElement e = CssParser.GetElement(cssXmlElement.StyleName, cssXmlElement.ElementName);
                if (e != null) {
                    Color col = this.ForeColor;
                    if (e.ElementState == ElementStateEnum.New)
                        col = Color.Red;
                    else if (isImplicitValue && e.ElementState == ElementStateEnum.Modified)
                        col = Color.Blue;
                    instance.Label.ForeColor = col;
                }
            }
        }

        #endregion

        #region ICssSettingsParentWindow Members

        /// <summary>
        /// Returns false while events are locked. Otherwise it returns the parent's answer, and
        /// ShowPreview(string) stops when that answer is true.
        /// </summary>
        public bool ShowPreview(CssXmlElement cssXmlElement) {
            if (eventsLocked())
                return false;
            return ParentWindow.ShowPreview(cssXmlElement);
        }

        /// <summary>
        /// When the element has its own preview code, "[styles]" is replaced by the basic styles,
        /// the styles of all selectors and their ancestors, and this control's CSS with selectors,
        /// joined by newlines. Otherwise the common preview HTML is generated from this control's
        /// bare declarations and from flags describing which properties the editors cover.
        /// </summary>
        public void ShowPreview(string htmlCode) {
            if (eventsLocked())
                return;
            if (ShowPreview(MainCssXmlElement))
                return;
            string basicStyles = getBasicCssStyles();
            string styles = string.Empty;
            string previewCode = MainCssXmlElement.GetPreviewCode();
            if (!string.IsNullOrEmpty(previewCode)) {
                string stylesWithParents = getAllCssStylesWithParents();
                styles = getAllCss(true, true);
                string fullStyles = basicStyles + "\n" + stylesWithParents + "\n" + styles;
                previewCode = previewCode.Replace("[styles]", fullStyles);
            } else {
                styles = getAllCss(false, true);
                // Box Properties
                bool isBoxProperty = getIsBoxProperty();
                bool isTransform = getIsBoxTransform();
                // Padding editors also turn on the text preview.
                bool isTextProperty = getIsTextProperty() || getIsBoxPadding();
                string styleName = MainCssXmlElement.StyleName;
                // With no style name on the main element, the first grouped element's style name
                // is used to pick the preview tag.
                if (string.IsNullOrEmpty(styleName) && MainCssXmlElement.GroupedElements != null && MainCssXmlElement.GroupedElements.Count > 0)
                    styleName = MainCssXmlElement.GroupedElements[0].StyleName;
                string textTag = getTextTag(styleName);
                bool containsH = false;
                if (textTag.StartsWith("h"))
                    containsH = true;

                previewCode = HTMLPreviewCodeGenerator.GenerateCommonCode(
                    basicStyles,
                    styles,
                    isBoxProperty,
                    isTransform,
                    isTextProperty, containsH, textTag,
                    string.Empty, string.Empty
                    );
            }
            if (ParentWindow != null)
                ParentWindow.ShowPreview(previewCode);
        }

        /// <summary>
        /// Renders the "*" rule and then the "body" rule, whichever exist, together with the import
        /// rules. It returns an empty string when neither rule exists.
        /// </summary>
        private string getBasicCssStyles() {
            List<BaseStyle> style = new List<BaseStyle>();
            BaseStyle globalStyle = CssParser.GetStyle("*");
            if (globalStyle != null)
                style.Add(globalStyle);
            BaseStyle bodyStyle = CssParser.GetStyle("body");
            if (bodyStyle != null)
                style.Add(bodyStyle);
            if (style.Count > 0) {
                return CssParser.GetInnerText(CssParser.getImportRules(), style, false);
            } else
                return string.Empty;
        }

        /// <summary>
        /// Looks up every selector of this group together with its ancestor prefixes and renders
        /// those styles together with the import rules.
        /// </summary>
        private string getAllCssStylesWithParents() {
            List<string> selectors = getAllSelectors();
            List<string> fullSelectors = getAllParentSelectors(selectors, true);

            List<BaseStyle> style = CssParser.GetStyles(fullSelectors);
            return CssParser.GetInnerText(CssParser.getImportRules(), style, false);
        }

        /// <summary>
        /// Comma-separated selector lists are split and trimmed. The main element's selectors come
        /// first, then those of each grouped element in order; duplicates are kept and removed
        /// later in getAllParentSelectors.
        /// </summary>
        private List<string> getAllSelectors() {
            List<string> result = new List<string>();
            if (!string.IsNullOrEmpty(MainCssXmlElement.StyleName)) {
                string[] selectors = MainCssXmlElement.StyleName.Split(',');
                for (int i = 0; i < selectors.Length; i++)
                    selectors[i] = selectors[i].Trim();
                result.AddRange(selectors);
            }
            foreach (CssXmlElement elm in MainCssXmlElement.GroupedElements) {
                if (!string.IsNullOrEmpty(elm.StyleName)) {
                    string[] selectors = elm.StyleName.Split(',');
                    for (int i = 0; i < selectors.Length; i++)
                        selectors[i] = selectors[i].Trim();
                    result.AddRange(selectors);
                }
            }
            return result;
        }

        /// <summary>
        /// Each selector is split on spaces, and each part is split again on dots, so "div.box"
        /// yields the pieces "div" and ".box". Prefixes built from the first n-1 pieces down to the
        /// first one are added once each, and the whole list is then reversed. For example,
        /// "div.box .title" gives the pieces div, .box and .title. The list is "div.box .title",
        /// "div .box", "div", and after reversing it becomes "div", "div .box", "div.box .title".
        /// </summary>
        private List<string> getAllParentSelectors(List<string> selectors, bool includeSelf) {
            Dictionary<string, bool> dict = new Dictionary<string, bool>();
            List<string> result = new List<string>();
            foreach (string selector in selectors) {
                if (includeSelf) {
                    if (!dict.ContainsKey(selector)) {
                        dict.Add(selector, true);
                        result.Add(selector);
                    }
                }
                string[] leafs = selector.Split(new char[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
                List<string> leafs2 = new List<string>();
                for (int i = 0; i < leafs.Length; i++) {
                    string leaf = leafs[i];
                    bool isClass = leaf.StartsWith(".");
                    string[] additionalLeafs = leaf.Split(new char[] { '.' }, System.StringSplitOptions.RemoveEmptyEntries);
                    leaf = string.Empty;
                    for (int j = 0; j < additionalLeafs.Length; j++) {
                        string leaf2 = additionalLeafs[j];
                        if (j > 0 || isClass)
                            leaf = ".";
                        else
                            leaf = string.Empty;
                        leaf += leaf2;
                        leafs2.Add(leaf);
                    }
                    leafs[i] = leaf;
                }
                for (int i = 0; i < leafs2.Count; i++) {
                    string newSelector = string.Empty;
                    for (int j = 0; j < (leafs2.Count - i - 1); j++) {
                        if (!string.IsNullOrEmpty(newSelector))
                            newSelector += " ";
                        newSelector += leafs2[j];
                    }
                    if (!string.IsNullOrEmpty(newSelector) && !dict.ContainsKey(newSelector)) {
                        dict.Add(newSelector, true);
                        result.Add(newSelector);
                    }
                }
            }
            // After reversing, the shorter ancestor selectors come before the selectors they are
            // prefixes of.
            result.Reverse();
            return result;
        }

        /// <summary>
        /// Lower-cases the selector and splits it on spaces, '&gt;' and '+'. Parts starting with
        /// '.' or '#' are skipped, and anything after '.' or ':' is dropped. The first tag that is
        /// "p" or starts with "h" is returned. For example, "div &gt; h2.title:hover" gives "h2",
        /// and a selector without such a tag gives an empty string.
        /// </summary>
        private string getTextTag(string styleName) {
            string sn = styleName.ToLower();
            string[] selectors = sn.Split(new char[] { ' ', '>', '+' });
            foreach (string longTag in selectors) {
                if (longTag.Length > 0 && longTag[0] != '.' && longTag[0] != '#') {
                    string[] tags = longTag.Split(new char[] { '.', ':' });
                    string tag = tags[0];
                    if (tag == "p" || tag.StartsWith("h"))
                        return tag;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Appends "name: value" and uses "; " as the separator, while an empty value leaves the
        /// text unchanged. For example, "color: red" with value "#fff" becomes "color: red; color:
        /// #fff".
        /// </summary>
        private string appendValue(string originalValue, string elementName, string value) {
            string result = originalValue;
            if (!string.IsNullOrEmpty(result) && !string.IsNullOrEmpty(value))
                result += "; ";
            if (!string.IsNullOrEmpty(value))
                result += elementName + ": " + value;
            return result;
        }

        /// <summary>
        /// Group editors supply their own CSS. Color editors write their fallback values before the
        /// main value, and every other editor writes one declaration. Each non-empty fragment ends
        /// with "; ". With selectors, a new block opens whenever StyleName differs from the
        /// previous editor's. For example, (.a color red), (.a width 10px) and (.b color blue) give
        /// ".a \t{ color: red; width: 10px; }\n.b \t{ color: blue; } \n".
        /// </summary>
        internal string getAllCss(bool withStyleNames, bool forPreview) {
            string result = string.Empty;
            string oldStyleName = string.Empty;
            foreach (ICssSettingsClientComponent ctrl in _cssControls) {
                string css = string.Empty;
                if (ctrl is ICssGroupSettingsClientComponent)
                    css = (ctrl as ICssGroupSettingsClientComponent).getAllCss(forPreview);
                else if (ctrl is ICssColorSettingComponent) {
                    if ((ctrl as ICssColorSettingComponent).FallBackValues != null) {
                        foreach (string fallBack in (ctrl as ICssColorSettingComponent).FallBackValues)
                            css = appendValue(css, ctrl.ElementName, fallBack);
                    }
                    css = appendValue(css, ctrl.ElementName, ctrl.Value);
                } else
                    css = appendValue(css, ctrl.ElementName, ctrl.Value);
                if (!string.IsNullOrEmpty(css))
                    css += "; ";
                if (withStyleNames) {
                    if (ctrl.StyleName != oldStyleName) {
                        if (!string.IsNullOrEmpty(result) && !string.IsNullOrEmpty(oldStyleName))
                            result += "}\n";
                        result += ctrl.StyleName + " \t{ ";
                        oldStyleName = ctrl.StyleName;
                    }
                    result += css;
                } else {
                    result += css;
                }
            }
            if (withStyleNames && !string.IsNullOrEmpty(oldStyleName))
                result += "} \n";
            return result;
        }

        /// <summary>
        /// Each editor saves itself, in creation order.
        /// </summary>
        internal void SaveData() {
            foreach (ICssSettingsClientComponent ctrl in _cssControls) {
                ctrl.SaveData();
            }
        }

        /// <summary>
        /// Each editor resets itself to its own default, in creation order.
        /// </summary>
        internal void SetDefaultValue() {
            foreach (ICssSettingsClientComponent ctrl in _cssControls) {
                ctrl.SetDefaultValue();
            }
        }

        /// <summary>
        /// Entries act as prefixes as well. isBoxProperty also matches any name that continues with
        /// "-", so "border-top-width" matches through "border".
        /// </summary>
        private static readonly string[] boxProperties = "background;background;margin;padding;border;transform;box-shadow;width;height;left;top;min-width;max-width;min-height;max-height".Split(';');
        /// <summary>
        /// Only exact names count, in any letter case, so "font-size" matches but "font" does not.
        /// </summary>
        private static readonly string[] textProperties = "color;font-size;font-family;font-style;font-weight;text-align;text-decoration".Split(';');

        internal bool getIsBoxProperty() {
            foreach (ICssSettingsClientComponent ctrl in _cssControls) {
                if (isBoxProperty(ctrl.ElementName))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Unlike the other checks, this comparison is case-sensitive.
        /// </summary>
        internal bool getIsBoxPadding() {
            foreach (ICssSettingsClientComponent ctrl in _cssControls) {
                if (ctrl.ElementName == "padding" || ctrl.ElementName.StartsWith("padding-"))
                    return true;
            }
            return false;
        }

        internal bool getIsBoxTransform() {
            foreach (ICssSettingsClientComponent ctrl in _cssControls) {
                if (isBoxTransform(ctrl.ElementName))
                    return true;
            }
            return false;
        }

        private bool isBoxProperty(string elementName) {
            string element = elementName.ToLower();
            foreach (string boxPropertyName in boxProperties) {
                if (boxPropertyName == element || element.StartsWith(boxPropertyName + "-"))
                    return true;
            }
            return false;
        }

        private bool isBoxTransform(string elementName) {
            string element = elementName.ToLower();
            return element == "transform";
        }

        internal bool getIsTextProperty() {
            foreach (ICssSettingsClientComponent ctrl in _cssControls) {
                if (isTextProperty(ctrl.ElementName))
                    return true;
            }
            return false;
        }

        private bool isTextProperty(string elementName) {
            int idx = System.Array.IndexOf(textProperties, elementName.ToLower());
            return (idx != -1);
        }

        /// <summary>
        /// Recolors the heading label of every editor from the parser's current element states.
        /// </summary>
        internal void UpdateSaveState() {
            foreach (CssClientComponentInstance inst in _cssComponents) {
                showChangeState(inst);
            }
        }

        #endregion ICssSettingsParentWindow Members

        /// <summary>
        /// Forwards to ParentWindow, which must be set.
        /// </summary>
        public void SelectParent() {
            ParentWindow.SelectParent();
        }

    }
}
