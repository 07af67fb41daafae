/*
 * Computes product file attributes from the conversion's current row: reference type and window
 * type codes from AsUrl, Target and InMainFrame, plus icon, URL and file paths. Local files are
 * resolved through PicturesLocation, relative to the directory two levels above SourceDataDir, and
 * are returned only when they exist.
 */
using System;
using System.IO;
using LumenWorks.Framework.IO.Csv;

namespace RalsaRel
{
    public class IS3ProductFiles : CsvTransformObject
    {
        public IS3ProductFiles(Conversions_Base conversion) : base(conversion) { }

        public string GetReferenceType(string sourceField, string targetField, object value, Type targetType, out bool ignored)
        {
            ignored = false;

            var asUrl = 0;
            // An unparsable AsUrl counts as 0 and gives "2"; any non-zero number gives "8".
            Int32.TryParse(this.Conversion.ActualRow["AsUrl"], out asUrl);

            return (asUrl == 0 ? "2" : "8");
        }

        public string GetWindowType(string sourceField, string targetField, object value, Type targetType, out bool ignored)
        {
            ignored = false;

            var inMainFrame = 0;
            Int32.TryParse(this.Conversion.ActualRow["InMainFrame"], out inMainFrame);

            // A non-empty Target wins with "3"; otherwise an InMainFrame of 0, or unparsable,
            // gives "2", and any other number gives "1".
            if (!String.IsNullOrEmpty(this.Conversion.ActualRow["Target"]))
                return "3";
            else if (inMainFrame == 0)
                return "2";
            
            return "1";
        }

        public string GetIcon(string sourceField, string targetField, object value, Type targetType, out bool ignored)
        {
            ignored = false;

            var sourceDir = this.Conversion.Context.SourceDataDir + @"\..\..";
            var picture = this.Conversion.ActualRow["Picture"];

            if (!String.IsNullOrEmpty(picture) && this.Conversion.PicturesLocation.ContainsPathForPicture(picture))
            {
                var tempFileInfo = new FileInfo(Path.Combine(sourceDir, this.Conversion.PicturesLocation[picture].ToString()));

                if (tempFileInfo.Exists)
                    return tempFileInfo.FullName;
            }

            // Without an existing picture file, the icon falls back to a relative path named after
            // FileType, e.g. "pdf" gives Layout\Img\FileIcons\pdf.png.
            return @"Layout\Img\FileIcons\" + this.Conversion.ActualRow["FileType"] + ".png";
        }

        public string GetURLAddress(string sourceField, string targetField, object value, Type targetType, out bool ignored)
        {
            ignored = false;

            var sourceDir = this.Conversion.Context.SourceDataDir + @"\..\..";

            var asUrl = 0;
            var url = this.Conversion.ActualRow["Url"];

            Int32.TryParse(this.Conversion.ActualRow["AsUrl"], out asUrl);

            // Only an AsUrl equal to 1 returns Url as typed; any other value looks Url up as a
            // local file and gives empty text when none is found.
            if (asUrl == 1)
                return url;
            else if (this.Conversion.PicturesLocation.ContainsPathForPicture(url))
            {
                var tempFileInfo = new FileInfo(Path.Combine(sourceDir, this.Conversion.PicturesLocation[url].ToString()));

                if (tempFileInfo.Exists)
                    return tempFileInfo.FullName;
            }

            return String.Empty;
        }

        public string GetFileList(string sourceField, string targetField, object value, Type targetType, out bool ignored)
        {
            ignored = false;

            var sourceDir = this.Conversion.Context.SourceDataDir + @"\..\..";

            var asUrl = 0;
            var url = this.Conversion.ActualRow["Url"];

            Int32.TryParse(this.Conversion.ActualRow["AsUrl"], out asUrl);

            // Mirrors GetURLAddress: a URL row yields no file, and a local row yields the existing
            // file's full path or empty text.
            if (asUrl == 1)
                return String.Empty;
            else if (this.Conversion.PicturesLocation.ContainsPathForPicture(url))
            {     
                var tempFileInfo = new FileInfo(Path.Combine(sourceDir, this.Conversion.PicturesLocation[url].ToString()));

                if (tempFileInfo.Exists)
                    return tempFileInfo.FullName;
            }

            return String.Empty;
        }
    }
}
