/*
 * Reduces a CSS file by removing comments, extra blank lines and leading indentation, and writes
 * the result next to the source as a ".min" file. MinimizeFile decides whether work is needed by
 * comparing timestamps. It then calls MinimizeCssFromFile, which reads the text and passes it to
 * GetMinimizedCss, the token-based filter. The outcome is reported through MinimizeFileResult
 * rather than through exceptions for the expected cases.
 */
using System;
using System.IO;
using Quaretix.InShop.Designer.DesignerUtilities;

namespace Quaretix.InShop.DataExchange
{
    public class CssMinimizer
    {
        public static MinimizeFileResult MinimizeFile(string sourceFileName, bool force)
        {
            // Uses the default options, which have every flag set to true.
            return MinimizeFile(sourceFileName, force, new CssMinimizeOptions());
        }

        public static MinimizeFileResult MinimizeFile(string sourceFileName, bool force, CssMinimizeOptions options)
        {
            MinimizeFileResult result = new MinimizeFileResult();
            result.OriginalFileName = sourceFileName;

            if (File.Exists(sourceFileName))
            {
                FileInfo sourceInfo = new FileInfo(sourceFileName);
                result.OriginalSize = sourceInfo.Length;

                string dirName = Path.GetDirectoryName(sourceFileName);
                string basename = Path.GetFileNameWithoutExtension(sourceFileName);
                string ext = Path.GetExtension(sourceFileName);
                if (!String.IsNullOrEmpty(ext) && !ext.StartsWith("."))
                    ext = "." + ext;

                // For example, "C:\site\style.css" gives the destination "C:\site\style.min.css"
                // in the same directory.
                string filename = basename + ".min" + ext;

                string destinationName = Path.Combine(dirName, filename);

                bool needMinimize = true;
                try
                {
                    // Without force, an existing destination is rebuilt only when the source was
                    // written more recently than it; otherwise the result is SKIPPED.
                    if (!force)
                    {
                        if (File.Exists(destinationName))
                        {
                            DateTime sourceTime = File.GetLastWriteTime(sourceFileName);
                            DateTime destTime = File.GetLastWriteTime(destinationName);
                            needMinimize = sourceTime > destTime;
                        }
                    }

                    if (needMinimize)
                    {
                        string minimizedText = MinimizeCssFromFile(sourceFileName, options);

                        // MinimizedSize holds the character count of the produced text, not the
                        // size of a file on disk.
                        result.MinimizedSize = minimizedText.Length;
                        if (!String.IsNullOrEmpty(minimizedText))
                        {
                            // The output is written only when it is shorter than the source file
                            // length. For example, 1200 reduced to 900 gives MINIMIZED; text that
                            // stays at 1200 gives UNCHANGED and writes nothing.
                            if (minimizedText.Length < result.OriginalSize)
                            {
                                SaveTextFile(destinationName, minimizedText);
                                result.Result = MinimizeResultEnum.MINIMIZED;
                            }
                            else
                            {
                                result.Result = MinimizeResultEnum.UNCHANGED;
                            }
                        }
                        else
                        {
                            result.Result = MinimizeResultEnum.FAILED;
                        }
                    }
                    else
                    {
                        result.Result = MinimizeResultEnum.SKIPPED;
                    }
                }
                finally
                {
                    // Any existing destination is deleted unless this run produced or kept it, so
                    // UNCHANGED or FAILED leaves no stale .min file. If an exception escapes,
                    // Result still holds its default SOURCENOTFOUND, so the destination is removed
                    // in that case too.
                    if (File.Exists(destinationName))
                    {
                        if (result.Result != MinimizeResultEnum.MINIMIZED && result.Result != MinimizeResultEnum.SKIPPED)
                        {
                            File.Delete(destinationName);
                        }
                    }
                }
            }
            else
            {
                result.Result = MinimizeResultEnum.SOURCENOTFOUND;
            }
            return result;
        }

