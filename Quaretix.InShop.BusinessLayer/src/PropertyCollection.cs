namespace Quaretix.InShop.BusinessLayer
{
  /// <summary>
  /// Class for property collection handling.
  /// </summary>
  public class PropertyCollection: BasicCollection
  {
    #region Constructor

    /// <summary>
    /// Basic Constructor.
    /// </summary>
    /// <param name="inpBussinessCore">Pointer to the BusinessCore, which is ancestor of all returned objects.</param>
    /// <param name="Name">Name of the constraint in configuration file.</param>
    public PropertyCollection(BusinessCore inpBussinessCore, string Name) :
      base(inpBussinessCore, Name)
    {
    }

    /// <summary>
    /// Basic Constructor.
    /// </summary>
    /// <param name="inpBussinessCore">Pointer to the BusinessCore, which is ancestor of all returned objects.</param>
    /// <param name="Name">Name of the constraint in configuration file.</param>
    /// <param name="Owner">Owner of this collection</param>
    public PropertyCollection(BusinessCore inpBussinessCore, string Name, BaseBusinessObject Owner) :
      base(inpBussinessCore, Name, Owner)
    {
    }

    /// <summary>
    /// New Constructor for DynamicSqlView Handling 
    /// </summary>
    public PropertyCollection(BasicCollection ParentCollection) :
      base(ParentCollection)
    {
    }

    #endregion
  }
}
