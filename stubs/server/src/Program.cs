// Stand-in for the SmartOffice server (its XML engine, DXO proxy and DXO adapter), which cannot be had.
// Start: mono out/SmartOfficeServer.exe <port> <data.xml>   (listens on http://127.0.0.1:<port>/, any path)
// Answers are computed from the request and the data file; changes are saved back to the data file.
//
// ===================================== REQUEST / RESPONSE FORMAT =====================================
// Every request is one XML document POSTed as the body (UTF-8, any path, any query such as ?AppName=).
// Each answer is HTTP 200, text/xml. The root element decides the kind:
//
// 1. XML-engine request (root <request>):
//      <request version="1.0">
//        <header><office>Main</office><user>jdoe</user><password>secret</password></header>
//        ...one or more operation elements, run in order...
//      </request>
//    Credentials: the header's office/user/password (the last non-empty of each, so a template may hold
//    <header/> or <header><KeepSession/></header>; 023 and 013 add the three elements themselves).
//    They must match a <User> record (UserName, Password, Office -> Office record's OfficeName; names
//    compared case-insensitively). A request with only a header is the session check / 013's EmptyRequest.
//    Operation elements (their names tell the requests apart; there is no request id on the wire):
//    <search [searchid=""] [pagesize="N"]>
//        <object><Contact id=""><LastName/><Phones><Phone><Number/></Phone></Phones><Office id=""><OfficeName/></Office></Contact></object>
//        <condition> terms </condition>           (optional; no condition = all records)
//    </search>
//        The element under <object> names the object; its children are the columns to return (shape kept, also for
//        a missing column: an asked nested column comes back with its empty sub-elements).
//        A column holding another record's id is followed when the asked column has children or an id
//        attribute (here Office -> <Office id="Office.1.1"><OfficeName>Main</OfficeName></Office>).
//        Terms: <expr prop="P" op="OP"><v>value</v>...</expr>, joined by <and/> or <or/> (and binds tighter;
//        two terms with nothing between = and), grouped by nested <condition>...</condition>.
//        P is a column name, "id", or a dotted path through sub-elements / referenced records
//        ("Office.OfficeName", "Phones.Phone.Number"). OP: eq ne lt le gt ge starts like(% and _) contains
//        in(any <v>, each may be a comma list "1,3,6") isnull notnull. An id on the object element
//        (<Letter id="Letter.1.3">) returns that record only. eq also matches an id "Obj.<office>.<n>" by its last part <n>.
//        Paging: with pagesize N the first answer holds N records and searchid="sN"; send the same request
//        again with searchid="sN" for the next page; more="true|false" tells whether pages remain.
//        Objects whose name contains "License" answer no records (no licence is granted).
//    <insert><Contact><FirstName>Ann</FirstName>...</Contact>...</insert>   new id Contact.<office>.<n>
//    <update><Contact id="Contact.1.2"><EMail>a@b.c</EMail></Contact></update>  replaces the given columns; new nested records (no id) join their collection
//    <delete><Contact id="Contact.1.2"/></delete>   or   <delete><object><Contact/></object><condition>..</condition></delete>
//    <transaction> insert/update/delete/search elements, or whole <request> elements (their header
//        ignored) </transaction>   all-or-nothing: on an error nothing of it is kept
//    <rma><search>..as above..</search><insert><Activity>..</Activity></insert></rma>   retrieve or make: the search's
//        answer; when it finds nothing, the insert is made and the search answered again (answer <rma><search ..>..</search></rma>)
//    <get><lookup id="19"/>...</get>                 lookups from data.xml
//    <mnemonic><object><Contact id="Contact.1.2"/><Policy id="Policy.1.2"/></object><codes><code name="PlanName"/></codes></mnemonic>
//        merge code values: a code is a column or dotted path of the policy (when given), else of the contact
//    <catalog><Contact/>...</catalog>                column list computed from the object's records
//    <mergecodes locale=""/>                         the merge code list of data.xml (<mergecodes><mergecode code name help type category header/>)
//    <method><GetConfiguration><key>devcpp.smartbridgedxo</key></GetConfiguration>
//            <GetLookupRelation><childLookupId>CLT0412CD</childLookupId><parentLookupValue>-1</parentLookupValue></GetLookupRelation>
//            <GetContactsForEmail UniqueID=""><UniqueID/><EmailAddresses>a@b.c,d@e.f</EmailAddresses></GetContactsForEmail>
//            <ProcessCorrTransData><TransactionID/><CorrTransactionID/><IsCleanupRequired/></ProcessCorrTransData>  (CorrTransaction Status 2)
//    </method>
//    Inserted elements may carry refid="R"; in the same request a later column "@R" becomes that record's id and
//    "@R.Column" that element's column (nested elements with a refid share their record's id).
//
//    Answer (same order and names as the operations; _status last):
//      <response version="1.0">
//        <search total="2" more="false" searchid=""><Contact id="Contact.1.1"><LastName>Doe</LastName>...</Contact>...</search>
//        <insert><Contact id="Contact.1.7"/></insert>      <update><Contact id="Contact.1.2"/></update>
//        <delete><Contact id="Contact.1.2"/></delete>      <transaction>...one answer element per operation...</transaction>
//        <get><lookup id="19"><value index="P">Prospect</value>...</lookup></get>   (unknown id: <lookup id="x"/>)
//        <mnemonic><code name="PlanName">Term 20</code><code name="Nope" error="Unknown merge code"/></mnemonic>
//        <catalog><Contact><prop name="LastName" search="true"/>...</Contact></catalog>
//        <method><GetConfiguration>ESCAPED TEXT</GetConfiguration><GetLookupRelation>ESCAPED TEXT</GetLookupRelation></method>
//        <_status>OK</_status>
//      </response>
//    GetConfiguration text = flat elements with dotted names, every config entry equal to or under the key,
//      e.g. "<devcpp.smartbridgedxo.login_timeout>120</devcpp.smartbridgedxo.login_timeout>".
//    GetLookupRelation text = "<relation id=..><parent index=..><value index=..>..</value></parent></relation>"
//      (all parents for parentLookupValue -1, else the parent with that index).
//    GetContactsForEmail answers elements, not text: <GetContactsForEmail UniqueID=".."><WebAddress><Address>a@b.c</Address>
//      <Contact id="Contact.1.2">...its columns...</Contact></WebAddress>...</GetContactsForEmail> (no Contact: no match).
//    Password columns are never returned. The response element always has an attribute (013 cuts the
//    "<response ...>...</response>" span out of adapter answers).
//
// 2. Errors: <response version="1.0"><error code="2002">Login failed</error></response> (for DXO requests
//    inside <dxoproxy-response>); nothing of a request that fails is kept.
//      2002 login failed (wrong office/user/password, wrong adapter credentials, unknown DXO user/site)
//      1000 request is not well-formed XML        1001 unknown request / operation / method element
//      1001 also: a request the stand-in cannot read (missing object, bad pagesize...)
//      1002 record not found (update/delete by id)
//
// 3. DXO requests (root <dxo-request>), sent to the DXO URL (proxy) or its "adapter" form; the HTTP
//    headers adpName/user/password must match an <adapter name user password/> of data.xml.
//    a. Proxy (023/013 DXO_TEMPLATE): <dxo-request><siteName/><DXOUserName/><siData/></dxo-request>;
//       the client puts the whole <request> into <siData>, the site name and "<site>_<office>_<user>"
//       into the others; the user is taken from DXOUserName (no password: the adapter is trusted).
//    b. Sign-in (013 SOUserAthentication, string.Format {0}=SO url {1}=office {2}=user {3}=password):
//       <dxo-request method="SOUserAthentication"><sourl>{0}</sourl><office>{1}</office><user>{2}</user><password>{3}</password></dxo-request>
//    c. Site details (013 GetSiteDetails, {0}=site name):
//       <dxo-request method="GetSiteDetails"><siteName>{0}</siteName></dxo-request>
//       answers <SOUrl>http://<host of this server>/</SOUrl> inside the response for a known <site name>.
//    DXO answer: <dxoproxy-response><!--Cost 0 ms--><response version="1.0">...as above...</response></dxoproxy-response>,
//    with a Set-Cookie JSESSIONID header.
//
// 4. The session id the clients keep is the record id of the user (User.<office>.<n>); the office id is
//    the last part of the Office record id. Request templates (.resx) are <SIRequest id="..."> elements
//    each holding one <request> (or <dxo-request>) as above.
//
// 5. data.xml: <data office="1"> with <site name/>, <adapter name user password/>, <config><entry name="dotted.name">
//    value</entry></config>, <lookups><lookup id>..</lookups>, <relations><relation id>..</relations> and
//    <records>: one element per record, named by its object (Office, User, Contact, Policy, Letter, Activity,
//    UserRole, ModuleACL...), with its id attribute; columns are child elements (nested ones allowed);
//    a column that points to another record holds that record's id as text (User/Office = Office.1.1).
// =====================================================================================================
using System;
using System.Threading;

namespace SmartOfficeServer
{
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length < 2 || !int.TryParse(args[0], out int port))
            {
                Console.Error.WriteLine("usage: SmartOfficeServer.exe <port> <data.xml>");
                return 1;
            }
            var server = new Server(args[1]);
            server.Start(port);
            Console.WriteLine("SmartOffice server stand-in on http://127.0.0.1:{0}/ with {1}", port, args[1]);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
