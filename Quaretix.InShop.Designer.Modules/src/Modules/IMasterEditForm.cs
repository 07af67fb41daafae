using System.Windows.Forms;

using Quaretix.InShop.BusinessLayer;


namespace Quaretix.InShop.Designer.Modules
{
    /// <summary>
    /// Receives the record after it has been saved as an edit.
    /// </summary>
    public delegate void ObjectUpdatedDelegate(BaseBusinessObject bbo);

    /// <summary>
    /// Receives the record after it has been saved as a new item.
    /// </summary>
    public delegate void ObjectAddedDelegate(BaseBusinessObject bbo);

    /// <summary>
    /// Masterform musi implementovat tento interface (slouzi pro predani dat od codebookcontrolu)
    /// </summary>
    public interface IMasterEditForm
    {
        string HeaderText { get; set; }
        /// <summary>
        /// Button the form presses when Enter is hit, which the edit control may replace.
        /// </summary>
        IButtonControl AcceptButton { get; set; }
        IButtonControl OKButton { get; }
        string TaskBarTextFormat { get; }

        /// <summary>
        /// Nabor dat promenna v okamziku zobrazeni masterFormu (edit = prvek v gridu, new = prazdny, jinak jen pro dany modul)
        /// </summary>
        SortedCollection DataCollection { get; set; }
        UserControl ClientUserControl { get; set; }

        /// <summary>
        /// The codebook control that opened this form, typed as object so the contract does not
        /// depend on its class.
        /// </summary>
        object objCodebook { get; }

        event ObjectUpdatedDelegate ObjectUpdatedEvent;

        event ObjectAddedDelegate ObjectAddedEvent;

        void RefreshActualItem();
        void RefreshCodebookGrid();

        void Save();
        void DataChanged();
        void DataUnchanged();
        /// <summary>
        /// Collections added here are tracked by the form while it is open and should be removed
        /// with RemoveRegisteredCollection.
        /// </summary>
        void AddRegisteredCollection(BasicCollection collection);
        void RemoveRegisteredCollection(BasicCollection collection);

        /// <summary>
        /// Muze user editovat bez savu (pri zprac. akce Create editace je implicitne zablokovia, pokud je objekt nedokoncen -
        /// tedy v modulu CashRegister napr.)
        /// </summary>
        void EnableCancel();

        /// <summary>
        /// Reverses EnableCancel, so the user must save before leaving the editor.
        /// </summary>
        void DisableCancel();
    }
}
