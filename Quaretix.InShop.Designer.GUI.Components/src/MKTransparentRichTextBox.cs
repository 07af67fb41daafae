/*
 * A rich text box that lets whatever lies behind it show through. The window is created with an
 * extended transparent style, and background painting is suppressed, so only the text is drawn.
 * Scroll bars are turned off in the constructor.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.GUI.Components
{
public class MKTransparentRichTextBox : System.Windows.Forms.RichTextBox
{
	private System.ComponentModel.IContainer components=null;

	public MKTransparentRichTextBox()
	{
		ScrollBars = RichTextBoxScrollBars.None;

	}
    
	protected override void Dispose( bool disposing )
	{
		if( disposing )
		{
			if(components != null)
			{
				components.Dispose();
			}
		}
		base.Dispose( disposing );
	}
	#region UserCode
    //*************************************************************
    //*************************************************************
    //* Overridden properties
    //*************************************************************
    //*************************************************************
    protected override CreateParams CreateParams 
    {
		get 
        {
			CreateParams createParams = base.CreateParams;
			// OR-ing keeps any extended styles the base control already set and adds only this
			// flag. The property is read when the window handle is created, so the flag applies
			// from creation.
			createParams.ExStyle |= 0x20; // WS_EX_TRANSPARENT
			return createParams;
		}
	}

	protected override void OnPaintBackground(PaintEventArgs pevent) 
    {
	    // do not paint background
	}
	#endregion
	#region Codt generate by WinForm -VS.NET Designer 
	private void InitializeComponent()
	{
			this.components = new System.ComponentModel.Container();
	}
	#endregion
}
}
