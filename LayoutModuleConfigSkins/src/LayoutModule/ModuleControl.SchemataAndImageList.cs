/*
 * Fills the schema combo box and the image list of a skin-editing control, and owner-draws the
 * image list entries. Both lists are filtered through visibility rules read lazily into
 * templateOptionsProvider from TemplateOptions_cfg.xml in the config folder beside the designer's
 * bin folder; a missing file makes everything visible. ShowPrefferedSchemata lists schemata for
 * the selected template set, marks preferred ones through Tag and lets SelectSchema pick the
 * skin's schema. updateImageGroupVisibility shows or hides the toolbar group buttons, and
 * LoadImages fills lbImages for the selected group, resolving each stored image through
 * GetSqlFileByImageID. lbImages_DrawItem paints each entry's header and hands the rest of the item
 * to DrawImage.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.DesignerUtilities;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Modules.CssSettingsClientComponents;
using Quaretix.InShop.Designer.Modules.Properties;
using Quaretix.InShop.Designer.SQLFS;
using Quaretix.InShop.LayoutModule;
using Quaretix.InShop.Modules;
using Image = System.Drawing.Image;

namespace Quaretix.InShop.Designer.Modules.LayoutModule {
  /// <summary>
  /// Zakladni modul kontrolek na praci se skiny.
  /// </summary>
  public partial class ModuleControl : UserControl, ICssSettingsParentWindow
  {
    /// <summary>
    /// Rebuilds cbSchemata from every schema of the layout module, using the selected template
    /// set's name or "Default" when none is selected. Only for a built-in template set are schemata
    /// filtered: a schema must pass the visibility rules under its own name and, when it has one,
    /// under its OriginalSchema's name. Every listed schema gets Tag 0, or 1 when its primary key
    /// also appears in the template set's Schemata, which cbSchemata_NeedBitmap later reads.
    /// </summary>
    private void ShowPrefferedSchemata()
    {
      // With this constant false, the list always starts from all schemata, and the preferred ones
      // are only marked through Tag rather than used as the list.
      const bool showAllSchemata = false;
      string templateName = "Default";
      TemplateSet ts = null;
      if (cbTemplateSets.SelectedItem != null)
          ts = (TemplateSet)cbTemplateSets.SelectedItem;
      if (ts != null)
        templateName = ts.Name;
      // EndUpdate sits in the finally block so the combo box leaves update mode and repaints even
      // if loading the schemata throws.
      cbSchemata.BeginUpdate();
      try
      {
        cbSchemata.Items.Clear();
        var allSchemata = layoutModule.GetSchemata();
        allSchemata.Refresh();
        SchemaCollection prefSchemata = ts != null ? ts.Schemata : null;

        SchemaCollection colSchemata = allSchemata; //vsechny
        if (showAllSchemata)
        {
          if (prefSchemata != null && prefSchemata.Count > 0) colSchemata = prefSchemata; //preferovane
        }
        for (int i = 0;i <= colSchemata.Count - 1;i++)
        {
          var s = colSchemata[i] as Schema;
          bool visible = false;
          // A null template set or a non-built-in one shows every schema; only built-in sets
          // consult the options file.
          if (ts != null && ts.ISObject.BuiltIn)
          {
            visible = getIsSchemaVisible(s.Name, templateName);
            if (visible && s.OriginalSchema != null)
                visible = getIsSchemaVisible(s.OriginalSchema.Name, templateName);
          }
          else visible = true;
          if (visible)
          {
            cbSchemata.Items.Add(colSchemata[i]);
            ((Schema)colSchemata[i]).Tag = 0;

            if (!showAllSchemata && prefSchemata != null)
            {
              // Matching is by primary key, not by object identity, and stops at the first
              // preferred schema found.
              for (int ix1 = 0;ix1 <= prefSchemata.Count - 1;ix1++)
              {
                if (((Schema)prefSchemata[ix1]).PrimaryKey == ((Schema)colSchemata[i]).PrimaryKey)
                {
                  ((Schema)colSchemata[i]).Tag = 1;
                  break;
                }
              }
            }
          }

        }

        // If the skin's own schema can't be selected, the first listed schema is chosen instead,
        // so Import and Export are disabled only when the list is empty.
        if (!SelectSchema())
        {
          if (cbSchemata.Items.Count > 0) cbSchemata.SelectedIndex = 0;
        }
        btnImportCss.Enabled = btnExportCss.Enabled = cbSchemata.SelectedIndex >= 0;
      }
      finally
      {
        cbSchemata.EndUpdate();
      }
    }
    /// <summary>
    /// Returns false at once when no skin is selected or the skin has no schema. Otherwise it
    /// selects the item whose primary key equals the skin's schema, assigning SelectedIndex only
    /// when it differs so no redundant selection change is raised. The result is whether any item
    /// is selected afterwards, so an earlier selection still counts as success when the skin's
    /// schema is not in the list.
    /// </summary>
    private bool SelectSchema()
    {
      if (lbSkins.SelectedItem == null || ((Skin)lbSkins.SelectedItem).Schema == null) return false;

      int schemaID = ((Skin)lbSkins.SelectedItem).Schema.PrimaryKey;
      bool selected = false;
      for (int ix1 = 0;ix1 <= cbSchemata.Items.Count - 1;ix1++)
      {
        if (((Schema)cbSchemata.Items[ix1]).PrimaryKey == schemaID)
        {
          if (cbSchemata.SelectedIndex != ix1) cbSchemata.SelectedIndex = ix1;
          selected = true;
          break;
        }
      }

      return cbSchemata.SelectedIndex != -1;
    }
    /// <summary>
    /// The selected skin's default template set gets image 5 and every other set image 1; with no
    /// skin selected every set gets image 1.
    /// </summary>
    private void cbTemplateSets_NeedBitmap(object sender, int index, object listItem, ref Image image)
    {
      if (lbSkins.SelectedItem != null && ((TemplateSet)listItem).PrimaryKey == ((Skin)lbSkins.SelectedItem).DefaultTemplateSet.PrimaryKey)
        image = ilImages.Images[5];
      else
        image = ilImages.Images[1];
    }


    private void cbSchemata_NeedBitmap(object sender, int index, object listItem, ref Image image)
    {

      // The skin's default schema gets image 5; otherwise the Tag set in ShowPrefferedSchemata
      // chooses image 1 for a preferred schema and image 0 for the rest.
      if (lbSkins.SelectedItem != null && ((Schema)listItem).PrimaryKey == ((Skin)lbSkins.SelectedItem).DefaultSchema.PrimaryKey)
        image = ilImages.Images[5];
      else
      {
        if ((int)((Schema)listItem).Tag == 1)
          image = ilImages.Images[1];
        else
          image = ilImages.Images[0];
      }
    }
    #region ImageGroupVisibility
    /// <summary>
    /// Works out which image priority groups contain at least one visible image under the given
    /// template set, then shows or hides each group's toolbar button and its matching separator.
    /// Priorities 0 to 29 are tracked; identifiers whose priority falls outside that range never
    /// make a group visible. The fetched identifier collection is also kept in
    /// _allImageIdentifiers.
    /// </summary>
    private void updateImageGroupVisibility(TemplateSet templateSet)
    {
      this.EnsureTemplateOptionsXmlLoaded(false);
      string templateName = "Default";
      if (templateSet != null) templateName = templateSet.Name;
      bool[] groupIsVisible = new bool[30];
      // GetUpperBound gives 29 for the 30-slot array, so maxPriority is the highest valid index,
      // not the length.
      int maxPriority = groupIsVisible.GetUpperBound(0);
      int ix = 0;
      for(ix = 0; ix <= maxPriority; ix++)
        groupIsVisible[ix] = false;

      //is slider active?
      int sliderCount = 0;
      bool hasSlider = this.getIsSliderActive(out sliderCount);

      ImageIdentifierCollection col = layoutModule.GetAllImageIdentifiers();
      // Store reference
      _allImageIdentifiers = col;
      col.OrderByPriority = true;


      foreach(ImageIdentifier ii in col)
      {
        bool isVisible = getIsImageVisible(ii.Name, templateName);
        // Slideshow images are hidden when no slider is active. Otherwise the digits after the
        // first six characters decide: "slider3" yields 3 and stays visible only when sliderCount
        // is at least 3. A name whose tail doesn't parse keeps its visibility. Names of this
        // priority must be at least six characters long, or Substring throws.
        if (isVisible && ii.Priority == (int)Quaretix.InShop.LayoutModule.Image.ImagePriorities.Slideshow)
        {
          if (!hasSlider)
            isVisible = false;
          else
          {
            string numberPart = ii.Name.Substring(6);
            int sliderID = 11;
            if (Int32.TryParse(numberPart, out sliderID))
            {
              isVisible = sliderID <= sliderCount;
            }
          }
        }

        if (isVisible && ii.Priority <= maxPriority && ii.Priority >= 0) groupIsVisible[ii.Priority] = true;
      }


      // Each button's priority comes from getSelectedImagePriority, and the separator in
      // toolStrip3 whose Tag equals that priority follows the button's visibility.
      foreach(ToolStripButton button in imageGroupButtons)
      {
        int priority = getSelectedImagePriority(button);
        if (priority >= 0 && priority <= maxPriority)
        {
          button.Visible = groupIsVisible[priority];

          ToolStripItem item = getToolStripItemByTag(toolStrip3, priority);
          if (item != null && item is ToolStripSeparator)
            item.Visible = groupIsVisible[priority];
        }
      }

      // When no group is selected, or the selected group was just hidden, the merchant-images
      // click handler is invoked once, provided at least one group button is still visible.
      if (selectedButton == null || !selectedButton.Visible)
      {
        foreach (ToolStripButton button in imageGroupButtons)
        {
          if (button.Visible)
          {
            this.btnMerchantImgs_Click(selectedButton, EventArgs.Empty);
            break;
          }
        }
      }
    }
    /// <summary>
    /// Tags are compared as strings, so an item tagged with the int 3 or with the string "3" both
    /// match 3. The first match is returned, null when none matches.
    /// </summary>
    private ToolStripItem getToolStripItemByTag(ToolStrip strip, int tag)
    {
      foreach (ToolStripItem item in strip.Items)
      {
        if (item != null) 
          if (item.Tag != null) 
            if (item.Tag.ToString() == tag.ToString()) return item;
      }
      return null;
    }
    #endregion
    /// <summary>
    /// Does nothing without a skin selected in lbSkins. It first refreshes _usedTemplates, which
    /// the one-argument getIsImageVisible relies on, publishes the active skin and refreshes the
    /// active profile's skin usage conditions. It then lists the identifiers of the selected
    /// group's priority. Here slider images are recognised by the "slider" name prefix rather than
    /// by priority. An identifier without a selected image, or with an empty Guid, keeps a null
    /// SqlFile and is drawn as using the default image.
    /// </summary>
    public void LoadImages()
    {
      if (lbSkins.SelectedItem == null) return;

      this._usedTemplates = this.getUsedTemplateSets();
      InstanceInfo.Infrastructure.BusinessCore.ActiveSkin = this.getSelectedSkin();
      if (InstanceInfo.Infrastructure.BusinessCore.ActiveProfile != null)
        (InstanceInfo.Infrastructure.BusinessCore.ActiveProfile as Profile).AllSkinUsageConditions.Refresh();

      int sliderCount = 0;
      bool hasSlider = this.getIsSliderActive(out sliderCount);

      lbImages.BeginUpdate();

      try
      {
        lbImages.Items.Clear();
        ImageIdentifierCollection col = layoutModule.GetAllImageIdentifiers();

        col.OrderByPriority = true;
        // The priority is assigned before Count and the indexer are read; a selected button that
        // matches no group gives int.MinValue.
        col.Priority = getSelectedImagePriority(selectedButton);
        for (int ix1 = 0;ix1 <= col.Count - 1;ix1++)
        {
          ImageListBoxImageHolder img = new ImageListBoxImageHolder();
          img.ImageIdentifier = (ImageIdentifier)col[ix1];
          bool visible = this.getIsImageVisible(img.ImageIdentifier.Name);
          if (visible && img.ImageIdentifier.Name.StartsWith("slider"))
          {
            string numberPart = img.ImageIdentifier.Name.Substring(6);
            int sliderID = 11;
            if (Int32.TryParse(numberPart, out sliderID))
            {
              visible = sliderID <= sliderCount;
            }
          }
          if (visible)
          {
            try
            {
              // Resolving the file here makes each list entry carry its SQLFile, so drawing an
              // entry needs no further lookup.
              if (img.ImageIdentifier.SelectedImage != null && img.ImageIdentifier.SelectedImage.Guid != string.Empty) img.SqlFile = GetSqlFileByImageID(img.ImageIdentifier.SelectedImage.Guid);
            }
            catch (Exception e)
            {
              throw e;
            }
            lbImages.Items.Add(img);
          }
        }

        // The first entry is selected only when something was listed, and imageListChanged runs
        // after EndUpdate so it sees the finished list.
        if (lbImages.Items.Count > 0) lbImages.SelectedIndex = 0;
      }
      finally
      {
        lbImages.EndUpdate();
      }
      this.imageListChanged();
    }

    /// <summary>
    /// Maps the six group buttons to priorities 1 to 6. Any other button, including null, yields
    /// int.MinValue, which the range checks in updateImageGroupVisibility reject.
    /// </summary>
    private int getSelectedImagePriority(ToolStripButton button)
    {
      int priority = int.MinValue;
      if (this.btnMerchantImgs == button) priority = 1;
      else if (this.btnNavigateImgs == button) priority = 2;
      else if (this.btnMarksImgs == button) priority = 3;
      else if (this.btnOtherImgs == button) priority = 4;
      else if (this.btnSliderImgs == button) priority = 5;
      else if (this.btnCustomImgs == button) priority = 6;
      else priority = int.MinValue;
      return priority;
    }

    #region TemplateOptions.xml navigation

    /// <summary>
    /// Vraci navigaci k TemplateOptions.xml v ramci repository
    /// </summary>
    /// <returns>File navigation</returns>
    private static string getImgVisibilityXmlFileName()
    {
      // The config folder is a sibling of the bin folder: with bin at X\bin the result is
      // X\bin\..\config\TemplateOptions_cfg.xml, since Path.Combine keeps the ".." segment as it
      // is.
      string configDir = Path.Combine(InstanceInfo.Infrastructure.DesignerPaths.Bin, "..\\config");
      return Path.Combine(configDir, "TemplateOptions_cfg.xml");
    }
    /// <summary>
    /// Creates the provider once and reuses it; force makes a fresh one and rereads the file. If
    /// the file doesn't exist the provider is still created but left unloaded, which makes the
    /// visibility helpers report every item as visible.
    /// </summary>
    private void EnsureTemplateOptionsXmlLoaded(bool force)
    {
      if (this.templateOptionsProvider == null || force)
      {
        this.templateOptionsProvider = new TemplateOptionsProvider();
        string filename = getImgVisibilityXmlFileName();
        if (System.IO.File.Exists(filename))
        {
          this.templateOptionsProvider.Load(filename);
        }
      }
    }
    #endregion
    #region TemplateSets category
    /// <summary>
    /// Najde seznam TemplateSets (= sady šablon) ktere pouziva nejaky Profile (= vybrany Katalog)
    /// </summary>
    private List<TemplateSet> getUsedTemplateSets()
    {
      // Gathers each distinct skin referenced by any profile's skin usage conditions, keeping the
      // first skin seen for each IDSkin. It then returns each distinct template set of those
      // skins, deduplicated by IDTemplateSet. Skins without a template set are skipped, and an
      // empty list results when no profile uses a skin.
      List<TemplateSet> usedTemplateSets = new List<TemplateSet>();
      Dictionary<int, bool> dic = new Dictionary<int, bool>();

      //ziskam seznam vsech pouzitych skinu
      Dictionary<int, Skin> skins = new Dictionary<int, Skin>();
      ProfileCollection profiles = layoutModule.GetProfiles();
      foreach (Profile profile in profiles)
      {
        foreach (SkinUsageCondition skinUsageCondition in profile.AllSkinUsageConditions)
        {
          if (!skins.ContainsKey(skinUsageCondition.IDSkin)) skins.Add(skinUsageCondition.IDSkin, skinUsageCondition.Skin);
        }
      }

      foreach (int id in skins.Keys)
      {
        Skin _skin = skins[id];
        if (_skin.TemplateSet != null)
        {
          if (!dic.ContainsKey(_skin.TemplateSet.IDTemplateSet))
          {
            usedTemplateSets.Add(_skin.TemplateSet);
            dic.Add(_skin.TemplateSet.IDTemplateSet, true);
          }
        }
      }

      return usedTemplateSets;
    }
    #endregion
    #region getting params
    /// <summary>
    /// This overload checks an image against all template sets in _usedTemplates, so LoadImages
    /// must refresh that list first. The next overload checks a single template name instead.
    /// </summary>
    private bool getIsImageVisible(string imageIdentifier)
    {
      this.EnsureTemplateOptionsXmlLoaded(false);
      if (this.templateOptionsProvider == null || (!this.templateOptionsProvider.Loaded))
        return true;
      else
        return this.templateOptionsProvider.getIsImageVisible(imageIdentifier, this._usedTemplates);
    }
    private bool getIsImageVisible(string imageIdentifier, string templateName)
    {
      this.EnsureTemplateOptionsXmlLoaded(false);
      if (this.templateOptionsProvider == null || (!this.templateOptionsProvider.Loaded))
        return true;
      else
        return this.templateOptionsProvider.getIsImageVisible(imageIdentifier, templateName);
    }
    /// <summary>
    /// Like the image checks, this returns true whenever no options file was loaded, so a missing
    /// file hides nothing.
    /// </summary>
    private bool getIsSchemaVisible(string schemaName, string templateName)
    {
      this.EnsureTemplateOptionsXmlLoaded(false);
      if (this.templateOptionsProvider == null || (!this.templateOptionsProvider.Loaded))
        return true;
      else
        return this.templateOptionsProvider.getIsSchemaVisible(schemaName, templateName);
    }
    #endregion
    /// <summary>
    /// Returns the activeSkin field, not the item currently selected in lbSkins.
    /// </summary>
    private Skin getSelectedSkin()
    {
        return this.activeSkin;
    }

    #region Image handling
    /// <summary>
    /// Paints one entry as a 22-pixel header over a thumbnail area. The header has a light
    /// gradient, or a highlight gradient when selected, a line along the item's bottom edge, a
    /// 16x16 icon and the identifier's bold description trimmed with an ellipsis. The remaining
    /// height goes to DrawImage, and a thumbnail image obtained here is disposed by its using block
    /// after drawing.
    /// </summary>
    private void lbImages_DrawItem(object sender, DrawItemEventArgs e)
    {
      e.DrawBackground();

      // A negative index occurs when the owner-drawn list is empty; the background is already
      // drawn by then.
      if (e.Index < 0) return;
      ImageListBoxImageHolder holder = (ImageListBoxImageHolder)lbImages.Items[e.Index];

      int heightHeader = 22; //custom height
      if (e.Index >= 0 && lbImages.Items.Count > 0)
      {
        Rectangle headerBounds = new Rectangle(e.Bounds.X, e.Bounds.Y, e.Bounds.Width, heightHeader);
        if (headerBounds.Width > 0 && headerBounds.Height > 0)
        {
          if ((e.State & DrawItemState.Selected) != DrawItemState.Selected)
          {
            using (LinearGradientBrush brush = new LinearGradientBrush(headerBounds, ControlPaint.LightLight(SystemColors.ControlLight), SystemColors.ControlLightLight, 0.0f))
            {
              e.Graphics.FillRectangle(brush, headerBounds);
            }
          }
          else
          {
            using (LinearGradientBrush brush = new LinearGradientBrush(headerBounds, ControlPaint.Light(SystemColors.Highlight), SystemColors.Highlight, 0.0f))
            {
              e.Graphics.FillRectangle(brush, headerBounds);
            }
          }

          e.Graphics.DrawLine(SystemPens.ControlDark, new Point(e.Bounds.X, e.Bounds.Bottom - 1), new Point(e.Bounds.Right, e.Bounds.Bottom - 1));

          //create header text
          using (StringFormat format = new StringFormat())
          {
            format.Alignment = StringAlignment.Near;
            format.LineAlignment = StringAlignment.Center;
            format.Trimming = StringTrimming.EllipsisCharacter;
            format.FormatFlags = StringFormatFlags.NoWrap;

            using (Font headerFont = new Font(lbImages.Font, FontStyle.Bold))
            {
              // The text starts 23 pixels in, clearing the 16-pixel icon drawn 5 pixels from the
              // left edge.
              Rectangle headerTextBounds = new Rectangle(e.Bounds.X + 23, e.Bounds.Y, e.Bounds.Width - 10, heightHeader);
              e.Graphics.DrawImage(Properties.Resources.kostka, e.Bounds.X + 5, e.Bounds.Y + 3, 16, 16);

              e.Graphics.DrawString(holder.ImageIdentifier.Description, headerFont, ((e.State & DrawItemState.Selected) != DrawItemState.Selected) ? SystemBrushes.ControlText : SystemBrushes.HighlightText, headerTextBounds, format);
            }
          }

          Rectangle imgRect = new Rectangle(e.Bounds.X, e.Bounds.Y + heightHeader, e.Bounds.Width, e.Bounds.Height - heightHeader);
          if (holder.SqlFile != null && holder.SqlFile.IsThumbnailAssigned())
          {
            using (Image image = holder.SqlFile.GetThumbnailAsImage())
            {
              DrawImage(e, holder.SqlFile, imgRect, image);
            }
          }
          else DrawImage(e, holder.SqlFile, imgRect, null);
        }
      }
    }
    /// <summary>
    /// Draws a rounded frame THUMBNAIL_WIDTH+16 by THUMBNAIL_HEIGHT+16 at offset (5, 7) within
    /// bounds, then text lines to its right. A file with data and an image gets the image centered
    /// in the frame and up to four lines: name, description, size when known, and original path. A
    /// file with data but no image gets the first three lines only. No file, or a file without
    /// data, gets the none48 icon and the default-image message.
    /// </summary>
    private void DrawImage(DrawItemEventArgs e, SQLFile file, Rectangle bounds, Image image)
    {
      Rectangle thumbRect = new Rectangle(bounds.X + 5, bounds.Y + 7, THUMBNAIL_WIDTH + 16, THUMBNAIL_HEIGHT + 16);

      // A file with data but no thumbnail falls back to the globe48 resource.
      if (image == null && (file != null && file.DataAssigned)) image = Resources.globe48;

      using (Pen pen = new Pen(Color.Gray))
      {
        using (LinearGradientBrush backBrush = new LinearGradientBrush(thumbRect, SystemColors.ControlLightLight, SystemColors.ControlLight, 90.0f))
        {
          GraphicUtils.DrawRoundRectangle(e.Graphics, pen, backBrush, thumbRect.X, thumbRect.Y, thumbRect.Width, thumbRect.Height, 8);
          if (file != null && file.DataAssigned)
          {
            if (image != null)
            {
              // The offsets 13 and 15 are the frame's 5 and 7 plus half of its 16-pixel padding,
              // so the image is centered inside the frame; an image 16 pixels narrower than
              // THUMBNAIL_WIDTH lands 8 pixels further right.
              int x = bounds.X + 13 + (THUMBNAIL_WIDTH - image.Width) / 2;
              int y = bounds.Y + 15 + (THUMBNAIL_HEIGHT - image.Height) / 2;
              e.Graphics.DrawImage(image, x, y, image.Width, image.Height);

              //description
              StringFormat format = new StringFormat(StringFormatFlags.NoWrap);
              format.Trimming = StringTrimming.EllipsisCharacter;

              // The frame's right edge is at X+THUMBNAIL_WIDTH+21, so the text column starting at
              // X+THUMBNAIL_WIDTH+30 leaves a 9-pixel gap. Each line moves 20 pixels down, and the
              // size line is skipped unless both dimensions are positive, which moves the path
              // line up.
              thumbRect = new Rectangle(bounds.X + THUMBNAIL_WIDTH + 30, bounds.Y + 7, bounds.Width - THUMBNAIL_WIDTH - 40, 30);
              Font font = new Font(this.Font, FontStyle.Bold);
              SolidBrush brush = new SolidBrush(((e.State & DrawItemState.Selected) == DrawItemState.Selected) ? SystemColors.HighlightText : SystemColors.ControlText);
              e.Graphics.DrawString(file.OriginalFileName, font, brush, thumbRect, format);
              thumbRect = new Rectangle(thumbRect.X, thumbRect.Y + 20, thumbRect.Width, thumbRect.Height);

              e.Graphics.DrawString(file.FileDescription, Font, brush, thumbRect, format);
              thumbRect = new Rectangle(thumbRect.X, thumbRect.Y + 20, thumbRect.Width, thumbRect.Height);

              if (file.DataWidth > 0 && file.DataHeight > 0)
              {
                // strSizeFormat receives width, height and the file size string as arguments 0, 1
                // and 2.
                e.Graphics.DrawString(string.Format(strSizeFormat, file.DataWidth, file.DataHeight, file.GetFileSizeString()), Font, brush, thumbRect, format);
                thumbRect = new Rectangle(thumbRect.X, thumbRect.Y + 20, thumbRect.Width, thumbRect.Height);
              }

              e.Graphics.DrawString(file.OriginalPath, Font, brush, thumbRect, format);

              font.Dispose();
              brush.Dispose();
              image.Dispose();
            }
            else
            {
              //description
              StringFormat format = new StringFormat(StringFormatFlags.NoWrap);
              format.Trimming = StringTrimming.EllipsisCharacter;

              thumbRect = new Rectangle(bounds.X + THUMBNAIL_WIDTH + 30, bounds.Y + 7, bounds.Width - THUMBNAIL_WIDTH - 40, 30);
              Font font = new Font(this.Font, FontStyle.Bold);
              SolidBrush brush = new SolidBrush(((e.State & DrawItemState.Selected) == DrawItemState.Selected) ? SystemColors.HighlightText : SystemColors.ControlText);
              e.Graphics.DrawString(file.OriginalFileName, font, brush, thumbRect, format);
              thumbRect = new Rectangle(thumbRect.X, thumbRect.Y + 20, thumbRect.Width, thumbRect.Height);

              e.Graphics.DrawString(file.FileDescription, Font, brush, thumbRect, format);
              thumbRect = new Rectangle(thumbRect.X, thumbRect.Y + 20, thumbRect.Width, thumbRect.Height);

              if (file.DataWidth > 0 && file.DataHeight > 0)
              {
                e.Graphics.DrawString(string.Format(strSizeFormat, file.DataWidth, file.DataHeight, file.GetFileSizeString()), Font, brush, thumbRect, format);
                thumbRect = new Rectangle(thumbRect.X, thumbRect.Y + 20, thumbRect.Width, thumbRect.Height);
              }

              font.Dispose();
              brush.Dispose();
            }
          }
          else
          {
            image = Resources.none48;
            int x = bounds.X + 13 + (THUMBNAIL_WIDTH - image.Width) / 2;
            int y = bounds.Y + 15 + (THUMBNAIL_HEIGHT - image.Height) / 2;
            e.Graphics.DrawImage(image, x, y, image.Width, image.Height);

            //description
            StringFormat format = new StringFormat(StringFormatFlags.NoWrap);
            format.Trimming = StringTrimming.EllipsisCharacter;

            thumbRect = new Rectangle(bounds.X + THUMBNAIL_WIDTH + 30, bounds.Y + 7, bounds.Width - THUMBNAIL_WIDTH - 40, 30);
            Font font = new Font(this.Font, FontStyle.Bold);
            SolidBrush brush = new SolidBrush(((e.State & DrawItemState.Selected) == DrawItemState.Selected) ? SystemColors.HighlightText : SystemColors.ControlText);
            e.Graphics.DrawString(InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.DefaultImageWasUsed), font, brush, thumbRect, format);

            font.Dispose();
            brush.Dispose();
            image.Dispose();
          }
        }
      }
    }

    /// <summary>
    /// Calls LoadImagesFromDatabase before looking the file up by ID. On a miss it clears
    /// imagesLoaded, calls LoadImagesFromDatabase again and looks up once more; a second miss
    /// returns null, which the drawing code treats as the default image.
    /// </summary>
    private SQLFile GetSqlFileByImageID(string imageID)
    {
      LoadImagesFromDatabase();

      SQLFile file = sqlFileSystem.GetFileByID(imageID);
      if (file == null)
      {
        imagesLoaded = false;
        LoadImagesFromDatabase();
        file = sqlFileSystem.GetFileByID(imageID);
      }

      return file;
    }

    private void splitter2_SplitterMoved(object sender, SplitterEventArgs e)
    {
      // Both panels are invalidated so they repaint at their new sizes after the splitter moves.
      pnlImageContainer.Invalidate();
      spImageSplitter.Invalidate();
    }
    #endregion

    #region IImageCollection Members

    /// <summary>
    /// Returns the index of the first entry with the same IDImageIdentifier, or -1 when none
    /// matches; null entries are skipped.
    /// </summary>
    private int FindImageIdentifier(ImageIdentifier img)
    {
      for (int i = 0; i < lbImages.Items.Count; i++)
      {
        ImageListBoxImageHolder holder = (ImageListBoxImageHolder)lbImages.Items[i];
        if (holder != null)
        {
          if (holder.ImageIdentifier.IDImageIdentifier == img.IDImageIdentifier)
            return i;
        }
      }
      return -1;
    }

    #endregion

    #region Loading from DB
    /// <summary>
    /// Decodes an image from the stream, returning none48 when decoding throws. A decoded GIF with
    /// at least one frame is redrawn into a new 32-bit ARGB bitmap. A clone of that bitmap is
    /// returned, so the result is a plain single-frame bitmap rather than an image decoded from the
    /// stream.
    /// </summary>
    private Image GetImage(MemoryStream ms)
    {
      Image img = Resources.none48;
      try
      {
        img = Image.FromStream(ms);
        if (img.RawFormat.Guid == ImageFormat.Gif.Guid)
        {
          // The first frame dimension is used for the count; drawing a GIF copies only its active
          // frame into the new bitmap.
          FrameDimension dimension = new FrameDimension(img.FrameDimensionsList[0]);
          int frameCount = img.GetFrameCount(dimension);

          if (frameCount > 0)
          {
            Bitmap newBitmap = new Bitmap(img.Width, img.Height, PixelFormat.Format32bppArgb);

            using (Graphics newGraph = Graphics.FromImage(newBitmap))
            {
              newGraph.CompositingQuality = CompositingQuality.HighQuality;
              newGraph.SmoothingMode = SmoothingMode.HighQuality;
              newGraph.InterpolationMode = InterpolationMode.HighQualityBicubic;

              newGraph.DrawImage(img, 0, 0, img.Width, img.Height);
            }

            img = newBitmap.Clone() as Image;
            newBitmap.Dispose();
          }
        }

      }
      catch
      {
        ;
      }

      return img;
    }
    #endregion
  }
}
