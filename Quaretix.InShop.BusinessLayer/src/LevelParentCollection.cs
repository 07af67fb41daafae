namespace Quaretix.InShop.BusinessLayer {
	/// <summary>
	/// The parent chain of a level, ordered by depth.
	/// </summary>
	public class LevelParentCollection : LevelCollection {
		#region Constructors

		public LevelParentCollection(BusinessCore inpBussinessCore, string inpName)
            : base(inpBussinessCore, inpName) { }

		public LevelParentCollection(BusinessCore inpBussinessCore, string inpName, Level Owner)
			: base(inpBussinessCore, inpName, Owner) {

            Quaretix.InShop.BusinessLayer.DynSql.Ordering ordering = new Quaretix.InShop.BusinessLayer.DynSql.Ordering((Quaretix.InShop.BusinessLayer.BusinessConfig.ConstraintDef)_BusinessCore.Config.Constraints["LEVELDEPTH"]);
            this.DynamicSql.Ordering.Add(ordering);
		}
		#endregion Constructors

		/// <summary>
		/// Reprzentuje rop do f√≥ru, jestli se pou≈æ√≠va skryt√° - postaƒç√≠ kdy≈æ true jednou z levels
		/// </summary>
		public bool IsHiddenBranch() {
			// The branch counts as hidden if any single level in it is hidden, and an empty chain
			// is never hidden.
			for (int i = 0; i < this.Count; i++) {
				if ((this[i] as Level).Hidden) return true;
			}
			return false;
		}

        public override bool CanBeCached() {
            // In XML feed mode, parent chains are always cached because they are small.
            if (_BusinessCore.XmlFeedMode) return true;// parents levely se v≈ædycky ucach√≠ jsou mali
            else return base.CanBeCached();
        }
	}
}
