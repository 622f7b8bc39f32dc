/*
 * Tests SBDXOLink's session queries and login-credential gate. SetSession parses a userdetail XML,
 * and the getters and role and licence checks answer from it until SetSession is called again. The
 * credential test registers an init vector and expects the credential event to be used only for
 * that vector. Both tests dispose the link and run in the ROT collection.
 */
using Xunit;
using Link = Tortaza.SmartOffice.Client.SBDXOLink;

namespace SmartOffice.Tests.DXOLink
{
    [Collection("ROT")]
    public class SBDXOLinkTests
    {
        [Fact]
        public void SessionQueriesAnswerFromTheUserDetail()
        {
            using (var link = new Link.SBDXOLink())
            {
                // A new link has no session.
                Assert.False(link.CheckSession());
                link.SetSession("<userdetail><sourl>http://127.0.0.1:8080/</sourl><sitename>S1</sitename><officeid>1</officeid>"
                    + "<officeidstr>Office.1.1</officeidstr><officename>Main</officename><userid>1</userid><useridstr>User.1.1</useridstr>"
                    + "<username>jdoe</username><roles>1,7</roles><licenses>SOAG0</licenses></userdetail>");

                Assert.True(link.CheckSession());
                Assert.Equal("User.1.1", link.GetUserIDStr());
                Assert.Equal("Main", link.GetOfficeName());
                Assert.Equal("S1", link.GetSiteName());
                // The roles list is "1,7", so "7" matches and "2" does not.
                Assert.True(link.HasUserRole("7"));
                Assert.False(link.HasUserRole("2"));
                Assert.True(link.HasUserLicense("SOAG0"));

                // A userdetail holding only officeid replaces the earlier session and leaves
                // CheckSession false.
                link.SetSession("<userdetail><officeid>1</officeid></userdetail>");
                Assert.False(link.CheckSession());
            }
        }

        [Fact]
        public void LoginCredentialOnlyForTheRegisteredInitVector()
        {
            using (var link = new Link.SBDXOLink())
            {
                // The handler receives the key and builds the credential from it, so the asserts
                // can see which key came through.
                link.OnGetLoginCredentialEvent += key => "credential for " + key;
                link.RegisterInRot("INIT-VECTOR-1");

                Assert.Equal("credential for K1", link.GetLoginCredential("INIT-VECTOR-1", "K1"));
                // Any vector other than the registered one, the empty string included, returns an
                // empty string instead of calling the handler.
                Assert.Equal(string.Empty, link.GetLoginCredential("INIT-VECTOR-2", "K1"));
                Assert.Equal(string.Empty, link.GetLoginCredential(string.Empty, "K1"));
            }
        }
    }
}
