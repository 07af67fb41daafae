/*
 * Data holders for a search: items that pair constraint and phrase lists with an integer operator,
 * an operator item that groups child items under a bind operator string, and an indexable,
 * enumerable list of items. These classes only store what callers give them; nothing in them reads
 * the operator values.
 */
using System.Collections;
using System.Collections.Generic;

namespace Quaretix.InShop.Modules
{
    #region class InshopSearchTableItem

    public class InshopSearchTableItem
    {
		/// <summary>
		/// specific items usually used as hidden fields in search
		/// </summary>
        private ArrayList constraints;
		/// <summary>
		/// This fields are for visible text boxes
		/// </summary>
        private ArrayList phrases;
        /// <summary>
        /// This field determines a way how fields will be joint with OR AND. See enum EnumSearchTableOperator.
        /// </summary>
        private int intOperator;


        /// <summary>
        /// Reserved for the subclass: an item built this way has null Constraints and Phrases and
        /// Operator 0.
        /// </summary>
        protected InshopSearchTableItem() { }
        #region properties

		public ArrayList Constraints
		{
			get
			{
				return constraints;
			}
        }

		public ArrayList Phrases
		{
			get
			{
                return phrases;
			}
        }

		public int Operator
		{
			get
			{
				return intOperator;
			}
			set
			{
				intOperator = value;
			}
		}

        #endregion

		#region constructors
		public InshopSearchTableItem(ArrayList arrConstr, ArrayList arrPhr, int intOprtr)
		{
			constraints = arrConstr;
			phrases = arrPhr;
			intOperator = intOprtr;
		}

		#endregion
	}

    public class InshopSearchTableOperator : InshopSearchTableItem
    {
        /// <summary>
        /// Starts with an empty Items list, which callers can later replace through the setter.
        /// </summary>
        public InshopSearchTableOperator(string bindOperator)
        {
            this.BindOperator = bindOperator;
            this.Items = new List<InshopSearchTableItem>();
        }

        private string _BindOperator;

        public string BindOperator
        {
            get { return _BindOperator; }
            set { _BindOperator = value; }
        }


        private List<InshopSearchTableItem> _Items;

        public List<InshopSearchTableItem> Items
        {
            get { return _Items; }
            set { _Items = value; }
        }

    }


    #endregion
    /// <summary>
    /// Table of items
    /// </summary>
    public class InshopSearchTable : IEnumerable
    {
        /// <summary>
        /// Add returns the new item's index from ArrayList.Add; the indexer setter accepts any
        /// InshopSearchTableItem, including the operator subclass.
        /// </summary>
        ArrayList list = new ArrayList();
        public int Add(InshopSearchTableItem item)
        {
            return list.Add(item);
        }

        public InshopSearchTableItem this[int index]
        {
            get
            {
                return (InshopSearchTableItem)list[index];
            }
            set
            {
                list[index] = value;
            }
        }

        #region IEnumerable Members

        System.Collections.IEnumerator IEnumerable.GetEnumerator()
        {
            return list.GetEnumerator();
        }

        #endregion
    }
}
