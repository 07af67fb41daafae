using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.ComponentModel;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Components;
using static Quaretix.InShop.Designer.GUI.Components.AVPropertyGrid;
using Quaretix.InShop.Designer.Modules;

namespace Quaretix.InShop.Designer.SettingControls
{
    /// <summary>
    /// Описывает таблицу, содержащую набор фильтров
    /// </summary>
    public class FilterConditionGrid : System.Windows.Forms.Control
    {
        private DBTableLayoutPanel tableLayoutPanel;

        private MKToolTip toolTip1;

        /// <summary>
        /// Происходит при изменении условия в фильтре выборки
        /// </summary>
        public event EventHandler OnFilterChanged;

        private int itemHeight = 24;

        private Color oddBackColor = System.Drawing.SystemColors.ControlLight;
        private Color evenBackColor = System.Windows.Forms.ControlPaint.LightLight(SystemColors.ControlLight);
        private Color gridColor = SystemColors.ControlDarkDark;
        private Color focusedColor = System.Drawing.SystemColors.Info;

        /// <summary>
        /// Инициализирует новый экземпляр класса FilterConditionGrid
        /// </summary>
        public FilterConditionGrid()
        {
            this.BackColor = SystemColors.Window;
            // Double buffering with all painting done in WM_PAINT keeps the control from
            // flickering while rows are rebuilt.
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.DoubleBuffer, true);

