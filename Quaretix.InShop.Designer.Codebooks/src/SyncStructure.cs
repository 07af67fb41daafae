namespace Quaretix.InShop.Designer.Codebooks
{
    /// <summary>
    /// Ktere polozky synchronizace codebook nabizi v nabidce synchronizace (BaseCodebook.ShowSyncMenu)
    /// a jakym typem synchronizace (SyncType, napr. "CATALOGUE", "SETTINGS") se data posilaji.
    /// </summary>
    public class SyncStructure
    {
        public bool SyncEnabled;
        public bool UploadChanges;
        public bool UploadAll;
        public bool DownloadChanges;
        public bool DownloadAll;
        public string SyncType = string.Empty;
    }
}
