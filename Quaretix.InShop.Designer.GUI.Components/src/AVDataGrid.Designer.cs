namespace Quaretix.InShop.Designer.GUI.Components
{
  partial class AVDataGrid {
    private System.ComponentModel.IContainer components;

    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AVDataGrid));
      this.stateImages = new System.Windows.Forms.ImageList(this.components);
      ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
      this.SuspendLayout();
      // 
      // stateImages
      // 
      this.stateImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("stateImages.ImageStream")));
      this.stateImages.TransparentColor = System.Drawing.Color.Transparent;
      this.stateImages.Images.SetKeyName(0, "");
      ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
      this.ResumeLayout(false);
    }
  }
}
