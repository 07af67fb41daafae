/*
 * Hosts the strips above a data grid: a search box, a fast-filter split button, a saved-filter
 * combo, first-character buttons and an optional date strip. It turns clicks, selections and
 * typing pauses into events for the host. The search box has two modes. In plain search,
 * OnSearchClick is raised on Enter or a button click. While a fast filter is checked, each edit
 * restarts a one-shot 1.5 s timer, and its tick raises OnFastFilterChanged. Typed values go into
 * per-mode history lists under lowercased keys, loaded and saved through the form placement
 * manager under the parent form's type name. Infrastructure must be assigned before char filters
 * are set, and PrepareGUI must run after the host subscribes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Text;
using Quaretix.InShop.Designer.GUI.Components.Properties;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Designer.Filters;

namespace Quaretix.InShop.Designer.GUI.Components
{
    /// <summary>
    /// Toolbar above a data grid. All actions are reported to the host through events; the control
    /// itself does no filtering.
    /// </summary>
    public class FilterToolbarControl : UserControl
    {
        /// <summary>
        /// Carries the new checked state of the saved-filter button, so a handler does not need to
        /// read ActivateFilterButtonState back.
        /// </summary>
        public delegate void DlgOnActivateFilterClicked(object sender, bool buttonState);

        /// <summary>
        /// Every event below is raised only behind a null check, so an event with no subscriber is
        /// skipped. The sender is the clicked item for refresh, edit grid, add filter, currency,
        /// rate and the two view buttons, and this control for the others.
        /// </summary>
        public event System.EventHandler OnGridRefreshClicked;
        public event System.EventHandler OnGridEditClicked;
        public event System.EventHandler OnGridMassReplaceClicked;
        public event System.EventHandler OnNewFilterClicked;
        public event System.EventHandler OnEditFilterClicked;
        public event System.EventHandler OnFastFilterEditClicked;
        public event System.EventHandler OnFastFilterDeleteClicked;
        public event System.EventHandler OnFirstCharChanged;
        public event System.EventHandler OnFilterDelete;
        /// <summary>
        /// Raised from tscFilters SelectedIndexChanged, so it can also fire when UpdateTexts or the
        /// Filters setter selects index 0 in code, not only when the user picks a filter.
        /// </summary>
        public event System.EventHandler OnFilterChanged;
        /// <summary>
        /// Raised by the timer tick, by setSearchMode, by a menu choice made while the box has
        /// text, and by toggling the split button. A handler reads FastFilter or ActiveFastFilter
        /// to get the result.
        /// </summary>
        public event System.EventHandler OnFastFilterChanged;
        public event System.EventHandler OnDateFilterChanged;
        /// <summary>
        /// The args are a SearchEventArgs holding the search text with trailing spaces removed.
        /// </summary>
        public event System.EventHandler OnSearchClick;
        public event System.EventHandler OnOverValuationClick;
        public event System.EventHandler OnCurrencyRateClick;
        public event System.EventHandler OnViewSortedClick;
        public event System.EventHandler OnViewChangedClick;
        /// <summary>
        /// Raised with a null sender from the AvailableCharFilters setter while no letter is
        /// selected. A handler may set SelectedCharFilter to choose the starting button.
        /// </summary>
        public event System.EventHandler OnLoadFirstChar;
        public event DlgOnActivateFilterClicked OnActivateFilterClicked;

        /// <summary>
        /// Only the Invoker property reads or writes this field. The status message in
        /// getFastFilter goes through infrastructure.InterModuleMethodInvoker instead.
        /// </summary>
        private Quaretix.InShop.Designer.Modules.InterModuleMethodInvoker invoker;
        /// <summary>
        /// Assigned only through FastFilters, which rebuilds the dropdown. The list is held by
        /// reference, so items added to it later appear only after another assignment or an
        /// UpdateFastFilters call.
        /// </summary>
        private List<FastFilter> _fastFilters;
        /// <summary>
        /// Caches the parent form's type name once getParentContext finds a non-empty one. It
        /// scopes every saved history.
        /// </summary>
        private string _parentContext;
        /// <summary>
        /// Stays Color.Empty until ActiveFilterColor is set. Until then an active filter is drawn
        /// in that empty colour, not in the designer's red.
        /// </summary>
        private Color _activeFilterColor;

        private DesignerInfrastructure infrastructure = null;
        /// <summary>
        /// A semicolon-terminated list in display order, for example "*;B;A;1;". It is rebuilt by
        /// the AvailableCharFilters setter.
        /// </summary>
        private string availableCharFilters = string.Empty;
        /// <summary>
        /// Holds the buttons in the same order as availableCharFilters. CreateCharButtons disposes
        /// and replaces them on each rebuild.
        /// </summary>
        private List<ToolStripButton> availableCharButtons = new List<ToolStripButton>();
        /// <summary>
        /// Holds one menu item per fast filter. They are disposed and recreated by
        /// UpdateFastFilters, so no reference to them may be kept across a rebuild.
        /// </summary>
        private List<ToolStripMenuItem> fastFilterButtons = new List<ToolStripMenuItem>();
        /// <summary>
        /// Empty means no letter is selected. Otherwise it holds the value last accepted by the
        /// SelectedCharFilter setter.
        /// </summary>
        private string selectedCharFilter = string.Empty;
        /// <summary>
        /// Starts true, but UpdateGUI runs only when ConstraintExists is assigned, so the toolbar
        /// shows its designer state until then.
        /// </summary>
        private bool constraintExists = true;
        private Timer fastFilterTimer = null;
        /// <summary>
        /// Keys are "search" and "fastfilter-" plus the lowercased filter name. Each value is the
        /// history shown in the search box for that mode.
        /// </summary>
        private Dictionary<string, StringHistoryList> historyLists = new Dictionary<string, StringHistoryList>();
        /// <summary>
        /// Gates the width change in tsSeparatorSearch_MouseMove. MouseUp sets it to false.
        /// </summary>
        private bool _searchResizing = false;
        /// <summary>
        /// The pointer x and the search box width, both captured on MouseDown on the separator.
        /// MouseMove measures from them.
        /// </summary>
        private int _originalX = 0;
        private int _originalWidth = 0;

        public FilterToolbarControl()
        {
            InitializeComponent();
            // The first-char strip stays hidden until CreateCharButtons creates buttons, so the
            // control starts exactly one toolbar high.
            tsFirstChars.Visible = false;
            this.Height = tsToolbar.Height;

            // A Windows Forms timer ticks on the UI thread, so the tick handler can touch the
            // controls directly.
            fastFilterTimer = new Timer();
            fastFilterTimer.Interval = 1500;
            fastFilterTimer.Enabled = false;
            fastFilterTimer.Tick += new EventHandler(fastFilterTimer_Tick);

            // The designer sets edtSearch.ContextMenuStrip to null, so the clear-history menu is
            // attached here.
            edtSearch.ContextMenuStrip = ctxMenuSearch;
            ctxMenuSearchItem1.Click += new EventHandler(ctxMenuSearchItem1_Click);
            ctxMenuFastFilterEdit.Click += new EventHandler(ctxMenuFastFilterEdit_Click);
            ctxMenuFastFilterDelete.Click += new EventHandler(ctxMenuFastFilterDelete_Click);
            // Opening runs each time before the menu shows, so the enabled state always matches
            // the filter selected at that moment.
            ctxMenuFastFilter.Opening += new System.ComponentModel.CancelEventHandler(ctxMenuFastFilter_Opening);

            this.tsDateToolbar.DateChanged += new EventHandler(tsDateToolbar_DateChanged);
            // The date strip starts hidden, so the Height set above, from tsToolbar alone, is
            // correct.
            this.tsDateToolbar.Visible = false;
        }

        /// <summary>
        /// The args name no filter. The host reads SelectedFastFilter to learn which one to delete.
        /// </summary>
        void ctxMenuFastFilterDelete_Click(object sender, EventArgs e)
        {
            if (OnFastFilterDeleteClicked != null)
                OnFastFilterDeleteClicked(this, e);
        }

        /// <summary>
        /// Built-in fast filters cannot be edited or deleted from the context menu.
        /// </summary>
        void ctxMenuFastFilter_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // In plain search mode the selected entry is tsSearchMenuItem, which carries no
            // FastFilter, so both items are disabled.
            ctxMenuFastFilterEdit.Enabled = SelectedFastFilter != null && !SelectedFastFilter.BuiltIn;
            ctxMenuFastFilterDelete.Enabled = SelectedFastFilter != null && !SelectedFastFilter.BuiltIn;
        }

        void ctxMenuFastFilterEdit_Click(object sender, EventArgs e)
        {
            if (OnFastFilterEditClicked != null)
                OnFastFilterEditClicked(this, e);
        }

        /// <summary>
        /// Date changes reach the host only while the date toolbar is visible.
        /// </summary>
        void tsDateToolbar_DateChanged(object sender, EventArgs e)
        {
            if (DateToolbarVisible)
            {
                if (this.OnDateFilterChanged != null)
                    this.OnDateFilterChanged(this, e);
            }
        }

        /// <summary>
        /// Clears the history of whichever mode is currently selected: plain search or the selected
        /// fast filter.
        /// </summary>
        void ctxMenuSearchItem1_Click(object sender, EventArgs e)
        {
            // The key is mixed case here, but getHistoryList lowercases it, so it finds the list
            // that loadHistoryLists stored under "fastfilter-" plus the lowercased name.
            string title = "search";
            FastFilter ff = getSelectedFastFilter();
            if (ff != null)
                title = "FastFilter-" + ff.Name;

            // The list is emptied in place. The empty list replaces the stored history at the next
            // saveHistoryLists.
            StringHistoryList hl = getHistoryList(title);
            hl.Clear();

            // Refills the box's items from the now empty list, so the dropdown shows nothing.
            assignHistoryList(title);
        }

        /// <summary>
        /// Histories are saved before the dictionary is cleared, because clearing first would
        /// persist empty lists. The save runs whether or not disposing is true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            saveHistoryLists();
            historyLists.Clear();

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Fires 1.5 s after the last keystroke or text change while a fast filter is active. This
        /// way the host re-filters once per typing pause, not per character.
        /// </summary>
        void fastFilterTimer_Tick(object sender, EventArgs e)
        {
            // The timer is one-shot; typing or a text change enables it again.
            fastFilterTimer.Enabled = false;

            // With no OnFastFilterChanged subscriber, nothing is recorded in the history either.
            if (isFastFilterActive() && OnFastFilterChanged != null)
            {
                FastFilter ff = getActiveFastFilter();
                // Unlike btnSearch_Click, the text is stored untrimmed, so "abc " and "abc" become
                // separate entries.
                if (ff != null && !string.IsNullOrEmpty(edtSearch.Text))
                    AddToHistory("FastFilter-"+ff.Name, edtSearch.Text);

                OnFastFilterChanged(this, new EventArgs());
            }

            // Reading FastFilter parses the text. On a FormatException this shows the status
            // message and tints the box, so the tick also gives format feedback.
            if (this.FastFilter != null)
                tsFastFilter.ForeColor = _activeFilterColor;
            else
                tsFastFilter.ForeColor = SystemColors.ControlText;
        }

        /// <summary>
        /// Read-only. The refresh button's enabled state is set only by the designer.
        /// </summary>
        public bool RefreshEnabled
        {
            get { return tsbRefresh.Enabled; }
        }

        /// <summary>
        /// Texts come from the language manager, either by numeric id or by control-relative key.
        /// </summary>
        private void UpdateTexts()
        {
            if (infrastructure != null)
            {
                // The date strip gets the same language manager before texts are read, so its own
                // labels can be localized.
                tsDateToolbar.LanguageManager = infrastructure.LanguageManager;

                // Histories are loaded here because this is the first point where infrastructure
                // is available. The parent may still be unset, so getParentContext can return an
                // empty name.
                loadHistoryLists();

                this.tsbRefresh.ToolTipText = infrastructure.LanguageManager.GetString(170);
                this.tsbEditGrid.ToolTipText = infrastructure.LanguageManager.GetString(171);

                this.tsbActivateFilter.ToolTipText = infrastructure.LanguageManager.GetString(172);
                this.btnDeleteFilter.ToolTipText = infrastructure.LanguageManager.GetString(189);
                // Puts the combo into the same placeholder state as the Filters setter with null:
                // one item, selected and disabled.
                this.tscFilters.Items.Clear();
                this.tscFilters.Items.Add(infrastructure.LanguageManager.GetString(174));
                this.tscFilters.SelectedIndex = 0;
                this.tscFilters.Enabled = false;
                this.tsbEditFilter.Enabled = false;
                this.tsbActivateFilter.Enabled = false;
                this.btnDeleteFilter.Enabled = false;

                // These keys are resolved relative to this control, unlike the numeric ids used
                // above.
                this.ctxMenuSearchItem1.Text = infrastructure.LanguageManager.GetString(this, "ctxMenuSearchItemClearHistory");
                this.ctxMenuFastFilterEdit.Text = infrastructure.LanguageManager.GetString(this, "ctxMenuFastFilterEdit");
                this.ctxMenuFastFilterDelete.Text = infrastructure.LanguageManager.GetString(this, "ctxMenuFastFilterDelete");

                this.btnMassReplace.Text = infrastructure.LanguageManager.GetString(2588);

                this.tsbEditFilter.ToolTipText = infrastructure.LanguageManager.GetString(175);
                this.tsbAddFilter.ToolTipText = infrastructure.LanguageManager.GetString(176);
                this.tslFilters.Text = infrastructure.LanguageManager.GetString(178);
                this.tslFirstCharLabel.Text = infrastructure.LanguageManager.GetString(177);

                this.btnMassReplace.Text = infrastructure.LanguageManager.GetString(2587);
                this.btnMassReplace.ToolTipText = infrastructure.LanguageManager.GetString(2587);
                // The chained assignment gives the rate button the same text as its tooltip.
                tsRate.Text = tsRate.ToolTipText = infrastructure.LanguageManager.GetString(2948);
                tsChangeCurrency.Text = infrastructure.LanguageManager.GetString(2150); // Změna měny
                tsChangeCurrency.ToolTipText = infrastructure.LanguageManager.GetString(2150);

                tsbViewUnSorted.Text = infrastructure.LanguageManager.GetString(2740);
                tsbViewUnSorted.ToolTipText = infrastructure.LanguageManager.GetString(2740);
                tsbViewChanged.Text = infrastructure.LanguageManager.GetString(this, "tsbViewChanged");
                tsbViewChanged.ToolTipText = infrastructure.LanguageManager.GetString(this, "tsbViewChanged.ToolTipText");
                // Forces a repaint so that the new texts show at once.
                this.Refresh();
            }
        }

        /// <summary>
        /// Assigning a non-null infrastructure localizes all texts, resets the saved-filter combo
        /// and reloads the histories.
        /// </summary>
        public DesignerInfrastructure Infrastructure
        {
            get { return infrastructure; }
            set
            {
                // Assigning null only clears the field. The texts already shown stay unchanged.
                infrastructure = value;
                if (value != null)
                    UpdateTexts();
            }
        }

        public Quaretix.InShop.Designer.Modules.InterModuleMethodInvoker Invoker
        {
            get { return invoker; }
            set { invoker = value;  }
        }

        /// <summary>
        /// Height is recomputed only when the date toolbar is shown, not when it is hidden.
        /// </summary>
        public bool DateToolbarVisible
        {
            get { return tsDateToolbar.Visible; }
            set {
                tsDateToolbar.Visible = value;
                if (value)
                {
                    this.Height = getHeight();
                }
            }
        }

        /// <summary>
        /// Exposes the inner date strip, so the host can configure its period settings directly.
        /// </summary>
        public DateToolbar DateToolbar
        {
            get { return tsDateToolbar; }
        }

        private void tsbRefresh_Click(object sender, EventArgs e)
        {
            if (OnGridRefreshClicked != null)
                OnGridRefreshClicked(sender, e);
        }

        private void tsbEditGrid_Click(object sender, EventArgs e)
        {
            if (OnGridEditClicked != null)
                OnGridEditClicked(sender, e);
        }

        private void tsbAddFilter_Click(object sender, EventArgs e)
        {
            if (OnNewFilterClicked != null)
                OnNewFilterClicked(sender, e);
        }

        public string AvailableCharFilters
        {
            get { return availableCharFilters; }
            set
            {
                // A null value is treated like an empty string, which removes all char buttons.
                if (value == null)
                    value = string.Empty;

                // Uppercases the entries and puts those starting with a letter first, then those
                // whose first character sorts below 'A' (digits and most punctuation), keeping the
                // incoming order within each group. Example: "b;1;a" becomes "B;A;1;" and then
                // "*;B;A;1;".
                string[] splittedValue = value.ToUpper().Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                StringBuilder text = new StringBuilder();
                StringBuilder digitsText = new StringBuilder();
                // RemoveEmptyEntries guarantees each item has at least one character, so item[0]
                // is in range. Entries are not deduplicated: "b;B" gives two "B" buttons.
                foreach (string item in splittedValue)
                    if (item[0] < 'A')
                        digitsText.Append(item + ";");
                    else
                        text.Append(item + ";");

                // Example: "b;1;a" splits into text "B;A;" and digitsText "1;", giving "B;A;1;".
                this.availableCharFilters = text.ToString() + digitsText.ToString();

                // A "*" entry is added at the front whenever the list is non-empty and lacks one.
                // This guarantees that a "*" button exists whenever any char button exists, which
                // the fallback in SelectedCharFilter depends on.
                if (this.availableCharFilters.IndexOf("*") == -1 && this.availableCharFilters.Length > 0)
                    this.availableCharFilters = "*;" + this.availableCharFilters;

                // Buttons are built before a selection is chosen, so the SelectedCharFilter call
                // below has buttons to check.
                CreateCharButtons();

                // When nothing is selected yet, the host first gets a chance to choose a selection
                // through OnLoadFirstChar. Only if it leaves the selection empty does the code
                // take the first character of the list, which is "*" whenever it was prepended.
                if (selectedCharFilter == string.Empty && this.availableCharFilters.Length > 1)
                {
                    if (OnLoadFirstChar != null)
                        this.OnLoadFirstChar(null, EventArgs.Empty);

                    // Only the first character is taken. With "AB;*;" this gives "A", which
                    // matches no button, so the setter below falls back to "*".
                    if (selectedCharFilter == string.Empty && this.availableCharFilters.Length > 1)
                        selectedCharFilter = availableCharFilters[0].ToString();
                }
                // Re-applying the selection through the property checks the matching new button.
                // If the old letter is no longer offered, the selection falls back to "*".
                SelectedCharFilter = selectedCharFilter;
            }
        }

        /// <summary>
        /// Rebuilds the first-char buttons from availableCharFilters and resizes the control so
        /// that every visible strip fits.
        /// </summary>
        private void CreateCharButtons()
        {
            // The old buttons are disposed before being replaced, which also removes them from
            // tsFirstChars.
            for (int i = availableCharButtons.Count - 1; i >= 0; i--)
                availableCharButtons[i].Dispose();
            // After disposal only the label and spacer from the designer remain in tsFirstChars.
            availableCharButtons.Clear();

            string[] charButtons = availableCharFilters.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string buttonText in charButtons)
            {
                ToolStripButton button = new ToolStripButton();
                button.Text = buttonText.ToString();

                // Needs a non-null infrastructure, because the tooltips come from the language
                // manager.
                if (buttonText != "*")
                    button.ToolTipText = string.Format(infrastructure.LanguageManager.GetString(181), button.Text);
                else
                    button.ToolTipText = infrastructure.LanguageManager.GetString(180);

                // New buttons show kostka_small_orange until the SelectedCharFilter setter runs.
                // That setter gives every button either kostka or kostka_red.
                button.Image = Resources.kostka_small_orange;
                button.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                button.Checked = false;
                button.Click += new EventHandler(CharButtonClick);

                // Index 2 places "*" right after the label and spacer that the designer puts at
                // the start of tsFirstChars.
                if (buttonText == "*" && tsFirstChars.Items.Count > 1)
                    tsFirstChars.Items.Insert(2, button);
                else
                    tsFirstChars.Items.Add(button);

                availableCharButtons.Add(button);
            }

            // The height is the main toolbar, plus the first-char strip when it has buttons, plus
            // the date toolbar when it is visible. Example: 25 + 25 + 25 = 75.
            int height = Height;
            if (availableCharButtons.Count > 0)
            {
                tsFirstChars.Visible = true;
                height = tsToolbar.Height + tsFirstChars.Height;
            }
            else
            {
                tsFirstChars.Visible = false;
                height = tsToolbar.Height;
            }

            if (DateToolbarVisible)
            {
                height += tsDateToolbar.Height;
            }

            // Changing Height here resizes the whole control, so a host layout that docks it
            // reflows.
            Height = height;
        }

        /// <summary>
        /// Uses the same height rule as the end of CreateCharButtons but does not change Height.
        /// </summary>
        private int getHeight()
        {
            // Only the DateToolbarVisible setter calls this, and only when the date strip is
            // shown.
            int height = Height;
            if (availableCharButtons.Count > 0)
            {
                height = tsToolbar.Height + tsFirstChars.Height;
            }
            else
            {
                height = tsToolbar.Height;
            }

            if (DateToolbarVisible)
            {
                height += tsDateToolbar.Height;
            }
            return height;
        }

        /// <summary>
        /// Rebuilds the fast filter dropdown. The current selection is kept when a filter with the
        /// same Filter.ID is still offered; otherwise the control returns to plain search mode.
        /// </summary>
        public void UpdateFastFilters()
        {
            // Captured before the rebuild, because tsFastFilter.Tag points at a menu item that is
            // disposed below.
            FastFilter currSelected = getSelectedFastFilter();

            // Histories are saved before the menu is rebuilt, because loadHistoryLists at the end
            // replaces them from storage.
            if (fastFilterButtons.Count > 0 && historyLists != null && historyLists.Count > 0)
            {
                // Saving is skipped when no fast filter items existed yet, so nothing is written
                // before the first load.
                saveHistoryLists();
            }

            // Stops at index 0 so that the designer's search item stays in the dropdown. Only
            // items tagged with a FastFilter are removed.
            for (int i = tsFastFilter.DropDownItems.Count - 1; i > 0; i--)
            {
                // Checks the tag, not the position, so only FastFilter entries are removed
                // whatever their order.
                ToolStripItem m = tsFastFilter.DropDownItems[i];
                if (m.Tag is FastFilter)
                    tsFastFilter.DropDownItems.RemoveAt(i);
            }
            
            // Vyčištění
            for (int i = fastFilterButtons.Count - 1; i >= 0; i--)
                fastFilterButtons[i].Dispose();
            fastFilterButtons.Clear();

            // Změna počtu počtu FastFilters
            bool menuUpdated = false;

            if (FastFilters != null)
            {
                foreach (FastFilter globalFilter in FastFilters)
                {
                    // The dropdown shows caption. The match below sets the split button to Name,
                    // while a later menu click shows the item's text.
                    ToolStripMenuItem menu = new ToolStripMenuItem(globalFilter.caption);
                    menu.Tag = globalFilter;
                    menu.Click += new EventHandler(tsFastFilterMenuItem_Click);
                    menu.Image = Resources.Filter2HS;
                    fastFilterButtons.Add(menu);
                    tsFastFilter.DropDownItems.Add(menu);

                    // Matching is by Filter.ID, so a new FastFilter object for the same filter
                    // keeps the selection. The checked state and image of the split button are
                    // left as they were.
                    if (currSelected != null && currSelected.Filter.ID == globalFilter.Filter.ID)
                    {
                        this.tsFastFilter.Text = globalFilter.Name;
                        this.edtSearch.ToolTipText = globalFilter.ToolTip;
                        // Points the split button at the new item, replacing the reference to the
                        // disposed one.
                        this.tsFastFilter.Tag = menu;
                        menuUpdated = true;
                    }
                }
            }

            if (!menuUpdated)
            {
                // setSearchMode raises OnFastFilterChanged, so the host re-filters whenever the
                // previous choice is no longer offered.
                setSearchMode();
            }


            // The split button is shown only when at least one fast filter exists besides the
            // search item. Otherwise the plain btnSearch button takes its place.
            bool menuVisible = tsFastFilter.DropDownItems.Count > 1;
            tsFastFilter.Visible = menuVisible;
            btnSearch.Visible = !menuVisible;

            // Replaces the in-memory lists from storage, including those just saved, and shows the
            // search history in the box.
            loadHistoryLists();
        }

        private void tscFilters_DropDown(object sender, EventArgs e)
        {
            // The combo is shown in the normal colour while its list is open.
            tscFilters.ForeColor = SystemColors.WindowText;
        }

        private void tscFilters_DropDownClosed(object sender, EventArgs e)
        {
            // On close the combo gets the active colour back if the saved filter is switched on.
            if (tsbActivateFilter.Checked)
                tscFilters.ForeColor = _activeFilterColor;
            else
                tscFilters.ForeColor = SystemColors.WindowText;
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            // Once the parent is set, getParentContext can find the form's type name. The
            // histories loaded earlier under an empty name are then replaced.
            if (this.Parent != null)
                loadHistoryLists();
        }

        private void CharButtonClick(object sender, EventArgs e)
        {
            // The selection is stored before the event, so a handler reading SelectedCharFilter
            // sees the new letter. Clicking the button that is already checked still raises the
            // event.
            SelectedCharFilter = ((ToolStripButton)sender).Text;
            if (OnFirstCharChanged != null)
                OnFirstCharChanged(this, new EventArgs());
        }

        public bool MassReplaceEnabled
        {
            // The designer hides btnMassReplace, so enabling it alone does not make it visible.
            get { return btnMassReplace.Enabled; }

            set { btnMassReplace.Enabled = value; }
        }


        /// <summary>
        /// Matches button text case-insensitively. A value with no matching button falls back to
        /// "*" when buttons exist, or to empty when there are none. Because "*" is always present
        /// when buttons exist, the recursive call matches and ends.
        /// </summary>
        public string SelectedCharFilter
        {
            get { return selectedCharFilter; }
            set
            {
                // Every button is visited, so all non-matching buttons are unchecked and duplicate
                // matches are all checked.
                bool success = false;
                foreach (ToolStripButton button in availableCharButtons)
                {
                    // The comparison ignores case, so "b" checks the "B" button.
                    if (String.Compare(button.Text, value, true) == 0)
                    {
                        success = true;
                        button.Checked = true;
                        // The checked button's ForeColor is set to red but is never reset on the
                        // other buttons.
                        button.ForeColor = Color.Red;
                        button.Image = Resources.kostka_red;
                    }
                    else
                    {
                        button.Checked = false;
                        button.Image = Resources.kostka;
                    }
                }

                if (success)
                    selectedCharFilter = value;
                else
                {
                    if (availableCharButtons.Count > 0)
                        SelectedCharFilter = "*";
                    else
                        selectedCharFilter = string.Empty;
                }
            }
        }

        /// <summary>
        /// Takes the first column of every row returned by the stored procedure as one char filter.
        /// Any failure, including a null infrastructure, leaves the control with no char filters
        /// instead of throwing.
        /// </summary>
        public void LoadCharsFromDB(string spName, params object[] parameters)
        {
            // This local shadows the field of the same name, so the field changes only through the
            // AvailableCharFilters setter.
            StringBuilder availableCharFilters = new StringBuilder();
            try
            {
                // The using block disposes the reader before the setter runs, so handlers of
                // OnLoadFirstChar can use the database again.
                using (SqlDataReader query = infrastructure.DbEngine.ExecuteReader(spName, parameters))
                    while (query.Read())
                        availableCharFilters.Append(query[0].ToString() + ";");
                AvailableCharFilters = availableCharFilters.ToString();
            }
            catch { AvailableCharFilters = string.Empty; }
        }

        private void tsbEditFilter_Click(object sender, EventArgs e)
        {
            if (OnEditFilterClicked != null)
                OnEditFilterClicked(this, e);
        }

        public ToolStrip ToolBar
        {
            // Exposes the main strip, which is also the sender of OnUpdateToolbar.
            get { return tsToolbar; }
        }

        private void tsDateToolbar_Resize(object sender, EventArgs e)
        {

        }

        #region Public (User can set or read)
        //******************************************************************************************
        //Filters
        public List<string> Filters
        {
            get
            {
                // Builds a new list from each item's ToString, so editing the returned list does
                // not change the combo.
                List<string> result = new List<string>();
                for (int i = 0; i <= tscFilters.Items.Count - 1; i++)
                    result.Add(tscFilters.Items[i].ToString());
                return result;
            }
            // A null list resets the combo to a single placeholder item and disables the filter
            // buttons. A non-empty list selects its first item and enables them. An empty list
            // leaves the buttons in their previous state.
            set
            {
                if (value == null)
                {
                    tscFilters.Items.Clear();
                    // This branch reads the language manager, so infrastructure must be assigned
                    // first.
                    tscFilters.Items.Add(infrastructure.LanguageManager.GetString(174));
                    tscFilters.SelectedIndex = 0;
                    tscFilters.Enabled = false;
                    tsbEditFilter.Enabled = false;
                    tsbActivateFilter.Enabled = false;
                    btnDeleteFilter.Enabled = false;
                }
                else
                {
                    // BeginUpdate and EndUpdate pause repainting during the refill. The finally
                    // block resumes it even if AddRange throws.
                    tscFilters.BeginUpdate();
                    try
                    {
                        tscFilters.Items.Clear();
                        tscFilters.Items.AddRange(value.ToArray());

                        if (tscFilters.Items.Count > 0)
                        {
                            // Selecting index 0 raises SelectedIndexChanged and with it
                            // OnFilterChanged.
                            tscFilters.SelectedIndex = 0;
                            tscFilters.Enabled = true;
                            tsbEditFilter.Enabled = true;
                            tsbActivateFilter.Enabled = true;
                            btnDeleteFilter.Enabled = true;
                        }
                    }
                    finally
                    {
                        tscFilters.EndUpdate();
                    }
                }
            }

        }
        //******************************************************************************************
        //PrepareGUI


        public void PrepareGUI()
        {
            // Call this only after the host has subscribed. A button whose event has no handler is
            // removed from the toolbar, and this method never adds it back.
            if(this.OnOverValuationClick != null)
                tsChangeCurrency.Visible = true;
            else
            {
                tsChangeCurrency.Visible = false;
                tsToolbar.Items.Remove(tsChangeCurrency);
            }
            
            if (this.OnCurrencyRateClick != null)
                tsRate.Visible = true;
            else
            {
                tsRate.Visible = false;
                tsToolbar.Items.Remove(tsRate);
            }
            // Repaints so that removed buttons leave no gap.
            this.Refresh();
        }
        /// <summary>
        /// tsbViewUnSorted - controls "Show unsorted items" button
        /// </summary>
        public bool ViewSortedButtonVisible
        {
            // The button is added to or removed from the toolbar itself, so a hidden button takes
            // no space.
            get { return tsbViewUnSorted.Visible; }
            set
            {
                tsbViewUnSorted.Visible = value;
                // ContainsKey checks the item's Name. A button added back goes to the end of the
                // toolbar, not to its designer position.
                if (value && !tsToolbar.Items.ContainsKey("tsbViewUnSorted"))
                    tsToolbar.Items.Add(tsbViewUnSorted);
                else if (!value && tsToolbar.Items.ContainsKey("tsbViewUnSorted"))
                {
                    tsToolbar.Items.Remove(tsbViewUnSorted);
                }
            }
        }

        /// <summary>
        /// tsbViewChanged - controls "Show changed items" button
        /// </summary>
        public bool ViewChangedButtonVisible
        {
            get { return tsbViewChanged.Visible; }
            set
            {
                tsbViewChanged.Visible = value;
                // Same add-or-remove rule as ViewSortedButtonVisible, so a re-shown button also
                // moves to the end.
                if (value && !tsToolbar.Items.ContainsKey("tsbViewChanged"))
                    tsToolbar.Items.Add(tsbViewChanged);
                else if (!value && tsToolbar.Items.ContainsKey("tsbViewChanged"))
                {
                    tsToolbar.Items.Remove(tsbViewChanged);
                }
                tsbViewChanged.Visible = value;
            }
        }

        /// <summary>
        /// tsbViewUnSorted - controls "Show unsorted items" button
        /// </summary>
        public bool ViewSortedButtonChecked
        {
            get { return tsbViewUnSorted.Checked; }
            set
            {
                // The designer sets CheckOnClick, so a user click also toggles this state before
                // OnViewSortedClick is raised.
                tsbViewUnSorted.Checked = value;
            }
        }

        /// <summary>
        /// tsbViewChanged - controls "Show changed items" button
        /// </summary>
        public bool ViewChangedButtonChecked
        {
            get { return tsbViewChanged.Checked; }
            set
            {
                // CheckOnClick is also set here, so user clicks change this state too.
                tsbViewChanged.Checked = value;
            }
        }

        /// <summary>
        /// Je aktivní filtrování podle data?
        /// </summary>
        public bool IsDateFilterActive
        {
            // Both conditions are needed: a date filter the strip itself marks active counts as
            // inactive while the strip is hidden.
            get { return (DateToolbarVisible && tsDateToolbar.IsFilterActive); }
        }

        /// <summary>
        /// Pokud je aktivní filtr na datum, pak vrací vybrané období.
        /// </summary>
        public Period SelectedPeriod
        {
            get
            {
                // Returns null when the strip is hidden or inactive, so a null result means no
                // date restriction.
                if (IsDateFilterActive)
                    return tsDateToolbar.Period;
                return null;
            }
        }

        public List<FastFilter> FastFilters
        {
            get { return _fastFilters; }
            set
            {
                // Every assignment rebuilds the dropdown and reloads the histories, even when the
                // same list is assigned again.
                _fastFilters = value;

                UpdateFastFilters();
            }
        }
        //********************************************************************************************
        //SelectedFilter
        public int SelectedFilter
        {
            // -1 means no filter is selected. Windows Forms throws ArgumentOutOfRangeException
            // from the setter for values below -1 or at or above Items.Count.
            get { return tscFilters.SelectedIndex; }
            set { tscFilters.SelectedIndex = value; }
        }
        //********************************************************************************************
        //FastFilter
        public Filter FastFilter
        {
            get
            { 
                // Passing true makes a text that cannot be parsed return null, with the tint and
                // status message, instead of throwing.
                return getFastFilter(true);
            }
        }

        public Image ActiveFilterIcon
        {
            get { return Resources.FilterOn; }
        }

        // aktuálně vybraný - null, pokud žádný
        public FastFilter SelectedFastFilter
        {
            get { return getSelectedFastFilter(); }

            // Selects the first dropdown entry whose tag is the same object or has the same
            // Filter.ID. Selecting it runs the same path as a user click. When nothing matches,
            // the selection is left unchanged.
            set
            {
                ToolStripMenuItem menu;
                // Every dropdown entry is a ToolStripMenuItem: the designer's search item plus
                // those created in UpdateFastFilters.
                foreach (Object item in tsFastFilter.DropDownItems)
                {
                    menu = (ToolStripMenuItem)item;
                    // The search item has a null Tag and is skipped, so it can never be selected
                    // through this setter.
                    if (menu.Tag != null && (menu.Tag == value || ((FastFilter)menu.Tag).Filter.ID == value.Filter.ID))
                    {
                        // The click path receives null args and passes them on to
                        // OnFastFilterChanged when the box has text.
                        tsFastFilterMenuItem_Click(menu, null);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Unlike getSelectedFastFilter, this returns null when the split button is unchecked,
        /// meaning a filter is chosen but switched off.
        /// </summary>
        private FastFilter getActiveFastFilter()
        {
            // The split button's Tag holds the chosen menu item, and that item's Tag holds the
            // FastFilter.
            ToolStripMenuItem menu = this.tsFastFilter.Tag as ToolStripMenuItem;
            if (menu == null)
                return null;
            if (!tsFastFilter.Checked)
                return null;
            
            return menu.Tag as FastFilter;
        }
        
        private FastFilter getSelectedFastFilter()
        {
            // In plain search mode the Tag is tsSearchMenuItem, whose own Tag is null, so the
            // result is null.
            ToolStripMenuItem menu = this.tsFastFilter.Tag as ToolStripMenuItem;
            if (menu == null)
                return null;

            return menu.Tag as FastFilter;
        }

        /// <summary>
        /// Returns null when no fast filter is checked or the search text is empty. When
        /// showFormatException is true, a text the filter cannot parse produces a status message
        /// and a tinted box instead of an exception. When it is false, the FormatException reaches
        /// the caller, which getIsFastFilterCorrect uses to test the text.
        /// </summary>
        private Filter getFastFilter(bool showFormatException)
        {
            try
            {
                FastFilter ff = getActiveFastFilter();
                if (ff == null)
                    return null;
                if (string.IsNullOrEmpty(edtSearch.Text))
                    return null;
                // Only trailing spaces are trimmed, so leading spaces reach getFilterForValue.
                return ff.getFilterForValue(edtSearch.Text.TrimEnd());
            }
            catch (FormatException)
            {
                if (showFormatException)
                {
                    // The message goes by GUID and method name through the inter-module invoker.
                    infrastructure.InterModuleMethodInvoker.InvokeModuleMethod(new Guid("{C24814E8-9D31-457d-9C64-5C9665ADB07E}"), "UpdateStatusLabelInfo",
                        infrastructure.LanguageManager.GetString("Normal", "FilterToolbarControl.FastFilter.InvalidValueFormat"));

                    // The tint stays until a menu choice, a button click, setSearchMode, or an
                    // edit made while a fast filter is active sets the background back to Window.
                    edtSearch.BackColor = Color.FromName("NavajoWhite");
                    return null;
                }
                else
                    throw;
            }
            catch (Exception)
            {
                throw;
            }
        }
        //********************************************************************************************
        //BtnDeleteFilter_Click
        //MassReplace
        //ActivateFilterButtonState
        private void btnDeleteFilter_Click(object sender, EventArgs e)
        {
            if (OnFilterDelete != null)
                OnFilterDelete(this, e);
        }

        /// <summary>
        /// Toggles the saved-filter state, swaps the icon and tooltip to match, and passes the new
        /// state to the host.
        /// </summary>
        private void tsbActivateFilter_Click(object sender, EventArgs e)
        {
            try
            {
                // The designer does not set CheckOnClick on this button, so the toggle is done
                // here. The change also runs tsbActivateFilter_CheckedChanged, which recolors the
                // combo.
                tsbActivateFilter.Checked = !tsbActivateFilter.Checked;
                if (tsbActivateFilter.Checked)
                {
                    tsbActivateFilter.ToolTipText = infrastructure.LanguageManager.GetString(173);
                    tsbActivateFilter.Image = Resources.FilterOn;
                }
                else
                {
                    tsbActivateFilter.ToolTipText = infrastructure.LanguageManager.GetString(172);
                    tsbActivateFilter.Image = Resources.FilterOff;
                }
                if (this.OnActivateFilterClicked != null)
                    this.OnActivateFilterClicked(this, tsbActivateFilter.Checked);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public bool ActivateFilterButtonState
        {
            get { return tsbActivateFilter.Checked; }
            // Setting the state from code changes only the combo colour, via CheckedChanged. The
            // icon and tooltip keep their old look, and no event is raised.
            set { tsbActivateFilter.Checked = value; }
        }
        //*********************************************************************************************
        //ConstraintExists
        public bool ConstraintExists
        {
            get { return constraintExists; }
            set
            {
                // Each assignment reapplies the visibility, even when the value is unchanged.
                constraintExists = value;
                UpdateGUI();
            }
        }
        /// <summary>
        /// OnUpdateToolbar - Someone (from outside) wants to know to do something
        /// </summary>
        public event System.EventHandler OnUpdateToolbar;

        /// <summary>
        /// UpdateGUI - perform update UI toolbar
        /// </summary>
        private void UpdateGUI()
        {
            // Shows or hides every toolbar item from the search separator to the end. The refresh,
            // edit and search items before the separator are not affected.
            int sepIndex = tsToolbar.Items.IndexOfKey("tsSeparatorSearch");
            // The range includes the separator itself. No key match returns -1 and leaves every
            // item as it is.
            if (sepIndex > -1)
                for (int i = sepIndex; i <= tsToolbar.Items.Count - 1; i++)
                    tsToolbar.Items[i].Visible = constraintExists;
            // The sender is the inner tsToolbar, not this control.
            if (this.OnUpdateToolbar != null)
                OnUpdateToolbar(this.tsToolbar, EventArgs.Empty);
        }

        private void tscFilters_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (OnFilterChanged != null)
                OnFilterChanged(this, e);
        }

        private void btnMassReplace_Click(object sender, EventArgs e)
        {
            if (OnGridMassReplaceClicked != null)
                OnGridMassReplaceClicked(this, e);
        }
        #endregion

        #region Private
        /// <summary>
        /// SearchText holds the trimmed text at the moment of the search.
        /// </summary>
        public class SearchEventArgs : EventArgs {
            public string SearchText;
        };
        /// <summary>
        /// Blank text, including text made only of trailing spaces, neither raises the event nor
        /// enters the history. A search is also recorded only when a handler is attached.
        /// </summary>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            if (OnSearchClick != null)
            {
                SearchEventArgs eArgs = new SearchEventArgs();
                // Only trailing spaces are removed. Text made only of spaces becomes empty and is
                // dropped below.
                eArgs.SearchText = edtSearch.Text.TrimEnd();
                if (eArgs.SearchText != string.Empty)
                {
                    OnSearchClick(this, eArgs);
                    // The history entry is added after the event, so an exception from a handler
                    // leaves the history unchanged.
                    AddToHistory("search", eArgs.SearchText);
                }
            }
        }

        /// <summary>
        /// History keys are lowercased in every access, so "FastFilter-X" and "fastfilter-x" name
        /// the same list. The dropdown shows at most the first 50 entries.
        /// </summary>
        private void AddToHistory(string listName, string value)
        {
            // Lowercasing here is repeated inside getHistoryList, so callers may pass any case.
            StringHistoryList historyList = getHistoryList(listName.ToLower());

            historyList.Add(value);

            // Replacing the combo items resets the caret and selection, so both are saved and
            // restored around the refill.
            int selStart = edtSearch.SelectionStart;
            int selLen = edtSearch.SelectionLength;
            edtSearch.Items.Clear();
            // Navrátit zpátky
            edtSearch.Items.AddRange(historyList.First(50).ToArray());
            edtSearch.SelectionStart = selStart;
            edtSearch.SelectionLength = selLen;
        }

        private StringHistoryList getHistoryList(string listName)
        {
            // získání seznamu
            StringHistoryList list = null;
            // The first request for a name creates and stores an empty list, so callers never get
            // null.
            if (historyLists.ContainsKey(listName.ToLower()))
            {
                list = historyLists[listName.ToLower()];
            }
            else
            {
                list = new StringHistoryList();
                historyLists.Add(listName.ToLower(), list);
            }
            return list;
        }

        private void assignHistoryList(string listName)
        {
            StringHistoryList list = getHistoryList(listName.ToLower());

            // Unlike AddToHistory, this shows the whole list with no cap of 50, and it does not
            // keep the caret or selection.
            edtSearch.Items.Clear();
            edtSearch.Items.AddRange(list.ToArray());
            // With SuggestAppend set in the designer, typing completes from these history items.
            edtSearch.AutoCompleteSource = AutoCompleteSource.ListItems;
        }

        /// <summary>
        /// The parent form's type name is cached after the first non-empty lookup. An empty name is
        /// not cached, so the lookup is retried on later calls.
        /// </summary>
        private string getParentContext()
        {
            if (!string.IsNullOrEmpty(_parentContext))
                return _parentContext;

            string parentName = string.Empty;
            // Returns null here, not an empty string, when infrastructure is missing.
            if (infrastructure == null)
                return null;

            // A null parent leaves parentName empty. The empty name is stored but not treated as
            // cached on the next call.
            Control parent = infrastructure.FormPlacementManager.getParent(this);
            if (parent != null)
                parentName = parent.GetType().Name;
            _parentContext = parentName;

            return parentName;
        }

        /// <summary>
        /// Replaces the in-memory histories with the stored ones, keyed per parent form type. This
        /// runs on every Infrastructure assignment, parent change and fast filter rebuild, so any
        /// unsaved entries are overwritten.
        /// </summary>
        private void loadHistoryLists()
        {
            if (infrastructure == null)
                return;

            string parentName = getParentContext();

            StringHistoryList searchList = new StringHistoryList(infrastructure.FormPlacementManager.loadProperty(this, parentName, "SearchHistory"));
            historyLists["search"] = searchList;
            // The box shows the search history after every load, even while a fast filter is
            // chosen.
            assignHistoryList("search");

            if (FastFilters != null)
            {
                foreach (FastFilter ff in FastFilters)
                {
                    searchList = new StringHistoryList(infrastructure.FormPlacementManager.loadProperty(this, parentName, "FastFilter-" + ff.Name));
                    // The storage key keeps the name's case, while the dictionary key is
                    // lowercased. Filters whose names differ only in case therefore share one
                    // in-memory list.
                    historyLists["fastfilter-" + ff.Name.ToLower()] = searchList;
                }
            }
        }

        /// <summary>
        /// Persists the search history under "SearchHistory" and each fast filter's history under
        /// "FastFilter-" plus its name, scoped to the parent form type.
        /// </summary>
        private void saveHistoryLists()
        {
            if (infrastructure == null || infrastructure.FormPlacementManager == null)
                return;

            // getHistoryList creates an empty list when none exists, so an empty string is saved
            // rather than skipped.
            StringHistoryList hl = getHistoryList("search");
            string data = hl.serialize();

            string parentName = getParentContext();

            infrastructure.FormPlacementManager.saveProperty(this, parentName, "SearchHistory", data);

            if (FastFilters != null)
            {
                foreach (FastFilter ff in FastFilters)
                {
                    // A fast filter whose history was never loaded gets an empty list here, which
                    // overwrites its stored property.
                    hl = getHistoryList("FastFilter-" + ff.Name);
                    data = hl.serialize();
                    infrastructure.FormPlacementManager.saveProperty(this, parentName, "FastFilter-" + ff.Name, data);
                }

            }
        }

        /// <summary>
        /// While a fast filter is active, Enter is ignored here and the timer applies the filter
        /// instead.
        /// </summary>
        private void edtSearch_KeyDown(object sender, KeyEventArgs e)
        {
            // edtSearch1 uses this handler too. Enter only searches in plain mode, going through
            // btnSearch_Click.
            if (e.KeyCode == Keys.Return && !isFastFilterActive())
                btnSearch_Click(sender, EventArgs.Empty);
        }

        /// <summary>
        /// Focusing the search box also switches a chosen fast filter back to plain search.
        /// </summary>
        public void FocusSearch()
        {
            edtSearch.Focus();
            // Tag holds a menu item. Only an entry carrying a FastFilter switches the mode back.
            if (tsFastFilter.Visible && tsFastFilter.Tag != null && tsFastFilter.Tag is ToolStripMenuItem)
            {
                ToolStripMenuItem menu = tsFastFilter.Tag as ToolStripMenuItem;
                if (menu.Tag is FastFilter)
                {
                    // setSearchMode raises OnFastFilterChanged, so the host drops the fast filter
                    // as the box takes focus.
                    tsSearchMenuItem_Click(this.tsSearchMenuItem, new EventArgs());
                }
            }
        }

        public void DoSearch()
        {
            // Applies the same rules as a button click, such as trimming and skipping blank text,
            // whatever the fast-filter state.
            btnSearch_Click(this, EventArgs.Empty);
        }

        private void tsChangeCurrency_Click(object sender, EventArgs e)
        {
            if (OnOverValuationClick != null)
                OnOverValuationClick(sender, e);
        }

        private void tsbViewUnSorted_Click(object sender, EventArgs e)
        {
            if (OnViewSortedClick != null)
                OnViewSortedClick(sender, e);
        }

        private void tsToolbar_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

        }

        private void tsRate_Click(object sender, EventArgs e)
        {
            if (OnCurrencyRateClick != null)
                OnCurrencyRateClick(sender, e);
        }

        /// <summary>
        /// Choosing the search entry in the dropdown always resets to plain search.
        /// </summary>
        private void tsSearchMenuItem_Click(object sender, EventArgs e)
        {
            setSearchMode();
        }

        /// <summary>
        /// Returns to plain search: unchecks the split button, shows the search history and
        /// notifies the host, so any fast filter stops applying.
        /// </summary>
        private void setSearchMode()
        {
            edtSearch.BackColor = SystemColors.Window;
            if (infrastructure != null && infrastructure.LanguageManager != null)
                edtSearch.ToolTipText = infrastructure.LanguageManager.GetString(this, "edtSearch.ToolTipText");

            tsFastFilter.Text = tsSearchMenuItem.Text;
            // tsSearchMenuItem carries no FastFilter, so after this isFastFilterActive returns
            // false and typing no longer starts the timer.
            tsFastFilter.Tag = tsSearchMenuItem;
            tsFastFilter.Checked = false;
            tsFastFilter.Image = tsSearchMenuItem.Image;

            assignHistoryList("search");
            tsFastFilter.ForeColor = SystemColors.ControlText;
            // Raised every time, even when the control is already in search mode.
            if (OnFastFilterChanged != null)
                OnFastFilterChanged(this, EventArgs.Empty);
        }

        private void tsFastFilterMenuItem_Click(object sender, EventArgs e)
        {
            FastFilter ff;

            edtSearch.BackColor = SystemColors.Window;
            // The sender must be a ToolStripMenuItem. SelectedFastFilter passes the menu item, and
            // user clicks come from the dropdown.
            tsFastFilter.Text = (sender as ToolStripMenuItem).Text;
            tsFastFilter.Tag = sender;
            tsFastFilter.Image = (sender as ToolStripMenuItem).Image;
            // Checked is set before the text is tested below. Without it getActiveFastFilter
            // returns null and any text would pass.
            tsFastFilter.Checked = true;
            this.tsFastFilter.Image = Resources.FilterOn;

            // The edit and delete context menu is attached to the split button on each fast-filter
            // choice.
            this.tsFastFilter.ContextMenuStrip = ctxMenuFastFilter;

            ff = getSelectedFastFilter();
            if (ff != null)
            {
                assignHistoryList("FastFilter-" + ff.Name);
                this.edtSearch.ToolTipText = ff.ToolTip;
            }
            // Existing text is kept only if it parses for the newly chosen filter. Only then is it
            // added to that filter's history.
            if (!string.IsNullOrEmpty(edtSearch.Text))
            {
                // Tests the current text against the newly chosen filter without showing the
                // format message.
                bool fastFilterCorrect = getIsFastFilterCorrect();
                if (!fastFilterCorrect)
                    edtSearch.Text = string.Empty;
                else
                {
                    if (ff != null)
                        AddToHistory("FastFilter-" + ff.Name, edtSearch.Text);
                }

                // No event is raised here when the box was empty.
                if (OnFastFilterChanged != null)
                    OnFastFilterChanged(this, e);
            }
            if (this.FastFilter != null)
                tsFastFilter.ForeColor = _activeFilterColor;
            else
                tsFastFilter.ForeColor = SystemColors.ControlText;
            // Focus goes back to the box so the user can type the filter value at once.
            edtSearch.Focus();
        }

        /// <summary>
        /// Any exception counts as an incorrect value. Because of that, the caller clears the
        /// search text instead of propagating the error.
        /// </summary>
        private bool getIsFastFilterCorrect()
        {
            try
            {
                // Empty text or no active filter returns null without parsing and counts as
                // correct.
                Filter test = getFastFilter(false);
                return true;
            }
            catch (FormatException)
            {
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// True only when the chosen entry carries a FastFilter and the split button is checked. In
        /// plain search mode the result is always false.
        /// </summary>
        private bool isFastFilterActive()
        {
            ToolStripMenuItem menu;
            // The is-check also rejects a Tag of another type, which then gives false.
            if (tsFastFilter.Tag != null && tsFastFilter.Tag is ToolStripMenuItem)
            {
                menu = tsFastFilter.Tag as ToolStripMenuItem;
                if (menu.Tag is FastFilter)
                {
                    return tsFastFilter.Checked;
                }
            }
            return false;
        }
        /// <summary>
        /// When a fast filter is chosen, clicking the button part toggles it on or off. In search
        /// mode the same click runs a search.
        /// </summary>
        private void tsFastFilter_ButtonClick(object sender, EventArgs e)
        {
            edtSearch.BackColor = SystemColors.Window;
            ToolStripMenuItem menu;
            if (tsFastFilter.Tag != null && tsFastFilter.Tag is ToolStripMenuItem)
            {
                menu = tsFastFilter.Tag as ToolStripMenuItem;
                if (menu.Tag is FastFilter)
                {
                    // Toggling raises OnFastFilterChanged in both directions. Unchecking leaves
                    // the text in the box but makes FastFilter return null.
                    tsFastFilter.Checked = !tsFastFilter.Checked;
                    if (tsFastFilter.Checked)
                    {
                        tsFastFilter.Image = Resources.FilterOn;
                    }
                    else
                        tsFastFilter.Image = Resources.Filter2HS;

                    if (OnFastFilterChanged != null)
                        OnFastFilterChanged(this, e);
                }
                else
                {
                    // When plain search is chosen, the button part runs btnSearch_Click.
                    if (menu == tsSearchMenuItem)
                    {
                        btnSearch_Click(sender, e);
                    }
                }
            }
            // FastFilter parses the text, so an unparsable value tints the box and leaves the
            // normal colour.
            if (this.FastFilter != null)
                tsFastFilter.ForeColor = _activeFilterColor;
            else
                tsFastFilter.ForeColor = SystemColors.ControlText;
        }

        /// <summary>
        /// Typing while no fast filter is active leaves the timer off, so plain search runs only on
        /// Enter or on a button click.
        /// </summary>
        private void edtSearch_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Disabling first means the timer is off in plain mode and restarts its full interval
            // in fast-filter mode. KeyPress fires before TextChanged, and both restart it.
            fastFilterTimer.Enabled = false;
            if (isFastFilterActive())
            {
                edtSearch.BackColor = SystemColors.Window;
                fastFilterTimer.Enabled = true;
            }
        }

        public Color ActiveFilterColor
        {
            get { return _activeFilterColor; }
            // The colour is also passed to the date strip, so both strips mark active filters
            // alike.
            set { _activeFilterColor = value;  this.tsDateToolbar.ActiveFilterColor = _activeFilterColor; }
        }


        private void edtSearch_Enter(object sender, EventArgs e)
        {
            // Selecting all text on focus lets the next keystroke replace the old value.
            edtSearch.SelectAll();
        }

        private void tsbActivateFilter_CheckedChanged(object sender, EventArgs e)
        {
            // This is the only place the combo takes the active colour when the state changes,
            // whether by click or through ActivateFilterButtonState.
            if (tsbActivateFilter.Checked)
                tscFilters.ForeColor = _activeFilterColor;
            else
                tscFilters.ForeColor = SystemColors.WindowText;
        }

        /// <summary>
        /// Disabling and re-enabling the timer restarts its interval, so each change pushes the
        /// tick another 1.5 s out.
        /// </summary>
        private void edtSearch_TextChanged(object sender, EventArgs e)
        {
            if (isFastFilterActive())
            {
                edtSearch.BackColor = SystemColors.Window;
                fastFilterTimer.Enabled = false;
                fastFilterTimer.Enabled = true;
            }
        }

        /// <summary>
        /// Nastaví text v comboboxu filtrů. Je to z důvodu označení nového filtru
        /// </summary>
        public void SetFilterName(int index, string name)
        {
            // Index 1 and any out-of-range index are ignored and leave the combo unchanged.
            if (index == 1 || tscFilters.Items.Count == 0)
                return;

            if (index >= tscFilters.Items.Count)
                return;

            // Replaces the item in place. No other item moves, and no new item is added.
            tscFilters.Items[index] = name;
        }

        private void edtSearch_Leave(object sender, EventArgs e)
        {
        }

        private void edtSearch_TextUpdate(object sender, EventArgs e)
        {
        }

        private void tsbViewChanged_Click(object sender, EventArgs e)
        {
            if (OnViewChangedClick != null)
                OnViewChangedClick(sender, e);
        }

        private void tsSeparatorSearch_MouseDown(object sender, MouseEventArgs e)
        {
            // e.X is relative to the separator. The width is captured so that MouseMove measures
            // from the box's width at the press.
            this._originalX = e.X;
            this._originalWidth = edtSearch.Width;
        }

        private void tsSeparatorSearch_MouseUp(object sender, MouseEventArgs e)
        {
            // Releasing the mouse ends any resize in progress.
            _searchResizing = false;
        }

        private void tsSeparatorSearch_MouseLeave(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Width follows the pointer offset from the mouse-down position. Example: pressed at x=3
        /// and moved to x=23 gives a width of 140 + 20 = 160. Moves of 1 px or less are ignored.
        /// </summary>
        private void tsSeparatorSearch_MouseMove(object sender, MouseEventArgs e)
        {
            if (_searchResizing)
            {
                int delta = e.X - this._originalX;
                if (Math.Abs(delta) > 1)
                {
                    this.edtSearch.Width = _originalWidth + delta;
                    // The hidden edtSearch1 gets the same width, so the two boxes stay equal.
                    this.edtSearch1.Width = _originalWidth + delta;
                }
            }
        }

        /// <summary>
        /// The getter returns the filter only while it is checked, but the setter selects through
        /// the click path, which also checks it. Assigning a filter therefore always switches it
        /// on.
        /// </summary>
        public FastFilter ActiveFastFilter
        {
            get { return getActiveFastFilter(); }
            // A filter that is not in the dropdown leaves the selection unchanged.
            set { this.SelectedFastFilter = value; }
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Owns the two context menus, which Dispose releases when disposing is true.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Item order matters. UpdateGUI toggles everything from tsSeparatorSearch onward, and
        /// CreateCharButtons inserts "*" at index 2 of tsFirstChars, after the label and spacer.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tsToolbar = new System.Windows.Forms.ToolStrip();
            this.tsbRefresh = new System.Windows.Forms.ToolStripButton();
            this.tsbEditGrid = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.edtSearch1 = new System.Windows.Forms.ToolStripTextBox();
            this.edtSearch = new PKToolStripComboBox();
            this.tsFastFilter = new PKToolStripSplitButton();
            this.tsSearchMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.btnSearch = new System.Windows.Forms.ToolStripButton();
            this.tsSeparatorSearch = new System.Windows.Forms.ToolStripSeparator();
            this.tsChangeCurrency = new System.Windows.Forms.ToolStripButton();
            this.tsRate = new System.Windows.Forms.ToolStripButton();
            this.btnMassReplace = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tslFilters = new System.Windows.Forms.ToolStripLabel();
            this.tscFilters = new System.Windows.Forms.ToolStripComboBox();
            this.tsbActivateFilter = new System.Windows.Forms.ToolStripButton();
            this.tsbEditFilter = new System.Windows.Forms.ToolStripButton();
            this.btnDeleteFilter = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbAddFilter = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbViewUnSorted = new System.Windows.Forms.ToolStripButton();
            this.tslFirstCharFilter = new System.Windows.Forms.ToolStripLabel();
            this.tsbViewChanged = new System.Windows.Forms.ToolStripButton();
            this.tsFirstChars = new System.Windows.Forms.ToolStrip();
            this.tslFirstCharLabel = new System.Windows.Forms.ToolStripLabel();
            this.tslSpacer = new System.Windows.Forms.ToolStripLabel();
            this.ctxMenuSearch = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ctxMenuSearchItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxMenuFastFilter = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ctxMenuFastFilterEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxMenuFastFilterDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.tsDateToolbar = new DateToolbar();
            this.tsToolbar.SuspendLayout();
            this.tsFirstChars.SuspendLayout();
            this.ctxMenuSearch.SuspendLayout();
            this.ctxMenuFastFilter.SuspendLayout();
            this.SuspendLayout();
            // 
            // tsToolbar
            // 
            this.tsToolbar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsToolbar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbRefresh,
            this.tsbEditGrid,
            this.toolStripSeparator4,
            this.edtSearch1,
            this.edtSearch,
            this.tsFastFilter,
            this.btnSearch,
            this.tsSeparatorSearch,
            this.tsChangeCurrency,
            this.tsRate,
            this.btnMassReplace,
            this.toolStripSeparator1,
            this.tslFilters,
            this.tscFilters,
            this.tsbActivateFilter,
            this.tsbEditFilter,
            this.btnDeleteFilter,
            this.toolStripSeparator2,
            this.tsbAddFilter,
            this.toolStripSeparator5,
            this.tsbViewUnSorted,
            this.tslFirstCharFilter,
            this.tsbViewChanged});
            this.tsToolbar.Location = new System.Drawing.Point(0, 0);
            this.tsToolbar.Name = "tsToolbar";
            this.tsToolbar.Size = new System.Drawing.Size(771, 25);
            this.tsToolbar.TabIndex = 3;
            this.tsToolbar.Text = "toolStrip1";
            this.tsToolbar.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.tsToolbar_ItemClicked);
            // 
            // tsbRefresh
            // 
            this.tsbRefresh.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbRefresh.Image = Resources.tsbRefresh;
            this.tsbRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbRefresh.Name = "tsbRefresh";
            this.tsbRefresh.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.tsbRefresh.Size = new System.Drawing.Size(23, 22);
            this.tsbRefresh.Text = "toolStripButton11";
            this.tsbRefresh.Click += new System.EventHandler(this.tsbRefresh_Click);
            // 
            // tsbEditGrid
            // 
            this.tsbEditGrid.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbEditGrid.Image = Resources.tsbEditGrid;
            this.tsbEditGrid.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbEditGrid.Name = "tsbEditGrid";
            this.tsbEditGrid.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.tsbEditGrid.Size = new System.Drawing.Size(23, 22);
            this.tsbEditGrid.Text = "toolStripButton11";
            this.tsbEditGrid.Click += new System.EventHandler(this.tsbEditGrid_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
            // 
            // edtSearch1
            // 
            this.edtSearch1.AutoSize = false;
            this.edtSearch1.BackColor = System.Drawing.SystemColors.Window;
            this.edtSearch1.Name = "edtSearch1";
            this.edtSearch1.Size = new System.Drawing.Size(80, 25);
            this.edtSearch1.Visible = false;
            this.edtSearch1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.edtSearch_KeyDown);
            this.edtSearch1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.edtSearch_KeyPress);
            // 
            // edtSearch
            // 
            this.edtSearch.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.edtSearch.AutoSize = false;
            this.edtSearch.ContextMenuStrip = null;
            this.edtSearch.Name = "edtSearch";
            this.edtSearch.Size = new System.Drawing.Size(140, 23);
            this.edtSearch.TextUpdate += new System.EventHandler(this.edtSearch_TextUpdate);
            this.edtSearch.Enter += new System.EventHandler(this.edtSearch_Enter);
            this.edtSearch.Leave += new System.EventHandler(this.edtSearch_Leave);
            this.edtSearch.KeyDown += new System.Windows.Forms.KeyEventHandler(this.edtSearch_KeyDown);
            this.edtSearch.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.edtSearch_KeyPress);
            this.edtSearch.TextChanged += new System.EventHandler(this.edtSearch_TextChanged);
            // 
            // tsFastFilter
            // 
            this.tsFastFilter.Checked = false;
            this.tsFastFilter.ContextMenuStrip = this.ctxMenuFastFilter;
            this.tsFastFilter.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsSearchMenuItem});
            this.tsFastFilter.Image = Resources.search_glyph;
            this.tsFastFilter.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsFastFilter.Name = "tsFastFilter";
            this.tsFastFilter.Size = new System.Drawing.Size(74, 22);
            this.tsFastFilter.Text = "Hledat";
            this.tsFastFilter.ButtonClick += new System.EventHandler(this.tsFastFilter_ButtonClick);
            // 
            // tsSearchMenuItem
            // 
            this.tsSearchMenuItem.Image = Resources.search_glyph;
            this.tsSearchMenuItem.Name = "tsSearchMenuItem";
            this.tsSearchMenuItem.Size = new System.Drawing.Size(152, 22);
            this.tsSearchMenuItem.Text = "Hledat";
            this.tsSearchMenuItem.Click += new System.EventHandler(this.tsSearchMenuItem_Click);
            // 
            // btnSearch
            // 
            this.btnSearch.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnSearch.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(46, 22);
            this.btnSearch.Text = "Hledat";
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // tsSeparatorSearch
            // 
            this.tsSeparatorSearch.Name = "tsSeparatorSearch";
            this.tsSeparatorSearch.Size = new System.Drawing.Size(6, 25);
            this.tsSeparatorSearch.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tsSeparatorSearch_MouseDown);
            this.tsSeparatorSearch.MouseLeave += new System.EventHandler(this.tsSeparatorSearch_MouseLeave);
            this.tsSeparatorSearch.MouseMove += new System.Windows.Forms.MouseEventHandler(this.tsSeparatorSearch_MouseMove);
            this.tsSeparatorSearch.MouseUp += new System.Windows.Forms.MouseEventHandler(this.tsSeparatorSearch_MouseUp);
            // 
            // tsChangeCurrency
            // 
            this.tsChangeCurrency.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsChangeCurrency.Image = Resources.tsChangeCurrency;
            this.tsChangeCurrency.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsChangeCurrency.Name = "tsChangeCurrency";
            this.tsChangeCurrency.Size = new System.Drawing.Size(23, 22);
            this.tsChangeCurrency.Text = "toolStripButton1";
            this.tsChangeCurrency.Visible = false;
            this.tsChangeCurrency.Click += new System.EventHandler(this.tsChangeCurrency_Click);
            // 
            // tsRate
            // 
            this.tsRate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsRate.Image = Resources.tsRate;
            this.tsRate.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsRate.Name = "tsRate";
            this.tsRate.Size = new System.Drawing.Size(23, 22);
            this.tsRate.Text = "toolStripButton1";
            this.tsRate.Visible = false;
            this.tsRate.Click += new System.EventHandler(this.tsRate_Click);
            // 
            // btnMassReplace
            // 
            this.btnMassReplace.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnMassReplace.Enabled = false;
            this.btnMassReplace.Image = Resources.btnMassReplace;
            this.btnMassReplace.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnMassReplace.Name = "btnMassReplace";
            this.btnMassReplace.Size = new System.Drawing.Size(23, 22);
            this.btnMassReplace.ToolTipText = "V této verzi není tato funkce dostupná";
            this.btnMassReplace.Visible = false;
            this.btnMassReplace.Click += new System.EventHandler(this.btnMassReplace_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // tslFilters
            // 
            this.tslFilters.Name = "tslFilters";
            this.tslFilters.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.tslFilters.Padding = new System.Windows.Forms.Padding(10, 0, 5, 0);
            this.tslFilters.Size = new System.Drawing.Size(48, 22);
            this.tslFilters.Text = "Filtry";
            // 
            // tscFilters
            // 
            this.tscFilters.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tscFilters.Name = "tscFilters";
            this.tscFilters.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.tscFilters.Size = new System.Drawing.Size(200, 25);
            this.tscFilters.DropDown += new System.EventHandler(this.tscFilters_DropDown);
            this.tscFilters.DropDownClosed += new System.EventHandler(this.tscFilters_DropDownClosed);
            this.tscFilters.SelectedIndexChanged += new System.EventHandler(this.tscFilters_SelectedIndexChanged);
            // 
            // tsbActivateFilter
            // 
            this.tsbActivateFilter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbActivateFilter.Image = Resources.FilterOff;
            this.tsbActivateFilter.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbActivateFilter.Name = "tsbActivateFilter";
            this.tsbActivateFilter.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.tsbActivateFilter.Size = new System.Drawing.Size(23, 22);
            this.tsbActivateFilter.Text = "toolStripButton1";
            this.tsbActivateFilter.CheckedChanged += new System.EventHandler(this.tsbActivateFilter_CheckedChanged);
            this.tsbActivateFilter.Click += new System.EventHandler(this.tsbActivateFilter_Click);
            // 
            // tsbEditFilter
            // 
            this.tsbEditFilter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbEditFilter.Image = Resources.tsbEditFilter;
            this.tsbEditFilter.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbEditFilter.Name = "tsbEditFilter";
            this.tsbEditFilter.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.tsbEditFilter.Size = new System.Drawing.Size(23, 22);
            this.tsbEditFilter.Text = "toolStripButton1";
            this.tsbEditFilter.Click += new System.EventHandler(this.tsbEditFilter_Click);
            // 
            // btnDeleteFilter
            // 
            this.btnDeleteFilter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnDeleteFilter.Image = Resources.btnDeleteFilter;
            this.btnDeleteFilter.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnDeleteFilter.Name = "btnDeleteFilter";
            this.btnDeleteFilter.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.btnDeleteFilter.Size = new System.Drawing.Size(23, 22);
            this.btnDeleteFilter.Text = "toolStripButton2";
            this.btnDeleteFilter.Click += new System.EventHandler(this.btnDeleteFilter_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // tsbAddFilter
            // 
            this.tsbAddFilter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbAddFilter.Image = Resources.tsbAddFilter;
            this.tsbAddFilter.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbAddFilter.Name = "tsbAddFilter";
            this.tsbAddFilter.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.tsbAddFilter.Size = new System.Drawing.Size(23, 22);
            this.tsbAddFilter.Text = "toolStripButton2";
            this.tsbAddFilter.Click += new System.EventHandler(this.tsbAddFilter_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 25);
            // 
            // tsbViewUnSorted
            // 
            this.tsbViewUnSorted.CheckOnClick = true;
            this.tsbViewUnSorted.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbViewUnSorted.Image = Resources.nezarazeny_vyrobek011;
            this.tsbViewUnSorted.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbViewUnSorted.Name = "tsbViewUnSorted";
            this.tsbViewUnSorted.Size = new System.Drawing.Size(23, 22);
            this.tsbViewUnSorted.Text = "toolStripButton1";
            this.tsbViewUnSorted.Visible = false;
            this.tsbViewUnSorted.Click += new System.EventHandler(this.tsbViewUnSorted_Click);
            // 
            // tslFirstCharFilter
            // 
            this.tslFirstCharFilter.Name = "tslFirstCharFilter";
            this.tslFirstCharFilter.Padding = new System.Windows.Forms.Padding(30, 0, 0, 0);
            this.tslFirstCharFilter.Size = new System.Drawing.Size(30, 22);
            // 
            // tsbViewChanged
            // 
            this.tsbViewChanged.CheckOnClick = true;
            this.tsbViewChanged.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbViewChanged.Image = Resources.kostka_change;
            this.tsbViewChanged.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbViewChanged.Name = "tsbViewChanged";
            this.tsbViewChanged.Size = new System.Drawing.Size(23, 22);
            this.tsbViewChanged.Text = "Jen změněné";
            this.tsbViewChanged.Click += new System.EventHandler(this.tsbViewChanged_Click);
            // 
            // tsFirstChars
            // 
            this.tsFirstChars.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsFirstChars.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tslFirstCharLabel,
            this.tslSpacer});
            this.tsFirstChars.Location = new System.Drawing.Point(0, 25);
            this.tsFirstChars.Name = "tsFirstChars";
            this.tsFirstChars.Size = new System.Drawing.Size(771, 25);
            this.tsFirstChars.TabIndex = 4;
            this.tsFirstChars.Text = "toolStrip1";
            // 
            // tslFirstCharLabel
            // 
            this.tslFirstCharLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.tslFirstCharLabel.Name = "tslFirstCharLabel";
            this.tslFirstCharLabel.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.tslFirstCharLabel.Size = new System.Drawing.Size(75, 22);
            this.tslFirstCharLabel.Text = "Jmenny filtr";
            // 
            // tslSpacer
            // 
            this.tslSpacer.Name = "tslSpacer";
            this.tslSpacer.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.tslSpacer.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.tslSpacer.Size = new System.Drawing.Size(20, 22);
            // 
            // ctxMenuSearch
            // 
            this.ctxMenuSearch.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ctxMenuSearchItem1});
            this.ctxMenuSearch.Name = "ctxMenuSearch";
            this.ctxMenuSearch.Size = new System.Drawing.Size(152, 26);
            // 
            // ctxMenuSearchItem1
            // 
            this.ctxMenuSearchItem1.Name = "ctxMenuSearchItem1";
            this.ctxMenuSearchItem1.Size = new System.Drawing.Size(151, 22);
            this.ctxMenuSearchItem1.Text = "Smazat historii";
            // 
            // ctxMenuFastFilter
            // 
            this.ctxMenuFastFilter.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ctxMenuFastFilterEdit,
            this.ctxMenuFastFilterDelete});
            this.ctxMenuFastFilter.Name = "ctxMenuFastFilter";
            this.ctxMenuFastFilter.Size = new System.Drawing.Size(143, 48);
            // 
            // ctxMenuFastFilterEdit
            // 
            this.ctxMenuFastFilterEdit.Name = "ctxMenuFastFilterEdit";
            this.ctxMenuFastFilterEdit.Size = new System.Drawing.Size(142, 22);
            this.ctxMenuFastFilterEdit.Text = "Upravit filtr...";
            // 
            // ctxMenuFastFilterDelete
            // 
            this.ctxMenuFastFilterDelete.Name = "ctxMenuFastFilterDelete";
            this.ctxMenuFastFilterDelete.Size = new System.Drawing.Size(142, 22);
            this.ctxMenuFastFilterDelete.Text = "Odstranit";
            // 
            // tsDateToolbar
            // 
            this.tsDateToolbar.ActiveFilterColor = System.Drawing.Color.Red;
            this.tsDateToolbar.AutoActivateOnChange = true;
            this.tsDateToolbar.Dock = System.Windows.Forms.DockStyle.Top;
            this.tsDateToolbar.IsFilterActive = false;
            this.tsDateToolbar.LanguageManager = null;
            this.tsDateToolbar.Location = new System.Drawing.Point(0, 50);
            this.tsDateToolbar.Name = "tsDateToolbar";
            this.tsDateToolbar.PeriodSelectionType = PeriodSelectionTypeEnum.YearMonth;
            this.tsDateToolbar.Size = new System.Drawing.Size(771, 25);
            this.tsDateToolbar.TabIndex = 5;
            // 
            // FilterToolbarControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tsDateToolbar);
            this.Controls.Add(this.tsFirstChars);
            this.Controls.Add(this.tsToolbar);
            this.Name = "FilterToolbarControl";
            this.Size = new System.Drawing.Size(771, 75);
            this.tsToolbar.ResumeLayout(false);
            this.tsToolbar.PerformLayout();
            this.tsFirstChars.ResumeLayout(false);
            this.tsFirstChars.PerformLayout();
            this.ctxMenuSearch.ResumeLayout(false);
            this.ctxMenuFastFilter.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ToolStrip tsToolbar;
        private System.Windows.Forms.ToolStripButton tsbRefresh;
        private System.Windows.Forms.ToolStripButton tsbEditGrid;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton tsbActivateFilter;
        private System.Windows.Forms.ToolStripLabel tslFilters;
        private System.Windows.Forms.ToolStripComboBox tscFilters;
        private System.Windows.Forms.ToolStripButton tsbEditFilter;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton tsbAddFilter;
        private System.Windows.Forms.ToolStripLabel tslFirstCharFilter;
        private System.Windows.Forms.ToolStrip tsFirstChars;
        private System.Windows.Forms.ToolStripLabel tslFirstCharLabel;
        private System.Windows.Forms.ToolStripLabel tslSpacer;
        private System.Windows.Forms.ToolStripButton btnDeleteFilter;
        private System.Windows.Forms.ToolStripButton btnMassReplace;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        /// <summary>
        /// A hidden text box kept beside edtSearch. It shares its key handlers and follows its
        /// width in the separator resize.
        /// </summary>
        private System.Windows.Forms.ToolStripTextBox edtSearch1;
        private System.Windows.Forms.ToolStripSeparator tsSeparatorSearch;
        private System.Windows.Forms.ToolStripButton btnSearch;
        private System.Windows.Forms.ToolStripButton tsChangeCurrency;
        private System.Windows.Forms.ToolStripButton tsbViewUnSorted;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripButton tsRate;
        /// <summary>
        /// Its Tag holds the chosen dropdown item: tsSearchMenuItem in plain search, or an item
        /// tagged with a FastFilter.
        /// </summary>
        private PKToolStripSplitButton tsFastFilter;
        /// <summary>
        /// The first dropdown entry. UpdateFastFilters never removes it, because its loop stops
        /// before index 0.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem tsSearchMenuItem;
        /// <summary>
        /// Holds the search text for both modes. Its Items are refilled from the history of the
        /// current mode.
        /// </summary>
        private PKToolStripComboBox edtSearch;
        private System.Windows.Forms.ContextMenuStrip ctxMenuSearch;
        private System.Windows.Forms.ToolStripMenuItem ctxMenuSearchItem1;
        private System.Windows.Forms.ContextMenuStrip ctxMenuFastFilter;
        private System.Windows.Forms.ToolStripMenuItem ctxMenuFastFilterEdit;
        /// <summary>
        /// Docked at the top and added first, so it lies below the two toolbars and adds its height
        /// only while shown.
        /// </summary>
        private DateToolbar tsDateToolbar;
        private System.Windows.Forms.ToolStripMenuItem ctxMenuFastFilterDelete;
        private System.Windows.Forms.ToolStripButton tsbViewChanged;

        #endregion
    }
}
