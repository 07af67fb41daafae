/*
 * Typed collections of discussion items that narrow their query through two filter trees,
 * ViewFilter and DynamicSql. Setting IDForum or RootItem adds or updates an equality constraint in
 * both trees, or removes it from both, so the two trees stay in step. The base collection supplies
 * loading and GetObject. The child and admin subclasses differ in the owner type their
 * constructors take, a Discussions item or a Forum, and the admin one adds the root-item filter.
 */
using Quaretix.InShop;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.DatabaseLayer;

namespace Quaretix.InShop.Modules.Discussions
{
	public class DiscussionsCollection : BasicCollection
	{
		/// <summary>
		/// Holds int.MinValue when no forum filter is applied; the IDForum setter takes that same
		/// value to mean clear the filter.
		/// </summary>
		int _IDForum = int.MinValue;

		public DiscussionsCollection(BusinessCore inpBussinessCore, string inpName)
			: base(inpBussinessCore, inpName)
		{
		}
		public DiscussionsCollection(BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner)
			: base(inpBussinessCore, inpName, Owner)
		{
		}
		public DiscussionsCollection(BasicCollection inParentCollection)
			: base(inParentCollection)
		{
		}

		public int IDForum
		{
			get	{	return _IDForum;	}
			set
			{
				if (value != int.MinValue)
				{
					// Reuses an existing IDForum equality constraint when one is present, so
					// setting IDForum to 5 and then to 7 changes one filter value to 7 instead of
					// adding a second condition.
					WhereFilterValue FltValue = ViewFilter.FilterRoot.IsAppliedConstr("IDForum", EnumCompareOperator.ISEQUAL);
					if (FltValue == null)
						FltValue = ViewFilter.FilterRoot.AddFilterValue(_BusinessCore.Config.GetConstraint("IDForum"));
					FltValue.CompareOperator = EnumCompareOperator.ISEQUAL;
					FltValue.Value = value;

					// The same constraint is written into DynamicSql as well, so both filter trees
					// carry the same forum id.
					FltValue = DynamicSql.FilterRoot.IsAppliedConstr("IDForum", EnumCompareOperator.ISEQUAL);
					if (FltValue == null)
						FltValue = DynamicSql.FilterRoot.AddFilterValue(_BusinessCore.Config.GetConstraint("IDForum"));
					FltValue.CompareOperator = EnumCompareOperator.ISEQUAL;
					FltValue.Value = value;
				}
				else
				{
					// Passing int.MinValue removes the constraint from both trees; if none was
					// applied, the trees are left as they are.
					WhereFilterValue FltValue = ViewFilter.FilterRoot.IsAppliedConstr("IDForum", EnumCompareOperator.ISEQUAL);
					if (FltValue != null)
						ViewFilter.FilterRoot.RemoveFilterValue(FltValue);

					FltValue = DynamicSql.FilterRoot.IsAppliedConstr("IDForum", EnumCompareOperator.ISEQUAL);
					if (FltValue != null)
						DynamicSql.FilterRoot.RemoveFilterValue(FltValue);
				}

				// The backing field is updated in both branches, so the getter reports the last
				// value set, including int.MinValue.
				_IDForum = value;
			}
		}

		/// <summary>
		/// Hides the base indexer to return Discussions; an object of another type at that index
		/// makes the cast throw.
		/// </summary>
		public new Discussions this[int index]
		{
			get { 	return (Discussions)GetObject(index); }
		}
	}

	public class ChildDiscussionsCollection : DiscussionsCollection
	{
		public ChildDiscussionsCollection(BusinessCore inpBussinessCore, string inpName, Discussions Owner)
			: base(inpBussinessCore, inpName, Owner)
		{
		}
		public ChildDiscussionsCollection(BasicCollection inParentCollection)
			: base(inParentCollection)
		{
		}
	}

	public class AdminDiscussionsCollection : DiscussionsCollection
	{
		private bool _RootItem;

		public AdminDiscussionsCollection(BusinessCore inpBussinessCore, string inpName, Forum Owner)
			: base(inpBussinessCore, inpName, Owner)
		{
		}
		public AdminDiscussionsCollection(BasicCollection inParentCollection)
			: base(inParentCollection)
		{
		}

		public bool RootItem
		{
			get	{	return _RootItem;	}
			set
			{
				if (value)
				{
					// True pins IDParentItem to 0 in both trees, limiting the collection to items
					// whose parent id is 0; false removes that constraint from both.
					WhereFilterValue FltValue = ViewFilter.FilterRoot.IsAppliedConstr("IDParentItem", EnumCompareOperator.ISEQUAL);
					if(FltValue == null)
						FltValue = ViewFilter.FilterRoot.AddFilterValue(_BusinessCore.Config.GetConstraint("IDParentItem"));
					FltValue.CompareOperator = EnumCompareOperator.ISEQUAL;
					FltValue.Value = 0;

					FltValue = DynamicSql.FilterRoot.IsAppliedConstr("IDParentItem", EnumCompareOperator.ISEQUAL);
					if(FltValue == null)
						FltValue = DynamicSql.FilterRoot.AddFilterValue(_BusinessCore.Config.GetConstraint("IDParentItem"));
					FltValue.CompareOperator = EnumCompareOperator.ISEQUAL;
					FltValue.Value = 0;
				}
				else
				{
					WhereFilterValue FltValue = ViewFilter.FilterRoot.IsAppliedConstr("IDParentItem", EnumCompareOperator.ISEQUAL);
					if(FltValue != null)
						ViewFilter.FilterRoot.RemoveFilterValue(FltValue);

					FltValue = DynamicSql.FilterRoot.IsAppliedConstr("IDParentItem", EnumCompareOperator.ISEQUAL);
					if(FltValue != null)
						DynamicSql.FilterRoot.RemoveFilterValue(FltValue);
				}

				_RootItem = value;
			}
		}

		public new Discussions this[int index]
		{
			get { 	return (Discussions)GetObject(index); }
		}
	}
}
