using System.Drawing;
using Quaretix.InShop.DataConnectors.Log;
using Quaretix.InShop.Designer.GUI.Components.Properties;
using LogMessage = Quaretix.InShop.DataConnectors.Log.File.Message;
using TransformSection = Quaretix.InShop.DataConnectors.Log.File.TransformSection;

namespace Quaretix.InShop.Designer.GUI.Components
{
    /// <summary>
    /// One row of the LogProtocolViewer grids: a log message with its type. The grid columns bind
    /// by DataPropertyName to Icon and Text.
    /// </summary>
    public class UIItem
    {
        private MessageType type;
        private string text;

        public UIItem(LogMessage message)
            : this(message.Type, message.Text)
        {
        }

        public UIItem(MessageType type, string text)
        {
            this.type = type;
            this.text = text;
        }

        public MessageType Type
        {
            get { return type; }
        }

        public string Text
        {
            get { return text; }
        }

        /// <summary>
        /// Icon of the message type shown in the first grid column.
        /// </summary>
        public Image Icon
        {
            get
            {
                switch (type)
                {
                    case MessageType.Warning:
                        return Resources.Warning;
                    case MessageType.Error:
                        return Resources.criticalError_36x36;
                    default:
                        return Resources.Info;
                }
            }
        }
    }

    /// <summary>
    /// A message of a transform section, with the section's files (shown in the transform grid and
    /// opened from its context menu).
    /// </summary>
    public class UIItemTransform : UIItem
    {
        private string sourceFile;
        private string targetFile;
        private string stylesheet;

        public UIItemTransform(LogMessage message, TransformSection section)
            : base(message)
        {
            sourceFile = section.SourceDataFile;
            targetFile = section.TargetDataFile;
            stylesheet = section.StyleSheet;
        }

        public string SourceFile
        {
            get { return sourceFile; }
        }

        public string TargetFile
        {
            get { return targetFile; }
        }

        public string Stylesheet
        {
            get { return stylesheet; }
        }
    }
}
