/*
 * Edits a single enquiry business object: the title, question and ten answers for each language,
 * its visibility mode and dates, a vote period and a captcha flag. The layout comes from
 * InitializeComponent, and the constructor docks a language toolbar on top of it. The host drives
 * the control through IMasterEditControl: it supplies Infrastructure, MasterEditForm and
 * ActualItem. UpdateGUI localises the labels and creates the ten answer rows; this must happen
 * before UpdateGuiData runs, because UpdateGuiData writes into those rows by index. UpdateGuiData
 * copies the object into the controls with disableEvents raised. The change handlers copy each
 * edit back into the object, using the selected language's attributes, and then call DataChanged.
 * UpdateObject validates the enquiry with CheckEnquiry and saves it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Modules.Enquiry;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.LayoutModule;

namespace Quaretix.InShop.Designer.Modules.EnquiryModule
{
    using Enquiry = Quaretix.InShop.Modules.Enquiry;

    /// <summary>
    /// Anketa
    /// </summary>
    public partial class EnquiryCodebookEdit : UserControl, IMasterEditControl
    {
        #region Members
        /// <summary>
        /// Assigned by InitializeComponent and released in Dispose; the tool tip is registered in
        /// it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Created in the constructor rather than by the designer, so it sits beside panel1 instead
        /// of inside it. It chooses which entry of EnquiryLangAttrs the text controls show and
        /// edit.
        /// </summary>
        private LangAttributesToolbar tbLangAttrs = null;
        /// <summary>
        /// Supplies the business core, language manager and active language. It must be set before
        /// IndexChanged or any toolbar action runs, or those paths hit a null reference.
        /// </summary>
        private DesignerInfrastructure _Infrastructure = null;

        /// <summary>
        /// Raised while UpdateGuiData fills controls in code, so the change handlers neither write
        /// the same values back nor mark the item as changed.
        /// </summary>
        private bool disableEvents = false;

        /// <summary>
        /// The ActualItem property below reads this as an Enquiry.
        /// </summary>
        private BaseBusinessObject _ActualItem = null;  // okno editoru muze editovat pouze jeden objekt
        /// <summary>
        /// Set by both DataChanged methods. Cleared after IndexChanged loads an item and after
        /// UpdateObject saves one. Read through IsDataChanged.
        /// </summary>
        private bool dataChanged = false;
        private EditorModes _EditorMode = EditorModes.Add;
        /// <summary>
        /// Notified through its DataChanged method each time an edit is reported while events are
        /// enabled.
        /// </summary>
        private IMasterEditForm _Form = null;
        #endregion

        #region Constructors, destructor
        /// <summary>
        /// The toolbar is added after panel1, so it is last in Controls. WinForms docks the last
        /// control first, so the toolbar takes the top strip and panel1 fills what remains.
        /// </summary>
        public EnquiryCodebookEdit()
        {
            InitializeComponent();
            tbLangAttrs = new LangAttributesToolbar();
            this.Controls.Add(tbLangAttrs);
            tbLangAttrs.Dock = DockStyle.Top;
            tbLangAttrs.OnAddLanguageClicked += new EventHandler(tbLangAttrs_OnAddLanguageClicked);
            tbLangAttrs.OnDeleteLanguageClicked += new EventHandler(tbLangAttrs_OnDeleteLanguageClicked);
            tbLangAttrs.OnLanguageChanged += new EventHandler(tbLangAttrs_OnLanguageChanged);
            tbLangAttrs.OnCopyDefaultLangAttrs += new EventHandler(tbLangAttrs_OnCopyDefaultLangAttrs);
        }

        /// <summary>
        /// Removes language attributes whose language is no longer in the business core's language
        /// list. It walks backwards so that Remove(j) shifts only entries already checked. Example:
        /// with three entries where entry 1 is stale, it checks 2, then removes 1, then checks 0.
        /// </summary>
        private void DeleteDeletedLanguages()
        {
            LanguageCollection languages = _Infrastructure.BusinessCore.GetLanguages();
            for (int j = ActualItem.EnquiryLangAttrs.Count - 1; j >= 0; j--)
            {
                bool exists = false;

                for (int i = 0; i <= languages.Count - 1; i++)
                {
                    if (languages[i].IDLanguage == ActualItem.EnquiryLangAttrs[j].Language.IDLanguage)
                    {
                        exists = true;
                        break;
                    }
                }

                if (!exists)
                    ((Enquiry.Enquiry)_ActualItem).EnquiryLangAttrs.Remove(j);
            }
        }


        void tbLangAttrs_OnAddLanguageClicked(object sender, EventArgs e)
        {
            // Only the first selected language is used; any further selections are ignored.
            List<BaseBusinessObject> languages = CodebookHelper.ShowCodebookForSelection(false, new LanguagesCodebook(), _Infrastructure, InstanceInfo.Invoker);
            // Runs before the empty check, so stale languages are pruned even when no language was
            // picked.
            DeleteDeletedLanguages();

            if (languages.Count == 0)
                return;

            // If the language is already present, the toolbar only switches to it. Otherwise new
            // attributes are created and the toolbar is refreshed before selecting, so the new
            // language is in its list. These are the same steps AddLangAttrs takes.
            if (tbLangAttrs.LanguageExists(((Language)languages[0]).IDLanguage))
            {
                tbLangAttrs.SelectLanguage(((Language)languages[0]).IDLanguage);
                UpdateGuiData();
                leTitle.Focus();
            }
            else
            {
                ActualItem.AddNewEnquiryAttrs((Language)languages[0]);
                tbLangAttrs.RefreshLanguages(ActualItem.EnquiryLangAttrs);
                tbLangAttrs.SelectLanguage(((Language)languages[0]).IDLanguage);
                UpdateGuiData();
                leTitle.Focus();
            }
        }

        void tbLangAttrs_OnDeleteLanguageClicked(object sender, EventArgs e)
        {
            // -1 means the toolbar has no selected language, so there is nothing to delete.
            if (tbLangAttrs.GetSelectedLanguageID() == -1)
                return;

            // Asks for confirmation with the selected language's name formatted into a localised
            // message; nothing is removed unless the answer is Yes.
            if (StandardHTMLDialog.Show(_Infrastructure.LanguageManager.GetString(186),
                string.Format(_Infrastructure.LanguageManager.GetString(188),
                ((LanguageAttrs)tbLangAttrs.GetLanguageAttribute(((Enquiry.Enquiry)_ActualItem).EnquiryLangAttrs, tbLangAttrs.GetSelectedLanguageID())).Language.Name), MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                _Infrastructure.LanguageManager) == DialogResult.Yes)
            {
                // Removes by the toolbar's combo box index, which relies on the combo listing the
                // languages in the same order as EnquiryLangAttrs.
                int index = tbLangAttrs.ComboBoxSelectedIndex;
                ((Enquiry.Enquiry)_ActualItem).EnquiryLangAttrs.Remove(index);
                tbLangAttrs.RefreshLanguages(((Enquiry.Enquiry)_ActualItem).EnquiryLangAttrs);
                // Selects the first remaining entry, so at least one entry must be left after the
                // removal.
                tbLangAttrs.SelectLanguage(((Enquiry.Enquiry)_ActualItem).EnquiryLangAttrs[0].IDLanguage);
                UpdateGuiData();
                DataChanged();
            }
        }

        void tbLangAttrs_OnLanguageChanged(object sender, EventArgs e)
        {
            // Switching languages only reloads the controls, so the dirty flag is restored
            // afterwards. Viewing another language therefore never changes whether the item counts
            // as modified.
            bool dc = dataChanged;
            UpdateGuiData();
            dataChanged = dc;
        }

        void tbLangAttrs_OnCopyDefaultLangAttrs(object sender, EventArgs e)
        {
            // Copies the item's texts into the selected language. If that language already has
            // texts, the user is asked first and the copy stops on No.
            if (this.tbLangAttrs.GetSelectedLanguage() != null)
            {
                if (this.ActualItem.ExistLangTexts(this.tbLangAttrs.GetSelectedLanguage()))
                {
                    if (StandardHTMLDialog.Show(_Infrastructure.LanguageManager.GetString(0),
                        _Infrastructure.LanguageManager.GetString(2610),
                        MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                        return;
                }

                this.ActualItem.CopyLangTexts(this.tbLangAttrs.GetSelectedLanguage());
                this.UpdateGuiData();
                this.DataChanged();
            }
        }


        #endregion

        #region Implementation of Interface ie_csimple.IMasterEdit

        // Member: Infrastructure
        DesignerInfrastructure IMasterEditControl.Infrastructure
        {
            get { return _Infrastructure; }
            set { _Infrastructure = value; }
        }

        /// <summary>
        /// Loads the current item into the controls. It does nothing when no item is set. The dirty
        /// flag is cleared afterwards, so a freshly loaded item starts unchanged.
        /// </summary>
        void IMasterEditControl.IndexChanged()
        {
            if (_ActualItem == null)
                return;

            disableEvents = true;
            UpdateGuiData();
            disableEvents = false;
            dataChanged = false;
        }

        /// <summary>
        /// Called by UpdateGuiData when no language is selected. It calls UpdateGuiData again, and
        /// once the new language is selected that second call loads its texts instead of recursing
        /// further.
        /// </summary>
        private void AddLangAttrs(Language lang)
        {
            ActualItem.AddNewEnquiryAttrs(lang);

            tbLangAttrs.RefreshLanguages(ActualItem.EnquiryLangAttrs);
            tbLangAttrs.SelectLanguage(lang.IDLanguage);
            UpdateGuiData();
            leTitle.Focus();
        }

        /// <summary>
        /// Copies the object into the controls. The finally block lowers disableEvents even if
        /// loading throws, so later user edits are still recorded.
        /// </summary>
        private void UpdateGuiData()
        {
            if (_ActualItem != null)
            {
                disableEvents = true;
                try
                {
                    leCaptcha.Checked= ActualItem.Captcha;

                    // int.MinValue marks an unset period. It is replaced by 5 in the object
                    // itself, so a new enquiry shows 5 and saves 5.
                    if (ActualItem.Period == int.MinValue)
                        ActualItem.Period = 5;

                    cePeriod.Value = (double)ActualItem.Period;

                    // Visibility true selects rbShow. When Visibility is false and either date is
                    // null, rbShowDisabled is selected. Only when both dates are set does it
                    // select rbShowDisabledDates and load the pickers. Example: false with a From
                    // date but no To date shows plain "disabled".
                    if (ActualItem.Visibility)//true zobrazit ankety
                    {
                        rbShow.Checked = true;
                    }
                    else if (ActualItem.VisibilityFrom == DBEngine.DATETIME_NULL_VALUE || ActualItem.VisibilityTo == DBEngine.DATETIME_NULL_VALUE)
                    {
                        rbShowDisabled.Checked = true;
                    }
                    else
                    {
                        rbShowDisabledDates.Checked = true;
                        dtpFrom.Value = ActualItem.VisibilityFrom;
                        dtpTo.Value = ActualItem.VisibilityTo;
                    }

                    if (((Enquiry.Enquiry)_ActualItem).EnquiryLangAttrs != null)
                        tbLangAttrs.RefreshLanguages(((Enquiry.Enquiry)_ActualItem).EnquiryLangAttrs);

                    // No selected language happens, for example, for a new enquiry without texts;
                    // attributes for the infrastructure's active language are then created and
                    // shown.
                    if (tbLangAttrs.GetSelectedLanguageID() == -1)
                    {
                        AddLangAttrs(_Infrastructure.ActiveLanguage);
                    }
                    else
                    {
                        gbAnswers.Enabled = true;
                        EnquiryLangAttrs attrEnq = (EnquiryLangAttrs)tbLangAttrs.GetLanguageAttribute(((Enquiry.Enquiry)_ActualItem).EnquiryLangAttrs, tbLangAttrs.GetSelectedLanguageID());
                        if (attrEnq != null)
                        {
                            leTitle.Text = attrEnq.Title;
                            leQuestion.Text = attrEnq.Question;

                            // Numbers the first column "1." to "10." from the row index.
                            for (int i = 0; i < this.dgwAnswers.Rows.Count; i++)
                            {
                                this.dgwAnswers[0, i].Value = string.Format("{0}.", (i + 1));
                            }


                            // Row i always holds Answer(i+1). If UpdateGUI has not yet created the
                            // ten rows, these indexers throw.
                            this.dgwAnswers[1, 0].Value = attrEnq.Answer1;
                            this.dgwAnswers[1, 1].Value = attrEnq.Answer2;
                            this.dgwAnswers[1, 2].Value = attrEnq.Answer3;
                            this.dgwAnswers[1, 3].Value = attrEnq.Answer4;
                            this.dgwAnswers[1, 4].Value = attrEnq.Answer5;
                            this.dgwAnswers[1, 5].Value = attrEnq.Answer6;
                            this.dgwAnswers[1, 6].Value = attrEnq.Answer7;
                            this.dgwAnswers[1, 7].Value = attrEnq.Answer8;
                            this.dgwAnswers[1, 8].Value = attrEnq.Answer9;
                            this.dgwAnswers[1, 9].Value = attrEnq.Answer10;
                        }
                    }

                }
                finally
                {
                    disableEvents = false;
                }
            }
        }


        void IMasterEditControl.ActiveLanguageChanged()
        {
        }



        public void DefaultCurrencyChanged()
        {
        }

        /// <summary>
        /// Editovana polozka (anketa)
        /// </summary>
        public Enquiry.Enquiry ActualItem
        {
            get
            {
                // The as cast yields null when the assigned object is not an Enquiry.
                return (_ActualItem as Enquiry.Enquiry);
            }
        }

        BaseBusinessObject IMasterEditControl.ActualItem
        {
            get { return _ActualItem; }
            set { _ActualItem = value; }
        }

        // Member: UpdateObject
        bool IMasterEditControl.UpdateObject(bool showMessage, bool checkVersion)
        {
            // CheckEnquiry reports the first missing attribute and, through el, the language
            // lacking it. Each case shows a message naming that language, focuses the matching
            // control and returns false without saving. Any other result saves. True is also
            // returned when there is no item.
            if (_ActualItem != null)
            {
                Language el = null;
                switch (ActualItem.CheckEnquiry(out el))
                {
                    case Enquiry.Enquiry.EnumMissingAttribute.ANSWER:
                        StandardHTMLDialog.Show(_Infrastructure.LanguageManager.GetString(0),
                            string.Format(_Infrastructure.LanguageManager.GetString(3119), el.Name), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        gbAnswers.Focus();
                        return false;

                    case Enquiry.Enquiry.EnumMissingAttribute.TITLE:
                        StandardHTMLDialog.Show(_Infrastructure.LanguageManager.GetString(0),
                            string.Format(_Infrastructure.LanguageManager.GetString(3117), el.Name), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        leTitle.Focus();
                        return false;

                    case Enquiry.Enquiry.EnumMissingAttribute.QUESTION:
                        StandardHTMLDialog.Show(_Infrastructure.LanguageManager.GetString(0),
                            string.Format(_Infrastructure.LanguageManager.GetString(3118), el.Name), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        leQuestion.Focus();
                        return false;
                }

                ActualItem.Save(true);
                dataChanged = false;
            }
            return true;
        }


        // Member: DataChanged
        void IMasterEditControl.DataChanged()
        {
            // Unlike the public DataChanged, this sets the flag only when events are enabled and a
            // form is attached.
            if (!disableEvents)
                if (_Form != null)
                {
                    dataChanged = true;
                    _Form.DataChanged();
                }
        }

        /// Soucasny stav lokalnich dat proti datove vrstve
        public bool IsDataChanged
        {
            get
            {
                return dataChanged;
            }
        }


        // Member: ClientUserControl
        UserControl IMasterEditControl.ClientUserControl
        {
            get { return this; }
        }


        // Member: EditorMode
        EditorModes IMasterEditControl.EditorMode
        {
            set { _EditorMode = value; }
        }


        // Member: MasterEditForm
        IMasterEditForm IMasterEditControl.MasterEditForm
        {
            set { _Form = value; }
        }


        // Member: UpdateGUI
        void IMasterEditControl.UpdateGUI()
        {
            // Only the label texts are localised here; the data controls are filled by
            // UpdateGuiData.
            leTitle.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(3100);
            leQuestion.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(3102);
            leAnswers.Text= InstanceInfo.Infrastructure.LanguageManager.GetString(3103);
            gbAnswers.Text= InstanceInfo.Infrastructure.LanguageManager.GetString(3101);
            gbEnable.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3104);
            gbSettings.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3110);
            rbShow.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3105);
            rbShowDisabled.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3106);
            rbShowDisabledDates.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3107);
            leCaptcha.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3112);
            leFrom.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3108);
            leTo.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3109);
            lePeriod.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3111);

            tbLangAttrs.Infrastructure = _Infrastructure;
            // Clearing and then adding exactly ten rows matches Answer1 to Answer10.
            // AllowUserToAddRows is false, so the user cannot add an eleventh.
            this.dgwAnswers.Rows.Clear();
            this.dgwAnswers.Rows.Add(10);
            // Requires the control to be hosted in a form, since ParentForm is dereferenced.
            this.ParentForm.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3220);
        }


        // Member: CreateNewItem
        BaseBusinessObject IMasterEditControl.CreateNewItem()
        {
            // The new enquiry is bound to the shared business core and carries no language
            // attributes yet; UpdateGuiData adds them for the active language.
            return new Quaretix.InShop.Modules.Enquiry.Enquiry(InstanceInfo.Infrastructure.BusinessCore);
        }


        // Member: FocusDefaultControl
        void IMasterEditControl.FocusDefaultControl()
        {
        }


        // Member: CurrentWindowText
        string IMasterEditControl.CurrentWindowText
        {
            get { return string.Empty; }
        }


        // Member: OnActualItemChanging
        BaseBusinessObject IMasterEditControl.OnActualItemChanging(BaseBusinessObject item)
        {
            return item;
        }


        // Member: RefreshItemInCollection
        bool IMasterEditControl.RefreshItemInCollection(int index, SortedCollection dataCollection)
        {
            return false;
        }


        // Member: MasterFormClosing
        void IMasterEditControl.MasterFormClosing()
        {
        }


        // Member: BeforeMasterFormClosing
        void IMasterEditControl.BeforeMasterFormClosing()
        {
        }
        #endregion

        private void button3_Click(object sender, EventArgs e)
        {

        }

        private void button2_Click(object sender, EventArgs e)
        {

        }

        private void label3_Click(object sender, EventArgs e)
        {

        }

        private void label4_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The flag is set even while loading, but the form is notified only when events are
        /// enabled. _Form must be set before the first user edit, or the call throws.
        /// </summary>
        public void DataChanged()
        {
            dataChanged = true;
            if (!disableEvents)
                _Form.DataChanged();
        }



      /// <summary>
      /// One handler serves all three radio buttons. The enabling lines run even while loading, so
      /// the dates are editable only in the date mode. A switch can raise CheckedChanged on both
      /// the old and new button, but each run reads all three states, so the final state is what
      /// gets written.
      /// </summary>
      private void rbShowDisabledDates_CheckedChanged(object sender, EventArgs e)
      {
          leFrom.Enabled = rbShowDisabledDates.Checked;
          leTo.Enabled = rbShowDisabledDates.Checked;
          dtpFrom.Enabled = rbShowDisabledDates.Checked;
          dtpTo.Enabled = rbShowDisabledDates.Checked;

          if (!disableEvents)
          {
              // The always-shown and disabled modes clear both dates to the null value; that is
              // what UpdateGuiData later reads as "not date-limited".
              if (rbShow.Checked)
              {
                  ActualItem.Visibility = true;
                  ActualItem.VisibilityFrom = DBEngine.DATETIME_NULL_VALUE;
                  ActualItem.VisibilityTo = DBEngine.DATETIME_NULL_VALUE;
              }
              else if (rbShowDisabled.Checked)
              {
                  ActualItem.Visibility = false;
                  ActualItem.VisibilityFrom = DBEngine.DATETIME_NULL_VALUE;
                  ActualItem.VisibilityTo = DBEngine.DATETIME_NULL_VALUE;
              }
              else
              {
                  // Captures the current picker values. Later picker edits are stored by their own
                  // ValueChanged handlers.
                  ActualItem.Visibility = false;
                  ActualItem.VisibilityFrom = dtpFrom.Value;
                  ActualItem.VisibilityTo = dtpTo.Value;
              }
              DataChanged();
          }
      }

      private void cePeriod_TextChanged(object sender, EventArgs e)
      {
          try
          {


              if (!disableEvents)
              {
                  // When TryParse fails, period is left at 0, so non-numeric text stores 0.
                  int period = 0;
                  int.TryParse(cePeriod.Text, out period);
                  ActualItem.Period = period;
                  DataChanged();
              }
          }
          catch (Exception)
          {
              
              
          }
      }

      private void leCaptcha_CheckedChanged(object sender, EventArgs e)
      {
          if (!disableEvents)
          {
              ActualItem.Captcha = leCaptcha.Checked;
              DataChanged();
          }
      }

      private void leQuestion_TextChanged(object sender, EventArgs e)
      {
          if (!disableEvents)
          {
              // Stores the trimmed question in the selected language's attributes. The item is
              // marked changed even when no attributes are found.
              EnquiryLangAttrs attrEnq = (EnquiryLangAttrs)tbLangAttrs.GetLanguageAttribute(((Enquiry.Enquiry)_ActualItem).EnquiryLangAttrs, tbLangAttrs.GetSelectedLanguageID());
              if (attrEnq != null)
                  attrEnq.Question = leQuestion.Text.Trim();
             

              DataChanged();
          }
      }

      private void leTitle_TextChanged(object sender, EventArgs e)
      {
          if (!disableEvents)
          {
              // Same pattern as the question: a trimmed title for the selected language.
              EnquiryLangAttrs attrEnq = (EnquiryLangAttrs)tbLangAttrs.GetLanguageAttribute(((Enquiry.Enquiry)_ActualItem).EnquiryLangAttrs, tbLangAttrs.GetSelectedLanguageID());
              if (attrEnq != null)
                  attrEnq.Title = leTitle.Text.Trim();


              DataChanged();
          }
      }

      private void dgwAnswers_CellValueChanged(object sender, DataGridViewCellEventArgs e)
      {
          if (!disableEvents && _ActualItem != null)
          {
              // Only column 1 holds answer text; RowIndex -1 would be the header row.
              if (e.ColumnIndex == 1 && e.RowIndex > -1)
              {
                  EnquiryLangAttrs attrEnq = (EnquiryLangAttrs)tbLangAttrs.GetLanguageAttribute(((Enquiry.Enquiry)_ActualItem).EnquiryLangAttrs, tbLangAttrs.GetSelectedLanguageID());
                  if (attrEnq != null)
                  {
                      // The row index picks the answer slot, and a null cell is stored as an empty
                      // string. Example: editing the third row sets Answer3.
                      switch (e.RowIndex)
                      {
                          case 0:
                              if (this.dgwAnswers[e.ColumnIndex, e.RowIndex].Value == null)
                                  attrEnq.Answer1 = string.Empty;
                              else
                                  attrEnq.Answer1 = this.dgwAnswers[e.ColumnIndex, e.RowIndex].Value.ToString();
                              break;
                          case 1:
                              if (this.dgwAnswers[e.ColumnIndex, e.RowIndex].Value == null)
                                  attrEnq.Answer2 = string.Empty;
                              else
                                  attrEnq.Answer2 = this.dgwAnswers[e.ColumnIndex, e.RowIndex].Value.ToString();
                              break;
                          case 2:
                              if (this.dgwAnswers[e.ColumnIndex, e.RowIndex].Value == null)
                                  attrEnq.Answer3 = string.Empty;
                              else
                                  attrEnq.Answer3 = this.dgwAnswers[e.ColumnIndex, e.RowIndex].Value.ToString();
                              break;
                          case 3:
                              if (this.dgwAnswers[e.ColumnIndex, e.RowIndex].Value == null)
                                  attrEnq.Answer4 =string.Empty;
                              else
                                  attrEnq.Answer4 = this.dgwAnswers[e.ColumnIndex, e.RowIndex].Value.ToString();
                              break;
                          case 4:
                              if (this.dgwAnswers[e.ColumnIndex, e.RowIndex].Value == null)
                                  attrEnq.Answer5 = string.Empty;
                              else
                                  attrEnq.Answer5 = this.dgwAnswers[e.ColumnIndex, e.RowIndex].Value.ToString();
                              break;
                          case 5:
                              if (this.dgwAnswers[e.ColumnIndex, e.RowIndex].Value == null)
                                  attrEnq.Answer6 = string.Empty;
                              else
                                  attrEnq.Answer6 = this.dgwAnswers[e.ColumnIndex, e.RowIndex].Value.ToString();
                              break;
                          case 6:
                              if (this.dgwAnswers[e.ColumnIndex, e.RowIndex].Value == null)
                                  attrEnq.Answer7 = string.Empty;
                              else
                                  attrEnq.Answer7 = this.dgwAnswers[e.ColumnIndex, e.RowIndex].Value.ToString();
                              break;
                          case 7:
                              if (this.dgwAnswers[e.ColumnIndex, e.RowIndex].Value == null)
                                  attrEnq.Answer8 = string.Empty;
                              else
                                  attrEnq.Answer8 = this.dgwAnswers[e.ColumnIndex, e.RowIndex].Value.ToString();
                              break;
                          case 8:
                              if (this.dgwAnswers[e.ColumnIndex, e.RowIndex].Value == null)
                                  attrEnq.Answer9 = string.Empty;
                              else
                                  attrEnq.Answer9 = this.dgwAnswers[e.ColumnIndex, e.RowIndex].Value.ToString();
                              break;
                          case 9:
                              if (this.dgwAnswers[e.ColumnIndex, e.RowIndex].Value == null)
                                  attrEnq.Answer10 = string.Empty;
                              else
                                  attrEnq.Answer10= this.dgwAnswers[e.ColumnIndex, e.RowIndex].Value.ToString();
                              break;
                      }
                  }
              }

             

              DataChanged();
          }
      }

      private void dgwAnswers_KeyDown(object sender, KeyEventArgs e)
      {
          try
          {
              // These keys act on the answer cell of the single selected row. Setting Value raises
              // CellValueChanged, which stores the text in the object. Errors, for example when no
              // row is selected or the cell is null on copy, are ignored.
              if (e.Control && e.KeyCode == Keys.V)
              {
                  this.dgwAnswers.SelectedRows[0].Cells[1].Value = Clipboard.GetText();                
              }

              if (e.Control && e.KeyCode == Keys.C)
              {
                  Clipboard.SetText(this.dgwAnswers.SelectedRows[0].Cells[1].Value.ToString());                
              }

              if (e.KeyCode == Keys.Delete)
              {
                  this.dgwAnswers.SelectedRows[0].Cells[1].Value = string.Empty;               
              }
          }
          catch (Exception)
          {
          }
      }

      private void dtpFrom_ValueChanged(object sender, EventArgs e)
      {
          if (!disableEvents)
          {
              // Stores only while not loading. The pickers are enabled only in the date mode, so
              // this normally runs in that mode.
              ActualItem.VisibilityFrom = dtpFrom.Value;
              DataChanged();
          }
      }

      private void dtpTo_ValueChanged(object sender, EventArgs e)
      {
          if (!disableEvents)
          {
              ActualItem.VisibilityTo = dtpTo.Value;
              DataChanged();
          }
      }

      private void cePeriod_KeyPress(object sender, KeyPressEventArgs e)
      {
          try
          {

              // Backspace must pass so the user can delete digits.
              if (e.KeyChar == (char)Keys.Back)
              {
                  return;
              }

              // Marks the key as handled, so the control drops any character that is not numeric.
              // MaxLength 7 also limits the length of the text.
              if (!char.IsNumber(e.KeyChar))
              {
                  e.Handled = true;
              }
          }
          catch (Exception)
          {
              return;
          }
      }


    }
}
