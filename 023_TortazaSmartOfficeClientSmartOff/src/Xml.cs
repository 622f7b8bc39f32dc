using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;

namespace Tortaza.SmartOffice.Client.SmartOfficeClientLib
{
    /// <summary>
    ///  This class is used to extract the data from given xml
    /// </summary>
    public static class Xml
    {
        /// <summary>
        /// Session IDs are stored as an XML comment whose text starts with this prefix, so the
        /// reader, writer and remover must all use the same value.
        /// </summary>
        private const string SOJSESSIONID_PREFIX = "SOJSESSIONID#";

        /// <summary>
        /// This method return the first node value for the given XPath
        /// </summary>
        /// <param name="xml">xml string</param>
        /// <param name="nodeXPath">xml path</param>
        /// <returns>node value</returns>
        public static string GetNodeValue(string xml, string nodeXPath)
        {
            // An unparsable string yields a null root, which the overload below turns into an
            // empty string, so bad XML never throws to the caller.
            return Xml.GetNodeValue(Xml.GetRootElement(xml), nodeXPath);
        }

        /// <summary>
        /// This method return the first node value for the given XPath
        /// </summary>
        /// <param name="parentElement">XML string</param>
        /// <param name="nodeXPath">XPath string</param>
        /// <returns>node value</returns>
        public static string GetNodeValue(this XElement element, string nodeXPath)
        {
            string retValue = string.Empty;
            try
            {
                // A null element or an empty path returns string.Empty, so callers cannot tell
                // "node missing" from "node has empty text".
                if (element == null || string.IsNullOrEmpty(nodeXPath)) { return retValue; }
                string xpath = nodeXPath;
                string attrName = string.Empty;

                // A final "@name" step is taken as an attribute name, e.g. "a/b/@id"
                // selects element "a/b" and reads attribute "id". An "@" inside a predicate such
                // as "x[@key='k']" stays part of the element path.
                int pos = nodeXPath.LastIndexOf("@");
                if (pos >= 0 && (pos == 0 || nodeXPath[pos - 1] == '/') && nodeXPath.IndexOfAny(new char[] { ']', '/' }, pos) < 0)
                {
                    // Trailing slashes are trimmed so "a/b/@id" becomes "a/b". A bare "@id" leaves
                    // an empty path, and the next line then reads the attribute from the element
                    // itself.
                    xpath = nodeXPath.Substring(0, pos).TrimEnd(new char[] { '/' });
                    attrName = nodeXPath.Substring(pos + 1);
                }
                var node = string.IsNullOrEmpty(xpath) ? element : element.XPathSelectElement(xpath);
                if (node == null) { return retValue; }

                // For an element, Value concatenates all descendant text, not only the element's
                // direct text.
                retValue = string.IsNullOrEmpty(attrName) ? node.Value : 
                           node.Attribute(attrName) != null ? node.Attribute(attrName).Value : 
                           string.Empty;
            }
            catch (Exception e)
            {
                // Every failure is logged and swallowed, so this method returns string.Empty
                // instead of throwing.
                LogWriterFactory.GetLogWriter().LogException(e);
            }

            return retValue;
        }

        /// <summary>
        /// This method return the first node value for the given XPath
        /// </summary>
        /// <param name="parentNode">XML node</param>
        /// <param name="nodeXPath">XPath string</param>
        /// <returns>node value</returns>
        public static string GetNodeValue(XmlNode parentNode, string nodeXPath)
        {
            string retValue = string.Empty;

            try
            {
                // Only the first match is read. A null parentNode throws here and ends up as the
                // logged empty result.
                XmlNode retNode = parentNode.SelectSingleNode(nodeXPath);

                if (retNode != null)
                {
                    retValue = retNode.InnerText;
                }
            }
            catch (Exception e)
            {
                LogWriterFactory.GetLogWriter().LogException(e);
            }

            return retValue;
        }

