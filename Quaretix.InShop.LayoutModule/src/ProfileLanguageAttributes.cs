/*
 * Holds the raw fields of a profile-language row, keyed by RowID. Ids start at Int32.MinValue as
 * the unset marker, IsDefault starts at false, and FlagImage starts empty.
 */
using System;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.LayoutModule
{
  /// <summary>
  /// Atributy tridy ProfileLanguage (automaticky generovane)
  /// </summary>
  public class ProfileLanguageAttributes : BaseAttributes {
    public int RowID = Int32.MinValue;
    public Boolean IsDefault = false;
    public int IDProfile = Int32.MinValue;
    public int IDLanguage = Int32.MinValue;
    public int IDFlagImage = Int32.MinValue;
    public string FlagImage = String.Empty;


    public override int GetPrimaryKey() { return  RowID; }
    public override void SetPrimaryKey(int Value) { RowID = Value; }
  }
}
