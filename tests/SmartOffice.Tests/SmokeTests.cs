using Xunit;
namespace SmartOffice.Tests { public class SmokeTests { [Fact] public void Runs() { Assert.True(true); } } }
