using System.Collections.Generic;

using Quaretix.InShop.Utils;
using Quaretix.InShop.DataConnectors.Configurations;

namespace Quaretix.InShop.MoneyConnectors
{
  /// <summary>
  /// Zadefinuje chování pro nastavení konektoru pro práci s Money Envidence.
  /// </summary>
  public class MoneyPreferenceWraper : PreferenceWraper
  {
    public MoneyPreferenceWraper(List<Preference> preferenceCollection)
      : base(preferenceCollection)
    { }

    public string OrderDescription
    {
      get
      {
        return GetSavePreference("OrderDescription").Value;
      }
      set
      {
        SavePreference("OrderDescription", value);
      }
    }


    public bool SetDeliveryAddressInOrder
    {
      get
      {
        // Defaults to false when the preference is missing or unreadable as a boolean.
        return GetAsBoolean("SetDeliveryAddressInOrder", false);
      }
      set
      {
        SavePreference("SetDeliveryAddressInOrder", value);
      }
    }

    /// <summary>
    /// Pokud je true bude se dodací adresa uvadet jako položka.
    /// </summary>
    public bool IsDeliveryAddressAsItem
    {
      get
      {
        // Defaults to false, so the delivery address is not added as an order item unless set.
        return GetAsBoolean("IsDeliveryAddressAsItem", false);
      }
      set
      {
        SavePreference("IsDeliveryAddressAsItem", value);
      }
    }

    /// <summary>
    /// Popis položky nesející s doručovací adresou. Lze uvést znak #  pro závorky. Tedy např.: "Dodací adresa: #doba dodání#"
    /// </summary>
    public string DeliveryAddressItemDescription
    {
      get
      {
        return GetSavePreference("DeliveryAddressItemDescription").Value;
      }
      set
      {
        SavePreference("DeliveryAddressItemDescription", value);
      }
    }

    public string DefaultMoneyPriceList
    {
      get
      {
        return GetSavePreference("DefaultMoneyPriceList").Value;
      }
      set
      {
        SavePreference("DefaultMoneyPriceList", value);
      }
    }
    public LevelOrdering  LevelsOrdering
    {
      get
      {
        // With no saved value this returns whatever GetAsEnum yields for a missing key; the enum's
        // zero member is None.
        return GetAsEnum<LevelOrdering>("LevelsOrdering");
      }
      set
      {
        SavePreference("LevelsOrdering", value);
      }
    }

    public bool UseRealStateStockStage
    {
      get
      {
        return GetAsBoolean("UseRealStateStockStage", false);
      }
      set
      {
        SavePreference("UseRealStateStockStage", value);
      }
    }

    public bool UseDiscountAsAction
    {
      get { return GetAsBoolean("UseDiscountAsAction", false); }
      set { SavePreference("UseDiscountAsAction", value); }
    }

    public bool UseTreeAsDepartment
    {
      get { return GetAsBoolean("UseTreeAsDepartment", false); }
      set { SavePreference("UseTreeAsDepartment", value); }
    }

    public bool UseCatNumfromPLU
    {
      get
      {
        // Off by default; CustomerMoneyCategory names the column used when it is on.
        return GetAsBoolean("UseCatNumfromPLU", false);
      }
      set
      {
        SavePreference("UseCatNumfromPLU", value);
      }
    }
    /// <summary>
    /// Pro generovani PLU doporucena hodnota v Money je "CIS_KAT"
    /// </summary>
    public string CustomerMoneyCategory
    {
      get
      {
        return GetSavePreference("CustomerMoneyCategory").Value;
      }
      set
      {
        SavePreference("CustomerMoneyCategory", value);
      }
    }
    /// <summary>
    /// Defaultní je hodnota 1 = skladem.
    /// </summary>
    public int ProductTypeForMoneySet
    {
      get
      {
        // Falls back to 1 when nothing is saved, the value described above as in stock.
        return GetAsInteger("ProductTypeForMoneySet", 1);

      }
      set
      {
        SavePreference("ProductTypeForMoneySet", value);
      }
    }
    /// <summary>
    /// Defaultní je hodnota 1 = skladem. Pokud se jedná o Sady bude ptaci ProductTypeForMoneySet
    /// </summary>
    public int ProductTypeForMoneyProduct
    {
      get
      {
        // Same default of 1 as for sets; the summary says sets use ProductTypeForMoneySet instead.
        return GetAsInteger("ProductTypeForMoneyProduct",1);

      }
      set
      {
        SavePreference("ProductTypeForMoneyProduct", value);
      }
    }
    /// <summary>
    /// Pokud je true, budou se sady položkami v objednávce, pokud false, bude se uvádět jen sada/zbozi.
    /// </summary>
    public bool ItemsInSetAsItemsInOrder
    {
      get
      {
        // False by default, so a set appears as a single order line unless this is switched on.
        return GetAsBoolean("ItemsInSetAsItemsInOrder", false);
      }
      set
      {
        SavePreference("ItemsInSetAsItemsInOrder", value);
      }
    }

    public int DefaultAmountInStore
    {
      get
      {
        // With no saved value the default stock amount is zero.
        return GetAsInteger("DefaultAmountInStore", 0);
      }
      set
      {
        SavePreference("DefaultAmountInStore", value);
      }
    }

    public int OrderDescriptionFrom
    {
      get
      {
        // Defaults to 0 when the preference has never been saved.
        return GetAsInteger("OrderDescriptionFrom",0);
      }
      set
      {
        SavePreference("OrderDescriptionFrom", value);
      }
    }
  }

  /// <summary>
  /// None is explicitly zero and the others follow as 1 and 2, so saved numeric values depend on
  /// this member order.
  /// </summary>
  public enum LevelOrdering
  {
    None  = 0,
    ByName,
    ByDescript   
  }


}
