using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules;
using System;

namespace Quaretix.InShop.Designer.SettingControls {
	/// <summary>
	/// rozhrani pro objekty nastavujici hodnotu fitru
	/// </summary>
	public interface IConditionSettingControlInterface {
        event EventHandler OnDataChanged;
		//hodnota podminky
		object Value { set; get; }

		/// <summary>
		/// Write-only; the envelope sets it right after creating each editor.
		/// </summary>
		DesignerInfrastructure Infrastructure { set; }

		Control Control { get; }

        string Suffix { get; set; }
	}
}
