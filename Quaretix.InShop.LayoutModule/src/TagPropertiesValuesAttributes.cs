/*
 * Holds the raw fields of a TagPropertiesValues, keyed by IDTagPropertiesValues. Ids start at
 * Int32.MinValue, the value that a null link assignment also writes. Value holds the string form
 * of the tag value and starts empty.
 */
using System;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.LayoutModule
{
  /// <summary>
  /// Atributy tridy TagPropertiesValues (automaticky generovane)
  /// </summary>
  public class TagPropertiesValuesAttributes : BaseAttributes {
    public int IDTagPropertiesValues = Int32.MinValue;
    public int IDTagProperties = Int32.MinValue;
    public int IDProfile = Int32.MinValue;
    public string Value = String.Empty;


    public override int GetPrimaryKey() { return  IDTagPropertiesValues; }
    public override void SetPrimaryKey(int Value) { IDTagPropertiesValues = Value; }
  }
}
