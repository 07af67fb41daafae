/*
 * Lets the user pick a date period from a tool strip: by year and month, by week, by a single day,
 * by a custom from–to range, or from a menu of shortcuts. Every change goes through the Period
 * property setter. It stores the value, rebuilds the buttons, menus and pickers from it, and
 * raises DateChanged when the eventLock counter is zero. Menu clicks first write the choice into
 * the split buttons' Text, Tag and Checked state. updatePeriod then reads those back to build a
 * new Period. Toolbar rebuilds and shortcut handling hold the lock, so listeners never see
 * intermediate periods. User actions also go through userChangedPeriod, which can switch the
 * filter on, and that raises DateChanged as well.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Globalization;
using Quaretix.InShop.Designer.Languages;

namespace Quaretix.InShop.Designer.GUI.Components
{
  /// <summary>
  /// Navigační lišta ve filtru podle datumu.
  /// </summary>
  public partial class DateToolbar : UserControl
  {
    #region private vars

    /// <summary>
    /// Zámek na činnost událostí, potlačí vyvolávání událostí v nadřízených kontrolách.
    /// </summary>
    /// <remarks>Při <code>eventLock > 0</code> nejsou události volány.</remarks>
    int eventLock = 0;

    /// <summary>
    /// Typ zobrazení posuvníku, na kterém uživatel nastavuje období. Výchozí hodnota <code>PeriodTypeEnum.YearMonth</code>.
    /// </summary>
    PeriodSelectionTypeEnum _periodSelectionType = PeriodSelectionTypeEnum.YearMonth;

    /// <summary>
    /// Aktualní vybrané období. Vždy nenulová hodnota.
    /// </summary>
    Period _period;

    /// <summary>
    /// Druh definované zkratky pro časové období, nebo <code>ShorthandPeriodEnum.None</code>.
    /// </summary>
    ShorthandPeriodEnum _shorthandPeriod = ShorthandPeriodEnum.None;

    /// <summary>
    /// Pokud je <code>true</code>, byl u této lišty někdy měněn datum. Proměnná by neměla být nastavována ručně.
    /// </summary>
    bool _userChange = false;

    /// <summary>
    /// Rok, pro který bylo naposledy vytvořeno menu týdnů.
    /// </summary>
    int _weeksForYear = 0;

    /// <summary>
    /// Written only through the WasUserChange setter. A host can use it to carry over "the user
    /// already chose a period" without touching _userChange, which only the toolbar's own handlers
    /// set.
    /// </summary>
    bool _userChangeInPast = false;

    /// <summary>
    /// The day picker is created and inserted into the strip by setPeriodSelectionType the first
    /// time Day or Custom mode is chosen. It is null until then, and in Custom mode it holds the
    /// start date.
    /// </summary>
    NullableDateTimePicker dtPicker1;
    ToolStripControlHost dtPickerHolder1;
    /// <summary>
    /// The end-date picker exists only after Custom mode has been chosen. The update code sets it
    /// to one day before _period.to.
    /// </summary>
    NullableDateTimePicker dtPicker2;
    ToolStripControlHost dtPickerHolder2;

    #endregion

    #region public events

    /// <summary>
    /// Raised from dateChanged only while eventLock is zero. That happens after a changed Period
    /// has been stored and the toolbar rebuilt, and also whenever the filter button's checked state
    /// changes.
    /// </summary>
    public event EventHandler DateChanged;

    #endregion

    /// <summary>
    /// The order matters: the year menu must exist before the first Period assignment, because the
    /// update code parses tsBtnYear.Text and searches the year items by their text.
    /// </summary>
    public DateToolbar()
    {
      InitializeComponent();

      // vytvoř menu roků
      createDefaultYearItems();

      // default values for filter to current date
      this.AutoActivateOnChange = true;
      // AutoActivateOnChange makes any user change switch the filter on. ActiveFilterColor is
      // applied to the two labels only while the filter is checked.
      this.ActiveFilterColor = Color.Red;

      // zkratky
      this.tsItemPeriodToday.Tag = new Period(DateTime.Today, PeriodTypeEnum.Day);
      // Each shortcut item carries its Period in Tag. After every toolbar update,
      // showShorthandPeriodInMenu compares the current Period with these tags using Equals to tick
      // the matching shortcut. The tags are computed once, here, from DateTime.Today.
      this.tsItemPeriodYesterday.Tag = new Period(DateTime.Today.AddDays(-1), PeriodTypeEnum.Day);
      this.tsItemPeriodThisWeek.Tag = new Period(DateTime.Today.Year, Period.GetWeekNumber(DateTime.Today), PeriodTypeEnum.Week);
      DateTime dt = DateTime.Today.AddDays(-7);
      // Last week is the week that contains the date seven days back. Its year is taken from that
      // date, not from today, so at the start of January it falls in the previous year.
      this.tsItemPeriodLastWeek.Tag = new Period(dt.Year, Period.GetWeekNumber(dt), PeriodTypeEnum.Week);
      this.tsItemPeriodThisMonth.Tag = new Period(DateTime.Today.Year, DateTime.Today.Month);
      dt = DateTime.Today.AddMonths(-1);
      // AddMonths(-1) keeps the year right across January: a January date minus one month gives
      // December of the previous year, so dt.Year is used rather than today's year.
      this.tsItemPeriodLastMonth.Tag = new Period(dt.Year, dt.Month);
      // The "last N days" tags run from today minus N to today with expandTo set.
      // getLastDaysPeriod builds the same values, so getShorthandPeriodEnum can match them with
      // Equals.
      this.tsItemPeriodLast30Days.Tag = new Period(DateTime.Today.AddDays(-30), DateTime.Today, expandTo: true);
      this.tsItemPeriodLast10Days.Tag = new Period(DateTime.Today.AddDays(-10), DateTime.Today, expandTo: true);
      this.tsItemPeriodLast3Days.Tag = new Period(DateTime.Today.AddDays(-3), DateTime.Today, expandTo: true);

      // aktuální rok
      Period = Period.getCurrentPeriod(PeriodTypeEnum.Year);
    }

    #region public properties

    /// <summary>
    /// Null until a host assigns one. getText then returns its key unchanged, so captions and
    /// tooltips show the resource keys.
    /// </summary>
    LanguageManager langManager = null;

    public LanguageManager LanguageManager
    {
      get { return langManager; }

      set
      {
        langManager = value;
        if (langManager != null)
        {
          // Localizing the control changes captions from resources. Month item names come from
          // CultureInfo.CurrentCulture, so the month items are rebuilt right after and keep the
          // whole-year item 0.
          langManager.LocalizeControl(this);
          createMonthMenuItems(); // prelokalizace i názvů měsíců
        }
      }
    }

    /// <summary>
    /// Typ zobrazení posuvníku, na kterém uživatel nastavuje období. Mění se rovněž vizuální prvky menu obsahují označení vybraného typu období.
    /// Je-li nastavena tato proměnná a je-li odlišná od současného stavu, překreslí se menu na základě aktuálního stavu proměnné Period.
    /// Pro tuto operaci je potřeba, aby je proměnná <code>Period</code> nastavena.
    /// </summary>
    public PeriodSelectionTypeEnum PeriodSelectionType
    {
      get { return _periodSelectionType; }

      // setPeriodSelectionType is called only on a real change, so assigning the current type
      // leaves the period and menus untouched. The shortcut code relies on this when it is already
      // in the target mode.
      set
      {
        // je-li požadavek na změnu
        if (value != _periodSelectionType)
        {
          // změň v nastavení
          setPeriodSelectionType(value);
        }
      }
    }

    public ShorthandPeriodEnum ShorthandPeriod
    {
      get { return _shorthandPeriod; }
      // Goes through setShorthandPeriod, which raises DateChanged at most once. The getter returns
      // whatever applyShorthandPeriod or, later, showShorthandPeriodInMenu last stored, and the
      // latter re-derives it from the current Period.
      set { setShorthandPeriod(value); }
    }

    public Period Period
    {
      get { return _period; }
      set
      {
        // An equal period is ignored: no rebuild and no event. The null check covers the first
        // assignment from the constructor. If a null value gets stored, updateToolbarByPeriod
        // replaces it with the current year without raising anything.
        if (_period == null || !_period.Equals(value))
        {
          _period = value;
          // The rebuild takes its own lock, so the picker values it writes do not loop back
          // through dtPicker_ValueChanged. The event is raised only after that lock is released,
          // and not at all while an outer lock is held.
          updateToolbarByPeriod();
          // vyvolej událost
          dateChanged();
        }
      }
    }

    /// <summary>
    /// Indikuje jestli někdy uživatel vybral datum, nebo nastavil toto období.
    /// </summary>
    public bool WasUserChange
    {
      // The setter writes only the carried-over flag, so assigning false cannot clear a change the
      // user made on this instance.
      get { return _userChange || _userChangeInPast; }
      set { _userChangeInPast = value; }
    }

    public bool AutoActivateOnChange { get; set; }

    public Color ActiveFilterColor { get; set; }

    public bool IsFilterActive
    {
      get { return getIsFilterActive(); }
      // Setting Checked raises CheckedChanged when the value actually changes. That repaints the
      // filter button and raises DateChanged, just as a user toggle does.
      set { tsFilterActive.Checked = value; }
    }

    private bool getIsFilterActive()
    {
      return tsFilterActive.Checked;
    }

    private bool IsAllYear
    {
      // The getter reads _period directly, so it needs a period to be set. The setter does nothing
      // in Day mode. Otherwise it converts the current period either to Year or to the mode's
      // default type.
      get { return _period.PeriodType == PeriodTypeEnum.Year; }

      set
      {
        if (PeriodSelectionType != PeriodSelectionTypeEnum.Day)
        {
          if (value)
            Period = new Period(_period, PeriodTypeEnum.Year);
          else
          {
            PeriodTypeEnum newPeriodType = getDefaultPeriodType(PeriodSelectionType);
            Period = new Period(_period, newPeriodType);
          }
        }
      }
    }

    /// <summary>
    /// Custom falls into the default branch and maps to Month. For example, tsBtnLastMonth on a
    /// Year period in Custom mode jumps to the current month.
    /// </summary>
    private PeriodTypeEnum getDefaultPeriodType(PeriodSelectionTypeEnum selection)
    {
      switch (selection)
      {
        case PeriodSelectionTypeEnum.Day:
          return PeriodTypeEnum.Day;
        case PeriodSelectionTypeEnum.Week:
          return PeriodTypeEnum.Week;
        default: // PeriodSelectionTypeEnum.YearMonth:
          return PeriodTypeEnum.Month;
      }
    }

    #endregion

    #region private methods

    /// <summary>
    /// Hides both split buttons and any pickers, unticks the type items, then shows only the
    /// controls for the new mode. It always ends by assigning a period converted to the mode's
    /// type, which rebuilds the toolbar and raises DateChanged if the period differs. _period must
    /// already be set, except for YearMonth.
    /// </summary>
    private void setPeriodSelectionType(PeriodSelectionTypeEnum value)
    {
      PeriodSelectionTypeEnum oldValue = _periodSelectionType;
      // The mode is stored first because the Period setter reached at the end reads it to decide
      // which controls to fill.
      _periodSelectionType = value;

      // vše schovej
      tsBtnWeek.Visible = false;
      tsBtnMonth.Visible = false;

      // change headers
      tsBtnPeriod.Text = String.Format(getText("tsBtnPeriod"), getText("SelectionTypeName." + value.ToString()));
      // rovněž schovej custom vstup od-do
      if (dtPickerHolder1 != null)
        dtPickerHolder1.Visible = false;
      if (dtPickerHolder2 != null)
        dtPickerHolder2.Visible = false;

      // odškrtni všem
      PeriodTypeEnum newPeriodType = PeriodTypeEnum.Month;
      // Only the first three type items are unticked here. showPeriodTypeInMenu later clears all
      // four and ticks the right one whenever the toolbar is rebuilt.
      tsItemPeriodYearMonths.Checked = false;
      tsItemPeriodWeeks.Checked = false;
      tsItemPeriodDays.Checked = false;
      Period newPeriod = null;

      // a zobraz jen ten který chci
      switch (value)
      {
        case PeriodSelectionTypeEnum.YearMonth: // roky a měsíce
          tsBtnMonth.Visible = true;
          tsItemPeriodYearMonths.Checked = true;
          break;
        case PeriodSelectionTypeEnum.Week: // týdny
          tsBtnWeek.Visible = true;
          newPeriodType = PeriodTypeEnum.Week;
          tsItemPeriodWeeks.Checked = true;
          // The week list is built from the year shown on tsBtnYear, not from newPeriod's year.
          // newPeriod is passed only to tick its week.
          if (oldValue != value && value == PeriodSelectionTypeEnum.Week) //pokud se PeriodSelectionType změnil tak zaktualizuj menu týdnů
          {
            newPeriod = new Period(_period, newPeriodType);
            createWeekMenuItems(newPeriod);
          }
          break;
        case PeriodSelectionTypeEnum.Day: // dny
          tsItemPeriodDays.Checked = true;
          // The pickers are created once and inserted at strip positions 12 and 13. In the
          // designer's item order, that is between tsBtnWeek and tsBtnMonth, just after the
          // previous-period arrow. Adding items earlier in the strip would shift where the pickers
          // land.
          if (dtPicker1 == null)
          {
            dtPicker1 = new NullableDateTimePicker();
            dtPicker1.NullValue = "";
            dtPickerHolder1 = new ToolStripControlHost(dtPicker1);
            tsSelectPeriod.Items.Insert(12, dtPickerHolder1);
            dtPicker1.ValueChanged += new EventHandler(dtPicker_ValueChanged);
          }
          dtPickerHolder1.Visible = true;
          newPeriodType = PeriodTypeEnum.Day;
          break;
        case PeriodSelectionTypeEnum.Custom: // vlastní zadání od-do
          // Custom ticks the Days item for now. showPeriodTypeInMenu moves the tick to the Custom
          // item (index 3) when the toolbar is rebuilt.
          tsItemPeriodDays.Checked = true;
          if (dtPicker1 == null)
          {
            dtPicker1 = new NullableDateTimePicker();
            dtPicker1.NullValue = "";
            dtPickerHolder1 = new ToolStripControlHost(dtPicker1);
            tsSelectPeriod.Items.Insert(12, dtPickerHolder1);
            dtPicker1.ValueChanged += new EventHandler(dtPicker_ValueChanged);
          }
          if (dtPicker2 == null)
          {
            dtPicker2 = new NullableDateTimePicker();
            dtPicker2.NullValue = "";
            dtPickerHolder2 = new ToolStripControlHost(dtPicker2);
            // Index 13 places the end picker right after the start picker, whether the start
            // picker was just created or was inserted earlier in Day mode.
            tsSelectPeriod.Items.Insert(13, dtPickerHolder2);
            dtPicker2.ValueChanged += new EventHandler(dtPicker_ValueChanged);
          }
          dtPickerHolder1.Visible = true;
          dtPickerHolder2.Visible = true;
          newPeriodType = PeriodTypeEnum.Day;
          break;
      }

      // If there is no period yet in YearMonth mode, the current year is used. Otherwise the
      // existing period is converted to the mode's type; for example, a Day period becomes the
      // Month that holds it when switching to YearMonth.
      if (newPeriod == null)
      {
        if (_period == null && PeriodSelectionType == PeriodSelectionTypeEnum.YearMonth)
          newPeriod = Period.getCurrentPeriod(PeriodTypeEnum.Year);
        else
          newPeriod = new Period(_period, newPeriodType);
      }
      // nastav nové období podle výběru
      Period = newPeriod;
    }

    /// <summary>
    /// Both pickers share this handler. It is skipped while the lock is held, which is the case
    /// whenever the update code writes picker values. Day mode reads only the start picker. Custom
    /// builds a range from both pickers with the two-date constructor and without expandTo.
    /// </summary>
    private void dtPicker_ValueChanged(object sender, EventArgs e)
    {
      // pokud není zamčeno to co ho nemá mít
      if (eventLock == 0)
      {
        // je zatržen režim Den
        if (PeriodSelectionType == PeriodSelectionTypeEnum.Day)
        {
          // a ve výběru vyplněno datum
          Period = new Period(dtPicker1.Value, PeriodTypeEnum.Day);
        }
        // je zatržen režim Custom
        if (PeriodSelectionType == PeriodSelectionTypeEnum.Custom)
        {
          // a ve výběru vyplněno datum
          Period = new Period(dtPicker1.Value, dtPicker2.Value);
        }
        // uživatelská změna
        userChangedPeriod();
      }
    }

    #region Locking operations

    /// <summary>
    /// A counter rather than a flag, so nested lock/unlock pairs compose. In setShorthandPeriod,
    /// applyShorthandPeriod and the rebuild, events resume only when the outermost unlock brings it
    /// back to zero.
    /// </summary>
    private void lockEvents()
    {
      eventLock++;
    }

    private void unlockEvents()
    {
      // The guard keeps the counter from going below zero, so an extra unlock cannot leave events
      // blocked.
      if (eventLock > 0)
        eventLock--;
    }

    #endregion

    private void updateToolbarByPeriod()
    {
      // Assigns the field directly rather than through the setter, so this fallback raises no
      // event.
      if (_period == null)
        _period = Period.getCurrentPeriod(PeriodTypeEnum.Year);

      // Every mode currently calls the same method. The switch only routes by mode.
      switch (_periodSelectionType)
      {
        case PeriodSelectionTypeEnum.YearMonth:
          updateYearMonthToolbarByPeriod();
          break;
        case PeriodSelectionTypeEnum.Week:
          updateYearMonthToolbarByPeriod();
          break;
        case PeriodSelectionTypeEnum.Day:
          updateYearMonthToolbarByPeriod();
          break;
        default:
          updateYearMonthToolbarByPeriod(); // default
          break;
      }

      // Both menu-tick passes run after every rebuild. showShorthandPeriodInMenu runs last, so a
      // matching shortcut's caption replaces the type caption on tsBtnPeriod.
      lblSelectedPeriod.Text = _period.ToString();

      //---------------------update zkratek ------------------
      showPeriodTypeInMenu();
      bool shShow = showShorthandPeriodInMenu();
    }

    private string getText(string key)
    {
      if (LanguageManager != null)
        return LanguageManager.GetString(this, key);
      // With no LanguageManager the key itself is returned. The String.Format callers then get the
      // key back unchanged, since the keys contain no placeholders.
      return key;
    }

    /// <summary>
    /// Runs under the lock so that picker writes and tick changes raise nothing. The steps are:
    /// tick the shown year, colour the current month and week, rebuild the year menu if the
    /// period's year differs, fill the controls for the period type, then set the arrow buttons.
    /// The type blocks are separate ifs, so the Custom block can run after another one.
    /// </summary>
    private void updateYearMonthToolbarByPeriod()
    {
      lockEvents();
      try
      {
        // spočti, je-li menu roků zastaralé
        int year = getSelectedYear();
        // The year menu needs a rebuild when the year shown on tsBtnYear differs from the period's
        // start year.
        bool updateYearMenu = (year != _period.from.Year);
        // nejprve zaškrtnu rok v menu roků
        ToolStripMenuItem yearItem;
        // aktualizuj menu roků pokud je nutné
        if (updateYearMenu && _period.PeriodType == PeriodTypeEnum.Week
          && _period.Contains(new DateTime(year, 1, 1)))
        {
          // A week that starts in late December but contains 1 January of the shown year belongs
          // to that year's week list. Its earlier start year must not replace the shown year.
          updateYearMenu = false;  //v tomto případě aktualizace není nutná protože se pouze mění týden roku a ne podkladový rok na kterém se týden počítá
        }
        // Ticks the currently shown year before any rebuild. The rebuild block below re-ticks it
        // if the year changes.
        yearItem = findYearMenuItem(year);
        if (yearItem != null) yearItem.Checked = true;

        // Outside today's year, every month and week item takes its split button's colour. In
        // today's year, the month and week items whose Tag matches today turn blue. Items with a
        // null Tag, such as the whole-year entries, are skipped.
        if (_period.from.Year != DateTime.Today.Year)
        {
          foreach (ToolStripItem month in tsBtnMonth.DropDownItems) { month.ForeColor = tsBtnMonth.ForeColor; } // v roce mimo rok běžného data není obarven na barvu aktuálního období (modrá)
          foreach (ToolStripItem week in tsBtnWeek.DropDownItems) { week.ForeColor = tsBtnWeek.ForeColor; } // v roce mimo rok běžného data není obarven na barvu aktuálního období (modrá)
        }
        else
        {
          foreach (ToolStripItem month in tsBtnMonth.DropDownItems) // aktuální měsíc obarvi modře
          {
            if (month.Tag != null && (int)month.Tag == DateTime.Today.Month)
              month.ForeColor = Color.Blue;
          }
          foreach (ToolStripItem week in tsBtnWeek.DropDownItems) // aktuální týden obarvi modře
          {
            if (week.Tag != null && (int)week.Tag == Period.GetWeekNumber(DateTime.Today))
              week.ForeColor = Color.Blue;
          }
        }

        // pokud je třeba tak sestav menu roků
        if (updateYearMenu)
        {
          // najdi položku roku vybraného období
          yearItem = findYearMenuItem(_period.from.Year);
          // odškrtni ostatní v menu
          this.clearChecksFromYears(yearItem);
          // pokud je třeba, změň menu na takové které obsahuje rok období
          if (yearItem == null)
          {
            // Extends the menu to reach the period's year. For example, if the menu holds the
            // current year and the two before it and the period is five years back, the three
            // missing older years are appended at the end.
            yearItem = createMissingYearItems(_period.from.Year);
          }
          yearItem.Checked = true;
          // From here on, getSelectedYear returns the period's year, which the week block below
          // relies on.
          tsBtnYear.Text = yearItem.Text;
          tsBtnYear.Tag = _period.from.Year;
        }

        if (_period.PeriodType == PeriodTypeEnum.Year)
        {
          tsBtnYear.Visible = true;
          // Item 0 is the whole-year entry, which createMonthMenuItems keeps. A Year period shows
          // that caption with the month button unticked.
          tsBtnMonth.Text = tsBtnMonth.DropDownItems[0].Text;
          tsBtnMonth.Checked = false;
          tsBtnNextYear.Enabled = _period.NextPeriod.from <= DateTime.Today;
          if (PeriodSelectionType == PeriodSelectionTypeEnum.Day)
          {
            if (dtPicker1 != null) dtPicker1.Value = DateTime.MinValue;
          }
          foreach (ToolStripItem month in tsBtnMonth.DropDownItems)
          {
            if (month is ToolStripMenuItem)
              (month as ToolStripMenuItem).Checked = false;
          }
          foreach (ToolStripItem week in tsBtnWeek.DropDownItems)
          {
            if (week is ToolStripMenuItem)
              (week as ToolStripMenuItem).Checked = false;
          }
        }

        if (_period.PeriodType == PeriodTypeEnum.Month)
        {
          tsBtnYear.Visible = true;
          // Fewer than 12 items means only the whole-year entry exists, because no LanguageManager
          // has triggered the month build yet, so the months are built now.
          if (tsBtnMonth.DropDownItems.Count < 12)
            createMonthMenuItems();
          // Indexing by month number works because item 0 is the whole-year entry and items 1..12
          // are the months in order, so March (3) is item 3.
          ToolStripMenuItem mnuMonth = tsBtnMonth.DropDownItems[_period.from.Month] as ToolStripMenuItem;
          tsBtnMonth.Text = mnuMonth.Text;
          tsBtnMonth.Checked = true;
          mnuMonth.Checked = true;
          tsBtnMonth.Tag = _period.from.Month;
          this.clearChecksFromMonths(mnuMonth);
          tsBtnNextMonth.ToolTipText = String.Format(getText("NextMonthToolTip"), _period.NextPeriod.from);
          tsBtnPrevMonth.ToolTipText = String.Format(getText("PrevMonthToolTip"), _period.PrevPeriod.from);
          // Forward navigation is disabled once the next period would start after today. In the
          // current month, next month's first day lies in the future, so the arrow is off.
          tsBtnNextMonth.Enabled = _period.NextPeriod.from <= DateTime.Today;
          tsBtnLastMonth.ToolTipText = String.Format(getText("CurrentMonthToolTip"), _period.from);
        }

        if (_period.PeriodType == PeriodTypeEnum.Week)
        {
          tsBtnYear.Visible = true;
          // The year is read again because the rebuild block above may have changed
          // tsBtnYear.Text.
          int newYear = getSelectedYear();
          // The week list is rebuilt when the year menu changed or when it was last built for a
          // different year, as recorded in _weeksForYear.
          if ((updateYearMenu) || (newYear != this._weeksForYear))
            createWeekMenuItems(_period);
          int weekOfYear = _period.getWeekOfYear(newYear);
          ToolStripMenuItem mnuWeek = null;
          // Week items sit at the index equal to their week number. An out-of-range index leaves
          // mnuWeek null, and clearChecksFromWeeks(null) then unticks every week.
          if (weekOfYear >= 0 && weekOfYear < tsBtnWeek.DropDownItems.Count)
          {
            mnuWeek = tsBtnWeek.DropDownItems[weekOfYear] as ToolStripMenuItem;
            tsBtnWeek.Text = mnuWeek.Text;
            mnuWeek.Checked = true;
          }
          tsBtnWeek.Checked = true;
          tsBtnWeek.Tag = weekOfYear;
          this.clearChecksFromWeeks(mnuWeek);
          tsBtnNextMonth.Enabled = _period.NextPeriod.from <= DateTime.Today;
          tsBtnNextMonth.ToolTipText = String.Format(getText("NextWeekToolTip"), _period.NextPeriod.ToString());
          tsBtnPrevMonth.ToolTipText = String.Format(getText("PrevWeekToolTip"), _period.PrevPeriod.ToString());
          tsBtnLastMonth.ToolTipText = String.Format(getText("CurrentWeekToolTip"), _period.ToString());
        }

        if (_period.PeriodType == PeriodTypeEnum.Day)
        {
          tsBtnYear.Visible = true;
          dtPicker1.Value = _period.from;
          tsBtnNextMonth.Enabled = _period.NextPeriod.from <= DateTime.Today;
          tsBtnNextMonth.ToolTipText = String.Format(getText("NextDayToolTip"), _period.NextPeriod.ToString());
          tsBtnPrevMonth.ToolTipText = String.Format(getText("PrevDayToolTip"), _period.PrevPeriod.ToString());
          tsBtnLastMonth.ToolTipText = String.Format(getText("CurrentDayToolTip"), _period.ToString());
        }

        // Runs for Custom periods and also whenever the mode is Custom, whatever the period type.
        // It hides the year controls and fills both pickers.
        if (_period.PeriodType == PeriodTypeEnum.Custom || PeriodSelectionType == PeriodSelectionTypeEnum.Custom)
        {
          tsBtnYear.Visible = false;
          dtPicker1.Value = _period.from;
          dtPicker2.Value = _period.to.AddDays(-1);
          // Forward navigation stays possible only while the range ends before today.
          tsBtnNextMonth.Enabled = _period.to < DateTime.Today;
          tsBtnNextMonth.ToolTipText = String.Format(getText("NextCustomPeriodToolTip"), _period.NextPeriod.ToString());
          tsBtnPrevMonth.ToolTipText = String.Format(getText("PrevCustomPeriodToolTip"), _period.PrevPeriod.ToString());
          tsBtnLastMonth.ToolTipText = String.Format(getText("CurrentCustomPeriodToolTip"), _period.ToString());
        }

        // povolení a viditelnost navigačních tlačítek
        tsBtnPrevYear.Enabled = _period.PeriodType == PeriodTypeEnum.Year;
        tsBtnNextYear.Enabled = _period.PeriodType == PeriodTypeEnum.Year;
        tsBtnPrevYear.Visible = tsBtnYear.Visible;
        tsBtnNextYear.Visible = tsBtnYear.Visible;

        Period currentPeriod = Period.getCurrentPeriod(_period.PeriodType);
        // The jump-to-current button is disabled when the period is the current one or contains
        // today. Year periods keep it enabled, so a whole year can jump to the current month, week
        // or day.
        tsBtnLastMonth.Enabled = !(_period.Equals(currentPeriod) || _period.Contains(DateTime.Today)) || _period.PeriodType == PeriodTypeEnum.Year;

        // The previous and next arrows appear for Month, Week and Day periods and in Custom mode.
        // For Year periods the year arrows take over.
        bool visible = (_period.PeriodType == PeriodTypeEnum.Month || _period.PeriodType == PeriodTypeEnum.Week
          || _period.PeriodType == PeriodTypeEnum.Day || _periodSelectionType == PeriodSelectionTypeEnum.Custom);

        tsBtnPrevMonth.Visible = visible;
        tsBtnNextMonth.Visible = visible;
        tsBtnLastMonth.Visible = true;
      }
      finally
      {
        unlockEvents();
      }
    }

    /// <summary>
    /// Vrátí nalezenou year položku, nebo null.
    /// </summary>
    /// <param name="year"></param>
    /// <returns></returns>
    private ToolStripMenuItem findYearMenuItem(int year)
    {
      // Matches by text, since year items carry no Tag. Every item in this menu is a year created
      // by this class.
      foreach (ToolStripMenuItem mnu in tsBtnYear.DropDownItems)
      {
        if (mnu.Text == year.ToString())
        {
          return mnu;
        }
      }
      return null;
    }

    /// <summary>
    /// Dodá položky pro <code>year</code> a pokud je třeba tak prodlouží menu pomocí maxima a minima hodnot
    /// v menu. Do menu se takto přidají roky mezi nejmenším/největším rokem a zadaným rokem.
    /// </summary>
    /// <param name="year"></param>
    /// <returns></returns>
    private ToolStripMenuItem createMissingYearItems(int year)
    {
      // dej maxima a minima
      int lowestYear = int.MaxValue;
      int highestYear = int.MinValue;

      // Every item text is parsed as an int, which holds because all year items are created here
      // from numbers.
      foreach (ToolStripMenuItem mnu in tsBtnYear.DropDownItems)
      {
        int value = int.Parse(mnu.Text);
        if (value > highestYear) highestYear = value;
        if (value < lowestYear) lowestYear = value;
      }

      // je potřeba přidat do menu rok

      ToolStripMenuItem menuForYear = null;
      // insert/add menuItems
      if (year > highestYear)
      {
        // insert
        for (int i = highestYear + 1; i <= year; i++)
        {
          // Newer years are inserted at index 0 in ascending order, so the newest ends on top and
          // the menu stays descending. For example, a target two years above the highest adds
          // highest+1 and then highest+2.
          ToolStripMenuItem mnu = new ToolStripMenuItem();
          mnu.Text = i.ToString();
          mnu.Click += new EventHandler(yearMenuItem_Click);
          tsBtnYear.DropDownItems.Insert(0, mnu);
          if (i == year)
          {
            menuForYear = mnu;
          }
          if (i == DateTime.Now.Year) mnu.ForeColor = Color.Blue;
        }
      }
      else if (year < lowestYear)
      {
        // add
        for (int i = lowestYear - 1; i >= year; i--)
        {
          // Older years are appended in descending order, so the oldest ends at the bottom.
          ToolStripMenuItem mnu = new ToolStripMenuItem();
          mnu.Text = i.ToString();
          mnu.Click += new EventHandler(yearMenuItem_Click);
          tsBtnYear.DropDownItems.Add(mnu);
          if (i == year) menuForYear = mnu;
          if (i == DateTime.Now.Year) mnu.ForeColor = Color.Blue;
        }
      }
      // Returns null when the year already lies within the menu's range, because nothing is added
      // then.
      return menuForYear;
    }

    /// <summary>
    /// Vytvoř počáteční obsah menu tsBtnYear
    /// </summary>
    private void createDefaultYearItems()
    {
      // Adds the current year and the two before it, newest first. The designer's button text is
      // left as it is, so the first rebuild sees a year mismatch and rewrites it.
      tsBtnYear.DropDownItems.Clear();
      for (int i = 0; i < 3; i++)
      {
        int value = DateTime.Today.Year - i;
        ToolStripMenuItem mnu = new ToolStripMenuItem();
        mnu.Text = value.ToString();
        mnu.Click += new EventHandler(yearMenuItem_Click);
        tsBtnYear.DropDownItems.Add(mnu);
        if (value == DateTime.Now.Year) mnu.ForeColor = Color.Blue;
      }
    }

    private void createMonthMenuItems()
    {
      // Item 0, the whole-year entry, is kept. Earlier month items are replaced.
      for (int i = tsBtnMonth.DropDownItems.Count - 1; i > 0; i--)
        tsBtnMonth.DropDownItems.RemoveAt(i);
      // MonthNames has a thirteenth entry, which is skipped. Tag holds the month number 1..12,
      // which getSelectedMonth and the blue marking compare against.
      for (int i = 0; i < 12; i++)
      {
        ToolStripMenuItem mnu = new ToolStripMenuItem();
        mnu.Text = CultureInfo.CurrentCulture.DateTimeFormat.MonthNames[i];
        mnu.Click += new EventHandler(monthMenuItem_Click);
        mnu.Tag = i + 1;
        tsBtnMonth.DropDownItems.Add(mnu);
        if (i + 1 == DateTime.Now.Month) mnu.ForeColor = Color.Blue;
      }
    }

    /// <summary>
    /// Provede smazání starých položek a vytvoření nových do tsBtnWeek pro aktuální období.
    /// </summary>
    /// <param name="currentPeriod">Aktuální vybrané období.</param>
    private void createWeekMenuItems(Period currentPeriod)
    {
      // Keeps item 0, the whole-year entry, and rebuilds the weeks of the year shown on tsBtnYear.
      // It records that year in _weeksForYear so the update code knows when a rebuild is needed.
      for (int i = tsBtnWeek.DropDownItems.Count - 1; i > 0; i--) //smaž staré položky
      {
        tsBtnWeek.DropDownItems.RemoveAt(i);
      }

      int year = getSelectedYear();
      _weeksForYear = year;
      // Up to 53 weeks are offered. The loop stops after the week that contains today, so future
      // weeks of the current year get no items.
      for (int i = 1; i < 54; i++) //nastav nové položky
      {
        Period curPer = new Period(year, i, PeriodTypeEnum.Week);
        ToolStripMenuItem mnu = new ToolStripMenuItem();
        mnu.Text = String.Format(getText("WeekMenuItem"), i, curPer.ToString());
        mnu.Click += new EventHandler(weekMenuItem_Click);
        mnu.Tag = i;
        // A week is ticked if it equals the given period or the current Period. Callers that pass
        // null rely only on the current Period.
        if ((currentPeriod != null && curPer.Equals(currentPeriod)) || curPer.Equals(this.Period))
          mnu.Checked = true;
        tsBtnWeek.DropDownItems.Add(mnu);
        if (curPer.Contains(DateTime.Today))
        {
          mnu.ForeColor = Color.Blue;  //vyznač aktuální týden
          break;
        }
      }
    }

    /// <summary>
    /// Tag and Checked must be set before updatePeriod, because getSelectedMonth returns 0, meaning
    /// the whole year, unless the month button is ticked.
    /// </summary>
    private void monthMenuItem_Click(object sender, EventArgs e)
    {
      ToolStripMenuItem item = sender as ToolStripMenuItem;
      tsBtnMonth.Text = item.Text;
      tsBtnMonth.Tag = item.Tag;
      item.Checked = true;
      clearChecksFromMonths(item);
      tsBtnMonth.Checked = true;
      updatePeriod();
    }

    /// <summary>
    /// Same order as for months: getSelectedWeek returns 0 unless the week button is ticked and its
    /// Tag holds an int.
    /// </summary>
    private void weekMenuItem_Click(object sender, EventArgs e)
    {
      ToolStripMenuItem item = sender as ToolStripMenuItem;
      tsBtnWeek.Text = item.Text;
      tsBtnWeek.Tag = item.Tag;
      item.Checked = true;
      clearChecksFromWeeks(item);
      tsBtnWeek.Checked = true;
      updatePeriod();
    }

    private void clearChecksFromMonths(ToolStripMenuItem selectedItem)
    {
      // Passing null unticks every item. The cast in the loop relies on the menu holding only menu
      // items.
      foreach (ToolStripMenuItem mnu in tsBtnMonth.DropDownItems)
        if (mnu.Checked && mnu != selectedItem)
          mnu.Checked = false;
    }

    private void clearChecksFromYears(ToolStripMenuItem selectedItem)
    {
      foreach (ToolStripMenuItem mnu in tsBtnYear.DropDownItems)
        if (mnu.Checked && mnu != selectedItem)
          mnu.Checked = false;
    }

    private void clearChecksFromWeeks(ToolStripMenuItem selectedItem)
    {
      foreach (ToolStripMenuItem mnu in tsBtnWeek.DropDownItems)
        if (mnu.Checked && mnu != selectedItem)
          mnu.Checked = false;
    }

    private void yearMenuItem_Click(object sender, EventArgs e)
    {
      ToolStripMenuItem item = sender as ToolStripMenuItem;
      tsBtnYear.Text = item.Text;
      // odškrtni ostatní
      item.Checked = true;
      foreach (ToolStripMenuItem mnu in tsBtnYear.DropDownItems)
        if (mnu.Checked && mnu != item)
          mnu.Checked = false;

      // Unticking both split buttons makes getSelectedMonth and getSelectedWeek return 0, so
      // updatePeriod produces the whole chosen year.
      tsBtnMonth.Checked = false;
      tsBtnWeek.Checked = false;

      // In Week mode, the week list is rebuilt for the clicked year before the period is built.
      if (PeriodSelectionType == PeriodSelectionTypeEnum.Week)
        createWeekMenuItems(null); //nastav týdny pro zakliknutý rok

      updatePeriod();
    }

    private void tsBtnPrevYear_Click(object sender, EventArgs e)
    {
      if (_period.PeriodType == PeriodTypeEnum.Year)
      {
        // Only Year periods move here. The week list is rebuilt afterwards, once tsBtnYear.Text
        // shows the new year.
        Period = _period.PrevPeriod;

        if (PeriodSelectionType == PeriodSelectionTypeEnum.Week)
          createWeekMenuItems(null); //nastav týdny pro zakliknutý rok

        userChangedPeriod();
      }
    }

    private void tsBtnNextYear_Click(object sender, EventArgs e)
    {
      if (_period.PeriodType == PeriodTypeEnum.Year)
      {
        Period = _period.NextPeriod;

        if (PeriodSelectionType == PeriodSelectionTypeEnum.Week)
          createWeekMenuItems(null); //nastav týdny pro zakliknutý rok

        userChangedPeriod();
      }
    }

    private void tsBtnPrevMonth_Click(object sender, EventArgs e)
    {
      if (_period.PeriodType == PeriodTypeEnum.Month || _period.PeriodType == PeriodTypeEnum.Week
        || _period.PeriodType == PeriodTypeEnum.Day || _period.PeriodType == PeriodTypeEnum.Custom)
      {
        // Steps one period of the same type back. Year periods are excluded because the year
        // arrows handle them.
        Period = _period.PrevPeriod;
        userChangedPeriod();
      }
    }

    private void tsBtnNextMonth_Click(object sender, EventArgs e)
    {
      if (_period.PeriodType == PeriodTypeEnum.Month || _period.PeriodType == PeriodTypeEnum.Week
        || _period.PeriodType == PeriodTypeEnum.Day || _period.PeriodType == PeriodTypeEnum.Custom)
      {
        Period = _period.NextPeriod;
        userChangedPeriod();
      }
    }

    private void tsBtnLastMonth_Click(object sender, EventArgs e)
    {
      if (_period.PeriodType == PeriodTypeEnum.Month || _period.PeriodType == PeriodTypeEnum.Week
          || _period.PeriodType == PeriodTypeEnum.Day)
      {
        // Month, Week and Day periods jump to the current period of the same type.
        Period = Period.getCurrentPeriod(_period.PeriodType);
        userChangedPeriod();
      }
      else if (_period.PeriodType == PeriodTypeEnum.Year)
      {
        // A whole year jumps to the current period of the mode's default type, for example the
        // current month in YearMonth mode.
        PeriodTypeEnum newPeriodType = getDefaultPeriodType(PeriodSelectionType);
        Period = Period.getCurrentPeriod(newPeriodType);
        userChangedPeriod();
      }
      else if (PeriodSelectionType == PeriodSelectionTypeEnum.Custom)
      {
        int daysCount = _period.DaysCount;

        // A custom range keeps its length and is moved to end today. A range with DaysCount 7
        // becomes today minus 7 to today, with expandTo set like the shortcut ranges.
        Period = new Period(DateTime.Today.AddDays(-daysCount), DateTime.Today, expandTo: true);
        userChangedPeriod();
      }
    }

    private void tsFilterActive_CheckedChanged(object sender, EventArgs e)
    {
      if (tsFilterActive.Checked)
      {
        tsFilterActive.Image = Properties.Resources.filterCalendar_16x16;
        tsPeriodToolbarLabel.ForeColor = ActiveFilterColor;
        lblSelectedPeriod.ForeColor = ActiveFilterColor;

        tsFilterActive.Text = getText("tsFilterActive.IsActive");
        tsFilterActive.ToolTipText = getText("tsFilterActive.ToolTip.Deactivate");
      }
      else
      {
        tsFilterActive.Image = Properties.Resources.filterCalendarOff_16x16;
        tsFilterActive.ForeColor = SystemColors.ControlText;
        lblSelectedPeriod.ForeColor = SystemColors.ControlText;
        tsPeriodToolbarLabel.ForeColor = SystemColors.ControlText;

        tsFilterActive.Text = getText("tsFilterActive.IsInActive");
        tsFilterActive.ToolTipText = getText("tsFilterActive.ToolTip.Activate");
      }
      // Turning the filter on or off raises DateChanged too, so listeners re-apply or drop the
      // date filter.
      dateChanged();
    }

    private void updatePeriod()
    {
      // Only YearMonth and Week modes rebuild the period from the buttons. Day and Custom take
      // their period from the pickers, so here they only record the user change.
      switch (_periodSelectionType)
      {
        case PeriodSelectionTypeEnum.YearMonth:
          updateYearMonthPeriod();
          break;
        case PeriodSelectionTypeEnum.Week:
          updateWeekPeriod();
          break;
      }
      userChangedPeriod();
    }

    private void userChangedPeriod()
    {
      _userChange = true;
      // Checking the filter raises CheckedChanged and so DateChanged. A single user change can
      // therefore notify listeners twice: once for the period and once for the activation.
      if (AutoActivateOnChange && !IsFilterActive)
        tsFilterActive.Checked = true;
    }

    private int getSelectedYear()
    {
      // int.Parse throws on non-numeric text. The button text is only ever the designer's number
      // or a year item's text.
      return int.Parse(tsBtnYear.Text);
    }

    private int getSelectedMonth()
    {
      // 0 means no month is chosen, that is the whole year. The same holds for weeks below.
      if (tsBtnMonth.Checked)
      {
        if (tsBtnMonth.Tag is int)
          return (int)tsBtnMonth.Tag;
        else
          return 0;
      }
      else
        return 0;
    }

    private int getSelectedWeek()
    {
      if (tsBtnWeek.Checked)
      {
        if (tsBtnWeek.Tag is int)
          return (int)tsBtnWeek.Tag;
        else
          return 0;
      }
      else
        return 0;
    }

    private void updateYearMonthPeriod()
    {
      int year = getSelectedYear();
      int month = getSelectedMonth();
      // For example, year Y with month 3 gives Period(Y, 3), while month 0 gives Period(Y), the
      // whole year.
      if (month > 0)
        Period = new Period(year, month);
      else
        Period = new Period(year);
    }

    private void updateWeekPeriod()
    {
      int year = getSelectedYear();
      int week = getSelectedWeek();
      // Week 0, from the whole-year entry or an unticked button, falls back to the whole year.
      if (week > 0)
        Period = new Period(year, week, PeriodTypeEnum.Week);
      else
        Period = new Period(year);
    }

    private void dateChanged()
    {
      // pokud není zamčeno
      if (eventLock == 0)
      {
        // a chceš upozornění o změně
        if (DateChanged != null)
          DateChanged(this, EventArgs.Empty);
      }
    }

    private bool showShorthandPeriodInMenu()
    {
      bool shZkratkaFound = false;
      // Only items whose Tag is a Period take part, that is the shortcuts. The four type items
      // carry no Tag. The matching item's caption goes onto tsBtnPeriod and every other shortcut
      // is unticked.
      foreach (ToolStripItem mnu in tsBtnPeriod.DropDownItems)
      {
        if (mnu is ToolStripMenuItem && mnu.Tag != null && mnu.Tag is Period)
        {
          Period searchedPeriod = mnu.Tag as Period;
          if (this.Period.Equals(searchedPeriod))
          {
            tsBtnPeriod.Text = mnu.Text;
            shZkratkaFound = true;
            (mnu as ToolStripMenuItem).Checked = true;
            // The shortcut kind is derived from the matched period's type and its relation to
            // today, not from which item matched.
            _shorthandPeriod = getShorthandPeriodEnum(searchedPeriod);
          }
          else
          {
            (mnu as ToolStripMenuItem).Checked = false;
          }
        }
      }
      if (!shZkratkaFound)
        _shorthandPeriod = ShorthandPeriodEnum.None;
      return shZkratkaFound;
    }

    private ShorthandPeriodEnum getShorthandPeriodEnum(Period period)
    {
      // Day: a period starting today is Today, and one whose end equals today is Yesterday. Week
      // and Month: the period containing now is This, and the one whose next period contains now
      // is Last. Custom is compared with fresh last-3/10/30-day ranges. Anything else is None.
      if (period == null) return ShorthandPeriodEnum.None;
      switch (period.PeriodType)
      {
        case PeriodTypeEnum.Day:
          if (period.from == DateTime.Today)
            return ShorthandPeriodEnum.Today;
          if (period.to == DateTime.Today)
            return ShorthandPeriodEnum.Yesterday;
          break;
        case PeriodTypeEnum.Week:
          if (period.Contains(DateTime.Now))
            return ShorthandPeriodEnum.ThisWeek;
          if (period.NextPeriod.Contains(DateTime.Now))
            return ShorthandPeriodEnum.LastWeek;
          break;
        case PeriodTypeEnum.Month:
          if (period.Contains(DateTime.Now))
            return ShorthandPeriodEnum.ThisMonth;
          if (period.NextPeriod.Contains(DateTime.Now))
            return ShorthandPeriodEnum.LastMonth;
          break;
        case PeriodTypeEnum.Custom:
          Period shZřPeriod = getLastDaysPeriod(3);
          if (period.Equals(shZřPeriod))
            return ShorthandPeriodEnum.Last3Days;
          if (period.Equals(getLastDaysPeriod(10)))
            return ShorthandPeriodEnum.Last10Days;
          if (period.Equals(getLastDaysPeriod(30)))
            return ShorthandPeriodEnum.Last30Days;
          break;
      }
      return ShorthandPeriodEnum.None;
    }

    private void showPeriodTypeInMenu()
    {
      // The first four items are the type entries in designer order: months, weeks, days, custom.
      // Their indices 0..3 match the switch below.
      for (int i = 0; i < 4; i++)
      {
        ToolStripItem mnuPer = tsBtnPeriod.DropDownItems[i];
        if (mnuPer is ToolStripMenuItem)
        {
          ToolStripMenuItem clMnuItmPr = mnuPer as ToolStripMenuItem;
          clMnuItmPr.Checked = false;
        }
      }
      ToolStripMenuItem nastavenéUmístění = null;
      switch (PeriodSelectionType)
      {
        case PeriodSelectionTypeEnum.YearMonth:
          nastavenéUmístění = tsBtnPeriod.DropDownItems[0] as ToolStripMenuItem;
          break;
        case PeriodSelectionTypeEnum.Week:
          nastavenéUmístění = tsBtnPeriod.DropDownItems[1] as ToolStripMenuItem;
          break;
        case PeriodSelectionTypeEnum.Day:
          nastavenéUmístění = tsBtnPeriod.DropDownItems[2] as ToolStripMenuItem;
          break;
        case PeriodSelectionTypeEnum.Custom:
          nastavenéUmístění = tsBtnPeriod.DropDownItems[3] as ToolStripMenuItem;
          break;
      }
      if (nastavenéUmístění != null)
      {
        tsBtnPeriod.Text = nastavenéUmístění.Text;
        nastavenéUmístění.Checked = true;
      }
    }

    private void tsMonth0_Click(object sender, EventArgs e)
    {
      // Tag 0 with the button unticked makes getSelectedMonth return 0, so updatePeriod builds the
      // whole selected year.
      tsBtnMonth.Tag = 0;
      tsBtnMonth.Text = tsMonth0.Text;
      tsBtnMonth.Checked = false;
      clearChecksFromMonths(null);
      updatePeriod();
    }

    private void tsFilterActive_Click(object sender, EventArgs e)
    {
      _userChange = true;
      // The designer does not enable CheckOnClick on this button, so the click handler toggles
      // Checked itself. The user flag is set first.
      tsFilterActive.Checked = !tsFilterActive.Checked;
    }

    private void tsBtnYear_ButtonClick(object sender, EventArgs e)
    {
    }

    private void tsBtnMonth_ButtonClick(object sender, EventArgs e)
    {
      // With a month chosen, clicking the button face switches the filter on if it is off and
      // auto-activation is set. Otherwise it resets to the whole year. With no month chosen, it
      // opens the month list.
      int selectedInex = getSelectedMonth();
      if (selectedInex != 0)
      {
        if (!tsFilterActive.Checked && AutoActivateOnChange)
          tsFilterActive.Checked = true;
        else
          tsMonth0_Click(this, e);
      }
      else
      {
        tsBtnMonth.ShowDropDown();
      }
    }

    private void tsItemPeriodWeeks_Click(object sender, EventArgs e)
    {
      _userChange = true;
      PeriodSelectionType = PeriodSelectionTypeEnum.Week;
      // The caption is set after the mode change, so it overrides what the rebuild wrote when the
      // period changed.
      tsBtnPeriod.Text = tsItemPeriodWeeks.Text;
    }

    private void tsBtnWeek_ButtonClick(object sender, EventArgs e)
    {
      // Same behaviour as the month button: switch the filter on, otherwise reset to the whole
      // year, or open the list when no week is chosen.
      int selectedInex = getSelectedWeek();
      if (selectedInex != 0)
      {
        if (!tsFilterActive.Checked && AutoActivateOnChange)
          tsFilterActive.Checked = true;
        else
          tsBtnWeek0_Click(this, e);

      }
      else
      {
        tsBtnWeek.ShowDropDown();
      }
    }

    private void tsBtnWeek0_Click(object sender, EventArgs e)
    {
      // Tag 0 with the button unticked makes getSelectedWeek return 0, so the whole year is
      // selected.
      tsBtnWeek.Tag = 0;
      tsBtnWeek.Text = tsBtnWeek0.Text;
      tsBtnWeek.Checked = false;
      clearChecksFromWeeks(null);
      updatePeriod();
    }

    private void tsItemPeriodYearMonths_Click(object sender, EventArgs e)
    {
      _userChange = true;
      PeriodSelectionType = PeriodSelectionTypeEnum.YearMonth;
      tsBtnPeriod.Text = tsItemPeriodYearMonths.Text;
    }

    private void tsItemPeriodDays_Click(object sender, EventArgs e)
    {
      _userChange = true;
      PeriodSelectionType = PeriodSelectionTypeEnum.Day;
      tsBtnPeriod.Text = tsItemPeriodDays.Text;
    }

    private void tsPeriodYearsMonths_Paint(object sender, PaintEventArgs e)
    {

    }

    private void tsItemPeriodToday_Click(object sender, EventArgs e)
    {
      // Every shortcut click goes the same way: set the shortcut, which raises DateChanged at most
      // once, then record the user change, which may switch the filter on and notify again.
      setShorthandPeriod(ShorthandPeriodEnum.Today);
      userChangedPeriod();
    }

    private void tsItemPeriodYesterday_Click(object sender, EventArgs e)
    {
      setShorthandPeriod(ShorthandPeriodEnum.Yesterday);
      userChangedPeriod();
    }

    private void tsItemPeriodThisWeek_Click(object sender, EventArgs e)
    {
      setShorthandPeriod(ShorthandPeriodEnum.ThisWeek);
      userChangedPeriod();
    }

    private void tsItemPeriodLastWeek_Click(object sender, EventArgs e)
    {
      setShorthandPeriod(ShorthandPeriodEnum.LastWeek);
      userChangedPeriod();
    }

    private void tsItemPeriodThisMonth_Click(object sender, EventArgs e)
    {
      setShorthandPeriod(ShorthandPeriodEnum.ThisMonth);
      userChangedPeriod();
    }

    private void tsItemPeriodLastMonth_Click(object sender, EventArgs e)
    {
      setShorthandPeriod(ShorthandPeriodEnum.LastMonth);
      userChangedPeriod();
    }

    private void tsItemPeriodLast30Days_Click(object sender, EventArgs e)
    {
      setShorthandPeriod(ShorthandPeriodEnum.Last30Days);
      userChangedPeriod();
    }

    private void tsItemPeriodLast10Days_Click(object sender, EventArgs e)
    {
      setShorthandPeriod(ShorthandPeriodEnum.Last10Days);
      userChangedPeriod();
    }

    private void tsItemPeriodLast3Days_Click(object sender, EventArgs e)
    {
      setShorthandPeriod(ShorthandPeriodEnum.Last3Days);
      userChangedPeriod();
    }

    private Period getLastDaysPeriod(int daysCount)
    {
      // expandTo is passed as in the other "last N days" ranges, so these compare equal to the
      // menu tags.
      return new Period(DateTime.Today.AddDays(-daysCount), DateTime.Today, expandTo: true);
    }

    private void setShorthandPeriod(ShorthandPeriodEnum value)
    {
      // Each shortcut switches the selection type, which sets a period of its own, and then sets
      // its period, which may equal that one and so raise nothing. Listeners are told once, here,
      // when the period differs from the one before the shortcut.
      Period periodBefore = _period;
      // The outer lock covers both the mode switch and the final period. The single notification
      // after the try block depends on that.
      lockEvents();
      try
      {
        applyShorthandPeriod(value);
      }
      finally
      {
        unlockEvents();
      }
      // dateChanged still checks the counter, so nothing is raised here if a caller further out
      // holds its own lock.
      if (_period != null && !_period.Equals(periodBefore))
        dateChanged();
    }

    private void applyShorthandPeriod(ShorthandPeriodEnum value)
    {
      // Stored first, but the rebuild triggered by a changed Period re-derives it in
      // showShorthandPeriodInMenu.
      _shorthandPeriod = value;
      switch (value)
      {
        case ShorthandPeriodEnum.Last3Days:
          // The selection-type switch sets an intermediate period of its own. The lock stops that
          // from reaching listeners; setShorthandPeriod raises DateChanged once at the end.
          lockEvents();
          try
          {
            this.PeriodSelectionType = PeriodSelectionTypeEnum.Custom;
          }
          finally
          {
            unlockEvents();
          }
          Period = getLastDaysPeriod(3);
          break;
        case ShorthandPeriodEnum.Last10Days:
          lockEvents();
          try
          {
            this.PeriodSelectionType = PeriodSelectionTypeEnum.Custom;
          }
          finally
          {
            unlockEvents();
          }
          Period = getLastDaysPeriod(10);
          break;
        case ShorthandPeriodEnum.Last30Days:
          lockEvents();
          try
          {
            this.PeriodSelectionType = PeriodSelectionTypeEnum.Custom;
          }
          finally
          {
            unlockEvents();
          }
          Period = getLastDaysPeriod(30);
          break;
        case ShorthandPeriodEnum.LastMonth:
          lockEvents();
          try
          {
            this.PeriodSelectionType = PeriodSelectionTypeEnum.YearMonth;
          }
          finally
          {
            unlockEvents();
          }
          // AddMonths clamps the day, so the 31st of a month gives the last day of the previous
          // month. Year and month are read from that date, which also handles January.
          DateTime dateLastMonth = DateTime.Today.AddMonths(-1);
          Period = new Period(dateLastMonth.Year, dateLastMonth.Month);
          break;
        case ShorthandPeriodEnum.ThisMonth:
          lockEvents();
          try
          {
            this.PeriodSelectionType = PeriodSelectionTypeEnum.YearMonth;
          }
          finally
          {
            unlockEvents();
          }
          Period = new Period(DateTime.Today.Year, DateTime.Today.Month);
          break;
        case ShorthandPeriodEnum.LastWeek:
          lockEvents();
          try
          {
            this.PeriodSelectionType = PeriodSelectionTypeEnum.Week;
          }
          finally
          {
            unlockEvents();
          }
          // Uses the week containing the date seven days back, with that date's year, matching the
          // tag built in the constructor.
          DateTime dateLastWeek = DateTime.Today.AddDays(-7);
          Period = new Period(dateLastWeek.Year, Period.GetWeekNumber(dateLastWeek), PeriodTypeEnum.Week);
          break;
        case ShorthandPeriodEnum.ThisWeek:
          lockEvents();
          try
          {
            this.PeriodSelectionType = PeriodSelectionTypeEnum.Week;
          }
          finally
          {
            unlockEvents();
          }
          Period = new Period(DateTime.Today.Year, Period.GetWeekNumber(DateTime.Today), PeriodTypeEnum.Week);
          break;
        case ShorthandPeriodEnum.Yesterday:
          lockEvents();
          try
          {
            this.PeriodSelectionType = PeriodSelectionTypeEnum.Day;
          }
          finally
          {
            unlockEvents();
          }
          Period = new Period(DateTime.Today.AddDays(-1), PeriodTypeEnum.Day);
          break;
        case ShorthandPeriodEnum.Today:
          lockEvents();
          try
          {
            this.PeriodSelectionType = PeriodSelectionTypeEnum.Day;
          }
          finally
          {
            unlockEvents();
          }
          Period = new Period(DateTime.Today, PeriodTypeEnum.Day);
          break;
      }
    }

    private void tsItemPeriodCustom_Click(object sender, EventArgs e)
    {
      // Only switches to Custom mode. The pickers then show the current period's range, and the
      // user flag is set when a picker value changes.
      PeriodSelectionType = PeriodSelectionTypeEnum.Custom;
    }

    #endregion

  }
}
