/*
 * Event data holding one integer index, which handlers may also overwrite through the public
 * setter.
 */
using System;

namespace Quaretix.InShop.Designer.GUI.Components
{
    public class IndexChangedEventArgs : EventArgs
    {
        private int index;
    
        public IndexChangedEventArgs(int index)
        {
            this.index = index;
        }

        public int Index
        {
            get { return index; }
            set { index = value; }
        }
    }
}
