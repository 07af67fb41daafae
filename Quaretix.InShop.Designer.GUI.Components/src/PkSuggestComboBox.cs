/*
 * Provides an editable combo box that suggests items for the typed text and keeps the chosen
 * object separate from the displayed string. Typing or opening the drop-down raises
 * OnNeedUpdateList with the current text and list. The list the handler leaves behind is wrapped
 * item by item and loaded into Items, and an item whose display text equals the typed text becomes
 * SelectedObject. Display text comes from the property named by ShowProperty, read by reflection.
 * Two counters keep changes the control makes to Text, SelectedObject and SelectedIndex from being
 * taken as user typing or pushed back into the list selection.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections;
using System.Reflection;
using Quaretix.InShop.Modules;

namespace Quaretix.InShop.Designer.GUI.Components
{
    /// <summary>
    /// Combobox pro napoveh textu.
    /// </summary>    
    public class PKSuggestComboBox: ComboBox
    {
        IList _items;
        object _selectedObject;
        /// <summary>
        /// Nesting counter that is nonzero while the control sets Text itself, so OnTextChanged
        /// does not request a new list for that text. Every increment is paired with a decrement in
        /// a finally block, so an exception cannot leave it raised.
        /// </summary>
        private int _textLock = 0;
        /// <summary>
        /// Nonzero while OnSelectedIndexChanged assigns SelectedObject. The setter then leaves
        /// SelectedIndex alone, so an index change does not set the index again.
        /// </summary>
        private int _objectLock = 0;
        /// <summary>
        /// Text for which suggestions were last requested. RaiseListNeeded skips a new request
        /// while Text still equals it, and the starting null lets the first request through.
        /// </summary>
        private string _listForText = null;

        /// <summary>
        /// Handlers receive the current list and text and may replace SuggestList. Whatever list
        /// they leave there becomes SuggestionItems.
        /// </summary>
        public event EventHandler<SuggestListNeededEventArgs> OnNeedUpdateList;
        public event EventHandler SelectedObjectChanged;

        public PKSuggestComboBox()
            : base()
        {
            this.DropDownStyle = ComboBoxStyle.DropDown;
        }

        /// <summary>
        /// Each assignment rebuilds Items through fillPopupList, which also re-matches the
        /// selection against the current text.
        /// </summary>
        public IList SuggestionItems
        {
            get { return _items; }
            set { 
                _items = value;
                fillPopupList();
            }
        }

        private string showProperty;

        public string ShowProperty
        {
            get { return showProperty; }
            set { showProperty = value; }
        }

        private object originalValue = null;

        /// <summary>
        /// Object that Escape restores when the drop-down is closed.
        /// </summary>
        public object OriginalValue
        {
            get { return originalValue; }
            set { originalValue = value;}
        }

        
        /// <summary>
        /// Compares by reference. On a change it writes the object's display text under _textLock
        /// and raises SelectedObjectChanged. Unless _objectLock is set, it then selects the
        /// matching list entry, which is -1 when the object is not in the list. A null object sets
        /// Text from a null display text.
        /// </summary>
        public object SelectedObject
        {
            get { return _selectedObject; }
            set
            {
                if (_selectedObject != value)
                {
                    _selectedObject = value;

                    _textLock++;
                    try
                    {
                        this.Text = ItemWrapper.GetObjectProperty(value, ShowProperty);
                    }
                    finally
                    {
                        _textLock--;
                    }
                    OnSelectedObjectChanged(EventArgs.Empty);

                    if (_objectLock == 0)
                    {
                        this.SelectedIndex = indexOfObject(_selectedObject);
                    }
                }
            }
        }

        /// <summary>
        /// Linear search that matches each wrapper's Item by reference. It returns the first match,
        /// or -1.
        /// </summary>
        private int indexOfObject(object obj)
        {
            for (int i = 0; i < this.Items.Count; i++)
            {
                ItemWrapper wrapper = this.Items[i] as ItemWrapper;
                if (wrapper != null && wrapper.Item == obj)
                {
                    return i;
                }
            }

            return -1;
        }

        protected virtual void OnSelectedObjectChanged(EventArgs e)
        {
            if (this.SelectedObjectChanged != null)
                this.SelectedObjectChanged(this, e);
        }


        #region spadaci seznam
        protected override void OnDropDown(EventArgs e)
        {
            RaiseListNeeded();
            base.OnDropDown(e);
        }

        /// <summary>
        /// When the user types with the list closed, the list opens, which also requests
        /// suggestions. If it is already open, only new suggestions are requested. When Text is set
        /// by the control, the list is only opened, and only while an object is selected.
        /// </summary>
        protected override void OnTextChanged(EventArgs e)
        {
            if (_textLock == 0)
            {
                if (!isPopupVisible())
                    showPopUp();
                else
                    RaiseListNeeded();
            }
            else
            {
                if (!isPopupVisible() && SelectedObject != null)
                    showPopUp();
            }
            base.OnTextChanged(e);
        }

        /// <summary>
        /// Does nothing without a handler. For example, typing "Pr" and then "Pra" sends two
        /// requests, while a second drop-down on "Pra" sends none.
        /// </summary>
        private void RaiseListNeeded()
        {
            if (OnNeedUpdateList != null && (this.Text != _listForText || _listForText == null))
            {
                _listForText = this.Text;
                SuggestListNeededEventArgs ee = new SuggestListNeededEventArgs();
                ee.SuggestList = SuggestionItems;
                ee.Text = this.Text;
                OnNeedUpdateList(this, ee);
                // Assigning back refills Items even when the handler left the same list in place.
                SuggestionItems = ee.SuggestList;
            }
        }

        /// <summary>
        /// Escape first closes an open list. A second Escape reverts the selection to
        /// OriginalValue.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            switch (e.KeyCode)
            {
                case Keys.Escape:
                    if (isPopupVisible())
                    {
                        DroppedDown = false;
                        e.Handled = true;
                    }
                    else
                    {
                        this.SelectedObject = OriginalValue;
                        // Raised here as well so that listeners hear about the revert even when
                        // the setter raised nothing, because the value already equalled
                        // OriginalValue.
                        if (SelectedObjectChanged != null)
                            SelectedObjectChanged(this, EventArgs.Empty);
                    }
                    break;

                default:
                    break;
            }
        }

 
        private bool isPopupVisible()
        {
            return DroppedDown;
        }
        #endregion

        public override int SelectedIndex
        {
            get
            {
                return base.SelectedIndex;
            }
            set
            {
                base.SelectedIndex = value;
            }
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
        }

        protected override void OnMove(EventArgs e)
        {
            base.OnMove(e);
            repositionListBox();
        }

        private void repositionListBox()
        {
        }

        /// <summary>
        /// Requests fresh suggestions, then restores the index remembered before opening, so the
        /// current entry stays selected once the list drops down.
        /// </summary>
        private void showPopUp()
        {
            RaiseListNeeded();

            int index = this.SelectedIndex;
            this.DroppedDown = true;
            this.SelectedIndex = index;
        }

        #region popuplistbox
        private void createListBox()
        {

        }

        private void popupListBox_Exit(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Clears Items first, so a null SuggestionItems leaves the list empty while the selection
        /// is left as it was.
        /// </summary>
        private void fillPopupList()
        {
            // Captured before Items.Clear so the text the user typed can be put back after the
            // refill.
            string typedText = this.Text;
            Items.Clear();
            if (SuggestionItems == null)
                return;

            ListItems listitems = new ListItems();

            // An InShopCollection is read through its own indexer and Count. Any other IList is
            // read through the interface.
            InShopCollection collection = SuggestionItems as InShopCollection;
            if (collection != null)
            {
                for (int i = 0; i < collection.Count; i++)
                {
                    object item = collection[i];
                    ItemWrapper obj = new ItemWrapper(item, ShowProperty);
                    listitems.Add(obj);
                }
            }
            else
            {
                for (int i = 0; i < SuggestionItems.Count; i++)
                {
                    object item = SuggestionItems[i];
                    ItemWrapper obj = new ItemWrapper(item, ShowProperty);
                    listitems.Add(obj);
                }
            }

            this.Items.AddRange(listitems.ToArray());


            //vyberu z naplnenych pole,
            //odpovidajici se Text editu
            if (!String.IsNullOrEmpty(typedText))
            {
                // Requires an exact, case-sensitive match. With items "Praha" and "Brno", typing
                // "Praha" selects that object, while "Pra" matches nothing and clears
                // SelectedObject.
                object found = listitems.FindObject(typedText);
                SelectedObject = found;
                // Clearing the selection can replace Text with the display text of null. The typed
                // text is written back under _textLock with the caret at its end, so no new list
                // is requested.
                if (found == null && this.Text != typedText)
                {
                    _textLock++;
                    try
                    {
                        this.Text = typedText;
                        SelectionStart = typedText.Length;
                    }
                    finally
                    {
                        _textLock--;
                    }
                }
            }
            else
            {
                SelectedObject = null;
            }
        }

        protected override void OnSelectionChangeCommitted(EventArgs e)
        {
            base.OnSelectionChangeCommitted(e);
        }

        /// <summary>
        /// Runs when the list selection changes. It copies the entry's display text into Text and
        /// its wrapped object into SelectedObject, all under _textLock so OnTextChanged does not
        /// request suggestions.
        /// </summary>
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);

            _textLock++;
            try
            {
                if (SelectedItem != null)
                {
                    this.Text = SelectedItem.ToString();

                    _objectLock++;
                    try
                    {
                        // _objectLock makes the setter skip setting SelectedIndex, which would
                        // otherwise come back into this method.
                        SelectedObject = (SelectedItem as ItemWrapper).Item;

                        SelectionStart = Text.Length;
                    }
                    finally
                    {
                        _objectLock--;
                    }
                }
                else
                    SelectedObject = null;
                // Raised after every index change, including a change to no selection.
                OnSelectedObjectChanged(EventArgs.Empty);
            }
            finally
            {
                _textLock--;
            }
        }

        protected override void OnDropDownClosed(EventArgs e)
        {
            base.OnDropDownClosed(e);
        }

        /// <summary>
        /// obal pro vnitrni zobrazeni hodnot v listu
        /// </summary>
        class ItemWrapper
        {
            object item;
            string property;
            
            public ItemWrapper(object item, string property)
            {
                this.item = item;
                this.property = property;
            }

            /// <summary>
            /// Gives the text shown in the list and compared by FindObject. A string item is shown
            /// as is, whatever ShowProperty says.
            /// </summary>
            public override string ToString()
            {
                if (item is string)
                    return item.ToString();
                else if (item != null)
                    return GetObjectProperty(item, property);
                else
                    return base.ToString();
            }

            /// <summary>
            /// Returns null for a null item, a missing public property or a null property value. An
            /// empty property name falls back to the item's own ToString.
            /// </summary>
            public static string GetObjectProperty(object item, string property)
            {
                if (item == null)
                    return null;

                if (!String.IsNullOrEmpty(property))
                {
                    Type t = item.GetType();

                    PropertyInfo propInfo = t.GetProperty(property);
                    if (propInfo == null)
                        return null;

                    object value = propInfo.GetValue(item, null);

                    if (value != null)
                        return value.ToString();
                    else
                        return null;
                }
                else if (item != null)
                {
                    return item.ToString();
                }
                return null;
            }

            public object Item
            {
                get { return this.item; }
            }
        }

        class ListItems : List<ItemWrapper>
        {
            /// <summary>
            /// Returns the wrapped object of the first entry whose display text equals the value
            /// exactly, or null.
            /// </summary>
            public object FindObject(string value)
            {
                foreach (ItemWrapper item in this)
                {
                    if (item.ToString() == value)
                        return item.Item;
                }
                return null;
            }

            public int IndexOfObject(object obj)
            {
                for (int i = 0; i < this.Count; i++)
                {
                    ItemWrapper wrapper = (this[i]);
                    if (wrapper != null && wrapper.Item == obj)
                    {
                        return i;
                    }
                }

                return -1;
            }
        }
        #endregion
    }
}
