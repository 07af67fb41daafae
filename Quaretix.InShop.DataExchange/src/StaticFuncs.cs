/*
 * Maps exchange configuration names onto business object types and their default values.
 * GetIsObjectType resolves aliases such as "customer" or the discount variants to a base type. It
 * also returns DefaultProps entries, each pairing a constraint column and value with a property
 * and value. Unknown names are looked up as given. SetInitProps applies the matching default to
 * one object, depending on its save state.
 */
using System;
using System.Collections.Generic;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.BusinessLayer.DynSql;

namespace Quaretix.InShop.DataExchange
{
  public class StaticFuncs
  {
    /// <summary>
    /// Matching ignores case. Props stays null for names handled by the default branch and for
    /// "neworder" in server mode, so callers must accept a null list.
    /// </summary>
    public static ISObjectType GetIsObjectType(BusinessCore Core, string configName, out List<DefaultProps> Props)
    {
      { Props = null;
        ISObjectType ret = null;
        DefaultProps prop;
        switch (configName.ToLower())
        {
          // Customers are accounts restricted to one role: RoleID must equal the numeric value of
          // EnumRole.CUSTOMER, and the Role property gets the role object from the core.
          case "customer":
            ret = Core.GetISObjectTypeByConfigName("account");
            prop = new DefaultProps();
            prop.Constraint = "RoleID";
            prop.Property = "Role";
            prop.Value = Core.GetRole(EnumRole.CUSTOMER);
            prop.ConstraintValue = ((int)EnumRole.CUSTOMER).ToString();
            Props = new List<DefaultProps>();
            Props.Add(prop);
            break;

          case "businesstaggroups":
            ret = Core.GetISObjectTypeByConfigName("TAGGROUPS");
            prop = new DefaultProps();
            prop.Constraint = "Using";
            prop.Property = "Using";
            prop.Value = 1;
            prop.ConstraintValue = "1";
            Props = new List<DefaultProps>();
            Props.Add(prop);
            break;

          case "neworder":
            ret = Core.GetISObjectTypeByConfigName("order");

            // filtrovani pro klienta pouze na nezparacovane objednavky
            if (!Core.ServerMode)
            {
              prop = new DefaultProps();
              prop.Constraint = "IsNew";
              prop.Property = "New";
              prop.Value = 0;
              prop.Operator = EnumCompareOperator.ISEQUAL;
              // The IsNew constraint compares with the numeric value of EnumOrderState.ISSUED,
              // while the default for the New property is 0.
              prop.ConstraintValue = ((int)EnumOrderState.ISSUED).ToString();
              Props = new List<DefaultProps>();
              Props.Add(prop);
            }
            break;

          case "volumediscount":
            ret = Core.GetISObjectTypeByConfigName("discount");
            prop = new DefaultProps();
            prop.Constraint = "DiscountType";
            prop.Property = "DiscountType";
            prop.Value = 5;
            prop.Operator = EnumCompareOperator.ISEQUAL;
            prop.ConstraintValue = ((int)EnumDiscountType.VOLUME).ToString();
            Props = new List<DefaultProps>();
            Props.Add(prop);
            break;

          case "actiondiscount":
            ret = Core.GetISObjectTypeByConfigName("discount");
            prop = new DefaultProps();
            prop.Constraint = "DiscountType";
            prop.Property = "DiscountType";
            prop.Value = 3;
            prop.Operator = EnumCompareOperator.ISEQUAL;
            prop.ConstraintValue = ((int)EnumDiscountType.ACTION).ToString();
            Props = new List<DefaultProps>();
            Props.Add(prop);
            break;

          // Unlike the equality cases, extrapay uses LESS with "100" on DiscountType, and the
          // property default is the AMMOUNT enum value.
          case "extrapay":
            ret = Core.GetISObjectTypeByConfigName("discount");
            prop = new DefaultProps();
            prop.Constraint = "DiscountType";
            prop.Property = "DiscountType";
            prop.Value = (int)EnumDiscountType.AMMOUNT;
            prop.Operator = EnumCompareOperator.LESS;
            prop.ConstraintValue = "100";
            Props = new List<DefaultProps>();
            Props.Add(prop);
            break;

          // Two entries on the same DiscountType column are returned, one with LESS and "7" and
          // one with HIGHER and "10". How they combine is left to the code that reads Props.
          case "otherdiscount":
            ret = Core.GetISObjectTypeByConfigName("discount");
            prop = new DefaultProps();
            prop.Constraint = "DiscountType";
            prop.Property = "DiscountType";
            prop.Value = (int)EnumDiscountType.AMMOUNT;
            prop.Operator = EnumCompareOperator.LESS;
            prop.ConstraintValue = "7";
            Props = new List<DefaultProps>();
            Props.Add(prop);
            prop = new DefaultProps();
            prop.Constraint = "DiscountType";
            prop.Property = "DiscountType";
            prop.Value = (int)EnumDiscountType.AMMOUNT;
            prop.Operator = EnumCompareOperator.HIGHER;
            prop.ConstraintValue = "10";
            Props.Add(prop);
            break;

          case "personaldiscount":
            ret = Core.GetISObjectTypeByConfigName("discount");
            prop = new DefaultProps();
            prop.Constraint = "DiscountType";
            prop.Property = "DiscountType";
            prop.Value = (int)EnumDiscountType.PERSONAL;
            prop.Operator = EnumCompareOperator.ISEQUAL;
            prop.ConstraintValue = ((int)EnumDiscountType.PERSONAL).ToString();
            Props = new List<DefaultProps>();
            Props.Add(prop);
            break;

          case "specialdiscount":
            ret = Core.GetISObjectTypeByConfigName("discount");
            prop = new DefaultProps();
            prop.Constraint = "DiscountType";
            prop.Property = "DiscountType";
            prop.Value = (int)EnumDiscountType.SPECIAL;
            prop.Operator = EnumCompareOperator.ISEQUAL;
            prop.ConstraintValue = ((int)EnumDiscountType.SPECIAL).ToString();
            Props = new List<DefaultProps>();
            Props.Add(prop);
            break;
          // Any other name is passed on unchanged, in its original case, with no defaults.
          default:
            ret = Core.GetISObjectTypeByConfigName(configName);
            break;
        }
        return ret;
      }
    }


