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
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.NotifyIcon m_NotifyIcon;
        private System.Windows.Forms.ContextMenu m_ContextMenu;
        private System.Windows.Forms.MenuItem m_PlayMenuItem;
        private System.Windows.Forms.MenuItem m_PauseMenuItem;
        private System.Windows.Forms.MenuItem m_StopMenuItem;
        private System.Windows.Forms.MenuItem m_NextMenuItem;
        private System.Windows.Forms.MenuItem m_PreviousMenuItem;
        private System.Windows.Forms.MenuItem m_ExitMenuItem;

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
            this.components = new System.ComponentModel.Container();
            this.m_NotifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.m_ContextMenu = new System.Windows.Forms.ContextMenu();
            this.m_PlayMenuItem = new System.Windows.Forms.MenuItem();
            this.m_PauseMenuItem = new System.Windows.Forms.MenuItem();
            this.m_StopMenuItem = new System.Windows.Forms.MenuItem();
            this.m_NextMenuItem = new System.Windows.Forms.MenuItem();
            this.m_PreviousMenuItem = new System.Windows.Forms.MenuItem();
            this.m_ExitMenuItem = new System.Windows.Forms.MenuItem();
            this.SuspendLayout();
            // 
            // m_NotifyIcon
            // 
            // Under Mono the NotifyIcon constructor does not add the icon to the container
            this.components.Add(this.m_NotifyIcon);
            this.m_NotifyIcon.ContextMenu = this.m_ContextMenu;
            this.m_NotifyIcon.Icon = this.Icon;
            this.m_NotifyIcon.Visible = true;
            // 
            // m_ContextMenu
            // 
            this.m_ContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.m_PlayMenuItem,
            this.m_PauseMenuItem,
            this.m_StopMenuItem,
            this.m_NextMenuItem,
            this.m_PreviousMenuItem,
            this.m_ExitMenuItem});
            // 
            // m_PlayMenuItem
            // 
            this.m_PlayMenuItem.Text = "Play";
            this.m_PlayMenuItem.Click += new System.EventHandler(this.m_PlayMenuItem_Click);
            // 
            // m_PauseMenuItem
            // 
            this.m_PauseMenuItem.Text = "Pause";
            this.m_PauseMenuItem.Click += new System.EventHandler(this.m_PauseMenuItem_Click);
            // 
            // m_StopMenuItem
            // 
            this.m_StopMenuItem.Text = "Stop";
            this.m_StopMenuItem.Click += new System.EventHandler(this.m_StopMenuItem_Click);
            // 
            // m_NextMenuItem
            // 
            this.m_NextMenuItem.Text = "Next Track";
            this.m_NextMenuItem.Click += new System.EventHandler(this.m_NextMenuItem_Click);
            // 
            // m_PreviousMenuItem
            // 
            this.m_PreviousMenuItem.Text = "Previous Track";
            this.m_PreviousMenuItem.Click += new System.EventHandler(this.m_PreviousMenuItem_Click);
            // 
            // m_ExitMenuItem
            // 
            this.m_ExitMenuItem.Text = "Exit";
            this.m_ExitMenuItem.Click += new System.EventHandler(this.m_ExitMenuItem_Click);
            // 
            // iTunesTray
            // 
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Clean up any resources being used, the tray icon among them
        /// </summary>
        /// <param name="disposing">Whether managed resources are disposed</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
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
            // it; only Application.Exit stops it. It runs only when the player was reached, since
            // the constructor's Application.Exit, asked for before the loop starts, is lost.
            if (it.m_iTunes != null) Application.Run();
            // Disposing the form removes its tray icon, also when no player was reached.
            it.Dispose();
        }
    }
}
