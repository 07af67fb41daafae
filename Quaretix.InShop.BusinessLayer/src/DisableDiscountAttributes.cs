/*
 * Holds one row that pairs two discount type IDs. IDRow is the primary key used by GetPrimaryKey
 * and SetPrimaryKey, and it starts at Int32.MinValue while both type IDs start at zero.
 */
using System;
using Quaretix.InShop.Misc;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer {
  public class DisableDiscountAttributes : BaseAttributes {
    public int IDRow = Int32.MinValue;
    public int IDDiscountType = 0;
    public int IDDisableDiscountType = 0;

    public DisableDiscountAttributes()
      : base() {
    }
    public override int GetPrimaryKey() {
      return IDRow;
    }
    public override void SetPrimaryKey(int Value) {
      IDRow = Value;
    }
  }
}