            tableLayoutPanel = new DBTableLayoutPanel();
            toolTip1 = new MKToolTip();
            //
            //tableLayoutPanel
            //
            tableLayoutPanel.Dock = DockStyle.Fill;
            // Column 0 holds the condition list, 1 the operator, 2 the value control and 3 the
            // delete button; AddNewFilterConditionRow and row_OnChangeValueComponent rely on these
            // indices.
            tableLayoutPanel.ColumnCount = 4;
            tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 250));
            tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 150));
            tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 250));
            tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize, 24));
            tableLayoutPanel.AutoScroll = true;
            tableLayoutPanel.CellPaint += new TableLayoutCellPaintEventHandler(tableLayoutPanel_CellPaint);

            this.Controls.Add(tableLayoutPanel);
            // Created once here and never replaced, since the setter is private; UpdateRowStyles
            // and RefreshGrid assume it is not null.
            Rows = new List<FilterConditionRow>();
        }

        /// <summary>
        /// Обработчик события отрисовки ячейки таблицы с фильтрами
        /// </summary>
        /// <param name="sender">Ссылка на отправителя события</param>
        /// <param name="e">Параметры события</param>
        private void tableLayoutPanel_CellPaint(object sender, TableLayoutCellPaintEventArgs e)
        {
        }

        /// <summary>
        /// Получает или задает высоту строки таблицы
        /// </summary>
        public int ItemHeight
        {
            get { return itemHeight; }
            set
            {
                itemHeight = value;
                // Reapplies the height to every existing row at once.
                UpdateRowStyles();
            }
        }

        /// <summary>
        /// Handed to each row as it is built; assigning a new list does not rebuild rows already
        /// shown.
        /// </summary>
        private List<Constraint> constraints;

        /// <summary>
        /// Получает или задает набор условий, доступных для использования
        /// </summary>
        public List<Constraint> Constraints
        {
            get { return constraints; }
            set { constraints = value; }
        }

        /// <summary>
        /// Получает или задает цвет фона строки таблицы с нечетным номером
        /// </summary>
        public Color OddBackColor
        {
            get { return oddBackColor; }
            set
            {
                if (oddBackColor != value)
                {
                    oddBackColor = value;
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Получает или задает цвет фона строки таблицы с четным номером
        /// </summary>
        public Color EvenBackColor
        {
            get { return evenBackColor; }
            set
            {
                if (evenBackColor != value)
                {
                    evenBackColor = value;
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Получает или задает цвет линии между строками таблицы
        /// </summary>
        public Color GridColor
        {
            get { return gridColor; }
            set
            {
                if (gridColor != value)
                {
                    gridColor = value;
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Получает или задает цвет строки с рамкой для ввода фильтра выборки
        /// </summary>
        public System.Drawing.Color FocusedColor
        {
            get { return focusedColor; }
            set
            {
                if (focusedColor != value)
                {
                    focusedColor = value;
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Обновляет строки таблицы
        /// </summary>
        private void UpdateRowStyles()
        {
            this.SuspendLayout();
            try
            {
                // Row count and panel height follow Rows; for example, three rows at 24 pixels
                // give a height of 72.
                tableLayoutPanel.RowCount = Rows.Count;
                tableLayoutPanel.Height = itemHeight * Rows.Count;

                // Every style is forced back to Absolute at the current height, so a changed
                // ItemHeight also reaches rows added earlier.
                foreach (RowStyle rowStyle in tableLayoutPanel.RowStyles)
                {
                    rowStyle.SizeType = SizeType.Absolute;
                    rowStyle.Height = itemHeight;
                }
            }
            finally
            {
                this.ResumeLayout();
            }
        }

        /// <summary>
        /// Удаляет все строки таблицы
        /// </summary>
        public void DeleteItems()
        {
            // Only the panel is emptied; the Rows list and the conditions in RootLevel keep their
            // contents.
            this.tableLayoutPanel.Controls.Clear();
            this.tableLayoutPanel.RowCount = 0;
            this.tableLayoutPanel.Height = 0;
        }

        private List<FilterConditionRow> rows;

        /// <summary>
        /// Получает или задает список строк, отображаемых на экране
        /// </summary>
        public List<FilterConditionRow> Rows
        {
            get { return rows; }
            private set { rows = value; }
        }

        private DesignerInfrastructure infrastructure;

        /// <summary>
        /// Задает набор условий, доступных для выбора оператора отбора на верхнем уровне
        /// </summary>
        /// <param name="rootFilter">Условия для выбора на верхнем уровне</param>
        /// <param name="infrastructure">Объект, содержащий различную значимую информацию о конструкторе</param>
        /// <param name="constraints">Набор условий, доступных для использования</param>
        public void InititalizeConditions(FilterLevel rootFilter, DesignerInfrastructure infrastructure, List<Constraint> constraints)
        {
            // Infrastructure and constraints must be stored before RefreshGrid, because each new
            // row is built with them.
            this.infrastructure = infrastructure;
            Constraints = constraints;
            RootLevel = rootFilter;
            // rootFilter must not be null; RefreshGrid reads its SelectConditions straight away.
            RefreshGrid();
        }

        /// <summary>
        /// Обновляет отображаемые строки
        /// </summary>
        private void RefreshGrid()
        {
            this.tableLayoutPanel.Controls.Clear();
            // Row styles are cleared too because AddNewFilterConditionRow appends one per row;
            // otherwise they would pile up on every rebuild.
            this.tableLayoutPanel.RowStyles.Clear();
            this.Rows.Clear();

            // Rows was just cleared, so the loop index equals the position in Rows and in the
            // panel.
            for (int i = 0; i < RootLevel.SelectConditions.Count; i++)
            {
                AddNewFilterConditionRow(RootLevel.SelectConditions[i], i, RootLevel);
            }

            // One blank row always follows the existing conditions: two conditions give three
            // rows, with the blank one at index 2.
            AddNewFilterConditionRow(null, RootLevel.SelectConditions.Count, RootLevel);

            this.UpdateRowStyles();
            // Raised on every rebuild, including the first one from InititalizeConditions.
            this.InvokeFilterChanged();
        }

        /// <summary>
        /// Сигнализирует об изменении условия отбора в фильтре
        /// </summary>
        private void InvokeFilterChanged()
        {
            if (this.OnFilterChanged != null)
                this.OnFilterChanged(this, new EventArgs());
        }

        private FilterLevel filterLevel;

        /// <summary>
        /// Получает или задает список условий отбора на верхнем уровне
        /// </summary>
        public FilterLevel RootLevel
        {
            get { return filterLevel; }
            set { filterLevel = value; }
        }

        /// <summary>
        /// Устанавливает языковую строку на элементе, требующему такого представления
        /// </summary>
        /// <param name="key">Ссылка на языковую строку</param>
        /// <returns>Отображаемый текст</returns>
        private string getText(string key)
        {
            if (this.infrastructure != null && this.infrastructure.LanguageManager != null)
            {
                // Keys are prefixed with the class name, so "Constraints.ToolTip" is looked up as
                // "FilterConditionGrid.Constraints.ToolTip".
                return this.infrastructure.LanguageManager.GetString("FilterConditionGrid." + key);
            }

            // Without a language manager, the bare key without the prefix becomes the tooltip
            // text.
            return key;
        }

        /// <summary>
        /// Добавляет новую строку выбора фильтра выборки данных
        /// </summary>
        /// <param name="condition">Выбираемое условие</param>
        /// <param name="rowIndex">Номер добавляемой строки</param>
        /// <param name="rootLevel">Условия для выбора на верхнем уровне</param>
        private void AddNewFilterConditionRow(SelectCondition condition, int rowIndex, FilterLevel rootLevel)
        {
            // rowIndex must equal the row's position in Rows, because the handlers map panel rows
            // back through Rows.IndexOf and Rows[...].
            FilterConditionRow row = new FilterConditionRow(condition, Constraints, infrastructure, rootLevel);

            row.OnFillEmptyRow += new EventHandler(row_OnFillEmptyRow);
            row.OnChangeValueComponent += new EventHandler(row_OnChangeValueComponent);
            row.OnDeleteCondition += new EventHandler(row_OnDeleteCondition);
            row.RefreshData += new EventHandler(row_RefreshData);

            this.tableLayoutPanel.Controls.Add(row.Constraints, 0, rowIndex);
            string constraintsToolTip = this.getText("Constraints.ToolTip");
            toolTip1.SetToolTip(row.Constraints, constraintsToolTip);
            row.Constraints.Dock = DockStyle.Fill;

            this.tableLayoutPanel.Controls.Add(row.SearchOperators, 1, rowIndex);
            toolTip1.SetToolTip(row.SearchOperators, this.getText("SearchOperators.ToolTip"));

            // The whole value user control fills the cell, while the tooltip goes on its inner
            // editor, which may be null.
            this.tableLayoutPanel.Controls.Add(row.ValueComponent.Control as Control, 2, rowIndex);
            string valueComponentToolTip = this.getText("ValueComponent.ToolTip");

            if (row.ValueComponent.Control.Control != null)
                toolTip1.SetToolTip(row.ValueComponent.Control.Control, valueComponentToolTip);

            this.tableLayoutPanel.Controls.Add(row.btnDelete, 3, rowIndex);
            toolTip1.SetToolTip(row.btnDelete, this.getText("btnDelete.ToolTip"));

            Rows.Add(row);

            // A style is added per row here; UpdateRowStyles afterwards sets them all to the same
            // height.
            this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, itemHeight));
        }

        /// <summary>
        /// Происходит при обновлении информации в операторе отбора фильтра выборки
        /// </summary>
        /// <param name="sender">Ссылка на отправителя события</param>
        /// <param name="e">Параметры события</param>
        private void row_RefreshData(object sender, EventArgs e)
        {
            this.InvokeFilterChanged();
        }

        /// <summary>
        /// Происходит при удалении строки с условием отбора фильтра выборки данных
        /// </summary>
        /// <param name="sender">Ссылка на отправителя события</param>
        /// <param name="e">Параметры события</param>
        private void row_OnDeleteCondition(object sender, EventArgs e)
        {
            // The grid is rebuilt from RootLevel rather than one row being removed, so panel rows
            // and Rows indices stay aligned.
            RefreshGrid();
        }

        /// <summary>
        /// Происходит при необходимости заполнить строку таблицы с условием отбора фильтра выборки
        /// </summary>
        /// <param name="sender">Ссылка на отправителя события</param>
        /// <param name="e">Параметры события</param>
        private void row_OnFillEmptyRow(object sender, EventArgs e)
        {
            // The blank row is appended at the end; OnFilterChanged is not raised here.
            AddNewFilterConditionRow(null, Rows.Count, RootLevel);
            this.UpdateRowStyles();
        }

        /// <summary>
        /// Происходит при изменении выбранного компонента, отвечающего за задание значения для фильтра выборки данных
        /// </summary>
        /// <param name="sender">Ссылка на отправителя события</param>
        /// <param name="e">Параметры события</param>
        private void row_OnChangeValueComponent(object sender, EventArgs e)
        {
            FilterConditionRow row = sender as FilterConditionRow;

            if (row != null)
            {
                int rowIndex = this.Rows.IndexOf(row);

                // The row's position in Rows is taken as its panel row; only the old value control
                // is swapped, without rebuilding the grid.
                Control oldValueControl = this.tableLayoutPanel.GetControlFromPosition(2, rowIndex);

                this.tableLayoutPanel.Controls.Remove(oldValueControl);
                this.tableLayoutPanel.Controls.Add(row.ValueComponent.Control as Control, 2, rowIndex);

                if (row.ValueComponent.Control.Control != null)
                    toolTip1.SetToolTip(row.ValueComponent.Control.Control, this.getText("ValueComponent.ToolTip"));
            }

            // Raised even when the sender is not a FilterConditionRow.
            this.InvokeFilterChanged();
        }

        /// <summary>
        /// Происходит при нажатии на кнопку удаления условия отбора фильтра выборки данных
        /// </summary>
        /// <param name="sender">Ссылка на отправителя события</param>
        /// <param name="e">Параметры события</param>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            Button btn = sender as Button;

            if (btn != null)
            {
                TableLayoutPanelCellPosition tmpCellPosition = this.tableLayoutPanel.GetCellPosition(btn);

                // The button's panel row doubles as the index into Rows.
                FilterConditionRow row = Rows[tmpCellPosition.Row];

                this.RootLevel.SelectConditions.Remove(row.Condition);
                Rows.Remove(row);
                // Rebuilding through InititalizeConditions recreates Rows and raises
                // OnFilterChanged.
                this.InititalizeConditions(RootLevel, infrastructure, Constraints);
            }
        }
    }
}
