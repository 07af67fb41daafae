/*
 * A user control that lists the images of one skin as an owner-drawn list, lets the user filter
 * them by priority group, pick one, or replace the image behind an entry, and can be shown as a
 * resizable popup. Setting SelectedSkin rebuilds the group combo and calls LoadImages. LoadImages
 * asks the layout module for every image identifier, filters them through template options read
 * from a config XML, and pairs each visible one with its stored file in an
 * ImageListBoxImageHolder. The draw and measure handlers read those holders, and the small, medium
 * or big mode sets both the item height and the text layout. A click on an item's "..." button
 * runs editPicture, which stores a new file and image record, while a plain click or Enter raises
 * OnImageSelected and closes the popup.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules.LayoutModule;
using Quaretix.InShop.Designer.DesignerUtilities;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.ImageSelector;
using Quaretix.InShop.Designer.Modules.Properties;
using Quaretix.InShop.Designer.SQLFS;
using Quaretix.InShop.LayoutModule;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Modules.CssSettingsClientComponents;
using Image = System.Drawing.Image;


namespace Quaretix.InShop.Designer.Modules
{
  public class PictureList : UserControl
  {
    /// <summary>
    /// Display modes for the list: getThumbnailHeight maps them to 60, 40 and 20 pixel thumbnails,
    /// and getItemBorders adds 55 in big mode or 25 otherwise.
    /// </summary>
    public enum ImageSizeEnum { small, medium, big }
    /// <summary>
    /// Thumbnail box for big mode; the smaller modes scale the height down and getThumbnailSize
    /// derives the width from the height at 4:3.
    /// </summary>
    private const int THUMBNAIL_WIDTH = 80;
    private const int THUMBNAIL_HEIGHT = 60;

    /// <summary>
    /// Image file store, built in CreateComponentsEx; the SkinImages level is loaded into it lazily
    /// by LoadImagesFromDatabase before any lookup by ID.
    /// </summary>
    private SQLFS.SQLFileSystem sqlFileSystem;

    /// <summary>
    /// Source of the image identifiers, their priorities and existing images; getGroupsVisibility
    /// and LoadImages both query it.
    /// </summary>
    private Quaretix.InShop.LayoutModule.LayoutModule layoutModule;
    /// <summary>
    /// Skin whose images are listed; while it is null LoadImages returns without touching the list.
    /// </summary>
    private Quaretix.InShop.LayoutModule.Skin selectedSkin;
    private Panel defocusPanel;
    private bool _resizable;
    /// <summary>
    /// A new popup is created on each PopUp call; Hide closes it, and the edit path holds it open
    /// with DisableClose and EnableClose while the selector dialog runs.
    /// </summary>
    private PKPopup popup;
    /// <summary>
    /// Names of the properties that PopUp restores through FormPlacementManager; the list is split
    /// once for the whole type.
    /// </summary>
    private static string[] PropertiesToSave = "SelectedPriority;ImageSize;Width;Height".Split(new char[] { ';' });
    public bool Resizable
    {
      get { return _resizable; }
      set { _resizable = value; }
    }
    /// <summary>
    /// Set once the SkinImages level has been loaded into sqlFileSystem; GetSqlFileByImageID clears
    /// it to force one reload when a lookup misses.
    /// </summary>
    private bool imagesLoaded = false;
    /// <summary>
    /// Format with width, height and file size string placeholders for the dimensions line;
    /// UpdateGUI replaces it with localized string 551.
    /// </summary>
    private string strSizeFormat = "{0}x{1} pixelu, {2}";
    /// <summary>
    /// When true, a plain click, Enter or the close button hides the control after selection.
    /// </summary>
    private bool closeOnClick = true;
    private bool selectOnLeave = false;
    private int selectLock = 0;
    /// <summary>
    /// Non-zero while getSelectedPriority picks a default combo item in code, so
    /// tsPictureSel_SelectedIndexChanged skips LoadImages and does not reload the list from within
    /// itself.
    /// </summary>
    private int loadLock = 0;

    /// <summary>
    /// The list starts in big mode; the constructor's fixed ItemHeight of 115 equals this mode's 60
    /// pixel thumbnail plus its 55 pixel border.
    /// </summary>
    private ImageSizeEnum imageSize = ImageSizeEnum.big;

    /// <summary>
    /// Writes go through setImageSize so the field, the checked button, the item height and the
    /// repaint stay in step.
    /// </summary>
    public ImageSizeEnum ImageSize
    {
      get { return imageSize; }
      set { setImageSize(value); }
    }

    /// <summary>
    /// Together with _resizableLeft this picks the grip corner and edges for OnNcHitTest and
    /// PaintSizeGrip; with both false the grip sits bottom-right.
    /// </summary>
    private bool _resizableTop = false;
    private bool _resizableLeft = false;
    /// <summary>
    /// When true, every item draws a "..." button, and lbImages_MouseClick opens editPicture for
    /// clicks inside that button.
    /// </summary>
    private bool _changeButtonEnabled = false;

    private System.ComponentModel.IContainer components = null;
    private Panel panel8;
    private Panel panel14;
    private DoubleBufferedListBox lbImages;
    private ToolStrip toolStrip3;
    private ToolStripLabel tsShowPictsLabel;
    private ToolStripComboBox tsPictureSel;
    private ToolStripButton tsBtnClose;
    private PKToolStripButton btnSetSmall;
    private PKToolStripButton btnSetMedium;
    private PKToolStripButton btnSetBig;
    private ToolStripSeparator toolStripSeparator1;

    public bool ChangeButtonEnabled
    {
      get { return _changeButtonEnabled; }
      set { _changeButtonEnabled = value; }
    }

    /// <summary>
    /// Backing delegate for OnImageChanged; add and remove run under lock(this), and
    /// raiseSchemaImageChanged invokes it only when it is not null.
    /// </summary>
    private EventHandler<SchemaImageEventArgs> imageChanged;
    public event EventHandler<SchemaImageEventArgs> OnImageChanged
    {
      add { lock (this) { imageChanged += value; } }
      remove { lock (this) { imageChanged -= value; } }
    }

    /// <summary>
    /// Backing delegate for OnImageSelected, raised by a click outside the "..." button and by the
    /// Enter key.
    /// </summary>
    private EventHandler imageSelected;
    public event EventHandler OnImageSelected
    {
      add { lock(this){imageSelected += value;} }
      remove { lock(this){imageSelected -= value;} }
    }

    /// <summary>
    /// Order matters: the designer controls must exist first, and CreateComponentsEx must run
    /// before UpdateGUI, because UpdateGUI rebuilds the group combo through getGroupsVisibility,
    /// which queries layoutModule.
    /// </summary>
    public PictureList()
    {
      InitializeComponent();
      CreateComponentsEx();
      lbImages.ItemHeight = 115;
      UpdateGUI();
    }

    /// <summary>
    /// Converts position from relativeTo's client coordinates to screen coordinates, restores the
    /// saved properties, fits the inner panel to the restored client size, sets size limits and
    /// shows this control inside a new PKPopup at that point.
    /// </summary>
    public void PopUp(Point position, Control relativeTo)
    {
      Point point = relativeTo.PointToScreen(position);
      InstanceInfo.Infrastructure.FormPlacementManager.LoadProperties(this, string.Empty, PropertiesToSave);
      //Nutne sem tady musim tahat panel
      panel8.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      panel8.Top = 0;
      // The panel stops 8 pixels above the bottom of the client area; MinimumSize below adds the
      // same 8 pixels.
      panel8.Height = this.ClientSize.Height - panel8.Top - 8;
      panel8.Left = 0;
      panel8.Width = this.ClientSize.Width;

      // The minimum keeps half of the restored width and enough height for the toolbar and one
      // item, e.g. in big mode with a 31 pixel toolbar 31 + 115 + 8 = 154.
      this.MinimumSize = new Size(this.Width / 2, toolStrip3.Height + getItemHeight() + 8);
      // The maximum is the working area of the screen holding the control; OnGetMinMaxInfo hands
      // both limits to Windows during interactive resizing.
      this.MaximumSize = Screen.GetWorkingArea(this).Size;

      popup = new PKPopup(this);
      popup.Closed += new ToolStripDropDownClosedEventHandler(popup_Closed);
      popup.Resizable = true;
      popup.AutoClose = true;
      popup.Visible = false;
      popup.Show(point);
    }

    private void popup_Closed(object sender, ToolStripDropDownClosedEventArgs e)
    {
      // Saving on close lets the next PopUp restore the size and settings listed in
      // PropertiesToSave.
      InstanceInfo.Infrastructure.FormPlacementManager.SaveProperties(this, string.Empty, true);
    }

    /// <summary>
    /// Refreshes everything that depends on language or groups: combo items, item labels, the
    /// toolbar label, the dimensions format and the checked size button.
    /// </summary>
    public void UpdateGUI()
    {
      //Data v picture group comboboxu
      //Aby se jmena pridavala vzdy ve stejnem poradi.. hezci nez pridavat pomoci slovniku (bylo by potreba poznamenat si take poradi)
      rebuildPictureGroupsCombo();
      tsPictureSel.ComboBox.FormattingEnabled = true;
      // The combo holds plain ints, so the Format handler turns each into its localized group name
      // through getPictureGroupText.
      tsPictureSel.ComboBox.Format += new ListControlConvertEventHandler(ComboBox_Format);
      //Label
      tsShowPictsLabel.Text = " " + InstanceInfo.Infrastructure.LanguageManager.GetString(1209);
      //Texty
      strSizeFormat = InstanceInfo.Infrastructure.LanguageManager.GetString(551);
      InstanceInfo.Infrastructure.LanguageManager.LocalizeControl(this);
      //A velikost
      showImageSize(imageSize);
    }

    /// <summary>
    /// The combo is rebuilt before LoadImages because LoadImages reads the selected priority, and
    /// the groups shown depend on the new skin's template.
    /// </summary>
    public Quaretix.InShop.LayoutModule.Skin SelectedSkin
    {
      get { return selectedSkin; }
      set
      {
        selectedSkin = value;
        rebuildPictureGroupsCombo();
        LoadImages();
      }
    }

    public int SelectedPriority
    {
      // Reading this may change the combo selection, because getSelectedPriority picks a default
      // group when nothing is selected.
      get { return getSelectedPriority(); }
      set { setSelectedPriority(value); }
    }

    private void rebuildPictureGroupsCombo()
    {
      // Groups are added in the fixed order 1, 3, 2, 4, 5, 6, each only when getGroupsVisibility
      // reports a visible image of that priority.
      tsPictureSel.BeginUpdate();
      tsPictureSel.Items.Clear();
      bool[] visities = getGroupsVisibility();
      if (visities[1]) tsPictureSel.Items.Add(1);
      if (visities[3]) tsPictureSel.Items.Add(3);
      if (visities[2]) tsPictureSel.Items.Add(2);
      if (visities[4]) tsPictureSel.Items.Add(4);
      if (visities[5]) tsPictureSel.Items.Add(5);
      if (visities[6]) tsPictureSel.Items.Add(6);
      // The int.MinValue entry is appended on every rebuild, so the combo is never empty;
      // getPictureGroupText labels it with string 1213.
      tsPictureSel.Items.Add(int.MinValue);
      tsPictureSel.EndUpdate();
    }

    /// <summary>
    /// Returns 30 flags indexed by priority; a flag is true when at least one identifier of that
    /// priority is visible for the current template, and priorities outside 0 to 29 are ignored.
    /// </summary>
    private bool[] getGroupsVisibility()
    {
      bool[] result = new bool[30];
      int upper = result.GetUpperBound(0);
      
      EnsureImageVisibilityXmlLoaded(false);
      // Falls back to the name "Default" when there is no skin or template set; LoadImages uses
      // the same fallback.
      string currentTemplateName = "Default";
      if (selectedSkin != null && selectedSkin.TemplateSet != null)
        currentTemplateName = selectedSkin.TemplateSet.Name;
      
      for (int i = 0; i <= upper; i++)
        result[i] = false; //vsechny nastavim na false

      ImageIdentifierCollection imageCollection = layoutModule.GetAllImageIdentifiers();
      imageCollection.OrderByPriority = true;
      foreach (ImageIdentifier item in imageCollection)
      {
        bool visibility = getIsImageVisible(item.Name, currentTemplateName);

        //vsechny, ktere jsou viditelne nastavim na true
        if (visibility && item.Priority <= upper && item.Priority >= 0)
          result[item.Priority] = true;
      }

      return result;
    }

    private void ComboBox_Format(object sender, ListControlConvertEventArgs e)
    {
      // Every combo item is an int added by rebuildPictureGroupsCombo, so the cast holds for each
      // item formatted here.
      e.Value = getPictureGroupText((int)e.ListItem);
    }

    /// <summary>
    /// Any value other than 1 to 6, including the int.MinValue entry, gets the text of string 1213.
    /// </summary>
    private string getPictureGroupText(int priority)
    {
      switch (priority)
      {
        case 1: return InstanceInfo.Infrastructure.LanguageManager.GetString(1210);
        case 2: return InstanceInfo.Infrastructure.LanguageManager.GetString(1211);
        case 3: return InstanceInfo.Infrastructure.LanguageManager.GetString(2241);
        case 4: return InstanceInfo.Infrastructure.LanguageManager.GetString(1212);
        case 5: return InstanceInfo.Infrastructure.LanguageManager.GetString("LayoutModuleConfigSkins.ModuleControl.btnSliderImgs");
        case 6: return InstanceInfo.Infrastructure.LanguageManager.GetString("LayoutModuleConfigSkins.ModuleControl.btnCustomImgs");
      }
      return InstanceInfo.Infrastructure.LanguageManager.GetString(1213);
    }

    protected override void OnMouseDown(MouseEventArgs e)
    {
      // A press whose location lies outside the control's own bounds closes the popup through Hide
      // instead of being handled normally.
      Rectangle ctrlRectangle = new Rectangle(0, 0, Width, Height); //Area klienta
      if (ctrlRectangle.Contains(e.Location))
        base.OnMouseDown(e);
      else Hide();
    }

    public string SelectedName
    {
      get { return getSelectedName(); }
      set { setSelectedName(value); }
    }

    public string SelectedImageId
    {
      get { return getSelectedId(); }
      set { setSelectedId(value); }
    }

    public Quaretix.InShop.LayoutModule.Image SelectedImage
    {
      // Returns the image record behind the selected item, or null when nothing is selected or the
      // identifier has no image.
      get { 
        if (lbImages.SelectedItem != null)
          return (lbImages.SelectedItem as ImageListBoxImageHolder).ImageIdentifier.SelectedImage;
        return null; 
      }
    }

    private void CreateComponentsEx()
    {
      // Both objects are built from InstanceInfo.Infrastructure and must exist before any group or
      // image query.
      layoutModule = new Quaretix.InShop.LayoutModule.LayoutModule(InstanceInfo.Infrastructure.DbEngine, InstanceInfo.Infrastructure.LogObject,
                                                     InstanceInfo.Infrastructure.CacheManager, InstanceInfo.Infrastructure.BusinessCore);
      sqlFileSystem = new SQLFS.SQLFileSystem(InstanceInfo.Infrastructure);
    }

    private int getSelectedPriority()
    {
      // With no selection, group 6 is preferred, then group 4, then the int.MinValue entry;
      // loadLock stays raised meanwhile, so the resulting SelectedIndexChanged does not reload the
      // list. Example: items 1, 4 and int.MinValue select 4, and 4 is returned.
      if (tsPictureSel.SelectedItem == null)
      {
        loadLock++;
        try
        {
          if (tsPictureSel.Items.IndexOf(6) != -1) tsPictureSel.SelectedItem = 6;
          else if (tsPictureSel.Items.IndexOf(4) != -1) tsPictureSel.SelectedItem = 4;
          else tsPictureSel.SelectedItem = int.MinValue;
        }
        finally
        {
          loadLock--;
        }
      }
      // A null or non-int selection yields int.MinValue.
      if (tsPictureSel.SelectedItem != null && tsPictureSel.SelectedItem is int)
        return (int)tsPictureSel.SelectedItem;
      else return int.MinValue;
    }

    private void setSelectedPriority(int value)
    {
      // Selects value when the combo holds it and otherwise clears the selection, so the next
      // getSelectedPriority picks a default. With loadLock at zero the change reloads the list
      // through tsPictureSel_SelectedIndexChanged, and any exception is swallowed.
      try
      {
        int index = tsPictureSel.Items.IndexOf(value);
        if (index != -1) tsPictureSel.SelectedItem = value;
        else tsPictureSel.SelectedItem = null;
      }
      catch (Exception)
      {
      }
    }

    /// <summary>
    /// Rebuilds the list for the current skin and selected group, and makes the skin the active
    /// skin of the business core first.
    /// </summary>
    public void LoadImages()
    {
      if (selectedSkin == null)
        return;

      InstanceInfo.Infrastructure.BusinessCore.ActiveSkin = selectedSkin;

      string currentTemplateName = "Default";
      if (selectedSkin != null && selectedSkin.TemplateSet != null)
        currentTemplateName = selectedSkin.TemplateSet.Name;

      lbImages.BeginUpdate();
      try
      {
        lbImages.Items.Clear();
        ImageIdentifierCollection imageCollection = layoutModule.GetAllImageIdentifiers();

        imageCollection.OrderByPriority = true;
        // Reading the priority here can select a default group; loadLock keeps that change from
        // starting a nested LoadImages.
        imageCollection.Priority = getSelectedPriority();

        for (int i = 0; i <= imageCollection.Count - 1; i++)
        {
          ImageListBoxImageHolder holder = new ImageListBoxImageHolder();
          holder.ImageIdentifier = (ImageIdentifier)imageCollection[i];
          // Identifiers that the template options hide are never added to the list.
          bool visibility = getIsImageVisible(holder.ImageIdentifier.Name, currentTemplateName);

          if (visibility)
          {
            try
            {
              // Only identifiers with an image and a non-empty Guid get a file; the rest keep a
              // null SqlFile and are drawn with the none48 icon and a localized note.
              if (holder.ImageIdentifier.SelectedImage != null && holder.ImageIdentifier.SelectedImage.Guid != string.Empty)
                holder.SqlFile = GetSqlFileByImageID(holder.ImageIdentifier.SelectedImage.Guid);
            }
            catch (Exception ex)
            {
              throw ex;
            }
            lbImages.Items.Add(holder);
          }
        }
        // Selecting the first item gives SelectedImage, SelectedName and SelectedImageId a value
        // right after loading.
        if (lbImages.Items.Count > 0)
          lbImages.SelectedIndex = 0;
      }
      finally
      {
        lbImages.EndUpdate();
      }
    }

    /// <summary>
    /// Created lazily by EnsureImageVisibilityXmlLoaded and then shared by getGroupsVisibility and
    /// getIsImageVisible.
    /// </summary>
    private TemplateOptionsProvider templateOptionsProvider;

    private static string getImageVisibilityXmlFileName() {
      // The options file sits in a config folder beside the designer's bin folder:
      // Bin\..\config\TemplateOptions_cfg.xml.
      string configPath = System.IO.Path.Combine(InstanceInfo.Infrastructure.DesignerPaths.Bin, @"..\config");
      return System.IO.Path.Combine(configPath, "TemplateOptions_cfg.xml");
    }

    private void EnsureImageVisibilityXmlLoaded(bool force)
    {
      // The provider is built once per control unless force is set; when the XML file does not
      // exist, Load is never called.
      if (templateOptionsProvider == null || force)
      {
        templateOptionsProvider = new TemplateOptionsProvider();
        string templateOptionsXml = getImageVisibilityXmlFileName();
        if (File.Exists(templateOptionsXml))
        {
          templateOptionsProvider.Load(templateOptionsXml);
        }
      }
    }
    private bool getIsImageVisible(string imageIdentifier, string templateName)
    {
      EnsureImageVisibilityXmlLoaded(false);
      // When the provider reports that nothing is loaded, every image counts as visible.
      if (templateOptionsProvider == null || !templateOptionsProvider.Loaded)
        return true;
      return templateOptionsProvider.getIsImageVisible(imageIdentifier, templateName);
    }

    /// <summary>
    /// Draws one item: in big mode a 22 pixel gradient title band with an icon and the description,
    /// then the image area below it, a bottom separator line, and the "..." button when enabled.
    /// </summary>
    private void lbImages_DrawItem(object sender, DrawItemEventArgs e)
    {
      e.DrawBackground();
      // The background is drawn even for index -1, which WinForms passes when there are no items.
      if (e.Index < 0) return;

      //Levy horni Rectangle s pruhem (name fotky atd..)
      ImageListBoxImageHolder holder = (ImageListBoxImageHolder)lbImages.Items[e.Index];
      int rowHeight = 22;
      //Vertical spacing mezi obrazkem a text boxem.
      int verticalSpacing = 5;

      if (e.Index >= 0 && lbImages.Items.Count > 0)
      {
        Rectangle rowTitle = new Rectangle(e.Bounds.X, e.Bounds.Y, e.Bounds.Width, rowHeight);

        if (rowTitle.Width > 0 && rowTitle.Height > 0)
        {
          if (imageSize == ImageSizeEnum.big)
          {
            // The unselected band is a light gradient and the selected band uses the highlight
            // colours, matching the title band that DrawImage paints in smaller modes.
            if ((e.State & DrawItemState.Selected) != DrawItemState.Selected)
            {
              using (LinearGradientBrush brush = new LinearGradientBrush(
              rowTitle, ControlPaint.LightLight(SystemColors.ControlLight), SystemColors.ControlLightLight, 0f))
              {
                e.Graphics.FillRectangle(brush, rowTitle);
              }
            }
            else
            {
              using (LinearGradientBrush brush = new LinearGradientBrush(rowTitle
            , ControlPaint.Light(SystemColors.Highlight), SystemColors.Highlight, 0f))
              {
                e.Graphics.FillRectangle(brush, rowTitle);
              }
            }
          }
          e.Graphics.DrawLine(SystemPens.ControlDark
              , new Point(e.Bounds.X, e.Bounds.Bottom - 1), new Point(e.Bounds.Right, e.Bounds.Bottom - 1));


          if (imageSize == ImageSizeEnum.big)
          {
            using (StringFormat sf = new StringFormat())
            {
              sf.Alignment = StringAlignment.Near;
              sf.LineAlignment = StringAlignment.Center;
              sf.Trimming = StringTrimming.EllipsisCharacter;
              sf.FormatFlags = StringFormatFlags.NoWrap;
              using (Font fnt = new Font(lbImages.Font, FontStyle.Bold))
              {
                // The text starts 23 pixels in to clear the 16 pixel icon drawn 5 pixels from the
                // left edge.
                Rectangle titleTextRect = new Rectangle(e.Bounds.X + 23, e.Bounds.Y
                  , e.Bounds.Width - 10, rowHeight);
                e.Graphics.DrawImage(Quaretix.InShop.Designer.Modules.Properties.Resources.kostka
                    , e.Bounds.X + verticalSpacing, e.Bounds.Y + 3, 16, 16);
                e.Graphics.DrawString(holder.ImageIdentifier.Description, fnt
                      , ((e.State & DrawItemState.Selected) != DrawItemState.Selected)
                      ? SystemBrushes.ControlText : SystemBrushes.HighlightText, titleTextRect, sf);
              }
            }
          }
          else
          {
            // With no title band the image area takes the whole item, and DrawImage draws the
            // title beside the thumbnail.
            rowHeight = 0;
          }
          Rectangle imageRect = new Rectangle(e.Bounds.X, e.Bounds.Y + rowHeight, e.Bounds.Width, e.Bounds.Height - rowHeight);
          if (holder.SqlFile != null)
          {
            // A stored thumbnail is used when there is one and the full image otherwise; a null
            // SqlFile passes no image, so DrawImage draws the none48 icon.
            if (holder.SqlFile.IsThumbnailAssigned())
            {
              using (Image img = holder.SqlFile.GetThumbnailAsImage())
              {
                DrawImage(e.Graphics, e.State, holder.SqlFile, imageRect, img, holder.ImageIdentifier.Description);
              }
            }
            else
            {
              using (Image img = holder.SqlFile.GetImageAsImage())
              {
                DrawImage(e.Graphics, e.State, holder.SqlFile, imageRect, img, holder.ImageIdentifier.Description);
              }
            }
          }
          else
            DrawImage(e.Graphics, e.State, holder.SqlFile, imageRect, null, holder.ImageIdentifier.Description);
        }

        if (_changeButtonEnabled)
        {
          // zobrazit "..." tlacitko.
          Rectangle btn = getChangeButtonRect(e.Index);
          e.Graphics.DrawRectangle(Pens.Silver, btn);
          // Shrinking by one pixel keeps the fill inside the silver border.
          btn.Inflate(-1, -1);
          e.Graphics.FillRectangle(SystemBrushes.ButtonFace, btn);
          e.Graphics.DrawString(" ...", this.Font,
            SystemBrushes.ControlText,
            btn, StringFormat.GenericDefault);
        }
      }
    }

    private int getThumbnailHeight()
    {
      // Big gives 60, medium 60 * 2 / 3 = 40, and small 60 / 3 = 20 pixels.
      switch (imageSize)
      {
        case ImageSizeEnum.big: return THUMBNAIL_HEIGHT;
        case ImageSizeEnum.medium: return THUMBNAIL_HEIGHT * 2 / 3;
        case ImageSizeEnum.small: return THUMBNAIL_HEIGHT / 3;
      }
      return THUMBNAIL_HEIGHT;
    }

    private Size getThumbnailSize()
    {
      // Width is the height times 4/3, rounded: 60 gives 80, 40 gives 53 from 53.33, and 20 gives
      // 27 from 26.67.
      double ratio = 4.0 / 3;
      int height = getThumbnailHeight();
      int width = (int)Math.Round(height * ratio);
      return new Size(width, height);
    }

    /// <summary>
    /// Draws the thumbnail inside a rounded frame on the left and text lines in a column on the
    /// right. The frame pads the thumbnail box by thubnailHeight on every side. The title band is
    /// drawn here in medium and small modes, and the text then depends on whether the file has data
    /// and an image. imageRect is reused as a cursor that moves down, or right in small mode, line
    /// by line.
    /// </summary>
    private void DrawImage(Graphics graphics, DrawItemState state, SQLFS.SQLFile file, Rectangle bounds, Image image, string title)
    {
      Size thumbSize = getThumbnailSize();
      int thumbWidth = thumbSize.Width;
      int thumbHeight = thumbSize.Height;
      int offsetY = 7;
      int tittleHeight = 22;
      int tittleDifY = 0;
      int fileHeight = 2;
      int fileHeightMod = 30;
      int spacingY = 0;
      int sizeHeightMod = 20;
      int thubnailHeight = 8;

      // The frame padding is 8 pixels in big mode and 4 in the smaller modes.
      if (imageSize != ImageSizeEnum.big) thubnailHeight = 4;
      bool showTitle = (imageSize != ImageSizeEnum.big);
      // In big mode the caller already drew the title band, so the text column starts 7 pixels
      // lower instead.
      if (!showTitle) tittleDifY = 7;

      //zapis kam se ma obrazek kreslit
      Rectangle imageRect = new Rectangle(bounds.X + 5, bounds.Y + offsetY, 2 * thubnailHeight + thumbWidth, 2 * thubnailHeight + thumbHeight);
      // A file with data but no image of its own is drawn with the globe48 resource.
      if (image == null && file != null && file.DataAssigned)
      {
        image = Resources.globe48;
      }

      using (Pen gray = new Pen(Color.Gray))
      {
        Font drawFont = new Font(Font, FontStyle.Bold);
        Font smallFont = new Font(Font.FontFamily, Font.Size * 0.8f);
        Font italicFont = new Font(Font, FontStyle.Italic);
        // Line heights are measured on a sample with an accented capital and a descender, then
        // rounded after adding half a pixel, e.g. a measured height of 14.7 becomes 15.
        SizeF size = graphics.MeasureString("Á,p", this.Font);
        SizeF sizeFont = graphics.MeasureString("Á,p", smallFont);
        fileHeightMod = (int)Math.Round(size.Height + 0.5);
        sizeHeightMod = (int)Math.Round(sizeFont.Height + 0.5);
        SolidBrush textBrush = new SolidBrush((state & DrawItemState.Selected) == DrawItemState.Selected
            ? SystemColors.HighlightText : SystemColors.ControlText);
        StringFormat format = new StringFormat(StringFormatFlags.NoWrap);
        format.Trimming = StringTrimming.EllipsisCharacter;
        try
        {
          Font fileFont = Font;
          int fileHi = fileHeight;
          int fileHiMod = fileHeightMod;

          // Small mode uses the smaller font and no gap between lines, so the text packs onto
          // fewer rows.
          if (imageSize == ImageSizeEnum.small)
          {
            fileFont = smallFont;
            fileHi = spacingY;
            fileHiMod = sizeHeightMod;
          }
          using (LinearGradientBrush br = new LinearGradientBrush(imageRect, SystemColors.ControlLightLight, SystemColors.ControlLight, 90))
          {
            GraphicUtils.DrawRoundRectangle(graphics, gray, br
              , imageRect.X, imageRect.Y, imageRect.Width, imageRect.Height, thubnailHeight);
            // From here imageRect is the first text line of the right column, e.g. a 407 pixel
            // wide big-mode item starts it 110 pixels in and makes it 287 pixels wide.
            imageRect = new Rectangle(bounds.X + thumbWidth + 30, bounds.Y + tittleDifY, bounds.Width - thumbWidth - 40, fileHeightMod);
            if (showTitle)
            {
              Rectangle titleRect = new Rectangle(imageRect.X - 3, imageRect.Y, imageRect.Width, tittleHeight);
              if ((state & DrawItemState.Selected) != DrawItemState.Selected)
              {
                // Kresleni radku s nazvem
                using (LinearGradientBrush brush = new LinearGradientBrush(
                titleRect, ControlPaint.LightLight(SystemColors.ControlLight), SystemColors.ControlLightLight, 0f))
                {
                  graphics.FillRectangle(brush, titleRect);
                }
              }
              else
              {
                // Kresleni radku s nazvem
                using (LinearGradientBrush brush = new LinearGradientBrush(titleRect
                , ControlPaint.Light(SystemColors.Highlight), SystemColors.Highlight, 0f))
                {
                  graphics.FillRectangle(brush, titleRect);
                }
              }
              // Nazev (umistěný do radku s nazvem)
              using (StringFormat sf = new StringFormat())
              {
                sf.Alignment = StringAlignment.Near;
                sf.LineAlignment = StringAlignment.Center;
                sf.Trimming = StringTrimming.EllipsisCharacter;
                sf.FormatFlags = StringFormatFlags.NoWrap;
                Rectangle titleTextRect = new Rectangle(imageRect.X, imageRect.Y + 3
                , imageRect.Width - 10, tittleHeight - 3);
                graphics.DrawString(title, drawFont, ((state & DrawItemState.Selected) != DrawItemState.Selected)
                    ? SystemBrushes.ControlText : SystemBrushes.HighlightText, titleTextRect, sf);
              }
              // After the title the cursor drops by one normal line height plus 2 pixels.
              imageRect = new Rectangle(imageRect.X, imageRect.Bottom + fileHeight, imageRect.Width, fileHeightMod);
            }
            if (file != null && file.DataAssigned)
            {
              if (image != null)
              {
                float width = image.Width;
                float height = image.Height;
                // Only images larger than the thumbnail box are scaled down; smaller ones keep
                // their own size, and both are centred inside the frame.
                if (image.Width > thumbWidth || image.Height > thumbHeight)
                {
                  SizeF newSizeF = getImageSizeInFrame(image, thumbSize);
                  width = newSizeF.Width;
                  height = newSizeF.Height;
                }
                // Centring example in big mode for a 40 pixel wide image: x = bounds.X + 5 + 8 +
                // (80 - 40) / 2 = bounds.X + 33.
                float x = bounds.X + 5 + thubnailHeight + (thumbWidth - width) / 2;
                float y = bounds.Y + offsetY + thubnailHeight + (thumbHeight - height) / 2;

                graphics.DrawImage(image, x, y, width, height);
                graphics.DrawString(file.OriginalFileName, drawFont, textBrush, imageRect, format);

                int rightMove = 16;
                int fileX, endY;
                // In small mode the description goes on the same row, right of the file name and
                // at least 90 + 16 pixels along; rightMove then drops to 3 so the dimensions
                // follow the description closely.
                if (imageSize == ImageSizeEnum.small)
                {
                  SizeF fileS = graphics.MeasureString(file.OriginalFileName, drawFont);
                  fileX = Math.Max((int)fileS.Width, 90) + rightMove;
                  endY = (int)Math.Round(fileS.Height) - fileHiMod;
                  rightMove = 3;
                  imageRect = new Rectangle(imageRect.X + fileX, imageRect.Y + endY, imageRect.Width - fileX, fileHiMod);
                }
                else
                {
                  imageRect = new Rectangle(imageRect.X, imageRect.Bottom + fileHi, imageRect.Width, fileHiMod);
                }
                string description = file.FileDescription;
                // The comma separates the description from the dimensions that follow on the same
                // row in small mode.
                if (imageSize == ImageSizeEnum.small) description += ", ";
                graphics.DrawString(description, fileFont, textBrush, imageRect, format);
                if (file.DataWidth > 0 && file.DataHeight > 0)
                {
                  // Outside big mode the dimensions continue on the description's row, moved down
                  // by fileHiMod - sizeHeightMod, which is zero in small mode because both are the
                  // small-font height there.
                  if (imageSize != ImageSizeEnum.big)
                  {
                    fileX = (int)graphics.MeasureString(file.FileDescription, fileFont).Width + rightMove;
                    endY = fileHiMod - sizeHeightMod;
                    imageRect = new Rectangle(imageRect.X + fileX, imageRect.Y + endY, imageRect.Width - fileX, fileHiMod);
                  }
                  else
                  {
                    imageRect = new Rectangle(imageRect.X, imageRect.Bottom + fileHi, imageRect.Width, fileHiMod);
                  }
                  graphics.DrawString(string.Format(strSizeFormat, file.DataWidth, file.DataHeight, file.GetFileSizeString())
                    , smallFont, textBrush, imageRect, format);
                }

                // The original path line is drawn in big mode only, where the taller item leaves
                // room for it.
                if (imageSize == ImageSizeEnum.big)
                {
                  imageRect = new Rectangle(imageRect.X, imageRect.Bottom + spacingY, imageRect.Width, sizeHeightMod);
                  graphics.DrawString(file.OriginalPath, smallFont, textBrush, imageRect, format);
                }
              }
              else
              {
                format.Trimming = StringTrimming.EllipsisCharacter;
                graphics.DrawString(file.OriginalFileName, drawFont, textBrush, imageRect, format);
                imageRect = new Rectangle(imageRect.X, imageRect.Bottom + fileHi, imageRect.Width, fileHiMod);
                graphics.DrawString(file.FileDescription, fileFont, textBrush, imageRect, format);
                if (file.DataWidth > 0 && file.DataHeight > 0)
                {
                  if (imageSize == ImageSizeEnum.small)
                  {
                    SizeF fileS = graphics.MeasureString(file.FileDescription, this.Font);
                    int fileX = (int)fileS.Width + 16;
                    imageRect = new Rectangle(imageRect.X + fileX, imageRect.Y, imageRect.Width - fileX, fileHiMod);
                  }
                  else
                  {
                    imageRect = new Rectangle(imageRect.X, imageRect.Bottom + fileHi, imageRect.Width, fileHiMod);
                  }
                  graphics.DrawString(string.Format(strSizeFormat, file.DataWidth, file.DataHeight, file.GetFileSizeString())
                    , smallFont, textBrush, imageRect, format);
                }
              }
            }
            else
            {
              // Without a file or file data, the none48 icon is centred like a real thumbnail and
              // localized string 1423 is written in italics on the first text line.
              image = Resources.none48;
              float width = image.Width;
              float height = image.Height;
              if (image.Width > thumbWidth || image.Height > thumbHeight)
              {
                SizeF newSizeF = getImageSizeInFrame(image, thumbSize);
                width = newSizeF.Width;
                height = newSizeF.Height;
              }
              float x = bounds.X + 5 + thubnailHeight + (thumbWidth - width) / 2;
              float y = bounds.Y + offsetY + thubnailHeight + (thumbHeight - height) / 2;
              graphics.DrawImage(image, x, y, width, height);

              format.Trimming = StringTrimming.EllipsisCharacter;
              graphics.DrawString(InstanceInfo.Infrastructure.LanguageManager.GetString(1423), italicFont, textBrush, imageRect, format);
            }
          }
        }
        finally
        {
          drawFont.Dispose();
          textBrush.Dispose();
          format.Dispose();
          smallFont.Dispose();
          italicFont.Dispose();
          image.Dispose();
        }
      }
    }

    private SizeF getImageSizeInFrame(Image image, Size maxSize)
    {
      // Without an image the whole box size is returned.
      if (image == null) return maxSize;
      SizeF newSizeF = new SizeF(image.Width, image.Height);
      float ratio = 1;
      //Spocitam ratio
      if (image.Height != 0)
        ratio = (float)image.Width / image.Height;
      // Width is checked first and the height branch runs only when the width fits. Examples:
      // 200x100 into 80x60 gives 80x40, and 50x120 into 80x60 gives 25x60.
      if (image.Width > maxSize.Width)
      {
        newSizeF.Width = maxSize.Width;
        newSizeF.Height = newSizeF.Width / ratio;
      }
      else if (image.Height > maxSize.Height)
      {
        newSizeF.Height = maxSize.Height;
        newSizeF.Width = ratio * newSizeF.Height;
      }
      return newSizeF;
    }

    private SQLFile GetSqlFileByImageID(string imageID)
    {
      // The SkinImages level is loaded before the first lookup; a miss clears imagesLoaded and
      // reloads once, so an ID absent from the earlier load is looked up again, and a second miss
      // returns null.
      LoadImagesFromDatabase();

      SQLFile file = sqlFileSystem.GetFileByID(imageID);

      // 'pokud neni nalezen zkusime reload'
      if (file == null)
      {
        imagesLoaded = false;
        LoadImagesFromDatabase();
        file = sqlFileSystem.GetFileByID(imageID);
      }
      return file;
    }

    private void LoadImagesFromDatabase()
    {
      // Loads only once until imagesLoaded is cleared. The wait cursor is reset even when loading
      // throws, and imagesLoaded then stays false so the next call tries again.
      if (imagesLoaded) return;

      Cursor.Current = Cursors.WaitCursor;

      try
      {
        sqlFileSystem.LoadFilesFromLevel(SQLLevels.SkinImages, 0);
        imagesLoaded = true;
      }
      finally
      {
        Cursor.Current = Cursors.Default;
      }
    }

    private Rectangle getChangeButtonRect(int index)
    {
      // The button is 21 by 21 pixels, 5 pixels from the item's right edge and 22 pixels below its
      // top, below big mode's title band. For an item rectangle at 0,115 sized 407x115 it is
      // 381,137.
      int btnWidth = 21, btnHeight = 21;
      int margin = 5;
      // ohraniceni aktualniho obrazu
      Rectangle itemRect = lbImages.GetItemRectangle(index);
      // 'horni push row'
      int pushRowHeight = 22;
      return new Rectangle(itemRect.Right - btnWidth - margin, itemRect.Top + pushRowHeight, btnWidth, btnHeight);
    }

    private void lbImages_MouseClick(object sender, MouseEventArgs e)
    {
      // Only clicks inside an item's "..." button edit; any other click, including one on empty
      // space, raises OnImageSelected and may close the popup.
      bool button = false;
      int index = lbImages.IndexFromPoint(e.Location);
      if (index != -1 && _changeButtonEnabled)
      {
        button = getChangeButtonRect(index).Contains(e.Location);
      }

      if (button)
      {
        // The popup is kept from auto-closing while the selector dialog is open, and EnableClose
        // runs in finally even when editPicture throws.
        if (popup != null) popup.DisableClose();
        try
        {
          editPicture(index);
        }
        finally
        {
          if (popup != null) popup.EnableClose();
        }
      }
      else
      {
        if (imageSelected != null)
          imageSelected(this, EventArgs.Empty);
        if (closeOnClick)
        {
          selectLock++;
          try
          {
            Hide();
          }
          finally
          {
            selectLock--;
          }
        }
      }
    }

    /// <summary>
    /// Clears the identifier's current image before a new one is attached. A custom image is
    /// deleted from the file store and marked deleted only when no other identifier in the skin's
    /// schema and active language uses it. A missing or built-in image makes the identifier drop
    /// its image and the holder's file, and selectedSkin must be set.
    /// </summary>
    public void CheckAndDeleteSelectedImage(ImageListBoxImageHolder holder)
    {
      if (holder.ImageIdentifier.SelectedImage != null && !holder.ImageIdentifier.SelectedImage.ISObject.BuiltIn)
      {
        // pokud neni pouzit nikde jinde pak uz se smaze
        if (!layoutModule.IsImageUsedByOtherIdentifier(holder.ImageIdentifier.SelectedImage, holder.ImageIdentifier, selectedSkin.Schema, InstanceInfo.Infrastructure.BusinessCore.ActiveLanguage))
        {
          sqlFileSystem.DeleteFile(holder.ImageIdentifier.SelectedImage.Guid);
          holder.ImageIdentifier.SelectedImage.PrepareForUpdate();
          holder.ImageIdentifier.SelectedImage.SignedAsDeleted(false);
          holder.ImageIdentifier.SelectedImage.Save();
        }
      }
      else
      {
        holder.ImageIdentifier.DeleteImage();
        holder.SqlFile = null;
      }
    }

    private void raiseSchemaImageChanged(ImageIdentifier imageIdentifier, string fileName)
    {
      if (imageChanged != null)
      {
        // Handlers receive the identifier and the stored file name with its extension.
        SchemaImageEventArgs args = new SchemaImageEventArgs(imageIdentifier, fileName);
        imageChanged(this, args);
      }
    }

    /// <summary>
    /// Opens the image selector and applies its result to the item at index. A file pick stores a
    /// new SkinImages file with a thumbnail and raises OnImageChanged. A URL is fetched for a
    /// thumbnail, or stored only as a URL. Any other result holds the numeric ID of an existing
    /// image. The list is repainted at the end, including when the dialog is cancelled.
    /// </summary>
    private void editPicture(int index)
    {
      string fileName;
      bool urlAdress;
      ImageSelectorReturnType returnCode;
      ImageListBoxImageHolder holder = (ImageListBoxImageHolder)lbImages.Items[index];

      if (ImageSelector.ImageSelector.SelectImage(InstanceInfo.Infrastructure, out fileName, out urlAdress, out returnCode, true))
      {
        if (returnCode == ImageSelectorReturnType.FileName)
        {
          SQLFile file = sqlFileSystem.CreateFile(SQLLevels.SkinImages, 0);
          using (MemoryStream stream = new MemoryStream())
          {
            int width, height;
            int sizeUnimportant;

            // The thumbnail is attached only when its creation succeeds; the width and height it
            // reports are stored as the data size in either case.
            if (ImageSelector.ImageProcessor.CreateThumbnailFromFile(fileName, stream, InstanceInfo.Infrastructure
              , out width, out height, out sizeUnimportant))
            {
              file.AssignThumbnailFromStream(stream);
            }
            file.OriginalFileName = System.IO.Path.GetFileNameWithoutExtension(fileName);
            file.OriginalExtension = System.IO.Path.GetExtension(fileName);
            file.OriginalPath = System.IO.Path.GetDirectoryName(fileName);
            sqlFileSystem.SetFileDescription(file, file.OriginalExtension);
            file.DataAssigned = true;
            file.AssignDataFromFile(fileName);
            file.DataWidth = width;
            file.DataHeight = height;
            file.ImageType = (int)SQLFileImageType.ImageFile;
            // The old image must be dealt with before CreateImage, because
            // CheckAndDeleteSelectedImage reads the identifier's current SelectedImage.
            CheckAndDeleteSelectedImage(holder);
            holder.ImageIdentifier.CreateImage();
            holder.ImageIdentifier.SelectedImage.Guid = file.ID.ToString();
            holder.ImageIdentifier.SelectedImage.Path = file.OriginalFileName + file.OriginalExtension;
            // An image record without a schema takes the selected skin's schema before it is
            // saved.
            if (holder.ImageIdentifier.SelectedImage.Schema == null)
              holder.ImageIdentifier.SelectedImage.Schema = selectedSkin.Schema;
            holder.ImageIdentifier.SelectedImage.Save();
            holder.SqlFile = file;
            sqlFileSystem.ApplyChanges();
            raiseSchemaImageChanged(holder.ImageIdentifier, file.OriginalFileName + file.OriginalExtension);
          }

        }
        else if (returnCode == ImageSelectorReturnType.URL)
        {

          using (MemoryStream stream = new MemoryStream())
          {
            bool createUrlForm = false;
            // When urlAdress is false, nothing is fetched and the entry is stored only as a URL.
            if (urlAdress)
            {
              int width, height;
              int size;

              UrlImageRequestResult result = (UrlImageRequestResult)ImageSelector.ImageProcessor.CreateThumbnailFromURL(fileName, stream, InstanceInfo.Infrastructure
                , out width, out height, out size);
              switch (result)
              {
                case UrlImageRequestResult.success:
                  {
                    SQLFile file = sqlFileSystem.CreateFile(SQLLevels.SkinImages, 0);
                    file.OriginalFileName = fileName;
                    file.OriginalExtension = ".url";
                    file.DataAssigned = true;
                    file.DataWidth = width;
                    file.DataHeight = height;
                    file.Size = size;
                    sqlFileSystem.SetFileDescription(file, file.OriginalExtension);
                    file.ImageType = (int)SQLFileImageType.Url;
                    file.AssignThumbnailFromStream(stream);
                    CheckAndDeleteSelectedImage(holder);
                    holder.ImageIdentifier.CreateImage();
                    holder.ImageIdentifier.SelectedImage.Guid = file.ID.ToString();
                    holder.ImageIdentifier.SelectedImage.Path = file.OriginalFileName.ToString();
                    if (holder.ImageIdentifier.SelectedImage.Schema == null)
                      holder.ImageIdentifier.SelectedImage.Schema = selectedSkin.Schema;
                    holder.ImageIdentifier.SelectedImage.Save();
                    holder.SqlFile = file;
                    sqlFileSystem.ApplyChanges();
                    break;
                  }
                case UrlImageRequestResult.urlForm:
                  {
                    // Answering Yes stores the address only as a URL in the block below; No leaves
                    // the identifier unchanged.
                    if (StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(553)
                      , string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(552), fileName)
                      , MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                      createUrlForm = true;
                    break;
                  }
                case UrlImageRequestResult.urlError:
                  {
                    // On a URL error only a message is shown and nothing is stored.
                    StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(553)
                              , InstanceInfo.Infrastructure.LanguageManager.GetString(554)
                              , MessageBoxButtons.OK, MessageBoxIcon.Error);
                    break;
                  }
              }
            }
            else createUrlForm = true;
            if (createUrlForm)
            {
              // A URL-only entry gets no thumbnail, dimensions or size, so the list shows no
              // dimensions line for it.
              SQLFile file = sqlFileSystem.CreateFile(SQLLevels.SkinImages, 0);
              file.OriginalFileName = fileName;
              file.OriginalExtension = ".url";
              file.DataAssigned = true;
              sqlFileSystem.SetFileDescription(file, file.OriginalExtension);
              file.ImageType = (int)SQLFileImageType.Url;
              CheckAndDeleteSelectedImage(holder);
              holder.ImageIdentifier.CreateImage();
              holder.ImageIdentifier.SelectedImage.Guid = file.ID.ToString();
              holder.ImageIdentifier.SelectedImage.Path = file.OriginalFileName.ToString();
              if (holder.ImageIdentifier.SelectedImage.Schema == null)
                holder.ImageIdentifier.SelectedImage.Schema = selectedSkin.Schema;
              holder.ImageIdentifier.SelectedImage.Save();
              holder.SqlFile = file;
              sqlFileSystem.ApplyChanges();
            }
          }
        }
        else
        {
          // The selector returns the image ID as text; int.MinValue means no image and returns
          // before the repaint, and a non-numeric value makes Int32.Parse throw FormatException.
          if (Int32.Parse(fileName) == int.MinValue) // vybere se - Bez obrazku, takze neni potreba nic napocitavat
            return;
          Quaretix.InShop.LayoutModule.Image newImage = layoutModule.GetImage(int.Parse(fileName));
          // The identifier is switched to the existing image, and its file is then resolved again
          // by Guid, with one reload when the first lookup misses.
          holder.ImageIdentifier.UpdateImage(newImage);
          if (holder.ImageIdentifier.SelectedImage.Schema == null)
            holder.ImageIdentifier.SelectedImage.Schema = selectedSkin.Schema;
          holder.ImageIdentifier.SelectedImage.Save();
          holder.SqlFile = GetSqlFileByImageID(newImage.Guid);
          sqlFileSystem.ApplyChanges();
        }
      }
      lbImages.Invalidate();
    }

    private string getSelectedName()
    {
      // Returns the selected file's name and extension, or an empty string when nothing is
      // selected or the item has no file.
      int index = lbImages.SelectedIndex;
      if (index >= 0 && index < lbImages.Items.Count)
      {
        ImageListBoxImageHolder holder = (ImageListBoxImageHolder)lbImages.Items[index];
        if (holder != null && holder.SqlFile != null)
          return holder.SqlFile.OriginalFileName + holder.SqlFile.OriginalExtension;
      }
      return string.Empty;
    }
    private string getSelectedId()
    {
      // Returns the identifier's Name, but only for items that have a file; all others give an
      // empty string.
      int index = lbImages.SelectedIndex;
      if (index >= 0 && index < lbImages.Items.Count)
      {
        ImageListBoxImageHolder holder = (ImageListBoxImageHolder)lbImages.Items[index];
        if (holder != null && holder.SqlFile != null)
          return holder.ImageIdentifier.Name;
      }
      return string.Empty;

    }

    private void setSelectedName(string value)
    {
      // Only the file-name part of value is compared with each item's name plus extension using
      // case-sensitive equality; the first match is selected and no match leaves the selection
      // unchanged.
      string fileName = Path.GetFileName(value);
      for (int i = 0; i < lbImages.Items.Count; i++)
      {
        ImageListBoxImageHolder holder = (ImageListBoxImageHolder)lbImages.Items[i];
        if (holder != null && holder.SqlFile != null)
        {
          string name = Path.GetFileName(holder.SqlFile.OriginalFileName) + holder.SqlFile.OriginalExtension;
          if (fileName == name)
          {
            lbImages.SelectedIndex = i;
            break;
          }
        }
      }
    }
    private void setSelectedId(string value)
    {
      // Matches the identifier Name and skips items without a file, mirroring getSelectedId.
      string fileName = value;
      for (int i = 0; i < lbImages.Items.Count; i++)
      {
        ImageListBoxImageHolder holder = (ImageListBoxImageHolder)lbImages.Items[i];
        if (holder != null && holder.SqlFile != null)
        {
          string name = holder.ImageIdentifier.Name;
          if (fileName == name)
          {
            lbImages.SelectedIndex = i;
            break;
          }
        }
      }
    }

    public SQLFile getFileByName(string name)
    {
      // Uses the same name plus extension as setSelectedName, but value is compared whole without
      // taking its file-name part; null means no item matched.
      for (int i = 0; i < lbImages.Items.Count; i++)
      {
        ImageListBoxImageHolder holder = (ImageListBoxImageHolder)lbImages.Items[i];
        if (holder != null && holder.SqlFile != null)
        {
          string nameX = Path.GetFileName(holder.SqlFile.OriginalFileName) + holder.SqlFile.OriginalExtension;
          if (name == nameX)
          {
            return holder.SqlFile;
          }
        }
      }
      return null;
    }

    private void lbImages_KeyPress(object sender, KeyPressEventArgs e)
    {
      
    }

    private void lbImages_KeyDown(object sender, KeyEventArgs e)
    {
      // Enter acts like a plain click on the selected item, while Escape only hides without
      // raising OnImageSelected.
      if (e.KeyCode == Keys.Return)
      {
        if (imageSelected != null)
          imageSelected(this, EventArgs.Empty);
        if (closeOnClick)
        {
          Hide();
        }
      }
      else if (e.KeyCode == Keys.Escape)
      {
        Hide();
      }
    }

    private void lbImages_Leave(object sender, EventArgs e)
    {
    }

    private void tsPictureSel_Click(object sender, EventArgs e)
    {
    }

    private void tsPictureSel_SelectedIndexChanged(object sender, EventArgs e)
    {
      // A group change by the user reloads the list and focuses it; changes made while loadLock is
      // raised are ignored.
      if (loadLock == 0)
      {
        LoadImages();
        lbImages.Focus();
      }
    }

    private void tsBtnClose_Click(object sender, EventArgs e)
    {
      if (closeOnClick)
      {
        Hide();
      }
    }

    public void Hide()
    {
      // Closing the popup raises popup_Closed, which saves the placement; without a popup only the
      // defocus panel, when set, is hidden.
      if (defocusPanel != null) defocusPanel.Hide();
      selectLock++;
      try
      {
        if (popup != null) popup.Close();
      }
      finally
      {
        selectLock--;
      }
    }

    private void defocusPanel_MouseDown(object sender, MouseEventArgs e)
    {
      Hide();
    }

    private void lbImages_Enter(object sender, EventArgs e)
    {
    }

    private void menuSmallSize_Click(object sender, EventArgs e)
    {
      setImageSize(ImageSizeEnum.small);
    }
    private void setImageSize(ImageSizeEnum newSize)
    {
      // Does nothing when the mode is unchanged. Otherwise it checks the matching button, stores
      // the mode, sets the new item height and calls the list's protected RefreshItems through
      // reflection. The owner-drawn variable-height list then measures every item again before the
      // repaint.
      if (imageSize != newSize)
      {
        showImageSize(newSize);
        imageSize = newSize;
        lbImages.ItemHeight = getItemHeight(); 
        System.Reflection.MethodInfo refreshMethod 
          = lbImages.GetType().GetMethod("RefreshItems", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        if (refreshMethod != null)
          refreshMethod.Invoke(lbImages, null);
        lbImages.Refresh();
      }
    }

    private void showImageSize(ImageSizeEnum size)
    {
      // Only the matching button is set to checked; the three buttons share Group 1 in
      // InitializeComponent.
      switch (size)
      {
        case ImageSizeEnum.big:
          btnSetBig.Checked = true;
          break;
        case ImageSizeEnum.medium:
          btnSetMedium.Checked = true;
          break;
        case ImageSizeEnum.small:
          btnSetSmall.Checked = true;
          break;
      }
    }

    private void menuMediumSize_Click(object sender, EventArgs e)
    {
      setImageSize(ImageSizeEnum.medium);
    }

    private void menuBigSize_Click(object sender, EventArgs e)
    {
      setImageSize(ImageSizeEnum.big);
    }

    private void lbImages_MeasureItem(object sender, MeasureItemEventArgs e)
    {
      // Every item gets the same height, derived from the current mode.
      int hght = getItemHeight();
      e.ItemHeight = hght;
    }

    private int getItemHeight()
    {
      // Item heights are 60 + 55 = 115 in big mode, 40 + 25 = 65 in medium and 20 + 25 = 45 in
      // small.
      return getThumbnailHeight() + getItemBorders();
    }

    private int getItemBorders()
    {
      if (imageSize == ImageSizeEnum.big)
        return 55;
      else return 25;
    }

    //Resizable from bottom Start
    protected override CreateParams CreateParams
    {
      [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode)]
      get
      {
        return base.CreateParams;
      }
    }
    [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode)]
    protected override void WndProc(ref Message m)
    {
      // Hit-test and min/max messages handled by InternalProcessResizing are not passed on; every
      // other message goes to the base procedure.
      if (InternalProcessResizing(ref m, false))
      {
      }
      else base.WndProc(ref m);
    }

    [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode)]
    public bool ProcessResizing(ref Message m)
    {
      // For a content control the grip areas answer HTTRANSPARENT, which Windows treats as passing
      // the hit test to the window underneath.
      return InternalProcessResizing(ref m, true);
    }

    [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode)]
    private bool InternalProcessResizing(ref Message m, bool contentControl)
    {
      // Only WM_NCHITTEST and WM_GETMINMAXINFO are handled; false lets the caller process any
      // other message.
      if (m.Msg == NativeMethods.WM_NCHITTEST)
      {
        return OnNcHitTest(ref m, contentControl);
      }
      else if (m.Msg == NativeMethods.WM_GETMINMAXINFO)
      {
        return OnGetMinMaxInfo(ref m);
      }
      else return false;
    }

    [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode)]
    private bool OnGetMinMaxInfo(ref Message m)
    {
      // Copies MinimumSize and, when set, MaximumSize into the MINMAXINFO block Windows supplies,
      // so interactive resizing stays within the limits set by PopUp.
      NativeMethods.MINMAXINFO info = (NativeMethods.MINMAXINFO)Marshal.PtrToStructure(
          m.LParam, typeof(NativeMethods.MINMAXINFO));

      if (!MaximumSize.IsEmpty)
      {
        info.maxTrackSize = MaximumSize;
      }
      info.minTrackSize = MinimumSize;

      Marshal.StructureToPtr(info, m.LParam, false);
      return true;
    }

    // 'resizing algorithm'
    private bool OnNcHitTest(ref Message m, bool contentControl)
    {
      // Uses the cursor's screen position converted to client coordinates. A top grip checks its
      // corner and then the top edge, otherwise the bottom corner and bottom edge are checked, and
      // the side edge is tested last. Each match sets m.Result and returns true, and a point
      // outside every grip returns false.
      int x = Cursor.Position.X;
      int y = Cursor.Position.Y;

      Point pt = PointToClient(new Point(x, y));
      GripBounds gbounds = new GripBounds(contentControl ? ClientRectangle : ClientRectangle);

      IntPtr noResize = new IntPtr(NativeMethods.HTTRANSPARENT);

      if (_resizableTop)
      {
        if (_resizableLeft && gbounds.TopLeft.Contains(pt))
        {
          m.Result = contentControl ? noResize : new IntPtr(NativeMethods.HTTOPLEFT);
          return true;
        }
        else if (!_resizableLeft && gbounds.TopRight.Contains(pt))
        {
          m.Result = contentControl ? noResize : new IntPtr(NativeMethods.HTTOPRIGHT);
          return true;
        }
        else if (gbounds.Top.Contains(pt))
        {
          m.Result = contentControl ? noResize : new IntPtr(NativeMethods.HTTOP);
          return true;
        }
      }
      else
      {
        if (_resizableLeft && gbounds.BottomLeft.Contains(pt))
        {
          m.Result = contentControl ? noResize : new IntPtr(NativeMethods.HTBOTTOMLEFT);
          return true;
        }
        else if (!_resizableLeft && gbounds.BottomRight.Contains(pt))
        {
          m.Result = noResize;
          return true;
        }
        else if (gbounds.Bottom.Contains(pt))
        {
          m.Result = noResize;
          return true;
        }
      }

      if (_resizableLeft && gbounds.Left.Contains(pt))
      {
        m.Result = contentControl ? noResize : new IntPtr(NativeMethods.HTLEFT);
        return true;
      }
      else if (!_resizableLeft && gbounds.Right.Contains(pt))
      {
        m.Result = noResize;
        return true;
      }
      else return false;
    }
    //Resizable from bottom End

    /// <summary>
    /// Paints the size grip
    /// </summary>
    public void PaintSizeGrip(PaintEventArgs e)
    {
      if (e == null || e.Graphics == null || !_resizable)
      {
        return;
      }

      // The grip is drawn into a 16 by 16 bitmap, using the visual-style gripper when styles are
      // on and the classic size grip otherwise, and then mapped onto the control.
      Size size = ClientSize;
      using (Bitmap bitmap = new Bitmap(16, 16))
      {
        using (Graphics g2 = Graphics.FromImage(bitmap))
        {
          if (Application.RenderWithVisualStyles)
          {
            if (_sizeGripRenderer == null)
            {
              _sizeGripRenderer = new System.Windows.Forms.VisualStyles.VisualStyleRenderer(System.Windows.Forms.VisualStyles.VisualStyleElement.Status.Gripper.Normal);
            }
            _sizeGripRenderer.DrawBackground(g2, new Rectangle(0, 0, 16, 16));
          }
          else
          {
            ControlPaint.DrawSizeGrip(g2, BackColor, 0, 0, 16, 16);
          }
        }

        // The graphics state is saved and the transform reset so the flips below start from plain
        // client coordinates, and Restore puts the caller's state back afterwards.
        GraphicsState state = e.Graphics.Save();
        e.Graphics.ResetTransform();

        if (_resizableTop)
        {
          if (_resizableLeft)
          {
            // Rotating 180 degrees after translating by the client size maps x to W - x and y to H
            // - y, so the grip drawn at W - 16, H - 15 lands at 16, 15 in the top-left corner.
            e.Graphics.RotateTransform(180);
            e.Graphics.TranslateTransform(-size.Width, -size.Height);
          }
          else
          {
            // Maps y to H - y and flips the grip into the top-right corner.
            e.Graphics.ScaleTransform(1, -1);
            e.Graphics.TranslateTransform(0, -size.Height);
          }
        }
        else if (_resizableLeft)
        {
          // Maps x to W - x and flips the grip into the bottom-left corner.
          e.Graphics.ScaleTransform(-1, 1);
          e.Graphics.TranslateTransform(-size.Width, 0);
        }

        e.Graphics.DrawImage(bitmap, size.Width - 16, size.Height - 16 + 1, 16, 16);
        e.Graphics.Restore(state);
      }
    }

    /// <summary>
    /// Created on the first paint that uses visual styles and reused on later paints.
    /// </summary>
    private System.Windows.Forms.VisualStyles.VisualStyleRenderer _sizeGripRenderer;

    private void btnSetSmall_Click(object sender, EventArgs e)
    {
      setImageSize(ImageSizeEnum.small);
    }

    private void btnSetMedium_Click(object sender, EventArgs e)
    {
      setImageSize(ImageSizeEnum.medium);
    }

    private void btnSetBig_Click(object sender, EventArgs e)
    {
      setImageSize(ImageSizeEnum.big);
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the control tree: panel8 fills the control and holds the toolbar at the top and
    /// panel14 with the list below it. The list uses OwnerDrawVariable, so items are sized by
    /// lbImages_MeasureItem and painted by lbImages_DrawItem. The constructor calls this first,
    /// before any code touches these fields.
    /// </summary>
    private void InitializeComponent()
    {
      this.panel8 = new Panel();
      this.panel14 = new Panel();
      this.lbImages = new DoubleBufferedListBox();
      this.toolStrip3 = new ToolStrip();
      this.tsShowPictsLabel = new ToolStripLabel();
      this.tsPictureSel = new ToolStripComboBox();
      this.tsBtnClose = new ToolStripButton();
      this.toolStripSeparator1 = new ToolStripSeparator();
      this.btnSetSmall = new PKToolStripButton();
      this.btnSetMedium = new PKToolStripButton();
      this.btnSetBig = new PKToolStripButton();
      this.panel8.SuspendLayout();
      this.panel14.SuspendLayout();
      this.toolStrip3.SuspendLayout();
      this.SuspendLayout();
      // 
      // panel8
      // 
      this.panel8.BackColor = SystemColors.Control;
      this.panel8.Controls.Add(this.panel14);
      this.panel8.Controls.Add(this.toolStrip3);
      this.panel8.Dock = DockStyle.Fill;
      this.panel8.Location = new Point(0, 0);
      this.panel8.Name = "panel8";
      this.panel8.Size = new Size(407, 326);
      this.panel8.TabIndex = 2;
      this.panel8.Leave += new EventHandler(this.lbImages_Leave);
      // 
      // panel14
      // 
      this.panel14.Controls.Add(this.lbImages);
      this.panel14.Dock = DockStyle.Fill;
      this.panel14.Location = new Point(0, 31);
      this.panel14.Name = "panel14";
      this.panel14.Size = new Size(407, 295);
      this.panel14.TabIndex = 10;
      // 
      // lbImages
      // 
      this.lbImages.BorderStyle = BorderStyle.None;
      this.lbImages.Dock = DockStyle.Fill;
      this.lbImages.DrawMode = DrawMode.OwnerDrawVariable;
      this.lbImages.FormattingEnabled = true;
      this.lbImages.IntegralHeight = false;
      this.lbImages.Location = new Point(0, 0);
      this.lbImages.Name = "lbImages";
      this.lbImages.Size = new Size(407, 295);
      this.lbImages.TabIndex = 0;
      this.lbImages.MouseClick += new MouseEventHandler(this.lbImages_MouseClick);
      this.lbImages.DrawItem += new DrawItemEventHandler(this.lbImages_DrawItem);
      this.lbImages.MeasureItem += new MeasureItemEventHandler(this.lbImages_MeasureItem);
      this.lbImages.Enter += new EventHandler(this.lbImages_Enter);
      this.lbImages.KeyDown += new KeyEventHandler(this.lbImages_KeyDown);
      this.lbImages.KeyPress += new KeyPressEventHandler(this.lbImages_KeyPress);
      // 
      // toolStrip3
      // 
      this.toolStrip3.BackColor = SystemColors.ControlLight;
      this.toolStrip3.GripStyle = ToolStripGripStyle.Hidden;
      this.toolStrip3.Items.AddRange(new ToolStripItem[] {
            this.tsShowPictsLabel,
            this.tsPictureSel,
            this.tsBtnClose,
            this.toolStripSeparator1,
            this.btnSetSmall,
            this.btnSetMedium,
            this.btnSetBig});
      this.toolStrip3.Location = new Point(0, 0);
      this.toolStrip3.Name = "toolStrip3";
      this.toolStrip3.Size = new Size(407, 31);
      this.toolStrip3.TabIndex = 8;
      this.toolStrip3.Text = "toolStrip2";
      // 
      // tsShowPictsLabel
      // 
      this.tsShowPictsLabel.Name = "tsShowPictsLabel";
      this.tsShowPictsLabel.Size = new Size(86, 28);
      this.tsShowPictsLabel.Text = "toolStripLabel1";
      // 
      // tsPictureSel
      // 
      this.tsPictureSel.DropDownStyle = ComboBoxStyle.DropDownList;
      this.tsPictureSel.Name = "tsPictureSel";
      this.tsPictureSel.Size = new Size(121, 31);
      this.tsPictureSel.SelectedIndexChanged += new EventHandler(this.tsPictureSel_SelectedIndexChanged);
      this.tsPictureSel.Click += new EventHandler(this.tsPictureSel_Click);
      // 
      // tsBtnClose
      // 
      this.tsBtnClose.Alignment = ToolStripItemAlignment.Right;
      this.tsBtnClose.DisplayStyle = ToolStripItemDisplayStyle.Image;
      this.tsBtnClose.Image = Quaretix.InShop.Designer.Modules.Properties.Resources.close_black_8x8;
      this.tsBtnClose.ImageScaling = ToolStripItemImageScaling.None;
      this.tsBtnClose.ImageTransparentColor = Color.Magenta;
      this.tsBtnClose.Name = "tsBtnClose";
      this.tsBtnClose.Size = new Size(23, 28);
      this.tsBtnClose.Text = "toolStripButton1";
      this.tsBtnClose.Click += new EventHandler(this.tsBtnClose_Click);
      // 
      // toolStripSeparator1
      // 
      this.toolStripSeparator1.Name = "toolStripSeparator1";
      this.toolStripSeparator1.Size = new Size(6, 31);
      // 
      // btnSetSmall
      // 
      this.btnSetSmall.ContextMenuStrip = null;
      this.btnSetSmall.DisplayStyle = ToolStripItemDisplayStyle.Image;
      this.btnSetSmall.Group = 1;
      this.btnSetSmall.Image = Quaretix.InShop.Designer.Modules.Properties.Resources.btnSmallImage;
      this.btnSetSmall.ImageScaling = ToolStripItemImageScaling.None;
      this.btnSetSmall.ImageTransparentColor = Color.Magenta;
      this.btnSetSmall.Name = "btnSetSmall";
      this.btnSetSmall.Size = new Size(28, 28);
      this.btnSetSmall.Text = "toolStripButton1";
      this.btnSetSmall.Click += new EventHandler(this.btnSetSmall_Click);
      // 
      // btnSetMedium
      // 
      this.btnSetMedium.ContextMenuStrip = null;
      this.btnSetMedium.DisplayStyle = ToolStripItemDisplayStyle.Image;
      this.btnSetMedium.Group = 1;
      this.btnSetMedium.Image = Quaretix.InShop.Designer.Modules.Properties.Resources.btnMediumImage;
      this.btnSetMedium.ImageScaling = ToolStripItemImageScaling.None;
      this.btnSetMedium.ImageTransparentColor = Color.Magenta;
      this.btnSetMedium.Name = "btnSetMedium";
      this.btnSetMedium.Size = new Size(28, 28);
      this.btnSetMedium.Text = "pkToolStripButton1";
      this.btnSetMedium.Click += new EventHandler(this.btnSetMedium_Click);
      // 
      // btnSetBig
      // 
      this.btnSetBig.ContextMenuStrip = null;
      this.btnSetBig.DisplayStyle = ToolStripItemDisplayStyle.Image;
      this.btnSetBig.Group = 1;
      this.btnSetBig.Image = Quaretix.InShop.Designer.Modules.Properties.Resources.btnBigImage;
      this.btnSetBig.ImageScaling = ToolStripItemImageScaling.None;
      this.btnSetBig.ImageTransparentColor = Color.Magenta;
      this.btnSetBig.Name = "btnSetBig";
      this.btnSetBig.Size = new Size(28, 28);
      this.btnSetBig.Text = "pkToolStripButton2";
      this.btnSetBig.Click += new EventHandler(this.btnSetBig_Click);
      // 
      // PictureList
      // 
      this.AutoScaleDimensions = new SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.BackColor = SystemColors.ControlLight;
      this.BorderStyle = BorderStyle.FixedSingle;
      this.Controls.Add(this.panel8);
      this.Name = "PictureList";
      this.Size = new Size(407, 326);
      this.panel8.ResumeLayout(false);
      this.panel8.PerformLayout();
      this.panel14.ResumeLayout(false);
      this.toolStrip3.ResumeLayout(false);
      this.toolStrip3.PerformLayout();
      this.ResumeLayout(false);
    }
  }
}
