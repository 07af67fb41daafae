/*
 * Persists the rule chosen for each transfer property of an exported object into SQL-backed
 * configuration and reads it back, walking the nested property tree recursively. Each object gets
 * its own section, and each property is keyed by its dotted path of PropertyIDs from the root, so
 * save and load must build keys identically to meet the same entries.
 */
using System;
using System.Collections.Generic;

using Quaretix.InShop.DataConnectors.DataExchangeLayer;
using Quaretix.InShop.DatabaseLayer;

namespace Quaretix.InShop.DataExchange.DataConnectors
{
  public class ExportSchemaSetuper
  {
    private SQLConfig sqlConfig;

    public ExportSchemaSetuper(SQLConfig sqlConfig)
    {
      this.sqlConfig = sqlConfig;
    }

    public void SaveSchemaValuesToDb(ObjectOfTransferPropertyRules objectOfTransferPropertyRules)
    {
      SaveSchema(GetSectionName(objectOfTransferPropertyRules), String.Empty, objectOfTransferPropertyRules.Properties);
    }

    public void LoadSchemaValuesFromDb(ObjectOfTransferPropertyRules objectOfTransferPropertyRules)
    {
      LoadSchema(GetSectionName(objectOfTransferPropertyRules), String.Empty, objectOfTransferPropertyRules.Properties);
    }

    private void SaveSchema(string section, string key, IEnumerable<TransferPropertyRule> properties)
    {
      string prKey;
      foreach (TransferPropertyRule propertyRule in properties)
      {
        // Builds the dotted path: at the root the key is empty so no dot is added, e.g. parent
        // Product with child Name gives "Product.Name".
        prKey = String.Format("{0}{1}{2}", key, key.Length > 0 ? "." : "", propertyRule.PropertyID);
        sqlConfig.WriteValue(section, prKey, propertyRule.Rule.ToString());
        SaveSchema(section, prKey, propertyRule.Properties);
      }
    }

    private void LoadSchema(string section, string key, IEnumerable<TransferPropertyRule> properties)
    {
      string prKey, ruleStr;
      foreach (TransferPropertyRule propertyRule in properties)
      {
        prKey = String.Format("{0}{1}{2}", key, key.Length > 0 ? "." : "", propertyRule.PropertyID);
        ruleStr = sqlConfig.ReadString(section, prKey);
        // Only a non-empty value that IsDefined accepts as a UseableRules name replaces the rule;
        // missing or unknown values leave the current rule untouched, and the children are still
        // visited.
        if (!String.IsNullOrEmpty(ruleStr) && Enum.IsDefined(typeof(UseableRules), ruleStr)) propertyRule.Rule = (UseableRules)Enum.Parse(typeof(UseableRules), ruleStr, true);
        LoadSchema(section, prKey, propertyRule.Properties);
      }
    }

    private string GetSectionName(ObjectOfTransferPropertyRules objectOfTransferPropertyRules)
    {
      // One section per object, e.g. ObjectID X yields "ExportSchemaSetuper.X".
      return String.Format("ExportSchemaSetuper.{0}", objectOfTransferPropertyRules.ObjectID);
    }

  }
}
