/*
 * Defines an otherwise empty Windows Forms form. The constructor runs the designer setup, which
 * creates a component container, sets font-based scaling and sets the caption.
 */
using System.ComponentModel;
using System.Windows.Forms;


namespace Quaretix.InShop.Designer.GUI.Components
{
    public class BroserForm : System.Windows.Forms.Form
    {
        #region Konstruktory a destruktory
        public BroserForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// Cleanup any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // The container is released only on an explicit dispose, not from the finalizer; the
            // base form is disposed in both cases.
            if( disposing )
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        #endregion
        #region Designer generated code
        private System.ComponentModel.IContainer components=null;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Text = "BroserForm";
        }
        #endregion
    }
}
