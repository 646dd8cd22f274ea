/*
 * Tests for the tray form that reach its private icon and menu items by reflection and check the
 * lines the player prints. Each test gets a new tray, built after PLAYER_TRACKS names two tracks
 * and console output goes to a buffer; Dispose disposes the tray and restores the console. One
 * test instead runs the program as its own process with no player.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace iTunes.Tests
{
    public class iTunesTrayTests : IDisposable
    {
        private readonly TextWriter m_Console = Console.Out;
        private readonly StringWriter m_Output = new StringWriter();
        private readonly iTunesTray m_Tray;

        public iTunesTrayTests()
        {
            // This must come before the tray is built, because creating the player reads the
            // variable and throws a COMException when it is empty.
            Environment.SetEnvironmentVariable("PLAYER_TRACKS", "One;Two");
            Console.SetOut(m_Output);
            m_Tray = new iTunesTray();
        }

        public void Dispose()
        {
            m_Tray.Dispose();
            Console.SetOut(m_Console);
        }

        private T Field<T>(string name)
        {
            // If no private instance field has this name, GetField returns null and the call fails
            // with a NullReferenceException.
            return (T)typeof(iTunesTray).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(m_Tray);
        }

        [Fact]
        public void WithoutPlayerTheProgramEndsByItselfWithCodeZero()
        {
            // The path is quoted so that spaces in it stay inside one argument.
            var start = new ProcessStartInfo("mono", "\"" + typeof(iTunesTray).Assembly.Location + "\"") { UseShellExecute = false };
            start.EnvironmentVariables.Remove("PLAYER_TRACKS");
            using (Process program = Process.Start(start))
            {
                bool ended = program.WaitForExit(30000);
                // The program is killed after 30 seconds so that a hung process does not outlive
                // the test.
                if (!ended) program.Kill();
                Assert.True(ended);
                Assert.Equal(0, program.ExitCode);
            }
        }

        [Fact]
        public void StartHidesTheFormInTheCornerAndShowsTheIconWithItsMenu()
        {
            Rectangle area = Screen.PrimaryScreen.WorkingArea;
            Assert.False(m_Tray.Visible);
            Assert.Equal(new Point(area.Width - m_Tray.Width, area.Height - m_Tray.Height), m_Tray.Location);
            NotifyIcon icon = Field<NotifyIcon>("m_NotifyIcon");
            Assert.True(icon.Visible);
            Assert.Equal(new[] { "Play", "Pause", "Stop", "Next Track", "Previous Track", "Exit" },
                icon.ContextMenu.MenuItems.Cast<MenuItem>().Select(item => item.Text));
        }

        [Theory]
        [InlineData("Play", "playing: One (1 of 2)")]
        [InlineData("Play Pause", "playing: One (1 of 2)|paused: One (1 of 2)")]
        [InlineData("Play Stop", "playing: One (1 of 2)|stopped: One (1 of 2)")]
        [InlineData("Next", "stopped: Two (2 of 2)")]
        [InlineData("Next Previous", "stopped: Two (2 of 2)|stopped: One (1 of 2)")]
        [InlineData("Next Next Previous", "stopped: Two (2 of 2)|stopped: One (1 of 2)")]
        public void EachClickGivesThePlayersLineAndARefusedOneChangesNothing(string clicks, string lines)
        {
            foreach (string click in clicks.Split(' '))
            {
                // A click word such as "Next" selects the field m_NextMenuItem.
                Field<MenuItem>("m_" + click + "MenuItem").PerformClick();
            }
            // The player ends every line with a newline, so the expected text gets one after each
            // line.
            Assert.Equal(lines.Replace("|", Environment.NewLine) + Environment.NewLine, m_Output.ToString());
        }

        [Fact]
        public void ExitDisposesTheFormAndTheIcon()
        {
            bool iconDisposed = false;
            Field<NotifyIcon>("m_NotifyIcon").Disposed += delegate { iconDisposed = true; };
            Field<MenuItem>("m_ExitMenuItem").PerformClick();
            Assert.True(m_Tray.IsDisposed);
            Assert.True(iconDisposed);
        }
    }
}
