/*
 * A docked, gradient-framed information banner that shows rich text in lblInfoText, with an info
 * picture the text flows around, an optional "more..." help link, a close button and up/down
 * scroll buttons. When a panel is assigned to ShowButtonContainer, a small show button is created
 * there and its visibility is kept opposite to the banner's: closing hides the banner and reveals
 * the button, and clicking the button brings the banner back. With AutoHide on, the banner's
 * visibility follows whether Text is empty. The scroll buttons appear only when the content is
 * taller than the label, and they are refreshed on text, resize and scroll-state changes.
 */
#region Using
#region System
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using Quaretix.InShop.Designer.GUI.Components.Properties;

using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;

using Quaretix.InShop.Designer.Languages;
#endregion
#endregion

namespace Quaretix.InShop.Designer.GUI.Components
{
  public class InfoPanel: UserControl
  {
    /// <summary>
    /// Kept here and also forwarded to the label's Owner, so both refer to the same control.
    /// </summary>
    private System.Windows.Forms.Control _owner = null;
    private LanguageManager languageManager;

    /// <summary>
    /// A non-empty topic shows the link; when no LinkClicked subscriber exists, the topic itself is
    /// what a link click tries to open.
    /// </summary>
    private string _helpTopic=null;
    /// <summary>
    /// Events use explicit accessors over private delegate fields; the close and link handlers
    /// raise them only when the field is non-null.
    /// </summary>
    private EventHandler _OnCloseClicked;
    public event EventHandler CloseClicked { add { _OnCloseClicked += value; } remove { _OnCloseClicked -= value; } }
    
    private EventHandler _OnLinkClicked;
    public event EventHandler LinkClicked { add { _OnLinkClicked += value; } remove { _OnLinkClicked -= value; } }

    /// <summary>
    /// Both stay null until ShowButtonContainer is assigned, because placeShowButton creates the
    /// button lazily; every use of _btnShowInfo is null-checked for that reason.
    /// </summary>
    private System.Windows.Forms.Panel _showButtonContainer=null;
    private System.Windows.Forms.Button _btnShowInfo = null;
    private bool _autoHide = false;
    private AVGradientPanel avGradientPanel1;
    private System.Windows.Forms.PictureBox pictInfo;
    private System.Windows.Forms.Button btnCloseInfo;
    private AVHTMLLabel lblInfoText;
    private LinkLabel linkLabel1;
    private Button btnUp;
    private Button btnDown;

    public InfoPanel()
    {
  		// This call is required by the Windows.Forms Designer.
  		InitializeComponent();

      // Registers the picture as a region the label's text wraps around instead of drawing over
      // it.
      lblInfoText.AddObjectToFloatAround(pictInfo);
      BackgroundImageEnabled = false;
      _autoHide = false;
    }

    /// <summary>
    /// Ctrl+click on the picture toggles whether it can be dragged; _pictOffset holds the grab
    /// point, and Point.Empty means no drag is in progress.
    /// </summary>
    private bool pictMoving=false;
    private bool _pictMovable = false;
    private Point _pictOffset=Point.Empty;
    #region Windows Form Designer generated code
    /// <summary>
    /// Cleans up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // The show button lives in a foreign container, not in this control's components, so it is
      // unhooked, detached from that container and disposed here explicitly.
      if (_btnShowInfo != null)
      {
        _btnShowInfo.Click -= new System.EventHandler(this._btnShowInfo_Click);
        if (_showButtonContainer != null) _showButtonContainer.Controls.Remove(_btnShowInfo);
        _btnShowInfo.Dispose();
        _btnShowInfo = null;
      }
      if( disposing )
  		{
        if( components != null )
        {
          components.Dispose() ;
        }
  		}
      base.Dispose( disposing );
    }
    private System.ComponentModel.IContainer components = null;
    #endregion
    
