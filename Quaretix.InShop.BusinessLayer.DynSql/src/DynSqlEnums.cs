/*
 * Enumerations used by the dynamic SQL filter code: how conditions are combined, which comparison
 * a value filter applies, which fulltext language it names, and which kind of procedure runs.
 */
namespace Quaretix.InShop.BusinessLayer.DynSql
{
    public enum EnumBindOperator
    {
        AND,
        OR,
        NOT,
        XOR,
        XAND,
        CONTAINSOPERATOR
    }
    
     /// <summary>
    /// Comparing value
    /// </summary>
    public enum EnumCompareOperator
    {
        ISEQUAL,
        LESS,
        LESSEQUAL,
        LIKE,
        HIGHER,
        HIGHEREQUAL,
        NONEQUAL,
        FREETEXT,
        CONTAINS,
        ISNULL,
        ISNOTNULL,
        BETWEEN,
        /// <summary>
        /// Invoker must have construct condition by simple context:
        /// [TABLE_NAME].FIELD_NAME = TRUE/false = [TABLE_ALIAS].KEY_FIELD
        /// <remarks>
        /// Example: XtreaFilter.Parameters.Value or WhereConstraints.Title
        /// </remarks>
        /// </summary>
        NOTDEFINED,
        EXISTS,
        BITWISEANDEQUAL,  // &=
        /// <summary>
        /// Like NOTDEFINED, this renders with an empty operator text, but the value literal is
        /// appended after the expression.
        /// </summary>
        NOTDEFINEDWITHVALUE 
    }
   
    /// <summary>
    /// Member names are written as text into the LANGUAGE clause of CONTAINS and FREETEXT
    /// conditions.
    /// </summary>
    public enum EnumLanguageTerm
    {
        Czech,
        Slovak,
        English,
        German
    }

    public enum EnumProcedureType
    {
        COUNT,
        PAGE,
        ALL,
        RANDOM
    }
}
