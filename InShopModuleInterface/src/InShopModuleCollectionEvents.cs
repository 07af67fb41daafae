using System;

namespace Quaretix.InShop.Modules
{
	/// <summary>
	/// This exception is thrown when caller calls property EOF from collection, if collection cursor is on first item.
	/// </summary>
	public class EInShopCollectionEof : Exception
	{
        /// <summary>
        /// The message says the cursor is at the end, which does not match this class's summary.
        /// </summary>
        public override string ToString()
        {
            return "Collection cursor is on the end!\r\n\r\n" + base.StackTrace;
        }
    }

	/// <summary>
	/// This exception is thrown when caller calls property BOF from collection after executing collection.MoveFirst() 
	/// </summary>
	public class EInShopCollectionBof : Exception
	{
        public override string ToString()
        {
            return "Collection cursor is on the first item!\r\n\r\n" + base.StackTrace;
        }
    }

	/// <summary>
	/// This exception is thrown when collection is empty and collection methods are used (like GetColumnIndexByName, MoveFirst, etc..)
	/// </summary>
	public class EInShopEmptyCollection : Exception
	{
        public override string ToString()
        {
            return "Collection is empty!\r\n\r\n" + base.StackTrace;
        }
    }

    /// <summary>
    /// This exception is thrown when collection is null and collection methods are used (like GetColumnIndexByName, MoveFirst, etc..)
    /// </summary>
    public class EInShopNullCollection : Exception
    {
        /// <summary>
        /// Unlike the other collection exceptions, the stack trace here follows on the same line.
        /// </summary>
        public override string ToString()
        {
            return "Collection is null: " + base.StackTrace;
        }
    }
}