    /// <summary>
    /// Text lives in the label; under AutoHide an empty value hides the banner and a non-empty one
    /// shows it.
    /// </summary>
    public string Text
    {
      get { return lblInfoText.Text; }
      set
      {
        lblInfoText.Text = value;
        if (_autoHide)
        {
          Visible = !string.IsNullOrEmpty(value);
          // If the banner was already hidden, setting Visible to false raises no VisibleChanged,
          // so the show button is hidden directly here.
          if (string.IsNullOrEmpty(Text) && !Visible && _btnShowInfo != null) _btnShowInfo.Visible = false;
        }
      }
    }
    /// <summary>
    /// Only a non-empty value changes the link here, making it visible and a float-around region;
    /// updateGui later resets link visibility from HelpTopic.
    /// </summary>
    public string HelpTopic
    {
      get
      {
        return _helpTopic;
      }
      set
      {
        _helpTopic = value;
        if (!string.IsNullOrEmpty(_helpTopic))
        {
          linkLabel1.Visible = true;
          lblInfoText.AddObjectToFloatAround(linkLabel1);
        }
      }
    }
    /// <summary>
    /// Pushes the colour down to the label as well, since the label draws the visible text.
    /// </summary>
    public override Color ForeColor
    {
      get { return base.ForeColor; }
      set
      {
        base.ForeColor = value;
        lblInfoText.ForeColor = value;
      }
    }
    
    /// <summary>
    /// Turning AutoHide on applies the empty-text rule at once; turning it off leaves the current
    /// visibility alone.
    /// </summary>
    public bool AutoHide
    {
      get { return _autoHide; }
      set
      {
        _autoHide = value;
        if (_autoHide) Visible = !string.IsNullOrEmpty(Text);
      }
    }

    /// <summary>
    /// Assigning a manager immediately localizes the control and refreshes link visibility through
    /// updateGui.
    /// </summary>
    public LanguageManager LanguageManager
    {
      get { return languageManager; }
      set
      {
        languageManager = value;
        updateGui();
      }
    }
    public System.Windows.Forms.Panel ShowButtonContainer
    {
      get { return _showButtonContainer; }
      set
      {
        _showButtonContainer = value;
        placeShowButton();
      }
    }
    public System.Resources.ResourceManager ResourceManager
    {
      get { return lblInfoText.ResourceManager; }
      set { lblInfoText.ResourceManager = value; }
    }
    public System.Windows.Forms.Control Owner
    {
      get { return _owner; }
      set
      {
        _owner = value;
        lblInfoText.Owner = value;
      }
    }
    public float DefaultParagraphBottomMargin
    {
      get { return lblInfoText.DefaultParagraphBottomMargin; }
      set { lblInfoText.DefaultParagraphBottomMargin = value; }
    }
    public bool BackgroundImageEnabled
    {
      get { return avGradientPanel1.BackgroundImageEnabled; }
      set { avGradientPanel1.BackgroundImageEnabled = value; }
    }

    /// <summary>
    /// With a show button the banner hides itself and reveals the button; without one the banner
    /// stays visible and only the event is raised.
    /// </summary>
    private void btnCloseInfo_Click(object sender, EventArgs e)
    {
      if (_btnShowInfo != null)
      {
        _btnShowInfo.Visible = true;
        Hide();
      }

      if (_OnCloseClicked != null) _OnCloseClicked(this, e);
    }

