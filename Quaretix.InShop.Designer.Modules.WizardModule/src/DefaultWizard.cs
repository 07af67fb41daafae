/*
 * Runs a multi-page wizard dialog. A subclass registers pages, which must be UserControls
 * implementing IWizardPage, through AddWizardPage. StartWizard then orders them into a chain,
 * starting from the single page nobody links to and following each MainNextPageKey, stacks them in
 * the page panel and shows the first. Next, Back and navigator links all end in MoveToStep, which
 * brings the target page to front and updates the buttons, headline, step counter and navigator. A
 * page whose NextPageKey is its own key is the last one, and moving on from it sets DialogResult
 * OK. Closing the form validates the pages, asks the user how to proceed, then saves the pages and
 * notifies each of them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.GUI.Dialogs;


namespace Quaretix.InShop.Designer.Modules.WizardModule
{
  public partial class DefaultWizard : Form
  {

    /// <summary>
    /// Obsahuje nadstránky, které odpovidájí jednotlivým záložkám.
    /// Naplní se voláním AddWizardPage.
    /// </summary>
    Dictionary<string, IWizardPage> wizardDictionary = new Dictionary<string, IWizardPage>();
    
    
    /// <summary>
    /// Set by MoveToStep: true while the shown page is the last one, whose NextPageKey equals its
    /// own PageKey.
    /// </summary>
    protected bool IsLastPage = false;

    /// <summary>
    /// When false, MoveToStep disables Cancel on reaching the last page; nothing in MoveToStep
    /// enables it again.
    /// </summary>
    protected bool IsCancelAtLastPageEnabled = true;

    protected bool ConfirmClose = true;
    private string _defaultCaption;

    /// <summary>
    /// Headline shown when the current page's PageCaption is null or empty.
    /// </summary>
    public string DefaultCaption
    {
      get { return _defaultCaption; }
      set { _defaultCaption = value; }
    }

    /// <summary>
    /// Null until StartWizard's first MoveToStep; only MoveToStep sets it.
    /// </summary>
    public IWizardPage CurrentPage
    {
      get
      {
        return _currentPage;
      }
      private set
      {
        _currentPage = value;
      }
    }

    /// <summary>
    /// When false, LinkClicked ignores navigator link clicks, so only Next and Back change pages.
    /// </summary>
    public bool LinkClickEnabled
    {
      get { return _linkClickEnabled; }
      set { _linkClickEnabled = value; }
    }

    private bool _linkClickEnabled = true;
    /// <summary>
    /// StartWizard hands the navigator the ordered pages, and MoveToStep refreshes its links for
    /// each shown page. FormClosing asks it whether anything needs saving and whether all pages
    /// were visited.
    /// </summary>
    private NaviPanel np = new NaviPanel();

    public DefaultWizard()
    {
      InitializeComponent();

      // Localized texts replace the designer texts only when the infrastructure and its language
      // manager exist; otherwise the designer texts stay.
      if (InstanceInfo.Infrastructure!=null && InstanceInfo.Infrastructure.LanguageManager != null)
      {
        btnNext.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1668);
        btnBack.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1667);
        btnCancel.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3628);
        toolTip1.SetToolTip(btnCancel, InstanceInfo.Infrastructure.LanguageManager.GetString(4537));
      }
    }

    /// <summary>
    /// Spustí zobrazení vizarda na zadané stránce
    /// </summary>
    /// <param name="pageKey">Klíč stránky</param>
    void MoveToStep(string pageKey)
    {
      // Moving to the page already shown ends the wizard, because setting DialogResult closes a
      // modal form with OK. The last page points to itself, so clicking Next there lands here.
      if (CurrentPage!=null && CurrentPage.PageKey == pageKey)
      {
        DialogResult = System.Windows.Forms.DialogResult.OK;
      }
      else
      {
        
        // An unregistered key makes the dictionary indexer throw KeyNotFoundException.
        CurrentPage = wizardDictionary[pageKey];
        ((UserControl)CurrentPage).BringToFront();
        
        this.HelpButton = !string.IsNullOrEmpty(CurrentPage.HelpKeyword);
        
        btnNext.Enabled = true;
        // Back is enabled only when some page's NextPageKey names this page (see getPreviewPage).
        btnBack.Enabled = getPreviewPage() != null;

        // On the last page Next gets the finishing text, and the next click reaches the OK branch
        // above.
        if (CurrentPage.PageKey == CurrentPage.NextPageKey)
        {
          btnNext.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2263);
          if (!IsCancelAtLastPageEnabled) btnCancel.Enabled = false;
          IsLastPage = true;
        }
        else
        {
          btnNext.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1668);
          IsLastPage = false;
        }
        btnBack.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1667);
        lblHeadLine.Text = !string.IsNullOrEmpty(CurrentPage.PageCaption) ? CurrentPage.PageCaption : DefaultCaption;

        // The step number is the position in the ordered list: for the third of five pages the
        // index is 2, so the label shows 3 and 5.
        lblStepOfNumber.Text = string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(4051), sortedPages.IndexOf(CurrentPage) + 1, wizardDictionary.Keys.Count);

        np.refreshLinksState(CurrentPage);
        CurrentPage.Shown();
      }
    }


    /// <summary>
    /// Přidá stránku průvodce
    /// </summary>
    /// <param name="wizardPage">Stránka průvodce</param>
    protected void AddWizardPage(IWizardPage wizardPage)
    {
      // StartWizard docks every page into the page panel and MoveToStep brings it to front, so any
      // other type is rejected with ArgumentException.
      if (!(wizardPage is UserControl))
        throw new ArgumentException(
          string.Format("Parametr wizardPage musí být typu {0}.", typeof(UserControl).FullName)
        );
      wizardPage.Wizard = this;
      // Pages are keyed by PageKey, so a second page with the same key makes Dictionary.Add throw.
      wizardDictionary.Add(wizardPage.PageKey, wizardPage);
    }

    /// <summary>
    /// Metoda pro vyčistění seznamu stránek průvodce.
    /// </summary>
    protected void ClearWizardPage() {
      wizardDictionary.Clear();
    }

    /// <summary>
    /// Startuje průvodce - je volána potomkem
    /// </summary>
    protected void StartWizard()
    {
      // Nejprve vycistime stranky...
      pnlWizardPages.Controls.Clear();

      // A fresh history is created for each start; Next and link moves push the key of the page
      // being left.
      history = new Stack<string>();

      // seradime stranky podle navaznosti
      sortedPages = new List<IWizardPage>(wizardDictionary.Values);

      // Drops every page that is some page's MainNextPageKey target, leaving the pages nobody
      // points to. For A→B, B→C, C→C it removes B, then C, then C again (a no-op), leaving A. With
      // one page this step is skipped, so a self-pointing single page stays. An unregistered
      // target key throws here.
      if (sortedPages.Count > 1)
      {
        foreach (IWizardPage iwp in wizardDictionary.Values)
        {
          sortedPages.Remove(wizardDictionary[iwp.MainNextPageKey]);
        }
      }

      if (sortedPages.Count == 0)
        throw new Exception("Průvodce nemá definovanou první stránku. Za první stránku průvodce se považuje stránka, na kterou se žádná jiná stránka neodkazuje pomocí vlastnosti IWizardPage.NextPageKey.");

      if (sortedPages.Count > 1)
        throw new Exception("Průvodce má definováno vícero prvních stránek. Za první stránků průvodce se považuje stránka, na kterou se žádná jiná stránka neodkazuje pomocí vlastnosti IWizardPage.NextPageKey.");

      string NextPageKey;
      // Follows MainNextPageKey from the first page until every registered page is listed; for
      // A→B→C it appends B, then C.
      while (!(sortedPages.Count == wizardDictionary.Count))
      {
        NextPageKey = sortedPages[sortedPages.Count - 1].MainNextPageKey;
        if (!wizardDictionary.ContainsKey(NextPageKey))
          throw new Exception(string.Format("Next page {0} not found!", NextPageKey));
        
        sortedPages.Add(wizardDictionary[NextPageKey]);
      }

      //Přidá stránky
      foreach (IWizardPage iwp in sortedPages)
      {
        ((UserControl)iwp).Dock = DockStyle.Fill;
        // All pages lie docked on top of each other in the same panel, and MoveToStep shows one by
        // bringing it to front.
        pnlWizardPages.Controls.Add((UserControl)iwp);
      }

      np.linkLabelClick += LinkClicked;
      np.LinksPrepared(sortedPages);
      np.Dock = DockStyle.Fill;
 
      pnlNavigator.Controls.Add(np);
      
      // CurrentPage is still null here, so MoveToStep skips its OK branch.
      MoveToStep(sortedPages[0].PageKey);
    }

    private void LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      if (_linkClickEnabled)
      {
        history.Push(CurrentPage.PageKey);
        // LinkData is used as the target page key; clicking the link of the page already shown
        // takes MoveToStep's OK branch.
        string pageKey = e.Link.LinkData.ToString();
        MoveToStep(pageKey);
      }
    }

    /// <summary>
    /// Metoda zvaliduje data na aktuální stránce a přejde na další stránku.
    /// </summary>
    /// <remarks>
    /// Metoda je volána v JP.
    /// </remarks>
    public void MoveToNextStep()
    {
      try
      {
        ValidationResult validationResult;
        // Pages implementing IWizardPageExtend with CallSaveOnNextPage set save as well as
        // validate before moving on; all others only validate.
        if (CurrentPage is IWizardPageExtend 
          && (CurrentPage as IWizardPageExtend).CallSaveOnNextPage)
        {
          validationResult = CurrentPage.ValidAndSave();
        }
        else
        {
          validationResult = CurrentPage.Validate();
        }

        // On failure the message is shown and the wizard stays on the page, with nothing pushed to
        // history.
        if (!validationResult.Result)
        {
          MessageBox.Show(validationResult.ResultMsg, "Chyba", MessageBoxButtons.OK, MessageBoxIcon.Error);
          return;
        }
        history.Push(CurrentPage.PageKey);
        MoveToStep(CurrentPage.NextPageKey);
      }
      catch (Exception ex)
      {
        // Exceptions are logged and not rethrown.
        ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
      }
    }

    /// <summary>
    /// Povolí postup na další stránku
    /// </summary>
    /// <remarks>
    /// Metoda je volána v JP.
    /// </remarks>
    public void EnableMoveToNextStep()
    {
      btnNext.Enabled = true;
    }

    /// <summary>
    /// Blokuje postup na další stránku
    /// </summary>
    /// <remarks>
    /// Metoda je volána v JP.
    /// </remarks>
    public void DisableMoveToNextStep()
    {
      btnNext.Enabled = false;
    }

    /// <summary>
    /// Stránka nastavená před aktuální. 
    /// </summary>
    /// <returns>Předešlá stránka, pokud zadaný klíč neodpovídá žádné stránce, vrací se null</returns>
    IWizardPage getPreviewPage()
    {
      // Matches on NextPageKey rather than MainNextPageKey, so whichever page currently points
      // here counts as previous; the first match in sortedPages order wins.
      foreach (IWizardPage ip in sortedPages)
        if (ip.NextPageKey == CurrentPage.PageKey)
          return ip;
      
      return null;
    }
     

    /// <summary>
    /// Metoda přejde na předcházející stránku.
    /// </summary>
    /// <remarks>
    /// Metoda je volána v JP.
    /// </remarks>
    public void MoveToBackStep()
    {
      try
      {
        // MoveToStep disables Back when this lookup finds nothing; any exception here is logged
        // and not rethrown.
        MoveToStep(getPreviewPage().PageKey);
      }
      catch (Exception ex)
      {
        ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
      }
    }

    /// <summary>
    /// Povoluje posun zplátky na předchozí stránku
    /// </summary>
    /// <remarks>
    /// Metoda je volána v JP.
    /// </remarks>
    public void EnableMoveToBackStep()
    {
      btnBack.Enabled = true;
    }

    /// <summary>
    /// Nepovoluje posun zpátky na předchozí stránku.
    /// </summary>
    /// <remarks>
    /// Metoda je volána v JP.
    /// </remarks>
    public void DisableMoveToBackStep()
    {
      btnBack.Enabled = false;
    }


    /// <summary>
    /// Metoda mění titulek na tlačítku Next.
    /// </summary>
    /// <remarks>
    /// Metoda je volána v JP.
    /// </remarks>
    public void SetBtnNextText(string strBtnName)
    {
      btnNext.Text = strBtnName;
    }

    /// <summary>
    /// Metoda mění titulek na tlačítku Back.
    /// </summary>
    /// <remarks>
    /// Metoda je volána v JP.
    /// </remarks>
    public void SetBtnBackText(string strBtnName)
    {
      btnBack.Text = strBtnName;
    }

    /// <summary>
    /// Zobrazí help u stránky průvodce
    /// </summary>
    public void ShowWizardPageHelp()
    {
      // Looks up the keyword in the help namespace's keyword index. Without a keyword nothing
      // happens, which matches MoveToStep hiding the help button.
      if (!string.IsNullOrEmpty(CurrentPage.HelpKeyword))
        Help.ShowHelp(this, InstanceInfo.Infrastructure.HelpProvider.HelpNamespace, HelpNavigator.KeywordIndex, CurrentPage.HelpKeyword);
    }

    private void btnNext_Click(object sender, EventArgs e)
    {
      MoveToNextStep();
    }

    private void DefaultWizard_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
    {
      ShowWizardPageHelp();
    }

    private void btnBack_Click(object sender, EventArgs e)
    {
      MoveToBackStep();
    }

    private void DefaultWizard_FormClosing(object sender, FormClosingEventArgs e)
    {
      // When the navigator reports nothing to save, the form closes with no validation, no saving
      // and no WizardClosing calls.
      try
      {
        //pokud není potřeba ukládat, nemusíme dialog pro ukládání zobrazovat
        if (!np.IsToSave())
          return;

        bool saveOnExit = false;

        string errors = string.Empty;

        ValidationResult vrTmp = new ValidationResult();
        // Checks pages in dictionary order. The first page that cannot close brings up a Yes/No
        // question, where No cancels closing, and the loop then stops.
        foreach (IWizardPage page in wizardDictionary.Values)
        {
          if (!page.CanClose)
          {
            e.Cancel =
              StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(0),
                                      InstanceInfo.Infrastructure.LanguageManager.GetString(3720),
                                      MessageBoxButtons.YesNo,
                                      MessageBoxIcon.Question) == DialogResult.Yes ? false : true;

            break;
          }

          // Only the first failing page's message is collected, because the loop stops there.
          vrTmp = page.Validate();
          if (!vrTmp.Result)
          {
            errors = errors + string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(4536), page.NavigatorCaption, vrTmp.ResultMsg);
            break;
          }
        }

        // If any page is unvisited, the collected errors are replaced by the unvisited message; in
        // both cases a prompt text is appended. In the dialog, Cancel keeps the form open, No
        // closes without saving and Yes saves as usual.
        if (!np.AreAllPagesVisited() || !vrTmp.Result)
        {
          if (!np.AreAllPagesVisited())
            errors = InstanceInfo.Infrastructure.LanguageManager.GetString(4534) + InstanceInfo.Infrastructure.LanguageManager.GetString(4535);
          else
            errors = errors + InstanceInfo.Infrastructure.LanguageManager.GetString(4535);

          switch (StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(0),
                                          errors,
                                          MessageBoxButtons.YesNoCancel,
                                          MessageBoxIcon.Error))
          {
            case DialogResult.Cancel:
              e.Cancel = true;
              return;
            case DialogResult.No:
              // Setting this skips the save step below; pages still receive WizardClosing.
              saveOnExit = true;
              break;
          }
        }

        if (!e.Cancel)
        {
          foreach (IWizardPage page in wizardDictionary.Values)
          {
            if (!saveOnExit)
            {
              // Every page is saved unless it implements IWizardPageExtend with
              // NotCallSaveOnCloseWizard set.
              if (!(page is IWizardPageExtend) || (page is IWizardPageExtend && !(page as IWizardPageExtend).NotCallSaveOnCloseWizard) )
              {
                page.ValidAndSave();
              }
            }
            // Each page gets the same event args, so it can still set Cancel.
            page.WizardClosing(sender, e);
          }
        }
      }
      catch (Exception ex)
      {
        // Exceptions are logged and swallowed, and the close proceeds unless Cancel was already
        // set.
        ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
      }
    }

    /// <summary>
    /// Built by StartWizard and null before it, so MoveToStep and getPreviewPage need StartWizard
    /// to run first.
    /// </summary>
    private List<IWizardPage> sortedPages;
    private IWizardPage _currentPage;
    private Stack<string> history;

    private void DefaultWizard_Paint(object sender, PaintEventArgs e) {
      // Fills a 50-pixel band just below the header panel with a vertical (90 degree) gradient
      // from light gray to the control color.
      Rectangle r = new Rectangle(0, panel1.Height, this.Width, 50);
      e.Graphics.FillRectangle(new LinearGradientBrush(r, Color.FromArgb(255, 225, 225, 225), SystemColors.Control, 90.0F), r);
    }

    private void panel1_Paint(object sender, PaintEventArgs e) {
      // Draws a 2-pixel gray line along the bottom edge of the header panel.
      e.Graphics.DrawLine(new Pen(Brushes.Gray, 2f), 0, panel1.Height, this.Width, panel1.Height);
    }

    /// <summary>
    /// Cancel closes the form through the DialogResult.Cancel and CancelButton settings from the
    /// designer, not through this handler.
    /// </summary>
    private void btnCancel_Click(object sender, EventArgs e) {

    }

  }
}
