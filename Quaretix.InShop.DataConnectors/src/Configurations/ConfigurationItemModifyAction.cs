/*
 * Walks a path of type parameters from a Configuration down through nested IConfigurationItemType
 * objects and applies one stored action to the item it reaches. The path, action type and payload
 * are fixed by the constructor, and Modify can then be run against any configuration. Only Add has
 * an effect: it appends the payload to a generic list found at the end of the path.
 */
using System.Collections;
using System.Collections.Generic;

namespace Quaretix.InShop.DataConnectors.Configurations
{
    public class ConfigurationItemModifyAction
    {
        #region Fields

        private IConfigurationItemTypeParam[] _typePathsParams;
        private ConfigurationItemModifyActionType _actionType;
        private object _actionObject;

        #endregion

        #region Constructor

        public ConfigurationItemModifyAction(IConfigurationItemTypeParam[] typePathsParams, ConfigurationItemModifyActionType actionType, object actionObject)
        {
            _typePathsParams = typePathsParams;
            _actionType = actionType;
            _actionObject = actionObject;
        }

        #endregion

        #region Methods

        public void Modify(Configuration configuration)
        {
            object value = configuration;
            foreach (IConfigurationItemTypeParam param in _typePathsParams)
            {
                // The walk stops without error when a step yields null or an object that cannot
                // resolve the next parameter, so a broken path leaves the configuration unchanged.
                if (value == null) return;
                if(!(value is IConfigurationItemType)) return;
                value = (value as IConfigurationItemType).getItemByType(param);
            }

            if (value != null)
            {
                switch (_actionType)
                { 
                    case ConfigurationItemModifyActionType.Add :
                        // Both checks must pass, so a non-generic list such as an array is
                        // skipped. With an empty path the target is the configuration itself.
                        if (value.GetType().IsGenericType && value is IList)
                            (value as IList).Add(_actionObject);
                        break;
                    default :
                        break;
                }
            }
        }

        #endregion
    }
}
