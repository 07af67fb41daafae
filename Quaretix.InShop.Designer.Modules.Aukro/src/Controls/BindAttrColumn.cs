/*
 * A small control that binds an attribute column's InShopMapping string to a shop field, using a
 * link toggle button and a combo box. UpdateGui stores the business core and fills the fixed
 * items; UpdateGuiData then reads the column's mapping, selecting a matching item or adding one,
 * and sets the link state. A mapping is either a plain field name or PREFIX_PROP followed by a
 * property's unique ID. User changes write back into InShopMapping and raise OnChange, while
 * disableEvents silences the selection handler when the code itself clears the selection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Modules.Aukro;

namespace Quaretix.InShop.Designer.Modules.Aukro.Controls {
	public class BindAttrColumn : System.Windows.Forms.UserControl{
    /// <summary>
    /// A combo entry: Property is the value written into InShopMapping, and Text is what
    /// cbProperties_Format displays.
    /// </summary>
    public class BindColumn
    {
      private string _Property;
      public string Property 
      {
        get { return _Property; }
        set { _Property = value; }
      }

      private string _Text;
      public string Text 
      {
        get { return _Text; }
        set { _Text = value; }
      }

      public BindColumn(string Property, int IDText)
      {
        this.Property = Property;
        this.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(IDText);
      }

      public BindColumn(string Property, string Text)
      {
        this.Property = Property;
        this.Text = Text;
      }
    }
   
    /// <summary>
    /// Marks a mapping that refers to a Property by its unique ID; UpdateGuiData strips it with
    /// Substring(5), which matches this prefix's length.
    /// </summary>
    private const string PREFIX_PROP = "prop_";

    private BusinessCore _Core;
    private AttributeColumn _Column;

    private System.Windows.Forms.ComboBox cbProperties;
    private System.Windows.Forms.Button btnLink;
    private System.ComponentModel.IContainer components = null;

    public BindAttrColumn()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Must run before UpdateGuiData, which uses _Core, and before any linking, since
    /// UpdateBindState selects Items[0].
    /// </summary>
    public void UpdateGui(BusinessCore core)
    {
      _Core = core;
			cbProperties.Items.Clear();
      cbProperties.Items.Add(new BindColumn("ManufacturerName",4258));
      cbProperties.Items.Add(new BindColumn("DeliveryTime",4259));
      // This last fixed item is a plain string, not a BindColumn; selecting it makes the selection
      // handler open the property codebook.
      cbProperties.Items.Add(InstanceInfo.Infrastructure.LanguageManager.GetString(4260));
    }

    private BindColumn FindBindColumn(string Code)
    {
      // The comparison with each item's Property ignores case; plain-string items are skipped.
      Code = Code.ToLower();
      foreach (object obj in cbProperties.Items)
      {
        BindColumn bc = obj as BindColumn;
        if(bc != null && bc.Property.ToLower() == Code)
        {
          return bc;
        }
      }
        return null;
    }

    /// <summary>
    /// The button image shows the link state and the combo's Enabled flag stores it.
    /// btnLink_Click reads that flag to toggle it.
    /// </summary>
    private void UpdateBindState(bool MappingEnabled)
    {
      if (MappingEnabled)
      {
        btnLink.Image = Quaretix.InShop.Designer.Modules.Aukro.Properties.Resources.link;
        cbProperties.Enabled = true;
				if(cbProperties.SelectedItem == null)
					cbProperties.SelectedItem = cbProperties.Items[0];
      }
      else
      {
        btnLink.Image = Quaretix.InShop.Designer.Modules.Aukro.Properties.Resources.brokenlink;
        cbProperties.Enabled = false;
        if(cbProperties.SelectedItem != null)
        {
          // The flag stops the SelectedIndexChanged handler from treating this programmatic clear
          // as a user choice; the mapping is cleared and OnChange raised explicitly instead.
          disableEvents = true;
          cbProperties.SelectedItem = null;
          disableEvents = false;
          if (_Column != null) _Column.InShopMapping = null;
          if (OnChange != null) OnChange(this, EventArgs.Empty);
        }
      }
    }

    public void UpdateGuiData(AttributeColumn column)
    {
      // ulozime si ji
      _Column = column;
      // An empty or null mapping selects nothing, which ends in the unlinked state.
      if (!string.IsNullOrEmpty(_Column.InShopMapping))
      {
        BindColumn bc;
        if (_Column.InShopMapping.StartsWith(PREFIX_PROP))
        {
          // property
          string uid = _Column.InShopMapping.Substring(5);
          Property prop = _Core.GetProperty(uid);
          if (prop == null)
          {
            // mapovaci vlastnost se nikde nenasla, ulozime prazdny mapovaci retezec do DB
            _Column.InShopMapping = null;
            _Column.Save();
          }
          else
          {
            bc = this.FindBindColumn(prop.UniqueID);
            if (bc == null)
            {
              // neni v combu, protoze je to pouze pridana property, ktera pred tim neslouzila pro mapovani
              bc = new BindColumn(PREFIX_PROP + prop.UniqueID, string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(4261), prop.Name));
              cbProperties.Items.Add(bc);
            }
            cbProperties.SelectedItem = bc;
          }
        }
        else
        {
          // A plain mapping that matches no item is added with its own name as the display text.
          bc = this.FindBindColumn(column.InShopMapping);
          if (bc == null)
          {
            bc = new BindColumn(column.InShopMapping, column.InShopMapping);
            cbProperties.Items.Add(bc);
          }
          cbProperties.SelectedItem = bc;
        }
      }
      // The link state follows from whether any item ended up selected.
      UpdateBindState(cbProperties.SelectedItem != null);
    }

    private void cbProperties_Format(object sender, ListControlConvertEventArgs e)
    {
      BindColumn bc = e.ListItem as BindColumn;
      // Plain-string items are left to show their own text.
      if (bc != null)
        e.Value = bc.Text;
    }

    private void btnLink_Click(object sender, EventArgs e)
    {
      bool MappingEnabled = cbProperties.Enabled;
      UpdateBindState(!MappingEnabled);
    }

    public event EventHandler OnChange;

    private bool disableEvents = false;


    private void cbProperties_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (!disableEvents)
      {
        if (_Column != null)
        {
          BindColumn bc = cbProperties.SelectedItem as BindColumn;
          if (bc == null)
          {
            // pokud byla vybrana polozka SHOW MORE..., tak je bc == null
            List<BaseBusinessObject> lst = CodebookHelper.ShowCodebookForSelection(false, new PropertiesCodebook(), InstanceInfo.Infrastructure, InstanceInfo.Infrastructure.InterModuleMethodInvoker, new CodebookParameter[] { });
            // Only a single chosen property is used. A new entry is added, selected and stored
            // only when no item already matches its unique ID.
            if (lst.Count==1)
            {
              Property prop = lst[0] as Property;
              bc = this.FindBindColumn(prop.UniqueID);
              if (bc == null)
              {
                bc = new BindColumn(PREFIX_PROP + prop.UniqueID, string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(4261), prop.Name));
                cbProperties.Items.Add(bc);
                // Setting SelectedItem here re-enters this handler with a BindColumn selected,
                // which stores the mapping and raises OnChange before this call continues.
                cbProperties.SelectedItem = bc;
                _Column.InShopMapping = bc.Property;
              }
            }
          }
          else
          {
            _Column.InShopMapping = bc.Property;
          }
        }
				// Raised for every non-suppressed selection change, including one where the
				// property selection was cancelled.
				if (OnChange != null) OnChange(this, EventArgs.Empty);
      }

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
      this.cbProperties = new System.Windows.Forms.ComboBox();
      this.btnLink = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // cbProperties
      // 
      this.cbProperties.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbProperties.FormattingEnabled = true;
      this.cbProperties.Location = new System.Drawing.Point(48, 0);
      this.cbProperties.Name = "cbProperties";
      this.cbProperties.Size = new System.Drawing.Size(140, 21);
      this.cbProperties.TabIndex = 0;
      this.cbProperties.SelectedIndexChanged += new System.EventHandler(this.cbProperties_SelectedIndexChanged);
      this.cbProperties.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbProperties_Format);
      // 
      // btnLink
      // 
      this.btnLink.Image = Quaretix.InShop.Designer.Modules.Aukro.Properties.Resources.brokenlink;
      this.btnLink.Location = new System.Drawing.Point(3, 0);
      this.btnLink.Name = "btnLink";
      this.btnLink.Size = new System.Drawing.Size(39, 21);
      this.btnLink.TabIndex = 1;
      this.btnLink.UseVisualStyleBackColor = true;
      this.btnLink.Click += new System.EventHandler(this.btnLink_Click);
      // 
      // BindAttrColumn
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.btnLink);
      this.Controls.Add(this.cbProperties);
      this.Name = "BindAttrColumn";
      this.Size = new System.Drawing.Size(191, 21);
      this.ResumeLayout(false);
    }

  }
}
