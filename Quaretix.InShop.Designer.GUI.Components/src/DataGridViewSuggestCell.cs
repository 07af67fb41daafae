/*
 * Implements a DataGridView text-box cell whose value can be any object, chosen through a
 * SuggestEditingControl, with the cell displaying one named property of that object via
 * reflection. When editing starts, InitializeEditingControl clears the editing control's old
 * handlers, copies this cell's settings onto it and connects its list-request and selection events
 * to this cell's own events. A selection flows from the control through ctl_SelectedObjectChanged
 * into _selectedObject and Value, then out to SelectedObjectChanged subscribers. Unless
 * TextInputEnabled is set, ParseFormattedValue ignores the typed text and commits the last
 * selected object.
 */
using System;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.GUI.Components
{
    /// <summary>
    /// Bunìnka pro našeptávání v oknì DataGridView
    /// </summary>
    public class DataGridViewSuggestCell : DataGridViewTextBoxCell
    {
        public DataGridViewSuggestCell()
            : base()
        {            
        }

        private string _property;
        /// <summary>
        /// Vlastnost kolekce, kterou zobrazíme v buòce
        /// </summary>
        public string ShowObjectProperty
        {
            get
            {
                return _property;
            }
            set
            {
                _property = value;
            }
        }

        /// <summary>
        /// Explicit add and remove accessors over a private field let Clone copy the subscriber
        /// list onto a cloned cell.
        /// </summary>
        event EventHandler<SuggestListNeededEventArgs> ObjectListNeededEvent;
        /// <summary>
        /// Událost žádosti o seznam hodnot z parenta
        /// </summary>
        public event EventHandler<SuggestListNeededEventArgs> ObjectListNeeded
        {
            add
            {
                ObjectListNeededEvent += value;
            }
            remove
            {
                ObjectListNeededEvent -= value;
            }
        }

        /// <summary>
        /// The last object chosen in the editor or assigned as the value. When free text is
        /// disabled, it is the value committed on parse.
        /// </summary>
        private object _selectedObject;
        event EventHandler SelectedObjectChangedEvent = null;
        /// <summary>
        /// zmìna vybraného objektu
        /// </summary>
        public event EventHandler SelectedObjectChanged
        {
            add
            {
                SelectedObjectChangedEvent += value;
            }
            remove
            {
                SelectedObjectChangedEvent -= value;
            }
        }

        private int _suggestMinLen = 0;
        /// <summary>
        /// Minimální pøípustná délka paterkovacího øetìzce
        /// </summary>
        public int SuggestMinLen
        {
            get { return _suggestMinLen; }
            set { _suggestMinLen = value; }
        }

        private bool _textInputEnabled = false;
        /// <summary>
        /// Vložení povoluje i textový series mimo pevnì daný seznam. Defaultnì není textového vkládání povoleno.
        /// </summary>
        public bool TextInputEnabled
        {
            get { return _textInputEnabled; }
            set { _textInputEnabled = value; }
        }

        public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle, System.ComponentModel.TypeConverter formattedValueTypeConverter, System.ComponentModel.TypeConverter valueTypeConverter)
        {
            // Without free text, whatever the user typed is discarded and the last selected object
            // becomes the cell value, which may be null if nothing was chosen.
            if (!TextInputEnabled)
                return _selectedObject; 
            return formattedValue;
        }

        protected override bool SetValue(int rowIndex, object value)
        {
            // With free text enabled, a string value does not replace the remembered object. Any
            // non-string value, or any value at all when free text is off, does replace it.
            if (!TextInputEnabled || !(value is String))
                _selectedObject = value;
            return base.SetValue(rowIndex, value);
        }

        /// <summary>
        /// Zkopíruj mi buòku
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            // The grid creates new cells by cloning the column's template cell. Copying the
            // handlers and settings here gives new rows the same subscribers and behaviour.
            DataGridViewSuggestCell res = base.Clone() as DataGridViewSuggestCell;
            if (res != null)
            {
                res._property = _property;
                res.ObjectListNeededEvent = ObjectListNeededEvent;
                res.SelectedObjectChangedEvent = SelectedObjectChangedEvent;
                res.SuggestMinLen = SuggestMinLen;
                res.TextInputEnabled = TextInputEnabled;
            }
            return res;
        }

        public override System.Drawing.Rectangle PositionEditingPanel(System.Drawing.Rectangle cellBounds, System.Drawing.Rectangle cellClip, DataGridViewCellStyle cellStyle, bool singleVerticalBorderAdded, bool singleHorizontalBorderAdded, bool isFirstDisplayedColumn, bool isFirstDisplayedRow)
        {
            return base.PositionEditingPanel(cellBounds, cellClip, cellStyle, singleVerticalBorderAdded, singleHorizontalBorderAdded, isFirstDisplayedColumn, isFirstDisplayedRow);
        }

        /// <summary>
        /// Set once the editing control was found and wired before base initialization. It is never
        /// reset, so later edits skip the second wiring block below.
        /// </summary>
        bool _parentEventsAttached = false;
        /// <summary>
        /// Pøi aktivaci buòky pøedáme øízení událostí z ní na editaèní buòku
        /// </summary>
        /// <param name="rowIndex"></param>
        /// <param name="initialFormattedValue"></param>
        /// <param name="dataGridViewCellStyle"></param>
        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {

            // Existing handlers are removed first because the grid may reuse one editing control
            // for several cells. Otherwise, events from the control would also reach cells that
            // were edited earlier.
            SuggestEditingControl ctl = this.DataGridView.EditingControl as SuggestEditingControl;
            
            if (ctl != null)
            {
                ctl.RemoveAllSuggestListEvents();
                ctl.RemoveAllSelectedChangedEvents();

                ctl.Cell = this;
                ctl.ShowProperty = _property;
                ctl.OnNeedUpdateList += new EventHandler<SuggestListNeededEventArgs>(ctl_OnNeedUpdateList);
                ctl.SelectedObjectChanged += new EventHandler(ctl_SelectedObjectChanged);
                ctl.SuggestMinLen = SuggestMinLen;
                ctl.TextInputEnabled = TextInputEnabled;

                _parentEventsAttached = true;
            }

            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);

            // After base initialization, the editing control is assumed to exist. Cell and
            // ShowProperty are assigned again, and on a first edit, where it was still null above,
            // the events and settings are wired here instead.
            ctl = this.DataGridView.EditingControl as SuggestEditingControl;
            ctl.Cell = this;
            ctl.ShowProperty = _property;

            if (!_parentEventsAttached)
            {
                ctl.RemoveAllSuggestListEvents();
                ctl.RemoveAllSelectedChangedEvents();
                ctl.OnNeedUpdateList += new EventHandler<SuggestListNeededEventArgs>(ctl_OnNeedUpdateList);
                ctl.SelectedObjectChanged += new EventHandler(ctl_SelectedObjectChanged);
                ctl.SuggestMinLen = SuggestMinLen;
                ctl.TextInputEnabled = TextInputEnabled;
            }

            // DefaultNewRowValue is null for this cell, so an empty cell starts the editor with no
            // selected object.
            if (Value == null)
            {
                ctl.SelectedObject = DefaultNewRowValue;
            }
            else
            {
                ctl.SelectedObject = Value;
            }

            // This snapshot records the value the editing session started with.
            ctl.OriginalValue = ctl.SelectedObject;
        }

        protected override void OnKeyDown(KeyEventArgs e, int rowIndex)
        {
            base.OnKeyDown(e, rowIndex);
            if (!e.Handled)
            {
                // ukonèíme editaci po escapu
                if (e.KeyCode == Keys.Escape && IsInEditMode)
                {
                    // The grid gets the key first through base.OnKeyDown; only an unhandled Escape
                    // during editing cancels the edit.
                    DataGridView.CancelEdit();
                    e.Handled = true;
                }
            }
        }

        void ctl_SelectedObjectChanged(object sender, EventArgs e)
        {
            // Setting Value goes through SetValue, which stores _selectedObject again, before
            // SelectedObjectChanged subscribers are told.
            _selectedObject = (sender as SuggestEditingControl).SelectedObject;
            Value = _selectedObject;
            if (SelectedObjectChangedEvent != null)
            {
                SelectedObjectChangedEvent(this, e);
            }
        }

        void ctl_OnNeedUpdateList(object sender, SuggestListNeededEventArgs e)
        {
            if (ObjectListNeededEvent != null)
                ObjectListNeededEvent(this, e);
        }

        /// <summary>
        /// Prozatím pøístup pouze k property ShowObjectProperty
        /// </summary>
        /// <param name="value"></param>
        /// <param name="rowIndex"></param>
        /// <param name="cellStyle"></param>
        /// <param name="valueTypeConverter"></param>
        /// <param name="formattedValueTypeConverter"></param>
        /// <param name="context"></param>
        /// <returns></returns>
        protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle, System.ComponentModel.TypeConverter valueTypeConverter, System.ComponentModel.TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
        {
            // The displayed text is the named property read by reflection. For example, with
            // ShowObjectProperty = "Name" and an object whose Name is "Bolt", the cell shows
            // "Bolt". If the property is null, the result is null. A missing property, or a null
            // value, falls back to normal formatting.
            if (value != null && ShowObjectProperty != null)
            {
                Type t = value.GetType();
                System.Reflection.PropertyInfo pin = t.GetProperty(ShowObjectProperty);
                if (pin != null)
                {
                    object newvalue = pin.GetValue(value, null);
                    return newvalue != null ? newvalue.ToString() : null;
                }
            }
            return base.GetFormattedValue(value, rowIndex, ref cellStyle, valueTypeConverter, formattedValueTypeConverter, context);
        }



        public override Type EditType
        {
            get
            {               
                // The grid creates or reuses a SuggestEditingControl when a cell of this type
                // enters edit mode, which is why InitializeEditingControl can cast to it.
                return typeof(SuggestEditingControl);
            }
        }

        public override Type ValueType
        {
            get
            {
                // Declaring the value type as object lets the cell hold any selected object rather
                // than only text.
                return typeof(object);
            }
        }
        public override object DefaultNewRowValue
        {
            get
            {
                return null;
            }
        }

    } // end of classs

}
