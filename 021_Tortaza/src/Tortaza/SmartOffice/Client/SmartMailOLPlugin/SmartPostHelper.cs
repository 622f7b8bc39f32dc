/*
 * Hands one mail item, or a set of them, to a separate SmartPost executable whose path comes from
 * Util.GetPathFromProgid. Each public Post method stores its arguments in instance fields.
 * GetParamFile then builds an XML parameter file from a resource template, using those fields and
 * the mail's XML encoded by Util.String2Base64. RunSmartPost launches the executable with that
 * file's path and returns without waiting. GetZipLogFile runs the same executable with "-l" and
 * waits for it to finish.
 */
using System;
using System.Xml;
using System.Diagnostics;

namespace Tortaza.SmartOffice.Client.SmartMailOLPlugin
{
	internal class SmartPostHelper
	{
      /// <summary>
      /// The single mail that PostMail and PostMailToPolicy serialize; GetParamFile reads it only
      /// when called with false.
      /// </summary>
      SmartObject _MailObject;
      /// <summary>
      /// The set that PostMultipleMailItems serializes; GetParamFile reads it only when called with
      /// true.
      /// </summary>
      SmartObjectArray _MailObjects;

      bool _ShowUI;
      bool _PostMailToPolicy;
      bool _PostMultipleMailItems;
      /// <summary>
      /// Written into the parameter file with Convert.ToString; for example, 2 is stored as "2".
      /// </summary>
      int _UIOption;
      int _ContextSearchOption;

      public SmartPostHelper()
      {

      }

      /// <summary>
      /// _PostMailToPolicy and _PostMultipleMailItems are reset here, so flags set by an earlier
      /// call on the same instance are written as "0".
      /// </summary>
      public void PostMail(SmartObject oMailObject, bool ShowUI, int UIOption, int ContextSearchOption)
      {
         try
         {
            this._MailObject = oMailObject;
            this._ShowUI = ShowUI;
            this._UIOption = UIOption;
            this._ContextSearchOption = ContextSearchOption;
            this._PostMailToPolicy = false;
            this._PostMultipleMailItems = false;

            // This must come after the fields are assigned, because GetParamFile reads them
            // instead of taking them as arguments.
            string paramFilePath = GetParamFile(false);

            RunSmartPost(paramFilePath);
         }
         catch (Exception ex)
         {
            Util.LogException(ex);
         }
      }

      /// <summary>
      /// Sets _PostMultipleMailItems. A later PostMail on this instance clears it again before
      /// writing that flag.
      /// </summary>
      public void PostMultipleMailItems(SmartObjectArray oMailObjects, bool ShowUI, int UIOption, int ContextSearchOption)
      {
         try
         {
            this._MailObjects = oMailObjects;
            this._ShowUI = ShowUI;
            this._UIOption = UIOption;
            this._ContextSearchOption = ContextSearchOption;
            this._PostMultipleMailItems = true;

            string paramFilePath = GetParamFile(true);

            RunSmartPost(paramFilePath);
         }
         catch (Exception ex)
         {
            Util.LogException(ex);
         }
      }

      public void PostMailToPolicy(SmartObject oMailObject, int UIOption, int ContextSearchOption)
      {
         try
         {
            this._MailObject = oMailObject;
            this._UIOption = UIOption;
            this._ContextSearchOption = ContextSearchOption;
            this._PostMailToPolicy = true;
            // Policy posting always writes "0" for the show-UI node, whatever an earlier call left
            // in _ShowUI.
            this._ShowUI = false;

            string paramFilePath = GetParamFile(false);

            RunSmartPost(paramFilePath);
         }
         catch (Exception ex)
         {
            Util.LogException(ex);
         }
      }