        /// <summary>
        /// This method get the animal type node value by its attribute value
        /// For example the petNodeXPath ="Detail/AnimalDetails/AnimalDetail[@key='PetType']
        /// now this can be used to fetch the pate type by passing "PetType" value to petType node.
        /// </summary>
        /// <param name="xml">Subject XML</param>
        /// <param name="nodeXPath">animalNodeXPath</param>
        /// <param name="attrName">attributeValue</param>
        /// <returns>animal type node value</returns>
        public static string GetAttributeValue(string xml, string nodeXPath, string attrName)
        {
            return Xml.GetAttributeValue(Xml.GetRootElement(xml), nodeXPath, attrName);
        }

        /// <summary>
        /// This method get the first node value by its attribute value
        /// For example the nodeXPath ="Detail/AnimalDetails/AnimalDetail[@key='PetType']
        /// now this can be used to fetch the pate type by passing "PetType" value to attribute node.
        /// </summary>
        /// <param name="parentElement">Subject element</param>
        /// <param name="nodeXPath">NodeXPath</param>
        /// <param name="attrName">attributeValue</param>
        /// <returns>animal type node value</returns>
        public static string GetAttributeValue(this XElement parentElement, string nodeXPath, string attrName)
        {
            string retValue = string.Empty;

            try
            {
                if (parentElement == null || string.IsNullOrEmpty(attrName))
                {
                    return retValue;
                }

                // The attribute is read through GetNodeValue's "@" split, so this builds
                // "path/@name". An empty nodeXPath gives "/@name", which trims to an empty path
                // and reads from parentElement itself.
                retValue = Xml.GetNodeValue(parentElement, nodeXPath + "/@" + attrName);
            }
            catch (Exception e)
            {
                LogWriterFactory.GetLogWriter().LogException(e);
            }

            return retValue;
        }

        /// <summary>
        /// This method get the first node value by its attribute value
        /// For example the nodeXPath ="Detail/AnimalDetails/AnimalDetail[@key='PetType']
        /// now this can be used to fetch the pate type by passing "PetType" value to attribute node.
        /// </summary>
        /// <param name="parentNode">Subject node</param>
        /// <param name="nodeXPath">NodeXPath</param>
        /// <param name="attrName">attributeValue</param>
        /// <returns>animal type node value</returns>
        public static string GetAttributeValue(XmlNode parentNode, string nodeXPath, string attrName)
        {
            string retValue = string.Empty;

            try
            {
                XmlNode retNode = parentNode.SelectSingleNode(nodeXPath);

                if (retNode != null)
                {
                    retValue = Xml.GetAttributeValue(retNode, attrName);
                }

            }
            catch (Exception e)
            {
                LogWriterFactory.GetLogWriter().LogException(e);
            }

            return retValue;
        }

        /// <summary>
        /// This method returns the value of the attribute for the xml node
        /// </summary>
        /// <param name="xmlNode">xml node</param>
        /// <param name="attrName">attribute name</param>
        /// <returns>string</returns>
        public static string GetAttributeValue(XmlNode xmlNode, string attrName)
        {
            string retValue = string.Empty;

            try
            {
                if (xmlNode != null)
                {
                    // Attributes is null for non-element nodes; the resulting exception is logged
                    // and string.Empty is returned.
                    XmlNode node = xmlNode.Attributes.GetNamedItem(attrName);

                    if (node != null)
                    {
                        retValue = node.InnerText;
                    }
                }
            }
            catch (Exception e)
            {
                LogWriterFactory.GetLogWriter().LogException(e);
            }

            return retValue;
        }

        /// <summary>
        /// This method set the value for a node
        /// </summary>
        /// <param name="parentNode">XML node</param>
        /// <param name="nodeXPath">xpath</param>
        /// <param name="Value">Value</param>
        public static void SetNodeValue(XElement parentElement, string nodeXPath, string Value)
        {
            try
            {
                // A null or empty value is never written, so this method cannot clear a node's
                // text.
                if (string.IsNullOrEmpty(Value))
                {
                    return;
                }

                XElement retNode = parentElement.XPathSelectElement(nodeXPath);

                if (retNode != null)
                {
                    // Setting Value replaces every child node, including child elements, with a
                    // single text node.
                    retNode.Value = Value;
                }
            }
            catch (Exception e)
            {
                LogWriterFactory.GetLogWriter().LogException(e);
            }
        }

