/*
 * A row control that binds one GlobalSettValue to a drop-down of user-field choices. UpdateGuiData
 * stores the value, refills the combo with every EnumUserFieldValues member, sets the label from
 * the key name and selects the matching item, all with events suppressed. When the user picks an
 * item, SetValue writes the enum name into the stored value, or null for NONE, and OnChange is
 * raised. The Format handler turns each member into localized display text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.GUI.Components;

namespace Quaretix.InShop.Designer.Modules.Settings.SettingsControls
{
	public partial class OrderedProductOwnFieldSetting : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Assigned by UpdateGuiData, read by SelectValueInCombo and written by SetValue.
		/// </summary>
		private GlobalSettValue	Value;
		/// <summary>
		/// True while UpdateGuiData changes the combo itself, so SelectedIndexChanged neither
		/// writes back nor raises OnChange.
		/// </summary>
		private bool	DisableEvents = false;

		public OrderedProductOwnFieldSetting()
		{
			InitializeComponent();
		}

		void UpdateComboBox()
		{
			// Replaces the string items from the designer with enum members, so SelectedItem can
			// be cast to EnumUserFieldValues in SetValue.
			cbValues.Items.Clear();
			foreach (EnumUserFieldValues item in Enum.GetValues(typeof(EnumUserFieldValues)))
				cbValues.Items.Add(item);
		}

		void SelectValueInCombo()
		{
			if (Value.Value != null)
			{
				// Upper-casing lets stored names match in any case. "Text1" becomes "TEXT1" and
				// selects TEXT1, while a name that is not a member, such as "UserText1", falls
				// back to NONE.
				string valueStr = Value.Value.ToString().ToUpper();

				if (Enum.IsDefined(typeof(EnumUserFieldValues), valueStr))
				{
					cbValues.SelectedItem = Enum.Parse(typeof(EnumUserFieldValues), valueStr);
				}
				else
					cbValues.SelectedItem = EnumUserFieldValues.NONE;
			}
			else
				cbValues.SelectedItem = EnumUserFieldValues.NONE;
		}

		public void UpdateGuiData(GlobalSettValue value)
		{
			DisableEvents = true;

			try
			{
				Value = value;
				UpdateComboBox();

				// Only the three userfield keys set the label; any other key leaves the current
				// label text.
				switch (value.KeyName.ToLower())
				{
					case ("userfield1") :
						label.Text = String.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(4368), "1");
						break;
					case ("userfield2") :
						label.Text = String.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(4368), "2");
						break;
					case ("userfield3") :
						label.Text = String.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(4368), "3");
						break;
				}

				SelectValueInCombo();
			}

			finally
			{
				// Re-enables events even if filling the combo or label throws.
				DisableEvents = false;
			}
		}

		/// <summary>
		/// SetValue stores the member names as text, so renaming a member changes which stored
		/// values SelectValueInCombo can find.
		/// </summary>
		enum EnumUserFieldValues
		{
			NONE,
			SUPPLIERNAME,
			MANUFACTURERNAME,
			TEXT1,
			TEXT2,
			TEXT3,
			TEXT4,
			TEXT5,
			NUMBER1,
			NUMBER2,
			NUMBER3,
			DELIVERYTIME,
			GUARANTEE,
		}

		private void cbValues_Format(object sender, ListControlConvertEventArgs e)
		{
			// Items that are not enum members keep their default text. Each of the 13 members has
			// a case, so none is shown by its raw name.
			if (e.ListItem is EnumUserFieldValues)
			{
				switch ((EnumUserFieldValues)e.ListItem)
				{
					case (EnumUserFieldValues.NONE) :
						e.Value = "- ";
						break;
					case (EnumUserFieldValues.MANUFACTURERNAME) :
						e.Value = InstanceInfo.Infrastructure.LanguageManager.GetString(357);
						break;
					case (EnumUserFieldValues.SUPPLIERNAME) :
						e.Value = InstanceInfo.Infrastructure.LanguageManager.GetString(335);
						break;
					case (EnumUserFieldValues.NUMBER1) :
						e.Value = String.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(2245), "1");
						break;
					case (EnumUserFieldValues.NUMBER2) :
						e.Value = String.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(2245), "2");
						break;
					case (EnumUserFieldValues.NUMBER3) :
						e.Value = String.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(2245), "3");
						break;
					case (EnumUserFieldValues.TEXT1) :
						e.Value = String.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(2244), "1");
						break;
					case (EnumUserFieldValues.TEXT2) :
						e.Value = String.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(2244), "2");
						break;
					case (EnumUserFieldValues.TEXT3) :
						e.Value = String.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(2244), "3");
						break;
					case (EnumUserFieldValues.TEXT4) :
						e.Value = String.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(2244), "4");
						break;
					case (EnumUserFieldValues.TEXT5) :
						e.Value = String.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(2244), "5");
						break;
					case (EnumUserFieldValues.DELIVERYTIME) :
						e.Value = InstanceInfo.Infrastructure.LanguageManager.GetString(4355);
						break;
					case (EnumUserFieldValues.GUARANTEE) :
						e.Value = InstanceInfo.Infrastructure.LanguageManager.GetString(4356);
						break;
				}
			}
		}


		private event EventHandler	m_OnChangeHandler;
		/// <summary>
		/// Uses the same compare-and-swap add and remove as DataChanged in OrderNumberBaseSettings.
		/// </summary>
		public event EventHandler OnChange
		{
			remove
			{
				EventHandler handler = m_OnChangeHandler;
				EventHandler comparand;
				do
				{
					comparand = handler;
					handler = System.Threading.Interlocked.CompareExchange(ref m_OnChangeHandler, (EventHandler)System.Delegate.Remove(comparand, value), comparand);
				} while (handler != comparand);
			}
			add
			{
				EventHandler handler = m_OnChangeHandler;
				EventHandler comparand;
				do
				{
					comparand = handler;
					handler = System.Threading.Interlocked.CompareExchange(ref m_OnChangeHandler, (EventHandler)System.Delegate.Combine(comparand, value), comparand);
				} while (handler != comparand);
			}
		}

		void SetValue()
		{
			// The null check runs first, so the cast never sees a missing selection. For example,
			// selecting TEXT2 stores "TEXT2", which SelectValueInCombo later parses back.
			if (cbValues.SelectedItem == null || (EnumUserFieldValues)cbValues.SelectedItem == EnumUserFieldValues.NONE)
				Value.Value = null;
			else
				Value.Value = cbValues.SelectedItem.ToString();
		}

		private void cbValues_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (DisableEvents)
				return;

			// The value is written before the handlers run, so OnChange subscribers already see
			// the new selection.
			SetValue();

			if (m_OnChangeHandler != null)
				m_OnChangeHandler(this, EventArgs.Empty);
		}
	}
}
