/*
 * Dialogs for a category discount, each pairing a holder chosen in a combo box with a percentage.
 * DiscountAddForm holds the shared layout and logic and receives its title and label texts as
 * string IDs. AccountDiscountAddForm fills the combo with customers and
 * AccountGroupDiscountAddForm with customer groups; each overrides HolderText to supply the shown
 * name. Callers read or set the holder through the typed Account or AccountGroup property, both of
 * which go through SelectedHolder.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.GUI.Components;

namespace Quaretix.InShop.Designer.Modules
{
  /// <summary>
  /// Okno zadání slevy pro kategorii: výběr držitele slevy (zákazník, skupina zákazníků) a výše slevy v procentech.
  /// OK je povoleno, jen když je držitel vybrán.
  /// </summary>
  public class DiscountAddForm : Form
  {
    private Label lblHolder;
    private ComboBox cbHolder;
    private Label lblDiscount;
    private NumericUpDown nudDiscount;
    private Button btnOK;
    private Button btnCancel;

    protected DiscountAddForm(int titleID, int holderLabelID, int discountLabelID)
    {
      InitializeComponent();
      this.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(titleID);
      this.lblHolder.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(holderLabelID);
      this.lblDiscount.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(discountLabelID);
      this.btnOK.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.Confirm);
      this.btnCancel.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.Cancel);
      // OK starts disabled and then follows the selection, so it turns on with the first selected
      // holder, whether the user picks it or SelectedHolder sets it.
      this.cbHolder.SelectedIndexChanged += delegate { btnOK.Enabled = cbHolder.SelectedItem != null; };
      ThemeColorManager.ThemeForm(this);
    }

    /// <summary>
    /// Položky výběru: objekt a text, pod kterým se ukáže.
    /// </summary>
    protected class HolderItem
    {
      public BaseBusinessObject Holder;
      public string Text;
      /// <summary>
      /// The combo displays an item through ToString, so Text is what the user sees and what the
      /// sorted list orders by.
      /// </summary>
      public override string ToString() { return Text; }
    }

    protected void AddHolder(BaseBusinessObject holder, string text)
    {
      this.cbHolder.Items.Add(new HolderItem { Holder = holder, Text = text });
    }

    protected BaseBusinessObject SelectedHolder
    {
      // Null until something is selected; returns the holder object itself, not its shown text.
      get { return cbHolder.SelectedItem == null ? null : ((HolderItem)cbHolder.SelectedItem).Holder; }
      set
      {
        // vybraný objekt se hledá podle klíče; v seznamu chybějící se přidá
        foreach (HolderItem item in cbHolder.Items)
          if (item.Holder.PrimaryKey == value.PrimaryKey)
          {
            cbHolder.SelectedItem = item;
            return;
          }
        AddHolder(value, HolderText(value));
        cbHolder.SelectedIndex = cbHolder.Items.Count - 1;
      }
    }

    /// <summary>
    /// The base text is the holder's ToString; the subclasses override it with a username or a text
    /// ID.
    /// </summary>
    protected virtual string HolderText(BaseBusinessObject holder)
    {
      return holder.ToString();
    }

    /// <summary>
    /// Sleva v procentech.
    /// </summary>
    public double Discount
    {
      get { return (double)nudDiscount.Value; }
      // The NumericUpDown keeps its default 0 to 100 range and throws on values outside it, so the
      // value is clamped first: 150 becomes 100 and -5 becomes 0.
      set { nudDiscount.Value = (decimal)Math.Max(0, Math.Min(100, value)); }
    }

    /// <summary>
    /// Při úpravě existující slevy se držitel nemění.
    /// </summary>
    public void DisableAccountSelector()
    {
      // Only the combo is locked; the discount stays editable, and OK keeps whatever state the
      // current selection gave it.
      cbHolder.Enabled = false;
    }

    private void InitializeComponent()
    {
      this.lblHolder = new Label();
      this.cbHolder = new ComboBox();
      this.lblDiscount = new Label();
      this.nudDiscount = new NumericUpDown();
      this.btnOK = new Button();
      this.btnCancel = new Button();
      ((System.ComponentModel.ISupportInitialize)(this.nudDiscount)).BeginInit();
      this.SuspendLayout();
      // 
      // lblHolder
      // 
      this.lblHolder.AutoSize = true;
      this.lblHolder.Location = new Point(12, 12);
      this.lblHolder.Name = "lblHolder";
      // 
      // cbHolder
      // 
      this.cbHolder.DropDownStyle = ComboBoxStyle.DropDownList;
      this.cbHolder.Location = new Point(12, 28);
      this.cbHolder.Name = "cbHolder";
      this.cbHolder.Size = new Size(300, 21);
      this.cbHolder.Sorted = true;
      this.cbHolder.TabIndex = 0;
      // 
      // lblDiscount
      // 
      this.lblDiscount.AutoSize = true;
      this.lblDiscount.Location = new Point(12, 58);
      this.lblDiscount.Name = "lblDiscount";
      // 
      // nudDiscount
      // 
      this.nudDiscount.DecimalPlaces = 2;
      this.nudDiscount.Location = new Point(12, 74);
      this.nudDiscount.Name = "nudDiscount";
      this.nudDiscount.Size = new Size(80, 21);
      this.nudDiscount.TabIndex = 1;
      this.nudDiscount.TextAlign = HorizontalAlignment.Right;
      // 
      // btnOK
      // 
      this.btnOK.DialogResult = DialogResult.OK;
      this.btnOK.Enabled = false;
      this.btnOK.Location = new Point(156, 110);
      this.btnOK.Name = "btnOK";
      this.btnOK.Size = new Size(75, 23);
      this.btnOK.TabIndex = 2;
      // 
      // btnCancel
      // 
      this.btnCancel.DialogResult = DialogResult.Cancel;
      this.btnCancel.Location = new Point(237, 110);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Size = new Size(75, 23);
      this.btnCancel.TabIndex = 3;
      // 
      // DiscountAddForm
      // 
      this.AcceptButton = this.btnOK;
      this.CancelButton = this.btnCancel;
      this.ClientSize = new Size(324, 145);
      this.Controls.Add(this.lblHolder);
      this.Controls.Add(this.cbHolder);
      this.Controls.Add(this.lblDiscount);
      this.Controls.Add(this.nudDiscount);
      this.Controls.Add(this.btnOK);
      this.Controls.Add(this.btnCancel);
      this.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
      this.FormBorderStyle = FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.ShowInTaskbar = false;
      this.StartPosition = FormStartPosition.CenterParent;
      ((System.ComponentModel.ISupportInitialize)(this.nudDiscount)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }

  /// <summary>
  /// Sleva zákazníka na kategorii (Slevy zákazníků / Zákazník / Sleva (%)).
  /// </summary>
  public class AccountDiscountAddForm : DiscountAddForm
  {
    public AccountDiscountAddForm()
      : base(1443, 1448, 1449)
    {
      // All customers are loaded when the form is built, and the sorted combo orders them by
      // username.
      AccountCollection customers = InstanceInfo.Infrastructure.BusinessCore.GetCustomers();
      for (int i = 0; i < customers.Count; i++)
        AddHolder(customers[i], HolderText(customers[i]));
    }

    protected override string HolderText(BaseBusinessObject holder)
    {
      // Holders here are Account objects, whether they come from the constructor or from the
      // Account setter.
      return ((Account)holder).Username;
    }

    public Account Account
    {
      // Null when nothing is selected.
      get { return (Account)SelectedHolder; }
      set { SelectedHolder = value; }
    }
  }

  /// <summary>
  /// Sleva skupiny zákazníků na kategorii (Slevy skupin zákazníků / Skupina zákazníků / Sleva (%)).
  /// </summary>
  public class AccountGroupDiscountAddForm : DiscountAddForm
  {
    public AccountGroupDiscountAddForm()
      : base(1440, 1446, 1447)
    {
      AccountGroupCollection groups = InstanceInfo.Infrastructure.BusinessCore.GetAccountGroups();
      for (int i = 0; i < groups.Count; i++)
        AddHolder(groups[i], HolderText(groups[i]));
    }

    protected override string HolderText(BaseBusinessObject holder)
    {
      // Customer groups are shown by the TextID of their ISObject.
      return ((AccountGroup)holder).ISObject.TextID;
    }

    public AccountGroup AccountGroup
    {
      get { return (AccountGroup)SelectedHolder; }
      set { SelectedHolder = value; }
    }
  }
}
