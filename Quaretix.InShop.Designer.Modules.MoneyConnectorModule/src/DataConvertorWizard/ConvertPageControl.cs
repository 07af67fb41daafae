/*
 * Wizard page that runs the DataConvertorForm's conversion and shows its progress. Shown blocks
 * the wizard buttons and closing, then subscribes to the convertor's ConvertCountItems and
 * ConvertCompleted events and starts Convert. When a handler is raised on another thread, it
 * reaches the controls through Invoke. Progress goes through UpdateProgressBar, success moves the
 * wizard to the confirmation page, and failure shows the exception text through ShowException.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.DataConnectors;
using Quaretix.InShop.DataConnectors.Log;
using Quaretix.InShop.DataExchange.DataConnectors;
using Quaretix.InShop.Designer.Modules.WizardModule;
using EventArgsSetCountConvert = Quaretix.InShop.DataExchange.DataConnectors.DataConnectorConvertor.EventArgsSetCountConvert;

namespace Quaretix.InShop.Designer.Modules.MoneyConnectorModule.DataConvertorWizard
{
  public partial class ConvertPageControl : UserControl, IWizardPage
  {
    private DefaultWizard _wizard;
    /// <summary>
    /// True while Convert runs, and WizardClosing cancels form closing while it is set.
    /// </summary>
    private bool exchangeActive = false;
    private bool _canClose = true;
    /// <summary>
    /// Delegate for UpdateProgressBar, created on the first cross-thread progress event and reused
    /// for every later one.
    /// </summary>
    private ProgressUpdate _delegateUpdate = null;

    public ConvertPageControl()
    {
      InitializeComponent();
    }

    #region Implementation of IWizardPage

    public string HelpKeyword
    {
      get { return String.Empty; }

    }

    public static string Key
    {
      get { return "ConvertPageControl"; }
    }

    public string PageKey
    {
      get { return Key; }
    }

    public string PageCaption
    {
      get { return InstanceInfo.Infrastructure.LanguageManager.GetString(3981); }
    }

    public string NavigatorCaption
    {
      get { return InstanceInfo.Infrastructure.LanguageManager.GetString(4527); }
    }

    public string MainNextPageKey
    {
      get { return ConfirmPageControl.Key; }
    }

    public string NextPageKey
    {
      get { return MainNextPageKey; }
    }

    public DefaultWizard Wizard
    {
      get { return _wizard; }
      set { _wizard = value; }
    }

    public bool CanClose
    {
      get { return _canClose; }
    }

    public ValidationResult ValidAndSave()
    {
      // The page has no inputs to check, so saving is only validation, and Validate returns a new
      // ValidationResult that this page sets nothing on.
      return Validate();
    }

    public ValidationResult Validate()
    {
      return new ValidationResult();
    }
    #endregion

    public delegate void ProgressDelegate();
    public delegate void ProgressDelegateExeption(Exception ex);

    public delegate void ProgressUpdate(EventArgsSetCountConvert e);

    public void SetProgressBarMaximum()
    {
      progressBar1.Value = progressBar1.Maximum;
    }

    public void UpdateProgressBar(EventArgsSetCountConvert e)
    {
      // ProgressBar.Value requires ActualItem to lie between 0 and the current Maximum. With
      // UseOnlyActual only the position changes, and the Maximum from an earlier event stays.
      if (e.UseOnlyActual)
      {
        progressBar1.Value = e.ActualItem;
        lItem.Text = e.ConvertName + " ( " + e.ActualItem + " / " + e.CountItems + " )";
      }
      else
      {
        // An unknown count shows an empty bar with Maximum 1 and the text "(0/?)". Otherwise, with
        // ActualItem 3 and CountItems 10, Maximum becomes 10, Value becomes 3 and the text reads
        // "Name ( 3 / 10 )".
        if (e.CountItems == 0)
        {
          progressBar1.Maximum = 1;
          progressBar1.Value = 0;
          lItem.Text = e.ConvertName + " (0/?)";
        }
        else
        {
          progressBar1.Maximum = e.CountItems;
          progressBar1.Value = e.ActualItem;
          lItem.Text = e.ConvertName + " ( " + e.ActualItem + " / " + e.CountItems + " )";
        }
      }
    }

    public void Shown()
    {
      
      lblHeader.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3981);
      
      rtbInfo.Visible = false;
      lItem.Visible = true;
      lItem.Text = String.Empty;

      // Both wizard buttons are disabled before the conversion starts, and only the
      // ConvertCompleted handler moves the wizard on.
      _wizard.DisableMoveToBackStep();
      _wizard.DisableMoveToNextStep();
      
      _canClose = false;
      
      exchangeActive = true;
      try
      {
        var parent  = (DataConvertorForm)_wizard;
        parent.ConnectorConvertor.ConvertCompleted += delegate(object sender, ExecuteCompletedEventArgs e)
              {
                // Raised off the UI thread, so each UI step goes through Invoke, and the log is
                // finished with the outcome state.
                if (progressBar1.InvokeRequired)
                {
                  var dlgProgress = new ProgressDelegate(SetProgressBarMaximum);
                  Invoke(dlgProgress);
          
                  States state;

                  if (e.IsSuccess)
                  {
                    state = States.Success;
                    dlgProgress = new ProgressDelegate(_wizard.MoveToNextStep);
                    Invoke(dlgProgress);

                  }
                  else
                  {
                    state = States.Failed;
                    var dlgExeption = new ProgressDelegateExeption(ShowException);
                    Invoke(dlgExeption, e.Exception);
                  }
                  
                  LogManager.Finish(state, null);
                }
                else
                {
                  // Raised on the UI thread, so the controls are updated directly.
                  progressBar1.Value = progressBar1.Maximum;
                  if (e.IsSuccess)
                    _wizard.MoveToNextStep();
                  else
                    ShowException(e.Exception);
                }
              };

        parent.ConnectorConvertor.ConvertCountItems += delegate(object sender, EventArgsSetCountConvert e)
              {
                if (progressBar1.InvokeRequired)
                {
                  if (_delegateUpdate == null) _delegateUpdate = UpdateProgressBar;
                  Invoke(_delegateUpdate, e);
                }
                else
                  UpdateProgressBar(e);
              };

        // Both handlers are attached before Convert starts, so none of its events are missed.
        parent.ConnectorConvertor.Convert();
          
      }
      catch(Exception ex)
      {
        ShowException(ex);
      }
      finally
      {
        // Reset once Convert returns or throws, which lets the wizard close again.
        exchangeActive = false;
        _canClose = true;
      }

    }

    public void ShowException(Exception ex)
    {
      lblHeader.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3984);
      lItem.Visible = false;
      rtbInfo.Visible = true;
      rtbInfo.Text = ex.ToString();
      // The exception text replaces the progress label, and the bar is coloured red.
      progressBar1.BackColor = Color.Red;
    }

    public void WizardClosing(object sender, FormClosingEventArgs e)
    {
      if (exchangeActive)
        e.Cancel = true;
    }
  }
}
