/*
 * Plain holder pairing a read-only integer ID with a private URLReferenceCollection reference that
 * starts as null; the parameterless constructor leaves both at their defaults.
 */
namespace Quaretix.InShop.BusinessLayer
{
  public class URLReferenceHolder
  {
    int _IDURLReferenceHolder;
    URLReferenceCollection _related_URLReferences = null;
    public int IDURLReferenceHolder
    {
      get { return _IDURLReferenceHolder; }
    }
    URLReferenceCollection related_URLReferences
    {
      get
      {
        return _related_URLReferences;
      }
      set
      {
        _related_URLReferences = value;
      }      
    }
    public URLReferenceHolder()
    {
    }
  }
}
