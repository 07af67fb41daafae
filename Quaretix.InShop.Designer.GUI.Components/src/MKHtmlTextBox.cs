/*
 * A labeled edit control that exposes its text through HtmlText. Writing splits the incoming text
 * on CRLF into Lines, and reading returns Text unchanged. The constructor creates the components
 * container, and Dispose releases it when disposing is true.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Resources;

namespace Quaretix.InShop.Designer.GUI.Components
{
    #region class MKHtmlTextBox
    //------------------------------------------------
    /// <summary>
    /// QuaneRen Html Text Box Editor
    /// </summary> 
    public class MKHtmlTextBox : AVLabeledEdit
    {
        #region Dispose
        //-------------------------------------------
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }
        #endregion
        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
        #region
        private System.ComponentModel.IContainer components = null;
        //-------------------------------------------
        public MKHtmlTextBox()
        {
            InitializeComponent();
        }
        //-------------------------------------------
        public string HtmlText
        {
            get
            {
                return this.Text;
            }
            set
            {
               
                // Only CRLF separates lines, so a lone LF or CR stays inside a line.
                // StringSplitOptions.None keeps empty entries: "a\r\n\r\nb" becomes a, an empty
                // line and b, and a trailing CRLF adds a final empty line.
                string[] separators = new String[] { "\r\n" };
                if (value != null)
                {
                    Lines = value.Split(separators, StringSplitOptions.None);
                }
                else
                {
                    // A null value clears the text instead of throwing.
                    Text = string.Empty;
                }
            }
        }
        #endregion
    }
    //-------------------------------------------
    #endregion
}
