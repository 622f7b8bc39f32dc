/*
 * Starts a document viewer whose main form is set up from an XML request file named on the command
 * line. Main parses the arguments into static fields, copies them onto Form_Main and runs that
 * form through ApplicationEx. When the application raises StartupNextInstance, the handler parses
 * the new command line into the same fields, then either closes the form or pushes the new values
 * to it and calls its Run. ProcessArguments is the only writer of these fields, and it leaves them
 * untouched when the file is missing or its request is refused.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections;
using System.Windows.Forms;
using static Tortaza.SmartOffice.Client.SmartDocumentViewer.Util;


namespace Tortaza.SmartOffice.Client.SmartDocumentViewer
{
    /// <summary>
    /// Application entry point.
    /// </summary>
    static class Program
    {

        #region VARIABLES

        /// <summary>
        /// Main Form
        /// </summary>
        private static Form _MainForm;

        /// <summary>
        /// Determines start service.
        /// </summary>
        private static bool _StartService;

        /// <summary>
        /// Determines end the program.
        /// </summary>
        private static bool _EndService;

        /// <summary>
        /// Image Id.
        /// </summary>
        private static string _ImageId;

        /// <summary>
        /// Link Id.
        /// </summary>
        private static string _LinkId;

        /// <summary>
        /// Link Table.
        /// </summary>
        private static string _LinkTable;

        /// <summary>
        /// Link Type.
        /// </summary>
        private static string _LinkType;

        /// <summary>
        /// Readonly.
        /// </summary>
        private static bool _Readonly;

        /// <summary>
        /// EzmailAttachment Id.
        /// </summary>
        private static string _EzmailAttachId;
        /// <summary>
        /// Ezmail Id
        /// </summary>
        private static string _EzmailId;
        #endregion

        #region STATIC METHODS

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        /// <param name="args">
        /// The first position holds '/svc', '/exit' or the file name;
        /// after '/svc' or '/exit' the second position holds the file name.
        /// </param>
        [STAThread]
        static void Main(string[] args)
        {
            try
            {
                Util.LogMessage("SmartDocumentViewer started.");
                ProcessArguments(args);
                // Service mode comes from the first command line here; afterwards the handler can
                // switch it on but never off.
                Config.Instance.IsServiceMode = _StartService;

                ApplicationEx app = new ApplicationEx();
                // The handler works on _MainForm, so it relies on the form created below already
                // existing when the event is raised.
                app.StartupNextInstance += new Microsoft.VisualBasic.ApplicationServices.StartupNextInstanceEventHandler(OnAppStartupNextInstance);
                // The form properties are all assigned before app.Run starts the message loop with
                // this form; null fields are passed on as they are.
                _MainForm = new Form_Main();
                ((Form_Main)_MainForm).ImageId = _ImageId;
                ((Form_Main)_MainForm).EzmailAttachId = _EzmailAttachId;
                ((Form_Main)_MainForm).LinkId = _LinkId;
                ((Form_Main)_MainForm).LinkTable = _LinkTable;
                ((Form_Main)_MainForm).LinkType = _LinkType;
                ((Form_Main)_MainForm).Readonly = _Readonly;
                ((Form_Main)_MainForm).EzmailId = _EzmailId;
                app.Run(_MainForm);
            }
            catch (Exception ex)
            {
                // Any failure, including one from the running form, is logged and not rethrown;
                // the finally block flushes the log on both paths.
                Util.LogException(ex);
            }
            finally
            {
                Util.LogFlush();
            }
        }

        /// <summary>
        /// Handles the arguments passed to a later started instance.
        /// </summary>
        private static void OnAppStartupNextInstance(object sender,
            Microsoft.VisualBasic.ApplicationServices.StartupNextInstanceEventArgs e)
        {
            try
            {
                // e.CommandLine is copied through an ArrayList only to get the string array that
                // ProcessArguments takes.
                ArrayList args = new ArrayList(e.CommandLine);
                string[] arr = (string[])args.ToArray(typeof(string));
                // An image request clears the ezmail id and an ezmail request the image fields; a
                // request that ProcessArguments refuses leaves the values of the earlier one.
                ProcessArguments(arr);

                // Only a true value is copied, so a later request without '/svc' does not turn
                // service mode off.
                if (_StartService)
                    Config.Instance.IsServiceMode = _StartService;

                // With '/exit' the named file is still parsed, but its values are not pushed to
                // the form before it closes.
                if (_EndService)
                {
                    _MainForm.Close();
                }
                else
                {
                    ((Form_Main)_MainForm).ImageId = _ImageId;
                    ((Form_Main)_MainForm).EzmailAttachId = _EzmailAttachId;
                    ((Form_Main)_MainForm).LinkId = _LinkId;
                    ((Form_Main)_MainForm).LinkTable = _LinkTable;
                    ((Form_Main)_MainForm).LinkType = _LinkType;
                    ((Form_Main)_MainForm).Readonly = _Readonly;
                    ((Form_Main)_MainForm).EzmailId = _EzmailId;
                    ((Form_Main)_MainForm).Run();
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown to the code that raised the event.
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// Reads and validates comand line argument.
        /// </summary>
        /// <param name="args"></param>
        private static void ProcessArguments(string[] args)
        {
            try
            {
                // An empty argument list changes nothing, so both flags and all request fields
                // keep their earlier values.
                if (args.Length > 0)
                {
                    // Switch matching is exact and case-sensitive: "/SVC" is not a switch and
                    // would be taken as the file path.
                    _StartService = args[0].Equals("/svc");
                    _EndService = args[0].Equals("/exit");

                    // With a switch, the path must be in the second position; a lone "/svc" makes
                    // args[1] throw, which the catch logs, while the flags set above stay set.
                    string filePath = (_StartService || _EndService) ? args[1] : args[0];

                    // A path that does not exist is ignored without logging, leaving the request
                    // fields unchanged.
                    if (File.Exists(filePath))
                    {
                        XmlDocument doc = new XmlDocument();
                        // A null resolver stops the loader from fetching external DTDs or entities
                        // that the file refers to.
                        doc.XmlResolver = null;
                        doc.Load(filePath);

                        // Only the first <image> element is read; <ezmail> is looked for only when
                        // the file has no <image> element.
                        XmlNodeList xmlNodeList = doc.GetElementsByTagName("image");
                        if (xmlNodeList != null && xmlNodeList.Count > 0)
                        {
                            XmlNode node = xmlNodeList[0];

                            // Attribute names here are camel-case (officeId), while the ezmail
                            // branch reads lower-case officeid and ezmailid.
                            string officeId = SmartUtil.GetAttributeValue(ref node, "officeId");
                            string imageId = SmartUtil.GetAttributeValue(ref node, "imageId");
                            string linkId = SmartUtil.GetAttributeValue(ref node, "linkId");
                            string linkTable = SmartUtil.GetAttributeValue(ref node, "linkTable");
                            string linkType = SmartUtil.GetAttributeValue(ref node, "linkType");

                            string readOnly = SmartUtil.GetAttributeValue(ref node, "readOnly");
                            string ezId = SmartUtil.GetAttributeValue(ref node, "ezmailattachId");

                            string appCode = SmartUtil.GetAttributeValue(ref node, "appCode");


                            // A request needs an office id and at least one of imageId or
                            // ezmailattachId; otherwise the method returns before any field
                            // changes.
                            if (string.IsNullOrEmpty(officeId) || (string.IsNullOrEmpty(imageId) && string.IsNullOrEmpty(ezId)))
                                return;

                            // Non-empty ids are qualified with the office id, e.g. officeId "7"
                            // and imageId "42" give "Image.7.42"; empty ones are stored as they
                            // came back.
                            _ImageId = string.IsNullOrEmpty(imageId) ? imageId : String.Format("Image.{0}.{1}", officeId, imageId);
                            _EzmailAttachId = string.IsNullOrEmpty(ezId) ? ezId : String.Format("EZMailAttachment.{0}.{1}", officeId, ezId);
                            // E.g. officeId "7" and linkId "9" give "7.9".
                            _LinkId = string.IsNullOrEmpty(linkId) ? linkId : String.Format("{0}.{1}", officeId, linkId);
                            _LinkTable = linkTable;
                            _LinkType = linkType;
                            _Readonly = SmartUtil.ToBool(readOnly);
                            _EzmailId = null;

                         }
                        else
                        {
                            xmlNodeList = doc.GetElementsByTagName("ezmail");
                            if (xmlNodeList != null && xmlNodeList.Count > 0)
                            {
                                XmlNode node = xmlNodeList[0];

                                string officeId = SmartUtil.GetAttributeValue(ref node, "officeid");
                                string ezmailId = SmartUtil.GetAttributeValue(ref node, "ezmailid");
                                string appCode = SmartUtil.GetAttributeValue(ref node, "appCode");

                                 // The method returns only when both are empty; if just one is
                                 // present the id is still built, e.g. officeid "7" with no
                                 // ezmailid gives "EZMail.7.".
                                 if (string.IsNullOrEmpty(officeId) && string.IsNullOrEmpty(ezmailId))
                                    return;

                                 _EzmailId = String.Format("EZMail.{0}.{1}", officeId, ezmailId);
                                 _ImageId = null;
                                 _EzmailAttachId = null;
                                 _LinkId = null;
                                 _LinkTable = null;
                                 _LinkType = null;
                                 _Readonly = false;

                            }
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                // Reading or parsing errors are logged and swallowed, so the caller goes on with
                // whatever fields were set before the failure.
                Util.LogException(ex);
            }
        }

        #endregion

    }
    
}
