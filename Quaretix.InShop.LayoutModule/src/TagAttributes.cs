/*
 * Holds the raw fields of a tag, keyed by IDTag. The ids and Priority start at Int32.MinValue,
 * while Name and Description start empty.
 */
using System;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.LayoutModule
{
  /// <summary>
  /// Atributy tridy Tag (automaticky generovane)
  /// </summary>
  public class TagAttributes : BaseAttributes {
    public int IDTag = Int32.MinValue;
    public string Name = String.Empty;
    public string Description = String.Empty;
    public int IDTagGroups = Int32.MinValue;
    public int Priority = Int32.MinValue;

    public override int GetPrimaryKey() { return  IDTag; }
    public override void SetPrimaryKey(int Value) { IDTag = Value; }
  }
}
