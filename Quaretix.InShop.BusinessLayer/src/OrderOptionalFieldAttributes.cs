/*
 * Plain field holder for an order's optional name/value field. IDOrderOptionalField is the primary
 * key, and both ID fields start at int.MinValue while the strings start empty.
 */
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer {
  public class OrderOptionalFieldAttributes : BaseAttributes {
    public int IDOrderOptionalField = int.MinValue;
    public string Name = string.Empty;
    public string Value = string.Empty;
    public int IDOrder = int.MinValue;

    public OrderOptionalFieldAttributes()
      : base() {
    }

    public override int GetPrimaryKey() {
      return IDOrderOptionalField;
    }

    public override void SetPrimaryKey(int Value) {
      IDOrderOptionalField = Value;
    }
  }
}
