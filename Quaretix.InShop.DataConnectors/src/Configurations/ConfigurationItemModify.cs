/*
 * Queues configuration edit actions and applies them to a Configuration in the order they were
 * added. The queue is kept after applying, so a second ApplyModifycations runs the same actions
 * again unless ClearModifycations is called first.
 */
using System.Collections.Generic;

namespace Quaretix.InShop.DataConnectors.Configurations
{
    #region class ConfigurationItemModify

    public class ConfigurationItemModify
    {
        private List<ConfigurationItemModifyAction> _actions;

        //---------------------------------------------------------------------

        public ConfigurationItemModify()
        {
            _actions = new List<ConfigurationItemModifyAction>();
            
        }

        //---------------------------------------------------------------------

        public void addModification(ConfigurationItemModifyAction action)
        {
            _actions.Add(action);
            
        }
        
        //---------------------------------------------------------------------

        public void ApplyModifycations(Configuration configuration)
        {
            foreach (ConfigurationItemModifyAction action in _actions)
            {
                // Any exception from an action is swallowed, so the remaining actions still run
                // and the caller gets no error report.
                try
                {
                    action.Modify(configuration);
                }
                catch{}

            }

        
        }
        //---------------------------------------------------------------------

        public void ClearModifycations()
        {
            _actions.Clear();
        }

        //---------------------------------------------------------------------
    }

    #endregion class ConfigurationItemModify
}
