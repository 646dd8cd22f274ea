using System;
using System.Windows.Forms;

namespace iTunes
{
    /// <summary>
    /// This form provides playback controls for iTunes on Windows
    /// </summary>
    public class iTunesTray : System.Windows.Forms.Form
    {
        /// <summary>
        /// Private member to store a reference to iTunes
        /// </summary>
        private iTunesLib.iTunesApp m_iTunes;

        /// <summary>
        /// Construct the initial form and application state
        /// </summary>
        public iTunesTray()
        {
            InitializeComponent();

            try
            {
                // Creating the class starts the player, or attaches to it if it is already
                // running; a COMException means it could not be reached.
                m_iTunes = new iTunesLib.iTunesAppClass();
            }
            catch (System.Runtime.InteropServices.COMException)
            {
                Application.Exit();
            }

            // Positioning happens before Show so the form's first placement is already the
            // bottom-right corner.
            SetPosition();
            // Showing and then hiding creates the window and its handle while leaving the form
            // invisible.
            Show();
            Hide();
        }

        /// <summary>
        /// Initialize the Form by setting various properties
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
        }

        /// <summary>
        /// Set the position of the Form on the screen by using the working area
        /// which excludes any non rectangular areas of the screen 
        /// </summary>
        private void SetPosition()
        {
            int screen_width = Screen.PrimaryScreen.WorkingArea.Width;
            int screen_height = Screen.PrimaryScreen.WorkingArea.Height;
            // With a 1920x1040 working area and a 300x200 form, the location is (1620, 840), so
            // the form's edges meet the right and bottom of the working area.
            int start_width = screen_width - this.Width;
            int start_height = screen_height - this.Height;

            this.SetDesktopLocation(start_width, start_height);
        }

        /// <summary>
        /// Handle the Click event for Exiting the Application
        /// </summary>
        /// <param name="sender">Object sending the event</param>
        /// <param name="e">Arguments to the Click event</param>
        private void m_ExitMenuItem_Click(object sender, System.EventArgs e)
        {
            // The form is disposed before the loop is told to exit, so its window is released
            // first.
            this.Dispose();
            Application.Exit();
        }

        /// <summary>
        /// Handle the Click event for Play
        /// </summary>
        /// <param name="sender">Object sending the event</param>
        /// <param name="e">Arguments to the Click event</param>
        private void m_PlayMenuItem_Click(object sender, System.EventArgs e)
        {
            try
            {
                // A COMException from the player is swallowed so a click never raises an error;
                // the other handlers do the same.
                m_iTunes.Play();
            }
            catch (System.Runtime.InteropServices.COMException)
            {
            }
        }

        /// <summary>
        /// Handle the Click event for Pause
        /// </summary>
        /// <param name="sender">Object sending the event</param>
        /// <param name="e">Arguments to the Click event</param>
        private void m_PauseMenuItem_Click(object sender, System.EventArgs e)
        {
            try
            {
                m_iTunes.Pause();
            }
            catch (System.Runtime.InteropServices.COMException)
            {
            }
        }

        /// <summary>
        /// Handle the Click event for Stop
        /// </summary>
        /// <param name="sender">Object sending the event</param>
        /// <param name="e">Arguments to the Click event</param>
        private void m_StopMenuItem_Click(object sender, System.EventArgs e)
        {
            try
            {
                m_iTunes.Stop();
            }
            catch (System.Runtime.InteropServices.COMException)
            {
            }
        }

        /// <summary>
        /// Handle the Click event for Next Track
        /// </summary>
        /// <param name="sender">Object sending the event</param>
        /// <param name="e">Arguments to the Click event</param>
        private void m_NextMenuItem_Click(object sender, System.EventArgs e)
        {
            try
            {
                m_iTunes.NextTrack();
            }
            catch (System.Runtime.InteropServices.COMException)
            {
            }
        }

        /// <summary>
        /// Handle the Click event for Previous Track
        /// </summary>
        /// <param name="sender">Object sending the event</param>
        /// <param name="e">Arguments to the Click event</param>
        private void m_PreviousMenuItem_Click(object sender, System.EventArgs e)
        {
            try
            {
                m_iTunes.PreviousTrack();
            }
            catch (System.Runtime.InteropServices.COMException)
            {
            }
        }

        /// <summary>
        /// Standard main method for executing a Win 32 Forms based application
        /// </summary>
        [STAThread]
        static void Main()
        {
            // The constructor creates the COM object, so it runs on the single-threaded apartment
            // set by STAThread on Main.
            iTunesTray it = new iTunesTray();
            // The message loop runs with no main form, so hiding or closing the form does not end
            // it; only Application.Exit stops it.
            Application.Run();
        }
    }
}
