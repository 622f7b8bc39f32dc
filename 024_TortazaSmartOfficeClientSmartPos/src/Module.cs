/*
 * Builds, sends and formats per-module searches for one contact record. A module number picks,
 * through parallel switch statements, four things: the request template, response template and
 * progress text; the search field that receives the contact id; the form info; and the two
 * attributes shown for a linked record. GetModuleRecordsForContact chains these steps: it gets the
 * details, loads the template, sets the filter, shows progress, sends the XML through SIManager
 * and parses the reply. The m_SIExpr field carries an extra search fragment between calls, and
 * only the ServiceRequest path clears it. Every public method logs exceptions instead of throwing
 * and returns a default or partly built result.
 */
using System;
using System.Xml;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;

using Tortaza.SmartOffice.Client.SmartPost.Util;
using ProgressBar = Tortaza.SmartOffice.Client.SmartPost.Util.ProgressBar;
using Tortaza.SmartOffice.Client.SmartPost.Constants;

namespace Tortaza.SmartOffice.Client.SmartPost
{
	class Module
	{
		/// <summary>
		/// Extra XML fragment appended to the search expression node for Activities and
		/// ServiceRequest. It starts empty, so appending it then changes nothing.
		/// </summary>
		string m_SIExpr;
		public string SetSICondition
		{
			set { m_SIExpr = value; }
		}

		public Module()
		{
			m_SIExpr = string.Empty;
		}

		/// <summary>
		/// Stores SIExpr in the shared field before delegating. The value persists on this
		/// instance, so it also affects later Activities searches, and any later search until a
		/// ServiceRequest search clears it.
		/// </summary>
		public SmartObjectArray GetModuleRecordsForContact(int nModule, SmartObject oSOContact, string SIExpr)
		{
			SmartObjectArray oSOArray = null;

			try
			{
				m_SIExpr = SIExpr;
				oSOArray = GetModuleRecordsForContact(nModule, oSOContact);
			}
			catch (Exception ex)
			{
				SmartUtil.LogException(ex);
			}

			return oSOArray;
		}

		public SmartObjectArray GetModuleRecordsForContact(int nModule, SmartObject oSOContact)
		{
			// Starts as an empty array, so a failure anywhere below returns an empty array rather
			// than null.
			SmartObjectArray oSOArray = new SmartObjectArray();
			SIManager oSIManager = SIManager.Instance;

			try
			{
				XmlNode oNode= null;
				string XMLTemplate = string.Empty; 
				string ProgressString = string.Empty;
				ResponseTemplate ResTemplate = null;
				
				// For a module missing from the switch, the ref values stay empty or null, because
				// GetDetailsForModule only assigns them inside its cases.
				GetDetailsForModule(nModule, ref XMLTemplate, ref ResTemplate, ref ProgressString);				
				oNode = oSIManager.LoadXMLTemplate(XMLTemplate);
				// The filter must be applied after the template is loaded and before OuterXml is
				// read, so that the sent request carries the contact id.
				SetRequestFilterForModule(nModule, ref oSOContact, ref oNode);
				
				// The progress bar starts only after the request is built. The finally block calls
				// End on every path, even when a failure happens before Start.
				ProgressBar.Start(ProgressString);

				string resultxml = oSIManager.SendRequestXML(oNode.OuterXml);
				// The response template from GetDetailsForModule tells ParseResponse2 how to turn
				// the result XML into SmartObjects.
				oSOArray = oSIManager.ParseResponse2(resultxml, ResTemplate);
			}
			catch (Exception ex)
			{
				SmartUtil.LogException(ex);
			}
			finally
			{
				ProgressBar.End();
			}

			return oSOArray;
		}

