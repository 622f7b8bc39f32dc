/*
 * Sends XML requests over HTTP to the server, which runs on a temporary copy of its data file.
 * Restart disposes the server and creates a new one on the same port and file, so a test can check
 * what survived. Post wraps each body in a request element whose header carries the office, user
 * and a password. The password parameter lets a test send a wrong one.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Xml.Linq;
using Xunit;

namespace SmartOffice.Tests.Server
{
    /// <summary>The server stand-in (stubs/server) over HTTP, on a copy of its data file.</summary>
    public class ServerTests : IDisposable
    {
        /// <summary>
        /// {0} is filled by string.Format in Post with the password.
        /// </summary>
        const string Header = "<header><office>Main</office><user>jdoe</user><password>{0}</password></header>";
        readonly string _data = Path.GetTempFileName();
        readonly int _port;
        /// <summary>
        /// Not readonly because Restart replaces it; the null-conditional dispose covers the first
        /// start from the constructor.
        /// </summary>
        SmartOfficeServer.Server _server;

        public ServerTests()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "stubs", "server", "data.xml"))) dir = Path.GetDirectoryName(dir);
            File.Copy(Path.Combine(dir, "stubs", "server", "data.xml"), _data, true);
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            _port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Restart();
        }

        void Restart()
        {
            _server?.Dispose();
            _server = new SmartOfficeServer.Server(_data);
            _server.Start(_port);
        }

        XElement Post(string body, string password = "Passw0rd!")
        {
            using (var client = new WebClient())
                return XElement.Parse(client.UploadString("http://127.0.0.1:" + _port + "/xmlengine?AppName=Tests",
                    "<request version=\"1.0\">" + string.Format(Header, password) + body + "</request>"));
        }

        public void Dispose() { _server.Dispose(); File.Delete(_data); }

        [Fact]
        public void SearchFindsInsertedRecordAfterRestart()
        {
            // The insert's response carries the id given to the new Contact, which is used to pick
            // it out of the search.
            string id = Post("<insert><Contact><LastName>Zed</LastName><EMail>zed@example.com</EMail></Contact></insert>")
                .Element("insert").Element("Contact").Attribute("id").Value;
            Restart();
            // The condition is LastName starting with "z" or a phone number equal to 0142. A total
            // of 2 counts the inserted record together with one record from the data file.
            XElement search = Post("<search><object><Contact id=\"\"><EMail/></Contact></object><condition>" +
                "<expr prop=\"LastName\" op=\"starts\"><v>z</v></expr><or/><expr prop=\"Phones.Phone.Number\" op=\"eq\"><v>0142</v></expr></condition></search>")
                .Element("search");
            Assert.Equal("2", search.Attribute("total").Value);
            Assert.Equal("zed@example.com", search.Elements("Contact").Single(c => c.Attribute("id").Value == id).Element("EMail").Value);
        }

        [Fact]
        public void WrongPasswordUnknownRequestAndFailedTransactionGiveErrors()
        {
            Assert.Equal("2002", Post("", "wrong").Element("error").Attribute("code").Value);
            Assert.Equal("1001", Post("<frobnicate/>").Element("error").Attribute("code").Value);
            // The transaction updates Contact 1 and then deletes a contact that does not exist, so
            // it must fail as a whole.
            Assert.Equal("1002", Post("<transaction><update><Contact id=\"Contact.1.1\"><EMail>x</EMail></Contact></update>" +
                "<delete><Contact id=\"Contact.1.99\"/></delete></transaction>").Element("error").Attribute("code").Value);
            // Contact 1 still has its original e-mail, so the failed transaction left its update
            // unapplied.
            Assert.Equal("john.doe@example.com", Post("<search><object><Contact id=\"\"><EMail/></Contact></object>" +
                "<condition><expr prop=\"id\" op=\"eq\"><v>1</v></expr></condition></search>").Descendants("EMail").Single().Value);
        }
    }
}
