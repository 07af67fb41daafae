/*
 * Edits the user fields of a catalog object: five texts stored on a language-attributes object,
 * plus three numbers and three dates stored on the object itself. All of them are read and written
 * by property name through reflection, so any class with matching property names works. The host
 * calls LoadData and RefreshLangData to fill the controls, listens to OnDataChanged and
 * OnLangAttrsChanged for user edits, and later calls UpdateObject or UpdateLangAttrs to copy the
 * values back. Writes go only to the same object reference that was last loaded. A shared loading
 * flag keeps programmatic filling from raising the change events.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Modules;

namespace Quaretix.InShop.Designer.Codebooks
{
	/// <summary>
	/// Záložka vlastních polí položky katalogu (kategorie, výrobek): Text1..Text5 jazykové mutace,
	/// Number1..Number3 a Date1..Date3 samotného objektu. Obě třídy objektů mají pole pod stejnými
	/// jmény, proto se čtou a zapisují podle jména vlastnosti.
	/// </summary>
	public class OwnFields : UserControl
	{
		private const int TEXT_COUNT = 5;
		private const int NUMBER_COUNT = 3;
		private const int DATE_COUNT = 3;

		private TableLayoutPanel tlpFields;
		private TextBox[] tbTexts = new TextBox[TEXT_COUNT];
		private TextBox[] tbNumbers = new TextBox[NUMBER_COUNT];
		private NullableDateTimePicker[] dtpDates = new NullableDateTimePicker[DATE_COUNT];
		/// <summary>
		/// One label per row, indexed by row number: rows 0 to 4 hold texts, 5 to 7 numbers and 8
		/// to 10 dates, in the order the constructor adds them.
		/// </summary>
		private Label[] labels = new Label[TEXT_COUNT + NUMBER_COUNT + DATE_COUNT];

		private DesignerInfrastructure infrastructure;
		// objekt a jazyková mutace, jejichž hodnoty jsou právě zobrazeny
		private ISObjectBase loadedItem;
		/// <summary>
		/// Held as object because only its Text1..Text5 properties are used, and those are looked
		/// up by name.
		/// </summary>
		private object langAttrs;
		// při plnění polí z dat se změny nehlásí
		private bool loading;

		/// <summary>
		/// Změnila se hodnota pole objektu (číslo, datum).
		/// </summary>
		public event EventHandler OnDataChanged;

		/// <summary>
		/// Změnil se text jazykové mutace.
		/// </summary>
		public event EventHandler OnLangAttrsChanged;

		public OwnFields()
		{
			tlpFields = new TableLayoutPanel();
			tlpFields.Dock = DockStyle.Fill;
			tlpFields.AutoScroll = true;
			tlpFields.ColumnCount = 2;
			tlpFields.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 120F));
			tlpFields.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			// One more than the eleven field rows, so RowCount is 12.
			tlpFields.RowCount = labels.Length + 1;

			int row = 0;
			for (int i = 0; i < TEXT_COUNT; i++)
			{
				tbTexts[i] = new TextBox();
				tbTexts[i].Name = "tbText" + (i + 1);
				tbTexts[i].TextChanged += new EventHandler(langAttrsField_Changed);
				addRow(row++, tbTexts[i]);
			}
			for (int i = 0; i < NUMBER_COUNT; i++)
			{
				tbNumbers[i] = new TextBox();
				tbNumbers[i].Name = "tbNumber" + (i + 1);
				tbNumbers[i].TextChanged += new EventHandler(objectField_Changed);
				addRow(row++, tbNumbers[i]);
			}
			for (int i = 0; i < DATE_COUNT; i++)
			{
				dtpDates[i] = new NullableDateTimePicker();
				dtpDates[i].Name = "dtpDate" + (i + 1);
				dtpDates[i].Format = DateTimePickerFormat.Short;
				// Dates start at the database null value so that a picker which has not been
				// loaded shows no date.
				dtpDates[i].Value = DBEngine.DATETIME_NULL_VALUE;
				dtpDates[i].ValueChanged += new EventHandler(objectField_Changed);
				addRow(row++, dtpDates[i]);
			}

			this.Controls.Add(tlpFields);
			this.Padding = new Padding(3);
		}

		/// <summary>
		/// The label goes into column 0 and the field into column 1 of the same row; the row index
		/// also serves as the index into labels.
		/// </summary>
		private void addRow(int row, Control field)
		{
			labels[row] = new Label();
			labels[row].AutoSize = true;
			labels[row].Anchor = AnchorStyles.Left;
			field.Width = 300;
			tlpFields.RowStyles.Add(new RowStyle(SizeType.AutoSize));
			tlpFields.Controls.Add(labels[row], 0, row);
			tlpFields.Controls.Add(field, 1, row);
		}

		public DesignerInfrastructure Infrastructure
		{
			get { return infrastructure; }
			set
			{
				infrastructure = value;
				// With no infrastructure the labels keep their old text. The loops below must walk
				// the rows in the constructor's order, so row 5 gets the number format with 1.
				if (infrastructure == null)
					return;
				// Text {0}, Číslo {0}, Datum {0}
				int row = 0;
				for (int i = 0; i < TEXT_COUNT; i++)
					labels[row++].Text = string.Format(infrastructure.LanguageManager.GetString(2244), i + 1);
				for (int i = 0; i < NUMBER_COUNT; i++)
					labels[row++].Text = string.Format(infrastructure.LanguageManager.GetString(2245), i + 1);
				for (int i = 0; i < DATE_COUNT; i++)
					labels[row++].Text = string.Format(infrastructure.LanguageManager.GetString("OwnFields.Date"), i + 1);
			}
		}

		private void langAttrsField_Changed(object sender, EventArgs e)
		{
			// Nothing is raised while loading is set, so filling the fields from data is not
			// reported as a user edit.
			if (!loading && OnLangAttrsChanged != null)
				OnLangAttrsChanged(this, EventArgs.Empty);
		}

		private void objectField_Changed(object sender, EventArgs e)
		{
			if (!loading && OnDataChanged != null)
				OnDataChanged(this, EventArgs.Empty);
		}

		#region Object fields

		/// <summary>
		/// Zobrazí čísla a data objektu.
		/// </summary>
		public void LoadData(ISObjectBase item)
		{
			loadedItem = item;
			loading = true;
			try
			{
				for (int i = 0; i < NUMBER_COUNT; i++)
				{
					object value = getValue(item, "Number" + (i + 1));
					// The value must be a double. The currency null value and a missing property
					// both show as an empty box, and a missing property also disables the box.
					tbNumbers[i].Text = value == null || (double)value == DBEngine.CURRENCY_NULL_VALUE ? String.Empty : ((double)value).ToString(CultureInfo.CurrentCulture);
					tbNumbers[i].Enabled = value != null;
				}
				for (int i = 0; i < DATE_COUNT; i++)
				{
					object value = getValue(item, "Date" + (i + 1));
					// A missing Date property shows the null date and disables the picker; an
					// existing value must be a DateTime.
					dtpDates[i].Value = value == null ? DBEngine.DATETIME_NULL_VALUE : (DateTime)value;
					dtpDates[i].Enabled = value != null;
				}
			}
			finally
			{
				// Reset in finally so that an exception while filling does not leave the change
				// events suppressed.
				loading = false;
			}
		}

		/// <summary>
		/// Zapíše čísla a data do zobrazeného objektu. Prázdné číslo je hodnota NULL; text, který není číslem, hodnotu nemění.
		/// </summary>
		public void UpdateObject(ISObjectBase item)
		{
			// An object other than the one last loaded is ignored, so the values on screen cannot
			// be written into another item.
			if (item == null || item != loadedItem)
				return;
			for (int i = 0; i < NUMBER_COUNT; i++)
			{
				double number;
				// Example: "  " stores the currency null value, "1,5" under a culture with a
				// decimal comma stores 1.5, and "abc" leaves the property unchanged.
				// NumberStyles.Float does not accept thousands separators, so "1 000" also leaves
				// it unchanged.
				if (tbNumbers[i].Text.Trim().Length == 0)
					setValue(item, "Number" + (i + 1), DBEngine.CURRENCY_NULL_VALUE);
				else if (double.TryParse(tbNumbers[i].Text.Trim(), NumberStyles.Float, CultureInfo.CurrentCulture, out number))
					setValue(item, "Number" + (i + 1), number);
			}
			// Dates are always written, including the null date value when the picker is empty.
			for (int i = 0; i < DATE_COUNT; i++)
				setValue(item, "Date" + (i + 1), dtpDates[i].Value);
		}

		#endregion

		#region Language attributes

		/// <summary>
		/// Zobrazí texty jazykové mutace; tato mutace se pak plní metodou UpdateLangAttrs.
		/// </summary>
		public void RefreshLangData(object languageAttrs)
		{
			langAttrs = languageAttrs;
			loading = true;
			try
			{
				for (int i = 0; i < TEXT_COUNT; i++)
				{
					object value = getValue(languageAttrs, "Text" + (i + 1));
					tbTexts[i].Text = value == null ? String.Empty : (string)value;
					// A null mutation empties and disables all five boxes.
					tbTexts[i].Enabled = languageAttrs != null;
				}
			}
			finally
			{
				loading = false;
			}
		}

		/// <summary>
		/// Zapíše texty do naposledy zobrazené jazykové mutace (před přepnutím jazyka).
		/// </summary>
		public void UpdateLangAttrs()
		{
			UpdateLanguageAttributeValues(langAttrs);
		}

		/// <summary>
		/// Zapíše texty do dané jazykové mutace.
		/// </summary>
		public void UpdateLanguageAttributeValues(object languageAttrs)
		{
			// Only the mutation last passed to RefreshLangData is written; for any other mutation,
			// or for null, nothing changes.
			if (languageAttrs == null || languageAttrs != langAttrs)
				return;
			for (int i = 0; i < TEXT_COUNT; i++)
				setValue(languageAttrs, "Text" + (i + 1), tbTexts[i].Text);
		}

		#endregion

		private static object getValue(object item, string propertyName)
		{
			// Null stands for both a null item and a missing property, and callers treat either as
			// a field that does not exist.
			if (item == null)
				return null;
			PropertyInfo property = item.GetType().GetProperty(propertyName);
			return property == null ? null : property.GetValue(item, null);
		}

		private static void setValue(object item, string propertyName, object value)
		{
			PropertyInfo property = item.GetType().GetProperty(propertyName);
			// Missing or read-only properties are skipped, and an equal value is not set again.
			// The item must not be null, which both public callers check before calling.
			if (property != null && property.CanWrite && !object.Equals(property.GetValue(item, null), value))
				property.SetValue(item, value, null);
		}
	}
}
