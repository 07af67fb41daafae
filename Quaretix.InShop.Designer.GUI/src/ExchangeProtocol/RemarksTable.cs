/*
 * Keeps caption/value string pairs in insertion order; the Add overload wraps both strings in a
 * RemarkItem and allows repeated captions.
 */
using System.Collections.Generic;

namespace Quaretix.InShop.Designer.GUI.ExchangeProtocol {
  internal class RemarkItem {
    public string caption;
    public string value;

    public RemarkItem(string caption, string value) {
      this.caption = caption;
      this.value = value;
    }
  }

  internal class RemarksTable : List<RemarkItem> {
    public void Add(string caption, string value) {
      base.Add(new RemarkItem(caption, value));
    }
  }
}
