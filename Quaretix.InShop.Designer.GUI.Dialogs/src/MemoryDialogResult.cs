namespace Quaretix.InShop.Designer.GUI.Dialogs
{
    /// <summary>
    /// Odpověď dotazu s tlačítky MemoryBoxButtons. YesToAll a NoToAll volající zapamatuje pro další položky.
    /// </summary>
    public enum MemoryDialogResult
    {
        None,
        Yes,
        No,
        YesToAll,
        NoToAll,
        Cancel
    }
}