      public string GetZipLogFile()
      {
         string _LogFile = string.Empty;

         try
         {
            string fileName = Util.GetPathFromProgid("SmartOffice.SmartPost.SmartPostClass");

            Process p = new Process();
            p.EnableRaisingEvents = true;
            p.StartInfo.FileName = fileName;
            p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            p.StartInfo.UseShellExecute = true;
            p.StartInfo.Arguments = "-l";

            p.Start();
            // Blocks the caller until the log process ends, so the path below is built only after
            // it has run.
            p.WaitForExit();

            // Path.GetTempPath ends with a directory separator, so appending the name gives a full
            // path. The path is returned whether or not the process wrote the file.
            _LogFile = System.IO.Path.GetTempPath() + Constants.ZIP_LOGFILE_NAME;
         }
         catch (Exception ex)
         {
            Util.LogException(ex);
         }

         // Empty when resolving the path or starting the process threw.
         return _LogFile;
      }

      private string GetParamFile(bool bPostMultipleItems)
      {
         string _paramFile = string.Empty;

         try
         {
            //Instantiate dom with template
            XmlDocument dom = new XmlDocument();
            // The template is the document whose nodes the SmartPostParamTags XPaths below
            // address.
            dom.LoadXml(Resource.SmartPostParam_Template);

            //Set Nodes
            Util.SetNodeValue(ref dom, SmartPostParamTags.XPATH_APPNAME, ResourceHelper.AppName);
            Util.SetNodeValue(ref dom, SmartPostParamTags.XPATH_SHOW_UI, (this._ShowUI) ? "1" : "0");
            Util.SetNodeValue(ref dom, SmartPostParamTags.XPATH_UI_OPTION, Convert.ToString(this._UIOption));
            Util.SetNodeValue(ref dom, SmartPostParamTags.XPATH_POSTMAIL_TO_POLICY, (this._PostMailToPolicy) ? "1" : "0");
            Util.SetNodeValue(ref dom, SmartPostParamTags.XPATH_CONTEXT_SEARCH_OPTION, Convert.ToString(this._ContextSearchOption));

            if (bPostMultipleItems)
            {
               Util.SetNodeValue(ref dom, SmartPostParamTags.XPATH_POST_MULTIPLE_MAILITEMS, (this._PostMultipleMailItems) ? "1" : "0");
               // The serialized set goes through Util.String2Base64 and is stored as the text
               // value of one node.
               Util.SetNodeValue(ref dom, SmartPostParamTags.XPATH_MAIL_DETAIL, Util.String2Base64(this._MailObjects.ToXml()));
            }
            else
            {
               Util.SetNodeValue(ref dom, SmartPostParamTags.XPATH_POST_MULTIPLE_MAILITEMS, (this._PostMultipleMailItems) ? "1" : "0");
               Util.SetNodeValue(ref dom, SmartPostParamTags.XPATH_MAIL_DETAIL, Util.String2Base64(this._MailObject.ToXml()));
            }

            //Save Param file
            string paramFile = Util.GetTempFile();
            dom.Save(paramFile);

            _paramFile = paramFile;
         }
         catch (Exception ex)
         {
            Util.LogException(ex);
         }

         return _paramFile;
      }

		private void RunSmartPost(string ParamFilePath)
		{
         try
         {
            //Get SmartPost command Line
            string fileName = Util.GetPathFromProgid("SmartOffice.SmartPost.SmartPostClass");
            Process p = new Process();
            p.EnableRaisingEvents = false;
            p.StartInfo.FileName = fileName;
            p.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
            p.StartInfo.UseShellExecute = true;
            // Quoting keeps a path with spaces as one argument; for example, a path C:\Temp
            // Dir\p.tmp becomes -m "C:\Temp Dir\p.tmp".
            p.StartInfo.Arguments = "-m \"" + ParamFilePath + "\"";

            // Start returns at once and nothing waits for SmartPost to exit, unlike GetZipLogFile.
            p.Start();
         }
         catch (Exception ex)
         {
            Util.LogException(ex);
         }
		}
	}
}
