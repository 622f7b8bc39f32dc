using System;
using System.IO;
using System.Xml;
using Tortaza.SmartOffice.Client.SmartPost.Constants;
using Tortaza.SmartOffice.Client.SmartPost.Util;

namespace Tortaza.SmartOffice.Client.SmartPost
{
    /// <summary>
    /// Reads an existing request document (RtReq record) whose id a file posting names in
    /// __LinkId with __InsertRequest "0": its document file becomes the file to post, and its
    /// other columns are read with GetAttrValue.
    /// </summary>
    class PostFileEx
    {
        private SmartObject m_RtReq = new SmartObject();

        public SmartObjectArray GetRtReqFiles(string linkId)
        {
            SmartObjectArray oFiles = new SmartObjectArray();
            try
            {
                SIManager oSIManager = SIManager.Instance;
                XmlNode req = oSIManager.LoadXMLTemplate(SIRequestXMLIds.RTREQ_SEARCH);
                oSIManager.SetNodeValue(req, "search/condition/expr/v", linkId);
                string strRes = oSIManager.SendRequestXML(req.OuterXml);
                SmartObjectArray oRecords = oSIManager.ParseResponse2(strRes, ConfigManager.Instance.GetResponseTemplate("RTREQ_SEARCH"));
                if (SmartObjectArray.IsNullOrEmpty(oRecords))
                    return oFiles;
                m_RtReq = oRecords.GetAt(0);
                string strURL = m_RtReq.GetAttrValue("DocumentURL");
                if (!string.IsNullOrEmpty(strURL) && File.Exists(strURL))
                {
                    SmartObject oFile = PostFile.GetFileObject(new FileInfo(strURL));
                    oFiles.Add(oFile);
                }
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
            return oFiles;
        }

        public string GetAttrValue(string name)
        {
            return m_RtReq.GetAttrValue(name);
        }
    }
}
