/*
 * A WinForms user control that edits one bound Address in place. SetAddress stores the object and
 * copies its values into the labeled edits. From then on, each edit's TextChanged handler except
 * the country one writes the new text straight back into that same object and raises DataChanged.
 * GetAddress returns the same reference, so callers see edits without any save step. A flag holds
 * DataChanged back while SetAddress fills the fields. The country is picked from a codebook dialog
 * rather than typed, and on Load the labels are replaced with localized strings.
 */
#region using...
using System;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.GUI.Components;
using System.Resources;
#endregion

namespace Quaretix.InShop.Designer.Modules.Orders
{
	/// <summary>
	/// Adresa.
	/// </summary>
	public partial class OrderAddressEditControl : System.Windows.Forms.UserControl
	{
		#region class data
		/// <summary>
		/// The address under edit, shared with the caller rather than copied here. While it is
		/// null, every TextChanged handler and the country button do nothing, so typing into the
		/// fields has no effect.
		/// </summary>
		private Address editAddress = null;
		#endregion
		#region events
		/// <summary>
		/// Udalost vyvolana pri zmene dat.
		/// </summary>
		public event EventHandler<EventArgs> DataChanged = null;

		/// <summary>
		/// Povoleni/zakazani volani eventu DataChanged
		/// </summary>
		bool isDataChangedEventEnable = true;
		#endregion

		#region Constructors
		/// <summary>
		/// Konstruktor tridy OrderAddressEditControl.
		/// </summary>
		public OrderAddressEditControl()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		#endregion

		#region public functions
		/// <summary>
		/// Vrati adresu.
		/// </summary>
		/// <returns></returns>
		public Address GetAddress()
		{
			// Returns the same instance passed to SetAddress, already carrying any edits made in
			// the fields, or null if none is bound.
			return this.editAddress;
		}

		/// <summary>
		/// Nastavi adresu.
		/// </summary>
		/// <param name="address"></param>
		public void SetAddress(Address address)
		{
			// The address is stored before the fields are filled, so the TextChanged handlers
			// fired by these assignments already write into it; only the DataChanged notification
			// is held back by the flag set next.
			this.editAddress = address;
			this.isDataChangedEventEnable = false;
			// A null address empties all seventeen fields, and with editAddress null the handlers
			// skip both the write-back and DataChanged.
			if (address == null)
			{
				avleContactCompanyName.Text = null;
				avleContactIc.Text = null;
				avleContactDic.Text = null;
				avleContactTitle.Text = null;
				avleContactFirstName.Text = null;
				avleContactSurname.Text = null;
				avleContactTitleAfter.Text = null;
				avleContactStreet.Text = null;
				avleContactCo.Text = null;
				avleContactCp.Text = null;
				avleContactCity.Text = null;
				avleContactZip.Text = null;
				avleContactCountry.Text = null;
				avleContactState.Text = null;
				avleContactEmail.Text = null;
				avleContactPhone.Text = null;
				avleContactFax.Text = null;
			}
			else
			{
				avleContactCompanyName.Text = address.FirmName;
				avleContactIc.Text = address.CompanyID;
				avleContactDic.Text = address.TaxID;
				avleContactTitle.Text = address.PreAcademic;
				avleContactFirstName.Text = address.FirstName;
				avleContactSurname.Text = address.Surname;
				avleContactTitleAfter.Text = address.PostAcademic;
				avleContactStreet.Text = address.Street;
				avleContactCo.Text = address.StreetNo;
				avleContactCp.Text = address.StreetNo2;
				avleContactCity.Text = address.City;
				avleContactZip.Text = address.ZipCode;
				// The country box shows the country's default-language name and stays empty when
				// either the country or its language attributes are missing.
				if (address.Country != null && address.Country.DefaultLangAttrs != null)
					avleContactCountry.Text = address.Country.DefaultLangAttrs.Name;
				else
					avleContactCountry.Text = null;
				avleContactState.Text = address.State;
				avleContactEmail.Text = address.Email;
				avleContactPhone.Text = address.Phone;
				avleContactFax.Text = address.Fax;
			}
			// Restoring the flag re-enables DataChanged for later user edits; without this step
			// the control would never report a change again.
			this.isDataChangedEventEnable = true;
		}
		#endregion

