/*
 * Wraps a text-group collection whose OrderByPriority switch edits the DynamicSql ordering list.
 * Setting it true replaces every ordering with one on the Ordering constraint. Setting it false
 * removes the first ordering whose constraint name matches "ordering" in any letter case.
 */
using System;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.DynSql;


namespace Quaretix.InShop.LayoutModule
{
	public class TextGroupCollection : BasicCollection
	{
		#region constructors
		/// <summary>
		/// Records only the last value set; reading the property does not inspect DynamicSql.
		/// </summary>
		private bool _OrderByPriority        = false;
		public TextGroupCollection(BusinessCore inpBussinessCore, string inpName) : base(inpBussinessCore,inpName) {}
		public TextGroupCollection(BasicCollection ParentCollection) : base(ParentCollection) {}
		#endregion


		#region Properties

		public bool OrderByPriority
		{
			get{return this._OrderByPriority;}
			set
			{
				this._OrderByPriority = value;
				if (value == true)
				{
					// Clearing first makes priority the only sort; sorts dropped here are not
					// restored when the property is later set to false.
					this.DynamicSql.Ordering.Clear();
					this.DynamicSql.Ordering.Add(new Ordering(this._BusinessCore.Config.GetConstraint("Ordering")));
				}
				else
				{
					int toremove=-1;
					for (int i=0;i<this.DynamicSql.Ordering.Count;i++)
					{
						if (this.DynamicSql.Ordering[i].Constraint.Name.ToLower()=="ordering")
						{
							toremove=i;
							break;
						}
					}
					// If a priority ordering was found, only that entry is removed; other
					// sorts are kept.
					if (toremove>-1) this.DynamicSql.Ordering.RemoveAt(toremove);
				}
			}
		}
		#endregion
	}
}
