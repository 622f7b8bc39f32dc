using System;
using System.Text;
using System.Resources;
using System.Reflection;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib.SORC;
namespace Tortaza.SmartOffice.Client.OutlookAddin.SmartClientOLPlugin
{
    /// <summary>
    /// Class to  manages the resources to suppport intenationalization
    /// </summary>
    class ResourceHelper
    {
        /// <summary>
        /// stores the defaut resource manager
        /// </summary>
        private static ResourceManager m_DefResource;

        /// <summary>
        /// Created on the first GetString call and kept for the life of the process. Nothing here
        /// resets it, so the same service helper answers every lookup after the first. If its
        /// constructor throws, the field stays null and the next call tries to create it again.
        /// </summary>
        private static SorcHelper _instance;


        /// <summary>
        /// Gets the resource manager.
        /// </summary>
        /// <value>The default resource manager.</value>
        internal static ResourceManager DefaultResourceManager
        {
            // The manager is built on first access and cached. Only the first read pays the
            // construction cost.
            get
            {
                try
                {
                    // Constructing a ResourceManager loads no resource data yet. A wrong base name
                    // therefore passes this step and only fails at the first lookup.
                    if (m_DefResource == null)
                    {
                        // The base name must match the embedded resource name exactly, in the form
                        // default namespace plus file name without extension. Renaming or moving
                        // SmartClientResources without updating this string makes every fallback
                        // lookup fail. The assembly is taken from the SmartClientResources type so
                        // the lookup searches the add-in assembly and its satellite assemblies.
                        m_DefResource = new System.Resources.ResourceManager
                            ("Tortaza.SmartOffice.Client.OutlookAddin.SmartClientOLPlugin.SmartClientResources", typeof(SmartClientResources).Assembly);
                    }
                }
                catch (Exception e)
                {
                    // A failure is only logged. The property then returns whatever the field
                    // holds, which is null if construction never succeeded.
                    SIManager.Instance.LogException(e);
                }
                // This can return null. A caller that dereferences it without a check throws
                // NullReferenceException; in GetString that exception is caught and logged.
                return m_DefResource;
            }
        }


        /// <summary>
        /// Returns the text for a resource id. The shared resource service is asked first, and the
        /// add-in's own resource file is used only when the service gives null or an empty string.
        /// The result can be empty or null: empty when both lookups fail with an exception,
        /// and null when neither source has the id. Errors are logged rather than thrown, so
        /// callers always get a value back and must handle empty or null themselves.
        /// </summary>
        internal static string GetString(string resourceid)
        {
            // Starts empty so a failure before any lookup returns an empty string instead of null.
            string strResource = string.Empty;

            try
            {
                // The service helper is created lazily so that building it is deferred until a
                // text is first needed.
                if (_instance == null)
                {
                    // Constants.SORCAPP_ID selects which application's texts the service returns.
                    _instance = new SorcHelper(Constants.SORCAPP_ID);
                }

                // A value returned here, even whitespace, is used as is. Only null or an empty
                // string reaches the fallback below.
                strResource = _instance.GetStrByResourceId(resourceid);

                // The fallback runs only when the service gives nothing. A text defined in both
                // places therefore always comes from the service, and changing it in the resource
                // file has no visible effect while the service still supplies it.
                if (string.IsNullOrEmpty(strResource))
                {
                    // ResourceManager.GetString uses the current UI culture and falls back through
                    // parent cultures to the neutral resources. It returns null when the id exists
                    // in none of them. If this call throws, the value from the service, null or
                    // empty, is what gets returned.
                    strResource = DefaultResourceManager.GetString(resourceid);
                }
            }
            catch (Exception ex)
            {
                // If the service helper cannot be created or the service lookup throws, the
                // resource file is consulted for this call instead.
                SIManager.Instance.LogException(ex);
                try
                {
                    if (string.IsNullOrEmpty(strResource))
                    {
                        strResource = DefaultResourceManager.GetString(resourceid);
                    }
                }
                catch (Exception fallbackEx)
                {
                    SIManager.Instance.LogException(fallbackEx);
                }
            }
            // There is no caching of the result, so every call repeats both lookups.
            return strResource;
        }

