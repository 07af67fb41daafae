/*
 * Shows a dialog with one multi-line box where the user pastes a report text, which the caller
 * reads back through ReportText after the dialog returns. Its captions are filled only when the
 * caller assigns LanguageManager, which localizes the whole form at that moment. That assignment
 * therefore has to follow construction and come before the form is shown, or the form appears
 * without its texts.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Languages;

namespace Quaretix.InShop.Designer.Modules.WizardModule
{
  /// <summary>
  /// Okno pro vlozeni zaverecne zpravy o zalozeni serverove casti prodejny; texty podle klicu
  /// ServerConnectionReportForm.* jazykove tabulky.
  /// </summary>
  public class ServerConnectionReportForm : Form
  {
    private Label lblCaption;
    private TextBox tbReport;
    private Button btnOk;
    private Button btnCancel;
    private LanguageManager languageManager;

    public ServerConnectionReportForm()
    {
      lblCaption = new Label();
      tbReport = new TextBox();
      btnOk = new Button();
      btnCancel = new Button();
      SuspendLayout();
      lblCaption.Name = "lblCaption";
      lblCaption.Location = new Point(12, 9);
      lblCaption.Size = new Size(460, 30);
      tbReport.Name = "tbReport";
      tbReport.Multiline = true;
      tbReport.ScrollBars = ScrollBars.Both;
      tbReport.Location = new Point(12, 42);
      tbReport.Size = new Size(460, 250);
      // Anchored on all four sides, so the text box grows with the resizable form, while the
      // buttons, anchored bottom-right, stay in the corner.
      tbReport.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      btnOk.Name = "btnOk";
      btnOk.DialogResult = DialogResult.OK;
      btnOk.Location = new Point(276, 302);
      btnOk.Size = new Size(110, 25);
      btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      btnCancel.Name = "btnCancel";
      btnCancel.DialogResult = DialogResult.Cancel;
      btnCancel.Location = new Point(392, 302);
      btnCancel.Size = new Size(80, 25);
      btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      // Enter presses OK and Escape presses Cancel. Because AcceptsReturn stays false, Enter in
      // the report box presses OK rather than starting a new line.
      AcceptButton = btnOk;
      CancelButton = btnCancel;
      ClientSize = new Size(484, 339);
      Controls.AddRange(new Control[] { lblCaption, tbReport, btnOk, btnCancel });
      Name = "ServerConnectionReportForm";
      StartPosition = FormStartPosition.CenterParent;
      ShowInTaskbar = false;
      ResumeLayout(false);
    }

    /// <summary>
    /// Jazykovy manazer, podle nehoz se okno popise.
    /// </summary>
    public LanguageManager LanguageManager
    {
      get { return languageManager; }
      set
      {
        // Localization runs once per assignment; assigning null keeps the texts already set.
        languageManager = value;
        if (languageManager != null)
          languageManager.LocalizeControl(this);
      }
    }

    /// <summary>
    /// Text zaverecne zpravy.
    /// </summary>
    public string ReportText
    {
      // Reads and writes the text box directly, so the value is whatever the user typed, also
      // after Cancel.
      get { return tbReport.Text; }
      set { tbReport.Text = value; }
    }
  }
}
