// Stand-in for the browser engine of Mono's WinForms WebBrowser (Mono.WebBrowser's "webkit" engine
// slot: Mono loads the assembly "mono-webkit" and its class Mono.WebKit.WebBrowser when
// MONO_BROWSER_ENGINE=webkit). There is no browser here: this engine renders nothing; it holds the
// page as HTML text so that WebBrowser.DocumentText and Document.Body.InnerHtml/InnerText work
// (what the Outlook add-in's note editors read and write). Navigation, scripts and events do nothing.
using System;
using System.Net;
using System.Text.RegularExpressions;
using Mono.WebBrowser;
using Mono.WebBrowser.DOM;

namespace Mono.WebKit
{
    public class WebBrowser : IWebBrowser, INavigation
    {
        readonly Document document = new Document();
        bool loaded;

        /// <summary>The page counts as loaded when the control first asks for its document (the
        /// control subscribes to LoadFinished only after Load).</summary>
        void Loaded()
        {
            if (loaded) return;
            loaded = true;
            // A real engine raises LoadFinished once a page has loaded; this stub raises it
            // synchronously, inside the first read of Document, with about:blank whatever the page
            // holds.
            Finished("about:blank");
        }

        /// <summary>A load (first page, reload, navigation) ends at once: the control's document is ready again.</summary>
        void Finished(string url) => LoadFinished?.Invoke(this, new LoadFinishedEventArgs(url));

    bool IWebBrowser.Initialized => true;
    IWindow IWebBrowser.Window { get => default; }
    IDocument IWebBrowser.Document { get { Loaded(); return document; } }
    Boolean IWebBrowser.Offline { get => default; set { } }
    INavigation IWebBrowser.Navigation => this;
    event NodeEventHandler IWebBrowser.KeyDown { add { } remove { } }
    event NodeEventHandler IWebBrowser.KeyPress { add { } remove { } }
    event NodeEventHandler IWebBrowser.KeyUp { add { } remove { } }
    event NodeEventHandler IWebBrowser.MouseClick { add { } remove { } }
    event NodeEventHandler IWebBrowser.MouseDoubleClick { add { } remove { } }
    event NodeEventHandler IWebBrowser.MouseDown { add { } remove { } }
    event NodeEventHandler IWebBrowser.MouseEnter { add { } remove { } }
    event NodeEventHandler IWebBrowser.MouseLeave { add { } remove { } }
    event NodeEventHandler IWebBrowser.MouseMove { add { } remove { } }
    event NodeEventHandler IWebBrowser.MouseUp { add { } remove { } }
    event EventHandler IWebBrowser.Focus { add { } remove { } }
    event CreateNewWindowEventHandler IWebBrowser.CreateNewWindow { add { } remove { } }
    event AlertEventHandler IWebBrowser.Alert { add { } remove { } }
    event LoadStartedEventHandler IWebBrowser.LoadStarted { add { } remove { } }
    event LoadCommitedEventHandler IWebBrowser.LoadCommited { add { } remove { } }
    event ProgressChangedEventHandler IWebBrowser.ProgressChanged { add { } remove { } }
    public event LoadFinishedEventHandler LoadFinished;
    event StatusChangedEventHandler IWebBrowser.StatusChanged { add { } remove { } }
    event SecurityChangedEventHandler IWebBrowser.SecurityChanged { add { } remove { } }
    event ContextMenuEventHandler IWebBrowser.ContextMenuShown { add { } remove { } }
    event NavigationRequestedEventHandler IWebBrowser.NavigationRequested { add { } remove { } }
    bool IWebBrowser.Load(IntPtr handle, Int32 width, Int32 height) => true;
    void IWebBrowser.Shutdown() { }
    void IWebBrowser.FocusIn(FocusOption focus) { }
    void IWebBrowser.FocusOut() { }
    void IWebBrowser.Activate() { }
    void IWebBrowser.Deactivate() { }
    void IWebBrowser.Resize(Int32 width, Int32 height) { }
    void IWebBrowser.Render(Byte[] data) { }
    void IWebBrowser.Render(String html) { }
    void IWebBrowser.Render(String html, String uri, String contentType) { }
    void IWebBrowser.ExecuteScript(String script) { }
    Boolean INavigation.CanGoBack { get => default; }
    Boolean INavigation.CanGoForward { get => default; }
    Int32 INavigation.HistoryCount { get => default; }
    Boolean INavigation.Back() => default;
    Boolean INavigation.Forward() => default;
    void INavigation.Home() { }
    void INavigation.Reload() { Finished("about:blank"); }
    void INavigation.Reload(ReloadOption option) { Finished("about:blank"); }
    void INavigation.Stop() { }
    void INavigation.Go(Int32 index) { }
    void INavigation.Go(Int32 index, Boolean relative) { }
    /// <summary>
    /// No page is fetched: the body is emptied and the load reported finished at once, where a real
    /// engine loads the url's content.
    /// </summary>
    void INavigation.Go(String url) { document.Body.Html = ""; Finished(url); }
    void INavigation.Go(String url, LoadFlags flags) { document.Body.Html = ""; Finished(url); }
    }

