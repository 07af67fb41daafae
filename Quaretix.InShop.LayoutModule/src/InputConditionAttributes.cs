/*
 * Holds the raw fields of an InputCondition, keyed by IDInputCondition. Ids start at
 * Int32.MinValue, the value the owning object's Profile setter also writes when no profile is
 * linked. Strings start empty and Test starts at 0.
 */
using System;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.LayoutModule
{
  /// <summary>
  /// Atributy tridy InputCondition (automaticky generovane)
  /// </summary>
  public class InputConditionAttributes : BaseAttributes {
    public int IDInputCondition = Int32.MinValue;
    public string URL = String.Empty;
    public Int16 Test = 0;
    public string URLAtributes = String.Empty;
    public int IDProfile = Int32.MinValue;
    public string Guid = String.Empty;
    public string StartConditions= String.Empty;
    public string FilterConditions=String.Empty;

    public override int GetPrimaryKey() { return  IDInputCondition; }
    public override void SetPrimaryKey(int Value) { IDInputCondition = Value; }
  }
}
