using System;


namespace Quaretix.InShop.Modules
{

	#region exceptions

    /// <summary>
    /// This exception is thrown, when you are trying to add parameter in table which isn't from basic types: String,Int16,Int32,Int64,Boolean,Single,Double,DateTime
    /// </summary>
    public class EInShopModuleWrongParamTypeException : Exception
    {
        /// <summary>
        /// ToString gives a fixed list of allowed types and the stack trace instead of the standard
        /// exception text.
        /// </summary>
        public override string ToString()
        {
            return "Unsupported parameter type!\r\n\r\nOnly this types are allowed:\r\nSystem.String\r\nSystem.Int16\r\nSystem.Int32\r\nSystem.Int64\r\nSystem.Boolean\r\nSystem.Single\r\nSystem.Double\r\nSystem.DateTime\r\n\r\n" + base.StackTrace;
        }
    }

    /// <summary>
    /// Esption occures in this case: collection not exist
    /// </summary>
    public class EInShopModuleCollectionIsNotExists : Exception
    {
        string collectionName;
        public EInShopModuleCollectionIsNotExists(string collectionName)
        {
            this.collectionName = collectionName;
        }
        public override string ToString()
        {
            // The stack trace is joined into the format string, so a brace in the trace makes
            // string.Format throw.
            return string.Format("Collection '{0}' isn't exists!\r\n\r\n" + base.StackTrace, collectionName);
        }
    }

    /// <summary>
    /// This exception is thrown if cursor is out of range (Cursor has value lower 0 or higher than collection.count)
    /// </summary>
    public class EInShopModuleCollectionInvalidCursor : Exception
    {
        public override string ToString()
        {
            return "Cursor is out of range! Cursor must be in (0 - collection.count-1) \r\n\r\n" + base.StackTrace;
        }
    }

    /// <summary>
    /// This exception is thrown when class is trying to get not expected tag type by tagname (TagName is same with TagType.marketingName)
    /// </summary>
    public class EInShopModuleIncorrectTagType : Exception
    {
        public override string ToString()
        {
            return "Incorrect tag type!\r\n\r\n" + base.StackTrace;
        }
    }

    /// <summary>
    /// This exception is thrown when tag module is trying to get tag by tagname which isn't exists in the database (TagName == TagType.marketingName)
    /// </summary>
    public class EInShopModuleTagIsNotExists : Exception
    {
        string tagName;
        public EInShopModuleTagIsNotExists(string tagName)
        {
            this.tagName = tagName;
        }

        /// <summary>
        /// Message is overridden as well as ToString, so the tag name also shows in logs that read
        /// only Message.
        /// </summary>
        public override string Message
        {
            get
            {
                return string.Format("{0}. Tag '{1}' isn't exists in database!", base.Message, this.tagName); ;
            }
        }

        public override string ToString()
        {
            return string.Format("Tag '{0}' isn't exists in database!\r\n\r\n" + base.StackTrace, tagName);
        }
    }

    /// <summary>
    /// This exception is thrown when module tries to get action by name which isn't exists in database.
    /// </summary>
    public class EInShopModuleActionIsNotExists : Exception
    {
        string actionName;
        public EInShopModuleActionIsNotExists(string actionName)
        {
            this.actionName = actionName;
        }

        /// <summary>
        /// ActionName is exposed so callers can read the missing action without parsing text.
        /// </summary>
        public string ActionName
        {
            get
            {
                return this.actionName;
            }
        }
        public override string ToString()
        {
            return string.Format("Action '{0}' isn't exists in database!\r\n\r\n" + base.StackTrace, actionName);
        }
    }

    /// <summary>
    /// This exception is thrown when class is trying to call disabled tag. To enable tag, use dbTags.db_enableTag() or method TagInterface.enable()
    /// </summary>
    public class EInShopModuleTagIsDisabled : Exception
    {
        string tagName;
        public EInShopModuleTagIsDisabled(string tagName)
        {
            this.tagName = tagName;
        }
        public override string ToString()
        {
            return string.Format("'{0}' tag is disabled!\r\n\r\n" + base.StackTrace, tagName);
        }
    }

    /// <summary>
    /// This exception is thrown when class is trying to call disabled action. To enable action, use dbActions.db_enableAction or method ActionInterface.enable()
    /// </summary>
    public class EInShopModuleActionIsDisabled : Exception
    {
        string actionName;
        public EInShopModuleActionIsDisabled(string actionName)
        {
            this.actionName = actionName;
        }
        public override string ToString()
        {
            return string.Format("'{0}' action is disabled!\r\n\r\n" + base.StackTrace, actionName);
        }
    }

