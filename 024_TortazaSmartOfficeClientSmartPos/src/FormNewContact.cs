/*
 * Collects a new person or business record in a dialog, checks the server for an existing match,
 * and builds the insert request XML that callers read back through ContactXml. Callers set the
 * name, e-mail and search type before the form is shown, and the Load handler copies them into the
 * controls and picks the record type. Save sends a search built by CreateContactSearchXml and asks
 * the user what to do on a match. It then fills an insert template with the name fields plus the
 * phone and address fragments from GetPhoneXml and GetAddressXml. Switching to Business stores and
 * clears the person-only fields in oFormStruct, and switching back restores them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using Tortaza.SmartOffice.Client.SmartPost.Util;
using Tortaza.SmartOffice.Client.SmartPost.Constants;
namespace Tortaza.SmartOffice.Client.SmartPost
{
	public partial class FormNewContact : System.Windows.Forms.Form
	{
		/// <summary>
		/// Caller-supplied address. Save fills it from the text box when it is still empty, so
		/// ContactEmail then returns what the user typed.
		/// </summary>
		private string _Email;
		private string _FirstName;
		private string _LastName;
		/// <summary>
		/// Read only in Load: 2 selects Business, and any other value selects Contact.
		/// </summary>
		private int _nContactSearchType;
		/// <summary>
		/// Insert request XML built by Save. It is null until Save reaches the point where it is
		/// assigned.
		/// </summary>
		private string _ContactXml;

        public FormNewContact()
		{			
			InitializeComponent();			

			// Empty defaults keep Load's IsNullOrEmpty test on _Email true when no address is
			// supplied, which unlocks the read-only e-mail box.
			_Email = string.Empty;
			_FirstName = string.Empty;
			_LastName = string.Empty;

			_nContactSearchType = 1;
		}
		/// <summary>
		/// Write-only inputs. Load reads them once, so they must be set before the form is shown.
		/// </summary>
		public string ContactFirstName
		{
			set	{_FirstName = value;}			
		}
		public string ContactLastName
		{
			set	{_LastName = value;}			
		}
		public string ContactEmail
		{
			get {return _Email;}
			set {_Email = value;}			
		}
        /// <summary>
        /// Setting this after the form has loaded has no effect, because only Load reads the field.
        /// </summary>
        public int ContactSearchType
        {
            set{_nContactSearchType = value;}
        }
		public string ContactXml
		{
			get {return _ContactXml;}
		}
		/// <summary>
		/// Built from the live text boxes. For example, first "Ann", last "Lee" and greeting
		/// "Annie" give "Ann Lee (Annie)". A blank first name returns only the last name, which is
		/// the business name in Business mode.
		/// </summary>
		public string FullName
		{
			get 
			{
				if (!string.IsNullOrEmpty(textBox_FName.Text.Trim()))
				{
					string strFullName = string.Empty;
					strFullName = textBox_FName.Text.Trim() + " " + textBox_LastName.Text.Trim();
					if (!string.IsNullOrEmpty(textBox_Greeting.Text.Trim())) strFullName = strFullName + " (" + textBox_Greeting.Text.Trim() + ")";  
					return strFullName;
				}
				else
					return textBox_LastName.Text.Trim();
			}
		}
		/// <summary>
		/// SAVE button Click event
		/// </summary>		
        private void button_Save_Click(object sender, System.EventArgs e)
        {
            // The flow is: validate the required name, run the duplicate search, build the insert
            // XML, then close with OK.
            SIManager siManager = SIManager.Instance;
            try
            {
                // The name box is required in both modes, since it holds the business name when
                // Business is selected. On failure the form stays open with focus on that box.
                if (string.IsNullOrEmpty(textBox_LastName.Text.Trim()))
                {
                    if (rdo_Contact.Checked)
                    {
                        EzMessageBox.ShowMessage(ResourceHelper.MSG_ENTER_LAST_NAME, ConfigManager.Instance.AppName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    else
                    {
                        EzMessageBox.ShowMessage(ResourceHelper.MSG_ENTER_BUSINESS_NAME, ConfigManager.Instance.AppName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }                    
                    textBox_LastName.Focus();
                }
                else
                {
                    // An empty e-mail box is unlocked here, so the user can still type an address
                    // if a No answer below keeps the form open.
                    if (string.IsNullOrEmpty(textBox_Email.Text.Trim()))
                        textBox_Email.ReadOnly = false;

                    // A caller-supplied address is kept. Only a missing one is replaced by the
                    // typed text.
                    if (string.IsNullOrEmpty(_Email))
                        _Email = textBox_Email.Text;

                    //Validation on Last name and First name starts here
                    string strResponse = string.Empty;
                    SmartObjectArray smartArray = null;
                    XmlNode SearchNode = siManager.LoadXMLTemplate(SIRequestXMLIds.SearchContact);
                    // When the template has no search/condition node, the request is sent without
                    // the generated criteria.
                    XmlNode condNode = SearchNode.SelectSingleNode("search/condition");
                    if (condNode != null)
                        condNode.InnerXml += CreateContactSearchXml();
                    strResponse = siManager.SendRequestXML(SearchNode.OuterXml);
                    smartArray = siManager.ParseResponse2(strResponse, ConfigManager.Instance.GetResponseTemplate("SEARCH_CONTACT"));
                    // Any non-empty parsed result counts as a duplicate. The number of matches is
                    // not shown to the user.
                    if (!SmartObjectArray.IsNullOrEmpty(smartArray))
                    {
                        string strMessage = string.Empty;
                        // The message lists last name first, for example "Lee, Ann" or just "Lee".
                        if (!string.IsNullOrEmpty(textBox_FName.Text.Trim()))
                            strMessage = textBox_LastName.Text.Trim() + ", " + textBox_FName.Text.Trim();
                        else
                            strMessage = textBox_LastName.Text.Trim();

                        strMessage = strMessage + " " + ResourceHelper.MSG_ALREADY_EXIST;
                        DialogResult dlgRslt = DialogResult.Cancel;
                        // Yes falls through and inserts anyway. No returns and leaves the form
                        // open for edits. Cancel closes the dialog.
                        dlgRslt = MessageBox.Show(strMessage, ConfigManager.Instance.AppName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                        
                        if (dlgRslt == DialogResult.Cancel)
                        {
                            // DialogResult is set before Close so the caller sees Cancel rather
                            // than the form's default result.
                            DialogResult = DialogResult.Cancel;
                            this.Close();
                            return;
                        }
                        if (dlgRslt == DialogResult.No)
                        {
                            return;
                        }
                    }
                    // validation ends

                    XmlNode insertNode = siManager.LoadXMLTemplate(SIRequestXMLIds.InsertContact);
                    // If the insert template cannot be loaded, _ContactXml is not assigned, but
                    // the dialog still closes with OK below.
                    if (insertNode != null)
                    {
                        // Values go in untrimmed, unlike the trimmed text used for the duplicate
                        // search.
                        siManager.SetNodeValue(insertNode, Contact.WebAddress, textBox_Email.Text);
                        siManager.SetNodeValue(insertNode, Contact.FirstName, textBox_FName.Text);
                        siManager.SetNodeValue(insertNode, Contact.LastName, textBox_LastName.Text);
                        siManager.SetNodeValue(insertNode, Contact.Greeting, textBox_Greeting.Text);

                        string strPhoneXml = GetPhoneXml();
                        if (!string.IsNullOrEmpty(strPhoneXml))
                        {
                            // The Phones wrapper is added only when at least one phone block
                            // exists. Appending to InnerXml reparses the whole string, so a
                            // malformed fragment would throw and end up in the catch below.
                            strPhoneXml = "<Phones>" + strPhoneXml + "</Phones>";

                            XmlNode condNode1 = insertNode.SelectSingleNode("insert/Contact");
                            if (condNode1 != null)
                                condNode1.InnerXml += strPhoneXml;
                        }

                        string strAddressXml = GetAddressXml();
                        if (!string.IsNullOrEmpty(strAddressXml))
                        {
                            strAddressXml = "<Addresses>" + strAddressXml + "</Addresses>";

                            XmlNode condNode2 = insertNode.SelectSingleNode("insert/Contact");
                            if (condNode2 != null)
                                condNode2.InnerXml += strAddressXml;
                        }
                        // ContactType 1 marks a person and 2 a business, matching the values
                        // CreateContactSearchXml searches on.
                        if (rdo_Contact.Checked)
                            siManager.SetNodeValue(insertNode, Contact.ContactType, "1");
                        else
                            siManager.SetNodeValue(insertNode, Contact.ContactType, "2");

                        // Captured last so it includes the phone, address and type edits made
                        // above.
                        _ContactXml = insertNode.OuterXml;
                    }
                    DialogResult = DialogResult.OK;
                    this.Close();
                }
            }
            catch (Exception ex)
            {
                // Any failure is logged and the form stays open with its result unchanged.
                SmartUtil.LogException(ex);
            }
        }
		/// <summary>
		/// Form  OnLoad Event
		/// </summary>
		private void FormNewContact_Load(object sender, System.EventArgs e)
		{
			try
			{								
				// Resource strings replace the designer's default texts and icon at load time.
				this.Icon = SmartPostResource.ezlogo;                
                this.Text = UIManager.GetFormCaption(ResourceHelper.DLG_NEW_CONTACT);
                lbl_RecordType.Text = ResourceHelper.LBL_RECORD_TYPE;
                rdo_Contact.Text = ResourceHelper.RDO_CONTACT_TEXT;
                rdo_Business.Text = ResourceHelper.RDO_BUSINESS_TEXT;
                label_PersonalInfo.Text = ResourceHelper.LBL_PERSONAL_INFO;
                label_LastName.Text = ResourceHelper.LBL_LASTNAME;
                label_FirstName.Text =  ResourceHelper.LBL_FIRSTNAME;
                label_Greeting.Text = ResourceHelper.LBL_GREETING;
                label_Email.Text = ResourceHelper.LBL_EMAIL;
                label_Phone.Text = ResourceHelper.LBL_PHONE;
                label_AreaCode.Text = ResourceHelper.LBL_AERACODE;
                label_PhoneNo.Text = ResourceHelper.LBL_PHONENO;
                label_Pref.Text = ResourceHelper.LBL_PREF;
                label_Business.Text = ResourceHelper.LBL_BUSINESS_PHONE;
                label_Residence.Text = ResourceHelper.LBL_RESIDENCE_PHONE;
                label_Mobile.Text = ResourceHelper.LBL_MOBILE_PHONE;
                label_Address.Text = ResourceHelper.LBL_ADDRESS;
                radioButton_ResAdress.Text = ResourceHelper.RDO_RESIDENCE_ADDRESS;
                radioButton_BussAddress.Text = ResourceHelper.RDO_BUSINESS_ADDRESS;
                label_Line1.Text = ResourceHelper.LBL_ADDRESS_LINE1;
                label_Line2.Text = ResourceHelper.LBL_ADDRESS_LINE2;
                label_City.Text = ResourceHelper.LBL_ADDRESS_CITY;
                label_State.Text = ResourceHelper.LBL_ADDRESS_STATE;
                label_Country.Text = ResourceHelper.LBL_ADDRESS_COUNTRY;
                checkBox_Preferred.Text = ResourceHelper.CHKBOX_PREFERRED;
                button_Save.Text = ResourceHelper.BTN_SAVE_CLOSE_TEXT;
                button_Cancel.Text = ResourceHelper.BTN_CANCEL_TEXT;
				
				textBox_Email.Text = _Email;
				textBox_FName.Text = _FirstName;
				textBox_Greeting.Text = _FirstName;
				textBox_LastName.Text  = _LastName;
                // Checking rdo_Business here fires rdo_Business_CheckedChanged, which stores the
                // just-loaded first name and greeting in oFormStruct and then clears them.
                // rdo_Contact is already checked by the designer, so assigning it again raises no
                // event.
                if (_nContactSearchType == 2)
                    rdo_Business.Checked = true;
                else
                    rdo_Contact.Checked = true;
				if (string.IsNullOrEmpty(_Email ))
					textBox_Email.ReadOnly = false;
			}
			catch (Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}
		/// <summary>
		/// Escape text for use inside an XML element
		/// </summary>
		private static string EscapeXml(string strText)
		{
			// SecurityElement.Escape turns the characters & < > " and ' into entities; for
			// example, "A&B" becomes "A&amp;B". This keeps user text from breaking the fragments
			// appended through InnerXml.
			return System.Security.SecurityElement.Escape(strText);
		}
		/// <summary>
		/// Get Phone Xml
		/// </summary>
		private string GetPhoneXml()
		{
			// Returns the concatenated Phone elements without a wrapper, or an empty string when
			// no phone was entered.
			string strPhoneXml = string.Empty;
			try
			{								
				string strTempStr = string.Empty;
				// A block is written when either the area code or the number is filled. For
				// example, area "212" with a blank number still yields a Phone element with an
				// empty Number.
				if (!String.IsNullOrEmpty(textBox_BAreaCode.Text.Trim()) || !String.IsNullOrEmpty(textBox_BPhoneNo.Text.Trim()))
				{					
					// Assignment rather than append is correct here because this is always the
					// first block.
					strTempStr = "<Phone>";					
					strTempStr = strTempStr + "<AreaCode>"+EscapeXml(textBox_BAreaCode.Text.Trim())+"</AreaCode>";
					strTempStr = strTempStr + "<Number>"+EscapeXml(textBox_BPhoneNo.Text.Trim())+"</Number>";
					// The phone type codes are 2 for business, 1 for residence and 10 for mobile.
					strTempStr = strTempStr + "<PhoneType>"+"2"+"</PhoneType>";					
					// All three preference radios share one group box, so at most one block gets
					// Preferred 1. If the checked row is blank, no emitted phone is marked
					// preferred.
					if (radioButton_Business.Checked)
						strTempStr = strTempStr + "<Preferred>"+"1"+"</Preferred>";
					else
						strTempStr = strTempStr + "<Preferred>"+"0"+"</Preferred>";
					strTempStr = strTempStr + "</Phone>";
				}
				if (!String.IsNullOrEmpty(textBox_RAreaCode.Text.Trim()) || !String.IsNullOrEmpty(textBox_RPhoneNo.Text.Trim()))
				{					
					strTempStr = strTempStr + "<Phone>";					
					strTempStr = strTempStr + "<AreaCode>"+EscapeXml(textBox_RAreaCode.Text.Trim())+"</AreaCode>";
					strTempStr = strTempStr + "<Number>"+EscapeXml(textBox_RPhoneNo.Text.Trim())+"</Number>";
					strTempStr = strTempStr + "<PhoneType>"+"1"+"</PhoneType>";					
					if (radioButton_Residence.Checked)
						strTempStr = strTempStr + "<Preferred>"+"1"+"</Preferred>";
					else
						strTempStr = strTempStr + "<Preferred>"+"0"+"</Preferred>";
					strTempStr = strTempStr + "</Phone>";
				}
				if (!String.IsNullOrEmpty(textBox_MAreaCode.Text.Trim()) || !String.IsNullOrEmpty(textBox_MPhoneNo.Text.Trim()))
				{
					strTempStr = strTempStr + "<Phone>";					
					strTempStr = strTempStr + "<AreaCode>"+EscapeXml(textBox_MAreaCode.Text.Trim())+"</AreaCode>";
					strTempStr = strTempStr + "<Number>"+EscapeXml(textBox_MPhoneNo.Text.Trim())+"</Number>";
					strTempStr = strTempStr + "<PhoneType>"+"10"+"</PhoneType>";					
					if (radioButton_Mobile.Checked)
						strTempStr = strTempStr + "<Preferred>"+"1"+"</Preferred>";
					else
						strTempStr = strTempStr + "<Preferred>"+"0"+"</Preferred>";
					strTempStr = strTempStr + "</Phone>";
				}
				// Assigned only after every block is built, so an exception returns an empty
				// string instead of a partial fragment.
				strPhoneXml = strTempStr;
			}
			catch (Exception ex)
			{
				SmartUtil.LogException(ex);
			}
			return strPhoneXml;
		}
		/// <summary>
		/// Get Address Xml
		/// </summary>
		private string GetAddressXml()
		{
			string strAddressXml = string.Empty;
			try
			{								
				string strTempStr = string.Empty;
				// One address at most is produced. The radio choice sets AddressType to 1 for
				// residence or 2 for business, while the same text boxes feed both.
				if (radioButton_ResAdress.Checked)
				{
					// Any single non-blank field is enough to emit the full element, with the
					// other elements left empty.
					if (
						!string.IsNullOrEmpty(textBox_Street.Text.Trim()) || 
						!string.IsNullOrEmpty(textBox_Line.Text.Trim()) ||
						!string.IsNullOrEmpty(textBox_City.Text.Trim()) || 
						!string.IsNullOrEmpty(textBox_State.Text.Trim()) || 
						!string.IsNullOrEmpty(textBox_ZipCode.Text.Trim()) || 
						!string.IsNullOrEmpty(textBox_Country.Text.Trim()))
					{					
						strTempStr = "<Address>";
						strTempStr = strTempStr + "<AddressType>"+"1"+"</AddressType>";
						strTempStr = strTempStr + "<City>"+EscapeXml(textBox_City.Text.Trim())+"</City>";
						strTempStr = strTempStr + "<Country>"+EscapeXml(textBox_Country.Text.Trim())+"</Country>";
						strTempStr = strTempStr + "<Line1>"+EscapeXml(textBox_Street.Text.Trim())+"</Line1>";
						strTempStr = strTempStr + "<Line2>"+EscapeXml(textBox_Line.Text.Trim())+"</Line2>";
						strTempStr = strTempStr + "<Postal>"+EscapeXml(textBox_ZipCode.Text.Trim())+"</Postal>";
						strTempStr = strTempStr + "<State>"+EscapeXml(textBox_State.Text.Trim())+"</State>";
						// The Preferred checkbox applies to this single address.
						if (checkBox_Preferred.Checked)
							strTempStr = strTempStr + "<Preferred>"+"1"+"</Preferred>";
						else
							strTempStr = strTempStr + "<Preferred>"+"0"+"</Preferred>";
						strTempStr = strTempStr + "</Address>";
					}
				}
				else
				{
					if (
						!String.IsNullOrEmpty(textBox_Street.Text.Trim()) || 
						!String.IsNullOrEmpty(textBox_Line.Text.Trim()) ||
						!String.IsNullOrEmpty(textBox_City.Text.Trim()) || 
						!String.IsNullOrEmpty(textBox_State.Text.Trim()) || 
						!String.IsNullOrEmpty(textBox_ZipCode.Text.Trim()) || 
						!String.IsNullOrEmpty(textBox_Country.Text.Trim()))
					{					
						strTempStr = "<Address>";
						strTempStr = strTempStr + "<AddressType>"+"2"+"</AddressType>";
						strTempStr = strTempStr + "<City>"+EscapeXml(textBox_City.Text.Trim())+"</City>";
						strTempStr = strTempStr + "<Country>"+EscapeXml(textBox_Country.Text.Trim())+"</Country>";
						strTempStr = strTempStr + "<Line1>"+EscapeXml(textBox_Street.Text.Trim())+"</Line1>";
						strTempStr = strTempStr + "<Line2>"+EscapeXml(textBox_Line.Text.Trim())+"</Line2>";
						strTempStr = strTempStr + "<Postal>"+EscapeXml(textBox_ZipCode.Text.Trim())+"</Postal>";
						strTempStr = strTempStr + "<State>"+EscapeXml(textBox_State.Text.Trim())+"</State>";
						if (checkBox_Preferred.Checked)
							strTempStr = strTempStr + "<Preferred>"+"1"+"</Preferred>";
						else
							strTempStr = strTempStr + "<Preferred>"+"0"+"</Preferred>";
						strTempStr = strTempStr + "</Address>";
					}
				}
				strAddressXml = strTempStr;
			}
			catch (Exception ex)
			{
				SmartUtil.LogException(ex);
			}
			return strAddressXml;
		}
        /// <summary>
        /// Builds the criteria fragment appended inside the search template's condition node, using
        /// the SIManager expression helpers.
        /// </summary>
        private string CreateContactSearchXml()
        {
            string strSearchXml = string.Empty;
            SIManager siManager = SIManager.Instance;
            try
            {
                string strTmpStr = string.Empty;
                if (rdo_Contact.Checked)
                {
                        // Person search is on an exact last name AND the ContactType and Private
                        // terms, with an optional first-name group in between.
                        strTmpStr = siManager.GetSIExpr("LastName", textBox_LastName.Text.Trim(), "eq");
                        strTmpStr = strTmpStr + siManager.GetSIAnd();
                        if (!string.IsNullOrEmpty(textBox_FName.Text.Trim()))
                        {
                            // The nested condition groups an OR, so the typed first name matches
                            // either the FirstName or the Greeting field. For example, "Ann" finds
                            // records whose greeting is "Ann".
                            strTmpStr = strTmpStr + "<condition>";
                            strTmpStr = strTmpStr + siManager.GetSIExpr("FirstName", textBox_FName.Text.Trim(), "eq");
                            strTmpStr = strTmpStr + siManager.GetSIOr();
                            strTmpStr = strTmpStr + siManager.GetSIExpr("Greeting", textBox_FName.Text.Trim(), "eq");
                            strTmpStr = strTmpStr + "</condition>";
                            strTmpStr = strTmpStr + siManager.GetSIAnd();
                        }
                        strTmpStr = strTmpStr + siManager.GetSIExpr("ContactType","1","eq");
                        strTmpStr = strTmpStr + siManager.GetSIAnd();
                        // Private must be less than 2.
                        strTmpStr = strTmpStr + siManager.GetSIExpr("Private","2","lt");
                }
                else
                {
                    // Business search is on an exact name with ContactType 2, and has no privacy
                    // term.
                    strTmpStr = siManager.GetSIExpr("LastName", textBox_LastName.Text.Trim(), "eq");
                    strTmpStr = strTmpStr + siManager.GetSIAnd();
                    strTmpStr = strTmpStr + siManager.GetSIExpr("ContactType", "2", "eq");
                }
                strSearchXml = strTmpStr;
            }
            catch (Exception ex)
            {
                // On failure the empty string is returned, so the search runs with only the
                // template's own conditions.
                SmartUtil.LogException(ex);
            }
            return strSearchXml;
        }
        /// <summary>
        /// RadioButton Contact Checked Event
        /// </summary>
        private void rdo_Contact_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // CheckedChanged also fires when the radio is cleared, so this guard limits the
                // work to becoming checked.
                if (rdo_Contact.Checked)
                {
                    this.Text = UIManager.GetFormCaption(ResourceHelper.DLG_NEW_CONTACT);
                    label_LastName.Text = ResourceHelper.LBL_LASTNAME;
                    textBox_FName.Enabled = true;
                    textBox_Greeting.Enabled = true;
                    textBox_RAreaCode.Enabled = true;
                    textBox_RPhoneNo.Enabled = true;
                    textBox_MAreaCode.Enabled = true;
                    textBox_MPhoneNo.Enabled = true;
                    radioButton_Residence.Enabled = true;
                    radioButton_Mobile.Enabled = true;
                    // Selecting Contact resets the phone preference to business and the address
                    // type to residence, whatever the user chose before.
                    radioButton_Business.Checked = true;
                    radioButton_ResAdress.Enabled = true;
                    radioButton_ResAdress.Checked = true;

                    // These values restore what rdo_Business_CheckedChanged stored, so a round
                    // trip Contact to Business to Contact keeps the person fields.
                    textBox_FName.Text = oFormStruct.FirstName;
                    textBox_Greeting.Text = oFormStruct.Greeting;
                    textBox_RAreaCode.Text = oFormStruct.RAreaCode;
                    textBox_RPhoneNo.Text = oFormStruct.RPhoneNo;
                    textBox_MAreaCode.Text = oFormStruct.MAreaCode;
                    textBox_MPhoneNo.Text = oFormStruct.MPhoneNo;
                }
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }
        /// <summary>
        /// RadioButton Business Checked Event
        /// </summary>
        private void rdo_Business_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (rdo_Business.Checked)
                {
                    this.Text = UIManager.GetFormCaption(ResourceHelper.DLG_NEW_BUSINESS);
                    label_LastName.Text = ResourceHelper.LBL_BUSINESS_NAME;

                    // Values are stored before clearing. Business phone and address fields are not
                    // stored because they stay enabled and keep their text.
                    oFormStruct.FirstName = textBox_FName.Text;
                    oFormStruct.Greeting = textBox_Greeting.Text;
                    oFormStruct.RAreaCode = textBox_RAreaCode.Text;
                    oFormStruct.RPhoneNo = textBox_RPhoneNo.Text;
                    oFormStruct.MAreaCode = textBox_MAreaCode.Text;
                    oFormStruct.MPhoneNo = textBox_MPhoneNo.Text;

                    // Clearing these boxes keeps GetPhoneXml from writing residence or mobile
                    // blocks, and FullName from adding a first name, while Business is selected.
                    textBox_FName.Text = string.Empty;
                    textBox_FName.Enabled = false;
                    textBox_Greeting.Text = string.Empty;
                    textBox_Greeting.Enabled = false;
                    textBox_RAreaCode.Text = string.Empty;
                    textBox_RAreaCode.Enabled = false;
                    textBox_RPhoneNo.Text = string.Empty;
                    textBox_RPhoneNo.Enabled = false;
                    textBox_MAreaCode.Text = string.Empty;
                    textBox_MAreaCode.Enabled = false;
                    textBox_MPhoneNo.Text = string.Empty;
                    textBox_MPhoneNo.Enabled = false;
                    radioButton_Residence.Enabled = false;
                    radioButton_Mobile.Enabled = false;
                    radioButton_Business.Checked = true;
                    // Business mode forces the business address type and disables the residence
                    // choice, so GetAddressXml writes AddressType 2.
                    radioButton_BussAddress.Checked = true;
                    radioButton_ResAdress.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }
	}
}