        /// <summary>
        /// This method set the value for a node
        /// </summary>
        /// <param name="parentNode">XML node</param>
        /// <param name="nodeXPath">xpath</param>
        /// <param name="Value">Value</param>
        public static void SetNodeValue(XmlNode parentNode, string nodeXPath, string Value)
        {
            try
            {
                if (string.IsNullOrEmpty(Value))
                {
                    return;
                }

                XmlNodeList retNodes = parentNode.SelectNodes(nodeXPath);
                if (retNodes != null && retNodes.Count > 0)
                {
                    // Only the first matching node is updated, even when the XPath matches
                    // several.
                    retNodes.Item(0).InnerText = Value;
                }
            }
            catch (Exception e)
            {
                LogWriterFactory.GetLogWriter().LogException(e);
            }
        }

        /// <summary>
        /// This method set the value for a node
        /// </summary>
        /// <param name="parentNode">XML node</param>
        /// <param name="nodeXPath">xpath</param>
        /// <param name="Value">Value</param>
        /// <param name="append">If true, append the value</param>
        public static void SetNodeInnerXml(XmlNode parentNode, string nodeXPath, string Value, bool append = false)
        {
            try
            {
                XmlNodeList retNodes = parentNode.SelectNodes(nodeXPath);
                if (retNodes != null && retNodes.Count > 0)
                {
                    XmlNode retNode = retNodes.Item(0);
                    if(append)
                    {
                        // The existing InnerXml is read and reparsed together with the new
                        // fragment, so Value must be well-formed when combined with the current
                        // content or the node is left unchanged.
                        retNode.InnerXml += Value;
                    } else
                    {
                        retNode.InnerXml = Value;
                    }
                }
            } catch (Exception e)
            {
                LogWriterFactory.GetLogWriter().LogException(e);
            }
        }


        /// <summary>
        /// This method formats the indentation in the Xml.
        /// If the xml can not be parsed, the data is returned unchanged.
        /// </summary>
        /// <param name="xmlData">as xml data</param>
        /// <param name="colsDataToHide">Pass the cols that contains the data to hide. All data in these column tags are set to ####</param>
        public static void FormatXML(ref string xmlData, string[] colsDataToHide = null)
        {
            try
            {
                XDocument xDoc = XDocument.Parse(xmlData);
                if (colsDataToHide != null)
                {
                    // Only leaf elements with text are masked, matched by local name so namespace
                    // prefixes are ignored. ToArray takes a snapshot before values change.
                    XElement[] elmnts = xDoc.Descendants().Where(x => colsDataToHide.Contains(x.Name.LocalName) && !x.HasElements && !string.IsNullOrEmpty(x.Value)).ToArray();
                    foreach (XElement elmnt in elmnts)
                    {
                        // Masking keeps the length, e.g. "secret" becomes "######".
                        elmnt.Value = new string('#', elmnt.Value.Length);
                    }
                }
                // ToString reindents the document and drops the XML declaration. If parsing fails,
                // xmlData is left as passed in.
                xmlData = xDoc.ToString();
            } catch(Exception) { }
        }

        /// <summary>
        /// This method return the Matching Element for the Node
        /// </summary>
        /// <param name="parentElement">Subject element</param>
        /// <param name="nodeName">Node to search</param>
        /// <param name="attrName">Attr name to match</param>
        /// <param name="attrValue">Attr Value</param>
        /// <returns>XElement</returns>
        public static XElement GetNodeByAttribute(this XElement parentElement, string nodeName, string attrName, string attrValue)
        {
            XElement retValue = null;
            try
            {
                XElement[] elements = GetNodesByAttribute(parentElement, nodeName, attrName, attrValue);
                // A null array means bad input or an error; an empty array means nothing matched.
                // Both give null here.
                if (elements != null && elements.Count() > 0)
                {
                    retValue = elements[0];
                }
            }
            catch (Exception e)
            {
                LogWriterFactory.GetLogWriter().LogException(e);
            }
            return retValue;
        }

