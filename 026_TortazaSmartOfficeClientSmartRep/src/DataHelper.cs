/*
 * Sends the client's data requests through the shared SIHelper instance and turns the replies into
 * plain results. Each method fetches a request template XML by request id, then fills in ids or
 * replaces its condition or codes element with XML built from strings. It sends the request and
 * reads attributes from the returned SmartObjectArray. Search conditions are assembled from
 * GetSIExpr and GetSIAnd pieces, wrapped in a condition element and parsed back into XML. Every
 * public method catches all exceptions, logs them through Util.LogException and returns a default
 * or whatever it gathered so far, so callers see failures only as empty, null or false results.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Linq;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib.Collections.Generic;
using System.Linq;
using System.IO;
namespace Tortaza.SmartOffice.Client.SmartReportPro
{
    class DataHelper
    {
        /// <summary>
        /// SIHelper instance
        /// </summary>
        private SIHelper _sihelper = SIHelper.Instance;

        /// <summary>
        /// Handlers receive a count of records processed.
        /// </summary>
        public delegate void ProgressEvent(int recordsProcessed);
        public event ProgressEvent OnProgressEvent;

        /// <summary>
        /// Gets the XML for All the letters
        /// </summary>
        /// <returns>SmartObjectList of letters</returns>
        public SmartObjectArray GetAllLetters()
        {
            
            // Stays null on failure and on an empty reply, so callers must check for null rather
            // than for an empty list.
            SmartObjectArray letters = null;
            try
            {
                XElement _xeLetter = _sihelper.GetRequestXML(Constants.RequestResponseID.LETTER_SEARCH_ALL);
                SmartObjectArray responseLetters = new SmartObjectArray(string.Empty);
                SIRequestStatus status = _sihelper.SendRequest(_xeLetter.ToString(), Constants.RequestResponseID.LETTER_SEARCH_ALL, ref responseLetters);
                if (status.Status == SIRequestStatus.eStatus.SUCCESS && !SmartObjectArray.IsNullOrEmpty(responseLetters))
                {
                    letters = responseLetters;
                }
            }
            catch (Exception exp)
            {
                Util.LogException(exp);
            }
            return letters;

        }

        public string GetLetterById(string letterId)
        {
            string filePath = string.Empty;
            try
            {
                XElement _xeLetter = _sihelper.GetRequestXML(Constants.RequestResponseID.LETTER_SEARCH);
                // Writes letterId into the id attribute of the element at search/object/Letter in
                // the template.
                Tortaza.SmartOffice.Client.SmartOfficeClientLib.Xml.SetAttrValue(_xeLetter, Constants.Letter.xpathLetterId, Constants.Letter.ATTR_ID, letterId);
                SmartObjectArray responseLetters = new SmartObjectArray(string.Empty);
                SIRequestStatus status = _sihelper.SendRequest(_xeLetter.ToString(), Constants.RequestResponseID.LETTER_SEARCH, ref responseLetters);
                if (status.Status == SIRequestStatus.eStatus.SUCCESS && responseLetters != null)
                {
                    SmartObject letterData = responseLetters.GetAt(0);
                    // The Compressed flag, title and numeric format go with the decoded Data to
                    // Util.GetFileFromBytes, which returns the path of the written file. For
                    // example, Format "2" is cast to eLetterFormat.HTML.
                    bool bCompressed = TortazaExtensions.ToBool(letterData.GetAttrValue(Constants.Letter.COL_COMPRESSED));
                    string letterContent = letterData.GetAttrValue(Constants.Letter.COL_DATA);
                    string letterTitle = letterData.GetAttrValue(Constants.Letter.COL_TITLE);
                    string letterPrivate = letterData.GetAttrValue(Constants.Letter.COL_PRIVATE);
                    string letterFormat = letterData.GetAttrValue(Constants.Letter.COL_FORMAT);

                    // The letter type is always passed as FORM_LETTER, whatever the letter's own
                    // Type column holds.
                    string finalFilePath = Util.GetFileFromBytes(Util.Base64ToString(letterContent), letterTitle, bCompressed, EnumInfo.eLetterType.FORM_LETTER, (EnumInfo.eLetterFormat)TortazaExtensions.ToInt(letterFormat));
                    // The path is returned only if the file really exists; otherwise the result
                    // stays the empty string.
                    if (File.Exists(finalFilePath))
                    {
                        filePath = finalFilePath;
                    }
                }
            }
            catch (Exception exp)
            {
                Util.LogException(exp);
            }
            return filePath;
        }

        public SmartObjectArray GetContactList(string searchCondition)
        {
            // Returned unchanged, named "Contacts" and empty, when the request does not succeed.
            SmartObjectArray interestPartyList = new SmartObjectArray("Contacts");
            try
            {
                XElement xeInterestParty = _sihelper.GetRequestXML(Constants.RequestResponseID.SEARCH_CONTACT_LIST);
                // searchCondition must be one well-formed XML element. XElement.Parse throws on
                // anything else, and a template without a condition element gives a null from
                // FirstOrDefault; both are caught and logged below.
                xeInterestParty.Descendants("condition").FirstOrDefault().ReplaceWith(XElement.Parse(searchCondition));

                string responseString = string.Empty;
                // This overload returns the raw response string, which is parsed separately with
                // ParseResponse under the same request id.
                SIRequestStatus status = _sihelper.SendRequest(xeInterestParty.ToString(), ref responseString);
                if (status.Status == SIRequestStatus.eStatus.SUCCESS)
                {
                    interestPartyList = _sihelper.ParseResponse(responseString, Constants.RequestResponseID.SEARCH_CONTACT_LIST);
                }
            }
            catch (Exception exp)
            {
                Util.LogException(exp);
            }
            return interestPartyList;
        }

        /// <summary>
        /// Search Contact
        /// </summary>
        /// <param name="condition1">this is the main search condition. Since the dev clint passes 2 condition the first will b different copmared to the second</param>
        /// <param name="condition2">this is the secondary condition, only sometimes this is required</param>
        /// <returns></returns>
        public SmartObjectArray SearchContact(string condition1, string condition2)
        {
            // Collects the results of one or two searches into a single array. Each non-empty
            // successful reply is appended.
            SmartObjectArray tmpObjects = new SmartObjectArray("Contacts");
            try
            {
                XElement xmlRequest = _sihelper.GetRequestXML(Constants.RequestResponseID.SEARCH_CONTACTS);
                xmlRequest.Descendants("condition").FirstOrDefault().ReplaceWith(XElement.Parse(condition1));

                SmartObjectArray soaSearchResult = new SmartObjectArray(string.Empty);
                SIRequestStatus status = _sihelper.SendRequest(xmlRequest.ToString(), Constants.RequestResponseID.SEARCH_CONTACTS, ref soaSearchResult);
                if (status.Status == SIRequestStatus.eStatus.SUCCESS && !SmartObjectArray.IsNullOrEmpty(soaSearchResult))
                {
                    tmpObjects.Add(soaSearchResult);
                }

                // The second search reuses the same request XML. It finds the element that
                // condition1 inserted, so condition1's root element must be named condition for
                // the swap to work.
                if (!string.IsNullOrEmpty(condition2))
                {
                    soaSearchResult = new SmartObjectArray(string.Empty);
                    xmlRequest.Descendants("condition").FirstOrDefault().ReplaceWith(XElement.Parse(condition2));
                    status = _sihelper.SendRequest(xmlRequest.ToString(), Constants.RequestResponseID.SEARCH_CONTACTS, ref soaSearchResult);
                    if (status.Status == SIRequestStatus.eStatus.SUCCESS && !SmartObjectArray.IsNullOrEmpty(soaSearchResult))
                    {
                        tmpObjects.Add(soaSearchResult);
                    }
                }
            }
            catch (Exception exp)
            {
                Util.LogException(exp);
            }
            
            return tmpObjects;
        }

        public SmartObjectArray GetPolicies(string contactId, string partyRole, string policyStage, string holdingType)
        {
            SmartObjectArray policies = new SmartObjectArray("Policy");
            try
            {
                string strSearchCondition = string.Empty;
                // ContactID is always the first term, even when contactId is empty. Every other
                // filter is added with an AND only when its argument is non-empty.
                strSearchCondition += _sihelper.GetSIExpr(Constants.Policy.COL_CONTACTID, contactId, "eq");

                if (!string.IsNullOrEmpty(partyRole))
                {
                    strSearchCondition += _sihelper.GetSIAnd();
                    // PartyRole and HoldingType use "in", so they take a list of values. ContactID
                    // and Stage use "eq".
                    strSearchCondition += _sihelper.GetSIExpr(Constants.Policy.COL_PARTYROLE, partyRole, "in");
                }

                if (!string.IsNullOrEmpty(policyStage))
                {
                    strSearchCondition += _sihelper.GetSIAnd();
                    strSearchCondition += _sihelper.GetSIExpr("Policy." + Constants.Policy.COL_STAGE, policyStage, "eq");
                }

                if (!string.IsNullOrEmpty(holdingType))
                {
                    strSearchCondition += _sihelper.GetSIAnd();
                    strSearchCondition += _sihelper.GetSIExpr("Policy." + Constants.Policy.COL_HOLDINGTYPE, holdingType, "in");
                }
                // Worked example: contactId "5", partyRole "1,2" and empty stage and holding type
                // give the condition element around GetSIExpr(ContactID, "5", eq) + GetSIAnd() +
                // GetSIExpr(PartyRole, "1,2", in).
                strSearchCondition = "<condition>" + strSearchCondition + "</condition>";

                var xeInterestParty = _sihelper.GetRequestXML(Constants.RequestResponseID.POLICY_SEARCH_ALL);
                xeInterestParty.Descendants("condition").FirstOrDefault().ReplaceWith(System.Xml.Linq.XElement.Parse(strSearchCondition));

                var responsePolicies = new SmartObjectArray(string.Empty);
                var status = _sihelper.SendRequest(xeInterestParty.ToString(), Constants.RequestResponseID.POLICY_SEARCH_ALL, ref responsePolicies);
                if (status.Status == SIRequestStatus.eStatus.SUCCESS && !SmartObjectArray.IsNullOrEmpty(responsePolicies))
                {
                    policies = responsePolicies;
                }
            }
            catch (Exception exp)
            {
                Util.LogException(exp);
            }
            return policies;
        }

        /// <summary>
        /// The keys of MCV are the merge codes to look up, and their values are overwritten in
        /// place. The method returns false only when an exception is thrown. A failed request
        /// returns true with MCV unchanged, and codes the server does not return keep their
        /// previous values.
        /// </summary>
        public bool GetMergeCodeValues(ref Dictionary<string, string> MCV, string contactId, string policyId)
        {
            bool returnOk = true;

            try
            {
                //parse MCV.keys to xml format
                string strCodes = string.Empty;
                StringBuilder cntCodes = new StringBuilder();
                cntCodes.AppendLine("<codes>");
                foreach (string mergeCode in MCV.Keys)
                    cntCodes.AppendLine(string.Format("<code name=\"{0}\"/>", mergeCode));

                cntCodes.AppendLine("</codes>");

                var xeInterestParty = _sihelper.GetRequestXML(Constants.RequestResponseID.MERGECODE_VALUE_SEARCH);
                Tortaza.SmartOffice.Client.SmartOfficeClientLib.Xml.SetAttrValue(xeInterestParty, Constants.MCValueSearch.xpathContactId, Constants.MCValueSearch.ATTR_ID, contactId);

                if (!string.IsNullOrEmpty(policyId))
                {
                    Tortaza.SmartOffice.Client.SmartOfficeClientLib.Xml.SetAttrValue(xeInterestParty, Constants.MCValueSearch.xpathPolicyId, Constants.MCValueSearch.ATTR_ID, policyId);
                }
                else
                {
                    //policyId is missing so remove policy id tag
                    xeInterestParty.Descendants().Where(x => x.Name.LocalName.Equals("Policy")).Remove();
                }
                xeInterestParty.Descendants("codes").FirstOrDefault().ReplaceWith(System.Xml.Linq.XElement.Parse(cntCodes.ToString()));

                SmartObjectArray mergeCodeValues = new SmartObjectArray(string.Empty);
                var status = _sihelper.SendRequest(xeInterestParty.ToString(), Constants.RequestResponseID.MERGECODE_VALUE_SEARCH, ref mergeCodeValues);
                if (status.Status == SIRequestStatus.eStatus.SUCCESS && mergeCodeValues != null)
                {
                    for (int i = 0; i < mergeCodeValues.Count; i++)
                    {
                        SmartObject objectMC = mergeCodeValues.GetAt(i);

                        string mcCode = objectMC.GetAttrValue(Constants.MCValueSearch.COL_MERGECODE);
                        string mcValue = objectMC.GetAttrValue(Constants.MCValueSearch.COL_MERGECODEVALUE);
                        string mcError = objectMC.GetAttrValue(Constants.MCValueSearch.COL_ERROR);

                        // Rows for codes that were not requested are ignored, so MCV never gains
                        // new keys.
                        if (MCV.Keys.Contains(mcCode))
                        {
                            MCV[mcCode] = mcValue;
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                Util.LogException(exp);
                returnOk = false;
            }
            return returnOk;
        }

        /// <summary>
        /// Sends one request per policy and groups the policies by the contact holding the given
        /// role. For example, if P1 and P3 resolve to contact C7 and P2 to C9, the result is {C7:
        /// [P1, P3], C9: [P2]}. Policies with no match are left out. An exception midway returns
        /// the groups built so far.
        /// </summary>
        public Dictionary<string, List<string>> GetPlcyGroupByRole(List<string> policyList, int role)
        {
            Dictionary<string, List<string>> holdings = new Dictionary<string, List<string>>();
            try
            {
                foreach (string item in policyList)
                {
                    XElement xeInterestParty = _sihelper.GetRequestXML(Constants.RequestResponseID.INTERESTPARTY_SEARCH_BY_ROLE);

                    string strSearchCondition = string.Empty;
                    strSearchCondition = _sihelper.GetSIExpr("PolicyID", item, "eq");
                    strSearchCondition += _sihelper.GetSIAnd();
                    strSearchCondition += _sihelper.GetSIExpr(Constants.Policy.COL_PARTYROLE, role.ToString(), "eq");
                    strSearchCondition = "<condition>" + strSearchCondition + "</condition>";

                    xeInterestParty.Descendants("condition").FirstOrDefault().ReplaceWith(System.Xml.Linq.XElement.Parse(strSearchCondition));

                    SmartObjectArray interestPartyList = new SmartObjectArray(string.Empty);
                    SIRequestStatus status = _sihelper.SendRequest(xeInterestParty.ToString(), Constants.RequestResponseID.INTERESTPARTY_SEARCH_BY_ROLE, ref interestPartyList);

                    if (status.Status == SIRequestStatus.eStatus.SUCCESS && !SmartObjectArray.IsNullOrEmpty(interestPartyList))
                    {
                        // When several parties hold the role on one policy, only the first
                        // returned row decides the group.
                        string contactId = interestPartyList.GetAt(0).GetAttrValue(Constants.InterestParty.COL_CONTACTID);

                        if (holdings.ContainsKey(contactId))
                        {
                            holdings[contactId].Add(item);
                        }
                        else
                        {
                            holdings.Add(contactId, new List<string>() { item });
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                Util.LogException(exp);
            }
            return holdings;
        }

        public string GetContingentBeneficiaryName(string policyId)
        {
            string name = string.Empty;
            try
            {
                XElement xeInterestParty = _sihelper.GetRequestXML(Constants.RequestResponseID.POLICY_SEARCH_CONTINGETNT_BENEFICIARY);

                string strSearchCondition = string.Empty;
                strSearchCondition = _sihelper.GetSIExpr("PolicyID", policyId, "eq");
                strSearchCondition += _sihelper.GetSIAnd();
                // The party role in this condition is the fixed value "14"; only the Name of the
                // first matching row is returned.
                strSearchCondition += _sihelper.GetSIExpr(Constants.Policy.COL_PARTYROLE, "14", "eq");
                string policyCondition = "<condition>" + strSearchCondition + "</condition>";
                xeInterestParty.Descendants("condition").FirstOrDefault().ReplaceWith(System.Xml.Linq.XElement.Parse(policyCondition));

                SmartObjectArray interestPartyList = new SmartObjectArray(string.Empty);
                SIRequestStatus status = _sihelper.SendRequest(xeInterestParty.ToString(), Constants.RequestResponseID.POLICY_SEARCH_CONTINGETNT_BENEFICIARY, ref interestPartyList);

                if (status.Status == SIRequestStatus.eStatus.SUCCESS && !SmartObjectArray.IsNullOrEmpty(interestPartyList))
                {
                    name = interestPartyList.GetAt(0).GetAttrValue(Constants.InterestParty.COL_Name);
                }
            }
            catch (Exception exp)
            {
                Util.LogException(exp);
            }
            return name;
        }

        /// <summary>
        /// Returns the contact ids of household members in reply order, leaving out contactId
        /// itself and any repeated ids.
        /// </summary>
        public List<string> GetHouseHoldMembers(string contactId)
        {
            List<string> houseHoldMembers = new List<string>();
            try
            {
                XElement xeInterestParty = _sihelper.GetRequestXML(Constants.RequestResponseID.SEARCH_HOUSEHOLD_MEMBERS);

                string strSearchCondition = string.Empty;
                strSearchCondition = _sihelper.GetSIExpr("HouseHold.ContactID", contactId, "eq");
                string policyCondition = "<condition>" + strSearchCondition + "</condition>";
                xeInterestParty.Descendants("condition").FirstOrDefault().ReplaceWith(System.Xml.Linq.XElement.Parse(policyCondition));

                SmartObjectArray interestPartyList = new SmartObjectArray(string.Empty);
                SIRequestStatus status = _sihelper.SendRequest(xeInterestParty.ToString(), Constants.RequestResponseID.SEARCH_HOUSEHOLD_MEMBERS, ref interestPartyList);

                if (status.Status == SIRequestStatus.eStatus.SUCCESS && !SmartObjectArray.IsNullOrEmpty(interestPartyList))
                {
                    for (int i = 0; i < interestPartyList.Count; i++)
                    {
                        string memberId = interestPartyList.GetAt(i).GetAttrValue(Constants.HouseHoldMember.COL_CONTACTID);

                        // contactId is compared as an ordinal string, so an id written differently
                        // from the server's form is not filtered out.
                        if (memberId != contactId && !houseHoldMembers.Contains(memberId))
                        {
                            houseHoldMembers.Add(memberId);
                        }

                    }
                }
            }
            catch (Exception exp)
            {
                Util.LogException(exp);
            }
            return houseHoldMembers;
        }


    }
}
