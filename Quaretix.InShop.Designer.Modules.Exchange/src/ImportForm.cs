/*
 * An empty wizard step: a WizardForm whose constructor only creates a component container and sets
 * the title and font scaling, and whose Dispose releases that container.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.Modules.Exchange
{
  public class ImportForm : WizardForm
  {
    #region Designer
    private System.ComponentModel.IContainer components = null;

    public ImportForm()
    {
      InitializeComponent();
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Text = "ImportForm";
    }
    #endregion
  }
}
