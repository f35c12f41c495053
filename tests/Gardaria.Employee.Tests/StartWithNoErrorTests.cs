using System.Threading.Tasks;
using Xunit;

namespace Gardaria.Employee.Tests
{
    public partial class StartAndSignInTests
    {
        /// <summary>
        /// A start as the launcher makes it asks the back end for nothing before sign-in: were
        /// the app told a push was tapped, it would poll the messages of nobody, log the refusal
        /// and cover the login screen with its "password changed" popup.
        /// </summary>
        [Fact]
        public async Task ACrewMember_StartsAndSignsIn_AndTheProgramLogsNoError()
        {
            var run = await RunProgramAsync("--email", CrewEmail);

            Assert.DoesNotContain("[Error]", run);
        }
    }
}
