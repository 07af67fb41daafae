/*
 * A toolbar button that moves the selected ListBox item one position up or down, depending on
 * Direction. Assigning ListBox hooks its SelectedIndexChanged so that Enabled tracks
 * VerifyMoveEnabled. A click repeats that check, moves the item, renumbers an ordering property on
 * every item by reflection, reselects the moved item and raises SortChanged. The button's Image
 * and Text follow Direction through UpdateGui, which the property setters call.
 */
#region Using
using System.Collections.Generic;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Components.Properties;
using System;
using System.Drawing;
using System.ComponentModel;
using Quaretix.InShop.BusinessLayer;
using System.Reflection;


#endregion

namespace Quaretix.InShop.Designer.GUI.Components
{
  public class MKMoveToolStrip : ToolStripButton
  {
    #region Private
    private Image _UpImage = Quaretix.InShop.Designer.GUI.Components.Properties.Resources.UpImage;
    private Image _DownImage = Quaretix.InShop.Designer.GUI.Components.Properties.Resources.DownImage;
    private string _DownText;
    private string _UpText;
    private EnumDirection _Direction= EnumDirection.UP;
    #endregion
    #region Properties
    public enum EnumDirection
    {
      UP =0,
      DOWN =1,
    }
    public Image UpImage
    {
      get
      {
        return _UpImage;
      }
      set
      {
        _UpImage = value;
      }
    }
    public Image DownImage
    {
      get
      {
        return _DownImage;
      }
      set
      {
        _DownImage = value;
        UpdateGui();
      }
    }
    public string DownText
    {
      get
      {
        return _DownText;
      }
      set
      {
        _DownText = value;
        UpdateGui();
      }
    }
    public string UpText
    {
      get
      {
        return _UpText;
      }
      set
      {
        _UpText = value;
        UpdateGui();
      }
    }

    /// <summary>
    /// Picks the image and text pair that matches the current direction.
    /// </summary>
    private void UpdateGui()
    {
      if (_Direction == EnumDirection.UP)
      {
        this.Image = _UpImage;
        this.Text = _UpText;
      }
      else
      {
        this.Image = _DownImage;
        this.Text = _DownText;
      }
    }
    public DataGrid DataGrid
    {
      get
      {
        return _DataGrid;
      }
      set
      {
        _DataGrid = value;
        UpdateGui();
      }
    }

    public EnumDirection Direction
    {
      get
      {
        return _Direction;
      }
      set
      {
        _Direction = value;
        UpdateGui();
      }
    }
    
    #endregion

    public ListBox ListBox
    {
      get { return _ListBox; }
      set
      {
        // The handler is removed before it is added, so assigning the same list box twice does not
        // subscribe twice; Enabled is not recomputed until the selection next changes.
        _ListBox = value;
        _ListBox.SelectedIndexChanged -= _ListBox_SelectedIndexChanged;
        _ListBox.SelectedIndexChanged += _ListBox_SelectedIndexChanged;
      }
    }
    #region Constructors & Destructor
    public MKMoveToolStrip()
    {
      //
      // Required for Windows.Forms Class Composition Designer support
      //
      InitializeComponent();


    }
    public MKMoveToolStrip(IContainer container)
    {
      ///
      /// Required for Windows.Forms Class Composition Designer support
      ///
      container.Add(this);

      InitializeComponent();

    }
    #endregion

    #region Overrides

    private bool VerifyMoveEnabled()
    {
      // A move needs a selected BaseBusinessObject whose ordering property name is non-empty.
      bool result = _ListBox != null && (_ListBox as ListBox).SelectedIndex > -1 && (_ListBox as ListBox).SelectedItem is BaseBusinessObject;
      if (result)
        result = !string.IsNullOrEmpty(((_ListBox as ListBox).SelectedItem as BaseBusinessObject).GetOrderingProperty());
      if (result)
      {
        // DOWN needs a next item and UP needs a previous one; with 3 items and index 2 selected,
        // DOWN gives 2 < 2, which is false.
        if (_Direction == EnumDirection.DOWN)
          result = (_ListBox as ListBox).SelectedIndex < (_ListBox as ListBox).Items.Count-1;
        else
          result = (_ListBox as ListBox).SelectedIndex > 0;
      }
      return result;
    }
    
    public void _ListBox_SelectedIndexChanged(object Sender, EventArgs args)
    {
      Enabled = VerifyMoveEnabled();
    }

    protected override void OnClick(EventArgs e)
    {
      // Click subscribers are notified before the move is performed.
      base.OnClick(e);
      if (VerifyMoveEnabled())
      {
        string AscDesProp = ((_ListBox as ListBox).SelectedItem as BaseBusinessObject).GetOrderingProperty();
        PropertyInfo getProp =null;
        try
        {
          // The lookup is case-insensitive over public instance properties; any exception, such as
          // an ambiguous match, is swallowed, leaving getProp null, and the move then happens
          // without renumbering.
          getProp = _ListBox.SelectedItem.GetType().GetProperty(AscDesProp, BindingFlags.Instance | BindingFlags.Public | BindingFlags.IgnoreCase);
        }
        catch (Exception)
        {
        }
        {
          // The index is captured before removal; for A,B,C with B at 1, DOWN gives A,C then
          // inserts at 2 to form A,C,B, while UP inserts at 0 to form B,A,C.
          int selIndex = _ListBox.SelectedIndex;
          object sel = _ListBox.SelectedItem;
          _ListBox.Items.Remove(sel);
          if (_Direction== EnumDirection.DOWN)
            _ListBox.Items.Insert(selIndex + 1, sel);
          else
          _ListBox.Items.Insert(selIndex - 1, sel);
          if (getProp != null)
            for (int i = 0; i < _ListBox.Items.Count; i++)
            {
              // Every item is renumbered by its new position times 100, so the order becomes 0,
              // 100, 200 and so on.
              getProp.SetValue(_ListBox.Items[i], i*100, null);
            }
          // Reselecting raises SelectedIndexChanged, which recomputes Enabled for the item's new
          // position.
          _ListBox.SelectedItem = sel;
          if (SortChanged != null) SortChanged(this, EventArgs.Empty);
        }
      }
      
      return;
    }

    #endregion
    #region Windows Form Designer generated code
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose() ;
        }
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      components = new System.ComponentModel.Container();
    }
    #endregion


    private System.ComponentModel.IContainer components = null;
    private DataGrid _DataGrid;
    private ListBox _ListBox;
    /// <summary>
    /// A public delegate field rather than an event, raised after each completed move.
    /// </summary>
    public EventHandler SortChanged;

  }
}
