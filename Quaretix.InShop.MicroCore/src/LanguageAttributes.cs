/*
 * Serializable language record keyed by IDLanguage, holding a name, an associated currency ID and
 * a default flag, with IDs starting at Int32.MinValue.
 */
using System;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.MicroCore.Bases;
using Quaretix.InShop.MicroCore.Users;
using Quaretix.InShop.MicroCore.Catalogue.Prices;

/// <summary>
/// Binary serialization writes these public fields by name, so renaming them changes the serialized
/// form.
/// </summary>
[Serializable]
public class LanguageAttributes : ISObjectBaseAttributes {
	public int    IDLanguage       = Int32.MinValue;
	public string Name             = String.Empty;
	public int    IDCurrency       = Int32.MinValue;
	public bool   IsDefault        = false;

	// Constructor

	public LanguageAttributes() { }

	// Public methods

	public override int GetPrimaryKey() {
		return IDLanguage;
	}

	public override void SetPrimaryKey(int Value) {
		this.IDLanguage = Value;
	}
}