    class Document : Node, IDocument
    {
        internal readonly Element Root = new Element("html"), Body = new Element("body");

        internal Document()
        {
            Root.Page = this;
        }

    /// <summary>
    /// Other document members give null, zero or false and their setters drop the value, so
    /// GetElementById and GetElementsByTagName find nothing even where the page has matches.
    /// </summary>
    IElement IDocument.Active { get => default; }
    String IDocument.ActiveLinkColor { get => default; set { } }
    IElementCollection IDocument.Anchors { get => default; }
    IElementCollection IDocument.Applets { get => default; }
    String IDocument.Background { get => default; set { } }
    String IDocument.BackColor { get => default; set { } }
    IElement IDocument.Body => Body;
    String IDocument.Charset { get => default; set { } }
    String IDocument.Cookie { get => default; set { } }
    IElement IDocument.DocumentElement => Root;
    IDocumentType IDocument.DocType { get => default; }
    String IDocument.Domain { get => default; }
    String IDocument.ForeColor { get => default; set { } }
    IElementCollection IDocument.Forms { get => default; }
    IElementCollection IDocument.Images { get => default; }
    IDOMImplementation IDocument.Implementation { get => default; }
    String IDocument.LinkColor { get => default; set { } }
    IElementCollection IDocument.Links { get => default; }
    IStylesheetList IDocument.Stylesheets { get => default; }
    String IDocument.Title { get => default; set { } }
    String IDocument.Url { get => default; }
    String IDocument.VisitedLinkColor { get => default; set { } }
    IWindow IDocument.Window { get => default; }
    event EventHandler IDocument.LoadStopped { add { } remove { } }
    IAttribute IDocument.CreateAttribute(String name) => default;
    IElement IDocument.CreateElement(String tagName) => default;
    IElement IDocument.GetElementById(String id) => default;
    IElement IDocument.GetElement(Int32 x, Int32 y) => default;
    IElementCollection IDocument.GetElementsByTagName(String id) => default;
    /// <summary>
    /// Only the body's inner part of the text is kept (see Element.Html); a head and the attributes
    /// of html and body are lost, where a browser parses them into the document.
    /// </summary>
    void IDocument.Write(String text) { Root.Html = text ?? ""; }
    String IDocument.InvokeScript(String script) => default;
    Int32 IDocument.GetHashCode() => default;
    }

    class Element : Node, IElement
    {
        internal readonly string Tag;
        internal Document Page;
        string html = "";

        internal Element(string tag) { Tag = tag; }

        /// <summary>The html element's text is the page: writing it keeps the body's part.</summary>
        internal string Html
        {
            get => Page != null ? "<head></head><body>" + Page.Body.Html + "</body>" : html;
            set
            {
                if (Page == null) { html = value; return; }
                Match m = Regex.Match(value, @"<body[^>]*>(.*)</body>", RegexOptions.Singleline | RegexOptions.IgnoreCase);
                Page.Body.Html = m.Success ? m.Groups[1].Value : value;
            }
        }

