/*
 * Sets up the Money transformation layer. The constructor adds a Money-specific XSL extension to
 * the base transformator, and source file names containing a wildcard are resolved to one real
 * file.
 */
using System;
using System.Linq;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;
using Quaretix.InShop.DataConnectors.DataTransformLayer;
using Quaretix.InShop.DataConnectors.Relations;
using Quaretix.InShop.Utils;
using System.IO;
using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataConnectors.Log;

namespace Quaretix.InShop.MoneyConnectors
{
    internal class MoneyDataTransformator : DataConnectorTransformator
    {
        public MoneyDataTransformator(Configuration configuration, IRelationDatabase relationDatabase)
            : base(configuration, relationDatabase)
        {
            this.XslExtensions.Add(new XslExtensionItem(new MoneyXslExtension(configuration, relationDatabase)));
        }

        protected override string GetSourceDataFile(string path, string file)
        {
            // No match throws FileNotFoundException and a single match is used directly. Among
            // several matches, the most recently written file wins. With equal times, the first in
            // GetFiles order is kept, because the comparison is strict.
            if (file.Contains("*"))
            {
                var files = new DirectoryInfo(path).GetFiles(file);
                if (files.Length == 0)
                    throw new FileNotFoundException(string.Format("Nebyl nalezen zdrojový soubor {0}.", file));
                else if (files.Length == 1)
                    return files[0].FullName;
                else
                {
                    DateTime lastWriteTime = DateTime.MinValue;
                    string fileName = string.Empty;
                    foreach (var f in files)
                    {
                        if (f.LastWriteTime > lastWriteTime)
                        {
                            lastWriteTime = f.LastWriteTime;
                            fileName = f.FullName;
                        }
                    }
                    return fileName;
                }
            }
            else
                return base.GetSourceDataFile(path, file);
        }
    }
}
