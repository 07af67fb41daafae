/*
 * Categories of backup folder: stylesheets, source files, target files and miscellaneous files.
 */
namespace Quaretix.InShop.DataConnectors.Log
{
    public enum BackupFolder
    {
        StyleSheet,
        SourceFiles,
        TargetFiles,
        Miscellaneously,
    }
}
