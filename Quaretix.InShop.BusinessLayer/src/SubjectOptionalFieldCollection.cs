using System;

namespace Quaretix.InShop.BusinessLayer
{
  /// <summary>
  /// Represents list of <c>SubjectOptionalField</c>s.
  /// </summary>
  public class SubjectOptionalFieldCollection : BasicCollection
  {
    public SubjectOptionalFieldCollection(BusinessCore inpBussinessCore, BasicCollection ParentCollection)
      : base(ParentCollection)
    {
    }

    public SubjectOptionalFieldCollection(BusinessCore inpBussinessCore, string Name, BaseBusinessObject Owner)
      : base(inpBussinessCore, Name, Owner)
    {
    }
    
    /// <summary>
    /// Hides the base indexer to return items typed as optional fields; the cast fails if another
    /// object type is stored.
    /// </summary>
    new public SubjectOptionalField this[int index]
    {
      get { return (SubjectOptionalField)GetObject(index); }
    }
    
    /// <summary>
    /// Return field by its name.
    /// </summary>
    /// <param name="name">Field name.</param>
    /// <returns>Field, or <c>null</c> if not found.</returns>
    public SubjectOptionalField FindField(String name)
    {
      // Case-insensitive match by name; the first match wins when names repeat. A null name
      // throws.
      for (int i = 0; i < this.Count; i++)
      {
        if (name.ToLower().CompareTo(this[i].Name.ToLower()) == 0)
          return this[i];
      }
      return null;
    }

    /// <summary>
    /// Searches optional field by its name and returns value.
    /// </summary>
    /// <param name="key">Optional field name.</param>
    /// <returns>Value of optional field.</returns>
    public string FindOptionalFieldValue(String key)
    {
      for (int i = 0; i < this.Count; i++)
        if (this[i].Name.ToLower() == key.ToLower())
          return this[i].Value;
      
      return String.Empty;
    }

    /// <summary>
    /// Returns index of optional field v collection.
    /// </summary>
    /// <param name="key">Optional field name.</param>
    /// <returns>Index of found optional field or <c>-1</c>
    /// if not found.</returns>
    public int IndexOfOptionalFieldValue(String key)
    {
      // Case-insensitive, first match wins, like the other lookups.
      for (int i = 0; i < this.Count; i++)
        if (this[i].Name.ToLower() == key.ToLower())
          return i;

      return -1;
    }
  }
}
