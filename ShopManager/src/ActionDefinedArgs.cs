/*
 * Event arguments that carry an action name and whether that action is defined; they are filled by
 * the two-argument constructor or left at their defaults.
 */
using System;

namespace Quaretix.InShop.ShopManager
{
    public class ActionDefinedArgs:EventArgs
    {
        public string ActionName = String.Empty;
        public bool IsDefined = false;

        public ActionDefinedArgs(string actName,bool isDef)
        {
            ActionName = actName;
            IsDefined = isDef;
        }

        public ActionDefinedArgs()
        { }
    }
}
