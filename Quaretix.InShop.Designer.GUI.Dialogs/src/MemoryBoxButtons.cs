namespace Quaretix.InShop.Designer.GUI.Dialogs
{
    /// <summary>
    /// Sady tlačítek dotazu s pamětí odpovědi (Ano všem / Ne všem), viz HTMLDialog.Show(caption, text, MemoryBoxButtons).
    /// Hodnoty odpovídají MessageBoxButtons se stejným výchozím tlačítkem (HTMLDialog.dialogForm_Shown čte sadu
    /// jako MessageBoxButtons): YesNoAllCancel jako YesNoCancel (Storno), YesNoAll jako YesNo (Ne).
    /// </summary>
    public enum MemoryBoxButtons
    {
        YesNoAllCancel = 3,
        YesNoAll = 4
    }
}
