using System;

namespace Quaretix.InShop.Designer.GUI.Components {
    ///<summary>
    /// The event arguments for the OnTabChanging and OnTabChanged events
    ///</summary>
    public class OnTabChangingEventArgs : EventArgs {
        private int newTabIndex;
        private bool canChangeTab;


        /// <summary>
        /// Initializes a new instance of the <see cref="OnTabChangingEventArgs"/> class.
        /// </summary>
        /// <param name="newTabIndex">New index of the tab.</param>
        public OnTabChangingEventArgs(int newTabIndex) {
            // A change is allowed by default; a handler must set CanChangeTab to false to veto it.
            this.newTabIndex = newTabIndex;
            this.canChangeTab = true;
        }
        ///<summary>
        /// The index of the new tab to be selected
        ///</summary>
        public int NewTabIndex {
            get {
                return newTabIndex;
            }
        }
        /// <summary>
        /// Returns a value that determines whether we can change the tab or not
        /// </summary>
        /// <value><c>true</c> if this instance can [change tab]; otherwise, <c>false</c>.</value>
        public bool CanChangeTab {
            get {
                return canChangeTab;
            }
            // Several handlers may write this flag, so the value written last is the one the
            // raiser sees.
            set {
                canChangeTab = value;
            }
        }
        }
    }