    /// <summary>
    /// Sets defaults on an object for the given configuration name; names other than customer and
    /// the four discount types leave the object untouched. For those names BObject must be an
    /// Account or a Discount, otherwise the cast throws InvalidCastException.
    /// </summary>
    public static void SetInitProps(BusinessCore Core, string configName, ISObjectBase BObject)
    {
      ISObjectType ret = null;
      switch (configName.ToLower())
      {
        case "customer":
          // A new account, or one whose IDRole is int.MinValue, gets the customer role. An
          // existing account in any other role is rejected with EInvalidRole rather than switched
          // to customer.
          if ((BObject.GetTotalSaveState() == EnumSaveState.INSERTED) || (((Account)BObject).IDRole == int.MinValue))
            (((Account)BObject)).AccountRole = Core.GetRole(EnumRole.CUSTOMER);
          else if (((Account)BObject).IDRole != (int)EnumRole.CUSTOMER)
            throw new EInvalidRole("Account already exists in another role " + ((Account)BObject).IDRole.ToString());
          return;
        case "volumediscount":
          // Only newly inserted discounts get their type set here. Existing ones keep the type
          // they already have, and the same holds for the three cases below.
          if (BObject.GetTotalSaveState() == EnumSaveState.INSERTED)
            ((Discount)BObject).DiscountType = (Int16)EnumDiscountType.VOLUME;
          return;
        case "actiondiscount":
          if (BObject.GetTotalSaveState() == EnumSaveState.INSERTED)
            ((Discount)BObject).DiscountType = (Int16)EnumDiscountType.ACTION;
          return;
        case "personaldiscount":
          if (BObject.GetTotalSaveState() == EnumSaveState.INSERTED)
            ((Discount)BObject).DiscountType = (Int16)EnumDiscountType.PERSONAL;
          return;
        case "specialdiscount":
          if (BObject.GetTotalSaveState() == EnumSaveState.INSERTED)
            ((Discount)BObject).DiscountType = (Int16)EnumDiscountType.SPECIAL;
          return;
      }
    }

  }
}
