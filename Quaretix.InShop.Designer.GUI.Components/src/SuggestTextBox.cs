/*
 * Provides a DataGridView column whose cells are edited through a suggest text box. The column
 * owns a DataGridViewSuggestCell template, pushes ShowProperty, TextInputEnabled and SuggestMinLen
 * into it, and passes the template's ObjectListNeeded and SelectedObjectChanged events on to its
 * own subscribers. SuggestEditingControl adapts PKSuggestTextBox to IDataGridViewEditingControl.
 * It reports the selected object, or the typed text when free input is allowed, as the cell value,
 * and marks the grid's current cell dirty when the selection or text changes. It also records the
 * handlers it adds to the base events so they can all be detached at once.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;

using Quaretix.InShop.Designer;

namespace Quaretix.InShop.Designer.GUI.Components
{
    /// <summary>
    /// Used as event args to get suggest list dynamicly
    /// </summary>
    public class SuggestListNeededEventArgs : EventArgs {
        /// <summary>
        /// List of suggested objects
        /// </summary>
        public IList SuggestList;
        /// <summary>
        /// Text to used to suggest
        /// </summary>
        public string Text;
    }

    /// <summary>
    /// Object that represents a column with suggestable field
    /// </summary>
    public class DataGridViewSuggestColumn : DataGridViewColumn
    {
        /// <summary>
        /// Hooks the template's events, so column subscribers receive events raised by the
        /// template; the sender passed on is the cell, not the column.
        /// </summary>
        public DataGridViewSuggestColumn()
            : base(new DataGridViewSuggestCell())
        {

            (this.CellTemplate as DataGridViewSuggestCell).ObjectListNeeded += new EventHandler<SuggestListNeededEventArgs>(cell_ObjectListNeeded);
            (this.CellTemplate as DataGridViewSuggestCell).SelectedObjectChanged += new EventHandler(cell_SelectedObjectChanged);
        }

        #region public properties
        
        public event EventHandler<SuggestListNeededEventArgs> ObjectListNeeded;
        public event EventHandler SelectedObjectChanged;

        private string _showProperty;
        /// <summary>
        /// Property to be shown in suggestion list
        /// </summary>
        public string ShowProperty
        {
            get
            {
                return _showProperty;
            }
            set
            {
                _showProperty = value;
                // Each setting is copied into the template as it is set, so cells cloned from the
                // template later carry it.
                if (this.CellTemplate != null)
                {
                    DataGridViewSuggestCell oCell = this.CellTemplate as DataGridViewSuggestCell;
                    oCell.ShowObjectProperty = _showProperty;
                }
            }
        }

        private bool _textInputEnabled = false;
        /// <summary>
        /// Enables or disables input of arbitrary data
        /// </summary>
        public bool TextInputEnabled
        {
            get
            {
                return _textInputEnabled;
            }
            set
            {
                _textInputEnabled = value;
                if (this.CellTemplate != null)
                {
                    DataGridViewSuggestCell oCell = this.CellTemplate as DataGridViewSuggestCell;
                    oCell.TextInputEnabled = _textInputEnabled;
                }
            }
        }

        private int _suggestMinLen = 0;
        public int SuggestMinLen
        {
            get
            {
                return _suggestMinLen;
            }
            set
            {
                _suggestMinLen = value;
                if (this.CellTemplate != null)
                {
                    DataGridViewSuggestCell oCell = this.CellTemplate as DataGridViewSuggestCell;
                    oCell.SuggestMinLen = _suggestMinLen;
                }
            }
        }


        public override DataGridViewCell CellTemplate
        {
            get
            {
                return base.CellTemplate;
            }
            set
            {
                if (value != null &&
                    !(value.GetType().IsAssignableFrom(typeof(DataGridViewSuggestCell))))
                {
                    throw new System.InvalidCastException("Must be a DataGridViewSuggestCell");
                }
                base.CellTemplate = value;
                
                DataGridViewSuggestCell oCell = value as DataGridViewSuggestCell;
                // Removing before adding keeps a reassigned cell from being subscribed twice;
                // removing a handler that isn't attached does nothing.
                oCell.ObjectListNeeded -= new EventHandler<SuggestListNeededEventArgs>(cell_ObjectListNeeded);
                oCell.ObjectListNeeded += new EventHandler<SuggestListNeededEventArgs>(cell_ObjectListNeeded);
                oCell.SelectedObjectChanged -= new EventHandler(cell_SelectedObjectChanged);
                oCell.SelectedObjectChanged += new EventHandler(cell_SelectedObjectChanged);

                oCell.ShowObjectProperty = _showProperty;
                oCell.TextInputEnabled = _textInputEnabled;
                
            }
        }

        public override object Clone()
        {
            // The settings are copied through the properties, so the clone's template receives
            // them as well.
            DataGridViewSuggestColumn col = base.Clone() as DataGridViewSuggestColumn;
            if (col != null)
            {
                col.ShowProperty = this._showProperty;
                // Copies the current delegate lists. Delegates are immutable, so later
                // subscriptions to either column do not reach the other.
                col.ObjectListNeeded = this.ObjectListNeeded;
                col.SelectedObjectChanged = this.SelectedObjectChanged;
                col.SuggestMinLen = this.SuggestMinLen;
                col.TextInputEnabled = this.TextInputEnabled;
            }
            return col;
        }
        #endregion

        #region cell event handlers
        private void cell_ObjectListNeeded(object sender, SuggestListNeededEventArgs e)
        {
            if (ObjectListNeeded != null)
                ObjectListNeeded(sender, e);
        }

        private void cell_SelectedObjectChanged(object sender, EventArgs e)
        {
            if (SelectedObjectChanged != null)
                SelectedObjectChanged(sender, e);
        }
        #endregion

    }
    /// <summary>
    /// Suggest input control for DataGridViewSuggestColumn
    /// </summary>
    public class SuggestEditingControl : PKSuggestTextBox, IDataGridViewEditingControl
    {
        DataGridView dataGridView;
        object value;
        int rowIndex;
        bool valueChanged;

        /// <summary>
        /// Returns the selected object. When nothing is selected and free text is allowed, it
        /// returns the base's _insertedText instead.
        /// </summary>
        private object getFormattedValue()
        {
            if (SelectedObject == null && TextInputEnabled)
                return _insertedText;
            return SelectedObject;
        }


        private void setFormattedValue(object value)
        {
            this.value = value;
            // Keeps the incoming value and hands it to the base as OriginalValue.
            this.OriginalValue = value;
        }

        /// <summary>
        /// Tracks only handlers added through this hiding event, so RemoveAllSuggestListEvents can
        /// detach them; handlers added on the base directly are not tracked.
        /// </summary>
        List<EventHandler<SuggestListNeededEventArgs>> _onNeedUpdateListDelegates = new List<EventHandler<SuggestListNeededEventArgs>>();
        public new event EventHandler<SuggestListNeededEventArgs> OnNeedUpdateList
        {
            add
            {
                base.OnNeedUpdateList += value;
                _onNeedUpdateListDelegates.Add(value);
            }
            remove
            {
                base.OnNeedUpdateList -= value;
                _onNeedUpdateListDelegates.Remove(value);
            }
        }
        List<EventHandler> _onSelectedChangedDelegates = new List<EventHandler>();
        public new event EventHandler SelectedObjectChanged
        {
            add
            {
                base.SelectedObjectChanged += value;
                _onSelectedChangedDelegates.Add(value);
            } 
            remove
            {
                base.SelectedObjectChanged -= value;
                _onSelectedChangedDelegates.Remove(value);
            }
        }

        /// <summary>
        /// Reference to the owning cell, set from outside through Cell.
        /// </summary>
        DataGridViewSuggestCell cw;

        public DataGridViewSuggestCell Cell
        {
            get { return cw; }
            set { cw = value; }
        }

        public void RemoveAllSuggestListEvents()
        {
            // Detaches each tracked handler from the base once per time it was recorded, then
            // forgets them all.
            foreach (EventHandler<SuggestListNeededEventArgs> del in _onNeedUpdateListDelegates)
            {
                base.OnNeedUpdateList -= del;
            }
            _onNeedUpdateListDelegates.Clear();
        }

        public void RemoveAllSelectedChangedEvents()
        {
            foreach (EventHandler del in _onSelectedChangedDelegates)
            {
                base.SelectedObjectChanged -= del;
            }
            _onSelectedChangedDelegates.Clear();
        }
        #region IDataGridViewEditingControl Members

        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
            this.Font = dataGridViewCellStyle.Font;
            this.ForeColor = dataGridViewCellStyle.ForeColor;
            this.BackColor = dataGridViewCellStyle.BackColor;
        }

        public DataGridView EditingControlDataGridView
        {
            get
            {
                return dataGridView;
            }
            set
            {
                dataGridView = value;
            }
        }

        public object EditingControlFormattedValue
        {
            get
            {
                return getFormattedValue();
            }
            set
            {
                setFormattedValue(value);
            }
        }

        public int EditingControlRowIndex
        {
            get
            {
                return rowIndex;
            }
            set
            {
                rowIndex = value;
            }
        }

        public bool EditingControlValueChanged
        {
            get
            {
                return valueChanged;
            }
            set
            {
                valueChanged = value;
            }
        }

        public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
        {
            // Escape, Up and Down always stay with this control. Any other key, including Right,
            // goes to the grid whenever the grid wants it: a Right press the grid wants returns
            // false, and the grid handles it.
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Escape:
                case Keys.Up:
                case Keys.Down:
                    return true;
                case Keys.Right:
                default:
                    return !dataGridViewWantsInputKey;
            }
        }

        public Cursor EditingPanelCursor
        {
            get
            {
                return base.Cursor;
            }
        }

        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            return EditingControlFormattedValue;
        }

        public void PrepareEditingControlForEdit(bool selectAll)
        {
        }

        /// <summary>
        /// The grid does not move the editing control when the value changes.
        /// </summary>
        public bool RepositionEditingControlOnValueChange
        {
            get
            {
                return false;
            }
        }

        #endregion

        #region Overrides

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            // Escape reaches this handler because EditingControlWantsInputKey keeps it. Unless the
            // base handled it, the edit ends with the InitialValueRestoration context.
            if (!e.Handled)
            {
                if (e.KeyCode == Keys.Escape)
                {
                    EditingControlDataGridView.EndEdit(DataGridViewDataErrorContexts.InitialValueRestoration);
                    e.Handled = true;
                }

            }
        }


        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            // Typing marks the cell dirty only in free-text mode; otherwise only a selection
            // change does.
            if (TextInputEnabled)
            {
                valueChanged = true;
                this.EditingControlDataGridView.NotifyCurrentCellDirty(true);

            }
        }

        protected override void OnSelectedObjectChanged(EventArgs eventargs)
        {
            // Marks the cell dirty before calling the base, so selection handlers run with the
            // cell already dirty.
            valueChanged = true;
            this.EditingControlDataGridView.NotifyCurrentCellDirty(true);

            base.OnSelectedObjectChanged(eventargs);
        }

        #endregion
    }
}