		/// <summary>
		/// Writes contactid into the module's own contact-id search field. An unlisted module
		/// leaves the node unchanged. An exception is logged, and the node may be left partly
		/// modified.
		/// </summary>
		public void SetRequestFilterForModule(int nModule, string contactid, ref XmlNode SearchNode)
		{
			SIManager oSIManager = SIManager.Instance;

			try
			{
				switch (nModule)
				{
					case ModuleProperties.PendingCases:
						oSIManager.SetNodeValue(SearchNode, PCMSearch.ContactId, contactid);
						break;
					case ModuleProperties.Policy:
						oSIManager.SetNodeValue(SearchNode, PolicySearch.ExprContactId, contactid);
						break;
					case ModuleProperties.Investment:
						oSIManager.SetNodeValue(SearchNode, InvestmentSearch.ExprContactId, contactid);
						break;
					case ModuleProperties.AcctMaster:
						oSIManager.SetNodeValue(SearchNode, AcctMasterSearch.ExprContactId, contactid);
						break;
					case ModuleProperties.Opportunity:
						oSIManager.SetNodeValue(SearchNode, OpportunitySearch.ExprContactId, contactid);
						break;
					case ModuleProperties.Activities:
						oSIManager.SetNodeValue(SearchNode, ActivitySearch.ExprContactId, contactid);

                        // Assigning to InnerXml reparses the old content plus m_SIExpr, so the
                        // fragment must be well-formed XML. A malformed fragment or a missing
                        // SearchExpr node throws, and the catch below logs it.
                        XmlNode oNodeActivitySearch = SearchNode.SelectSingleNode(SearchContacts.SearchExpr);
                        oNodeActivitySearch.InnerXml += m_SIExpr;
						break;
					case ModuleProperties.ChangeMgmtTkt:
						oSIManager.SetNodeValue(SearchNode, ChangeMgmtSearch.ExprContactId, contactid);
						break;
					case ModuleProperties.ServiceRequest:
						oSIManager.SetNodeValue(SearchNode, ServiceRequestSearch.ExprContactId, contactid);

						XmlNode oNodeSrvReqSearch = SearchNode.SelectSingleNode(SearchContacts.SearchExpr);
						oNodeSrvReqSearch.InnerXml += m_SIExpr;

						// Clearing here makes the condition single-use for ServiceRequest. The
						// Activities case leaves it in place for the next call.
						m_SIExpr = string.Empty;
						break;
				}
			}
			catch (Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}

		/// <summary>
		/// Convenience overload that filters on the contact's Id.
		/// </summary>
		public void SetRequestFilterForModule(int nModule, ref SmartObject oSOContact, ref XmlNode SearchNode)
		{
			SetRequestFilterForModule(nModule, oSOContact.Id, ref SearchNode);
		}

		/// <summary>
		/// The response template keys are literal names looked up in ConfigManager, and each must
		/// match a configured template. For an unlisted module no ref value is touched, so the
		/// caller's initial values come back.
		/// </summary>
		public void GetDetailsForModule(int nModule, ref string XMLTemplate, ref ResponseTemplate ResTemplate, ref string ProgressString)
		{
			ConfigManager oCnfgMgr = ConfigManager.Instance;
			
			try
			{
				switch (nModule)
				{
					case ModuleProperties.PendingCases:
						XMLTemplate = SIRequestXMLIds.PCMSearch;
						ResTemplate = oCnfgMgr.GetResponseTemplate("PCM_SEARCH");
						ProgressString = ResourceHelper.MSG_PROGRESS_SEARCH_PCM;
						break;
					case ModuleProperties.Policy:
						XMLTemplate = SIRequestXMLIds.PolicySearch;
						ResTemplate = oCnfgMgr.GetResponseTemplate("POLICY_SEARCH");
						ProgressString = ResourceHelper.MSG_PROGRESS_SEARCH_POLICY;
						break;
					case ModuleProperties.Investment:
						XMLTemplate = SIRequestXMLIds.InvestmentSearch;
						ResTemplate = oCnfgMgr.GetResponseTemplate("INVESTMENT_SEARCH");
						ProgressString = ResourceHelper.MSG_PROGRESS_SEARCH_INVSTMENT;
						break;
					case ModuleProperties.AcctMaster:
						XMLTemplate = SIRequestXMLIds.AcctMasterSearch;
						ResTemplate = oCnfgMgr.GetResponseTemplate("ACCTMASTER_SEARCH");
						ProgressString = ResourceHelper.MSG_PROGRESS_SEARCH_ACCTMASTER;
						break;
					case ModuleProperties.Opportunity:
						XMLTemplate = SIRequestXMLIds.OpportunitySearch;
						ResTemplate = oCnfgMgr.GetResponseTemplate("OPPORTUNITY_SEARCH");
						ProgressString = ResourceHelper.MSG_PROGRESS_SEARCH_OPPORTUNITY;
						break;
					case ModuleProperties.Activities:
						XMLTemplate = SIRequestXMLIds.ActivitySearch;
						ResTemplate = oCnfgMgr.GetResponseTemplate("ACTIVITY_SEARCH");
						ProgressString = ResourceHelper.MSG_PROGRESS_SEARCH_ACTIVITY;
						break;
					case ModuleProperties.ChangeMgmtTkt:
						XMLTemplate = SIRequestXMLIds.ChangeMgmtSearch;
						ResTemplate = oCnfgMgr.GetResponseTemplate("CHANGEMGMT_SEARCH");
						ProgressString = ResourceHelper.MSG_PROGRESS_SEARCH_CHANGEMGMT;
						break;
					case ModuleProperties.ServiceRequest:
						XMLTemplate = SIRequestXMLIds.ServiceRequestSearch;
						ResTemplate = oCnfgMgr.GetResponseTemplate("SERVICEREQUEST_SEARCH");
						ProgressString = ResourceHelper.MSG_PROGRESS_SEARCH_SERVICEREQUEST;
						break;
				}
			}
			catch (Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}

		/// <summary>
		/// Returns null for an unlisted module or when the lookup throws. The Activities and
		/// ChangeMgmtTkt modules map to the SSInfoIds named Activity and ChangeMgmt.
		/// </summary>
		public SSInfo GetSSInfoForModule(int nModule)
		{
			ConfigManager oCnfgMgr = ConfigManager.Instance;

			SSInfo oSSInfo = null;

			try
			{
				switch (nModule)
				{
					case ModuleProperties.PendingCases:
						oSSInfo = oCnfgMgr.GetFormInfo(SSInfoIds.PendingCases);
						break;

					case ModuleProperties.Policy:
						oSSInfo = oCnfgMgr.GetFormInfo(SSInfoIds.Policy);
						break;

					case ModuleProperties.Investment:
						oSSInfo = oCnfgMgr.GetFormInfo(SSInfoIds.Investment);
						break;

					case ModuleProperties.AcctMaster:
						oSSInfo = oCnfgMgr.GetFormInfo(SSInfoIds.AcctMaster);
						break;

					case ModuleProperties.Opportunity:
						oSSInfo = oCnfgMgr.GetFormInfo(SSInfoIds.Opportunity);
						break;

					case ModuleProperties.Activities:
						oSSInfo = oCnfgMgr.GetFormInfo(SSInfoIds.Activity);
						break;
					case ModuleProperties.ChangeMgmtTkt:
						oSSInfo = oCnfgMgr.GetFormInfo(SSInfoIds.ChangeMgmt);
						break;
					case ModuleProperties.ServiceRequest:
						oSSInfo = oCnfgMgr.GetFormInfo(SSInfoIds.ServiceRequest);
						break;
				}
			}
			catch (Exception ex)
			{
				SmartUtil.LogException(ex);
			}

			return oSSInfo;
		}

		/// <param name="nModule"></param>
		/// <param name="oLinkedRecord"></param>
		/// <returns></returns>
		public string GetLinkedWithDisplayText(int nModule, SmartObject oLinkedRecord)
		{
			// Formats a record as "value (description) " with a trailing space. For example, a
			// policy number P100 with status Active gives "P100 (Active) ". An unlisted module, or
			// an exception such as a null record, yields an empty string.
			string sResult = string.Empty;

			try
			{
				string sVal = string.Empty;
				string sDesc = string.Empty;
				System.Text.StringBuilder oBuilder = new System.Text.StringBuilder();

				switch (nModule)
				{
					case ModuleProperties.PendingCases:
						sVal = oLinkedRecord.GetAttrValue(Attributes.PCMSEARCH_PolicyNumber);
						sDesc = oLinkedRecord.GetAttrValue(Attributes.PCMSEARCH_PolicyStatusText);
						oBuilder.Append(sVal);
						oBuilder.Append(" (");
						oBuilder.Append(sDesc);
						oBuilder.Append(") ");
						break;

					case ModuleProperties.Policy:
						sVal = oLinkedRecord.GetAttrValue(Attributes.POLICYSEARCH_PolicyNumber);
						sDesc = oLinkedRecord.GetAttrValue(Attributes.POLICYSEARCH_PolicyStatusText);
						oBuilder.Append(sVal);
						oBuilder.Append(" (");
						oBuilder.Append(sDesc);
						oBuilder.Append(") ");
						break;

					case ModuleProperties.Investment:
						sVal = oLinkedRecord.GetAttrValue(Attributes.INVSTSEARCH_AcctNumber);
						sDesc = oLinkedRecord.GetAttrValue(Attributes.INVSTSEARCH_InvestName);
						oBuilder.Append(sVal);
						oBuilder.Append(" (");
						oBuilder.Append(sDesc);
						oBuilder.Append(") ");
						break;

					case ModuleProperties.AcctMaster:
						sVal = oLinkedRecord.GetAttrValue(Attributes.ACTMASTERSEARCH_AcctNumber);
						sDesc = oLinkedRecord.GetAttrValue(Attributes.ACTMASTERSEARCH_AcctName);
						oBuilder.Append(sVal);
						oBuilder.Append(" (");
						oBuilder.Append(sDesc);
						oBuilder.Append(") ");
						break;

					case ModuleProperties.Opportunity:
						sVal = oLinkedRecord.GetAttrValue(Attributes.OPPORTUNITYSEARCH_Name);
						sDesc = oLinkedRecord.GetAttrValue(Attributes.OPPORTUNITYSEARCH_StatusText);
						oBuilder.Append(sVal);
						oBuilder.Append(" (");
						oBuilder.Append(sDesc);
						oBuilder.Append(") ");
						break;

					case ModuleProperties.Activities:
						sVal = oLinkedRecord.GetAttrValue(Attributes.SUBJECT);
						sDesc = oLinkedRecord.GetAttrValue(Attributes.TYPE);
						oBuilder.Append(sVal);
						oBuilder.Append(" (");
						oBuilder.Append(sDesc);
						oBuilder.Append(") ");
						break;

					case ModuleProperties.ChangeMgmtTkt:
						sVal = oLinkedRecord.GetAttrValue(Attributes.TICKETID);
						sDesc = oLinkedRecord.GetAttrValue(Attributes.TITLE);
						oBuilder.Append(sVal);
						oBuilder.Append(" (");
						oBuilder.Append(sDesc);
						oBuilder.Append(") ");
						break;

					case ModuleProperties.ServiceRequest:
						sVal = oLinkedRecord.GetAttrValue(Attributes.SERVICEREQNAME);
						sDesc = oLinkedRecord.GetAttrValue(Attributes.SERVICEREQCASENO);
						oBuilder.Append(sVal);
						oBuilder.Append(" (");
						oBuilder.Append(sDesc);
						oBuilder.Append(") ");
						break;

                    // Reads the same PCM search attributes as the PendingCases case, not the
                    // POLICYSEARCH ones.
                    case ModuleProperties.PolicyLinkedToPolicy:
				        sVal = oLinkedRecord.GetAttrValue(Attributes.PCMSEARCH_PolicyNumber);
                        sDesc = oLinkedRecord.GetAttrValue(Attributes.PCMSEARCH_PolicyStatusText);
                        oBuilder.Append(sVal);
                        oBuilder.Append(" (");
                        oBuilder.Append(sDesc);
                        oBuilder.Append(") ");
                        break;
				}

				// The builder is converted only after the switch, so an unmatched module returns
				// the empty builder's text.
				sResult = oBuilder.ToString();
			}
			catch (Exception ex)
			{
				SmartUtil.LogException(ex);
			}

			return sResult;
		}
    }
}
