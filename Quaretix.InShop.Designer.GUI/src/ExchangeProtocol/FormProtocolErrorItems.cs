/*
 * Shows the items that failed in an exchange as a grid. For the selected row, a text box shows the
 * item's type, description, a matching tip and its detail. The caller sets ErrorList, and
 * optionally LanguageManager, before the form is shown. Setting the manager relocalizes the column
 * headers and reloads the tips for the selected language. On Shown, showValues builds a DataTable
 * from the list, binds it to the grid and hides the detail column. Size events keep the
 * description column stretched to the remaining width, and CurrentCellChanged fills the text box
 * and shows or hides the tip panel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Languages;

namespace Quaretix.InShop.Designer.GUI.ExchangeProtocol {
  public partial class FormProtocolErrorItems : Form {
    /// <summary>
    /// Read only when the form is shown, so it must be assigned before that; null yields an empty
    /// grid.
    /// </summary>
    private List<ErrorItem> _list;
    private DataTable _table;
    /// <summary>
    /// Static, so all instances share one set of tips; every constructor replaces it with the
    /// default set, and initTips swaps it when the language differs.
    /// </summary>
    private static ErrorTips _tips;
    private LanguageManager _LanguageManager;

    /// <summary>
    /// These defaults become DataTable column names unless UpdateTexts overwrites them; all six
    /// must differ, since a DataTable rejects duplicate column names.
    /// </summary>
    string _colTableHeader = "Tabulka";
    string _colErrorTypeHeader = "Druh chyby";
    string _colErrorDescriptionHeader = "Popis";
    string _colErrorDetailHeader = "Detail";
    string _colIDHeader = "ID";
    string _colID2Header = "ID 2";
    string _captionTip = "TIP:";

    internal List<ErrorItem> ErrorList {
      get {
        return _list;
      }
      set {
        _list = value;
      }
    }

    public FormProtocolErrorItems() {
      InitializeComponent();
      _tips = new ErrorTips();
      // Loads the default embedded tip file; no language code is recorded for it here.
      Stream s = ResourceLoader.GetEmbeddedFile(null, "Quaretix.InShop.Designer.GUI.ExchangeProtocol.ExchangeProtocol", "ErrorTips.xml");
      _tips.load(s);
      pictureBox1.Image = Properties.Resources.Information_24x24;
    }

    public LanguageManager LanguageManager {
      get {
        return _LanguageManager;
      }
      // Relocalizes at once; this has to happen before the form is shown, because createTable
      // reads the header fields only at that point.
      set {
        _LanguageManager = value;
        UpdateTexts();
      }
    }

    private void UpdateTexts() {
      // Without a manager nothing changes, so the default headers, caption and button text stay.
      if(_LanguageManager != null) {
        initTips();
        _colTableHeader = getText("colTableHeader");
        _colErrorTypeHeader = getText("colErrorTypeHeader");
        _colErrorDescriptionHeader = getText("colErrorDescriptionHeader");
        _colErrorDetailHeader = getText("colErrorDetailHeader");
        _colIDHeader = getText("colIDHeader");
        _colID2Header = getText("colID2Header");
        _captionTip = getText("captionTip");

        this.Text = getText("windowCaption");

        button1.Text = getText("ButtonClose");
      }
    }

    private void initTips() {
      // Reloads when no tips exist or when the selected language code differs from the one
      // recorded with the loaded tips.
      if(_tips == null || (_LanguageManager != null && _LanguageManager.SelectedLanguage.LanguageCode != _tips.LangCode)) {
        _tips = new ErrorTips();
        Stream s = ResourceLoader.GetEmbeddedFile(_LanguageManager, "ExchangeErrorTips.xml");
        // Falls back to the default embedded tip file when the language has no
        // ExchangeErrorTips.xml.
        if(s==null) s = ResourceLoader.GetEmbeddedFile(null, "Quaretix.InShop.Designer.GUI.ExchangeProtocol.ExchangeProtocol", "ErrorTips.xml");
        _tips.load(s);
        // Recording the code lets later calls with the same language reuse the loaded tips.
        if(_LanguageManager != null)
          _tips.LangCode = _LanguageManager.SelectedLanguage.LanguageCode;
      }
    }

    /// <summary>
    /// Keys get a fixed prefix in the Exchanges group, so colIDHeader is looked up as
    /// ExchangeProtocol.ErrorItems.colIDHeader.
    /// </summary>
    private string getText(string textKey) {
      if(_LanguageManager != null)
        return _LanguageManager.GetString("Exchanges", "ExchangeProtocol.ErrorItems." + textKey);
      else
        return string.Empty;
    }

    private void FormProtocolErrorItems_Load(object sender, EventArgs e) {
    }

    /// <summary>
    /// Building the table here, not in the constructor, picks up ErrorList and the localized
    /// headers set after construction.
    /// </summary>
    private void FormProtocolErrorItems_Shown(object sender, EventArgs e) {
      showValues();
    }

    /// <summary>
    /// Empty or null hides the panel and lets the text box fill its parent; otherwise the text box
    /// moves below the panel and shrinks by the panel height plus 6 pixels.
    /// </summary>
    private void showTip(string tip) {
      if(string.IsNullOrEmpty(tip)) {
        panelTip.Visible = false;
        richTextBox1.Height = richTextBox1.Parent.ClientRectangle.Height;
        richTextBox1.Top = 0;
      }
      else {
        richTextBox1.Height = richTextBox1.Parent.ClientRectangle.Height - panelTip.Height - 6;
        richTextBox1.Top = panelTip.Height;
        panelTip.Visible = true;
        lblTip.Text = tip;
      }
    }

    /// <summary>
    /// Column order fixes the indices used elsewhere: 0 table, 1 ID, 2 ID2, 3 error type, 4
    /// description, 5 detail.
    /// </summary>
    private DataTable createTable() {
      DataTable res = new DataTable();
      DataColumn dc;

      dc = new DataColumn(_colTableHeader, typeof(string));
      res.Columns.Add(dc);

      dc = new DataColumn(_colIDHeader, typeof(string));
      res.Columns.Add(dc);

      dc = new DataColumn(_colID2Header, typeof(string));
      res.Columns.Add(dc);

      dc = new DataColumn(_colErrorTypeHeader, typeof(string));
      res.Columns.Add(dc);

      dc = new DataColumn(_colErrorDescriptionHeader, typeof(string));
      res.Columns.Add(dc);

      dc = new DataColumn(_colErrorDetailHeader, typeof(string));
      res.Columns.Add(dc);

      return res;
    }

    private void showValues() {
      _table = createTable();
      
      if(_list != null) {
        DataRow row;
        foreach(ErrorItem i in _list) {
          row = _table.NewRow();
          row[0] = i.Action;
          row[1] = i.ExternalID;
          // Items without an ID2 show their ProtocolIdentity in the same column.
          if (!string.IsNullOrEmpty(i.ID2))
            row[2] = i.ID2;
          else
            row[2] = i.ProtocolIdentity;
          // Without an explicit caption, the caption of the known error type is shown.
          if(!string.IsNullOrEmpty(i.Caption))
            row[3] = i.Caption;
          else
            row[3] = ErrorItem.getErrorTypeCaption(i.knownErrorType);
          // errorRemark fills the visible description column, while Description goes to the detail
          // column, which the text box shows.
          row[4] = i.errorRemark;
          row[5] = i.Description;
          _table.Rows.Add(row);
        }
      }

      dataGridView1.DataSource = _table;
      // Column 2 keeps its default width, and column 4 takes what remains.
      dataGridView1.Columns[0].Width = 120;
      dataGridView1.Columns[1].Width = 120;
      dataGridView1.Columns[3].Width = 150;
      updateLastColWidth();
      // The detail column stays in the table so CurrentCellChanged can read it, but the grid does
      // not show it.
      dataGridView1.Columns[5].Visible = false;
    }

    private void updateLastColWidth() {
      // The grid's size events come already while the form is auto-scaled, before showValues
      // has made the columns.
      if(dataGridView1.Columns.Count <= 4) return;
      dataGridView1.Columns[4].Width = getLastColWidth(dataGridView1);
    }

    private void button1_Click(object sender, EventArgs e) {

    }

    /// <summary>
    /// Returns -1 when no column is visible.
    /// </summary>
    private int getLastVisibleColumn(DataGridView grid) {
      for(int i = grid.Columns.Count - 1; i >= 0; i--) {
        if(grid.Columns[i].Visible) return i;
      }
      return -1;
    }

    /// <summary>
    /// Sums the widths of the visible columns before the last visible one and gives the rest of the
    /// client width, less 64 pixels, to the stretched column.
    /// </summary>
    private int getLastColWidth(DataGridView grid) {
      int sumWidth = 0;
      int lastVisible = getLastVisibleColumn(grid);
      if(lastVisible == -1) lastVisible = grid.Columns.Count - 1;
      DataGridViewColumn col;
      for(int i = 0; i < lastVisible; i++) {
        col = grid.Columns[i];
        if(col.Visible) {
          sumWidth += col.Width;
        }
      }
      // For example, with columns before the last visible one totalling 490 and a client width of
      // 960: 960 - 490 - 24 - 40 = 406.
      int v = grid.ClientRectangle.Width - sumWidth - 24 - 40;
      // At 30 or below, the current width of the last column, visible or not, is returned, so the
      // width stays as it is.
      if(v > 30)
        return v;
      else
        return grid.Columns[grid.Columns.Count - 1].Width;
    }

    private void dataGridView1_CurrentCellChanged(object sender, EventArgs e) {
      if(dataGridView1.CurrentRow != null) {
        int rowIdx = dataGridView1.CurrentRow.Index;
        // Hidden column 5 still holds its value, so the detail can be read from the cell.
        string errorType = Convert.ToString(dataGridView1.Rows[rowIdx].Cells[3].Value);
        string errorDescription = Convert.ToString(dataGridView1.Rows[rowIdx].Cells[4].Value);
        string errorDetail = Convert.ToString(dataGridView1.Rows[rowIdx].Cells[5].Value);
        richTextBox1.Text = string.Empty;
        richTextBox1.Text = richTextBox1.Text + errorType + "\n";
        if(!string.IsNullOrEmpty(errorDescription))
          richTextBox1.Text = richTextBox1.Text + errorDescription + "\n";
        richTextBox1.Text += "\n";

        // Completing tip info if is available:
        string tipCommand = string.Empty;
        // The grid row index doubles as the list index, since showValues adds one row per list
        // item in list order.
        if(_list != null && rowIdx >= 0 && rowIdx < _list.Count) {
          ErrorTip tip = _tips.getItem(_list[rowIdx]);
          if(tip != null) {
            // Only the caption goes into the text box; the tip's short and long text are collected
            // for the tip panel.
            richTextBox1.Text += _captionTip;
            tipCommand = tipCommand + tip.shortText + "\n";
            if(!string.IsNullOrEmpty(tip.longText))
              tipCommand = tipCommand + tip.longText + "\n";
            richTextBox1.Text += "\n";
          }
        }

        // An empty tipCommand, when no tip matched, hides the panel.
        showTip(tipCommand);
        richTextBox1.Text += errorDetail;
      }
    }

    /// <summary>
    /// This handler and the two below all recompute the description column width whenever the
    /// grid's size or column dividers change.
    /// </summary>
    private void dataGridView1_SizeChanged(object sender, EventArgs e) {
      updateLastColWidth();
    }

    private void dataGridView1_ColumnDividerWidthChanged(object sender, DataGridViewColumnEventArgs e) {
      updateLastColWidth();
    }

    private void dataGridView1_ClientSizeChanged(object sender, EventArgs e) {
      updateLastColWidth();
    }
  }
}
