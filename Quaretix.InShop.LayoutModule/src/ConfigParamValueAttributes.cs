/*
 * Holds the raw fields of a ConfigParamValue. No field has an initializer, so values start at 0,
 * null or DateTime.MinValue rather than Int32.MinValue. The primary key that is read and written
 * is IDProfile.
 */
using System;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.LayoutModule
{
  /// <summary>
  /// Atributy tridy ConfigParamValue (automaticky generovane)
  /// </summary>
  public class ConfigParamValueAttributes : BaseAttributes {
    public int ValueType;
    public string StringValue;
    public double NumberValue;
    public DateTime DateValue;
    public Int16 LogicalValue;
    public int IDProfile;
    public int IDConfigParam;


    public override int GetPrimaryKey() { return  IDProfile; }
    public override void SetPrimaryKey(int Value) { IDProfile = Value; }
  }
}