    protected override void OnVisibleChanged(EventArgs e)
    {
      if (_btnShowInfo != null)
      {
        // The button shows only while the banner is hidden and, under AutoHide, only if there is
        // text to bring back; e.g. AutoHide on, Text empty, banner hidden gives a hidden button.
        _btnShowInfo.Visible = !Visible && (!_autoHide || !string.IsNullOrEmpty(Text));
      }
      base.OnVisibleChanged(e);
    }
    /// <summary>
    /// Creates the button once and adds it to the container only if it is not already there, so the
    /// Resize handler is attached once per add; it ends up 25x25 in the container's top-right
    /// corner.
    /// </summary>
    private void placeShowButton()
    {
      if (_showButtonContainer != null)
      {
        if (_btnShowInfo == null)
        {
          _btnShowInfo = new System.Windows.Forms.Button();
          _btnShowInfo.Image = Resources.btnQuestionMark_ArrowDown_20x20;
          _btnShowInfo.Size = new System.Drawing.Size(25, 25);
          _btnShowInfo.BackColor = System.Drawing.Color.Transparent;
          _btnShowInfo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
          _btnShowInfo.UseVisualStyleBackColor = false;
          _btnShowInfo.Click += new System.EventHandler(this._btnShowInfo_Click);
          _btnShowInfo.FlatAppearance.BorderSize = 0;
          _btnShowInfo.FlatAppearance.MouseOverBackColor = System.Drawing.Color.PaleTurquoise;
        }
        if (!_showButtonContainer.Controls.Contains(_btnShowInfo))
        {
          _showButtonContainer.Controls.Add(_btnShowInfo);
          _showButtonContainer.Resize += new System.EventHandler(this._showButtonContainer_Resize);
          _btnShowInfo.Name = "btnShowInfo";
          // Right-aligns the button; a container 300 wide gives Left = 300 - 25 = 275, and the
          // anchor keeps it there afterwards.
          _btnShowInfo.Left = _showButtonContainer.ClientSize.Width - _btnShowInfo.Width;
          _btnShowInfo.Top = 0;
          _btnShowInfo.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        }
        _btnShowInfo.Visible = !Visible;
      }
    }

    private void _showButtonContainer_Resize(object sender, EventArgs e)
    {
      // Repositioning is skipped in the designer.
      if (DesignMode) return;
      
      if (_showButtonContainer != null && _btnShowInfo != null) _btnShowInfo.Left = _showButtonContainer.ClientSize.Width - _btnShowInfo.Width;
    }

    private void _btnShowInfo_Click(object sender, System.EventArgs e)
    {
      Show();
      if (_btnShowInfo != null) _btnShowInfo.Visible = false;
    }

    private void updateGui()
    {
      if (languageManager != null) languageManager.LocalizeControl(this);
      linkLabel1.Visible = !string.IsNullOrEmpty(HelpTopic);
    }
    
