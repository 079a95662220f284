using System;
using System.Windows.Forms;

namespace FlipClock
{
    static class Program
    {
        // The clock display is not in this program, so every start opens the settings.
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new SettingsForm(Settings.Load()));
        }
    }
}
