using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Xml;
using Microsoft.Win32;

namespace Tortaza.SmartOffice.Client.SBDXOLink
{
    /// <summary>
    /// Class handling SBD XO Link functions
    /// </summary>
    [Guid("A5077E75-CCBA-4C18-917C-0C4D9CBB0289")]
    [ProgId("SmartOffice.SBDXOLink")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class SBDXOLink : ObjectSafetyImpl, ISBDXOLink, IDisposable
    {
        public delegate string GetLoginCredentialEventHandler(string key);
        public event GetLoginCredentialEventHandler OnGetLoginCredentialEvent;

        #region Class variables

        private int _dwRegister;

        private bool _hasSession;
        private string _initVector = string.Empty;
        private string _sourl = string.Empty;
        private string _sitename = string.Empty;
        private string _officeId = string.Empty;
        private string _officeIdstr = string.Empty;
        private string _officeName = string.Empty;
        private string _userId = string.Empty;
        private string _userIdstr = string.Empty;
        private string _userName = string.Empty;
        private string _contactId = string.Empty;
        private string[] _licenses = new string[0];
        private string[] _roles = new string[0];

        #endregion Class variables


        #region Constructors and destructors

        /// <summary>
        /// Constructor: initializes the session members to their default values
        /// </summary>
        public SBDXOLink()
        {
            ResetSession();
        }

        /// <summary>
        /// Called when the object is to be destroyed based on garbage collection.
        /// </summary>
        ~SBDXOLink()
        {
            this.Dispose();
        }

        #endregion Constructors and destructors


        #region Private methods

        /// <summary>
        /// Create this instance and register it in Running Object Table.
        /// </summary>
        /// <returns></returns>
        public bool RegisterInRot(string intvector)
        {
            bool result = false;

            try
            {
                // The check scans the whole Running Object Table, so any object registered under
                // this GUID blocks registration. In that case the init vector is not stored, and
                // GetLoginCredential on this instance only ever returns an empty string.
                if (!this.IsSBDXOLinkInROT())
                {
                    _initVector = intvector;
                    // Generate a new Guid value based on the type Guid.
                    Guid clsidMyObj = Marshal.GenerateGuidForType(typeof(SBDXOLink));
                    // Register the object with the system.
                    if (Ole32.RegisterActiveObject(
                        this,
                        ref clsidMyObj,
                        (uint)ActiveObjectFlags.ACTIVEOBJECT_STRONG,
                        out _dwRegister) == 0)
                    {
                        result = true;
                    }
                }
            }
            catch (Exception)
            {
                // Exception handled; Do nothing
            }

            return result;
        }

        /// <summary>
        /// Determines whether this instance is registered in Running Object Table.
        /// </summary>
        private bool IsSBDXOLinkInROT()
        {
            bool result = false;

            try
            {
                // Declare and initialize the Running Object Table
                IBindCtx bindCtx;
                Ole32.CreateBindCtx(0, out bindCtx);

                IRunningObjectTable runningObjectTable;
                bindCtx.GetRunningObjectTable(out runningObjectTable);

                IEnumMoniker enumMonikerTable;
                runningObjectTable.EnumRunning(out enumMonikerTable);

                // Scan through the ROT using the EnumRunning() method
                IMoniker[] monikers = new IMoniker[1];
                IntPtr fetched = IntPtr.Zero;
                // A fetched pointer of zero is allowed only because one element is requested per
                // call. A return of 0 (S_OK) means a moniker was delivered; any other value ends
                // the scan.
                while (enumMonikerTable.Next(1, monikers, fetched) == 0)
                {
                    try
                    {
                        string name;
                        monikers[0].GetDisplayName(bindCtx, null, out name);

                        // If our instance is registered in Running Object Table,
                        // don't register it again
                        if (name.IndexOf("{A5077E75-CCBA-4C18-917C-0C4D9CBB0289}", StringComparison.OrdinalIgnoreCase) >= 0)
                        {
                            result = true;
                            break;
                        }
                    }
                    catch (Exception)
                    {
                        // ROT may have objects from strange moniker and some of them may result
                        // in an exception. Ignore such objects
                    }
                }

                bindCtx.ReleaseBoundObjects();
            }
            catch (Exception)
            {
                // Do nothing;
            }

            return result;
        }

        /// <summary>
        /// initialize session members to defualt value
        /// </summary>
        private void ResetSession()
        {
            try
            {
                _hasSession = false;
                _sourl = string.Empty;
                _sitename = string.Empty;
                _officeId = string.Empty;
                _officeIdstr = string.Empty;
                _officeName = string.Empty;
                _userId = string.Empty;
                _userIdstr = string.Empty;
                _userName = string.Empty;
                _contactId = string.Empty;
                _licenses = new string[0];
                _roles = new string[0];
            }
            catch (Exception)
            {
                // do nothing
            }
        }

        /// <summary>
        /// Gets node's inner text based on provided XPath. If the node doesn't exists,
        /// return empty string.
        /// </summary>
        private string GetNodeValue(XmlNode parentNode, string nodeXPath)
        {
            string result = string.Empty;
            try
            {
                XmlNode childNode = parentNode.SelectSingleNode(nodeXPath);
                if (childNode != null)
                {
                    // InnerText concatenates all descendant text, so a node with child elements
                    // returns their combined text.
                    result = childNode.InnerText;
                }
            }
            catch (Exception)
            {
                // do nothing;
            }

            return result;
        }

        private int ToInt32(string val)
        {
            int result = 0;
            try
            {
                // Null, empty, non-numeric or out-of-range text all yield 0.
                if (!int.TryParse(val, out result))
                {
                    result = 0;
                }
            }
            catch (Exception)
            {
                // do nothing;
            }

            return result;
        }

        #endregion Private methods

        #region ISBDApplete members
        /// <summary>
        /// Called from JavaScript to set the session members from the user detail xml.
        /// </summary>
        public void SetSession(string userDetailXml)
        {
            try
            {
                if (!String.IsNullOrEmpty(userDetailXml))
                {
                    XmlDocument xmlDoc = new XmlDocument();
                    xmlDoc.LoadXml(userDetailXml);
                    _sourl        = GetNodeValue(xmlDoc.DocumentElement, "sourl");
                    _sitename     = GetNodeValue(xmlDoc.DocumentElement, "sitename");
                    _officeId     = GetNodeValue(xmlDoc.DocumentElement, "officeid");
                    _officeIdstr  = GetNodeValue(xmlDoc.DocumentElement, "officeidstr");
                    _officeName   = GetNodeValue(xmlDoc.DocumentElement, "officename");
                    _userId       = GetNodeValue(xmlDoc.DocumentElement, "userid");
                    _userIdstr    = GetNodeValue(xmlDoc.DocumentElement, "useridstr");
                    _userName     = GetNodeValue(xmlDoc.DocumentElement, "username");
                    _contactId    = GetNodeValue(xmlDoc.DocumentElement, "contactid");
                    // Missing nodes yield an empty array. Empty entries are dropped, so "a,,b"
                    // gives ["a","b"]. Spaces are kept, so "a, b" stores " b".
                    _licenses = GetNodeValue(xmlDoc.DocumentElement, "licenses").Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    _roles = GetNodeValue(xmlDoc.DocumentElement, "roles").Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    // A session requires both officeid and userid to be non-empty. The other
                    // fields are still stored when this is false, so the plain getters may return
                    // partial data.
                    _hasSession = (!String.IsNullOrEmpty(_officeId) && !String.IsNullOrEmpty(_userId));
                }
                else
                {
                    this.ResetSession();
                }
            }
            catch (Exception)
            {
                // Malformed XML clears every session field. The init vector is not a session field
                // and survives.
                this.ResetSession();
            }
        }

        /// <summary>
        /// Revokes this instance from Running Object Table.
        /// </summary>
        public void Dispose()
        {
            try
            {
                // First check if the object is registered
                if (_dwRegister != 0)
                {
                    IBindCtx bindCtx;
                    Ole32.CreateBindCtx(0, out bindCtx);

                    IRunningObjectTable runningObjectTable;
                    bindCtx.GetRunningObjectTable(out runningObjectTable);

                    if (runningObjectTable != null)
                    {
                        Ole32.RevokeActiveObject((uint)_dwRegister, 0);
                    }
                    _dwRegister = 0;
                }
            }
            catch (Exception)
            {
                // Exception handled
            }
        }

        /// <summary>
        /// Called from JavaScript to retrieve login credentials 
        /// in xml format along with Initialization Vector and EncryptValue
        /// </summary>
        public string GetLoginCredential(string initvector, string encryptkey)
        {
            string result = string.Empty;
            try
            {
                // Credentials are handed out only to a caller that presents the same non-empty
                // init vector given to RegisterInRot. An empty vector never matches, even when
                // none was stored.
                if (!string.IsNullOrEmpty(initvector) && (initvector == _initVector))
                {
                    // The subscriber receives the encrypt key and returns the credential text.
                    // With no subscriber, or if the handler throws, the caller gets an empty
                    // string.
                    result = OnGetLoginCredentialEvent != null ? OnGetLoginCredentialEvent(encryptkey) : string.Empty;
                }
            }
            catch (Exception)
            {
                result = string.Empty;
            }

            return result;
        }

        /// <summary>
        /// check if has session
        /// </summary>
        public bool CheckSession()
        {
            return _hasSession;
        }

        /// <summary>
        /// get office id
        /// </summary>
        public string GetOfficeID()
        {
            // This is returned even when no session is established, unlike GetOfficeIDStr.
            return _officeId;
        }

        /// <summary>
        /// get office id string
        /// </summary>
        public string GetOfficeIDStr()
        {
            if (!_hasSession)
            {
                return string.Empty;
            }
            // Built from the office id, so officeid 12 gives "Office.12".
            return string.Format("Office.{0}", _officeId);
        }

        /// <summary>
        /// get office name
        /// </summary>
        public string GetOfficeName()
        {
            return _officeName;
        }

        /// <summary>
        /// get user id
        /// </summary>
        public string GetUserID()
        {
            return _userId;
        }

        /// <summary>
        /// get getUserIDStr
        /// </summary>
        public string GetUserIDStr()
        {
            if (!_hasSession)
            {
                return string.Empty;
            }
            // Officeid 12 and userid 34 give "User.12.34".
            return string.Format("User.{0}.{1}", _officeId, _userId);
        }

        /// <summary>
        /// get user name
        /// </summary>
        public string GetUserName()
        {
            return _userName;
        }

        /// <summary>
        /// check if has user role RoleId
        /// </summary>
        public bool HasUserRole(string RoleId)
        {
            if (!_hasSession)
            {
                return false;
            }

            // This is an exact, case-sensitive match against the entries parsed from the roles
            // node.
            return _roles.Contains(RoleId);
        }

        /// <summary>
        /// check if has user license LisenseId
        /// </summary>
        public bool HasUserLicense(string LisenseId)
        {
            if (!_hasSession)
            {
                return false;
            }

            // This is an exact, case-sensitive match against the entries parsed from the licenses
            // node.
            return _licenses.Contains(LisenseId);
        }

        /// <summary>
        /// get sourl
        /// </summary>
        public string GetSOURL()
        {
            return _sourl;
        }

        /// <summary>
        /// get sitename
        /// </summary>
        public string GetSiteName()
        {
            return _sitename;
        }
        #endregion ISBDApplete members
    }
}
