/*
 * Provides a collection of TagPropertiesValues items built on BasicCollection. Its indexer casts
 * the stored objects to that type, and a lookup finds the entry for a given profile.
 */
using Quaretix.InShop.Misc;

using Quaretix.InShop.MicroCore;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.LayoutModule
{
  public class TagPropertiesValuesCollection : BasicCollection
  {
    public TagPropertiesValuesCollection(BusinessCore inpBussinessCore, string inpName)
      : base(inpBussinessCore, inpName)
    {
    }
    
    public TagPropertiesValuesCollection(BusinessCore inpBussinessCore, string inpName, TagProperties Owner)
      : base(inpBussinessCore, inpName, Owner)
    {
    }
    
    public TagPropertiesValuesCollection(BasicCollection ParentCollection) : base(ParentCollection)
    {
    }

    public new TagPropertiesValues this[int index]
    {
      get
      {
        return (TagPropertiesValues)GetObject(index);
      }
    }
    
    /// <summary>
    /// Scans every item without stopping early, so if several share the profile's ID, the last one
    /// wins. Returns null when nothing matches or the collection is empty; with zero items, profile
    /// is never dereferenced.
    /// </summary>
    public TagPropertiesValues GetByProfile(Profile profile)
    {
      TagPropertiesValues tpv = null;
      for (int i = 0; i < Count; i++)
      {
        if (this[i].IDProfile == profile.IDProfile) tpv = this[i];
      }
      return tpv;
    }
    
  }
}