        /// <summary>
        /// This method return the Matching Elements for the Node
        /// </summary>
        /// <param name="parentElement">Subject element</param>
        /// <param name="nodeName">Node to search</param>
        /// <param name="attrName">Attr name to match</param>
        /// <param name="attrValue">Attr Value</param>
        /// <returns>XElement[]</returns>
        public static XElement[] GetNodesByAttribute(XElement parentElement, string nodeName, string attrName, string attrValue)
        {
            XElement[] elements = null;
            try
            {
                if (parentElement == null || string.IsNullOrEmpty(nodeName))
                {
                    return elements;
                }

                // Descendants(nodeName) matches the name in no namespace only, so prefixed
                // elements are not found by local name alone. The attribute value comparison is
                // exact and case-sensitive.
                elements = parentElement.Descendants(nodeName).Where(elements1 => elements1.Attribute(attrName) != null &&
                                                             elements1.Attribute(attrName).Value == attrValue).ToArray();


            }
            catch (Exception e)
            {
                LogWriterFactory.GetLogWriter().LogException(e);
            }
            return elements;
        }
        /// <summary>
        /// This method set the value for a node attribute
        /// </summary>
        /// <param name="parentElement">Subject element</param>
        /// <param name="nodeXPath">xpath</param>
        /// <param name="attrName">attr name</param>
        /// <param name="Value">attr Value</param>
        public static void SetAttrValue(XElement parentElement, string XPath, string attrName, string Value)
        {
            try
            {
                XElement retNode = parentElement.XPathSelectElement(XPath);

                // Only an existing attribute is changed; a missing attribute is never added.
                if (retNode != null && retNode.Attribute(attrName) != null)
                {
                    retNode.Attribute(attrName).Value = Value;
                }
            }
            catch (Exception e)
            {
                LogWriterFactory.GetLogWriter().LogException(e);
            }
        }

        /// <summary>
        /// Removes the empty elements from XML
        /// </summary>
        /// <param name="element">XML element</param>
        public static void RemoveEmptyElements(XElement element)
        {
            try
            {
                // Leaf elements named "header" are kept even when empty. This is one pass, so a
                // parent that becomes empty after its children are removed stays.
                element.Descendants().Where(e => !e.HasElements && !e.Name.LocalName.Equals("header") && string.IsNullOrEmpty(e.Value)).Remove();
            }
            catch (Exception e)
            {
                LogWriterFactory.GetLogWriter().LogException(e);
            }
        }

