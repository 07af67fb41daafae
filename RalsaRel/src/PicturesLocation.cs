/*
 * Builds a lookup from bare picture file names to the full paths listed in a picture list file.
 * The list is either the configured CSV import picture file or UploadPictures.txt in the parent of
 * the source directory. The file is read once in the constructor. The indexer and
 * ContainsPathForPicture answer later queries, and ArePictures records whether the list exists;
 * LoadStoreIDToIDES can clear it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using LumenWorks.Framework.IO.Csv;

namespace RalsaRel
{
    public class PicturesLocation
    {
        private Dictionary<string, string> _picturesLocation;
        private Boolean _arePictures;

        public PicturesLocation(bool importFromInshop3, string sourceDataDir, string csvImportPictureFile)
        {
            string pictFileName;
            // The configured file is used only outside Inshop3 mode; otherwise, or when it is
            // empty, UploadPictures.txt beside the source directory is used.
            if (!importFromInshop3 && !string.IsNullOrEmpty(csvImportPictureFile))
            {
                pictFileName = csvImportPictureFile;
            }
            else
            {
                pictFileName = Path.Combine(sourceDataDir, @"..\UploadPictures.txt");
            }

            _arePictures = File.Exists(pictFileName);
            _picturesLocation = LoadPicturesToTable(pictFileName, false, ';', '"', QuoteHandlingMethod.Accepted, '\\', '#', true);

        }

        public String this[String name]
        {
            get
            {
                // Returns null rather than throwing for names not in the list.
                return _picturesLocation.ContainsKey(name) ? _picturesLocation[name] : null;
            }
        }
        public Boolean ArePictures
        {
            get
            {
                return _arePictures;

            }
            set
            {
                _arePictures = value;
            }
        }
        public bool ContainsPathForPicture(string picture)
        {

            return _picturesLocation.ContainsKey(picture);
        }
        /// <summary>
        /// Reads Windows-1250 text with no header row and keeps only the first column. Keys are
        /// Path.GetFileName of each path; for example C:\pics\a.jpg is stored under "a.jpg", and
        /// for duplicate file names the first path wins. A missing file yields an empty dictionary.
        /// </summary>
        private Dictionary<string, string> LoadPicturesToTable(string pictFileName, Boolean hasHeaders, char delimiter, char quote, QuoteHandlingMethod quote_handling, char escape, char comment, bool trim_spaces)
        {
            Dictionary<string, string> dict = new Dictionary<string, string>();
            if (String.IsNullOrEmpty(pictFileName) || !File.Exists(pictFileName)) return dict;
            using (StreamReader reader = new StreamReader(pictFileName, System.Text.Encoding.GetEncoding(1250)))
            {
                using (CsvReader CsvReaderObject = new CsvReader(reader, hasHeaders, delimiter, quote, quote_handling, escape, comment, trim_spaces))
                {
                    CsvReaderObject.SupportsMultiline = false;
                    while (CsvReaderObject.ReadNextRecord())
                    {
                        string path = CsvReaderObject[0].ToString();
                        string filename = Path.GetFileName(path);
                        if (!dict.ContainsKey(filename))
                            dict.Add(filename, path);
                    }
                }
            }
            return dict;
        }
    }
}
