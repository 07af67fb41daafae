using System;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.Misc.General;

namespace Quaretix.InShop.LayoutModule
{
    /// <summary>
    /// <para>Represents complete collection of SkinUsageConditions.</para>
    /// <para>It is a collection of child SkinUsageConditions of a <b>Profile object</b> (which is its (parent) owner).
    /// </para>
    /// </summary>
    public class SkinUsageConditionCollection : BasicCollection
    {
        /// <summary>
        /// Constructor for EShop BusinessLayer framework - DO NOT USE TO CREATE NEW OBJECT!
        /// Please use existing objects only or methods <b>Create(), CreateListFromSQL( )</b>
        /// </summary>
        /// <param name="inpBussinessCore">Current BusinessCore.</param>
        /// <param name="inpName">Identifier of this collection. Must be unique within owner. Examples used at built-in property collections in this library is: SkinUsageConditionByPriority, ConditionB1, EfectiveSkinUsageCondition.</param>
        public SkinUsageConditionCollection(BusinessCore inpBussinessCore, String inpName)
            : base(inpBussinessCore, inpName)
        {
        }

        /// <summary>
        /// Constructor for EShop BusinessLayer framework - DO NOT USE TO CREATE NEW OBJECT!
        /// Please use existing objects only or methods <b>Create(), CreateListFromSQL( )</b>
        /// </summary>
        /// <param name="inpBussinessCore">Current BusinessCore.</param>
        /// <param name="inpName">Identifier of this collection. Must be unique within owner. Examples used at built-in property collections in this library is: SkinUsageConditionByPriority, ConditionB1, EfectiveSkinUsageCondition.</param>
        /// <param name="Owner">Owner of this collection.</param>
        public SkinUsageConditionCollection(BusinessCore inpBussinessCore, String inpName, Profile Owner)
            : base(inpBussinessCore, inpName, Owner)
        {
        }

        /// <summary>
        /// Only stored and returned by SkinID. Nothing in this class turns it into a query filter,
        /// so setting it does not change what the collection loads.
        /// </summary>
        private int _SkinID;

        /// <summary>
        /// ID of relational Skin.
        /// </summary>
        public int SkinID
        {
            get { return _SkinID; }
            set { _SkinID = value;}
        }

        /// <summary>
        /// Constructor to Create SkinUsageCondition collection
        /// </summary>
        /// <param name="ParentCollection">Parent collection of this collection</param>
        public SkinUsageConditionCollection(BasicCollection ParentCollection) : base(ParentCollection) { }
    }
}
