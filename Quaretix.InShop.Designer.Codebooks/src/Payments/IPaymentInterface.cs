using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Quaretix.InShop.Designer.Modules;

namespace Quaretix.InShop.Designer.Codebooks.Payments
{
    /// <summary>
    /// Vestavena platebni metoda v Designeru (PaymentsCodebookEdit): jeji parametry obchodnika
    /// (PaymentElements, ukladane jako atributy obchodnika platebni metody), logo, dalsi zalozky
    /// editoru a reakce na zmeny hodnot. Metoda se k platbe prirazuje podle PaymentID, ktere je
    /// ExternalID vestavene platebni metody.
    /// </summary>
    public interface IPaymentInterface
    {
        DesignerInfrastructure Infrastructure { get; set; }

        Image PaymetLogo { get; }

        string PaymentID { get; }

        string PaymentFriendlyName { get; }

        /// <summary>
        /// Parametry obchodnika v poradi radku mrizky parametru.
        /// </summary>
        List<PaymentElement> PaymentElements { get; }

        /// <summary>
        /// Klik na tlacitko radku mrizky; true, pokud se hodnoty zmenily.
        /// </summary>
        bool OnButtonClick(int elementIndex);

        /// <summary>
        /// Mrizka parametru (sender, AVPropertyGrid) je vytvorena.
        /// </summary>
        void AfterComponentsCreated(object sender);

        /// <summary>
        /// Hodnota parametru pred zobrazenim v mrizce.
        /// </summary>
        void OnValueNeeded(PaymentElement element, PaymentsCodebookEdit codebook, ref object value);

        /// <summary>
        /// Nova hodnota parametru z mrizky pred jejim zapisem.
        /// </summary>
        void OnSettingNewValue(PaymentElement element, PaymentsCodebookEdit codebook, ref object value);

        void ShowPaymentForm(PaymentsCodebookEdit codebook);

        /// <summary>
        /// Editor zobrazi tlacitko, ktere vola ShowPaymentForm.
        /// </summary>
        bool ShowFormButton { get; }

        /// <summary>
        /// Prida zalozky vlastniho nastaveni do editoru platby.
        /// </summary>
        void AddOnTabControl(TabControl tabControl);

        /// <summary>
        /// Zmena na vlastnich zalozkach metody.
        /// </summary>
        event EventHandler DataChanged;

        /// <summary>
        /// Ulozi vlastni nastaveni metody (pri ulozeni platby).
        /// </summary>
        void SaveData();
    }
}
