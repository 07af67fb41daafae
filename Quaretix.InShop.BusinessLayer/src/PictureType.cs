namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>
    /// Kind of a picture kept for a catalogue object in the file tables (DSG_SQLFS_File).
    /// </summary>
    public enum PictureType
    {
        Picture = 0,
        Thumbnail = 1,
        Banner = 2,
    }

    /// <summary>
    /// Level of the file tables (DSG_SQLFS_File.intLevelID) a catalogue picture is stored under;
    /// the numbers are the ones the designer's SQL file system uses.
    /// </summary>
    public enum PictureLevel
    {
        Category = 1,
        Product = 2,
        Files = 5,
        /// <summary>
        /// Files of the layout schemata (style sheets and their images)
        /// </summary>
        Schemes = 4,
    }

    /// <summary>
    /// Sub-level of the file tables (DSG_SQLFS_File.intSubLevelID) for files that aren't stored per object.
    /// </summary>
    public enum PictureSubLevel
    {
        Schemes = 0,
    }
}
