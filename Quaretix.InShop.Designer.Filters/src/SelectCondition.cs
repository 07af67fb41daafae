/*
 * Holds one data-selection condition: an ID, a search operator, a constraint and a value. The
 * IntSearchOperator, Constraint and Value setters raise PropertyChanged with an empty name, so a
 * bound GUI reacts to the change.
 */
using System.ComponentModel;

namespace Quaretix.InShop.Designer {
	/// <summary>
	/// Predstavuje jednu podminku vyberu dat pro katalog
	/// 
	/// gui muze odchytit udalost oznamujici zmenu hodnoty pro upresneni pouziti hodnot
	/// </summary>
	public class SelectCondition : INotifyPropertyChanged {
		int id;
		EnumSearchOperator searchOperator;
		Constraint constraint;
		object value;
		public int ID {
			get { return id; }
			set { id = value; }
		}

		/// <summary>
		/// Unlike IntSearchOperator, this setter raises no PropertyChanged.
		/// </summary>
		public EnumSearchOperator SearchOperator {
			get { return searchOperator; }
			set { searchOperator = value; }
		}

		//provizorni metoda - int zpusobil mark comboboxu problemy
		public int IntSearchOperator {
			// The int is cast to the enum with no range check, so out-of-range numbers are stored
			// as they are.
			get { return (int)searchOperator; }
			set {
				searchOperator = (EnumSearchOperator)value;
				setAsChange();
			}
		}

		public Constraint Constraint {
			get {
				return constraint;
			}
			set {
				constraint = value;
				setAsChange();
			}
		}

		private void setAsChange() {
			// An empty property name signals that all properties may have changed.
			NotifyPropertyChanged(string.Empty);
		}

		public object Value {
			get {
				return value;

			}
			set {
				// A double equal to int.MinValue, such as -2147483648.0, is stored as null.
				if (value is double && (double)value == int.MinValue)
				    this.value = null;
				else
				    this.value = value;
				setAsChange();
			}
		}

		public object ValueAsString {
			get {
				return value == null ? null : value.ToString();
			}
			set {
				// Stores the object directly, with no null mapping and no change notification.
				this.value = value;
			}

		}

		/// <summary>
		/// Copies the fields directly, so the target raises no PropertyChanged, and both objects
		/// share the same constraint reference.
		/// </summary>
		public void CopyTo(SelectCondition target) {
			target.searchOperator = searchOperator;
            target.value = value;
            target.id = id;
			target.constraint = constraint;
		}

		#region INotifyPropertyChanged Members
		public event PropertyChangedEventHandler PropertyChanged;

		private void NotifyPropertyChanged(string info) {
			if (PropertyChanged != null) {
				PropertyChanged(this, new PropertyChangedEventArgs(info));
			}
		}
		#endregion
	}
}
