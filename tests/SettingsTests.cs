using System.Drawing;
using Microsoft.Win32;
using Xunit;

namespace FlipClock.Tests
{
    public class SettingsTests : RegistryTest
    {
        static void AssertSameFields(Settings expected, Settings actual)
        {
            foreach (var field in typeof(Settings).GetFields())
                Assert.Equal(field.GetValue(expected), field.GetValue(actual));
        }

        [Fact]
        public void SaveThenLoadGivesEveryValueBack()
        {
            var s = new Settings
            {
                Use24Hour = true, ShowSeconds = true, LeadingZero = true, ShowAmPm = false,
                Orientation = ClockOrientation.Portrait, ShowFlaps = false, CardPerDigit = true,
                Animate = false, SizePercent = 50, DimPercent = 40, AllDisplays = false,
                BackgroundColor = Color.FromArgb(1, 2, 3), CardColor = Color.FromArgb(4, 5, 6),
                DigitColor = Color.FromArgb(7, 8, 9), FontName = "Arial", FontBold = false,
            };
            // Only a value other than the default shows that it was saved.
            foreach (var field in typeof(Settings).GetFields())
                Assert.NotEqual(field.GetValue(new Settings()), field.GetValue(s));

            s.Save();
            AssertSameFields(s, Settings.Load());
        }

        [Fact]
        public void LoadFallsBackOnMissingOrBadValues()
        {
            AssertSameFields(new Settings(), Settings.Load());

            using (var key = Registry.CurrentUser.CreateSubKey(KeyPath))
            {
                key.SetValue("Orientation", 7, RegistryValueKind.DWord);
                key.SetValue("SizePercent", 5, RegistryValueKind.DWord);
                key.SetValue("DimPercent", 200, RegistryValueKind.DWord);
                key.SetValue("CardColor", "not a colour", RegistryValueKind.String);
                key.SetValue("ShowAmPm", "0", RegistryValueKind.String);
                key.SetValue("FontName", 3, RegistryValueKind.DWord);
            }
            var s = Settings.Load();
            Assert.Equal(ClockOrientation.Portrait, s.Orientation);
            Assert.Equal(30, s.SizePercent);
            Assert.Equal(90, s.DimPercent);
            Assert.Equal(new Settings().CardColor, s.CardColor);
            Assert.True(s.ShowAmPm);
            Assert.Equal(new Settings().FontName, s.FontName);
        }

        [Fact]
        public void DimmedScalesEachChannelAndIsOpaque()
        {
            var s = new Settings { DimPercent = 25 };
            Assert.Equal(Color.FromArgb(255, 150, 75, 3), s.Dimmed(Color.FromArgb(10, 200, 100, 4)));
        }
    }
}