    private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      // A subscriber takes over completely; otherwise only topics starting with the literal prefix
      // http: go to Process.Start, and any other non-empty topic does nothing.
      if (_OnLinkClicked != null) _OnLinkClicked(this, e);
      else
      {
        if (!string.IsNullOrEmpty(HelpTopic))
        {
          if (HelpTopic.StartsWith("http:"))
            System.Diagnostics.Process.Start(HelpTopic);
        }
      }
    }

    private void linkLabel1_Resize(object sender, EventArgs e)
    {
      // Keeps the link 4 pixels in from the right edge whenever its auto-size changes its width.
      linkLabel1.Left = ClientSize.Width - linkLabel1.Width-4;
    }

    private void avGradientPanel1_Resize(object sender, EventArgs e)
    {
      // In a portrait shape the label gets 15-pixel margins on both sides: width 200 gives label
      // width 170.
      if (Width < Height)
      {
        lblInfoText.Left = 15;
        lblInfoText.Width = Width - 2*lblInfoText.Left;
      }
      else
      {
        // Otherwise the label may not run past the up button, using 2 pixels of gap or the
        // button's right edge when hidden; e.g. btnUp.Left 832 gives 830, so a label at 46 with
        // width 787 (ending at 833) shrinks to 784.
        int Right=btnUp.Left-2;
        if (!btnUp.Visible)
          Right = btnUp.Right;
        // This branch only ever shrinks the label; it never widens it back.
        if (lblInfoText.Width + lblInfoText.Left > Right)
        {
          lblInfoText.Width = Right - lblInfoText.Left;
        }
      }
    }

    private void pictInfo_MouseDown(object sender, MouseEventArgs e)
    {
      // Each press sets pictMoving from the toggled flag, so a plain click keeps whatever the last
      // Ctrl+click chose.
      if (Control.ModifierKeys == Keys.Control) _pictMovable = !_pictMovable;
      pictMoving = _pictMovable;
      _pictOffset  = new Point(e.X, e.Y);
    }

    private void pictInfo_MouseUp(object sender, MouseEventArgs e)
    {
      // Clearing the offset stops the drag, because MouseMove requires a non-empty offset.
      _pictOffset  = Point.Empty;
    }

    private void pictInfo_MouseMove(object sender, MouseEventArgs e)
    {
      if (pictMoving && _pictOffset != Point.Empty)
      {
        Point pt = pictInfo.Location;
        // Mouse coordinates are relative to the picture, so adding the change from the grab point
        // moves it with the cursor: a grab at (10,10) followed by the mouse at (13,8) shifts the
        // picture by (+3,-2).
        pt.X += (e.X - _pictOffset.X);
        pt.Y += (e.Y - _pictOffset.Y);
        pictInfo.Location = pt;
        // The label must repaint so its text flows around the picture's new position.
        lblInfoText.Invalidate();
      }
    }

    private void btnUp_Click(object sender, EventArgs e)
    {
      // Scrolling is requested only when the label is not already at that end.
      if (!lblInfoText.IsScrolledUp) lblInfoText.scrollUp();
    }

    private void btnDown_Click(object sender, EventArgs e)
    {
      if (!lblInfoText.IsScrolledDown) lblInfoText.scrollDown();
    }

    private void lblInfoText_TextChanged(object sender, EventArgs e)
    {
      updateUpDownButtons();      
    }

    private void updateUpDownButtons()
    {
      // Both buttons appear only when the content overflows the label; each arrow is swapped to
      // its grey image once that end has been reached.
      bool visible = lblInfoText.ContentHeight() > lblInfoText.Height;
      btnUp.Visible = visible;
      btnDown.Visible = visible;
      if (visible)
      {
        bool up = !lblInfoText.IsScrolledUp;
        if (up)
          btnUp.BackgroundImage = Resources.arrow_up_8x8;
        else
          btnUp.BackgroundImage = Resources.arrow_up_grey_8x8;
        bool down = !lblInfoText.IsScrolledDown;
        if (down)
          btnDown.BackgroundImage = Resources.arrow_down_8x8;
        else
          btnDown.BackgroundImage = Resources.arrow_down_grey_8x8;
      }
    }

    private void linkLabel1_VisibleChanged(object sender, EventArgs e)
    {
      if (!linkLabel1.Visible)
      {
        // Without the link, the down button sits flush with the label's bottom, e.g. 9 + 60 - 8 =
        // 61; with the link it sits directly above it, e.g. 54 - 8 = 46.
        btnDown.Top = lblInfoText.Height + lblInfoText.Top - btnDown.Height;
      }
      else
        btnDown.Top = linkLabel1.Top - btnDown.Height;
    }

    private void lblInfoText_OnScrollStateChanged(object sender, EventArgs e)
    {
      updateUpDownButtons();
    }

    private void lblInfoText_Resize(object sender, EventArgs e)
    {
      updateUpDownButtons();
    }

    /// <summary>
    /// The children go into the gradient panel, which fills this control; the label is anchored on
    /// all four sides, so resizing the banner resizes the label and triggers updateUpDownButtons.
    /// </summary>
    private void InitializeComponent()
    {
      this.avGradientPanel1 = new AVGradientPanel();
      this.btnDown = new System.Windows.Forms.Button();
      this.btnUp = new System.Windows.Forms.Button();
      this.linkLabel1 = new System.Windows.Forms.LinkLabel();
      this.pictInfo = new System.Windows.Forms.PictureBox();
      this.btnCloseInfo = new System.Windows.Forms.Button();
      this.lblInfoText = new Quaretix.InShop.Designer.GUI.Components.AVHTMLLabel();
      this.avGradientPanel1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pictInfo)).BeginInit();
      this.SuspendLayout();
      // 
      // avGradientPanel1
      // 
      this.avGradientPanel1.BackgroundImage = global::Quaretix.InShop.Designer.GUI.Components.Properties.Resources.Otazniky;
      this.avGradientPanel1.BackgroundImageEnabled = false;
      this.avGradientPanel1.ColorGradientEnd = System.Drawing.SystemColors.Info;
      this.avGradientPanel1.ColorGradientStart = System.Drawing.Color.PaleGoldenrod;
      this.avGradientPanel1.Controls.Add(this.btnDown);
      this.avGradientPanel1.Controls.Add(this.btnUp);
      this.avGradientPanel1.Controls.Add(this.linkLabel1);
      this.avGradientPanel1.Controls.Add(this.pictInfo);
      this.avGradientPanel1.Controls.Add(this.btnCloseInfo);
      this.avGradientPanel1.Controls.Add(this.lblInfoText);
      this.avGradientPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.avGradientPanel1.DoubleBufferedEnabled = true;
      this.avGradientPanel1.DrawBottomLine = true;
      this.avGradientPanel1.DrawGradient = true;
      this.avGradientPanel1.DrawLeftLine = true;
      this.avGradientPanel1.DrawRightLine = true;
      this.avGradientPanel1.DrawTopLine = true;
      this.avGradientPanel1.FrameBottomColor = System.Drawing.Color.Gray;
      this.avGradientPanel1.FrameLeftColor = System.Drawing.Color.Gray;
      this.avGradientPanel1.FrameRightColor = System.Drawing.Color.Gray;
      this.avGradientPanel1.FrameTopColor = System.Drawing.Color.Gray;
      this.avGradientPanel1.GradientAngle = 90F;
      this.avGradientPanel1.HorizontalStringAlignment = System.Drawing.StringAlignment.Center;
      this.avGradientPanel1.Image = null;
      this.avGradientPanel1.ImageXPos = 4;
      this.avGradientPanel1.ImageYPos = 3;
      this.avGradientPanel1.Location = new System.Drawing.Point(0, 0);
      this.avGradientPanel1.Name = "avGradientPanel1";
      this.avGradientPanel1.Size = new System.Drawing.Size(857, 73);
      this.avGradientPanel1.TabIndex = 2;
      this.avGradientPanel1.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
      this.avGradientPanel1.Resize += new System.EventHandler(this.avGradientPanel1_Resize);
      // 
      // btnDown
      // 
      this.btnDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnDown.BackColor = System.Drawing.Color.Transparent;
      this.btnDown.BackgroundImage = global::Quaretix.InShop.Designer.GUI.Components.Properties.Resources.arrow_down_8x8;
      this.btnDown.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
      this.btnDown.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
      this.btnDown.FlatAppearance.BorderSize = 0;
      this.btnDown.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Goldenrod;
      this.btnDown.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.btnDown.Location = new System.Drawing.Point(832, 61);
      this.btnDown.Margin = new System.Windows.Forms.Padding(0);
      this.btnDown.Name = "btnDown";
      this.btnDown.Size = new System.Drawing.Size(8, 8);
      this.btnDown.TabIndex = 5;
      this.btnDown.UseVisualStyleBackColor = false;
      this.btnDown.Visible = false;
      this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
      // 
      // btnUp
      // 
      this.btnUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btnUp.BackColor = System.Drawing.Color.Transparent;
      this.btnUp.BackgroundImage = global::Quaretix.InShop.Designer.GUI.Components.Properties.Resources.arrow_up_8x8;
      this.btnUp.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
      this.btnUp.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
      this.btnUp.FlatAppearance.BorderSize = 0;
      this.btnUp.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Goldenrod;
      this.btnUp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.btnUp.Location = new System.Drawing.Point(832, 8);
      this.btnUp.Margin = new System.Windows.Forms.Padding(0);
      this.btnUp.Name = "btnUp";
      this.btnUp.Size = new System.Drawing.Size(8, 8);
      this.btnUp.TabIndex = 4;
      this.btnUp.UseVisualStyleBackColor = false;
      this.btnUp.Visible = false;
      this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
      // 
      // linkLabel1
      // 
      this.linkLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.linkLabel1.AutoSize = true;
      this.linkLabel1.BackColor = System.Drawing.Color.Transparent;
      this.linkLabel1.Location = new System.Drawing.Point(814, 54);
      this.linkLabel1.Name = "linkLabel1";
      this.linkLabel1.Size = new System.Drawing.Size(39, 13);
      this.linkLabel1.TabIndex = 3;
      this.linkLabel1.TabStop = true;
      this.linkLabel1.Text = "more...";
      this.linkLabel1.TextAlign = System.Drawing.ContentAlignment.TopRight;
      this.linkLabel1.Visible = false;
      this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
      this.linkLabel1.Resize += new System.EventHandler(this.linkLabel1_Resize);
      this.linkLabel1.VisibleChanged += new System.EventHandler(this.linkLabel1_VisibleChanged);
      // 
      // pictInfo
      // 
      this.pictInfo.BackColor = System.Drawing.Color.Transparent;
      this.pictInfo.Image = global::Quaretix.InShop.Designer.GUI.Components.Properties.Resources.Information_24x24;
      this.pictInfo.Location = new System.Drawing.Point(3, 0);
      this.pictInfo.Name = "pictInfo";
      this.pictInfo.Size = new System.Drawing.Size(37, 38);
      this.pictInfo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
      this.pictInfo.TabIndex = 2;
      this.pictInfo.TabStop = false;
      this.pictInfo.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictInfo_MouseDown);
      this.pictInfo.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictInfo_MouseMove);
      this.pictInfo.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictInfo_MouseUp);
      // 
      // btnCloseInfo
      // 
      this.btnCloseInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btnCloseInfo.BackColor = System.Drawing.Color.Transparent;
      this.btnCloseInfo.BackgroundImage = global::Quaretix.InShop.Designer.GUI.Components.Properties.Resources.close_black_8x8;
      this.btnCloseInfo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
      this.btnCloseInfo.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
      this.btnCloseInfo.FlatAppearance.BorderSize = 0;
      this.btnCloseInfo.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Goldenrod;
      this.btnCloseInfo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.btnCloseInfo.Location = new System.Drawing.Point(841, 4);
      this.btnCloseInfo.Margin = new System.Windows.Forms.Padding(0);
      this.btnCloseInfo.Name = "btnCloseInfo";
      this.btnCloseInfo.Size = new System.Drawing.Size(12, 12);
      this.btnCloseInfo.TabIndex = 1;
      this.btnCloseInfo.UseVisualStyleBackColor = false;
      this.btnCloseInfo.Click += new System.EventHandler(this.btnCloseInfo_Click);
      // 
      // lblInfoText
      // 
      this.lblInfoText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
      this.lblInfoText.AutoHeight = false;
      this.lblInfoText.BackColor = System.Drawing.Color.Transparent;
      this.lblInfoText.DefaultParagraphBottomMargin = 10F;
      this.lblInfoText.FloatAroundRegions = null;
      this.lblInfoText.ForeColor = System.Drawing.SystemColors.ControlText;
      this.lblInfoText.HorizontalLineHeight = 10F;
      this.lblInfoText.Hovering = false;
      this.lblInfoText.ImageHoverColor = System.Drawing.Color.Blue;
      this.lblInfoText.ImageHoverEnabled = true;
      this.lblInfoText.ImageHoverPercent = 50F;
      this.lblInfoText.LeftIndent = 0;
      this.lblInfoText.Location = new System.Drawing.Point(46, 9);
      this.lblInfoText.Name = "lblInfoText";
      this.lblInfoText.ObjectsToFloatAround = null;
      this.lblInfoText.Owner = this;
      this.lblInfoText.ResourceManager = null;
      this.lblInfoText.Size = new System.Drawing.Size(787, 60);
      this.lblInfoText.TabIndex = 0;
      this.lblInfoText.WordBreakingEnabled = true;
      this.lblInfoText.OnScrollStateChanged += new System.EventHandler(this.lblInfoText_OnScrollStateChanged);
      this.lblInfoText.Resize += new System.EventHandler(this.lblInfoText_Resize);
      this.lblInfoText.TextChanged += new System.EventHandler(this.lblInfoText_TextChanged);
      // 
      // InfoPanel
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.avGradientPanel1);
      this.Name = "InfoPanel";
      this.Size = new System.Drawing.Size(857, 73);
      this.avGradientPanel1.ResumeLayout(false);
      this.avGradientPanel1.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pictInfo)).EndInit();
      this.ResumeLayout(false);

    }
  }


}
