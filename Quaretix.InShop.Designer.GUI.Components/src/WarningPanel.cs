/*
 * Shows one message at a time from a prioritised list of warnings inside a framed gradient panel,
 * with up/down arrows to page through them, a close button, an optional action button and optional
 * system sounds. The Add* methods put text into a WarningList, which drops duplicate text, sorts
 * by style and age and returns the new position. Assigning that position to SelectedIndex then
 * updates the label text, colours, icon, action button, label width and arrow buttons together.
 * Callers can mark a category with Invalidate, re-add whatever still applies (which clears the
 * mark), then call RemoveInvalid to drop the rest.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Components.Properties;

namespace Quaretix.InShop.Designer.GUI.Components
{
  public class WarningPanel:UserControl
  {
    /// <summary>
    /// Messages in display order; SelectedIndex indexes into this list, and every add or removal
    /// goes through it before the selection is reapplied.
    /// </summary>
    private WarningList items;
    /// <summary>
    /// Raised by the action button with the Key of the message shown at the time.
    /// </summary>
    public event EventHandler<WarningButtonEventArgs> OnActionButtonClick;
    public event LinkClickedEventHandler OnLinkClick;

    private AVGradientPanel avGradientPanel1;
    private AVHTMLLabel avhtmlLabel1;
    private PictureBox pictureBox1;
    private Button btnCloseInfo;
    private Button btnUp;
    private Button btnDown;
    /// <summary>
    /// Shown only when the selected message has button text; its position decides the label width.
    /// </summary>
    private PKHoverButton actionButton;
    private IContainer components = null;

    #region style

    private bool _autoHide = true;
    private WarningPanelStyle _style = WarningPanelStyle.LightWarning;

    [Description("Nastavi barvy a obrazek podle stylu")]
    [Category("Appearance")]
    [Browsable(true)]
    public WarningPanelStyle Style
    {
      get { return _style;}
      set
      {
        // setStyle, not this setter, is what stores _style, so the colour setters it calls can't
        // leave the panel marked Custom.
        setStyle(value);
        if (_soundsEnabled)
          playSound(value);

      }
    }

    [Description("Zakladni styl fontu textu")]
    [Category("Appearance")]
    [Browsable(true)]
    public FontStyle TextStyle
    {
      get { return avhtmlLabel1.Font.Style; }
      set
      {
        if (value != avhtmlLabel1.Font.Style)
        {
          // Font is rebuilt from the current font with the new style, because a font's style can't
          // be changed in place.
          avhtmlLabel1.Font = new Font(avhtmlLabel1.Font, value);
          avhtmlLabel1.Invalidate(true);
        }
      }
    }

    [Description("Text aktualniho upozorneni, jednoduche HTML.")]
    [Category("Appearance")]
    [Browsable(true)]
    public override string Text
    {
      get { return avhtmlLabel1.Text; }
      set
      {
        setText(value);
        if(_soundsEnabled)
        {
          // Plays the sound for the current style, so when text is set straight through this
          // property it sounds like a new message.
          playSound(Style);
        }
      }
    }

    private bool _soundsEnabled = false;

    [Description("Zahraje systemovy zvuk pri pridani upozorneni.")]
    [Category("Behavior")]
    [Browsable(true)]
    public bool SoundsEnabled
    {
      get { return _soundsEnabled; }
      set { _soundsEnabled = value; }
    }

    private bool _soundForInfoEnabled = false;

    /// <summary>
    /// Only takes effect while SoundsEnabled is also true; Info and light-warning sounds are
    /// opt-in, while strong warnings and errors sound whenever SoundsEnabled is on.
    /// </summary>
    public bool SoundForInfoEnabled
    {
      get { return _soundForInfoEnabled; }
      set { _soundForInfoEnabled = value; }
    }


    private bool _soundForLightWarningEnabled = false;

    public bool SoundForLightWarningEnabled
    {
      get { return _soundForLightWarningEnabled; }
      set { _soundForLightWarningEnabled = value; }
    }

    private int _selectedIndex = -1;

    public int SelectedIndex
    {
      get
      {
        // If the stored index is out of range but the list still has items, the getter reports 0,
        // so callers never get an index past the end.
        if (items.Count == 0)
          return -1;
        else
          if (_selectedIndex >= 0 && _selectedIndex < items.Count)
            return _selectedIndex;
          else
          {
            return 0;
          }
      }
      set
      {
        // Clamps into range when there are items, e.g. with 3 items a value of 5 becomes 2 and -1
        // becomes 0; only an empty list reaches the clearing branch.
        if (items.Count > 0)
        {
          if (value < 0)
            value = 0;
          else
            if (value > items.Count - 1)
              value = items.Count - 1;
        }

        if (value >= 0 && value < items.Count)
        {
          _selectedIndex = value;
          // Calls the private setText and setStyle rather than the properties, so paging between
          // messages plays no sound.
          setText(items[value].Text);
          setStyle(items[value].Style);

          if (!string.IsNullOrEmpty(items[value].ButtonText))
          {
            actionButton.Text = items[value].ButtonText;
            actionButton.Visible = true;
            // Leaves an 8-pixel gap between the label and the action button; with no button, the
            // label runs to where the button's right edge would be.
            avhtmlLabel1.Width = actionButton.Left - 8 - avhtmlLabel1.Left;
          }
          else
          {
            actionButton.Visible = false;
            avhtmlLabel1.Width = actionButton.Right - avhtmlLabel1.Left;
          }
        }
        else
        {
          // Empty text hides the control when AutoHide is on.
          setText(string.Empty);
          actionButton.Visible = false;
          _selectedIndex = -1;
        }

        updateButtons();
      }
    }

    public void ClearAll()
    {
      items.Clear();
      // With an empty list, any value would land in the clearing branch; -1 states that intent.
      SelectedIndex = -1;
    }

    public void ClearAll(string category)
    {
      // Walks backwards so RemoveAt doesn't shift items that haven't been checked yet. Equality is
      // by ==, so a null category matches messages added without one.
      for (int i = items.Count - 1; i >= 0; i--)
      {
        if (items[i].Category == category)
          items.RemoveAt(i);
      }

      // Selecting 0 rather than keeping the old index shows the top-priority message that is left.
      if (items.Count == 0)
        SelectedIndex = -1;
      else
        SelectedIndex = 0;
    }

    public WarningList Items
    {
      get
      {
        return this.items;
      }
    }

    public void AddInfo(string text)
    {
      AddInfo(text, null, null, null);
    }

    public void AddInfo(string text, string buttonText, string key, string category)
    {
      // Null or empty text is ignored, so AutoHide never gets an empty message from this path.
      if (!string.IsNullOrEmpty(text))
      {
        // items.Add returns the message's position after sorting, or the position of the existing
        // message with the same text.
        SelectedIndex = items.Add(WarningPanelStyle.Info, text, buttonText, key, category);
        // This sound is played here, not by playSound, because the SelectedIndex path plays none.
        if (_soundsEnabled && _soundForInfoEnabled)
          System.Media.SystemSounds.Asterisk.Play();
      }
    }


    public void AddWarning(string text)
    {
      AddWarning(text, null, null);
    }

    public void AddWarning(string text, string buttonText, string key)
    {
      AddWarning(text, buttonText, key, null);
    }

    public void AddWarning(string text, string buttonText, string key, string category)
    {
      if (!string.IsNullOrEmpty(text))
      {
        SelectedIndex = items.Add(WarningPanelStyle.LightWarning, text, buttonText, key, category);
        if (_soundsEnabled && _soundForLightWarningEnabled)
          System.Media.SystemSounds.Asterisk.Play();
      }
    }

    public void AddStrongWarning(string text)
    {
      AddStrongWarning(text, null, null, null);
    }

    public void AddStrongWarning(string text, string buttonText, string key)
    {
      AddStrongWarning(text,buttonText,key, null);
    }

    public void AddStrongWarning(string text, string buttonText, string key, string category)
    {
      if (!string.IsNullOrEmpty(text))
      {
        SelectedIndex = items.Add(WarningPanelStyle.StrongWarning, text, buttonText, key, category);
        // Strong warnings and errors need only SoundsEnabled, with no per-style switch.
        if (_soundsEnabled)
          System.Media.SystemSounds.Asterisk.Play();
      }
    }

    public void AddError(string text)
    {
      AddError(text, null, null, null);
    }

    public void AddError(string text, string buttonText, string key)
    {
      AddError(text, buttonText, key, null);
    }

    public void AddError(string text, string buttonText, string key, string category)
    {
      if (!string.IsNullOrEmpty(text))
      {
        SelectedIndex = items.Add(WarningPanelStyle.Error, text, buttonText, key, category);
        if (_soundsEnabled)
          System.Media.SystemSounds.Exclamation.Play();
      }
    }

    [Category("Behavior")]
    [Browsable(true)]
    [Description("Automaticky se skryje, kdyz je text prazdny.")]
    public bool AutoHide
    {
      get { return _autoHide; }
      set
      {
        _autoHide = value;
        // Turning AutoHide on with no text hides the control at once, except in the designer.
        if (_autoHide && string.IsNullOrEmpty(Text) && !DesignMode) 
          this.Visible = false;
      }
    }

    [Description("Zakladni barva textu.")]
    [Category("Appearance")]
    [Browsable(true)]
    public Color TextColor
    {
      get { return avhtmlLabel1.ForeColor; }
      set { avhtmlLabel1.ForeColor = value; 
            // Any manual colour change marks the style Custom; setStyle sets _style again at its
            // end to undo this.
            _style=WarningPanelStyle.Custom;
            avhtmlLabel1.Invalidate(true);
          }
    }

    [Description("Barva ramecku.")]
    [Category("Appearance")]
    [Browsable(true)]
    public Color FrameColor
    {
      get { return avGradientPanel1.FrameLeftColor; }
      set
      {
        setFrameColor(value);
        _style = WarningPanelStyle.Custom;
      }
    }

    [Description("Barva pozadi - horni.")]
    [Category("Appearance")]
    [Browsable(true)]
    public Color BackgroundColorStart
    {
      get { return avGradientPanel1.ColorGradientStart; }
      set
      {
        avGradientPanel1.ColorGradientStart = value;
        _style = WarningPanelStyle.Custom;
      }
    }

    [Description("Barva pozadi - spodni.")]
    [Category("Appearance")]
    [Browsable(true)]
    public Color BackgroundColorEnd
    {
      get { return avGradientPanel1.ColorGradientEnd; }
      set
      {
        avGradientPanel1.ColorGradientEnd = value;
        _style = WarningPanelStyle.Custom;
      }
    }

    protected override void OnEnabledChanged(EventArgs e)
    {
      base.OnEnabledChanged(e);
      // Reapplies the current style so the greyed palette is used or dropped when Enabled changes.
      // For Custom no case in setStyle matches, so only the disabled override can change colours.
      setStyle(_style);
    }

    private void setFrameColor(Color value)
    {
      avGradientPanel1.FrameLeftColor = value;
      avGradientPanel1.FrameRightColor = value;
      avGradientPanel1.FrameTopColor = value;
      avGradientPanel1.FrameBottomColor = value;

      avGradientPanel1.Invalidate();
    }

    /// <summary>
    /// Each case sets colours, icon and font weight through the public properties, which also
    /// repaint. Values with no case, such as Custom, keep the current colours.
    /// </summary>
    private void setStyle(WarningPanelStyle value)
    {
      switch (value)
      {
        case WarningPanelStyle.Info:
          BackgroundColorStart = SystemColors.Info;
          BackgroundColorEnd = Color.White;
          FrameColor = Color.Silver;
          pictureBox1.BackgroundImage = Resources.Info;
          TextColor = SystemColors.InfoText;
          TextStyle = System.Drawing.FontStyle.Regular;
          break;

        case WarningPanelStyle.LightWarning:
          BackgroundColorStart = SystemColors.Info;
          BackgroundColorEnd = Color.PaleGoldenrod;
          FrameColor = Color.Silver;
          pictureBox1.BackgroundImage = Resources.Warning;
          TextColor = SystemColors.InfoText;
          TextStyle = FontStyle.Regular;
          break;
 
        case WarningPanelStyle.StrongWarning:
          BackgroundColorStart = SystemColors.Info;
          BackgroundColorEnd = Color.Wheat;
          FrameColor = Color.DarkGoldenrod;
          pictureBox1.BackgroundImage = Resources.Warning;
          TextStyle = FontStyle.Bold;
          TextColor = SystemColors.InfoText;
          // Bold text can take more room, so the height is checked again after the font changes.
          updateHeight();
          break;

        case WarningPanelStyle.Error:
          BackgroundColorStart = Color.WhiteSmoke;
          BackgroundColorEnd = Color.Wheat;
          FrameColor = Color.Firebrick;
          TextColor = Color.Firebrick;
          TextStyle = FontStyle.Regular;
          pictureBox1.BackgroundImage = Resources.WithErrors_25x25_2;
          break;
      }

      // A disabled panel keeps the style's icon and font but uses grey colours, whatever the
      // style.
      if (!this.Enabled)
      {
        BackgroundColorStart = Color.WhiteSmoke;
        BackgroundColorEnd = Color.White;
        FrameColor = Color.Silver;
        TextColor = SystemColors.GrayText;
      }

      // Must come last: every colour property set above has just set _style to Custom.
      _style = value;
    }

    #endregion

    public WarningPanel()
    {
      InitializeComponent();
      items = new WarningList();
      // Text is set before Style, and sounds start off, so building the control plays nothing.
      Text = "Pozor, chyba!";
      Style = WarningPanelStyle.LightWarning;
      // Overrides the zero inner margin set in InitializeComponent; updateHeight subtracts this
      // margin.
      avGradientPanel1.InnerMargin = new Padding(2);

      actionButton.Visible = false;
    }

    private void btnCloseInfo_Click(object sender, EventArgs e)
    {
      if (Items.Count > 0)
      {
        // SelectedIndex may return 0 when the stored index is stale, so the message removed is the
        // one on screen.
        Items.RemoveAt(SelectedIndex);
        // After removing the last message in the list, step back to the new last one; otherwise
        // reapply the same index, which now holds the next message. With nothing left, Count-1 is
        // -1 and the selection clears.
        if (_selectedIndex > Items.Count-1)
          SelectedIndex = Items.Count-1;
        else
          SelectedIndex = _selectedIndex;
        
        if (Items.Count == 0)
          this.Hide();
      }
      else
        this.Hide();
    }

    private void updateButtons()
    {
      // Arrows appear only with two or more messages; at either end the arrow is disabled and
      // shows its grey image.
      btnUp.Visible = btnDown.Visible = items.Count>1;
      if (btnUp.Visible)
      {
        btnUp.Enabled = SelectedIndex > 0;
        btnDown.Enabled = SelectedIndex < items.Count - 1;

        if(btnUp.Enabled)
          btnUp.BackgroundImage = Quaretix.InShop.Designer.GUI.Components.Properties.Resources.arrow_up_8x8;
        else
          btnUp.BackgroundImage = Quaretix.InShop.Designer.GUI.Components.Properties.Resources.arrow_up_grey_8x8;

        if(btnDown.Enabled)
          btnDown.BackgroundImage = Quaretix.InShop.Designer.GUI.Components.Properties.Resources.arrow_down_8x8;
        else
          btnDown.BackgroundImage = Quaretix.InShop.Designer.GUI.Components.Properties.Resources.arrow_down_grey_8x8;
      }
    }

    private void btnUp_Click(object sender, EventArgs e)
    {
      // Going past either end is clamped by the SelectedIndex setter, so no bounds check is needed
      // here.
      SelectedIndex--;
    }

    private void btnDown_Click(object sender, EventArgs e)
    {
      SelectedIndex++;
    }

    /// <summary>
    /// Only grows the control, never shrinks it. Example: panel height 31, label top 7, inner
    /// margin 2, panel padding 0 leaves 22 pixels; content of 40 adds 18 to Height. The panel fills
    /// the control and the label is anchored on all sides, so both grow with it.
    /// </summary>
    private void updateHeight()
    {
      int cts= avGradientPanel1.Height - avhtmlLabel1.Top - avGradientPanel1.InnerMargin.Bottom - avGradientPanel1.Padding.Bottom;
      int avs=avhtmlLabel1.ContentHeight();
      if (avs > cts)
      {
        int delta=avhtmlLabel1.ContentHeight() - cts;
        Height += delta;
      }
    }

    private void setText(string value)
    {
      avhtmlLabel1.Text = value;

      // With AutoHide on, visibility follows the text; with it off, the control stays as it is.
      if (_autoHide && !DesignMode)
        this.Visible = !string.IsNullOrEmpty(value);

      // Content height is measured only while visible and outside the designer.
      if (this.Visible && !DesignMode)
      {
        updateHeight();
      }
    }

    private void playSound(WarningPanelStyle style)
    {
      // Used by the Style and Text setters; the Add* methods play their own, partly different,
      // sounds.
      if (!_soundsEnabled)
        return;

      switch(style)
      {
        case WarningPanelStyle.Info:
          if (_soundForInfoEnabled)
            System.Media.SystemSounds.Beep.Play();
          break;
        case WarningPanelStyle.LightWarning:
          if (_soundForLightWarningEnabled)
            System.Media.SystemSounds.Beep.Play();
          break;
        case WarningPanelStyle.StrongWarning:
          System.Media.SystemSounds.Asterisk.Play();
          break;
        case WarningPanelStyle.Error:
          System.Media.SystemSounds.Exclamation.Play();
          break;    
      }

    }

    public void ShowFirst()
    {
      if (Items.Count > 0)
        SelectedIndex = 0;
    }

    private void actionButton_Click(object sender, EventArgs e)
    {
      if (OnActionButtonClick != null)
      {
        WarningButtonEventArgs args = new WarningButtonEventArgs();
        // SelectedIndex is used again here, so the key belongs to the message on screen; it is
        // null when the message was added without one.
        args.Key = items[SelectedIndex].Key;
        OnActionButtonClick(this, args);
      }
    }

    /// <summary>
    /// Marks matching messages for RemoveInvalid; adding a message with the same text again clears
    /// the mark.
    /// </summary>
    public void Invalidate(string category)
    {
      for (int i = 0; i < items.Count; i++)
      {
        if (items[i].Category == category)
          items[i].Invalidate();
      }
    }

    public void RemoveInvalid()
    {
      WarningItem selItem = null;
      // The selected item is saved by reference so the same message stays selected after the
      // removals shift indices.
      if (SelectedIndex != -1 && SelectedIndex < items.Count)
        selItem = items[SelectedIndex];

      for (int i = items.Count - 1; i >= 0; i--)
      {
        if (items[i].IsInvalid)
        {
          items.RemoveAt(i);
        }
      }

      int index = -1;
      if (selItem != null)
      {
        index = items.IndexOf(selItem);
        // If the selected message was removed, fall back to the first one left, or to -1 when none
        // are left.
        if (index == -1)
        {
          if (items.Count > 0)
            index = 0;
        }
      }

      SelectedIndex = index;
      
    }

    private void avhtmlLabel1_OnLinkClick(object sender, string link)
    {
      if (OnLinkClick != null)
      {
        // Passes the link on wrapped in the standard WinForms LinkClickedEventArgs.
        LinkClickedEventArgs args = new LinkClickedEventArgs(link);
        OnLinkClick(this, args);
      }
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.avGradientPanel1 = new AVGradientPanel();
      this.actionButton = new PKHoverButton();
      this.btnCloseInfo = new Button();
      this.btnUp = new Button();
      this.btnDown = new Button();
      this.pictureBox1 = new PictureBox();
      this.avhtmlLabel1 = new AVHTMLLabel();
      this.avGradientPanel1.SuspendLayout();
      ((ISupportInitialize)(this.pictureBox1)).BeginInit();
      this.SuspendLayout();
      // 
      // avGradientPanel1
      // 
      this.avGradientPanel1.BackgroundImageEnabled = false;
      this.avGradientPanel1.ColorGradientEnd = Color.FloralWhite;
      this.avGradientPanel1.ColorGradientStart = Color.PaleGoldenrod;
      this.avGradientPanel1.Controls.Add(this.actionButton);
      this.avGradientPanel1.Controls.Add(this.btnCloseInfo);
      this.avGradientPanel1.Controls.Add(this.btnUp);
      this.avGradientPanel1.Controls.Add(this.btnDown);
      this.avGradientPanel1.Controls.Add(this.pictureBox1);
      this.avGradientPanel1.Controls.Add(this.avhtmlLabel1);
      this.avGradientPanel1.Dock = DockStyle.Fill;
      this.avGradientPanel1.DoubleBufferedEnabled = true;
      this.avGradientPanel1.DrawBottomLine = true;
      this.avGradientPanel1.DrawGradient = true;
      this.avGradientPanel1.DrawLeftLine = true;
      this.avGradientPanel1.DrawRightLine = true;
      this.avGradientPanel1.DrawTopLine = true;
      this.avGradientPanel1.FrameBottomColor = Color.Silver;
      this.avGradientPanel1.FrameLeftColor = Color.Silver;
      this.avGradientPanel1.FrameRightColor = Color.Silver;
      this.avGradientPanel1.FrameTopColor = Color.Silver;
      this.avGradientPanel1.GradientAngle = 90F;
      this.avGradientPanel1.HorizontalStringAlignment = StringAlignment.Center;
      this.avGradientPanel1.Image = null;
      this.avGradientPanel1.ImageXPos = 4;
      this.avGradientPanel1.ImageYPos = 3;
      this.avGradientPanel1.InnerMargin = new Padding(0);
      this.avGradientPanel1.Location = new Point(2, 2);
      this.avGradientPanel1.Name = "avGradientPanel1";
      this.avGradientPanel1.Size = new Size(540, 31);
      this.avGradientPanel1.TabIndex = 0;
      this.avGradientPanel1.Text = " ";
      this.avGradientPanel1.TextMargin = new Padding(0);
      this.avGradientPanel1.ThemesEnabled = false;
      this.avGradientPanel1.VerticalStringAlignment = StringAlignment.Center;
      // 
      // actionButton
      // 
      this.actionButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      this.actionButton.Location = new Point(414, 5);
      this.actionButton.Name = "actionButton";
      this.actionButton.Size = new Size(107, 23);
      this.actionButton.TabIndex = 7;
      this.actionButton.Text = "Action";
      this.actionButton.UseVisualStyleBackColor = true;
      this.actionButton.Click += new EventHandler(this.actionButton_Click);
      // 
      // btnCloseInfo
      // 
      this.btnCloseInfo.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      this.btnCloseInfo.BackColor = Color.Transparent;
      this.btnCloseInfo.BackgroundImage = Resources.close_black_8x8;
      this.btnCloseInfo.BackgroundImageLayout = ImageLayout.Center;
      this.btnCloseInfo.FlatAppearance.BorderColor = Color.FromArgb(224, 224, 224);
      this.btnCloseInfo.FlatAppearance.BorderSize = 0;
      this.btnCloseInfo.FlatAppearance.MouseOverBackColor = Color.Goldenrod;
      this.btnCloseInfo.FlatStyle = FlatStyle.Flat;
      this.btnCloseInfo.Location = new Point(524, 1);
      this.btnCloseInfo.Margin = new Padding(0);
      this.btnCloseInfo.Name = "btnCloseInfo";
      this.btnCloseInfo.Size = new Size(12, 12);
      this.btnCloseInfo.TabIndex = 2;
      this.btnCloseInfo.UseVisualStyleBackColor = false;
      this.btnCloseInfo.Click += new EventHandler(this.btnCloseInfo_Click);
      // 
      // btnUp
      // 
      this.btnUp.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      this.btnUp.BackColor = Color.Transparent;
      this.btnUp.BackgroundImage = Resources.arrow_up_8x8;
      this.btnUp.BackgroundImageLayout = ImageLayout.Center;
      this.btnUp.FlatAppearance.BorderColor = Color.FromArgb(224, 224, 224);
      this.btnUp.FlatAppearance.BorderSize = 0;
      this.btnUp.FlatAppearance.MouseOverBackColor = Color.Goldenrod;
      this.btnUp.FlatStyle = FlatStyle.Flat;
      this.btnUp.Location = new Point(527, 11);
      this.btnUp.Margin = new Padding(0);
      this.btnUp.Name = "btnUp";
      this.btnUp.Size = new Size(8, 8);
      this.btnUp.TabIndex = 5;
      this.btnUp.UseVisualStyleBackColor = false;
      this.btnUp.Visible = false;
      this.btnUp.Click += new EventHandler(this.btnUp_Click);
      // 
      // btnDown
      // 
      this.btnDown.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      this.btnDown.BackColor = Color.Transparent;
      this.btnDown.BackgroundImage = Resources.arrow_down_8x8;
      this.btnDown.BackgroundImageLayout = ImageLayout.Center;
      this.btnDown.FlatAppearance.BorderColor = Color.FromArgb(224, 224, 224);
      this.btnDown.FlatAppearance.BorderSize = 0;
      this.btnDown.FlatAppearance.MouseOverBackColor = Color.Goldenrod;
      this.btnDown.FlatStyle = FlatStyle.Flat;
      this.btnDown.Location = new Point(527, 22);
      this.btnDown.Margin = new Padding(0);
      this.btnDown.Name = "btnDown";
      this.btnDown.Size = new Size(8, 8);
      this.btnDown.TabIndex = 6;
      this.btnDown.UseVisualStyleBackColor = false;
      this.btnDown.Visible = false;
      this.btnDown.Click += new EventHandler(this.btnDown_Click);
      // 
      // pictureBox1
      // 
      this.pictureBox1.BackColor = Color.Transparent;
      this.pictureBox1.BackgroundImage = Resources.Warning;
      this.pictureBox1.BackgroundImageLayout = ImageLayout.Center;
      this.pictureBox1.Location = new Point(3, 3);
      this.pictureBox1.Name = "pictureBox1";
      this.pictureBox1.Padding = new Padding(1);
      this.pictureBox1.Size = new Size(26, 26);
      this.pictureBox1.TabIndex = 1;
      this.pictureBox1.TabStop = false;
      // 
      // avhtmlLabel1
      // 
      this.avhtmlLabel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      this.avhtmlLabel1.AutoHeight = false;
      this.avhtmlLabel1.BackColor = Color.Transparent;
      this.avhtmlLabel1.DefaultParagraphBottomMargin = 10F;
      this.avhtmlLabel1.FloatAroundRegions = null;
      this.avhtmlLabel1.ForeColor = Color.FloralWhite;
      this.avhtmlLabel1.HorizontalLineHeight = 10F;
      this.avhtmlLabel1.Hovering = true;
      this.avhtmlLabel1.ImageHoverColor = Color.Blue;
      this.avhtmlLabel1.ImageHoverEnabled = false;
      this.avhtmlLabel1.ImageHoverPercent = 50F;
      this.avhtmlLabel1.LeftIndent = 0;
      this.avhtmlLabel1.Location = new Point(30, 7);
      this.avhtmlLabel1.Name = "avhtmlLabel1";
      this.avhtmlLabel1.ObjectsToFloatAround = null;
      this.avhtmlLabel1.Owner = this;
      this.avhtmlLabel1.ResourceManager = null;
      this.avhtmlLabel1.Size = new Size(495, 23);
      this.avhtmlLabel1.TabIndex = 0;
      this.avhtmlLabel1.WordBreakingEnabled = true;
      this.avhtmlLabel1.OnLinkClick += new AVHTMLLabel.LinkClick(this.avhtmlLabel1_OnLinkClick);
      // 
      // WarningPanel
      // 
      this.AutoScaleDimensions = new SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.Controls.Add(this.avGradientPanel1);
      this.Name = "WarningPanel";
      this.Padding = new Padding(2);
      this.Size = new Size(544, 35);
      this.avGradientPanel1.ResumeLayout(false);
      ((ISupportInitialize)(this.pictureBox1)).EndInit();
      this.ResumeLayout(false);
    }
  }

  /// <summary>
  /// Holds one message with its style, optional action-button text, key and category, a creation
  /// time used to order messages of equal style, and a flag marking it for RemoveInvalid. Only the
  /// style can be changed after construction.
  /// </summary>
  public class WarningItem
  {
    private WarningPanelStyle style;
    private string text;
    private string buttonText;
    private string key;
    private string category;
    private DateTime created;

    internal DateTime Created
    {
      get { return created; }
    }    

    public WarningPanelStyle Style
    {
      get { return style; }
      set { style = value; }
    }

    public string Text
    {
      get { return text; }
    }

    public string ButtonText
    {
      get { return buttonText; }
    }

    public string Key
    {
      get { return key; }
    }

    public string Category
    {
      get { return category; }
    }

    private bool invalid = false;

    /// <summary>
    /// Button text, key and category stay null with this constructor.
    /// </summary>
    public WarningItem(WarningPanelStyle style, string text)
    {
      created = DateTime.Now;
      this.text = text;
      this.style = style;
      this.invalid = false;
    }

    public WarningItem(WarningPanelStyle style, string text, string buttonText, string key, string category)
    {
      created = DateTime.Now;
      this.text = text;
      this.style = style;
      this.key = key;
      this.category = category;
      this.buttonText = buttonText;
      this.invalid = false;
    }

    public override string ToString()
    {
      return style.ToString() + ": " + text;
    }

    internal void Invalidate()
    {
      invalid = true;
    }

    internal void Validate()
    {
      invalid = false;
    }

    public bool IsInvalid
    {
      get { return invalid; }
    }
  }

  /// <summary>
  /// A list of messages, unique by text and sorted by style value descending, then newest first
  /// within the same style.
  /// </summary>
  public class WarningList : List<WarningItem>
  {
    private static int compareByPriority(WarningItem item1, WarningItem item2)
    {
      if (item1.Style == item2.Style)
      {
        // For equal styles, creation time breaks the tie; after the Reverse in Add, newer messages
        // come first.
        return item1.Created.CompareTo(item2.Created);
      }
      else
        return compareStyle(item1.Style, item2.Style);
    }

    private static int compareStyle(WarningPanelStyle style1, WarningPanelStyle style2)
    {
      return style1.CompareTo(style2);
    }

    /// <summary>
    /// Searches by message text, not by item; Add relies on it to drop duplicate texts.
    /// </summary>
    public int IndexOf(string text)
    {
      for (int i = 0; i < this.Count; i++)
      {
        if (this[i].Text == text)
          return i;
      }

      return -1;
    }

    public int Add(WarningPanelStyle style, string text)
    {
      return Add(style, text, null, null, null);
    }

    public int Add(WarningPanelStyle style, string text, string buttonText, string key, string category)
    {
      // If the text is already listed, the existing item is reused and keeps its original button
      // text, key and category.
      int index = IndexOf(text);
      if (index == -1)
      {
        WarningItem item = new WarningItem(style, text, buttonText, key, category);
        // Resolves to List.Add, since no overload declared here takes one argument.
        this.Add(item);
        this.Sort(compareByPriority);
        // Sort is ascending, so reversing puts the highest style value and the newest time first.
        this.Reverse();
        // Finds the new item by reference, since WarningItem doesn't override Equals.
        return IndexOf(item);
      }
      else
      {
        // Re-adding a message clears any Invalidate mark, so it survives the next RemoveInvalid.
        this[index].Validate();
        if (this[index].Style != style)
        {
          this[index].Style = style;
          this.Sort(compareByPriority);
          this.Reverse();
          return IndexOf(text);
        }
        else
          return index;
      }
    }
  }

	/// <summary>
	/// Carries the Key of the selected message to OnActionButtonClick handlers.
	/// </summary>
	public class WarningButtonEventArgs:EventArgs
	{
		public string Key;
	}
}