    /// <summary>
    /// This exception is thrown when tag module doesn't find any required tag parameter
    /// </summary>
    public class EInShopModuleTagMissingRequiredParameter : Exception
    {
        //this variable contains wrong parameter name
        string paramName;
        public EInShopModuleTagMissingRequiredParameter(string parameterName)
        {
            paramName = parameterName;
        }
        public override string ToString()
        {
            return string.Format("Missing required parameter '{0}'!\r\n\r\n" + base.StackTrace, paramName);
        }
    }

    /// <summary>
    /// This exception is thrown when action module doesn't find any required action parameter
    /// </summary>
    public class EInShopModuleActionMissingRequiredParameter : Exception
    {
        //this variable contains wrong parameter name
        string paramName;
        string actionName;
        public EInShopModuleActionMissingRequiredParameter(string parameterName)
        {
            paramName = parameterName;
        }

        public EInShopModuleActionMissingRequiredParameter(string action, string parameterName)
        {
            paramName = parameterName;
            actionName = action;
        }

        public override string ToString()
        {
            // The action name is included only when the two-argument constructor supplied a
            // non-empty one.
            if (!String.IsNullOrEmpty(actionName))
                return string.Format("Action '{1}': Missing required parameter '{0}'!\r\n\r\n" + base.StackTrace, paramName, actionName);
            else
                return string.Format("Missing required parameter '{0}'!\r\n\r\n" + base.StackTrace, paramName);
        }
    }

    /// <summary>
    /// This exception is thrown when action module find class that doesn't match required type (compared by interfaces in GlobalConstants.acceptableDataType hashtable)
    /// </summary>
    public class EInShopModuleActionParameterDataTypeMismatch : Exception
    {
        string actionName;
        string paramName;
        string paramType;
        string paramWrongType;
        public EInShopModuleActionParameterDataTypeMismatch(string actionName, string parameterName, string parameterType, string parameterWrongType)
        {
            this.actionName = actionName;
            this.paramName = parameterName;
            this.paramType = parameterType;
            this.paramWrongType = parameterWrongType;
        }
        public override string ToString()
        {
            // Format argument order is name, wrong type, expected type, then action.
            return string.Format("Parameter data type mismatch! Cannot implicitly convert parameter '{0}' data type '{1}' to '{2}' in action '{3}'.\r\n\r\n" + base.StackTrace, this.paramName, this.paramWrongType, this.paramType, this.actionName);
        }
    }

    /// <summary>
    /// This exception is thrown when tag module find class that doesn't match required type (compared by interfaces in GlobalConstants.acceptableDataType hashtable)
    /// </summary>
    public class EInShopModuleTagParameterDataTypeMismatch : Exception
    {
        string tagName;
        string paramName;
        string paramType;
        string paramWrongType;
        public EInShopModuleTagParameterDataTypeMismatch(string tagName, string parameterName, string parameterType, string parameterWrongType)
        {
            this.tagName = tagName;
            this.paramName = parameterName;
            this.paramType = parameterType;
            this.paramWrongType = parameterWrongType;
        }
        public override string ToString()
        {
            return string.Format("Parameter data type mismatch! Cannot implicitly convert parameter '{0}' data type '{1}' to '{2}' in tag '{3}'.\r\n\r\n" + base.StackTrace, this.paramName, this.paramWrongType, this.paramType, this.tagName);
        }
    }

    /// <summary>
    /// This exception is thrown when can't initialize current instance of InShopModule
    /// </summary>
    public class EInShopModuleInitializationError : Exception
    {
        public override string ToString()
        {
            return "Error occured in initialization module!\r\n\r\n" + base.StackTrace;
        }
    }
	
	#endregion
	
	#region enums

	/// <summary>
	/// The values, apart from can_cache, are distinct bits, so options can be combined; can_cache
	/// is 0 and so cannot be tested as a flag.
	/// </summary>
	public enum EnumTagCachingOption
	{
		can_cache = 0,
		can_cache_in_productlist = 2,
		can_cache_in_levellist = 4,
        can_cache_in_manufacturerlist=8,
        disable_cache=128
	}

    /// <summary>
    /// The number matches the Mode of InshopSelectTable: 0 is radio buttons, 1 is check boxes.
    /// </summary>
    public enum EnumListStyle
    {
        RADIO = 0,
        CHECK = 1
    }
	#endregion

}
