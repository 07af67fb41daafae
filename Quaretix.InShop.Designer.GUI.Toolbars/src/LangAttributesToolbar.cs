/*
 * A toolbar control that keeps the `languages` list in step with the drop-down, so that combo
 * index i means `languages[i]` whenever the list is non-empty; when the list is empty, the combo
 * holds a single placeholder item instead. Callers fill it through one of the `RefreshLanguages`
 * overloads and read the choice back by index, ID or object. Button clicks and selection changes
 * are passed on to subscribers as events. `Infrastructure` must be set before refreshing or
 * selecting, because those steps read its language manager, active language and business core.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Modules;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Designer.GUI.Components
{
  public partial class LangAttributesToolbar : UserControl
  {
    public event EventHandler OnLanguageChanged;
    public event EventHandler OnAddLanguageClicked;
    public event EventHandler OnDeleteLanguageClicked;
    public event EventHandler OnCopyDefaultLangAttrs;
    public event EventHandler OnDisableLangAttrs;

    private DesignerInfrastructure infrastructure;
    private List<Language> languages;
    /// <summary>
    /// True only while `RefreshLanguages` rebuilds the list; it stops `OnLanguageChanged` and the
    /// not-enabled warning in `SelectLanguage` from firing during that rebuild.
    /// </summary>
    private bool disableEvents = false;

    /// <summary>
    /// Creates a new instance of LangAttributesToolbar class.
    /// </summary>
    public LangAttributesToolbar()
    {
      InitializeComponent();
      this.languages = new List<Language>();
    }

    public DesignerInfrastructure Infrastructure
    {
      get { return infrastructure; }
      set 
      { 
        this.infrastructure = value;
        if (infrastructure != null && infrastructure.LanguageManager != null)
        {
          this.tslInfo.Text = infrastructure.LanguageManager.GetString(184);
          this.tsbAddLangAttr.ToolTipText = infrastructure.LanguageManager.GetString(185);
          this.tsbDeleteLangAttr.ToolTipText = infrastructure.LanguageManager.GetString(186);
          // Adds a placeholder item and selects it, so the combo shows text before the first
          // refresh; `languages` is still empty, so `GetSelectedLanguageID` returns -1.
          this.tscLanguages.Items.Add(infrastructure.LanguageManager.GetString(187));
          this.tscLanguages.SelectedIndex = 0;
          this.tsCopyTexts.ToolTipText = infrastructure.LanguageManager.GetString(2608);
          tsCopyTexts.Text = infrastructure.LanguageManager.GetString(2608);
          UpdateButtons();
          this.tsDisableLang.ToolTipText = infrastructure.LanguageManager.GetString(2609);
          tsDisableLang.Text = infrastructure.LanguageManager.GetString(2609);
        }
      }
    }

    /// <summary>
    /// Enables/disables buttons on the toolbar.
    /// </summary>
    public void UpdateButtons()
    {
      // With a single language there is nothing to switch to and nothing that may be deleted, so
      // both the combo and the delete button stay off.
      this.tsbDeleteLangAttr.Enabled = languages.Count > 1;
      this.tsbAddLangAttr.Enabled = true;
      this.tscLanguages.Enabled = this.tsbDeleteLangAttr.Enabled;
      // These two depend on whether a handler is attached at the moment of the call, so
      // `UpdateButtons` must run again after subscribing to `OnDisableLangAttrs` or
      // `OnCopyDefaultLangAttrs`.
      tsDisableLang.Enabled = OnDisableLangAttrs != null;
      tsCopyTexts.Enabled = OnCopyDefaultLangAttrs != null;
    }

    public void RefreshLanguages(List<Language> langs)
    {

      disableEvents = true;

      // Store currently selected language ID.
      int id = GetSelectedLanguageID();
      bool selectedLangFound = false;

      this.tscLanguages.BeginUpdate();
      try
      {
        this.languages.Clear();
        this.tscLanguages.Items.Clear();

        foreach (Language l in langs)
        {
          this.languages.Add(l);
          this.tscLanguages.Items.Add(l.Name);

          // Needs `infrastructure.ActiveLanguage` to be non-null whenever the new list is
          // non-empty.
          if(l.IDLanguage == infrastructure.ActiveLanguage.IDLanguage)
            selectedLangFound = true;
        }

        // For an empty list, the placeholder item comes back and is selected at index 0.
        if (languages.Count == 0)
        {
          this.tscLanguages.Items.Add(infrastructure.LanguageManager.GetString(187));
          this.tscLanguages.SelectedIndex = 0;
        }
      }
      finally
      {
        this.tscLanguages.EndUpdate();
      }

      // The previous selection takes priority over the active language. For example, if ID 3 was
      // selected and the new list holds ID 3 at index 1, the combo ends on index 1.
      if (id > -1)
        SelectLanguage(id);
      else if(selectedLangFound)
        SelectLanguage(infrastructure.ActiveLanguage.IDLanguage);

      UpdateButtons();

      disableEvents = false;
    }

    #region SelectLanguage
    /// <summary>
    /// The ID is checked against the business core's enabled languages. If the language is not
    /// enabled, a warning appears outside a refresh, but it is still selected when it is in the
    /// list. If it is neither in the list nor enabled, the selection falls back to index 0. If it
    /// is enabled but missing from the list, the selection stays as it was.
    /// </summary>
    public void SelectLanguage(int id)
    {
      bool langFound = false;
      bool langIsEnabled = false;

      // Check if the language is enabled
      foreach(Language l in Infrastructure.BusinessCore.GetEnabledLangs())
      {
        if(l.IDLanguage == id)
        {
          langIsEnabled = true;
          break;
        }
      }
      if (!langIsEnabled && !disableEvents)
        StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(2212), infrastructure.LanguageManager.GetString(2213), MessageBoxButtons.OK, MessageBoxIcon.Warning);

      for (int i = 0; i <= languages.Count - 1; i++)
      {
				if (languages[i].IDLanguage == id)
				{
					this.tscLanguages.SelectedIndex = i;
					langFound = true;
					break;
				}
      }

      if (!langFound && !langIsEnabled && (this.tscLanguages.Items.Count > 0))
        this.tscLanguages.SelectedIndex = 0;
    }
    #endregion

    public int GetSelectedLanguageID()
    {
			// Returns -1 for no list, a disposed combo or no selection. This also keeps the
			// placeholder index from being used against an empty list.
			if ((this.languages.Count > 0) && !tscLanguages.IsDisposed && (tscLanguages.Items != null) && (tscLanguages.Items.Count > 0) && (tscLanguages.SelectedIndex > -1))
        return languages[this.tscLanguages.SelectedIndex].IDLanguage;
      return -1;
    }

    public Language GetSelectedLanguage()
    {
      // Returns null in the same cases, except that the disposed check is absent.
      if ((this.languages.Count > 0) && (this.tscLanguages.Items.Count > 0) && (this.tscLanguages.SelectedIndex > -1))
        return languages[this.tscLanguages.SelectedIndex];
      return null;
    }

    public bool LanguageExists(int id)
    {
      bool result = false;

      for (int i = 0; i <= languages.Count - 1; i++)
      {
        if (languages[i].IDLanguage == id)
        {
          result = true;
          break;
        }
      }

      return result;
    }

    public List<Language> Languages
    {
      // Returns the internal list itself, so any change a caller makes also changes this toolbar's
      // list.
      get { return languages; }
    }

    private void tscLanguages_SelectedIndexChanged(object sender, EventArgs e)
    {
			if ((OnLanguageChanged != null) && !disableEvents)
        OnLanguageChanged(this, e);
    }

    private void tsbDeleteLangAttr_Click(object sender, EventArgs e)
    {
      if (OnDeleteLanguageClicked != null)
      {
				// This counts combo items, not languages. After the handlers run, the selection is
				// reset to the first item.
				if (this.tscLanguages.Items.Count > 1)
				{
					OnDeleteLanguageClicked(this, e);
					this.tscLanguages.SelectedIndex = 0;
				}
				else
				{
					StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(2167), infrastructure.LanguageManager.GetString(2166), MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
      }
    }

    private int GetEnabledLangCount()
    {
      // Defaults to 10. If the value does not parse, `TryParse` yields 0, which falls back to 10:
      // "3" gives 3, while "abc" or "-2" give 10.
      int pocetJazyku = 10;

      if (infrastructure.ConfigManager.SectionExists("Restrictions"))
      {
        if (infrastructure.ConfigManager.ValueExists("Restrictions", "LanguageCount"))
        {
          int.TryParse(infrastructure.ConfigManager.ReadValue("Restrictions", "LanguageCount"), out pocetJazyku);

          if (pocetJazyku < 1)
            pocetJazyku = 10;
        }
      }

      return pocetJazyku;
    }

    private void tsbAddLangAttr_Click(object sender, EventArgs e)
    {
      // No more language versions than the Restrictions/LanguageCount setting allows.
      if (languages.Count >= GetEnabledLangCount())
      {
        StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(185), infrastructure.LanguageManager.GetString(3846), MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return;
      }

      // Clearing `ActiveControl` makes the focused control raise its leave and validation events
      // before the add handlers run; focus is restored afterwards. `ParentForm` must be non-null.
      Control control = ParentForm.ActiveControl;
      ParentForm.ActiveControl = null;

      if (OnAddLanguageClicked != null)
      {
				OnAddLanguageClicked(this, e);
      }

			ParentForm.ActiveControl = control;
    }

    public void RefreshLanguages(BasicCollection collection)
    {
      List<Language> langs = new List<Language>();
      Language lang = null;
      Language[] enabledLangs = Infrastructure.BusinessCore.GetEnabledLangs();

      for (int i = 0; i <= collection.Count - 1; i++)
      {
        // Each item's "Language" value must be a `Language`; otherwise the cast throws.
        lang = (Language)((BaseBusinessObject)collection[i]).GetValue("Language");
        langs.Add(lang);
      }
      RefreshLanguages(langs);
    }

    public BaseBusinessObject GetLanguageAttribute(BasicCollection collection, int idLanguage)
    {
      BaseBusinessObject bo = null;
		
      for (int i = 0; i <= collection.Count - 1; i++)
      {
				// Returns the first item whose "IDLanguage" matches, or null if none does; the
				// value must be a boxed int for the unboxing cast to succeed.
				if ((int)((BaseBusinessObject)collection[i]).GetValue("IDLanguage") == idLanguage)
				{
					bo = (BaseBusinessObject)collection[i];
					break;
				}
      }

      return bo;
    }

    public int ComboBoxSelectedIndex
    {
      // This is the raw combo index, so it can be 0 for the placeholder while `languages` is
      // empty.
      get { return tscLanguages.SelectedIndex; }
    }

    private void tsCopyTexts_Click(object sender, EventArgs e)
    {
      if (OnCopyDefaultLangAttrs != null)
      {
        // Unlike the other events, which pass the toolbar, this one passes the clicked button as
        // sender.
        OnCopyDefaultLangAttrs(sender, e);
      }
    }

    private void tsDisableLang_Click(object sender, EventArgs e)
    {
      if (OnDisableLangAttrs != null)
      {
        // The clicked button is passed as sender here as well.
        OnDisableLangAttrs(sender, e);
      }
    }
  }
}
