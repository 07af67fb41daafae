/*
 * Picks and holds the value-editing control for a condition, based on its data type. The
 * constructor sets the constraint first, then builds the matching control and gives it the shared
 * infrastructure. A suffix set later is passed on to that control.
 */
using System;
using Quaretix.InShop.Designer.SettingControls.ValuesControls;
using Quaretix.InShop.Designer.Modules;

namespace Quaretix.InShop.Designer.SettingControls {
	public class ConditionSettingEnvelope {
		/// <summary>
		/// Passed to every control this envelope creates.
		/// </summary>
		DesignerInfrastructure infrastructure;
		//obalene ovladaci prvek
		IConditionSettingControlInterface control;
		string _suffix;

		//podminka kteoru provazuje
		Constraint constraint;

		//datovy typ podminky - zvolen z tabulek, ev. explicitne uveden
		Type dataType;

		public ConditionSettingEnvelope(Constraint constraint, Type dataType, DesignerInfrastructure Infrastructure) {
			infrastructure = Infrastructure;
			// Set before CreateControl, because CreateControl reads
			// this.Constraint.PossibleValues.
			Constraint = constraint;
            // With no constraint, the dataType argument is ignored, and a plain string control
            // with type string is used.
            if (constraint == null) {
                this.control = new StringValue();
                this.control.Infrastructure = Infrastructure;
				DataType = typeof(string);
            } else {
                CreateControl(constraint, dataType);
            }
		}

		private void CreateControl(Constraint constraint, Type dataType) {
			// An explicit dataType overrides the constraint's own type.
			if (dataType == null)
				dataType = constraint.DataType;
			if (dataType == typeof(string)) {
				// A string constraint with at least one possible value gets a StringValues control
				// bound to the constraint; with no possible values it gets a free-text
				// StringValue.
				if (this.Constraint.PossibleValues.Count > 0) {
					control = new StringValues();
					control.Infrastructure = infrastructure;
					(control as StringValues).Constraint = this.Constraint;
				} else {
					control = new StringValue();
					control.Infrastructure = infrastructure;
				}
			} else if (dataType == typeof(bool)) {
				control = new BooleanValue();
				control.Infrastructure = infrastructure;
			} else if (dataType == typeof(int)) {
				control = new IntegerValue();
				control.Infrastructure = infrastructure;
			} else if (dataType == typeof(double)) {
				control = new DoubleValue();
				control.Infrastructure = infrastructure;
			} else if (dataType == typeof(DateTime)) {
				control = new DateTimeValue();
				control.Infrastructure = infrastructure;
			}
			// For a type other than string, bool, int, double or DateTime, no control is created,
			// but DataType is still set.
			DataType = dataType;
		}

		/// <summary>
		/// existujici control odpovedny za nastaveni hodnoty
		/// </summary>
		public IConditionSettingControlInterface Control {
			get { return control; }
			private set { control = value; }
		}

		/// <summary>
		/// existujici omezeni pro podminku - pro jednoduche vyhledavani
		/// </summary>
		public Constraint Constraint {
			get { return constraint; }
			private set { constraint = value; }
		}

		/// <summary>
		/// datovy typ podminky
		/// </summary>
		public Type DataType {
			get { return dataType; }
			set { dataType = value; }
		}

		public string Suffix {
            get {
                return _suffix;
            }
            set {
                _suffix = value;
                // A null check, because Control stays null for unmatched types.
                if (Control != null)
                    Control.Suffix = _suffix;
            }
        }
	}
}
