// Stands in for the Microsoft.mshtml primary interop assembly (no package serves it): the few
// MSHTML COM interfaces WYSIWYGEditor uses on WebBrowser.Document.DomDocument, declared as
// dispatch interfaces so only the members called need to be listed; they are bound by name.
using System.Runtime.InteropServices;

namespace mshtml
{
    [ComImport, Guid("332C4425-26CB-11D0-B483-00C04FD90119"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IHTMLDocument2
    {
        IHTMLElement body { get; }
        IHTMLSelectionObject selection { get; }
        string designMode { get; set; }
        bool execCommand(string cmdID, bool showUI, object value);
        object queryCommandValue(string cmdID);
    }

    [ComImport, Guid("3050F1FF-98B5-11CF-BB82-00AA00BDCE0B"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IHTMLElement
    {
        string innerHTML { get; set; }
    }

    [ComImport, Guid("3050F25A-98B5-11CF-BB82-00AA00BDCE0B"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IHTMLSelectionObject
    {
        object createRange();
    }

    [ComImport, Guid("3050F220-98B5-11CF-BB82-00AA00BDCE0B"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IHTMLTxtRange
    {
        string text { get; set; }
        void pasteHTML(string html);
    }
}