		#region protected functions
		/// <summary>
		/// Vyvolani udalosti DataChanged.
		/// </summary>
		/// <param name="e"></param>
		protected void OnDataChanged(EventArgs e)
		{
			// Drops the event while SetAddress is filling the fields; the null check covers the
			// case where nothing has subscribed.
			if (!this.isDataChangedEventEnable) return;
			if (this.DataChanged != null)
				this.DataChanged(this, e);
		}
		#endregion

		#region private void functions
		private void OrderAddressEditControl_Load(object sender, EventArgs e)
		{
			// Without the language manager the labels keep their designer texts. Only these
			// fourteen labels are localized, so the e-mail, phone and fax labels always keep
			// theirs.
			if (InstanceInfo.Infrastructure == null || InstanceInfo.Infrastructure.LanguageManager == null)
				return;
			avleContactCompanyName.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(1382);
			avleContactIc.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(2573);
			avleContactDic.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(2574);
			avleContactTitle.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(1383);
			avleContactFirstName.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(1384);
			avleContactSurname.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(1385);
			avleContactTitleAfter.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(1386);
			avleContactStreet.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(1387);
			avleContactCo.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(1388);
			avleContactCp.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(1389);
			avleContactCity.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(1390);
			avleContactZip.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(1391);
			avleContactCountry.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(1392);
			avleContactState.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(1393);
		}

		/// <summary>
		/// Naplneni textoveho pole zaznamem z ciselniku.
		/// </summary>
		private void btnContactCountry_Click(object sender, EventArgs e)
		{
			// The selection dialog returns the chosen codebook records. Anything other than
			// exactly one selection, or having no bound address, leaves the country untouched.
			System.Collections.Generic.List<InShop.BusinessLayer.BaseBusinessObject> selectedObjects = CodebookHelper.ShowCodebookForSelection(false, new CountriesCodebook(), InstanceInfo.Infrastructure, InstanceInfo.Invoker);
			if (selectedObjects.Count == 1 && this.editAddress != null)
			{
				this.editAddress.Country = (InShop.BusinessLayer.Country)selectedObjects[0];
				// Writing to the read-only box raises avleContactCountry_TextChanged, which is how
				// this choice reaches DataChanged. This line shows the country's TextID, not the
				// name that SetAddress shows.
				this.avleContactCountry.Text = this.editAddress.Country.ISObject.TextID;
			}
		}
		#region TextBox : Changed
		
		/// <summary>
		/// Every handler that follows uses one pattern: with an address bound, copy the sender's
		/// text into the matching Address property, then raise DataChanged, which OnDataChanged
		/// suppresses during SetAddress.
		/// </summary>
		private void avleContactCompanyName_TextChanged(object sender, EventArgs e)
		{
			if (this.editAddress != null)
			{
				this.editAddress.FirmName = ((System.Windows.Forms.TextBox)sender).Text;
				OnDataChanged(new EventArgs());
			}
		}

		private void avleContactIc_TextChanged(object sender, EventArgs e)
		{
			if (this.editAddress != null)
			{
				this.editAddress.CompanyID = ((System.Windows.Forms.TextBox)sender).Text;
				OnDataChanged(new EventArgs());
			}
		}

		private void avleContactDic_TextChanged(object sender, EventArgs e)
		{
			if (this.editAddress != null)
			{
				this.editAddress.TaxID = ((System.Windows.Forms.TextBox)sender).Text;
				OnDataChanged(new EventArgs());
			}
		}