        public static string MinimizeCssFromFile(string sourceFileName, CssMinimizeOptions options)
        {

            string sourceText = File.ReadAllText(sourceFileName);
            string result = GetMinimizedCss(sourceText, options);

            return result;
        }

        public static string GetMinimizedCss(string cssSource, CssMinimizeOptions options)
        {
            if (options == null)
                options = new CssMinimizeOptions();

            var tokenizer = new StringTokenizer(cssSource);
            tokenizer.Options.RemarkStart = @"/*";
            tokenizer.Options.RemarkEnd = @"*/";
            tokenizer.Options.RemarksEnabled = true;

            string result = string.Empty;

            Token token = tokenizer.Next();
            Token lastToken = null;
            // formerValue records whether the previous EOL was already part of a run of
            // consecutive EOLs. With the default options, a run of line breaks keeps at most two.
            // For example, "a\n\n\n\nb" becomes "a\n\nb", so one empty row survives.
            bool formerValue = true;
            while (token != null && token.Kind != TokenKind.EOF)
            {
                if (token.Kind != TokenKind.Remark)
                {
                    bool writeToken = true;

                    if (options.OmitEmptyRows && token.Kind == TokenKind.EOL && lastToken != null && lastToken.Kind == TokenKind.EOL)
                    {   //pokud jsou po sobě dva EOL, druhý vynechat
                        //pokud je druhý, zobrazit jej jen pokud je OneEmptyRowEnabled && předchozí token nebyl EOL
                        writeToken = false;
                        if (options.OneEmptyRowEnabled)
                        {
                            if (!formerValue)
                                writeToken = true;
                        }
                        formerValue = true;
                    }
                    else
                        formerValue = false;

                    // Whitespace is dropped at the start of the text and after a line break.
                    // Because lastToken never holds whitespace or remarks, indentation split by a
                    // comment is also dropped.
                    if (options.TrimLeft)
                    {
                        if (token.Kind == TokenKind.WhiteSpace && (lastToken == null || lastToken.Kind == TokenKind.EOL))
                            writeToken = false;
                    }

                    if (writeToken)
                        result += token.Value;

                    // Whitespace is not kept as lastToken, so the EOL and line-start checks see
                    // through spaces and tabs; for example, "\n  \n" still counts as two
                    // consecutive EOLs.
                    if (token.Kind != TokenKind.WhiteSpace)
                        lastToken = token;
                }
                token = tokenizer.Next();
            }

            return result;
        }

        static void SaveTextFile(string fileName, string text)
        {
            // Opening with append set to false overwrites any existing file.
            using (var file = new StreamWriter(fileName, false))
            {
                file.Write(text);
            }
        }
        
        /// <summary>
        /// Carries the outcome of one MinimizeFile call; OriginalSize is the source length in
        /// bytes.
        /// </summary>
        public class MinimizeFileResult
        {
            string _originalFileName;

            public string OriginalFileName
            {
                get { return _originalFileName; }
                set { _originalFileName = value; }
            }

            MinimizeResultEnum _result;

            public MinimizeResultEnum Result
            {
                get { return _result; }
                set { _result = value; }
            }
            long _originalSize;

            public long OriginalSize
            {
                get { return _originalSize; }
                set { _originalSize = value; }
            }
            long _minimizedSize;

            public long MinimizedSize
            {
                get { return _minimizedSize; }
                set { _minimizedSize = value; }
            }

        }

        /// <summary>
        /// All flags default to true.
        /// </summary>
        public class CssMinimizeOptions
        {
            public bool OmitRemarks = true;
            public bool OmitEmptyRows = true;
            public bool OneEmptyRowEnabled = true;
            public bool TrimLeft = true;       
        }

        public enum MinimizeResultEnum
        {
            /// <summary>
            /// SOURCENOTFOUND is the first member, so it is also the default value of a new
            /// result's Result.
            /// </summary>
            SOURCENOTFOUND, SKIPPED, FAILED, UNCHANGED, MINIMIZED
        }
    }
}
