/*
 * Declares one CSS background layer as editable properties: the image and its URL, the attachment,
 * the repeat and the position, with attachment and repeat limited to BackgroundElement's enums. An
 * event carries warnings to the host.
 */
using System;
using System.Windows.Forms;
using Quaretix.InShop.Designer.DesignerUtilities;
using Quaretix.InShop.Designer.Modules.LayoutModule;

namespace Quaretix.InShop.Designer.Modules.CssSettingsClientComponents
{
    public interface ICssBackgroundLayerControl
    {
        string ImageUrl { get;set;}
        string Image{ get;set;}
        BackgroundElement.AttachmentEnum BackgroundAttachment { get;set;}
        BackgroundElement.RepeatEnum BackgroundRepeat { get;set;}
        string BackgroundPosition { get;set;}

        event EventHandler<WarningEventArgs> OnWarning;
    }
}
