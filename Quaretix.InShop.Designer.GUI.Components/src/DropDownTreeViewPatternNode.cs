/*
 * Defines a tree of pattern nodes and the arguments for a value-change event. Each node holds
 * display text, candidate values, a chosen value, a visibility flag, an arbitrary tag and child
 * nodes. Children nest through Items, so a whole tree hangs from one root node.
 * ValueChangedEventArgs carries an old and a new value together with a DropDownTreeNode. Both
 * types only hold data and contain no logic.
 */
using System;
using System.Collections.Generic;

namespace Quaretix.InShop.Designer.GUI.Components {
    public class DropDownTreeViewPatternNode {
        #region Private fields
        private string _displayText;
        private List<object> _availableValues;
        private object _setValue;
        private bool _visible;
        private object _tag;
        #endregion
        #region Constructors
        /// <summary>
        /// Starts Items and AvailableValues as empty lists so children and values can be added
        /// right away. The setters accept any list, null included, so this holds only until a list
        /// is replaced.
        /// </summary>
        public DropDownTreeViewPatternNode() {
            this.Items = new List<DropDownTreeViewPatternNode>();
            this.AvailableValues = new List<object>();
        }
        #endregion
        #region Properties
        public object Tag {
            get {
                return this._tag;
            }
            set {
                this._tag = value;
            }
        }
        /// <summary>
        /// The constructor never sets this, so a new node starts with Visible false.
        /// </summary>
        public bool Visible {
            get {
                return this._visible;
            }
            set {
                this._visible = value;
            }
        }
        public string DisplayText {
            get {
                return this._displayText;
            }
            set {
                this._displayText = value;
            }
        }

        public List<object> AvailableValues {
            get {
                return this._availableValues;
            }
            set {
                this._availableValues = value;
            }
        }

        /// <summary>
        /// Nothing here checks that the value is one of AvailableValues.
        /// </summary>
        public object SetValue {
            get {
                return this._setValue;
            }
            set {
                this._setValue = value;
            }
        }
        private List<DropDownTreeViewPatternNode> _items;
        public List<DropDownTreeViewPatternNode> Items {
            get {
                return _items;
            }
            set {
                _items = value;
            }
        }
        #endregion
        
    }

    public class ValueChangedEventArgs : EventArgs {
        #region Constructors
        /// <summary>
        /// Only this parameterless constructor exists, so OldValue, NewValue and DropDownTreeNode
        /// stay null until the code raising the event assigns them.
        /// </summary>
        public ValueChangedEventArgs() {}
        #endregion

        private object _oldValue;
        private object _newValue;
        private DropDownTreeNode _dropDownTreeNode;

        public DropDownTreeNode DropDownTreeNode {
            get {
                return this._dropDownTreeNode;
            }
            set {
                this._dropDownTreeNode = value;
            }
        }
        public object NewValue {
            get {
                return this._newValue;
            }
            set {
                this._newValue = value;
            }
        }
        public object OldValue {
            get {
                return this._oldValue;
            }
            set {
                this._oldValue = value;
            }
        }
    }
}
