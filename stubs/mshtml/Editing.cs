// Stand-in for the MSHTML (Internet Explorer) editing interfaces that the Outlook add-in's HTML
// note editors read through WebBrowser.Document.DomDocument. There is no MSHTML here: Mono's
// WebBrowser hands back no such document, so the editors' calls find none and do nothing.
// Only the members the add-in calls.
namespace mshtml
{
    public interface IHTMLStyle
    {
        object backgroundColor { get; set; }
    }

    public interface IHTMLElement
    {
        object getAttribute(string strAttributeName, int lFlags = 0);
        string tagName { get; }
        IHTMLElement parentElement { get; }
        IHTMLStyle style { get; }
    }

    public interface IHTMLSelectionObject
    {
        object createRange();
        string type { get; }
    }

    public interface IHTMLTxtRange
    {
        string htmlText { get; }
    }

    public interface IHTMLControlRange
    {
        IHTMLElement item(int index);
        int length { get; }
    }

    public interface IHTMLDocument2
    {
        IHTMLElement body { get; }
        string designMode { get; set; }
        string readyState { get; }
        IHTMLSelectionObject selection { get; }
        bool queryCommandEnabled(string cmdID);
        bool queryCommandState(string cmdID);
        object queryCommandValue(string cmdID);
    }
}
