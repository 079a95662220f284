using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace FlipClock.Tests
{
    public class SettingsFormTests : RegistryTest
    {
        // Flips the first switch (24-hour clock) and sets the first number
        // (size), then presses the button that the form names.
        static void Edit(bool ok)
        {
            using (var form = new SettingsForm(Settings.Load()))
            {
                form.Show();
                var controls = form.Controls[0].Controls;
                controls.OfType<ToggleSwitch>().First().Checked = true;
                controls.OfType<NumericUpDown>().First().Value = 50;
                ((Button)(ok ? form.AcceptButton : form.CancelButton)).PerformClick();
                Assert.False(form.Visible);
            }
        }

        [Fact]
        public void OkSavesTheEdits()
        {
            Edit(true);
            var s = Settings.Load();
            Assert.True(s.Use24Hour);
            Assert.Equal(50, s.SizePercent);
        }

        [Fact]
        public void CancelSavesNothing()
        {
            Edit(false);
            Assert.Null(Microsoft.Win32.Registry.CurrentUser.OpenSubKey(KeyPath));
        }
    }
}
