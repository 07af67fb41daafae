namespace Quaretix.InShop.BusinessLayer
{
  /// <summary>
  /// Collection for PropertyNumericValue object.
  /// </summary>
  public class PropertyNumericValueCollection: PropertyValueCollection
  {
    #region Constructor

    /// <summary>
    /// Basic Constructor.
    /// </summary>
    /// <param name="inpBussinessCore">Pointer to the BusinessCore, which is ancestor of all returned objects.</param>
    /// <param name="Name">Name of the constraint in configuration file.</param>
    public PropertyNumericValueCollection(BusinessCore inpBussinessCore, string Name) :
      base(inpBussinessCore, Name)
    {
    }

    /// <summary>
    /// Basic Constructor.
    /// </summary>
    /// <param name="inpBussinessCore">Pointer to the BusinessCore, which is ancestor of all returned objects.</param>
    /// <param name="Name">Name of the constraint in configuration file.</param>
    /// <param name="Owner">Owner of this collection</param>
    public PropertyNumericValueCollection(BusinessCore inpBussinessCore, string Name, BaseBusinessObject Owner) :
      base(inpBussinessCore, Name, Owner)
    {
      // Only this constructor adds the default "PropertyNumericValue" ordering; collections built
      // from a name alone or from a parent collection get none.
      DynSql.Ordering ordering;
      
      //default ordering
      ordering = new Quaretix.InShop.BusinessLayer.DynSql.Ordering(_BusinessCore.Config.GetConstraint("PropertyNumericValue"));
      // The same default ordering goes into both the view filter and the generated query, so
      // loaded values come sorted either way.
      this.ViewFilter.Ordering.Add(ordering);
      // A separate Ordering instance is built for the dynamic SQL rather than reusing the view
      // filter's one, so the two ordering lists never share an object.
      ordering = new Quaretix.InShop.BusinessLayer.DynSql.Ordering(_BusinessCore.Config.GetConstraint("PropertyNumericValue"));
      this.DynamicSql.Ordering.Add(ordering);
    }

    /// <summary>
    /// New Constructor for DynamicSqlView Handling 
    /// </summary>
    public PropertyNumericValueCollection(BasicCollection ParentCollection) :
      base(ParentCollection)
    {
    }
    #endregion
  }
}
