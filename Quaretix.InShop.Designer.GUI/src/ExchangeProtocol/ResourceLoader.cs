/*
 * Opens an embedded resource as a stream, taken either from the selected language's assembly or,
 * with no language manager, from this assembly. A namespace gives an exact resource name; without
 * one the names are scanned for a match.
 */
using System;
using System.IO;
using System.Reflection;
using Quaretix.InShop.Designer.Languages;

namespace Quaretix.InShop.Designer.GUI.ExchangeProtocol
{
    /// <summary>
    /// Provides functions to load embedded resource files
    /// </summary>
    internal static class ResourceLoader
    {
        public static Stream GetEmbeddedFile(LanguageManager languageManager, string fileName)
        {
            return GetEmbeddedFile(languageManager, null, fileName);
        }
        public static Stream GetEmbeddedFile(LanguageManager languageManager, string namespaceName, string fileName)
        {
            try
            {
                Assembly assembly;
                // A null manager selects this assembly, which is how callers reach resources that
                // are not translated.
                if (languageManager == null) assembly = Assembly.GetExecutingAssembly();
                else assembly = languageManager.SelectedLanguage.Instance.GetType().Assembly;
                if (!string.IsNullOrEmpty(namespaceName))
                {
                    // Exact name lookup; a missing resource gives null rather than an exception.
                    return assembly.GetManifestResourceStream(namespaceName + "." + fileName);
                }
                // retrieve the manifest which has all the resources
                String[] manifests = assembly.GetManifestResourceNames();

                // iterate through all the strings finding the one we want
                foreach (String rscName in manifests)
                {
                    // Case-insensitive, and matches either the whole name or a ".fileName" suffix;
                    // the first match in manifest order is returned.
                    if (rscName.ToLower() == fileName.ToLower() || rscName.ToLower().EndsWith("." + fileName.ToLower()))
                    {
                        // get a stream to the embedded file
                        return assembly.GetManifestResourceStream(rscName);
                    }
                }
                return null;
            }
            catch (Exception e)
            {
                // Any failure is rethrown with the file name; only the original message text is
                // carried over.
                throw new Exception(string.Format("Error loading resource file {0}", fileName) + ": " + e.Message);
            }
        }
    }
}
