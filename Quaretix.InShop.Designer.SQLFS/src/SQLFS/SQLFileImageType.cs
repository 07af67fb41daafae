namespace Quaretix.InShop.Designer.SQLFS
{
    /// <summary>
    /// Numbers of the file store's image kinds. ImageFile and Url are the values of
    /// SQLFile.ImageType: 0 a file whose data is stored, 1 a web image that keeps only its address
    /// (in OriginalFileName) and a thumbnail. Thumbnail and Image are the slots ImageListBox reports
    /// to its click events: 1 the left (thumbnail) half, 2 the right (picture) half.
    /// </summary>
    public enum SQLFileImageType
    {
        ImageFile = 0,
        Url = 1,
        Thumbnail = 1,
        Image = 2
    }
}
