/*
 * Column storage for a rights-holder-to-discount link row. IDRow is the primary key.
 */
using System;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.MicroCore.Catalogue;
using Quaretix.InShop.BusinessLayer;

public class DiscountForRightsHolderAttributes : BaseAttributes {
  // User func -------------------------------------------------------------------//
  public override void SetPrimaryKey(int Value) {
    IDRow = Value;
  }

  public override int GetPrimaryKey() {
    return IDRow;
  }
  // User func -------------------------------------------------------------------//
  public int IDRow = Int32.MinValue;
  /// <summary>
  /// Int32.MinValue marks a key not yet set.
  /// </summary>
  public int IDRightsHolder = Int32.MinValue;
  public int IDDiscount = Int32.MinValue;
}
