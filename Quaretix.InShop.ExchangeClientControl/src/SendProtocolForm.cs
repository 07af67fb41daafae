/*
 * Dialog that collects an email, subject and note, with its texts taken from the given language
 * manager. Closing with OK is refused unless the email fits a simple pattern and the subject is
 * not blank; in that case an error label appears. Callers read the trimmed values through the
 * properties afterwards.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Components;

namespace Quaretix.InShop.Designer.Modules.Exchange
{
  public partial class SendProtocolForm : Form
  {
    private Quaretix.InShop.Designer.Languages.LanguageManager _LanguageManager;

    public SendProtocolForm(Quaretix.InShop.Designer.Languages.LanguageManager languageManager)
    {
      // Stored before UpdateGui, which reads it; InitializeComponent must run first because
      // UpdateGui sets texts on the controls it creates.
      _LanguageManager = languageManager;
      InitializeComponent();
      UpdateGui();
    }

    #region Properties
    public string Email
    {
      get
      {
        return lEmail.Text.Trim();
      }
    }

    public string Subject
    {
      get
      {
        return lSubject.Text.Trim();
      }
    }

    public string Note
    {
      get
      {
        return lNote.Text.Trim();
      }
    }
    #endregion

    #region Methods
    private void UpdateGui()
    {
      avThinPanel1.Text = _LanguageManager.GetString(2398);
      lNote.LabelText = _LanguageManager.GetString(2393);
      lSubject.LabelText = _LanguageManager.GetString(2394);
      lEmail.LabelText = _LanguageManager.GetString(2395);      
      // Prefills the subject, so the non-empty check passes unless the user clears it.
      lSubject.Text = _LanguageManager.GetString(2396);
      btnOK.Text = _LanguageManager.GetString(2397);
      btnCancel.Text = _LanguageManager.GetString(13);
      ThemeColorManager.ThemeForm(this);
    }
    #endregion

    #region Events    
    private void avThinPanel1_Paint(object sender, PaintEventArgs e)
    {
    }

    private void btnOK_Click(object sender, EventArgs e)
    {
    }

    private bool MailValidation(string mail)
    {
      if (System.Text.RegularExpressions.Regex.IsMatch(mail,@"\S+@\S+\.\S+"))
        return true;
      return false;
    }

    private void SendProtocolForm_FormClosing(object sender, FormClosingEventArgs e)
    {
      // Only an OK close is validated; any other result closes without checks.
      if(DialogResult==System.Windows.Forms.DialogResult.OK)
      {      
        // Written back trimmed, so the field shows exactly the text being validated.
        lEmail.Text=lEmail.Text.Trim();
        e.Cancel=!MailValidation(lEmail.Text); 
        if (!e.Cancel)
          e.Cancel=lSubject.Text.Trim()==string.Empty;
      
        if (e.Cancel)
        {
          lError.Visible=true;
          lError.Text=_LanguageManager.GetString(2399);
        }      
      }
    }
    #endregion

    private void lError_Click(object sender, EventArgs e)
    {

    }    
  }
}
