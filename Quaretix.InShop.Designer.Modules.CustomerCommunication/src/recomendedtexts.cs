/*
 * Edits the subject and body of one outgoing message, each bound to a UserText. UpdateGuiData
 * copies the stored texts into the two boxes, user edits enable the save button, and that button
 * or a call to UpdateObjectData writes them back. The button's Enabled state is the
 * unsaved-changes flag.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.Modules.CustomerCommunication
{
   public partial class recomendedtexts : UserControl
   {
    
      private Quaretix.InShop.LayoutModule.UserText _SubjectUserText = null;

      private DesignerInfrastructure infrastructure = null;

      /// <summary>
      /// Raised only for user edits, not while UpdateGuiData fills the boxes.
      /// </summary>
      public EventHandler DataChanged = null;
  
      public recomendedtexts()
      {
         InitializeComponent();
      }

      /// <summary>
      /// The save button starts disabled, is enabled by any user edit and is disabled again by
      /// button1_Click.
      /// </summary>
      public bool Changed
      {
         get
         {
            return button1.Enabled; 
         }
      }

      public DesignerInfrastructure Infrastructure
      {
         get
         {
            return infrastructure;
         }
         set
         {
            infrastructure = value;
         }
      }

      private Quaretix.InShop.LayoutModule.UserText _BodyUserText = null;

      public Quaretix.InShop.LayoutModule.UserText SubjectUserText
      {
         get
         {
            return _SubjectUserText;
         }
         set
         {
            _SubjectUserText = value;
         }
      }

      public Quaretix.InShop.LayoutModule.UserText BodyUserText
      {
         get
         {
            return _BodyUserText;
         }
         set
         {
            _BodyUserText = value;
         }
      }


      public void UpdateGui()
      {
         leSubjectText.Label.Font = new Font(leSubjectText.Label.Font, FontStyle.Bold);
         leBodyText.Label.Font = new Font(leBodyText.Label.Font, FontStyle.Bold);
      }

      /// <summary>
      /// Marks each text as user-defined, copies the box content in and saves it; a null UserText
      /// is skipped.
      /// </summary>
      public void UpdateObjectData()
      {
         if (_SubjectUserText != null)
         {
            _SubjectUserText.UserLanguageText.UseUserText = true;
            _SubjectUserText.UserLanguageText.Text = leSubjectText.Text;
            _SubjectUserText.Save(true);
         }

         if (_BodyUserText != null)
         {
            _BodyUserText.UserLanguageText.UseUserText = true;
            _BodyUserText.UserLanguageText.Text = leBodyText.Text;
            _BodyUserText.Save(true);
         }

      }

      /// <summary>
      /// Labels show each text's TextID and boxes its current value.
      /// </summary>
      public void UpdateGuiData()
      {
         if (_SubjectUserText != null)
         {
            ignoreEvents = true;
            this.Visible = true;
            leSubjectText.LabelText = _SubjectUserText.ISObject.TextID;
            // Created when missing so UpdateObjectData can later write to it.
            if (_SubjectUserText.UserLanguageText == null) _SubjectUserText.CreateUserLanguageText();
            leSubjectText.Text = _SubjectUserText.GetTextValue();
         }

         if (_BodyUserText != null)
         {
            ignoreEvents = true;
            this.Visible = true;
            leBodyText.LabelText = _BodyUserText.ISObject.TextID;
            if (_BodyUserText.UserLanguageText == null) _BodyUserText.CreateUserLanguageText();
            leBodyText.Text = _BodyUserText.GetTextValue();
         }

         ignoreEvents = false;
      }

      /// <summary>
      /// Set while UpdateGuiData assigns Text, so those changes neither raise DataChanged nor
      /// enable the save button.
      /// </summary>
      private  bool ignoreEvents = false;
    

      private void lTagText_TextChanged(object sender, EventArgs e)
      {
         if (DataChanged != null && !ignoreEvents) DataChanged(sender, e);
         if (!ignoreEvents) button1.Enabled = true;
      }

      /// <summary>
      /// Disabling the button after saving clears Changed.
      /// </summary>
      private void button1_Click(object sender, EventArgs e)
      {
         UpdateObjectData();
         button1.Enabled = false;
      }
   }
}
