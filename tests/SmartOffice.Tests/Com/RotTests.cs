/*
 * Checks that a session published in the Running Object Table by one process can be read from
 * another. StartHost writes a C# script to a temp file and runs it with csharp. The script creates
 * an SBDXOLink, registers it, sets a session, prints the registration result and then waits on
 * standard input. This process reads that session through SBDXOLinkHelper. A local HttpListener
 * captures the body that SendFile forwards, so the test can confirm that the host's login
 * credentials reach the server. Closing the host's input ends it normally and Kill ends it
 * abruptly. In both cases the session must no longer be found.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib;
using Xunit;

namespace SmartOffice.Tests.Com
{
    /// <summary>
    /// The session object crossing processes through the Running Object Table (stubs/com, set up by
    /// stubs/com/install.sh): a host process publishes 005's SBDXOLink as the sign-in does, and this
    /// process finds it through 023's SBDXOLinkHelper.
    /// </summary>
    [Collection("ROT")]
    public class RotTests
    {
        /// <summary>
        /// StartHost replaces URL before running the script; the closing Console.ReadLine keeps the
        /// host, and so its registration, alive until its input is closed.
        /// </summary>
        const string HostScript = @"
using Tortaza.SmartOffice.Client.SBDXOLink;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib.Cryptography;
var link = new SBDXOLink();
link.OnGetLoginCredentialEvent += key => new Encryption { EncryptionKey = key }.Encrypt(
    ""<login><url>URL</url><office>Main</office><user>jdoe</user><password>pw1</password></login>"");
bool registered = link.RegisterInRot(""YOUR-CREDENTIAL-KEY-GUID"");
link.SetSession(""<user><officeid>7</officeid><userid>3</userid><officename>Main Office</officename><roles>1,2</roles></user>"");
Console.WriteLine(registered);
Console.ReadLine();
";

        static Process StartHost(string url)
        {
            // A new Guid for each call keeps the scripts of successive hosts apart.
            string script = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".csx");
            File.WriteAllText(script, HostScript.Replace("URL", url));
            var host = Process.Start(new ProcessStartInfo("csharp",
                $"-r:\"{typeof(Tortaza.SmartOffice.Client.SBDXOLink.ISBDXOLink).Assembly.Location}\" -r:\"{typeof(SBDXOLinkHelper).Assembly.Location}\" \"{script}\"")
            { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true });
            // Blocks until the host prints the result of RegisterInRot, so the link is registered
            // before any helper call. On any other answer the host is killed first, so the failed
            // assertion does not leave it waiting on input.
            string registered = host.StandardOutput.ReadLine();
            if (registered != "True") host.Kill();
            Assert.Equal("True", registered);
            return host;
        }

        [Fact]
        public void SessionOfAnotherProcessIsReadAndGoneWhenItEnds()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            string url = $"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}/";
            probe.Stop();
            using (var server = new HttpListener())
            {
                server.Prefixes.Add(url);
                server.Start();
                // Serves exactly one request in the background and returns its body; the Wait with
                // a 10-second limit keeps the test from hanging if no request comes.
                Task<string> request = Task.Run(() =>
                {
                    HttpListenerContext context = server.GetContext();
                    string body = new StreamReader(context.Request.InputStream).ReadToEnd();
                    byte[] answer = Encoding.UTF8.GetBytes("<response/>");
                    context.Response.OutputStream.Write(answer, 0, answer.Length);
                    context.Response.Close();
                    return body;
                });
                using (Process host = StartHost(url))
                {
                    var helper = new SBDXOLinkHelper("Tests");
                    // Built from officeid 7 and userid 3 in the session XML the host sets.
                    Assert.Equal("User.7.3", helper.GetUserIDStr());
                    Assert.Equal("Main Office", helper.GetOfficeName());
                    // The session's roles are "1,2", so role 2 is found and role 5 is not.
                    Assert.True(helper.HasUserRole("2"));
                    Assert.False(helper.HasUserRole("5"));

                    string req = Path.GetTempFileName(), res = Path.GetTempFileName();
                    File.WriteAllText(req, "<request><header/><search/></request>");
                    helper.SendFile(req, res);
                    Assert.True(request.Wait(10000));
                    // The user and password come from the host's login event, so they show that
                    // the request went through the host's link.
                    Assert.Contains("<user>jdoe</user>", request.Result);
                    Assert.Contains("<password>pw1</password>", request.Result);

                    // Closing input lets the script's ReadLine return, so the host ends normally.
                    host.StandardInput.Close();
                    host.WaitForExit();
                }
                // A new helper after the host has exited finds no session and returns an empty
                // string.
                Assert.Equal(string.Empty, new SBDXOLinkHelper("Tests").GetUserIDStr());
            }
        }

        [Fact]
        public void SessionOfAKilledProcessIsNotFound()
        {
            // This host is killed before any request, so nothing is sent to this URL.
            using (Process host = StartHost("http://127.0.0.1:1/"))
            {
                host.Kill();
                host.WaitForExit();
            }
            Assert.Equal(string.Empty, new SBDXOLinkHelper("Tests").GetOfficeName());
            // and a new host registers again (StartHost checks RegisterInRot)
            using (Process host = StartHost("http://127.0.0.1:1/"))
            {
                host.StandardInput.Close();
                host.WaitForExit();
            }
        }
    }
}
