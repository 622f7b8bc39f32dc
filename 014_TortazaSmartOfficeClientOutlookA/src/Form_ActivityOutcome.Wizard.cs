/*
 * Builds and sends the SmartOffice request XML that records how an activity ended, and drives the
 * wizard that collects that outcome. The tab buttons move through tabs 0 to 4 when outcome
 * tracking is checked, or jump between tabs 0 and 4 when it is not. The finish handler then, in a
 * fixed order, links the contact, records the outcome, adds referrals, fact finding and
 * opportunity updates, writes status notes and one history record per outcome type, and saves the
 * free-form notes. Each request is a template fetched through the shared _siManager, filled in and
 * sent, and failures are logged rather than rethrown. The rest exposes formatting commands over
 * the notes editor's HTML document, gated on its load state.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Linq;
using System.Security;
using System.Xml;
using System.Xml.Linq;
using mshtml;
using Tortaza.SmartOffice.Client.SmartPost.Constants;

namespace Tortaza.SmartOffice.Client.OutlookAddin.SmartClientOLPlugin
{
    public partial class Form_ActivityOutcome : Form
    {
        #region Private Methods

        /// <summary>
        /// Returns null for a null value, so the concatenations below yield an empty element.
        /// Otherwise it replaces &amp;, &lt;, &gt;, quotes and apostrophes with entities, for
        /// example "A&amp;B" becomes "A&amp;amp;B". This is needed because the values are spliced
        /// into InnerXml strings, which are parsed as markup.
        /// </summary>
        private static string EscapeXmlText(object value)
        {
            return value == null ? null : SecurityElement.Escape(value.ToString());
        }

        /// <summary>
        /// This function is used to Insert Contact
        /// </summary>
        /// <param name="oContactInfo"></param>
        /// <param name="AddReferenceby"></param>
        private void InsertContactinSO(ContactInfo oContactInfo, bool AddReferenceby = true)
        {
            try
            {
                // If the template cannot be loaded, nothing is sent and oContactInfo.ContactID
                // keeps its previous value.
                XmlNode insertContactNode = _siManager.LoadXMLTemplate(SIRequestXMLIds.InsertContact);
                if (insertContactNode != null)
                {
                    _siManager.SetNodeValue(insertContactNode, Contact.ContactType, oContactInfo.ContactType); // Update ContactType
                    // LastName, FirstName, MiddleName and Greeting must be non-null here, because
                    // Trim runs before the emptiness test. A null jumps to the catch block below,
                    // and no contact is sent.
                    if (!String.IsNullOrEmpty(oContactInfo.LastName.Trim()))
                        _siManager.SetNodeValue(insertContactNode, Contact.LastName, oContactInfo.LastName.Trim());
                    if (!String.IsNullOrEmpty(oContactInfo.FirstName.Trim()))
                        _siManager.SetNodeValue(insertContactNode, Contact.FirstName, oContactInfo.FirstName.Trim());
                    if (!String.IsNullOrEmpty(oContactInfo.MiddleName.Trim()))
                        _siManager.SetNodeValue(insertContactNode, Contact.MiddleName, oContactInfo.MiddleName.Trim());
                    // Appends a ContactName element after the existing children of the contact
                    // node. Assigning InnerXml reparses all of that node's child content, which is
                    // why the value is escaped first.
                    if (Util.CheckLocale("por") && !String.IsNullOrEmpty(oContactInfo.FullName))
                    {
                        XmlNode contactNode = insertContactNode.SelectSingleNode(Contact.ParentNode);
                        contactNode.InnerXml = contactNode.InnerXml + "<ContactName>" + EscapeXmlText(oContactInfo.FullName) + "</ContactName>";
                    }
                    if (!String.IsNullOrEmpty(oContactInfo.Greeting.Trim()))
                        _siManager.SetNodeValue(insertContactNode, Contact.Greeting, oContactInfo.Greeting.Trim());
               
                    if (!String.IsNullOrEmpty(oContactInfo.EmailAddress))
                    {
                        // Fills the first WebAddress entry already present in the template instead
                        // of adding a new one, and marks it as preferred.
                        XmlNode WebAddressNode = insertContactNode.SelectSingleNode(Contact.WebAddresses);
                        WebAddressNode.SelectSingleNode("WebAddress/Address").InnerText = oContactInfo.EmailAddress.Trim();
                        WebAddressNode.SelectSingleNode("WebAddress/WebAddressType").InnerText = "1"; //Mail
                        WebAddressNode.SelectSingleNode("WebAddress/Preferred").InnerText = "1";
                    }
                    // A referral link to the current activity's contact is added only when the
                    // referral group is enabled and the caller has not passed false.
                    if (grpbox_AddReferral.Enabled && AddReferenceby)
                    {
                        XmlNode contactNode = insertContactNode.SelectSingleNode(Contact.ParentNode);
                        contactNode.InnerXml = contactNode.InnerXml + "<ReferredById>" + EscapeXmlText(_oActivityOutcome.CurrentAcitivity.ActivityContactID) + "</ReferredById>";
                    }
                    if (!String.IsNullOrEmpty(oContactInfo.Income))
                    {
                        // TotalIncome goes inside the Person child rather than directly under the
                        // contact node.
                        XmlNode contactNode = insertContactNode.SelectSingleNode(Contact.ParentNode + "/Person");
                        contactNode.InnerXml = contactNode.InnerXml + "<TotalIncome>" + EscapeXmlText(oContactInfo.Income) + "</TotalIncome>";
                    }
                    if (!String.IsNullOrEmpty(oContactInfo.Dob))
                        _siManager.SetNodeValue(insertContactNode, Contact.DOB, oContactInfo.Dob);
                    if (!String.IsNullOrEmpty(oContactInfo.Gender))
                        _siManager.SetNodeValue(insertContactNode, Contact.Gender, oContactInfo.Gender);
                    if (!string.IsNullOrEmpty(oContactInfo.Title))
                        _siManager.SetNodeValue(insertContactNode, Contact.Title, oContactInfo.Title);
                    if (!string.IsNullOrEmpty(oContactInfo.Suffix))
                        _siManager.SetNodeValue(insertContactNode, Contact.Suffix, oContactInfo.Suffix);
                    if (!String.IsNullOrEmpty(oContactInfo.Source))
                        _siManager.SetNodeValue(insertContactNode, Contact.Source, oContactInfo.Source);
                    if (!String.IsNullOrEmpty(oContactInfo.SubSource))
                        _siManager.SetNodeValue(insertContactNode, Contact.SubSource, oContactInfo.SubSource);
                    if (!String.IsNullOrEmpty(oContactInfo.Type))
                        _siManager.SetNodeValue(insertContactNode, Contact.Type, oContactInfo.Type);
                    if (!String.IsNullOrEmpty(oContactInfo.SubType))
                        _siManager.SetNodeValue(insertContactNode, Contact.ContactSubType, oContactInfo.SubType);
                    if (!String.IsNullOrEmpty(oContactInfo.TaxID))
                        _siManager.SetNodeValue(insertContactNode, Contact.TaxID, oContactInfo.TaxID);
                    if (!String.IsNullOrEmpty(oContactInfo.Remarks))
                        _siManager.SetNodeValue(insertContactNode, Contact.Remark, oContactInfo.Remarks);
                    if (!String.IsNullOrEmpty(oContactInfo.PrimaryAdvisor))
                        _siManager.SetNodeValue(insertContactNode, Contact.PrimaryAgentID, oContactInfo.PrimaryAdvisor);
                    if (!String.IsNullOrEmpty(oContactInfo.CompanyName))
                        _siManager.SetNodeValue(insertContactNode, Contact.EmployerName, oContactInfo.CompanyName);

                    if (!string.IsNullOrEmpty(oContactInfo.MaritalStatus))
                        _siManager.SetNodeValue(insertContactNode, Contact.Marital, oContactInfo.MaritalStatus);
                    if (!string.IsNullOrEmpty(oContactInfo.LicenseNum))
                        _siManager.SetNodeValue(insertContactNode, Contact.DriverLicNo, oContactInfo.LicenseNum);
                    if (!string.IsNullOrEmpty(oContactInfo.LicenseExpDate))
                        _siManager.SetNodeValue(insertContactNode, Contact.DriverLicExp, oContactInfo.LicenseExpDate);
                    if (!string.IsNullOrEmpty(oContactInfo.JobTitle))
                        _siManager.SetNodeValue(insertContactNode, Contact.JobTitle, oContactInfo.JobTitle);
                    // webAddresses is captured here, before the address and phone lists are
                    // rebuilt, and is checked for emptiness further down.
                    XmlNode contactNode1 = insertContactNode.SelectSingleNode(Contact.ParentNode);
                    XmlNode webAddresses = contactNode1.SelectSingleNode(Contact.str_WebAddresses);

                    //address
                    if (oContactInfo.Addresses == null || oContactInfo.Addresses.Count == 0 )
                    {
                        contactNode1.RemoveChild(contactNode1.SelectSingleNode(Contact.str_Addresses));
                    }
                    else
                    {
                        XmlNode addressesNode = contactNode1.SelectSingleNode(Contact.str_Addresses);
                        // RemoveAll clears both child nodes and attributes, so only the rebuilt
                        // list remains.
                        addressesNode.RemoveAll();
                        StringBuilder addressXML = new StringBuilder();
                        foreach (Address address in oContactInfo.Addresses.Values)
                        {
                            addressXML = addressXML.Append("<Address>");
                            addressXML = addressXML.Append("<AddressType>" + EscapeXmlText(address.AddressType) + "</AddressType>");
                            addressXML = addressXML.Append("<Line1>" + EscapeXmlText(address.Street) + "</Line1>");
                            addressXML = addressXML.Append("<City>" + EscapeXmlText(address.City) + "</City>");
                            addressXML = addressXML.Append("<State>" + EscapeXmlText(address.State) + "</State>");
                            addressXML = addressXML.Append("<Country>" + EscapeXmlText(address.Country) + "</Country>");
                            addressXML = addressXML.Append("<Postal>" + EscapeXmlText(address.Zip) + "</Postal>");
                            // Preferred is serialized as "1" or "0". For example, one home address
                            // marked preferred produces a single Address element ending in
                            // <Preferred>1</Preferred>.
                            addressXML = addressXML.Append("<Preferred>" + (address.Preferred ? "1" : "0") + "</Preferred>");
                            addressXML = addressXML.Append("</Address>");
                        }
                        addressesNode.InnerXml = addressXML.ToString();
                    }
                    //phone numbers
                    if (oContactInfo.Phones == null || oContactInfo.Phones.Count == 0)
                    {
                        contactNode1.RemoveChild(contactNode1.SelectSingleNode(Contact.str_Phones));
                    }
                    else
                    {
                        XmlNode phonesNode = contactNode1.SelectSingleNode(Contact.str_Phones);
                        phonesNode.RemoveAll();
                        StringBuilder phonesXML = new StringBuilder();
                        foreach (Phone phone in oContactInfo.Phones.Values)
                        {
                            phonesXML = phonesXML.Append("<Phone>");
                            phonesXML = phonesXML.Append("<PhoneType>" + EscapeXmlText(phone.PhoneType) + "</PhoneType>");
                            phonesXML = phonesXML.Append("<CountryCode>" + EscapeXmlText(phone.CountryCode) + "</CountryCode>");
                            phonesXML = phonesXML.Append("<AreaCode>" + EscapeXmlText(phone.AreaCode) + "</AreaCode>");
                            phonesXML = phonesXML.Append("<Number>" + EscapeXmlText(phone.Number) + "</Number>");
                            phonesXML = phonesXML.Append("<Preferred>" + (phone.Preferred ? "1" : "0") + "</Preferred>");
                            phonesXML = phonesXML.Append("</Phone>");
                        }
                        phonesNode.InnerXml = phonesXML.ToString();
                    }
                    
                    // If no email was written and the template left the web-address entry blank,
                    // the element is removed rather than sent empty.
                    if (String.IsNullOrEmpty(webAddresses.InnerText))
                        contactNode1.RemoveChild(webAddresses);
                    // The node is reparsed as an XDocument so that empty elements can be stripped
                    // with LINQ. The template must contain a Contact element, or FirstOrDefault
                    // yields null and the query throws into the catch.
                    XDocument _xdoc = XDocument.Parse(insertContactNode.OuterXml);
                    // Removing Empty Nodes
                    var emptyNodes = from e in _xdoc.Descendants("Contact").FirstOrDefault().Descendants()
                                     where String.IsNullOrEmpty(e.Value)
                                     select e;
                    emptyNodes.Remove();
                    // IsResponseStatusOK is read immediately after this send, before any other
                    // request goes through _siManager.
                    string _InsertContactResponse = _siManager.SendFile(Util.ReadXdocument(_xdoc));
                    if (_siManager.IsResponseStatusOK)
                    {
                        XDocument contactResponseXml = XDocument.Parse(_InsertContactResponse);
                        // The new id is copied back only when the response holds exactly one
                        // Contact element with an id attribute. With zero or several, ContactID is
                        // left unchanged, which is how callers can tell the insert did not yield
                        // an id.
                        if (contactResponseXml.Descendants("Contact").Count() == 1)
                        {
                            var contactIdAttribute = contactResponseXml.Descendants("Contact").FirstOrDefault().Attribute("id");
                            if (contactIdAttribute != null)
                                oContactInfo.ContactID = contactIdAttribute.Value;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and swallowed. The caller learns of a failure only through
                // the unchanged ContactID.
                _siManager.LogException(ex);
            }
        }

        /// <summary>
        /// This function is used to insert Activity History
        /// </summary>
        private void InsertActivityHistory()
        {
            try
            {
                // The template's InnerXml serves as a format string whose placeholders receive the
                // duration, the outcome type, the activity id and the activity contact id, in that
                // order.
                XmlNode actHistoryNode = _siManager.GetRequestxml(Constants.InsertActHistory);
                // The parsed value is stored in the _Duration field, so it stays available after
                // this call. For example, "15" gives 15, while an empty or non-numeric entry gives
                // 0.
                if (!int.TryParse(txt_Minutesspent.Text, out _Duration))
                    _Duration = 0;
                List<string> outcomeTypes = new List<string>();
                // The option chosen in the combo box is always the first outcome. If nothing is
                // selected, the cast result is null, the call throws, and no history is sent.
                outcomeTypes.Add((cmb_options.SelectedItem as ComboboxItem).Value.ToString());
                if (chk_FactFinding.Checked)
                    outcomeTypes.Add(Convert.ToInt32(Constants.OutComes.FACTFINDER).ToString());

                // Exactly one of contact made or contact not made is always added.
                if (_oActivityOutcome.ContactMade)
                    outcomeTypes.Add(Convert.ToInt32(Constants.OutComes.CONTACTMADE).ToString());
                else
                    outcomeTypes.Add(Convert.ToInt32(Constants.OutComes.CONTACTNOTMADE).ToString());
                // Each checkbox counts only when it is both enabled and checked, so a box left
                // checked and then disabled is ignored.
                if (chk_CaseOpened.Enabled && chk_CaseOpened.Checked)
                    outcomeTypes.Add(Convert.ToInt32(Constants.OutComes.CASEOPENED).ToString());
                if (chk_CaseClosed.Enabled && chk_CaseClosed.Checked)
                    outcomeTypes.Add(Convert.ToInt32(Constants.OutComes.CASECLOSED).ToString());
                if (chk_ClosingInterview.Enabled && chk_ClosingInterview.Checked)
                    outcomeTypes.Add(Convert.ToInt32(Constants.OutComes.CLOSINGINTERVIEW).ToString());
                if (chk_RejectProspect.Enabled && chk_RejectProspect.Checked)
                    outcomeTypes.Add(Convert.ToInt32(Constants.OutComes.REJECT).ToString());
                if (chk_Inactivate.Enabled && chk_Inactivate.Checked)
                    outcomeTypes.Add(Convert.ToInt32(Constants.OutComes.INACTIVE).ToString());

                // One request is sent per outcome type, and responses are not inspected. For
                // example, a selected option plus fact finding plus contact made gives three
                // requests with the same duration. An exception part-way through leaves the
                // remaining outcomes unsent.
                foreach (string outcomeType in outcomeTypes)
                {
                    _siManager.SendFile(string.Format(actHistoryNode.InnerXml, _Duration, outcomeType, _oActivityOutcome.CurrentAcitivity.ActivityID, _oActivityOutcome.CurrentAcitivity.ActivityContactID));
                }
            }
            catch (Exception ex)
            {
                _siManager.LogException(ex);
            }
        }

        /// <summary>
        /// Only the tab's direct child controls are switched. Nested controls follow through
        /// WinForms, since a control reports itself disabled while its parent is disabled.
        /// </summary>
        private void EnableorDisableTab(TabPage page, bool enable)
        {
            try
            {
                foreach (var item in page.Controls)
                {
                    ((Control)item).Enabled = enable;
                }
            }
            catch (Exception ex)
            {
                _siManager.LogException(ex);
            }
        }

        ///<summary>
        /// This function is to navigate to previous tab
        ///</summary>
        ///<param name="sender"></param>
        ///<param name="e"></param>
        private void btn_Previous_Click(object sender, EventArgs e)
        {
            try
            {
                // With tracking on, the wizard steps back one tab at a time. With it off, only
                // tabs 0 and 4 are used.
                if (chk_TrackOutcome.Checked)
                {
                    int iIndex = tabControl_Outcome.SelectedIndex;
                    switch (iIndex)
                    {
                        // Leaving tab 1 lands on the first tab, so Previous is disabled because
                        // there is nothing before it.
                        case 1:
                            tabControl_Outcome.SelectedIndex = (iIndex - 1);
                            btn_Previous.Enabled = false;
                            btn_Next.Enabled = true;
                            break;

                        default:
                            // On tab 0 the selection stays at 0. Other tabs step back one. In both
                            // cases Next is re-enabled.
                            if ((iIndex - 1) < 0)
                                tabControl_Outcome.SelectedIndex = 0;
                            else
                                tabControl_Outcome.SelectedIndex = (iIndex - 1);
                            btn_Next.Enabled = true;
                            break;
                    }
                }
                else
                {
                    // From any tab after the first, the untracked wizard returns straight to tab
                    // 0.
                    if (tabControl_Outcome.SelectedIndex == 4 || tabControl_Outcome.SelectedIndex > 0)
                    {
                        tabControl_Outcome.SelectedIndex = 0;
                        btn_Next.Enabled = true;
                        btn_Previous.Enabled = false;
                    }
                }
            }
            catch (Exception ex)
            {
                _siManager.LogException(ex);
            }
        }

        /// <summary>
        /// This function is to navigate to next tab
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Next_Click(object sender, EventArgs e)
        {
            try
            {
                if (chk_TrackOutcome.Checked)
                {
                    int iIndex = tabControl_Outcome.SelectedIndex;
                    // Tabs 0 to 2 advance by one and leave Next as it is. For example, from 2 the
                    // wizard moves to 3.
                    if (iIndex < 3)
                    {
                        tabControl_Outcome.SelectedIndex = (iIndex + 1);
                        btn_Previous.Enabled = true;
                    }
                    else if (iIndex == 3)
                    {
                        tabControl_Outcome.SelectedIndex = 4;
                        btn_Next.Enabled = false;
                        btn_Previous.Enabled = true;
                    }
                }
                else
                {
                    // The untracked wizard skips from any tab directly to the final tab 4.
                    if (tabControl_Outcome.SelectedIndex == 0 || tabControl_Outcome.SelectedIndex > 0)
                    {
                        tabControl_Outcome.SelectedIndex = 4;
                        btn_Next.Enabled = false;
                        btn_Previous.Enabled = true;
                    }
                }
            }
            catch (Exception ex)
            {
                _siManager.LogException(ex);
            }
        }

        /// <summary>
        /// This function is used to Finish the Outcomes process
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Finish_Click(object sender, EventArgs e)
        {
            try
            {
                // The checkbox state is read once and reused for the outcome branch below.
                bool _TrackOutcome = chk_TrackOutcome.Checked;
                ProgressBar.Start(ResourceHelper.MSG_PROCESSING);
                // The activity's contact is updated when either an update-mode activity was not
                // yet tracked and a contact id is known, or a contact was added in this form. The
                // request carries the activity id, the contact id and the tracking flag as "1" or
                // "0".
                if ((_UpdateActivity && !_oActivityInfo.TrackOutCome && !String.IsNullOrEmpty(_ContactID)) || _ContactAdded)
                {
                    _oActivityInfo.ActivityContactID = _ContactID;
                    _oActivityInfo.ActivityContactName = _ContactName;
                    _oActivityInfo.TrackOutCome = chk_TrackOutcome.Checked;
                    _siManager.SendFile(string.Format(_siManager.GetRequestxml(Constants.UpdateActivityContact).InnerXml, _oActivityInfo.ActivityID, _oActivityInfo.ActivityContactID, chk_TrackOutcome.Checked ? "1" : "0"));
                }
                
                // Order matters here: the outcome activity is written first, then the
                // contact-dependent extras and status notes, and the history records last.
                if (_TrackOutcome)
                {
                    InsertUpdateOutComeActivity();
                    if (_oActivityOutcome.ContactMade)
                    {
                        if (grpbox_AddReferral.Enabled)
                        {
                            AddReferralsinSO();
                        }
                        if (chk_FactFinding.Checked)
                            AddFactFindingContact();
                        if (chk_UpdateOppurtunity.Checked)
                            UpdateOpportunity();
                        // Status notes are written with false, while the user's rich-text notes
                        // below are written with true.
                        InsertActivityOutcomeNotes("Contact Made", false);
                    }
                    else
                    {
                        InsertActivityOutcomeNotes("Contact Not Made", false);
                        // The contact-not-made path always writes a second note saying whether a
                        // message was left.
                        if (rdb_LeftMsg.Checked)
                            InsertActivityOutcomeNotes("Left Message", false);
                        else
                            InsertActivityOutcomeNotes("No Message Left", false);
                    }
                    InsertActivityHistory();
                }
                // The notes body is saved as HTML when either its markup or its text is non-empty,
                // whether or not outcome tracking is on.
                if (!String.IsNullOrEmpty(webBrowser_Notes.Document.Body.InnerHtml) || !String.IsNullOrEmpty(webBrowser_Notes.Document.Body.InnerText))
                {
                    InsertActivityOutcomeNotes(webBrowser_Notes.Document.Body.InnerHtml, true);
                }             
                InsertActivities();
                // DialogResult is set only after every step finishes. An exception skips it, so
                // the form stays open while the finally block still hides the progress display.
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                _siManager.LogException(ex);
            }
            finally
            {
                ProgressBar.End();
            }
        }

        private void txt_Numeric_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                // Marking a key Handled stops it from being inserted. Digits and control
                // characters such as Backspace pass through, and every other typed character is
                // rejected.
                e.Handled = !(Char.IsDigit(e.KeyChar) || Char.IsControl(e.KeyChar));
            }
            catch (Exception ex)
            {
                _siManager.LogException(ex);
            }

        }

        internal ReadyState ReadyState
        {
            get
            {
                // Maps the MSHTML document's readyState text case-insensitively to the enum. Any
                // unrecognised value falls back to Uninitialized.
                switch (_Document.readyState.ToLower())
                {
                    case "uninitialized":
                        return ReadyState.Uninitialized;
                    case "loading":
                        return ReadyState.Loading;
                    case "loaded":
                        return ReadyState.Loaded;
                    case "interactive":
                        return ReadyState.Interactive;
                    case "complete":
                        return ReadyState.Complete;
                }
                return ReadyState.Uninitialized;
            }
        }

        [System.ComponentModel.Browsable(false)]
        internal FontSize FontSize
        {
            get
            {
                // Before the document has fully loaded, the getter reports NA instead of querying
                // the command state.
                if (ReadyState != ReadyState.Complete)
                    return FontSize.NA;

                // The editor reports the HTML font sizes 1 to 7 as strings, and any other value
                // maps to NA.
                switch ((string)_Document.queryCommandValue("FontSize").ToString())
                {
                    case "1":
                        return FontSize.One;
                    case "2":
                        return FontSize.Two;
                    case "3":
                        return FontSize.Three;
                    case "4":
                        return FontSize.Four;
                    case "5":
                        return FontSize.Five;
                    case "6":
                        return FontSize.Six;
                    case "7":
                        return FontSize.Seven;
                    default:
                        return FontSize.NA;
                }
            }
            set
            {
                int fontSize;
                switch (value)
                {
                    case FontSize.One:
                        fontSize = 1;
                        break;
                    case FontSize.Two:
                        fontSize = 2;
                        break;
                    case FontSize.Three:
                        fontSize = 3;
                        break;
                    case FontSize.Four:
                        fontSize = 4;
                        break;
                    case FontSize.Five:
                        fontSize = 5;
                        break;
                    case FontSize.Six:
                        fontSize = 6;
                        break;
                    case FontSize.Seven:
                        fontSize = 7;
                        break;
                    // NA, or any other value outside One to Seven, is applied as size 7.
                    default:
                        fontSize = 7;
                        break;
                }
                // The setter writes through webBrowser_Notes.Document, while the getters read from
                // _Document.
                webBrowser_Notes.Document.ExecCommand("FontSize", false, fontSize.ToString());
            }
        }

        [System.ComponentModel.Browsable(false)]
        internal FontFamily FontName
        {
            get
            {
                // The getter returns null until the document is complete, and also when the
                // command value is not a string.
                if (ReadyState != ReadyState.Complete)
                    return null;
                string fname = _Document.queryCommandValue("FontName") as string;
                // The FontFamily constructor throws ArgumentException when the name is not an
                // installed font family.
                return fname == null ? null : new FontFamily(fname);
            }
            set
            {
                // A null font is ignored rather than sent to the editor.
                if (value != null)
                    webBrowser_Notes.Document.ExecCommand("FontName", false, value.Name);
            }
        }

        [System.ComponentModel.Browsable(false)]
        internal Color EditorForeColor
        {
            get
            {
                // Black is returned until the document is complete. Conversion of the reported
                // value is delegated to ConvertToColor.
                if (ReadyState != ReadyState.Complete)
                    return Color.Black;
                return ConvertToColor(_Document.queryCommandValue("ForeColor").ToString());
            }
            set
            {
                // Builds an HTML hex color from two uppercase hex digits per channel, dropping
                // alpha. For example, R=255, G=128, B=0 gives "#FF8000".
                string hexColor = string.Format("#{0:X2}{1:X2}{2:X2}",
                    value.R, value.G, value.B);
                webBrowser_Notes.Document.ExecCommand("ForeColor", false, hexColor);
            }
        }

        [System.ComponentModel.Browsable(false)]
        internal Color EditorBackColor
        {
            get
            {
                // White is returned as the default background until the document is complete.
                if (ReadyState != ReadyState.Complete)
                    return Color.White;
                return ConvertToColor(_Document.queryCommandValue("BackColor").ToString());
            }
            set
            {
                // Uses the same "#RRGGBB" formatting as the foreground setter, and alpha is
                // discarded.
                string hexColor = string.Format("#{0:X2}{1:X2}{2:X2}",
                    value.R, value.G, value.B);
                webBrowser_Notes.Document.ExecCommand("BackColor", false, hexColor);
            }
        }

        /// <summary>
        /// Each toolbar handler wraps one editing helper in its own try/catch. Failures are logged
        /// through SIManager.Instance rather than the _siManager field.
        /// </summary>
        private void button_Cut_Click(object sender, EventArgs e)
        {
            try
            {
                Cut();
            }
            catch (Exception exc)
            {
                SIManager.Instance.LogException(exc);
            }
        }

        private void button_Paste_Click(object sender, EventArgs e)
        {
            try
            {
                Paste();
            }
            catch (Exception exc)
            {
                SIManager.Instance.LogException(exc);
            }
        }

        private void button_Copy_Click(object sender, EventArgs e)
        {
            try
            {
                Copy();
            }
            catch (Exception exc)
            {
                SIManager.Instance.LogException(exc);
            }
        }

        /// <summary>
        /// The bold, italic and underline handlers toggle the style through helpers defined outside
        /// this file.
        /// </summary>
        private void button_Bold_Click(object sender, EventArgs e)
        {
            try
            {
                Bold();
            }
            catch (Exception exc)
            {
                SIManager.Instance.LogException(exc);
            }
        }

        private void button_Italic_Click(object sender, EventArgs e)
        {
            try
            {
                Italic();
            }
            catch (Exception exc)
            {
                SIManager.Instance.LogException(exc);
            }
        }

        private void button_Underline_Click(object sender, EventArgs e)
        {
            try
            {
                Underline();
            }
            catch (Exception exc)
            {
                SIManager.Instance.LogException(exc);
            }
        }

        /// <summary>
        /// The indent and outdent handlers follow the same log-and-continue pattern.
        /// </summary>
        private void button_Outdent_Click(object sender, EventArgs e)
        {
            try
            {
                Outdent();
            }
            catch (Exception exc)
            {
                SIManager.Instance.LogException(exc);
            }
        }

        private void button_Indent_Click(object sender, EventArgs e)
        {
            try
            {
                Indent();
            }
            catch (Exception exc)
            {
                SIManager.Instance.LogException(exc);
            }
        }
        #endregion
    }
}
