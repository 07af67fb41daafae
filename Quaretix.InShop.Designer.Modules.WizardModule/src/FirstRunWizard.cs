using System;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.Modules.WizardModule
{
  /// <summary>
  /// Pruvodce prvniho spusteni: uvod, demonstracni data, zakladni nastaveni obchodu a propojeni
  /// se serverovou casti prodejny.
  /// </summary>
  public class FirstRunWizard : DefaultWizard
  {
    public FirstRunWizard()
    {
      ChangeLanguage();
      AddWizardPage(new WizardPageStart());
      AddWizardPage(new DemoDataPage());
      AddWizardPage(new BasicSettings());
      AddWizardPage(new QuestionForServer());
      AddWizardPage(new ServerComunicationSettings());
      StartWizard();
    }

    /// <summary>
    /// Popise okno v aktivnim jazyce.
    /// </summary>
    public void ChangeLanguage()
    {
      DefaultCaption = InstanceInfo.Infrastructure.LanguageManager.GetString(4060);
      Text = DefaultCaption;
    }
  }
}
