/*
 * A list of name and value pairs, each with a selected flag, for choice lists. InshopSelectTable
 * extends ArrayList and wraps every value passed to its Add and Insert overloads in an
 * InshopSelectTableItem, so its typed indexer can cast each element back. GetIndex searches by
 * name or by value, and the table also stores a selected index, a mode and a list style for
 * callers.
 */
using System;
using System.Collections;

namespace Quaretix.InShop.Modules
{

    #region class InshopSelectTableItem

    /// <summary>
    /// Name and value are fixed at construction; only IsSelected can change later.
    /// </summary>
    public class InshopSelectTableItem
    {
	    /// <summary>
	    /// Name of item
	    /// </summary>
        private object name=null;

        /// <summary>
        /// Return name of item
        /// </summary>
        public object Name
        {
            get
            {
                return name;
            }
        }

	    /// <summary>
	    /// value of item
	    /// </summary>
        private object value = null;
           
	    /// <summary>
	    /// Return value of item
	    /// </summary>
        public object Value
        {
            get
            {
                return value;
            }
        }
 

	    /// <summary>
	    /// Is item selected
	    /// </summary>
        private bool isselected = false;

        /// <summary>
        /// Return or set isselected of item
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return isselected;
            }
            set
            {
                isselected = value;
            }
        }

        #region constructors

		public InshopSelectTableItem( object objName, object objValue )
		{
            name = objName;
            value = objValue;
			isselected=false;
		}

        public InshopSelectTableItem(object objName, object objValue, bool bitSelected)
		{
            name = objName;
            value = objValue;
			isselected=bitSelected;
		}

        #endregion

    }

    #endregion

    /// <summary>
    /// Table of items
    /// </summary>
    public class InshopSelectTable : ArrayList
    {
        /// <summary>
        /// Add object 
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public override int Add(object value)
        {
            // A single value serves as both name and value, so GetIndex by name or by value finds
            // it under the same text.
            return base.Add(new InshopSelectTableItem(value,value));
        }

        public int Add(object name, object value)
        {
            return base.Add(new InshopSelectTableItem(name, value));
        }

        public int Add(object value, bool selected)
        {
            return base.Add(new InshopSelectTableItem(value,value,selected));
        }

        public int Add(object name, object value, bool selected)
        {
            return base.Add(new InshopSelectTableItem(name,value, selected));
        }

        public override void Insert(int index, object value)
        {
            base.Insert(index,new InshopSelectTableItem(value,value));
        }

        public void Insert(int index, object name, object value)
        {
            base.Insert(index, new InshopSelectTableItem(name, value));
        }

		/// <summary>
		/// Unlike Add and Insert, the setter stores the given item directly, and the getter casts
		/// each element back to InshopSelectTableItem.
		/// </summary>
		public new InshopSelectTableItem this[int index]
		{
			get
			{
				return (InshopSelectTableItem)base[index];
			}
			set
			{
				base[index]=value;
			}
		}

		/// <summary>
		/// Returns the index of the first item whose Name text equals name ignoring case, or -1 for
		/// a null or empty name or no match. A string argument binds to this overload, so a search
		/// by value with a string needs a cast to object.
		/// </summary>
		public int GetIndex(string name)
		{
			int intResult=-1;
            if ((name != null) && (name.ToString() != string.Empty))
			{
				for(int i=0; i < Count; i++)
				{
					if ((name.ToLower().CompareTo(this[i].Name.ToString().ToLower()))==0)
					{
						intResult = i;
						break;
					}				
				}
			}
			return intResult;
		}

		/// <summary>
		/// Same search over each item's Value text; a null value returns -1.
		/// </summary>
		public int GetIndex(object value)
		{
			int intResult=-1;
			if (value!=null)
			{
				for(int i=0; i < Count; i++)
				{
					if ((value.ToString().ToLower().CompareTo(this[i].Value.ToString().ToLower()))==0)
					{
						intResult = i;
						break;
					}				
				}
			}
			return intResult;
		}

        /// <summary>
        /// SelIndex, Mode and ListStyle are only stored here; nothing in this class keeps SelIndex
        /// in step with the IsSelected flags.
        /// </summary>
        private int _SelIndex;
        public int SelIndex
        {
            get
            {
                return _SelIndex;
            }
            set
            {
                _SelIndex = value;
            }
        }

        private short _Mode;
        public short Mode
        {
            get
            {
                return _Mode;
            }
            set
            {
                _Mode = value;
            }
        }

        private EnumListStyle _ListStyle;
        public EnumListStyle ListStyle
        {
            get
            {
                return _ListStyle;
            }
            set
            {
                _ListStyle = value;
            }
        }
    }
}