		private void avleContactTitle_TextChanged(object sender, EventArgs e)
		{
			if (this.editAddress != null)
			{
				this.editAddress.PreAcademic = ((System.Windows.Forms.TextBox)sender).Text;
				OnDataChanged(new EventArgs());
			}
		}

		private void avleContactFirstName_TextChanged(object sender, EventArgs e)
		{
			if (this.editAddress != null)
			{
				this.editAddress.FirstName = ((System.Windows.Forms.TextBox)sender).Text;
				OnDataChanged(new EventArgs());
			}
		}

		private void avleContactSurname_TextChanged(object sender, EventArgs e)
		{
			if (this.editAddress != null)
			{
				this.editAddress.Surname = ((System.Windows.Forms.TextBox)sender).Text;
				OnDataChanged(new EventArgs());
			}
		}

		private void avleContactTitleAfter_TextChanged(object sender, EventArgs e)
		{
			if (this.editAddress != null)
			{
				this.editAddress.PostAcademic = ((System.Windows.Forms.TextBox)sender).Text;
				OnDataChanged(new EventArgs());
			}
		}

		private void avleContactStreet_TextChanged(object sender, EventArgs e)
		{
			if (this.editAddress != null)
			{
				this.editAddress.Street = ((System.Windows.Forms.TextBox)sender).Text;
				OnDataChanged(new EventArgs());
			}
		}

		private void avleContactCo_TextChanged(object sender, EventArgs e)
		{
			if (this.editAddress != null)
			{
				this.editAddress.StreetNo = ((System.Windows.Forms.TextBox)sender).Text;
				OnDataChanged(new EventArgs());
			}
		}

		private void avleContactCp_TextChanged(object sender, EventArgs e)
		{
			if (this.editAddress != null)
			{
				this.editAddress.StreetNo2 = ((System.Windows.Forms.TextBox)sender).Text;
				OnDataChanged(new EventArgs());
			}
		}

		private void avleContactCity_TextChanged(object sender, EventArgs e)
		{
			if (this.editAddress != null)
			{
				this.editAddress.City = ((System.Windows.Forms.TextBox)sender).Text;
				OnDataChanged(new EventArgs());
			}
		}

		private void avleContactZip_TextChanged(object sender, EventArgs e)
		{
			if (this.editAddress != null)
			{
				this.editAddress.ZipCode = ((System.Windows.Forms.TextBox)sender).Text;
				OnDataChanged(new EventArgs());
			}
		}

		private void avleContactState_TextChanged(object sender, EventArgs e)
		{
			if (this.editAddress != null)
			{
				this.editAddress.State = ((System.Windows.Forms.TextBox)sender).Text;
				OnDataChanged(new EventArgs());
			}
		}

		/// <summary>
		/// This handler only reports the change. The country itself is stored by
		/// btnContactCountry_Click, because the box is read-only and its text is a display string,
		/// not the Country object.
		/// </summary>
		private void avleContactCountry_TextChanged(object sender, EventArgs e)
		{
			if (this.editAddress != null)
				OnDataChanged(new EventArgs());
		}

		private void avleContactEmail_TextChanged(object sender, EventArgs e)
		{
			if (this.editAddress != null)
			{
				this.editAddress.Email = ((System.Windows.Forms.TextBox)sender).Text;
				OnDataChanged(new EventArgs());
			}
		}

		private void avleContactPhone_TextChanged(object sender, EventArgs e)
		{
			if (this.editAddress != null)
			{
				this.editAddress.Phone = ((System.Windows.Forms.TextBox)sender).Text;
				OnDataChanged(new EventArgs());
			}
		}

		private void avleContactFax_TextChanged(object sender, EventArgs e)
		{
			if (this.editAddress != null)
			{
				this.editAddress.Fax = ((System.Windows.Forms.TextBox)sender).Text;
				OnDataChanged(new EventArgs());
			}
		}
		#endregion
		#endregion
	}
}
