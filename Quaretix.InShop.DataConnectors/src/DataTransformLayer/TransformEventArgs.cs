/*
 * Carries the data for one transform or copy step as event arguments: a source file, a target
 * file, and either a stylesheet path or stylesheet text. Two flags ride along: JustCopy and
 * DiscardTargetDataFile. The properties only store values and check nothing, and any field no
 * constructor sets keeps its default of null or false.
 */
using System;
using System.Xml.Xsl;

namespace Quaretix.InShop.DataConnectors.DataTransformLayer
{
    public class TransformEventArgs : EventArgs
    {
        #region Private Attributes
        private string _sourceDataFile;
        private string _styleSheetFile;
        private string _styleSheet;
        private string _targetDataFile;
        private bool _justCopy;
        private bool _discardTargetDataFile;
        #endregion

        public TransformEventArgs()
        {
        }

        /// <summary>
        /// Sets the stylesheet path but leaves JustCopy false and StyleSheet null; a call with
        /// three strings binds here rather than to the bool overload.
        /// </summary>
        public TransformEventArgs(string sourceDataFile, string styleSheetFile, string targetDataFile)
        {
            this.SourceDataFile = sourceDataFile;
            this.StyleSheetFile = styleSheetFile;
            this.TargetDataFile = targetDataFile;
        }

        /// <summary>
        /// Forwards to the bool overload with JustCopy false, so StyleSheetFile stays null, unlike
        /// with the three-string constructor.
        /// </summary>
        public TransformEventArgs(string sourceDataFile, string targetDataFile)
            : this(sourceDataFile, targetDataFile, false)
        { }

        public TransformEventArgs(string sourceDataFile, string targetDataFile, bool justCopy)
        {
            this.SourceDataFile = sourceDataFile;
            this.TargetDataFile = targetDataFile;
            this.JustCopy = justCopy;
        }

        #region Properties
        public string SourceDataFile
        {
            set { _sourceDataFile = value; }
            get { return _sourceDataFile; }
        }

        public string StyleSheetFile
        {
            set { _styleSheetFile = value; }
            get { return _styleSheetFile; }
        }

        /// <summary>
        /// Kept apart from StyleSheetFile and set by no constructor, so it stays null until
        /// assigned.
        /// </summary>
        public string StyleSheet
        {
            set { _styleSheet = value; }
            get { return _styleSheet; }
        }

        public string TargetDataFile
        {
            set { _targetDataFile = value; }
            get { return _targetDataFile; }
        }

        public bool JustCopy
        {
            get { return _justCopy; }
            set { _justCopy = value; }
        }

        public bool DiscardTargetDataFile
        {
            get { return _discardTargetDataFile; }
            set { _discardTargetDataFile = value; }
        }
        #endregion
    }
}
