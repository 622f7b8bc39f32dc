/*
 * Loads a font-family list once, in the constructor, from the text of every child of any list
 * element named FontFamily in the DesignInfo XML resource; errors are logged, leaving whatever was
 * added before them.
 */
using System.Collections.Generic;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib;
using System.Xml.Linq;
using System.Linq;
using System;
namespace Tortaza.SmartOffice.Client.OutlookAddin.SmartClientOLPlugin
{
    class DesignInfo
    {
        private List<string> _fontFamilyList = new List<string>();

        internal List<string> FontFamilyList
        {
            get { return _fontFamilyList; }
        }

        internal DesignInfo()
        {
            LoadXML();
        }

        private void LoadXML()
        {
            try
            {
                foreach (XElement ele in XDocument.Parse(SmartClientResources.DesignInfo).Descendants("list").Where(ele => ele.Attribute("name").Value == "FontFamily").Elements())
                {
                    // The linear check keeps first-seen order and drops repeats, so Arial listed
                    // twice yields one entry.
                    if (!_fontFamilyList.Contains(ele.Value))
                    {
                        _fontFamilyList.Add(ele.Value);
                    }
                }
            }
            catch (Exception e)
            {
                SIManager.Instance.LogException(e);
            }
        }
    }
}
