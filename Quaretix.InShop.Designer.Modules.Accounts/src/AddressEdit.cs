/*
 * A WinForms user control for editing a person's titles, names, postal address, phone, cellphone,
 * fax, email and country. The constructor replaces label captions with localized strings and fills
 * the country combo box, but only when InstanceInfo.Infrastructure is set. Hosts work with the
 * values through properties that expose the inner controls themselves. Every text box feeds two
 * events: leaving a box trims its text and raises OnTextBoxLeave, and any edit raises
 * OnTextBoxTextChanged. A country change raises both, and the "..." button opens a countries
 * codebook, reloads the list and can select a newly returned country.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Codebooks;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Quaretix.InShop.Designer.Modules
{
    public partial class AddressEdit : UserControl
    {
        public AddressEdit()
        {
            this.InitializeComponent();

            // With no Infrastructure the labels keep their designer captions and the country list
            // stays empty, because LoadCountries and the language lookups both dereference
            // Infrastructure.
            if (InstanceInfo.Infrastructure != null)
            {
                // Each caption is looked up in LanguageManager by its numeric string ID.
                this.lblStreet.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(121);
                this.lblStreetNum.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(122);
                this.lblStreetNum2.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(123);
                this.lblCity.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(124);
                this.lblZipCode.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(125);
                this.lblState.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(126);
                this.lblCountry.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(127);

                this.lblEmail.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(144);
                this.lblPhone.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(145);
                this.lblCellphone.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(146);
                this.lblFax.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(147);

                this.lblFirstname.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(102);
                this.lblSurname.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(104);
                this.lblPreAcademicTitle.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(155);
                this.lblPostAcademicTitle.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(156);

                this.LoadCountries();
            }
        }

        /// <summary>
        /// These properties return the live controls, not their text, so callers read and write
        /// values directly and may attach their own handlers.
        /// </summary>
        public TextBox Street { get { return this.tbStreet; } }

        public TextBox StreetNumber { get { return this.tbStreetNum; } }

        public TextBox StreetNumber2 { get { return this.tbStreetNum2; } }

        public TextBox City { get { return this.tbCity; } }

        public TextBox ZipCode { get { return this.tbZipCode; } }

        public TextBox State { get { return this.tbState; } }

        public TextBox PreAcademicTitle { get { return this.tbPreAcademicTitle; } }

        public TextBox PostAcademicTitle { get { return this.tbPostAcademicTitle; } }

        public TextBox Firstname { get { return this.tbFirstname; } }

        public TextBox Surname { get { return this.tbSurname; } }

        public TextBox Phone { get { return this.tbPhone; } }

        public TextBox Cellphone { get { return this.tbCellphone; } }

        public TextBox Fax { get { return this.tbFax; } }

        public TextBox Email { get { return this.tbEmail; } }

        /// <summary>
        /// All fields and the country button sit inside pnlElements, so this single flag enables or
        /// disables them together.
        /// </summary>
        public Boolean ElementsPanelEnabled
        {
            set { this.pnlElements.Enabled = value; }
            get { return this.pnlElements.Enabled; }
        }

        public ComboBox Countries { get { return this.cbCountry; } }

        #region Local Events
        /// <summary>
        /// Shared Leave handler for every text box. When trimming changes the text (for example "
        /// Main St " becomes "Main St"), the assignment fires TextChanged, so OnTextBoxTextChanged
        /// is raised before OnTextBoxLeave. Both events report this control as sender, not the text
        /// box.
        /// </summary>
        private void TextBoxLeave(object sender, EventArgs e)
        {
            if (sender is TextBox) ((TextBox)sender).Text = ((TextBox)sender).Text.Trim();

            if (this.OnTextBoxLeave != null) this.OnTextBoxLeave(this, new EventArgs());
        }
        #endregion

        #region Local Methods
        /// <summary>
        /// Rebuilds the country list from the enabled countries, keeping the previous selection by
        /// country ID; if that country is no longer listed, or nothing was selected, the
        /// default country is chosen instead.
        /// </summary>
        private void LoadCountries()
        {
            // The selection is captured first because clearing the items resets it.
            int selectedIndex = this.cbCountry.SelectedIndex;
            Country selectedCountry = this.cbCountry.SelectedItem as Country;
            CountryCollection countries = InstanceInfo.Infrastructure.BusinessCore.GetEnabledCountries();

            this.cbCountry.BeginUpdate();
            try
            {
                this.cbCountry.Items.Clear();
                // Items are added unsorted and sorting is switched on afterwards, so the list is
                // sorted once instead of on every insert.
                this.cbCountry.Sorted = false;

                for (int i = 0; i <= countries.Count - 1; i++) this.cbCountry.Items.Add(countries[i]);

                this.cbCountry.Sorted = true;
            }
            finally
            {
                this.cbCountry.EndUpdate();

                // The previously selected country is looked up again by ID, since sorting may
                // have moved it to another position.
                if (selectedIndex > -1 && selectedCountry != null)
                    this.SetSelectedCountry(selectedCountry);
                // Reached when nothing was selected before or the old country's ID is missing from
                // the new list.
                if (this.cbCountry.SelectedIndex == -1)
                    this.SetDefaultCountry();
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Chooses the item whose IDCountry equals the price module's default country; if no item
        /// matches, the first item is selected. An empty list leaves the selection untouched.
        /// </summary>
        public void SetDefaultCountry()
        {
            if (cbCountry.Items.Count > 0)
            {
                int countryID = InstanceInfo.Infrastructure.BusinessCore.PriceModule.DefaultCountry.IDCountry;
                bool findCountry = false;
                for (int i = 0; i < cbCountry.Items.Count; i++)
                {
                    if ((this.cbCountry.Items[i] as Country).IDCountry == countryID)
                    {
                        findCountry = true;
                        this.cbCountry.SelectedItem = this.cbCountry.Items[i];
                        break;
                    }
                }

                if (!findCountry)
                    this.cbCountry.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Matches on IDCountry rather than on the object reference, so a Country obtained
        /// elsewhere, such as from the codebook, selects the equal list item. An ID not in the list
        /// leaves the current selection unchanged.
        /// </summary>
        public void SetSelectedCountry(Country country)
        {
            int selectedIndex = -1;

            for (int i = 0; i <= this.cbCountry.Items.Count - 1; i++)
            {
                if (((Country)this.cbCountry.Items[i]).IDCountry == country.IDCountry)
                {
                    selectedIndex = i;
                    break;
                }
            }

            if (selectedIndex > -1) this.cbCountry.SelectedIndex = selectedIndex;
        }
        #endregion
        #region Country handling

        /// <summary>
        /// Owner-draws each item as the bold text code in a left column at least 30 pixels wide,
        /// followed by the country's TextID. A negative index, as for an empty edit area, gets only
        /// a background.
        /// </summary>
        private void cbCountry_DrawItem(object sender, DrawItemEventArgs e)
        {
            const int widthBox = 30;
            int width = widthBox;
            if (e.Index >= 0)
            {
                string textCode = (((Country)this.cbCountry.Items[e.Index]).TextCode != String.Empty) ?
                    ((Country)this.cbCountry.Items[e.Index]).TextCode :
                    String.Empty;
                string name = ((Country)this.cbCountry.Items[e.Index]).ISObject.TextID;

                e.DrawBackground();

                // The gradient behind the code column is drawn only for enabled items that are
                // neither focused nor selected, so the highlight colour stays visible on the
                // chosen item.
                if (this.cbCountry.Enabled && (e.State & DrawItemState.Focus) != DrawItemState.Focus &&
                    (e.State & DrawItemState.Selected) != DrawItemState.Selected)
                {
                    LinearGradientBrush linGrBrush = new LinearGradientBrush(new Rectangle(0, 0, widthBox, e.Bounds.Height),
                       SystemColors.ControlLightLight, SystemColors.ControlLight, 0F);

                    e.Graphics.FillRectangle(linGrBrush, new Rectangle(e.Bounds.X, e.Bounds.Y, e.Bounds.X + widthBox, e.Bounds.Height));
                }

                Color itemColor;
                if (this.cbCountry.Enabled)
                {
                    itemColor = ((e.State & DrawItemState.Focus) != DrawItemState.Focus &&
                        (e.State & DrawItemState.Selected) != DrawItemState.Selected) ? SystemColors.ControlText : SystemColors.HighlightText;
                }
                else
                {
                    itemColor = SystemColors.GrayText;
                }

                using (Font font = new Font(this.cbCountry.Font, FontStyle.Bold))
                {
                    e.Graphics.DrawString(textCode, font, new SolidBrush(itemColor), e.Bounds.X, e.Bounds.Y + 1);
                    // Wider codes push the name to the right: a code measuring 42.6 pixels gives
                    // width 1 + 42 = 43, so the name starts at X + 46; a 20-pixel code keeps width
                    // 30 and the name starts at X + 33.
                    if (e.Graphics.MeasureString(textCode, font).Width > widthBox)
                        width = 1 + (int)e.Graphics.MeasureString(textCode, font).Width;
                }

                e.Graphics.DrawString(name, this.cbCountry.Font, new SolidBrush(itemColor), e.Bounds.X + width + 3, e.Bounds.Y + 1);

                e.DrawFocusRectangle();
            }
            else e.DrawBackground();

        }

        /// <summary>
        /// A country change is reported through both events, so hosts handle it like a field that
        /// was edited and then left.
        /// </summary>
        private void cbCountry_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.OnTextBoxLeave != null) this.OnTextBoxLeave(this, new EventArgs());
            if (this.OnTextBoxTextChanged != null) this.OnTextBoxTextChanged(this, new EventArgs());
        }

        #endregion

        /// <summary>
        /// Despite its name, this handler is wired to the TextChanged event of every text box.
        /// </summary>
        private void tbPreAcademicTitle_TextChanged(object sender, EventArgs e)
        {
            if (this.OnTextBoxTextChanged != null) this.OnTextBoxTextChanged(this, new EventArgs());
        }

        private void btnCountries_Click(object sender, EventArgs e)
        {
            List<BaseBusinessObject> objectsAdded = CodebookHelper.ShowCodebookForSelection
                (false, new CountriesCodebook(),
                    InstanceInfo.Infrastructure, InstanceInfo.Invoker);
            // Reloading shows countries added or enabled in the codebook while keeping the earlier
            // selection when it is still listed. Afterwards, if exactly one object came back from
            // the codebook, that country is selected.
            this.LoadCountries();

            if (objectsAdded.Count == 1) this.SetSelectedCountry((Country)objectsAdded[0]);

        }
    }
}
