using System.Windows.Forms;

using Quaretix.InShop.BusinessLayer;


namespace Quaretix.InShop.Designer.Modules
{
    /// <summary>
    /// Rozhrani pro rizeni editcontrolu od formulare, ktery je masterform (pokud je
    /// editcontrol podrizen, tak musi byt jako IIntegrableEditControl a ne pouze
    /// IMasterEditControl.
    /// </summary>
    public interface IMasterEditControl
    {
        /// <summary>
        /// Set by the owning form before the control is used, because the other members rely on it.
        /// </summary>
        DesignerInfrastructure Infrastructure { get; set; }

        /// <summary>
        /// Reakce na zmenu nastaveni indexu v tabulce
        /// </summary>
        void IndexChanged();

        /// <summary>
        /// Called when the application language changes, so displayed texts can be reloaded.
        /// </summary>
        void ActiveLanguageChanged();

        /// <summary>
        /// Called when the default currency changes, so amounts can be shown again.
        /// </summary>
        void DefaultCurrencyChanged();

        /// <summary>
        /// The record the control is editing; setting it should reload the fields shown.
        /// </summary>
        BaseBusinessObject ActualItem { get; set; }

        /// <summary>
        /// Ulozi na zdroj dat.
        /// </summary>
        /// <param name="showMessage"></param>
        /// <param name="checkVersion"></param>
        bool UpdateObject(bool showMessage, bool checkVersion);

        /// <summary>
        /// Marks the control as holding unsaved changes, which IsDataChanged then reports.
        /// </summary>
        void DataChanged();
        /// <summary>
        /// Checked before closing or switching records, to decide whether UpdateObject must run
        /// first.
        /// </summary>
        bool IsDataChanged { get; }

        UserControl ClientUserControl { get; }

        /// <summary>
        /// Oznameni o tom, jak byl otevren master form
        /// </summary>
        EditorModes EditorMode { set; }

        /// <summary>
        /// Only settable; the control keeps it to call back into the form, for example DataChanged
        /// or Save.
        /// </summary>
        IMasterEditForm MasterEditForm { set; }

        void UpdateGUI();

        /// <summary>
        /// Used when the form opens in new mode, to get an empty record to edit.
        /// </summary>
        BaseBusinessObject CreateNewItem();

        void FocusDefaultControl();

        /// <summary>
        /// Text for the window title; IMasterEditForm.TaskBarTextFormat sets how it appears in the
        /// task bar.
        /// </summary>
        string CurrentWindowText { get; }

        /// <summary>
        /// Pokud edit control obsahuje data, ktera je nutne ulozit na pozadi jiz behem editace
        /// (dochazi k tomu premisteni objektu, na kterem edit control pracuje v pameti - napr. VAT - fiscal lite
        /// a je proto potreba objekt zkopirovat kvuli zachovani vsech odkazu
        /// </summary>
        BaseBusinessObject OnActualItemChanging(BaseBusinessObject item);

        /// <summary>
        /// Refresh takove polozky v kolekci, ktera muze byt jeste v okamziku vyvolani teto metody vyplnena neaktualnimi daty (upadtuje se v komunikacni vrstve...)
        /// </summary>
        bool RefreshItemInCollection(int index, SortedCollection dataCollection);

        void MasterFormClosing();
        /// <summary>
        /// Called before MasterFormClosing, while the form can still use the control's data.
        /// </summary>
        void BeforeMasterFormClosing();
    }
}
