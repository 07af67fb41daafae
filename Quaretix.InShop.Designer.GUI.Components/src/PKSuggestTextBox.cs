/*
 * Shows typed text and suggestions from a host-supplied list. A ListBox sits inside a
 * ToolStripDropDown under the box. Each user edit records the text in _insertedText and drops
 * SelectedObject if its text no longer matches. Once the text is long enough, OnNeedUpdateList
 * runs, and the list it returns goes through SuggestionItems to refill the ListBox. Picking an
 * item assigns SelectedObject, which rewrites Text under _textLock so that the write does not
 * start a new request.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.GUI.Components
{
    /// <summary>
    /// Text box that suggests objects while typing. Once the text has SuggestMinLen characters the
    /// host is asked for a list (OnNeedUpdateList) and the list drops down under the box; Up/Down
    /// move in it, Enter or a click picks the object. Escape closes the list, a second Escape
    /// returns to OriginalValue. Without TextInputEnabled only a picked object counts; with it the
    /// typed text is kept as well.
    /// </summary>
    public class PKSuggestTextBox : TextBox
    {
        /// <summary>
        /// Row i of _list shows _items[i], because fillList adds exactly one row per item in order;
        /// pick relies on this to map a row index back to its object.
        /// </summary>
        private IList _items;
        private object _selectedObject;
        /// <summary>
        /// Object that a second Escape restores when no list is open.
        /// </summary>
        private object _originalValue;
        private string _showProperty;
        private int _suggestMinLen = 0;
        private bool _textInputEnabled = false;
        /// <summary>
        /// While above zero, Text is being written by code and no list is requested.
        /// </summary>
        private int _textLock = 0;
        /// <summary>
        /// Text typed by the user (the value when no object is picked and free text is allowed).
        /// </summary>
        protected string _insertedText = String.Empty;

        private ListBox _list;
        private ToolStripDropDown _popup;

        public event EventHandler<SuggestListNeededEventArgs> OnNeedUpdateList;
        public event EventHandler SelectedObjectChanged;

        /// <summary>
        /// The host has AutoSize off, so its size comes only from showList, which copies the
        /// ListBox size into it.
        /// </summary>
        public PKSuggestTextBox()
        {
            _list = new ListBox();
            _list.IntegralHeight = true;
            _list.BorderStyle = BorderStyle.None;
            _list.MouseClick += new MouseEventHandler(list_MouseClick);
            ToolStripControlHost host = new ToolStripControlHost(_list);
            host.Margin = Padding.Empty;
            host.Padding = Padding.Empty;
            host.AutoSize = false;
            _popup = new ToolStripDropDown();
            // With AutoClose off, the popup stays open until hideList closes it: on Leave, Escape,
            // a pick, or an empty list.
            _popup.AutoClose = false;
            _popup.Padding = Padding.Empty;
            _popup.Items.Add(host);
        }

        /// <summary>
        /// Name of the property shown for an object; ToString when empty.
        /// </summary>
        public string ShowProperty
        {
            get { return _showProperty; }
            set { _showProperty = value; }
        }

        public int SuggestMinLen
        {
            get { return _suggestMinLen; }
            set { _suggestMinLen = value; }
        }

        public bool TextInputEnabled
        {
            get { return _textInputEnabled; }
            set { _textInputEnabled = value; }
        }

        public object OriginalValue
        {
            get { return _originalValue; }
            set { _originalValue = value; }
        }

        public IList SuggestionItems
        {
            get { return _items; }
            set
            {
                // The ListBox is refilled at once; a null or empty list also closes the popup.
                _items = value;
                fillList();
            }
        }

        /// <summary>
        /// Setting an object shows its text; a change raises SelectedObjectChanged.
        /// </summary>
        public object SelectedObject
        {
            get { return _selectedObject; }
            set
            {
                // Object == compares references, so assigning the same object raises no event.
                if (_selectedObject == value)
                    return;
                _selectedObject = value;
                // Setting null clears the selection but keeps the current text.
                if (value != null)
                {
                    // The lock makes OnTextChanged skip the list request for this write; finally
                    // releases it even if the write throws.
                    _textLock++;
                    try
                    {
                        Text = getObjectText(value);
                        SelectionStart = Text.Length;
                    }
                    finally
                    {
                        _textLock--;
                    }
                }
                OnSelectedObjectChanged(EventArgs.Empty);
            }
        }

        protected virtual void OnSelectedObjectChanged(EventArgs e)
        {
            if (SelectedObjectChanged != null)
                SelectedObjectChanged(this, e);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            if (_textLock == 0)
            {
                _insertedText = Text;
                // Typed text no longer names the picked object unless it is its exact text.
                if (_selectedObject != null && getObjectText(_selectedObject) != Text)
                    SelectedObject = null;
                // With SuggestMinLen 3, typing "ab" closes the list and "abc" asks for one. With
                // the default 0, every edit asks, even one that clears the box.
                if (Text.Length >= _suggestMinLen)
                {
                    // The handler runs first so showList sizes the popup from the refreshed rows;
                    // showList does nothing when no rows remain.
                    raiseListNeeded();
                    showList();
                }
                else
                    hideList();
            }
            base.OnTextChanged(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Base runs first so KeyDown handlers on this box can claim a key by setting Handled.
            base.OnKeyDown(e);
            if (e.Handled)
                return;
            switch (e.KeyCode)
            {
                case Keys.Down:
                    if (_popup.Visible && _list.SelectedIndex < _list.Items.Count - 1)
                        _list.SelectedIndex++;
                    // Up and Down are consumed even when the list is hidden or at its end, so they
                    // never reach the text box.
                    e.Handled = true;
                    break;
                case Keys.Up:
                    if (_popup.Visible && _list.SelectedIndex > 0)
                        _list.SelectedIndex--;
                    e.Handled = true;
                    break;
                case Keys.Enter:
                    if (_popup.Visible && _list.SelectedIndex >= 0)
                    {
                        pick(_list.SelectedIndex);
                        e.Handled = true;
                    }
                    break;
                // The first Escape closes an open list. The next Escape restores OriginalValue,
                // but Text changes only if that value is not null.
                case Keys.Escape:
                    if (_popup.Visible)
                    {
                        hideList();
                        e.Handled = true;
                    }
                    else if (_selectedObject != _originalValue)
                    {
                        SelectedObject = _originalValue;
                        e.Handled = true;
                    }
                    break;
            }
        }

        protected override void OnLeave(EventArgs e)
        {
            hideList();
            base.OnLeave(e);
        }

        protected override void Dispose(bool disposing)
        {
            // The popup is not among this box's child controls, so it is disposed here.
            if (disposing)
                _popup.Dispose();
            base.Dispose(disposing);
        }

        private void raiseListNeeded()
        {
            if (OnNeedUpdateList == null)
                return;
            // The handler gets the current items and the text, and may replace SuggestList.
            // Whatever it leaves, null included, becomes SuggestionItems. With no handler the
            // items stay as they are.
            SuggestListNeededEventArgs args = new SuggestListNeededEventArgs();
            args.SuggestList = _items;
            args.Text = Text;
            OnNeedUpdateList(this, args);
            SuggestionItems = args.SuggestList;
        }

        private void fillList()
        {
            _list.BeginUpdate();
            try
            {
                _list.Items.Clear();
                // A null display text becomes an empty row rather than being skipped, so row
                // indexes stay aligned with _items.
                if (_items != null)
                    for (int i = 0; i < _items.Count; i++)
                        _list.Items.Add(getObjectText(_items[i]) ?? String.Empty);
            }
            finally
            {
                _list.EndUpdate();
            }
            if (_items == null || _items.Count == 0)
                hideList();
        }

        private void showList()
        {
            if (_list.Items.Count == 0 || !Visible || Parent == null)
                return;
            _list.Width = Width;
            // At most eight rows are visible. With ItemHeight 13, twelve items give 8*13+4 = 108
            // pixels and three items give 43.
            _list.Height = Math.Min(_list.Items.Count, 8) * _list.ItemHeight + 4;
            _popup.Items[0].Size = _list.Size;
            // An open popup is only resized. A closed one opens at the box's left edge, just below
            // its bottom.
            if (!_popup.Visible)
                _popup.Show(this, 0, Height);
        }

        private void hideList()
        {
            if (_popup.Visible)
                _popup.Close();
        }

        private void list_MouseClick(object sender, MouseEventArgs e)
        {
            // A click below the last row yields -1 and is ignored.
            int index = _list.IndexFromPoint(e.Location);
            if (index >= 0)
                pick(index);
        }

        private void pick(int index)
        {
            hideList();
            // The index is checked against _items as well, and a null item picks nothing.
            object item = _items != null && index < _items.Count ? _items[index] : null;
            if (item != null)
            {
                // _insertedText is set to the picked object's text, so it agrees with what
                // SelectedObject writes into Text.
                _insertedText = getObjectText(item);
                SelectedObject = item;
            }
            // After a click in the popup, focus returns to the box.
            Focus();
        }

        /// <summary>
        /// Display text of an object: the ShowProperty value via reflection, else ToString.
        /// </summary>
        private string getObjectText(object item)
        {
            if (item == null)
                return null;
            // Strings show as themselves even when ShowProperty is set.
            if (String.IsNullOrEmpty(_showProperty) || item is string)
                return item.ToString();
            // GetProperty finds only public properties. An item without the named property gets
            // null text, which shows as an empty row.
            PropertyInfo property = item.GetType().GetProperty(_showProperty);
            if (property == null)
                return null;
            object value = property.GetValue(item, null);
            return value != null ? value.ToString() : null;
        }
    }
}
