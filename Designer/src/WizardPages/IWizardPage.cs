using Quaretix.InShop.Designer.Modules;

namespace Quaretix.InShop.Designer.WizardPages
{
  /// <summary>
  /// Interface operation with Wizard
  /// </summary>
  interface IWizardPage
  {
    DesignerInfrastructure Infrastructure
    {
      set;
      get;
    }

    Wizard Wizard
    {
      set;
      get;
    }

    /// <summary>
    /// Display Page with actual parameters
    /// </summary>
    /// <param name="firstShow">Firts diplay page</param>
    void PageShow(bool firstShow);

    /// <summary>
    /// Update GUI
    /// </summary>
    void UpdateGUI();

    /// <summary>
    /// Return next page index
    /// </summary>
    /// <param name="nextBottonPressed"></param>
    /// <returns></returns>
    int GetNextPageIndex(bool nextBottonPressed);
  }
}
