/*
 * Carries the endpoint URL, site name, DXO user name and adapter values that SendRequest puts into
 * the request and passes to HttpConnect.
 */
using System;

namespace Tortaza.SmartOffice.Client.SmartBridgeDXO
{
    class DXOInfo
    {
        public DXOInfo()
        {

        }

        /// <summary>
        /// Values are stored exactly as given, so a null argument stays null.
        /// </summary>
        public DXOInfo(String dxourl,String dxositename,String dxousername,String adpname,String adpuser,String adppwd)
        {
            DXO_URL=dxourl;
            DXO_SITENAME =dxositename;
            DXO_USERNAME=dxousername;
            ADP_NAME = adpname;
            ADP_USER = adpuser;
            ADP_PWD = adppwd;
        }
        public string DXO_URL { get; set; }
        public string DXO_SITENAME { get; set; }

        public string DXO_USERNAME { get; set; }

        public string ADP_NAME { get; set; }
        public string ADP_USER { get; set; }

        public string ADP_PWD { get; set; }
    }
}
