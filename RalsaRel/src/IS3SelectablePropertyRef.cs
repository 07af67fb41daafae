/*
 * Turns columns of the conversion's current row into output strings for a selectable property.
 * Every method reports through ignored whether its result should be skipped. The class keeps no
 * state of its own, so results depend on the row that is current when each method is called.
 */
using System;
using System.Data.OleDb;

namespace RalsaRel {
	public class IS3SelectablePropertyRef : CsvTransformObject {
		public IS3SelectablePropertyRef(Conversions_Base conversion) : base(conversion) { }

		/// <summary>Obtiene las posibles combinaciones de valores, si aplica</summary>
		public string GetPossibleValues(String sourceField, String targetField, object value, System.Type targetType, out bool ignored) {
			// Pipe separators become semicolons, so "a|b" gives "a;b".
			ignored = false; return Conversion.ActualRow["ComboValues"].Replace("|", ";");
		}	// function

		/// <summary>Obtiene parámetros adicionales</summary>
		public string GetParamValue(String sourceField, String targetField, object value, System.Type targetType, out bool ignored) {
			ignored = false;
			switch (Conversion.ActualRow["ViewType"]) {
				// A DefaultOn of exactly "1" gives "True"; any other value gives "False".
				case "check": return Conversion.ActualRow["DefaultOn"] == "1" ? Boolean.TrueString : Boolean.FalseString;
				case "textbox": return Conversion.ActualRow["SelectedValue"];
				default: ignored = true; return "";
			}
		}	// function

		/// <summary>Obtiene el valor de la propiedad por defecto, si aplica</summary>
		public string GetDefaultPropertyTextValue(String sourceField, String targetField, object value, System.Type targetType, out bool ignored) {
			ignored = false;
			switch (Conversion.ActualRow["ViewType"]) {
				case "check":
				case "textbox":
					// GetParamValue returns the value for check and textbox views, so this method
					// marks them ignored.
					ignored = true; return "";
				default:
					String val = Conversion.ActualRow["SelectedValue"];
					if (String.IsNullOrEmpty(val)) { ignored = true; return ""; }
					// A DefName of "Color" with a SelectedValue of "Red" gives "color_red".
					return String.Format("{0}_{1}", Conversion.ActualRow["DefName"], val).ToLower();
			}
		}	// function
	}	// class
}	// namespace
