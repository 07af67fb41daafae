/*
 * Holds the three ids of a SchemaUsage, keyed by IDSchemaUsage. All three start at Int32.MinValue
 * until they are set or loaded.
 */
using System;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.LayoutModule
{
  /// <summary>
  /// Atributy tridy SchemaUsage (automaticky generovane)
  /// </summary>
  public class SchemaUsageAttributes : BaseAttributes {
    public int IDSchemaUsage = Int32.MinValue;
    public int IDSchema = Int32.MinValue;
    public int IDTemplateSet = Int32.MinValue;

    public override int GetPrimaryKey() { return  IDSchemaUsage; }
    public override void SetPrimaryKey(int Value) { IDSchemaUsage = Value; }
  }
}
