/*
 * Hosts the module's codebook: ShowCodeBook creates one ExtraPayCodeBook on its first call,
 * initializes it through CodebookHelper with the module's infrastructure and invoker, then adds it
 * docked to fill the control.
 */
using Quaretix.InShop.Designer.Codebooks;

namespace Quaretix.InShop.Designer.Modules.ExtraPay
{
  public partial class ModuleControl : System.Windows.Forms.UserControl
  {
    private System.ComponentModel.IContainer components = null;
    private BaseCodebook codebook = null;

    #region ModuleControl() Construct and destruct
    public ModuleControl()
    {
      InitializeComponent();
    }

    #endregion

    public void ShowCodeBook()
    {
      // Created lazily, so later tree selections reuse the same codebook instance.
      if(codebook == null)
      {
        codebook = new ExtraPayCodeBook();
        CodebookHelper.InstantiateCodebook(this, true, codebook, InstanceInfo.Infrastructure, InstanceInfo.Invoker);
      }
      if(codebook != null)
      {
        this.Controls.Add(codebook);
        codebook.Dock = System.Windows.Forms.DockStyle.Fill;
      }
    }

  }
}
