/*
 * Progress event data that stores the position in the base ProgressPercentage and adds a MaxCount
 * bound and a writable Cancel flag.
 */
using System;
using System.ComponentModel;

namespace Quaretix.InShop.DataConnectors
{
    public class ProgressEventArgs : ProgressChangedEventArgs
    {
        public bool Cancel = false;

        public int MaxCount = 0;
        
        public ProgressEventArgs(int position, int maxCount, Object UserState)
            : base(position, UserState)
        {
            MaxCount = maxCount;
		        }

    }
}
