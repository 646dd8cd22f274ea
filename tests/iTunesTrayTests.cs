using System.Diagnostics;
using Xunit;

namespace iTunes.Tests
{
    public class iTunesTrayTests
    {
        [Fact]
        public void WithoutPlayerTheProgramEndsByItselfWithCodeZero()
        {
            var start = new ProcessStartInfo("mono", "\"" + typeof(iTunesTray).Assembly.Location + "\"") { UseShellExecute = false };
            start.EnvironmentVariables.Remove("PLAYER_TRACKS");
            using (Process program = Process.Start(start))
            {
                bool ended = program.WaitForExit(30000);
                if (!ended) program.Kill();
                Assert.True(ended);
                Assert.Equal(0, program.ExitCode);
            }
        }
    }
}
