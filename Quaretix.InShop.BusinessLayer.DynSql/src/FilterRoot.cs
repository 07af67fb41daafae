/*
 * Serves as the root node of a filter tree: it has no parent and starts with AND as its bind
 * operator. Copy builds a deep copy by walking the child items and sending each one to a private
 * overload by its runtime type, and each overload does the same for its own children. The copied
 * nodes get the new parent passed in, so the copy never points back into the original tree. The
 * ToDynSql overrides clear the root's parameters and joins, then let the base class build the SQL
 * text.
 */
using System;
using System.Collections.Generic;

using Quaretix.InShop.BusinessLayer.BusinessConfig;

namespace Quaretix.InShop.BusinessLayer.DynSql {

   public class FilterRoot: FilterBindOperator {

	  public FilterRoot () {
		 this._Parent = null;
		 this.EnumOperator = EnumBindOperator.AND;
	  }

	  #region Copy
	  /// <summary>
	  /// Returns a new root with the same operator settings and a recursive copy of every child.
	  /// Changes to the copy do not reach this tree's nodes.
	  /// </summary>
	  public FilterRoot Copy () {
		 FilterRoot Res = new FilterRoot();
		 Res.EnumOperator = this.EnumOperator;
		 Res.Bindoperator = this.Bindoperator;
		 Res.Operator = base.Operator;
		 //Kopirovani child items
		 for (int i = 0; i < this.ChildItems.Count; i++) {
			// The contains test comes before the plain bind-operator test, so a contains node goes
			// to its own overload. Any child that is neither kind is cast to WhereFilterValue, and
			// a child of another type would throw InvalidCastException here.
			if (this.ChildItems[i] is FilterContainsBindOperator)
			   Res.ChildItems.Add(this.Copy((FilterContainsBindOperator)this.ChildItems[i], Res));
			else
			  if (this.ChildItems[i] is FilterBindOperator)
				 Res.ChildItems.Add(this.Copy((FilterBindOperator)this.ChildItems[i], Res));
			  else
				 Res.ChildItems.Add(this.Copy((WhereFilterValue)this.ChildItems[i], Res));
		 }
		 return Res;
	  }

	  public override String ToDynSql (List<AvailableWhereConstraint> availConstrs) {
		 return ToDynSql (availConstrs, true);
	  }

	  /// <summary>
	  /// Parametres and WhereJoins are set to null on the root before each build, so a second call
	  /// on the same root starts from neither.
	  /// </summary>
	  public override String ToDynSql (List<AvailableWhereConstraint> availConstrs, bool withFullText) {
		 this.Parametres = null;
		 this.WhereJoins = null;

		 return base.ToDynSql (availConstrs, withFullText);
	  }

	  /// <summary>
	  /// The same reset as the other overload, for the variant that takes only part of the child
	  /// range, from indexFrom to indexTo.
	  /// </summary>
	  public override String ToDynSql (List<AvailableWhereConstraint> availConstrs, int indexFrom, int indexTo) {
		 this.Parametres = null;
		 this.WhereJoins = null;

		 return base.ToDynSql (availConstrs, indexFrom, indexTo);
	  }

	  /// <summary>
	  /// A leaf copy keeps the original constraint config, comparison operator and value, but it is
	  /// attached to the new parent. The Value is assigned, not rebuilt.
	  /// </summary>
	  private WhereFilterValue Copy (WhereFilterValue Original, FilterBindOperator Parent) {
		 WhereFilterValue Res = new WhereFilterValue(Original.ConstraintConfig, Parent);
		 Res.CompareOperator = Original.CompareOperator;
		 Res.Value = Original.Value;
		 return Res;
	  }

	  /// <summary>
	  /// Inner bind operators are copied with the same three-way type dispatch as the root, so
	  /// nesting of any depth is rebuilt top-down.
	  /// </summary>
	  private FilterBindOperator Copy (FilterBindOperator Original, FilterBindOperator Parent) {
		 FilterBindOperator Result = new FilterBindOperator(Parent);
		 Result.EnumOperator = Original.EnumOperator;
		 Result.Bindoperator = Original.Bindoperator;
		 Result.Operator = Original.Operator;
		 //Kopirovani child items
		 for (int i = 0; i < Original.ChildItems.Count; i++) {
            if (Original.ChildItems[i] is FilterContainsBindOperator)
               Result.ChildItems.Add(Copy((FilterContainsBindOperator)Original.ChildItems[i], Result));
            else
				if (Original.ChildItems[i] is FilterBindOperator)
				   Result.ChildItems.Add(Copy((FilterBindOperator)Original.ChildItems[i], Result));
				else
				   Result.ChildItems.Add(Copy((WhereFilterValue)Original.ChildItems[i], Result));
		 }
		 return Result;
	  }
       /// <summary>
       /// The children of a contains node are copied as bind operators, contains nodes or values; a nested
       /// contains node keeps its own type in the copy.
       /// </summary>
       private FilterContainsBindOperator Copy(FilterContainsBindOperator Original, FilterBindOperator Parent)
       {
           FilterContainsBindOperator Result = new FilterContainsBindOperator(Parent);
           Result.EnumOperator = Original.EnumOperator;
           Result.Bindoperator = Original.Bindoperator;
           Result.Operator = Original.Operator;
           //Kopirovani child items
           for (int i = 0; i < Original.ChildItems.Count; i++)
           {
               if (Original.ChildItems[i] is FilterContainsBindOperator)
                   Result.ChildItems.Add(Copy((FilterContainsBindOperator)Original.ChildItems[i], Result));
               else
                   if (Original.ChildItems[i] is FilterBindOperator)
                       Result.ChildItems.Add(Copy((FilterBindOperator)Original.ChildItems[i], Result));
                   else
                       Result.ChildItems.Add(Copy((WhereFilterValue)Original.ChildItems[i], Result));
           }
           return Result;
       }
	  #endregion Copy
   }

}