        #region Member Variables

        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string BTN_CANCEL
        {
            // Every property below follows the same pattern. Each read performs a fresh lookup
            // through GetString, so texts reflect the culture and service state at the moment of
            // access rather than when the form was built. The string passed in is the resource id
            // and must match the key in both the service and SmartClientResources. Renaming the
            // property is harmless, but changing the literal changes which text is found.
            get
            {
                // An id missing from both sources yields null, so a control label set from this
                // property ends up blank.
                return GetString("BTN_CANCEL");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string BTN_CLOSE
        {
            get
            {
                return GetString("BTN_CLOSE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string BTN_COMPOSEMAIL
        {
            get
            {
                return GetString("BTN_COMPOSEMAIL");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string BTN_CORRESPONDENCE
        {
            get
            {
                return GetString("BTN_CORRESPONDENCE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string BTN_DELETE
        {
            get
            {
                return GetString("BTN_DELETE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string BTN_EMAILCASEMANAGER_TOOLTIP
        {
            get
            {
                return GetString("BTN_EMAILCASEMANAGER_TOOLTIP");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string BTN_FINISH
        {
            get
            {
                return GetString("BTN_FINISH");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string BTN_INTEGRATION
        {
            get
            {
                return GetString("BTN_INTEGRATION");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string BTN_MODIFY
        {
            get
            {
                return GetString("BTN_MODIFY");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string BTN_NEXT
        {
            get
            {
                return GetString("BTN_NEXT");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string BTN_OK
        {
            get
            {
                return GetString("BTN_OK");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string BTN_PREVIOUS
        {
            get
            {
                return GetString("BTN_PREVIOUS");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string BTN_PROD
        {
            get
            {
                return GetString("BTN_PROD");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string BTN_REFRESH
        {
            get
            {
                return GetString("BTN_REFRESH");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string BTN_SAVE
        {
            get
            {
                return GetString("BTN_SAVE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string BTN_SEARCH
        {
            get
            {
                return GetString("BTN_SEARCH");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string BTN_SELECT
        {
            get
            {
                return GetString("BTN_SELECT");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string BTN_SYNC
        {
            get
            {
                return GetString("BTN_SYNC");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string BUTTON_KEYRELBUSINESS_TOOLTIP
        {
            get
            {
                return GetString("BUTTON_KEYRELBUSINESS_TOOLTIP");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string BUTTON_KEYRELPERSONAL
        {
            get
            {
                return GetString("BUTTON_KEYRELPERSONAL");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string checkBox_ShowRegioninCalendarPreview
        {
            get
            {
                return GetString("checkBox_ShowRegioninCalendarPreview");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string checkBox_ShowRegioninContactPreview
        {
            get
            {
                return GetString("checkBox_ShowRegioninContactPreview");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string checkBox_ShowRegioninEmailDetail
        {
            get
            {
                return GetString("checkBox_ShowRegioninEmailDetail");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string checkBoxText_ShowRegioninEmailPreview
        {
            get
            {
                return GetString("checkBoxText_ShowRegioninEmailPreview");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string CHK_ADDREFERRAL
        {
            get
            {
                return GetString("CHK_ADDREFERRAL");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string CHK_SENDNOTE
        {
            get
            {
                return GetString("CHK_SENDNOTE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string CHK_SPVIEW_MAKEPRIVATE
        {
            get
            {
                return GetString("CHK_SPVIEW_MAKEPRIVATE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_ACCNT_ACCNTNAME
        {
            get
            {
                return GetString("COL_ACCNT_ACCNTNAME");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_ACCNT_ACCNTNUM
        {
            get
            {
                return GetString("COL_ACCNT_ACCNTNUM");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_ACCNT_ACCNTTYPE
        {
            get
            {
                return GetString("COL_ACCNT_ACCNTTYPE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_ACCNT_AIP
        {
            get
            {
                return GetString("COL_ACCNT_AIP");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_ACCNT_HOWHELD
        {
            get
            {
                return GetString("COL_ACCNT_HOWHELD");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_ACCNT_LOANBAL
        {
            get
            {
                return GetString("COL_ACCNT_LOANBAL");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_ACCNT_OPENDATE
        {
            get
            {
                return GetString("COL_ACCNT_OPENDATE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_ACCNT_TOTVAL
        {
            get
            {
                return GetString("COL_ACCNT_TOTVAL");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_ACTHISTORY_DATE
        {
            get
            {
                return GetString("COL_ACTHISTORY_DATE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_ACTHISTORY_DURATION
        {
            get
            {
                return GetString("COL_ACTHISTORY_DURATION");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_ACTHISTORY_OUTCOME
        {
            get
            {
                return GetString("COL_ACTHISTORY_OUTCOME");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_ACTHISTORY_TIME
        {
            get
            {
                return GetString("COL_ACTHISTORY_TIME");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_ACTLOG_ACTTYPE
        {
            get
            {
                return GetString("COL_ACTLOG_ACTTYPE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_ACTLOG_ALLDAYEVENT
        {
            get
            {
                return GetString("COL_ACTLOG_ALLDAYEVENT");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_ACTLOG_CONTACTS
        {
            get
            {
                return GetString("COL_ACTLOG_CONTACTS");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_ACTLOG_STARTDATE
        {
            get
            {
                return GetString("COL_ACTLOG_STARTDATE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_ACTLOG_STATUS
        {
            get
            {
                return GetString("COL_ACTLOG_STATUS");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_ACTLOG_SUBJECT
        {
            get
            {
                return GetString("COL_ACTLOG_SUBJECT");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_ACTLOG_TODO
        {
            get
            {
                return GetString("COL_ACTLOG_TODO");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_AGNTLIC_EFFDATE
        {
            get
            {
                return GetString("COL_AGNTLIC_EFFDATE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_AGNTLIC_EXPDATE
        {
            get
            {
                return GetString("COL_AGNTLIC_EXPDATE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_AGNTLIC_LICENSE
        {
            get
            {
                return GetString("COL_AGNTLIC_LICENSE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_AGNTLIC_LOBs
        {
            get
            {
                return GetString("COL_AGNTLIC_LOBs");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_AGNTLIC_STATE
        {
            get
            {
                return GetString("COL_AGNTLIC_STATE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_AGNTLIC_STATUS
        {
            get
            {
                return GetString("COL_AGNTLIC_STATUS");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_AGNTLIC_TERMREASON
        {
            get
            {
                return GetString("COL_AGNTLIC_TERMREASON");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_CALENDAR_CONTACTNAME
        {
            get
            {
                return GetString("COL_CALENDAR_CONTACTNAME");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_CALENDAR_ENDDATE
        {
            get
            {
                return GetString("COL_CALENDAR_ENDDATE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_CALENDAR_SUBTYPE
        {
            get
            {
                return GetString("COL_CALENDAR_SUBTYPE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_CALENDAR_TYPE
        {
            get
            {
                return GetString("COL_CALENDAR_TYPE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_CALENDAR_USERID
        {
            get
            {
                return GetString("COL_CALENDAR_USERID");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_CONTACT_FNAME
        {
            get
            {
                return GetString("COL_CONTACT_FNAME");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_CONTACT_LNAME
        {
            get
            {
                return GetString("COL_CONTACT_LNAME");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_CONTACT_TYPE
        {
            get
            {
                return GetString("COL_CONTACT_TYPE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_CONTRACT_DISPNAME
        {
            get
            {
                return GetString("COL_CONTRACT_DISPNAME");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_CONTRACT_EFFDATE
        {
            get
            {
                return GetString("COL_CONTRACT_EFFDATE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_CONTRACT_EXPDATE
        {
            get
            {
                return GetString("COL_CONTRACT_EXPDATE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_CONTRACT_FULLNAME
        {
            get
            {
                return GetString("COL_CONTRACT_FULLNAME");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_CONTRACT_NAME
        {
            get
            {
                return GetString("COL_CONTRACT_NAME");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_CONTRACT_NUM
        {
            get
            {
                return GetString("COL_CONTRACT_NUM");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_DOCLIST_CATEGORY
        {
            get
            {
                return GetString("COL_DOCLIST_CATEGORY");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_DOCLIST_FILEDESC
        {
            get
            {
                return GetString("COL_DOCLIST_FILEDESC");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_DOCLIST_KEYWORD
        {
            get
            {
                return GetString("COL_DOCLIST_KEYWORD");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_DOCLIST_MIMETYPE
        {
            get
            {
                return GetString("COL_DOCLIST_MIMETYPE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_DOCLIST_SIZE
        {
            get
            {
                return GetString("COL_DOCLIST_SIZE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_DOCLIST_URL
        {
            get
            {
                return GetString("COL_DOCLIST_URL");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_LETTERCONTACT_DESTINATION
        {
            get
            {
                return GetString("COL_LETTERCONTACT_DESTINATION");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_LETTERCONTACT_LETTERNAME
        {
            get
            {
                return GetString("COL_LETTERCONTACT_LETTERNAME");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_LETTERCONTACT_MARKFINAL
        {
            get
            {
                return GetString("COL_LETTERCONTACT_MARKFINAL");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_LETTERCONTACT_METHOD
        {
            get
            {
                return GetString("COL_LETTERCONTACT_METHOD");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_LETTERCONTACT_PRIVATE
        {
            get
            {
                return GetString("COL_LETTERCONTACT_PRIVATE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_OPPORTUNITY_CURRSTAGE
        {
            get
            {
                return GetString("COL_OPPORTUNITY_CURRSTAGE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_OPPORTUNITY_ESTREVENUE
        {
            get
            {
                return GetString("COL_OPPORTUNITY_ESTREVENUE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_OPPORTUNITY_NAME
        {
            get
            {
                return GetString("COL_OPPORTUNITY_NAME");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_OPPORTUNITY_OWNER
        {
            get
            {
                return GetString("COL_OPPORTUNITY_OWNER");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_OPPORTUNITY_POTREVENUE
        {
            get
            {
                return GetString("COL_OPPORTUNITY_POTREVENUE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_OPPORTUNITY_PROCESS
        {
            get
            {
                return GetString("COL_OPPORTUNITY_PROCESS");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_POLICY_ADVISOR
        {
            get
            {
                return GetString("COL_POLICY_ADVISOR");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_POLICY_CARRIER
        {
            get
            {
                return GetString("COL_POLICY_CARRIER");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_POLICY_CREATEDON
        {
            get
            {
                return GetString("COL_POLICY_CREATEDON");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_POLICY_FACEVAL
        {
            get
            {
                return GetString("COL_POLICY_FACEVAL");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_POLICY_POLICYNUM
        {
            get
            {
                return GetString("COL_POLICY_POLICYNUM");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_POLICY_POLICYTYPE
        {
            get
            {
                return GetString("COL_POLICY_POLICYTYPE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_POLICY_PREMIUM
        {
            get
            {
                return GetString("COL_POLICY_PREMIUM");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_POLICY_PREMIUMMODE
        {
            get
            {
                return GetString("COL_POLICY_PREMIUMMODE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_POLICY_PRODUCT
        {
            get
            {
                return GetString("COL_POLICY_PRODUCT");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_POLICY_STATUS
        {
            get
            {
                return GetString("COL_POLICY_STATUS");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_POSITION_HOLDINGTYPE
        {
            get
            {
                return GetString("COL_POSITION_HOLDINGTYPE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_POSITION_INVESTNAME
        {
            get
            {
                return GetString("COL_POSITION_INVESTNAME");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_POSITION_PRICE
        {
            get
            {
                return GetString("COL_POSITION_PRICE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_POSITION_PRICEDATE
        {
            get
            {
                return GetString("COL_POSITION_PRICEDATE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_POSITION_PURCHASECOST
        {
            get
            {
                return GetString("COL_POSITION_PURCHASECOST");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_POSITION_PURCHASEDATE
        {
            get
            {
                return GetString("COL_POSITION_PURCHASEDATE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_POSITION_SHAREDATE
        {
            get
            {
                return GetString("COL_POSITION_SHAREDATE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_POSITION_SHARES
        {
            get
            {
                return GetString("COL_POSITION_SHARES");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_POSITION_STATUS
        {
            get
            {
                return GetString("COL_POSITION_STATUS");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_POSITION_VALUE
        {
            get
            {
                return GetString("COL_POSITION_VALUE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_PRESALE_ACTION
        {
            get
            {
                return GetString("COL_PRESALE_ACTION");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_PRESALE_ACTIONDATE
        {
            get
            {
                return GetString("COL_PRESALE_ACTIONDATE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_PRESALE_AGE
        {
            get
            {
                return GetString("COL_PRESALE_AGE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_PRESALE_CASEMGREMAIL
        {
            get
            {
                return GetString("COL_PRESALE_CASEMGREMAIL");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_PRESALE_CASEMGRNAME
        {
            get
            {
                return GetString("COL_PRESALE_CASEMGRNAME");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_PRESALE_DOB
        {
            get
            {
                return GetString("COL_PRESALE_DOB");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_PRESALE_EMAIL
        {
            get
            {
                return GetString("COL_PRESALE_EMAIL");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_PRESALE_FILENAME
        {
            get
            {
                return GetString("COL_PRESALE_FILENAME");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_PRESALE_GENDER
        {
            get
            {
                return GetString("COL_PRESALE_GENDER");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_REQUIREMENT_COMPLETEDDATE
        {
            get
            {
                return GetString("COL_REQUIREMENT_COMPLETEDDATE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_REQUIREMENT_DESCRIPTION
        {
            get
            {
                return GetString("COL_REQUIREMENT_DESCRIPTION");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_REQUIREMENT_PROCESSEDBY
        {
            get
            {
                return GetString("COL_REQUIREMENT_PROCESSEDBY");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_REQUIREMENT_REQSTATUSTEXT
        {
            get
            {
                return GetString("COL_REQUIREMENT_REQSTATUSTEXT");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_REQUIREMENT_STATUSDATE
        {
            get
            {
                return GetString("COL_REQUIREMENT_STATUSDATE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_SP_CREATEDBY
        {
            get
            {
                return GetString("COL_SP_CREATEDBY");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_SP_DATE
        {
            get
            {
                return GetString("COL_SP_DATE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_SP_MODIFIEDBY
        {
            get
            {
                return GetString("COL_SP_MODIFIEDBY");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_SP_MODIFIEDON
        {
            get
            {
                return GetString("COL_SP_MODIFIEDON");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_SP_NOTES
        {
            get
            {
                return GetString("COL_SP_NOTES");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_SP_PARENTLINKID
        {
            get
            {
                return GetString("COL_SP_PARENTLINKID");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_SP_PARENTLINKTABLE
        {
            get
            {
                return GetString("COL_SP_PARENTLINKTABLE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_SP_PRIVATE
        {
            get
            {
                return GetString("COL_SP_PRIVATE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_SP_TIME
        {
            get
            {
                return GetString("COL_SP_TIME");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_STARTTIME
        {
            get
            {
                return GetString("COL_STARTTIME");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_TEMPLATENAME
        {
            get
            {
                return GetString("COL_TEMPLATENAME");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_USERLIST_ADDRESS
        {
            get
            {
                return GetString("COL_USERLIST_ADDRESS");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_USERLIST_FULLNAME
        {
            get
            {
                return GetString("COL_USERLIST_FULLNAME");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_USERLIST_USERNAME
        {
            get
            {
                return GetString("COL_USERLIST_USERNAME");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string COL_USERLIST_USERROLE
        {
            get
            {
                return GetString("COL_USERLIST_USERROLE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string ERROR_SERVICE_UNAVAILABLE
        {
            get
            {
                return GetString("ERROR_SERVICE_UNAVAILABLE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string GoToContactButtonName
        {
            get
            {
                return GetString("GoToContactButtonName");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string GoToContactButtonToolTip
        {
            get
            {
                return GetString("GoToContactButtonToolTip");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string GroupBox_Search
        {
            get
            {
                return GetString("GroupBox_Search");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string GRP_BUSINESSRELATIONDET
        {
            get
            {
                return GetString("GRP_BUSINESSRELATIONDET");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string GRP_REFERRAL_ADDRESSES
        {
            get
            {
                return GetString("GRP_REFERRAL_ADDRESSES");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string GRP_REFERRAL_PHONES
        {
            get
            {
                return GetString("GRP_REFERRAL_PHONES");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string GRP_RELATIONDETAIL
        {
            get
            {
                return GetString("GRP_RELATIONDETAIL");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LABEL_SHOWACTFROM
        {
            get
            {
                return GetString("LABEL_SHOWACTFROM");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LABEL_SHOWDOCSFROM
        {
            get
            {
                return GetString("LABEL_SHOWDOCSFROM");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LABEL_SHOWSMARTPAD
        {
            get
            {
                return GetString("LABEL_SHOWSMARTPAD");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string Label_sosections
        {
            get
            {
                return GetString("Label_sosections");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_ACTIVITIESFROM
        {
            get
            {
                return GetString("LBL_ACTIVITIESFROM");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_ACTIVITYFOR
        {
            get
            {
                return GetString("LBL_ACTIVITYFOR");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_ACTIVITYOUTCOME
        {
            get
            {
                return GetString("LBL_ACTIVITYOUTCOME");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_ADDRESSLINE1
        {
            get
            {
                return GetString("LBL_ADDRESSLINE1");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_ADDRESSTYPE
        {
            get
            {
                return GetString("LBL_ADDRESSTYPE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_AGENCY
        {
            get
            {
                return GetString("LBL_AGENCY");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_ANNUITY
        {
            get
            {
                return GetString("LBL_ANNUITY");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_ANNUITYCOST
        {
            get
            {
                return GetString("LBL_ANNUITYCOST");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_APPNTMADE
        {
            get
            {
                return GetString("LBL_APPNTMADE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_AREACODE
        {
            get
            {
                return GetString("LBL_AREACODE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_AUTO_BODILYINJURY
        {
            get
            {
                return GetString("LBL_AUTO_BODILYINJURY");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_AUTO_COVERAGE
        {
            get
            {
                return GetString("LBL_AUTO_COVERAGE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_AUTO_MEDICAL
        {
            get
            {
                return GetString("LBL_AUTO_MEDICAL");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_AUTO_PERACCIDENT
        {
            get
            {
                return GetString("LBL_AUTO_PERACCIDENT");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_AUTO_PERPERSON
        {
            get
            {
                return GetString("LBL_AUTO_PERPERSON");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_AUTO_PROPDAMAGE
        {
            get
            {
                return GetString("LBL_AUTO_PROPDAMAGE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_AUTOPREM
        {
            get
            {
                return GetString("LBL_AUTOPREM");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_AVAILABLEUSERS
        {
            get
            {
                return GetString("LBL_AVAILABLEUSERS");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_BASICFACE
        {
            get
            {
                return GetString("LBL_BASICFACE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_BENEFITS
        {
            get
            {
                return GetString("LBL_BENEFITS");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_BNKACCT
        {
            get
            {
                return GetString("LBL_BNKACCT");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_BOND
        {
            get
            {
                return GetString("LBL_BOND");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_BROKER
        {
            get
            {
                return GetString("LBL_BROKER");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_BUSINESSNAME
        {
            get
            {
                return GetString("LBL_BUSINESSNAME");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_CALLSMADE
        {
            get
            {
                return GetString("LBL_CALLSMADE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_CASE
        {
            get
            {
                return GetString("LBL_CASE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_CASEMGR
        {
            get
            {
                return GetString("LBL_CASEMGR");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_CE
        {
            get
            {
                return GetString("LBL_CE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_CITY
        {
            get
            {
                return GetString("LBL_CITY");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_COMBINE
        {
            get
            {
                return GetString("LBL_COMBINE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_COMPLETEACTDETAILS
        {
            get
            {
                return GetString("LBL_COMPLETEACTDETAILS");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_CONTACT
        {
            get
            {
                return GetString("LBL_CONTACT");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_COST
        {
            get
            {
                return GetString("LBL_COST");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_COUNTRY
        {
            get
            {
                return GetString("LBL_COUNTRY");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_COUNTRYCODE
        {
            get
            {
                return GetString("LBL_COUNTRYCODE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_CURCASE
        {
            get
            {
                return GetString("LBL_CURCASE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_CURRANNUITY
        {
            get
            {
                return GetString("LBL_CURRANNUITY");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_CURRENTRATE
        {
            get
            {
                return GetString("LBL_CURRENTRATE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_CURVAL
        {
            get
            {
                return GetString("LBL_CURVAL");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_DAYS
        {
            get
            {
                return GetString("LBL_DAYS");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_DEFINERELATION
        {
            get
            {
                return GetString("LBL_DEFINERELATION");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_DI_ACCIDENT
        {
            get
            {
                return GetString("LBL_DI_ACCIDENT");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_DI_BENEFITAMNT
        {
            get
            {
                return GetString("LBL_DI_BENEFITAMNT");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_DI_BENEFITPERIOD
        {
            get
            {
                return GetString("LBL_DI_BENEFITPERIOD");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_DI_SICKNESS
        {
            get
            {
                return GetString("LBL_DI_SICKNESS");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_DISABLITY
        {
            get
            {
                return GetString("LBL_DISABLITY");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_DOCSFROM
        {
            get
            {
                return GetString("LBL_DOCSFROM");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_DPP
        {
            get
            {
                return GetString("LBL_DPP");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_FA
        {
            get
            {
                return GetString("LBL_FA");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_FILTERBY
        {
            get
            {
                return GetString("LBL_FILTERBY");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_HAASSETS
        {
            get
            {
                return GetString("LBL_HAASSETS");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_HADEBT
        {
            get
            {
                return GetString("LBL_HADEBT");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_HEADING
        {
            get
            {
                return GetString("LBL_HEADING");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_HO_DWELLING
        {
            get
            {
                return GetString("LBL_HO_DWELLING");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_HO_LIABILITY
        {
            get
            {
                return GetString("LBL_HO_LIABILITY");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_HO_LOSSOFUSE
        {
            get
            {
                return GetString("LBL_HO_LOSSOFUSE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_HO_MEDICALBENEFIT
        {
            get
            {
                return GetString("LBL_HO_MEDICALBENEFIT");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_HO_OTHERSTRUCTURE
        {
            get
            {
                return GetString("LBL_HO_OTHERSTRUCTURE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_HO_PERSONALPROPERTY
        {
            get
            {
                return GetString("LBL_HO_PERSONALPROPERTY");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_HOLTYPE
        {
            get
            {
                return GetString("LBL_HOLTYPE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_HOPREM
        {
            get
            {
                return GetString("LBL_HOPREM");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_INFORCE
        {
            get
            {
                return GetString("LBL_INFORCE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_INFORCEBUSI
        {
            get
            {
                return GetString("LBL_INFORCEBUSI");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_INSURANCETYPE
        {
            get
            {
                return GetString("LBL_INSURANCETYPE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_JOBTITLE
        {
            get
            {
                return GetString("LBL_JOBTITLE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_LABEL3
        {
            get
            {
                return GetString("LBL_LABEL3");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_LABEL4
        {
            get
            {
                return GetString("LBL_LABEL4");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_LABEL6
        {
            get
            {
                return GetString("LBL_LABEL6");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_LASTACTCOMPLETEON
        {
            get
            {
                return GetString("LBL_LASTACTCOMPLETEON");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_LASTACTOUTCOME
        {
            get
            {
                return GetString("LBL_LASTACTOUTCOME");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_LASTACTOUTCOMENOTE
        {
            get
            {
                return GetString("LBL_LASTACTOUTCOMENOTE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_LASTSUBMIT
        {
            get
            {
                return GetString("LBL_LASTSUBMIT");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_LETTERFROM
        {
            get
            {
                return GetString("LBL_LETTERFROM");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_LIFCSV
        {
            get
            {
                return GetString("LBL_LIFCSV");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_LOBTYPE
        {
            get
            {
                return GetString("LBL_LOBTYPE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_LTC_COVERAGESELECTION
        {
            get
            {
                return GetString("LBL_LTC_COVERAGESELECTION");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_LTC_ELIMINATIONPERIOD
        {
            get
            {
                return GetString("LBL_LTC_ELIMINATIONPERIOD");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_LTC_MAXDAILYBENEFIT
        {
            get
            {
                return GetString("LBL_LTC_MAXDAILYBENEFIT");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_LTC_MAXLIFEBENEFIT
        {
            get
            {
                return GetString("LBL_LTC_MAXLIFEBENEFIT");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_LTC_MAXMONTHLYBENEFIT
        {
            get
            {
                return GetString("LBL_LTC_MAXMONTHLYBENEFIT");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_LTC_TAXTYPE
        {
            get
            {
                return GetString("LBL_LTC_TAXTYPE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_LTCPREM
        {
            get
            {
                return GetString("LBL_LTCPREM");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_MARKETMGR
        {
            get
            {
                return GetString("LBL_MARKETMGR");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_MF
        {
            get
            {
                return GetString("LBL_MF");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_MINUTES
        {
            get
            {
                return GetString("LBL_MINUTES");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_MISC
        {
            get
            {
                return GetString("LBL_MISC");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_MONTH
        {
            get
            {
                return GetString("LBL_MONTH");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_MPREM
        {
            get
            {
                return GetString("LBL_MPREM");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_NEXTACTON
        {
            get
            {
                return GetString("LBL_NEXTACTON");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_NR
        {
            get
            {
                return GetString("LBL_NR");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_NTEQUITY
        {
            get
            {
                return GetString("LBL_NTEQUITY");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_NUMBER
        {
            get
            {
                return GetString("LBL_NUMBER");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_OFCCODE
        {
            get
            {
                return GetString("LBL_OFCCODE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_OTHERPREM
        {
            get
            {
                return GetString("LBL_OTHERPREM");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_OTHRDEBT
        {
            get
            {
                return GetString("LBL_OTHRDEBT");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_OUTCOMENOTE
        {
            get
            {
                return GetString("LBL_OUTCOMENOTE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_OUTCOMEOPTION
        {
            get
            {
                return GetString("LBL_OUTCOMEOPTION");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_OUTCOMES
        {
            get
            {
                return GetString("LBL_OUTCOMES");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_PENDING
        {
            get
            {
                return GetString("LBL_PENDING");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_PERSINFO_COMPANY
        {
            get
            {
                return GetString("LBL_PERSINFO_COMPANY");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_PERSINFO_MARITALSTATUS
        {
            get
            {
                return GetString("LBL_PERSINFO_MARITALSTATUS");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_PERSINFO_NUMOFCHILD
        {
            get
            {
                return GetString("LBL_PERSINFO_NUMOFCHILD");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_PERSINFO_REFERREDBY
        {
            get
            {
                return GetString("LBL_PERSINFO_REFERREDBY");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_PERSINFO_REVIEWDATE
        {
            get
            {
                return GetString("LBL_PERSINFO_REVIEWDATE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_PERSINFO_SOURCE
        {
            get
            {
                return GetString("LBL_PERSINFO_SOURCE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_PERSINFO_SPOUSE
        {
            get
            {
                return GetString("LBL_PERSINFO_SPOUSE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_PERSINFO_SUBSOURCE
        {
            get
            {
                return GetString("LBL_PERSINFO_SUBSOURCE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_PERSONAL_INFO
        {
            get
            {
                return GetString("LBL_PERSONAL_INFO");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_PHONETYPE
        {
            get
            {
                return GetString("LBL_PHONETYPE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_PP
        {
            get
            {
                return GetString("LBL_PP");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_PREFERRED_ADDRESS
        {
            get
            {
                return GetString("LBL_PREFERRED_ADDRESS");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_PREFERREDPHONE
        {
            get
            {
                return GetString("LBL_PREFERREDPHONE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_PRODPERIOD
        {
            get
            {
                return GetString("LBL_PRODPERIOD");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_PRODUCTION
        {
            get
            {
                return GetString("LBL_PRODUCTION");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_PRVYRCASE
        {
            get
            {
                return GetString("LBL_PRVYRCASE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_Q1
        {
            get
            {
                return GetString("LBL_Q1");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_Q2
        {
            get
            {
                return GetString("LBL_Q2");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_Q3
        {
            get
            {
                return GetString("LBL_Q3");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_Q4
        {
            get
            {
                return GetString("LBL_Q4");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_RANK
        {
            get
            {
                return GetString("LBL_RANK");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_RCODE
        {
            get
            {
                return GetString("LBL_RCODE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_RE
        {
            get
            {
                return GetString("LBL_RE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_REFERRAL_AGENT
        {
            get
            {
                return GetString("LBL_REFERRAL_AGENT");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_REFERRAL_BUSINESSNAME
        {
            get
            {
                return GetString("LBL_REFERRAL_BUSINESSNAME");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_REFERRAL_DOB
        {
            get
            {
                return GetString("LBL_REFERRAL_DOB");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_REFERRAL_GENDER
        {
            get
            {
                return GetString("LBL_REFERRAL_GENDER");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_REFERRAL_GREETING
        {
            get
            {
                return GetString("LBL_REFERRAL_GREETING");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_REFERRAL_LICENSE
        {
            get
            {
                return GetString("LBL_REFERRAL_LICENSE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_REFERRAL_LICENSEEXPDATE
        {
            get
            {
                return GetString("LBL_REFERRAL_LICENSEEXPDATE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_REFERRAL_MARITAL
        {
            get
            {
                return GetString("LBL_REFERRAL_MARITAL");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_REFERRAL_MIDDLENAME
        {
            get
            {
                return GetString("LBL_REFERRAL_MIDDLENAME");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_REFERRAL_REMARK
        {
            get
            {
                return GetString("LBL_REFERRAL_REMARK");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_REFERRAL_SOURCE
        {
            get
            {
                return GetString("LBL_REFERRAL_SOURCE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_REFERRAL_SS
        {
            get
            {
                return GetString("LBL_REFERRAL_SS");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_REFERRAL_SUBSOURCE
        {
            get
            {
                return GetString("LBL_REFERRAL_SUBSOURCE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_REFERRAL_SUBTYPE
        {
            get
            {
                return GetString("LBL_REFERRAL_SUBTYPE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_REFERRAL_SUFFIX
        {
            get
            {
                return GetString("LBL_REFERRAL_SUFFIX");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_REFERRAL_TAX
        {
            get
            {
                return GetString("LBL_REFERRAL_TAX");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_REFERRAL_TITLE
        {
            get
            {
                return GetString("LBL_REFERRAL_TITLE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_REFERRAL_TYPE
        {
            get
            {
                return GetString("LBL_REFERRAL_TYPE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_RELATEDCONTACT
        {
            get
            {
                return GetString("LBL_RELATEDCONTACT");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_RELATIONHEADING
        {
            get
            {
                return GetString("LBL_RELATIONHEADING");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_RELATIONLHS
        {
            get
            {
                return GetString("LBL_RELATIONLHS");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_RELATIONRHS
        {
            get
            {
                return GetString("LBL_RELATIONRHS");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_RELATIONTYPE
        {
            get
            {
                return GetString("LBL_RELATIONTYPE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_RESDEBT
        {
            get
            {
                return GetString("LBL_RESDEBT");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_ROLE
        {
            get
            {
                return GetString("LBL_ROLE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_SEARCH_INFO_ALL
        {
            get
            {
                return GetString("LBL_SEARCH_INFO_ALL");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_SEARCH_WHAT_ALL
        {
            get
            {
                return GetString("LBL_SEARCH_WHAT_ALL");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_SEARCH_WHAT_BUSINESS
        {
            get
            {
                return GetString("LBL_SEARCH_WHAT_BUSINESS");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_SELECTDATE
        {
            get
            {
                return GetString("LBL_SELECTDATE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_SMARTPADTYPE
        {
            get
            {
                return GetString("LBL_SMARTPADTYPE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_SPVIEW_LABEL2
        {
            get
            {
                return GetString("LBL_SPVIEW_LABEL2");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_SPVIEW_LABEL3
        {
            get
            {
                return GetString("LBL_SPVIEW_LABEL3");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_SPVIEW_LABEL4
        {
            get
            {
                return GetString("LBL_SPVIEW_LABEL4");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_SPVIEW_LABEL5
        {
            get
            {
                return GetString("LBL_SPVIEW_LABEL5");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_STATE
        {
            get
            {
                return GetString("LBL_STATE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_STATUS
        {
            get
            {
                return GetString("LBL_STATUS");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_STOCKS
        {
            get
            {
                return GetString("LBL_STOCKS");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_SUBJECT
        {
            get
            {
                return GetString("LBL_SUBJECT");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_SUPERVISOR
        {
            get
            {
                return GetString("LBL_SUPERVISOR");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_TERMLIFE
        {
            get
            {
                return GetString("LBL_TERMLIFE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_TOTASSEST
        {
            get
            {
                return GetString("LBL_TOTASSEST");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_TOTLIFE
        {
            get
            {
                return GetString("LBL_TOTLIFE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_TOTPREM
        {
            get
            {
                return GetString("LBL_TOTPREM");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_TRACKOUTCOME
        {
            get
            {
                return GetString("LBL_TRACKOUTCOME");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_TREND
        {
            get
            {
                return GetString("LBL_TREND");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_UIT
        {
            get
            {
                return GetString("LBL_UIT");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_UMPREM
        {
            get
            {
                return GetString("LBL_UMPREM");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_UNILIFE
        {
            get
            {
                return GetString("LBL_UNILIFE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_VA
        {
            get
            {
                return GetString("LBL_VA");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_WBAMNT
        {
            get
            {
                return GetString("LBL_WBAMNT");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_WBAPREM
        {
            get
            {
                return GetString("LBL_WBAPREM");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_WBEXCES
        {
            get
            {
                return GetString("LBL_WBEXCES");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_WBFYC
        {
            get
            {
                return GetString("LBL_WBFYC");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_WBLMPSUM
        {
            get
            {
                return GetString("LBL_WBLMPSUM");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_WBNUMCASE
        {
            get
            {
                return GetString("LBL_WBNUMCASE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_WBPER
        {
            get
            {
                return GetString("LBL_WBPER");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_WBTOTFACE
        {
            get
            {
                return GetString("LBL_WBTOTFACE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_WBTYPE
        {
            get
            {
                return GetString("LBL_WBTYPE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_WHOLELIFE
        {
            get
            {
                return GetString("LBL_WHOLELIFE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_WPAT
        {
            get
            {
                return GetString("LBL_WPAT");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_WRITBUSI
        {
            get
            {
                return GetString("LBL_WRITBUSI");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_YTD
        {
            get
            {
                return GetString("LBL_YTD");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_ZIP
        {
            get
            {
                return GetString("LBL_ZIP");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string MSG_ADDCONTACT
        {
            get
            {
                return GetString("MSG_ADDCONTACT");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string MSG_ALLPARTICIPANT
        {
            get
            {
                return GetString("MSG_ALLPARTICIPANT");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string MSG_BEFORE_HEADER
        {
            get
            {
                return GetString("MSG_BEFORE_HEADER");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string MSG_BEFORE_INSERT_LETTER
        {
            get
            {
                return GetString("MSG_BEFORE_INSERT_LETTER");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string MSG_BLANKSEARCH
        {
            get
            {
                return GetString("MSG_BLANKSEARCH");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string MSG_BUSINESSNAME
        {
            get
            {
                return GetString("MSG_BUSINESSNAME");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string MSG_CONTACT_UNAVAILABLE
        {
            get
            {
                return GetString("MSG_CONTACT_UNAVAILABLE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string MSG_DELPRIMARYPARTICIPANT
        {
            get
            {
                return GetString("MSG_DELPRIMARYPARTICIPANT");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string MSG_ENDDATE
        {
            get
            {
                return GetString("MSG_ENDDATE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string MSG_FAILEDTO_DELETE
        {
            get
            {
                return GetString("MSG_FAILEDTO_DELETE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string MSG_INVALIDADDRESS
        {
            get
            {
                return GetString("MSG_INVALIDADDRESS");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string MSG_INVALIDDATE
        {
            get
            {
                return GetString("MSG_INVALIDDATE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string MSG_INVALIDPHONE
        {
            get
            {
                return GetString("MSG_INVALIDPHONE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string MSG_LASTNAME
        {
            get
            {
                return GetString("MSG_LASTNAME");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string MSG_LOADING
        {
            get
            {
                return GetString("MSG_LOADING");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string MSG_LOGINTOSBDXO
        {
            get
            {
                return GetString("MSG_LOGINTOSBDXO");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string MSG_MARKDONE
        {
            get
            {
                return GetString("MSG_MARKDONE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string MSG_MULTIPLEITEMSELECTION
        {
            get
            {
                return GetString("MSG_MULTIPLEITEMSELECTION");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string MSG_NO_ADDACTIVITYRIGHT
        {
            get
            {
                return GetString("MSG_NO_ADDACTIVITYRIGHT");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string MSG_NO_ADDDOCUMENTRIGHT
        {
            get
            {
                return GetString("MSG_NO_ADDDOCUMENTRIGHT");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string MSG_NO_ADDLETTERRIGHT
        {
            get
            {
                return GetString("MSG_NO_ADDLETTERRIGHT");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string MSG_NO_ADDSMARTPADRIGHT
        {
            get
            {
                return GetString("MSG_NO_ADDSMARTPADRIGHT");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string MSG_NO_DELETEACTIVITYRIGHT
        {
            get
            {
                return GetString("MSG_NO_DELETEACTIVITYRIGHT");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string MSG_NO_DELETEDOCUMENTRIGHT
        {
            get
            {
                return GetString("MSG_NO_DELETEDOCUMENTRIGHT");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string MSG_NO_DELETESMARTPADRIGHT
        {
            get
            {
                return GetString("MSG_NO_DELETESMARTPADRIGHT");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string MSG_NO_MODIFYSMARTPADRIGHT
        {
            get
            {
                return GetString("MSG_NO_MODIFYSMARTPADRIGHT");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string MSG_NOCASEMGR
        {
            get
            {
                return GetString("MSG_NOCASEMGR");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string MSG_NOGENDER
        {
            get
            {
                return GetString("MSG_NOGENDER");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string MSG_NOMASSEMAILRIGHT
        {
            get
            {
                return GetString("MSG_NOMASSEMAILRIGHT");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string MSG_PROCESSING
        {
            get
            {
                return GetString("MSG_PROCESSING");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string MSG_RECORD_UNAVAILABLE
        {
            get
            {
                return GetString("MSG_RECORD_UNAVAILABLE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string MSG_RELOGIN
        {
            get
            {
                return GetString("MSG_RELOGIN");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string MSG_SAMECONTACT
        {
            get
            {
                return GetString("MSG_SAMECONTACT");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string MSG_SELECTLETTRNCONTACT
        {
            get
            {
                return GetString("MSG_SELECTLETTRNCONTACT");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string MSG_SELECTMAIL
        {
            get
            {
                return GetString("MSG_SELECTMAIL");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string MSG_SELECTSINGLE
        {
            get
            {
                return GetString("MSG_SELECTSINGLE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string MSG_SESSION_UNAVAILABLE
        {
            get
            {
                return GetString("MSG_SESSION_UNAVAILABLE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string MSG_SIERROR_INTERNAL_ERROR
        {
            get
            {
                return GetString("MSG_SIERROR_INTERNAL_ERROR");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string MSG_SIERROR_INVALID_SESSION
        {
            get
            {
                return GetString("MSG_SIERROR_INVALID_SESSION");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string MSG_STARTDATE
        {
            get
            {
                return GetString("MSG_STARTDATE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string MSG_SYNC
        {
            get
            {
                return GetString("MSG_SYNC");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string RDB_CONTACTMADE
        {
            get
            {
                return GetString("RDB_CONTACTMADE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string RDB_LEFTMSG
        {
            get
            {
                return GetString("RDB_LEFTMSG");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string RDB_NO_CONTACTMADE
        {
            get
            {
                return GetString("RDB_NO_CONTACTMADE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string RDB_NO_LEFTMSG
        {
            get
            {
                return GetString("RDB_NO_LEFTMSG");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TAB_ADDITONALOUTCOMES
        {
            get
            {
                return GetString("TAB_ADDITONALOUTCOMES");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TAB_DETAIL
        {
            get
            {
                return GetString("TAB_DETAIL");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TITLE_FORM_CORRESPONDENCE
        {
            get
            {
                return GetString("TITLE_FORM_CORRESPONDENCE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TITLE_FORM_EMAILLIST
        {
            get
            {
                return GetString("TITLE_FORM_EMAILLIST");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TITLE_FORM_LETTERS
        {
            get
            {
                return GetString("TITLE_FORM_LETTERS");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TITLE_FORM_SEARCHLETTER
        {
            get
            {
                return GetString("TITLE_FORM_SEARCHLETTER");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TOOLTIP_ADDACT
        {
            get
            {
                return GetString("TOOLTIP_ADDACT");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TOOLTIP_ADDACTIVITYNOTE
        {
            get
            {
                return GetString("TOOLTIP_ADDACTIVITYNOTE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TOOLTIP_ADDADDRESS
        {
            get
            {
                return GetString("TOOLTIP_ADDADDRESS");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TOOLTIP_ADDDOC
        {
            get
            {
                return GetString("TOOLTIP_ADDDOC");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TOOLTIP_ADDPARTICIPANT
        {
            get
            {
                return GetString("TOOLTIP_ADDPARTICIPANT");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TOOLTIP_ADDPHONE
        {
            get
            {
                return GetString("TOOLTIP_ADDPHONE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TOOLTIP_ADDSMARTPAD
        {
            get
            {
                return GetString("TOOLTIP_ADDSMARTPAD");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TOOLTIP_DELETE
        {
            get
            {
                return GetString("TOOLTIP_DELETE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TOOLTIP_EMAILDOCUMENT
        {
            get
            {
                return GetString("TOOLTIP_EMAILDOCUMENT");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TOOLTIP_GRPREQUIREMENT
        {
            get
            {
                return GetString("TOOLTIP_GRPREQUIREMENT");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TOOLTIP_HELP
        {
            get
            {
                return GetString("TOOLTIP_HELP");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TOOLTIP_MARKPRIMARY
        {
            get
            {
                return GetString("TOOLTIP_MARKPRIMARY");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TOOLTIP_MODIFY
        {
            get
            {
                return GetString("TOOLTIP_MODIFY");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TOOLTIP_REMOVEADDRESS
        {
            get
            {
                return GetString("TOOLTIP_REMOVEADDRESS");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TOOLTIP_REMOVEPARTICIPANT
        {
            get
            {
                return GetString("TOOLTIP_REMOVEPARTICIPANT");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TOOLTIP_REMOVEPHONE
        {
            get
            {
                return GetString("TOOLTIP_REMOVEPHONE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_ACTDETAILS
        {
            get
            {
                return GetString("TXT_ACTDETAILS");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_ACTIVITIES
        {
            get
            {
                return GetString("TXT_ACTIVITIES");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_ACTIVITYNOTES
        {
            get
            {
                return GetString("TXT_ACTIVITYNOTES");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_ACTUALSELL
        {
            get
            {
                return GetString("TXT_ACTUALSELL");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_ADDBUSINESSRELATION
        {
            get
            {
                return GetString("TXT_ADDBUSINESSRELATION");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_ADDLETTER
        {
            get
            {
                return GetString("TXT_ADDLETTER");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_ADDRELATION
        {
            get
            {
                return GetString("TXT_ADDRELATION");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_ADDRESS
        {
            get
            {
                return GetString("TXT_ADDRESS");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_ADDTASK
        {
            get
            {
                return GetString("TXT_ADDTASK");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_ALL
        {
            get
            {
                return GetString("TXT_ALL");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_APPOINTMENTS
        {
            get
            {
                return GetString("TXT_APPOINTMENTS");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_BIRTHDATE
        {
            get
            {
                return GetString("TXT_BIRTHDATE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_BUSINESS
        {
            get
            {
                return GetString("TXT_BUSINESS");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_BUSINESSRELATION
        {
            get
            {
                return GetString("TXT_BUSINESSRELATION");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_CALENDAR
        {
            get
            {
                return GetString("TXT_CALENDAR");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_CANCEL
        {
            get
            {
                return GetString("TXT_CANCEL");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_CASECLOSE
        {
            get
            {
                return GetString("TXT_CASECLOSE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_CASEOPEN
        {
            get
            {
                return GetString("TXT_CASEOPEN");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_CHANGESTAGE
        {
            get
            {
                return GetString("TXT_CHANGESTAGE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_CLIENTTYPE
        {
            get
            {
                return GetString("TXT_CLIENTTYPE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_CLOSEINTERVIEW
        {
            get
            {
                return GetString("TXT_CLOSEINTERVIEW");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_CONNECTEDAS
        {
            get
            {
                return GetString("TXT_CONNECTEDAS");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_CONNECTNOW
        {
            get
            {
                return GetString("TXT_CONNECTNOW");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_CONTACT
        {
            get
            {
                return GetString("TXT_CONTACT");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_CONTACTLIST
        {
            get
            {
                return GetString("TXT_CONTACTLIST");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_CONTACTSEARCH
        {
            get
            {
                return GetString("TXT_CONTACTSEARCH");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_COPYRIGHT
        {
            // Read like any other text, so a service entry with this id replaces the one in the
            // resource file.
            get
            {
                return GetString("TXT_COPYRIGHT");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_COUNT
        {
            get
            {
                return GetString("TXT_COUNT");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_CREATEDON
        {
            get
            {
                return GetString("TXT_CREATEDON");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_CURRSTAGEDATE
        {
            get
            {
                return GetString("TXT_CURRSTAGEDATE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_DATERANGE
        {
            get
            {
                return GetString("TXT_DATERANGE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_DAYS
        {
            get
            {
                return GetString("TXT_DAYS");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_DAYSSINCELASTSTAGE
        {
            get
            {
                return GetString("TXT_DAYSSINCELASTSTAGE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_DELETECONFIRMATION
        {
            get
            {
                return GetString("TXT_DELETECONFIRMATION");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_DESCRIPTION
        {
            get
            {
                return GetString("TXT_DESCRIPTION");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_DONE
        {
            get
            {
                return GetString("TXT_DONE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_EMPLOYERNAME
        {
            get
            {
                return GetString("TXT_EMPLOYERNAME");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_ENDTIME
        {
            get
            {
                return GetString("TXT_ENDTIME");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_ESTCLOSE
        {
            get
            {
                return GetString("TXT_ESTCLOSE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_FACTFINDINGINTERVIEW
        {
            get
            {
                return GetString("TXT_FACTFINDINGINTERVIEW");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_FEATURES
        {
            get
            {
                return GetString("TXT_FEATURES");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_FORMREGION_HEADING
        {
            get
            {
                return GetString("TXT_FORMREGION_HEADING");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_FULLNAME
        {
            get
            {
                return GetString("TXT_FULLNAME");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_GROUPREQ
        {
            get
            {
                return GetString("TXT_GROUPREQ");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_INACTIVATE
        {
            get
            {
                return GetString("TXT_INACTIVATE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_INCOME
        {
            get
            {
                return GetString("TXT_INCOME");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_INTERESTPARTYINFO
        {
            get
            {
                return GetString("TXT_INTERESTPARTYINFO");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_KEYRELATION
        {
            get
            {
                return GetString("TXT_KEYRELATION");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_LASTACTHISTORY
        {
            get
            {
                return GetString("TXT_LASTACTHISTORY");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_LINK_COMMRECONCILE
        {
            get
            {
                return GetString("TXT_LINK_COMMRECONCILE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_LINK_HOLDING
        {
            get
            {
                return GetString("TXT_LINK_HOLDING");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_LINK_INVACCNT
        {
            get
            {
                return GetString("TXT_LINK_INVACCNT");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_LINK_INVITEE
        {
            get
            {
                return GetString("TXT_LINK_INVITEE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_LINK_LEAD
        {
            get
            {
                return GetString("TXT_LINK_LEAD");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_LINK_PENDINGCASE
        {
            get
            {
                return GetString("TXT_LINK_PENDINGCASE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_LINK_POSTEDDOCUMENT
        {
            get
            {
                return GetString("TXT_LINK_POSTEDDOCUMENT");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_LINK_SMARTMAIL
        {
            get
            {
                return GetString("TXT_LINK_SMARTMAIL");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_LOCATION
        {
            get
            {
                return GetString("TXT_LOCATION");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_MARKDONE
        {
            get
            {
                return GetString("TXT_MARKDONE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_Name
        {
            get
            {
                return GetString("TXT_Name");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_NEW
        {
            get
            {
                return GetString("TXT_NEW");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_NEWACTIVITYNOTE
        {
            get
            {
                return GetString("TXT_NEWACTIVITYNOTE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_NEWAPPOINTMENT
        {
            get
            {
                return GetString("TXT_NEWAPPOINTMENT");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_NEWTASK
        {
            get
            {
                return GetString("TXT_NEWTASK");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_NEXT
        {
            get
            {
                return GetString("TXT_NEXT");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_NOREQUIREMENT
        {
            get
            {
                return GetString("TXT_NOREQUIREMENT");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_NOTE
        {
            get
            {
                return GetString("TXT_NOTE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_NOTETOSELECTEMAIL
        {
            get
            {
                return GetString("TXT_NOTETOSELECTEMAIL");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_OLPLUGIN
        {
            get
            {
                return GetString("TXT_OLPLUGIN");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_OPENLETTER
        {
            get
            {
                return GetString("TXT_OPENLETTER");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_OPTIONS
        {
            get
            {
                return GetString("TXT_OPTIONS");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_OUTCOMES
        {
            get
            {
                return GetString("TXT_OUTCOMES");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_PARTICIPANTS
        {
            get
            {
                return GetString("TXT_PARTICIPANTS");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_PLANTYPE
        {
            get
            {
                return GetString("TXT_PLANTYPE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_POLICYBASICINFO
        {
            get
            {
                return GetString("TXT_POLICYBASICINFO");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_POLICYDATE
        {
            get
            {
                return GetString("TXT_POLICYDATE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_POLICYDETAILS
        {
            get
            {
                return GetString("TXT_POLICYDETAILS");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_POS
        {
            get
            {
                return GetString("TXT_POS");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_PREFERRED
        {
            get
            {
                return GetString("TXT_PREFERRED");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_PREV
        {
            get
            {
                return GetString("TXT_PREV");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_PURPOSE
        {
            get
            {
                return GetString("TXT_PURPOSE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_REJECTPROSPECT
        {
            get
            {
                return GetString("TXT_REJECTPROSPECT");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_RELATION
        {
            get
            {
                return GetString("TXT_RELATION");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_REMOVEACT
        {
            get
            {
                return GetString("TXT_REMOVEACT");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_REMOVEREFERRAL
        {
            get
            {
                return GetString("TXT_REMOVEREFERRAL");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_RENEWALDATE
        {
            get
            {
                return GetString("TXT_RENEWALDATE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_ROLE
        {
            get
            {
                return GetString("TXT_ROLE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_SEARCHSETS
        {
            get
            {
                return GetString("TXT_SEARCHSETS");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_SEARCHWHT
        {
            get
            {
                return GetString("TXT_SEARCHWHT");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_SELECTCONTACT
        {
            get
            {
                return GetString("TXT_SELECTCONTACT");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_SELECTLETTER
        {
            get
            {
                return GetString("TXT_SELECTLETTER");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_SELECTUSERS
        {
            get
            {
                return GetString("TXT_SELECTUSERS");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_SERVICE_UNAVAILABLE
        {
            get
            {
                return GetString("TXT_SERVICE_UNAVAILABLE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_SETLIST
        {
            get
            {
                return GetString("TXT_SETLIST");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_SETNAME
        {
            get
            {
                return GetString("TXT_SETNAME");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_SETUP
        {
            get
            {
                return GetString("TXT_SETUP");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_SPOUSEINFO
        {
            get
            {
                return GetString("TXT_SPOUSEINFO");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_SPTYPE_ACTIVITIES
        {
            get
            {
                return GetString("TXT_SPTYPE_ACTIVITIES");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_SPTYPE_ADVISOR
        {
            get
            {
                return GetString("TXT_SPTYPE_ADVISOR");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_SPTYPE_CHANGEMADE
        {
            get
            {
                return GetString("TXT_SPTYPE_CHANGEMADE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_SPTYPE_EMAIL
        {
            get
            {
                return GetString("TXT_SPTYPE_EMAIL");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_SPTYPE_HOLDING
        {
            get
            {
                return GetString("TXT_SPTYPE_HOLDING");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_SPTYPE_INVESTMENTACCNT
        {
            get
            {
                return GetString("TXT_SPTYPE_INVESTMENTACCNT");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_SPTYPE_INVESTMENTACCNTDEL
        {
            get
            {
                return GetString("TXT_SPTYPE_INVESTMENTACCNTDEL");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_SPTYPE_LETTERS
        {
            get
            {
                return GetString("TXT_SPTYPE_LETTERS");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_SPTYPE_LINKEDFILE
        {
            get
            {
                return GetString("TXT_SPTYPE_LINKEDFILE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_SPTYPE_NOTES
        {
            get
            {
                return GetString("TXT_SPTYPE_NOTES");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_SPTYPE_TIMELOG
        {
            get
            {
                return GetString("TXT_SPTYPE_TIMELOG");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_SPTYPE_WORKFLOW
        {
            get
            {
                return GetString("TXT_SPTYPE_WORKFLOW");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_TAB_ACCOUNT
        {
            get
            {
                return GetString("TXT_TAB_ACCOUNT");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_TAB_ACTLOG
        {
            get
            {
                return GetString("TXT_TAB_ACTLOG");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_TAB_BENEFITS
        {
            get
            {
                return GetString("TXT_TAB_BENEFITS");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_TAB_CONTACTDET
        {
            get
            {
                return GetString("TXT_TAB_CONTACTDET");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_TAB_CONTRACTAPPNT
        {
            get
            {
                return GetString("TXT_TAB_CONTRACTAPPNT");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_TAB_DOCLIST
        {
            get
            {
                return GetString("TXT_TAB_DOCLIST");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_TAB_HIERARCHY
        {
            get
            {
                return GetString("TXT_TAB_HIERARCHY");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_TAB_KEYRELATION
        {
            get
            {
                return GetString("TXT_TAB_KEYRELATION");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_TAB_LICENSE
        {
            get
            {
                return GetString("TXT_TAB_LICENSE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_TAB_LTRLOG
        {
            get
            {
                return GetString("TXT_TAB_LTRLOG");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_TAB_OPPORTUNITY
        {
            get
            {
                return GetString("TXT_TAB_OPPORTUNITY");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_TAB_POLICIES
        {
            get
            {
                return GetString("TXT_TAB_POLICIES");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_TAB_POSITIONS
        {
            get
            {
                return GetString("TXT_TAB_POSITIONS");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_TAB_PRODUCTION
        {
            get
            {
                return GetString("TXT_TAB_PRODUCTION");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_TAB_SPNOTES
        {
            get
            {
                return GetString("TXT_TAB_SPNOTES");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_TASK
        {
            get
            {
                return GetString("TXT_TASK");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_TASKONLY
        {
            get
            {
                return GetString("TXT_TASKONLY");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_TIMEDONLY
        {
            get
            {
                return GetString("TXT_TIMEDONLY");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_TO
        {
            get
            {
                return GetString("TXT_TO");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_TOTAL
        {
            get
            {
                return GetString("TXT_TOTAL");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_TOTALADDRESS
        {
            get
            {
                return GetString("TXT_TOTALADDRESS");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_TOTCONTACTS
        {
            get
            {
                return GetString("TXT_TOTCONTACTS");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_TOTTEMPLATES
        {
            get
            {
                return GetString("TXT_TOTTEMPLATES");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_UNDERREQ
        {
            get
            {
                return GetString("TXT_UNDERREQ");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_UNIQUECASE
        {
            get
            {
                return GetString("TXT_UNIQUECASE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_UPDATEOPPORTUNITY
        {
            get
            {
                return GetString("TXT_UPDATEOPPORTUNITY");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_VALUE
        {
            get
            {
                return GetString("TXT_VALUE");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_WORDADDINAPPNAME
        {
            // This id is looked up under the same application id as all other texts,
            // Constants.SORCAPP_ID.
            get
            {
                return GetString("TXT_WORDADDINAPPNAME");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string MSG_LOADINFO
        {
            get
            {
                return GetString("MSG_LOADINFO");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_CRITILL
        {
            get
            {
                return GetString("LBL_CRITILL");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_NONE
        {
            get
            {
                return GetString("TXT_NONE");
            }
        }

        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string LBL_RECORDTAGS
        {
            // Added after the main block but looked up the same way. It needs entries with this
            // exact id in the service or the resource file to show any text.
            get
            {
                return GetString("LBL_RECORDTAGS");
            }
        }
        /// <summary>
        /// The resource of the class
        /// </summary>
        internal static string TXT_RECORDTAGNOTE
        {
            get
            {
                return GetString("TXT_RECORDTAGNOTE");
            }
        }

        /// <summary>
        /// The resourxe of the class
        /// </summary>
        internal static string LBL_ADVICE
        {
            // Same lookup and fallback as every property above. An id present in neither source
            // gives null.
            get
            {
                return GetString("LBL_ADVICE");
            }
        }
        /// <summary>
        /// The resourxe of the class
        /// </summary>
        internal static string TXT_OPPORTUNITY
        {
            get
            {
                return GetString("TXT_OPPORTUNITY");
            }
        }

        #endregion Member Variables
    }
}
