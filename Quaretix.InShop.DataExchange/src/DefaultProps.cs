using Quaretix.InShop.BusinessLayer.DynSql;

namespace Quaretix.InShop.DataExchange
{
    /// <summary>
    /// Trida obsahuje vychody pro export produktu/zbozi
    /// </summary>
	public class DefaultProps
	{
		/// <summary>
		/// Omezujici vyraz
		/// </summary>
		public string Constraint;

		/// <summary>
		/// Omezujici hodnota
		/// </summary>
		public string ConstraintValue;

		/// <summary>
		/// testovana vlastnost
		/// </summary>
		public string Property;

		/// <summary>
		/// hodnota dotazu
		/// </summary>
		public object Value;

        /// <summary>
        /// Porovnavaci operator
        /// </summary>
        public EnumCompareOperator Operator;
	}
}