        /// <summary>
        /// Removes the empty elements from XML
        /// </summary>
        /// <param name="element">XML Node</param>
        public static void RemoveEmptyElements(XmlNode element)
        {
            try
            {
                // The children are copied to a list first, because removing from the live
                // ChildNodes while enumerating it would skip nodes.
                foreach (XmlNode child in element.ChildNodes.Cast<XmlNode>().ToList())
                {
                    // Elements named "header" and their whole subtree are skipped.
                    if (!child.Name.Equals("header"))
                    {
                        if (child.HasChildNodes)
                        {
                            Xml.RemoveEmptyElements(child);
                        }
                        else if (string.IsNullOrEmpty(child.Value))
                        {
                            // For an element without children, Value is null, so empty leaf
                            // elements are removed. An empty text node is removed too.
                            element.RemoveChild(child);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                LogWriterFactory.GetLogWriter().LogException(e);
            }
        }

        public static void RemoveNode(ref XmlNode parentNode, string nodeXPath)
        {
            try
            {
                // Only the first match is removed, and the reference itself is never reassigned.
                XmlNode retNode = parentNode.SelectSingleNode(nodeXPath);
                if (retNode != null)
                {
                    retNode.ParentNode.RemoveChild(retNode);
                }
            }
            catch (Exception e)
            {
                LogWriterFactory.GetLogWriter().LogException(e);
            }
        }

        /// <summary>
        /// This method gets the root element of xml
        /// For example, for a request xml whose root element is ns0:Request,
        ///  this method will return the "Request" element
        /// </summary>
        /// <param name="xml">Sunject xml</param>
        ///<returns>Null if Error</returns>
        private static XElement GetRootElement(string xml)
        {
            XElement retValue = null;

            try
            {
                XDocument doc = XDocument.Parse(xml);
                // Returns the document root, whatever its name or prefix, or null if the string
                // cannot be parsed.
                retValue = doc.Root;
            }
            catch (Exception e)
            {
                LogWriterFactory.GetLogWriter().LogException(e);
            }

            return retValue;

        }

        /// <summary>
        /// Reads SOJSessionID from responsexml
        /// </summary>
        /// <param name="responsexml">XML containing SOJSessionID</param>
        /// <returns>SOJSessionID as string</returns>
        public static string ReadSOJSessionID(string responsexml)
        {
            string retValue = string.Empty;

            try
            {
                XDocument xdoc = XDocument.Parse(responsexml);
                IEnumerable<XComment> comments = xdoc.DescendantNodes().OfType<XComment>();
                foreach(XComment comment in comments)
                {
                    // Matching uses Contains, but the ID is taken after the prefix length, so this
                    // is only correct when the comment starts with the prefix. When several
                    // comments match, the last one wins.
                    if(comment.Value.Contains(SOJSESSIONID_PREFIX))
                    {
                        retValue = comment.Value.Substring(SOJSESSIONID_PREFIX.Length);
                    }
                }
            }
            catch(Exception e)
            {
                LogWriterFactory.GetLogWriter().LogException(e);
            }

            return retValue;
        }

        /// <summary>
        /// Adds SOJSessionID as comments in requestxml
        /// </summary>
        /// <param name="requestxml">Request XML</param>
        /// <param name="SOJSessionID">Login SessionID from SmartOffice</param>
        /// <returns>Request XML with SOJSessionID as comments</returns>
        public static string WriteSOJSessionID(string requestxml, string SOJSessionID)
        {
            string retValue = requestxml;

            try
            {
                if (!string.IsNullOrEmpty(SOJSessionID))
                {
                    XDocument doc = XDocument.Parse(requestxml);
                    // The comment is added to the first element named "request" with no namespace.
                    // If there is none, root is null, the exception is logged, and the input is
                    // returned unchanged.
                    XElement root = doc.Descendants("request").FirstOrDefault();
                    root.Add(new XComment(string.Format("{0}{1}", SOJSESSIONID_PREFIX, SOJSessionID)));
                    // The returned string is reindented and has no XML declaration.
                    retValue = doc.ToString();
                }
            }
            catch(Exception e)
            {
                LogWriterFactory.GetLogWriter().LogException(e);
            }

            return retValue;
        }

        /// <summary>
        /// Removes SOJSessionID comments from request or response xml
        /// </summary>
        /// <param name="xmldata"></param>
        /// <returns></returns>
        public static string RemoveSOJSessionInfo(string xmldata)
        {
            string retValue = xmldata;

            try
            {
                XDocument xDoc = XDocument.Parse(xmldata);
                IEnumerable<XComment> comments = xDoc.DescendantNodes().OfType<XComment>();
                XComment comm = null; 
                foreach (XComment comment in comments)
                {
                    if(comment.Value.Contains(SOJSESSIONID_PREFIX))
                    {
                        // Only the last matching comment is kept and removed; any earlier session
                        // comments stay in the output.
                        comm = comment;
                    }
                }
                if (comm != null)
                {
                    comm.Remove();
                }
                // Even with no session comment, the XML is reformatted. Unparsable input is
                // returned unchanged.
                retValue = xDoc.ToString();
            }
            catch(Exception) { }

            return retValue;
        }
    }
}