    IElementCollection IElement.All { get => default; }
    IElementCollection IElement.Children { get => default; }
    Int32 IElement.ClientWidth { get => default; }
    Int32 IElement.ClientHeight { get => default; }
    Int32 IElement.ScrollHeight { get => default; }
    Int32 IElement.ScrollWidth { get => default; }
    Int32 IElement.ScrollLeft { get => default; set { } }
    Int32 IElement.ScrollTop { get => default; set { } }
    Int32 IElement.OffsetHeight { get => default; }
    Int32 IElement.OffsetWidth { get => default; }
    Int32 IElement.OffsetLeft { get => default; }
    Int32 IElement.OffsetTop { get => default; }
    IElement IElement.OffsetParent { get => default; }
    /// <summary>
    /// Tags are stripped and entities decoded; unlike a browser's innerText, script and style
    /// contents stay and block ends or br give no line breaks, and the setter keeps line breaks as
    /// text rather than making br elements.
    /// </summary>
    string IElement.InnerText { get => WebUtility.HtmlDecode(Regex.Replace(Html, "<[^>]*>", "")); set => Html = WebUtility.HtmlEncode(value ?? ""); }
    string IElement.InnerHTML { get => Html; set => Html = value ?? ""; }
    String IElement.OuterText { get => default; set { } }
    /// <summary>
    /// The tag is written without attributes, and setting OuterHTML replaces only the inner
    /// content, where in a browser it replaces the element itself.
    /// </summary>
    string IElement.OuterHTML { get => "<" + Tag + ">" + Html + "</" + Tag + ">"; set => Html = value ?? ""; }
    String IElement.Style { get => default; set { } }
    Int32 IElement.TabIndex { get => default; set { } }
    string IElement.TagName => Tag.ToUpperInvariant();
    Boolean IElement.Disabled { get => default; set { } }
    System.IO.Stream IElement.ContentStream { get => default; }
    IElement IElement.AppendChild(IElement child) => default;
    void IElement.Blur() { }
    void IElement.Focus() { }
    Boolean IElement.HasAttribute(String name) => default;
    String IElement.GetAttribute(String name) => default;
    IElementCollection IElement.GetElementsByTagName(String id) => default;
    Int32 IElement.GetHashCode() => default;
    void IElement.ScrollIntoView(Boolean alignWithTop) { }
    void IElement.SetAttribute(String name, String value) { }
    }

    /// <summary>The DOM node members Document and Element share: none does anything.</summary>
    class Node : INode
    {
    IAttributeCollection INode.Attributes { get => default; }
    INodeList INode.ChildNodes { get => default; }
    INode INode.FirstChild { get => default; }
    INode INode.LastChild { get => default; }
    String INode.LocalName { get => default; }
    INode INode.Next { get => default; }
    IDocument INode.Owner { get => default; }
    INode INode.Parent { get => default; }
    INode INode.Previous { get => default; }
    NodeType INode.Type { get => default; }
    String INode.Value { get => default; set { } }
    IntPtr INode.AccessibleObject { get => default; }
    event NodeEventHandler INode.Click { add { } remove { } }
    event NodeEventHandler INode.DoubleClick { add { } remove { } }
    event NodeEventHandler INode.KeyDown { add { } remove { } }
    event NodeEventHandler INode.KeyPress { add { } remove { } }
    event NodeEventHandler INode.KeyUp { add { } remove { } }
    event NodeEventHandler INode.MouseDown { add { } remove { } }
    event NodeEventHandler INode.MouseEnter { add { } remove { } }
    event NodeEventHandler INode.MouseLeave { add { } remove { } }
    event NodeEventHandler INode.MouseMove { add { } remove { } }
    event NodeEventHandler INode.MouseOver { add { } remove { } }
    event NodeEventHandler INode.MouseUp { add { } remove { } }
    event NodeEventHandler INode.OnFocus { add { } remove { } }
    event NodeEventHandler INode.OnBlur { add { } remove { } }
    INode INode.InsertBefore(INode newChild, INode refChild) => default;
    INode INode.ReplaceChild(INode newChild, INode oldChild) => default;
    INode INode.RemoveChild(INode child) => default;
    INode INode.AppendChild(INode child) => default;
    void INode.FireEvent(String eventName) { }
    Int32 INode.GetHashCode() => default;
    Boolean INode.Equals(Object obj) => default;
    void INode.AttachEventHandler(String eventName, EventHandler handler) { }
    void INode.DetachEventHandler(String eventName, EventHandler handler) { }
    void INode.AttachEventHandler(String eventName, Delegate handler) { }
    void INode.DetachEventHandler(String eventName, Delegate handler) { }
    }
}
