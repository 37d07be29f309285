using Xunit;

namespace DorvoRix.Tests
{
    public class LogInTests
    {
        [Fact]
        public void MemberLogsInWithTheOneTimeCodeAndHomeWelcomesThem()
        {
            using (var app = new AppSession())
                app.LogIn("thabo.mokoena@example.co.za", "Thabo");
        }
    }
}
