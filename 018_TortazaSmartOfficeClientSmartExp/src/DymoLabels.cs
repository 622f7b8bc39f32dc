/*
 * Prints one mailing address on a label printer, using the DYMO label framework, starting from an
 * exported XML input file. Run drives the whole path. It checks that the framework returns
 * printers and that one is connected, copies the input to a fixed working file, and reads the
 * module and record id from it. For policy modules it lets the user pick an interested party,
 * whose contact id replaces the record id. It then queries SIHelper for that contact's addresses,
 * spouse and office country, shows the formatted addresses in a dialog, and prints the chosen one.
 * The methods share state through instance fields, and each step fills in fields that the later
 * steps read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib;

using DYMO.Label.Framework;
using SIResult = Tortaza.SmartOffice.Client.SmartOfficeClientLib.SIRequestStatus;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib.Collections.Generic;
using System.Windows.Forms;

namespace Tortaza.SmartOffice.Client.SmartExportPro
{
    /// <summary>
    /// The fixed Guid and ProgId give the class a stable COM identity, so COM clients can create it
    /// by the ProgId string; changing either one changes how those clients find it.
    /// </summary>
    [Guid("25C666DE-E270-4324-BBEF-D0BC568CDD9A"), ProgId("SmartOffice.SmartExport.Labels")]
    public class DymoLabels
    {
        /// <summary>
        /// Path of the working copy made by GetFilePath. It stays null when no copy was made, and
        /// Run stops in that case.
        /// </summary>
        private string m_InputFilePath = null;
        /// <summary>
        /// Holds the id attribute of the first User element in the input, or empty when that
        /// attribute is absent.
        /// </summary>
        private string m_UserId = string.Empty;
        /// <summary>
        /// Text of the first ModuleName element; it is compared with the Constants.Module values to
        /// choose contact handling or policy handling.
        /// </summary>
        private string m_Module = string.Empty;
        /// <summary>
        /// First set from the input's data element, then replaced by the ContactID of the selected
        /// party on the policy path. It is appended to every search criterion and split into the
        /// office id.
        /// </summary>
        private string m_RecordId = string.Empty;
        /// <summary>
        /// Taken from the first interested party row and shown in the party selection dialog.
        /// </summary>
        private string m_PolicyNumber = string.Empty;
        private string m_PlanName = string.Empty;
        /// <summary>
        /// Filled from the first relationship row returned by GetContactSpouse; a non-empty value
        /// turns on the spouse option in the contact dialog.
        /// </summary>
        private string m_SpouseFullName = string.Empty;
        private string m_SpouseTitle = string.Empty;
        /// <summary>
        /// Name that heads the printed label. It is built from name parts, first from the selected
        /// party, then from the first address record, and finally from whatever the contact dialog
        /// returns.
        /// </summary>
        private string m_SelectedCntName = string.Empty;
        private string m_SelectedCntTitle = string.Empty;
        private int m_SelectedCntGender = 0;
        /// <summary>
        /// Contact type of the first relationship row; a value of 105 also turns on the spouse
        /// option.
        /// </summary>
        private int m_ContactSpouseType = 0;
        /// <summary>
        /// Country of the user's office. An address country is printed only when this is empty or
        /// differs from it, ignoring case.
        /// </summary>
        private string m_OfficeCountry = string.Empty;
        /// <summary>
        /// Set from the contact dialog; when true, the label gets an EmployerName line under the
        /// name.
        /// </summary>
        private bool m_ShowEmployer = false;
        /// <summary>
        /// Filled by reference through SIHelper.SendRequest in GetContactAddress. Each record also
        /// gains the AddressTypeText and FullAddress attributes from FormatSICols.
        /// </summary>
        private SmartObjectArray m_Addresses = null;
        private SmartObjectArray m_InterestedParties = null;
        /// <summary>
        /// Address type id to display text map, built on first use by PopulateAddressTypeMap.
        /// </summary>
        private Hashtable m_AddrsType = null;

        /// <summary>
        /// Runs the whole print flow once. Any exception is logged and swallowed, and the finally
        /// block always ends the progress bar, so the early returns do not have to. The explicit
        /// End calls before message boxes only hide the bar before a dialog appears.
        /// </summary>
        public void Run(string inputFileName)
        {
            try
            {
                // IsDYMOInstalled is true only when the framework returns a printer collection
                // without throwing.
                if (!IsDYMOInstalled())
                {
                    Util.LogMessage("Dymo Label Software is not installed.");
                    DialogResult result = MessageBox.Show(ResourceHelper.MSG_DYMO_SETUP_NOT_FOUND, ResourceHelper.APPNAME,
                                        MessageBoxButtons.OKCancel, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                    // OK opens the install link through the shell; Cancel just returns.
                    if (result == DialogResult.OK)
                        System.Diagnostics.Process.Start(ResourceHelper.DYMO_INSTALL_URL);
                    return;
                }

                // This is only a precondition check; Print looks up the connected printer again
                // when it prints.
                if (GetConnectedPrinter() == null)
                {
                    Util.LogMessage("No Dymo Label printer is connected.");
                    MessageBox.Show(ResourceHelper.MSG_DYMO_PRINTER_NOT_FOUND, ResourceHelper.APPNAME,
                                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // Success is judged by m_InputFilePath below, not by the returned flag.
                GetFilePath(inputFileName);

                Util.ProgressBar.Start(ResourceHelper.MSG_PROGRESSING);
                if (string.IsNullOrEmpty(m_InputFilePath))
                    return;

                // ParseInputFile returns false only when loading or reading the XML throws;
                // missing elements just leave fields at their defaults.
                if (!ParseInputFile())
                {
                    Util.ProgressBar.End();
                    MessageBox.Show(ResourceHelper.MSG_INVALID_FILE_FORMAT, ResourceHelper.APPNAME,
                                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                // For policy and new business modules the record id points at a policy, so a
                // contact has to be chosen from the policy's interested parties before any address
                // lookup.
                if (m_Module.Equals(Constants.Module.MODULE_POLICY) || m_Module.Equals(Constants.Module.MODULE_NEWBUS))
                {
                    // This stays false unless a party is actually selected. A failed request, a
                    // cancelled dialog or an empty selection all end Run here without a message.
                    bool bContinue = false;
                    Util.ProgressBar.Start(ResourceHelper.MSG_REQUESTING_SO);
                    if (GetInterestParties())
                    {
                        if (SmartObjectArray.IsNullOrEmpty(m_InterestedParties))
                        {
                            Util.ProgressBar.End();
                            MessageBox.Show(ResourceHelper.MSG_NO_POLICY, ResourceHelper.APPNAME,
                                                MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }

                        // Policy number and plan name come from the first party row only and are
                        // shown in the dialog for the whole list.
                        SmartObject oParty = m_InterestedParties.GetAt(0);
                        if (oParty != null)
                        {
                            m_PolicyNumber = oParty.GetAttrValue("PolicyNumber");
                            m_PlanName = oParty.GetAttrValue("PlanName");
                        }
                        FormInterestedParty formSelect = new FormInterestedParty(m_InterestedParties);
                        formSelect.PolicyNo = m_PolicyNumber;
                        formSelect.PlanName = m_PlanName;
                        formSelect.CaseNo = string.Empty;
                        formSelect.CaseOffice = string.Empty;

                        // The progress bar is closed before the modal dialog so it does not sit
                        // over the form.
                        Util.ProgressBar.End();
                        if (formSelect.ShowDialog() == DialogResult.OK)
                        {
                            Util.ProgressBar.Start(ResourceHelper.MSG_PROGRESSING);
                            SmartObjectArray selectedPty = formSelect.SelectedRecords;

                            if (!SmartObjectArray.IsNullOrEmpty(selectedPty))
                            {
                                SmartObject oRecord = selectedPty.GetAt(0);

                                if (oRecord != null)
                                {
                                    // ContactID replaces the policy record id, so the address,
                                    // spouse and office searches below run against the chosen
                                    // contact. Non-empty name parts are appended with single
                                    // spaces; for example, FirstName "Ann" with an empty
                                    // MiddleName and LastName "Lee" adds "Ann Lee".
                                    m_RecordId = oRecord.GetAttrValue("ContactID");
                                    string strTemp = oRecord.GetAttrValue("FirstName");
                                    if (!string.IsNullOrEmpty(strTemp))
                                        m_SelectedCntName += strTemp;
                                    strTemp = oRecord.GetAttrValue("MiddleName");
                                    if (!string.IsNullOrEmpty(strTemp))
                                        m_SelectedCntName += " " + strTemp;
                                    strTemp = oRecord.GetAttrValue("LastName");
                                    if (!string.IsNullOrEmpty(strTemp))
                                        m_SelectedCntName += " " + strTemp;
                                }
                                bContinue = true;
                            }
                        }
                    }
                    if (!bContinue)
                        return;
                }

                // The contact path arrives here with the id from the file, and the policy path
                // with the selected ContactID. An empty id ends Run with no message.
                if (!string.IsNullOrEmpty(m_RecordId))
                {
                    SmartObject oRecord = null;

                    Util.ProgressBar.Start(ResourceHelper.MSG_REQUESTING_SO);
                    // GetContactAddress returns false on a failed session check, a
                    // VALIDATION_FAILED status or an exception, and Run then ends silently.
                    if (GetContactAddress())
                    {
                        //Get Primary Contact's Spouse Info
                        GetContactSpouse();
                        // The spouse lookup result is not checked; if it fails, the spouse fields
                        // simply stay empty.
                        if (SmartObjectArray.IsNullOrEmpty(m_Addresses))
                        {
                            Util.ProgressBar.End();
                            MessageBox.Show(ResourceHelper.MSG_NO_ADDRESS, ResourceHelper.APPNAME,
                                                MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }
                        //Get the country of the user's company
                        GetOfficeCountry();
                        //Format the fields to be displayed
                        for (int i = 0; i < m_Addresses.Count; i++)
                        {
                            // FormatSICols has to run after GetOfficeCountry, because
                            // GetFullAddress compares each record's country with m_OfficeCountry.
                            oRecord = m_Addresses.GetAt(i);
                            if (oRecord != null)
                                FormatSICols(ref oRecord);
                        }
                        //For a primary contact we pass the first contact info sent by the SI
                        oRecord = m_Addresses.GetAt(0);
                        // The first address record supplies the title, gender and a fresh name for
                        // the dialog, replacing the name built on the policy path.
                        if (oRecord != null)
                        {
                            m_SelectedCntTitle = oRecord.GetAttrValue("Title");
                            // Convert.ToInt32 throws on non-numeric text; the outer catch then
                            // logs it and Run ends.
                            string strTemp = oRecord.GetAttrValue("Gender");
                            if (!string.IsNullOrEmpty(strTemp))
                                m_SelectedCntGender = Convert.ToInt32(strTemp);

                            strTemp = oRecord.GetAttrValue("FirstName");
                            if (!string.IsNullOrEmpty(strTemp))
                                m_SelectedCntName = strTemp;
                            strTemp = oRecord.GetAttrValue("MiddleName");
                            if (!string.IsNullOrEmpty(strTemp))
                                m_SelectedCntName += " " + strTemp;
                            strTemp = oRecord.GetAttrValue("LastName");
                            if (!string.IsNullOrEmpty(strTemp))
                            {
                                // When only LastName is present, the name becomes just the last
                                // name, so no leftover name from the party path stays in front of
                                // it. For example, empty first and middle names with "Lee" give
                                // "Lee", while "Ann" and "Lee" give "Ann Lee".
                                if (string.IsNullOrEmpty(oRecord.GetAttrValue("FirstName")) && string.IsNullOrEmpty(oRecord.GetAttrValue("MiddleName")))
                                    m_SelectedCntName = strTemp;
                                else
                                    m_SelectedCntName += " " + strTemp;
                            }
                        }
                        // Cancel and a null record are the defaults, so printing happens only
                        // after OK together with a selected record.
                        DialogResult result = DialogResult.Cancel;
                        oRecord = null;
                        if (m_Addresses.Count > 0)
                        {
                            FormContactDetail formSelect = new FormContactDetail(m_Addresses);
                            // The spouse option shows when a spouse name was found or when the
                            // relationship contact type is 105.
                            if (!string.IsNullOrEmpty(m_SpouseFullName) || m_ContactSpouseType == 105)
                                formSelect.ShowSpouse = true;
                            else
                                formSelect.ShowSpouse = false;
                            formSelect.ContactFullname = m_SelectedCntName;
                            formSelect.SpouseTitle = m_SpouseTitle;
                            formSelect.ContactTitle = m_SelectedCntTitle;
                            formSelect.Gender = m_SelectedCntGender;
                            formSelect.OfficeCountry = m_OfficeCountry;
                            Util.ProgressBar.End();
                            result = formSelect.ShowDialog();
                            if (result == DialogResult.OK)
                            {
                                // The dialog may return an edited name, and only the first
                                // selected address is printed.
                                m_SelectedCntName = formSelect.ContactFullname;
                                m_ShowEmployer = formSelect.ShowEmployer;
                                SmartObjectArray selectedRecords = formSelect.SelectedRecords;
                                if (!SmartObjectArray.IsNullOrEmpty(selectedRecords))
                                    oRecord = selectedRecords.GetAt(0);
                            }
                        }
                        if (result == DialogResult.OK && oRecord != null)
                        {
                            Util.ProgressBar.End();
                            // FormatFullAddress builds the multi-line label text from the stored
                            // name, the employer flag and the chosen record.
                            string strLabel = FormatFullAddress(ref oRecord);
                            Util.LogMessage(string.Format("Printing Address:{0}{1}", Environment.NewLine, strLabel));
                            Print(strLabel);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures anywhere in the flow are only logged; no message is shown for them.
                Util.LogException(ex);
            }
            finally
            {
                Util.ProgressBar.End();
            }
        }

        /// <summary>
        /// Loads the working copy as XML and searches the whole tree by element name: the first
        /// User element for its id, the first ModuleName for the module, and the first data element
        /// for the record. Returns true whenever nothing throws, even when none of them is found.
        /// </summary>
        private bool ParseInputFile()
        {
            bool bRetCode = false;
            try
            {
                XDocument xDoc = XDocument.Load(m_InputFilePath);
                IEnumerable<XElement> xEles = xDoc.Descendants("User");
                if (xEles.Count() > 0)
                {
                    XAttribute xAttr = xEles.ElementAt(0).Attribute("id");
                    m_UserId = xAttr == null ? string.Empty : xAttr.Value;
                }

                xEles = xDoc.Descendants("ModuleName");
                if (xEles.Count() > 0)
                {
                    XElement xEle = xEles.ElementAt(0);
                    m_Module = xEle == null ? string.Empty : xEle.Value;
                }

                xEles = xDoc.Descendants("data");
                if (xEles.Count() > 0)
                {
                    string strModuleName = string.Empty;
                    // Contact and agent modules both look for a contact element, while policy and
                    // new business modules look for a policy element. Any other module leaves the
                    // name empty, which no XML element name can match, so m_RecordId is left
                    // unchanged.
                    if (m_Module.Equals(Constants.Module.MODULE_CONTACT) || m_Module.Equals(Constants.Module.MODULE_AGENT))
                    {
                        strModuleName = Constants.Module.MODULE_CONTACT;
                    }
                    else if (m_Module.Equals(Constants.Module.MODULE_POLICY) || m_Module.Equals(Constants.Module.MODULE_NEWBUS))
                    {
                        strModuleName = Constants.Module.MODULE_POLICY;
                    }

                    // Descendants walks every nested element under the first data element in
                    // document order, and the first element whose local name matches supplies the
                    // id.
                    IEnumerator enumerator = ((IEnumerable)xEles.ElementAt(0).Descendants()).GetEnumerator();
                    while (enumerator.MoveNext())
                    {
                        XElement xDataEle = (XElement)enumerator.Current;

                        if (xDataEle.Name.LocalName.Equals(strModuleName))
                        {
                            // A matching element without an id attribute throws here, so the
                            // method returns false.
                            m_RecordId = xDataEle.Attribute("id").Value;
                            break;
                        }
                    }
                }
                bRetCode = true;
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return bRetCode;
        }

        /// <summary>
        /// Same pattern as the other three search methods. It checks the session, loads the request
        /// template for the search id, appends the record id to the text of the
        /// search/condition/expr/v node, and sends the request, which writes the results through
        /// the ref argument. Only VALIDATION_FAILED counts as failure; any other status returns
        /// true.
        /// </summary>
        private bool GetContactAddress()
        {
            bool bRetCode = false;
            SIHelper objSIProvider = SIHelper.Instance;
            try
            {
                if (!objSIProvider.CheckSession())
                    return bRetCode;

                XmlNode xRequest = objSIProvider.GetRequestXML(Constants.SIRequestResponseIds.CONTACT_ADDRESS_SEARCH);
                XmlNode xCriteria = xRequest.SelectSingleNode("search/condition/expr/v");
                if (xCriteria != null)
                    xCriteria.InnerText = xCriteria.InnerText + m_RecordId;
                SIResult oResult = objSIProvider.SendRequest(xRequest.OuterXml,
                                                                Constants.SIRequestResponseIds.CONTACT_ADDRESS_SEARCH,
                                                                    ref m_Addresses);
                if (oResult.Status == SIRequestStatus.eStatus.VALIDATION_FAILED)
                {
                    Util.ProgressBar.End();
                    Util.LogMessage("Failed to get Contact's address.");
                    return bRetCode;
                }
                bRetCode = true;
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return bRetCode;
        }

        /// <summary>
        /// Searches relationships for the record id and reads the spouse fields from the first row
        /// only. An empty result leaves the spouse fields unchanged and still returns true.
        /// </summary>
        private bool GetContactSpouse()
        {
            bool bRetCode = false;
            SIHelper objSIProvider = SIHelper.Instance;
            try
            {
                if (!objSIProvider.CheckSession())
                    return bRetCode;

                XmlNode xRequest = objSIProvider.GetRequestXML(Constants.SIRequestResponseIds.RELATION_SEARCH);
                XmlNode xCriteria = xRequest.SelectSingleNode("search/condition/expr/v");
                if (xCriteria != null)
                    xCriteria.InnerText = xCriteria.InnerText + m_RecordId;
                SmartObjectArray oRelationships = new SmartObjectArray("");
                SIResult oResult = objSIProvider.SendRequest(xRequest.OuterXml,
                                                                Constants.SIRequestResponseIds.RELATION_SEARCH,
                                                                    ref oRelationships);
                if (oResult.Status == SIRequestStatus.eStatus.VALIDATION_FAILED)
                {
                    Util.ProgressBar.End();
                    return bRetCode;
                }
                if (!SmartObjectArray.IsNullOrEmpty(oRelationships))
                {
                    SmartObject spouse = oRelationships.GetAt(0);
                    if (spouse != null)
                    {
                        m_SpouseFullName = spouse.GetAttrValue("FullName");
                        m_SpouseTitle = spouse.GetAttrValue("Title");
                        // A non-numeric contact type throws here, is logged together with the
                        // spouse message, and makes the method return false.
                        m_ContactSpouseType = Convert.ToInt32(spouse.GetAttrValue("ContactType"));     //105 is for Spouse
                    }
                }
                bRetCode = true;
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
                Util.LogMessage("Failed to get Spouse's address.");
            }
            return bRetCode;
        }

        /// <summary>
        /// Looks up the office whose id is derived from the record id and stores the first office's
        /// Country in m_OfficeCountry.
        /// </summary>
        private bool GetOfficeCountry()
        {
            bool bRetCode = false;
            SIHelper objSIProvider = SIHelper.Instance;
            try
            {
                if (!objSIProvider.CheckSession())
                    return bRetCode;

                XmlNode xRequest = objSIProvider.GetRequestXML(Constants.SIRequestResponseIds.OFFICE_COUNTRY_SEARCH);

                // The office id is the text between the first and second dots of the record id.
                // For example, "a.b.c" becomes "b.c" and then "b"; "a.b" gives "b"; an id with no
                // dot is used whole.
                string strOfficeId = m_RecordId;
                int nOfficeId = strOfficeId.IndexOf('.', 0);
                if (nOfficeId != -1)
                {
                    strOfficeId = strOfficeId.Substring(nOfficeId + 1);
                }
                nOfficeId = strOfficeId.IndexOf('.', 0);
                if (nOfficeId != -1)
                {
                    strOfficeId = strOfficeId.Substring(0, nOfficeId);
                }

                XmlNode xCriteria = xRequest.SelectSingleNode("search/condition/expr/v");
                if (xCriteria != null)
                    xCriteria.InnerText = xCriteria.InnerText + strOfficeId;
                SmartObjectArray oOffices = new SmartObjectArray("");

                SIResult oResult = objSIProvider.SendRequest(xRequest.OuterXml,
                                                                Constants.SIRequestResponseIds.OFFICE_COUNTRY_SEARCH,
                                                                    ref oOffices);
                if (oResult.Status == SIRequestStatus.eStatus.VALIDATION_FAILED)
                {
                    Util.ProgressBar.End();
                    return bRetCode;
                }
                // Only the first office row is read.
                SmartObject office = oOffices.GetAt(0);
                if (office != null)
                {
                    m_OfficeCountry = office.GetAttrValue("Country");
                }
                bRetCode = true;
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return bRetCode;
        }

        /// <summary>
        /// Searches interested parties for the policy record id into m_InterestedParties; Run
        /// checks whether the result is empty.
        /// </summary>
        private bool GetInterestParties()
        {
            bool bRetCode = false;
            SIHelper objSIProvider = SIHelper.Instance;
            try
            {
                if (!objSIProvider.CheckSession())
                    return bRetCode;

                XmlNode xRequest = objSIProvider.GetRequestXML(Constants.SIRequestResponseIds.INTERESTPARTY_SEARCH);
                XmlNode xCriteria = xRequest.SelectSingleNode("search/condition/expr/v");
                if (xCriteria != null)
                    xCriteria.InnerText = xCriteria.InnerText + m_RecordId;
                SIResult oResult = objSIProvider.SendRequest(xRequest.OuterXml,
                                                                Constants.SIRequestResponseIds.INTERESTPARTY_SEARCH,
                                                                    ref m_InterestedParties);
                if (oResult.Status == SIRequestStatus.eStatus.VALIDATION_FAILED)
                {
                    Util.ProgressBar.End();
                    return bRetCode;
                }
                bRetCode = true;
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return bRetCode;
        }

        /// <summary>
        /// Returns the display text for an address type id, building the map on first use. Null or
        /// empty input gives an empty string, while an id missing from the map gives null, because
        /// the Hashtable indexer returns null for unknown keys.
        /// </summary>
        private string GetAddressTypeText(string addressType)
        {
            string sAddressTypeText = string.Empty;
            if (string.IsNullOrEmpty(addressType))
                return sAddressTypeText;
            try
            {
                // If building the map fails before it is assigned, the field stays null and the
                // build is tried again on the next call.
                if (m_AddrsType == null)
                    PopulateAddressTypeMap();
                if (m_AddrsType != null)
                    sAddressTypeText = m_AddrsType[addressType] as string;
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return sAddressTypeText;
        }

        /// <summary>
        /// Builds the one-line summary stored as FullAddress for the dialog. Line1 through Postal
        /// are joined with bare commas, for example "1 Main St,Springfield,62701", and a differing
        /// country goes on a new line.
        /// </summary>
        private string GetFullAddress(SmartObject oRecord)
        {
            string sFullAddress = string.Empty;
            try
            {
                StringBuilder _oFullAdd = new StringBuilder();
                string sValue = string.Empty;

                sValue = oRecord.GetAttrValue("Line1");
                if (!string.IsNullOrEmpty(sValue))
                    _oFullAdd.Append(sValue);
                sValue = oRecord.GetAttrValue("Line2");
                if (!string.IsNullOrEmpty(sValue))
                {
                    _oFullAdd.Append(",");
                    _oFullAdd.Append(sValue);
                }
                sValue = oRecord.GetAttrValue("Line3");
                if (!string.IsNullOrEmpty(sValue))
                {
                    _oFullAdd.Append(",");
                    _oFullAdd.Append(sValue);
                }
                sValue = oRecord.GetAttrValue("City");
                if (!string.IsNullOrEmpty(sValue))
                {
                    _oFullAdd.Append(",");
                    _oFullAdd.Append(sValue);
                }
                sValue = oRecord.GetAttrValue("State");
                if (!string.IsNullOrEmpty(sValue))
                {
                    _oFullAdd.Append(",");
                    _oFullAdd.Append(sValue);
                }
                sValue = oRecord.GetAttrValue("Postal");
                if (!string.IsNullOrEmpty(sValue))
                {
                    _oFullAdd.Append(",");
                    _oFullAdd.Append(sValue);
                }
                sValue = oRecord.GetAttrValue("Country");
                if (!string.IsNullOrEmpty(sValue))
                {
                    if (!string.IsNullOrEmpty(m_OfficeCountry))
                    {
                        // Upper-casing both sides makes the comparison ignore case, so "usa" and
                        // "USA" count as the same country and no country line is added.
                        if (!m_OfficeCountry.ToUpper().Equals(sValue.ToUpper()))
                        {
                            _oFullAdd.Append("\r\n");
                            _oFullAdd.Append(sValue);
                        }
                    }
                    else
                    {
                        _oFullAdd.Append("\r\n");
                        _oFullAdd.Append(sValue);
                    }
                }

                // With no parts at all the result stays an empty string.
                if (_oFullAdd.Length > 0)
                    sFullAddress = _oFullAdd.ToString();
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return sFullAddress;
        }

        /// <summary>
        /// Builds the label text: the name, an optional employer line, each address line on its own
        /// line, then "City, State Postal" and a differing country. For example, Ann Lee, 1 Main
        /// St, Springfield, IL, 62701 with the office's own country gives "Ann Lee\r\n1 Main
        /// St\r\nSpringfield, IL 62701".
        /// </summary>
        private string FormatFullAddress(ref SmartObject oRecord)
        {
            string sFullAddress = string.Empty;
            try
            {
                StringBuilder _oFullAdd = new StringBuilder();

                if (!string.IsNullOrEmpty(m_SelectedCntName))
                    _oFullAdd.Append(m_SelectedCntName);
                string strValue = string.Empty;
                if (m_ShowEmployer)
                {
                    strValue = oRecord.GetAttrValue("EmployerName");
                    if (!string.IsNullOrEmpty(strValue))
                    {
                        _oFullAdd.Append("\r\n");
                        _oFullAdd.Append(strValue);
                    }
                }
                strValue = oRecord.GetAttrValue("Line1");
                if (!string.IsNullOrEmpty(strValue))
                {
                    _oFullAdd.Append("\r\n");
                    _oFullAdd.Append(strValue);
                }
                strValue = oRecord.GetAttrValue("Line2");
                if (!string.IsNullOrEmpty(strValue))
                {
                    _oFullAdd.Append("\r\n");
                    _oFullAdd.Append(strValue);
                }
                strValue = oRecord.GetAttrValue("Line3");
                if (!string.IsNullOrEmpty(strValue))
                {
                    _oFullAdd.Append("\r\n");
                    _oFullAdd.Append(strValue);
                }
                // The comma is added right after the city, and state and postal code follow on the
                // same line, each preceded by a space.
                strValue = oRecord.GetAttrValue("City");
                if (!string.IsNullOrEmpty(strValue))
                {
                    _oFullAdd.Append("\r\n");
                    _oFullAdd.Append(strValue);
                    _oFullAdd.Append(",");
                }
                strValue = oRecord.GetAttrValue("State");
                if (!string.IsNullOrEmpty(strValue))
                {
                    _oFullAdd.Append(" ");
                    _oFullAdd.Append(strValue);
                }
                strValue = oRecord.GetAttrValue("Postal");
                if (!string.IsNullOrEmpty(strValue))
                {
                    _oFullAdd.Append(" ");
                    _oFullAdd.Append(strValue);
                }
                strValue = oRecord.GetAttrValue("Country");
                if (!string.IsNullOrEmpty(strValue))
                {
                    if (!string.IsNullOrEmpty(m_OfficeCountry))
                    {
                        if (!m_OfficeCountry.ToUpper().Equals(strValue.ToUpper()))
                        {
                            _oFullAdd.Append("\r\n");
                            _oFullAdd.Append(strValue);
                        }
                    }
                    else
                    {
                        _oFullAdd.Append("\r\n");
                        _oFullAdd.Append(strValue);
                    }
                }

                if (_oFullAdd.Length > 0)
                    sFullAddress = _oFullAdd.ToString();
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return sFullAddress;
        }

        /// <summary>
        /// Stores the computed type text and summary on the record itself, so the contact dialog
        /// built from m_Addresses can show them as columns. Errors are logged and leave the record
        /// partly updated.
        /// </summary>
        private void FormatSICols(ref SmartObject oAddress)
        {
            try
            {
                oAddress.SetAttrValue("AddressTypeText", GetAddressTypeText(oAddress.GetAttrValue("AddressType")));
                oAddress.SetAttrValue("FullAddress", GetFullAddress(oAddress));
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// Copies the input to a fixed solabel.elb6 file in a SmartExport folder under the user's
        /// Personal folder and records that path. A missing input returns false and leaves
        /// m_InputFilePath null.
        /// </summary>
        private bool GetFilePath(string inputFileName)
        {
            bool bRetCode = false;
            try
            {
                if (!File.Exists(inputFileName))
                    return bRetCode;

                string strSODocDir = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\Documents for SmartOffice\SmartExport";
                if (!Directory.Exists(strSODocDir))
                    Directory.CreateDirectory(strSODocDir);
                string strFilePath = strSODocDir + @"\solabel.elb6";
                // Any earlier copy is removed first, and the copy also overwrites, so each run
                // reads only the file it was given.
                if (File.Exists(strFilePath))    //If File already exists then delete it.
                    File.Delete(strFilePath);
                File.Copy(inputFileName, strFilePath, true);
                m_InputFilePath = strFilePath;
                Util.LogException("\r\nInput file: " + m_InputFilePath + "\r\n");
                bRetCode = true;
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return bRetCode;
        }

        /// <summary>
        /// Fills the address type map from the AddressType lookup values, keyed by each value's Id,
        /// with its first attribute as the text. Values with empty text are skipped. A duplicate Id
        /// makes Hashtable.Add throw; the catch logs it and returns false, but the partly filled
        /// map stays assigned and is not rebuilt.
        /// </summary>
        private bool PopulateAddressTypeMap()
        {
            bool bRetCode = false;
            SIHelper objSIProvider = SIHelper.Instance;
            try
            {
                SmartObjectArray oLookupValues = objSIProvider.GetLookupValues(Constants.LookupSearch.AddressType);
                if (SmartObjectArray.IsNullOrEmpty(oLookupValues))
                    return bRetCode;
                m_AddrsType = new Hashtable();
                for (int i = 0; i < oLookupValues.Count; i++)
                {
                    SmartObject oValue = oLookupValues.GetAt(i);
                    string addressTypeId = oValue.Id;
                    string addressTypeText = oValue.GetAttrValue(0);
                    if (!string.IsNullOrEmpty(addressTypeText))
                        m_AddrsType.Add(addressTypeId, addressTypeText);
                }
                bRetCode = true;
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return bRetCode;
        }

        /// <summary>
        /// Ends the whole process with exit code 0 through Environment.Exit; any exception from
        /// that call is ignored.
        /// </summary>
        internal void TerminateSODownLoadThread()
        {
            try
            {
                Environment.Exit(0);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Asks for the layout and barcode settings, writes the matching template to a temporary
        /// .label file, opens it with the framework, fills its Address and Barcode objects when
        /// present, and prints. The log is flushed on every exit path.
        /// </summary>
        private void Print(string address)
        {
            try
            {
                IPrinter printer = GetConnectedPrinter();
                Form_DymoBarcode dymoBarcodeForm = new Form_DymoBarcode();
                if (dymoBarcodeForm.ShowDialog() != DialogResult.OK)
                {
                    Util.LogMessage("User cancelled printing");
                    return;
                }

                Util.LogMessage(string.Format("Printing to Dymo printer - '{0}'", printer.Name));
                string strDataBytes = GetLabelTemplateData(dymoBarcodeForm.LabelType);

                // The five-character unique string names both a folder and the file inside it,
                // giving a path such as download-temp\abcde\abcde.label.
                string filename = Tortaza.SmartOffice.Client.SmartOfficeClientLib.Util.GetUniqueString(5);
                string tempFilePath = Path.Combine(Util.GetTempDirectory(EnumInfo.eDirectoryType.DOWNLOAD), filename);
                if (!Directory.Exists(tempFilePath))
                    Directory.CreateDirectory(tempFilePath);
                string tempFile = Path.Combine(tempFilePath, (filename + ".label"));
                File.WriteAllText(tempFile, strDataBytes);

                // open label
                ILabel label = Framework.Open(tempFile);

                // Object names are checked first, so a template without an Address or Barcode
                // object is printed without that setting.
                List<string> objList = label.ObjectNames.ToList();
                if (objList.Contains("Address"))
                {
                    // set label text
                    ((ITextObject)label.GetObjectByName("Address")).Text = address;
                }
                if (objList.Contains("Barcode"))
                {
                    IBarcodeObject barcodeObj = (IBarcodeObject)label.GetObjectByName("Barcode");
                    // The dialog's numeric values are cast straight to the framework enums, so
                    // they must use the same numbers as those enums.
                    barcodeObj.BarcodeType = (BarcodeType)dymoBarcodeForm.BarcodeType;
                    barcodeObj.BarcodeSize = (BarcodeSize)dymoBarcodeForm.BarcodeSize;
                    barcodeObj.TextPosition = (BarcodeTextPosition)dymoBarcodeForm.BarcodeTextPosition;
                    barcodeObj.HorizontalAlignment = (DYMO.Label.Framework.HorizontalAlignment)dymoBarcodeForm.HorizontalAlignment;
                    barcodeObj.BarcodeText = dymoBarcodeForm.BarcodeData;
                }
                // Only LabelWriter printers take print parameters. A twin-turbo model prints on
                // both rolls; other models get null parameters.
                if (printer is ILabelWriterPrinter)
                {
                    ILabelWriterPrintParams printParams = null;
                    if ((printer as ILabelWriterPrinter).IsTwinTurbo)
                    {
                        printParams = new LabelWriterPrintParams();
                        printParams.RollSelection = RollSelection.Both;
                    }
                    label.Print(printer, printParams);
                }
                else
                {
                    label.Print(printer);
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            finally
            {
                Util.LogFlush();
            }
        }

        /// <summary>
        /// Maps the chosen layout to an embedded template resource decoded as UTF-8 text. Unknown
        /// layouts fall back to the standard address template, and a decoding error returns an
        /// empty string.
        /// </summary>
        private string GetLabelTemplateData(EnumInfo.eLabelLayout layout)
        {
            string templateData = string.Empty;

            try
            {
                switch (layout)
                {
                    case EnumInfo.eLabelLayout.Address:
                        templateData = Encoding.UTF8.GetString(Resources.Lbl_Address30252);
                        break;

                    case EnumInfo.eLabelLayout.Address_Barcode_Top:
                        templateData = Encoding.UTF8.GetString(Resources.Lbl_Address30252_BC);
                        break;

                    case EnumInfo.eLabelLayout.Large_Address:
                        templateData = Encoding.UTF8.GetString(Resources.Lbl_LargeAddress30321);
                        break;

                    case EnumInfo.eLabelLayout.Large_Address_Barcode_Top:
                        templateData = Encoding.UTF8.GetString(Resources.Lbl_LargeAddress30321_BC);
                        break;
                    default: //Default
                        templateData = Encoding.UTF8.GetString(Resources.Lbl_Address30252);
                        break;
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return templateData;
        }

        /// <summary>
        /// Treats a non-null printer collection from the framework as proof that it is installed;
        /// an exception counts as not installed.
        /// </summary>
        private bool IsDYMOInstalled()
        {
            bool bRetCode = false;
            try
            {
                IPrinters printers = Framework.GetPrinters();
                if (printers != null)
                    bRetCode = true;
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return bRetCode;
        }

        /// <summary>
        /// Returns the first connected printer in the framework's enumeration order, or null when
        /// none is connected or the lookup throws.
        /// </summary>
        private IPrinter GetConnectedPrinter()
        {
            IPrinter printer = null;
            try
            {
                IPrinters printers = Framework.GetPrinters();
                if (printers != null)
                {
                    Util.LogMessage(string.Format("{0} Dymo printer(s) found.", printers.Count()));

                    foreach (IPrinter curr in printers)
                    {
                        if (curr.IsConnected)
                        {
                            printer = curr;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }

            return printer;
        }
    }
}
