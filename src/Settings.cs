/*
 * Holds the screensaver's display options as public fields with defaults, and stores them under a
 * per-user registry key. Load starts from a fresh instance and overwrites only values that are
 * present and of the right type, so anything missing or unreadable keeps its default. Numbers are
 * clamped to their ranges on the way in. Save writes every field back: booleans as DWORD 0 or 1,
 * numbers as DWORDs, colours as HTML strings. Clone copies the options, and Dimmed darkens a
 * colour by DimPercent.
 */
using System;
using System.Drawing;
using Microsoft.Win32;

namespace FlipClock
{
    // User settings, persisted in the registry under HKCU.
    internal class Settings
    {
        private const string KeyPath = @"Software\Minovio Design\Flip Clock Screensaver";

        public bool Use24Hour = false;
        public bool ShowSeconds;
        public bool LeadingZero = false;
        public bool ShowAmPm = true;
        public ClockOrientation Orientation;
        public bool ShowFlaps = true;
        public bool CardPerDigit = false;
        public bool Animate = true;
        /// <summary>
        /// The range is enforced only by Load's clamping; assigning the field or calling Save does
        /// not check it.
        /// </summary>
        public int SizePercent = 90;        // 30..100
        public int DimPercent = 0;          // 0..90
        public bool AllDisplays = true;
        public Color BackgroundColor = Color.Black;
        public Color CardColor = Color.FromArgb(28, 28, 28);
        public Color DigitColor = Color.FromArgb(217, 217, 217);
        public string FontName = "Bahnschrift Condensed";
        public bool FontBold = true;

        public Settings Clone()
        {
            // Every field is a value type or an immutable string, so this shallow copy can be
            // changed without affecting the original.
            return (Settings)MemberwiseClone();
        }

        // Colour after applying the dimming.
        public Color Dimmed(Color c)
        {
            // Example: DimPercent 25 gives k = 0.75, and a channel of 217 becomes 162.75, rounded
            // to 163. The result is always opaque, whatever the input's alpha.
            var k = 1.0 - DimPercent / 100.0;
            return Color.FromArgb(255,
                (int)Math.Round(c.R * k),
                (int)Math.Round(c.G * k),
                (int)Math.Round(c.B * k));
        }

        // ---------- load / save ----------

        public static Settings Load()
        {
            var s = new Settings();
            try
            {
                using (var key = Registry.CurrentUser.OpenSubKey(KeyPath))
                {
                    // A missing key is not an error; the caller gets all defaults.
                    if (key == null) return s;

                    s.Use24Hour = GetBool(key, "Use24Hour", s.Use24Hour);
                    s.ShowSeconds = GetBool(key, "ShowSeconds", s.ShowSeconds);
                    s.LeadingZero = GetBool(key, "LeadingZero", s.LeadingZero);
                    s.ShowAmPm = GetBool(key, "ShowAmPm", s.ShowAmPm);
                    // A stored number outside the enum's first-to-last range is pulled to the
                    // nearest bound rather than rejected.
                    s.Orientation = (ClockOrientation)Clamp(GetInt(key, "Orientation", (int)s.Orientation), (int)ClockOrientation.Automatic, (int)ClockOrientation.Portrait);
                    s.ShowFlaps = GetBool(key, "ShowFlaps", s.ShowFlaps);
                    s.CardPerDigit = GetBool(key, "CardPerDigit", s.CardPerDigit);
                    s.Animate = GetBool(key, "Animate", s.Animate);
                    s.SizePercent = Clamp(GetInt(key, "SizePercent", s.SizePercent), 30, 100);
                    s.DimPercent = Clamp(GetInt(key, "DimPercent", s.DimPercent), 0, 90);
                    s.AllDisplays = GetBool(key, "AllDisplays", s.AllDisplays);
                    s.BackgroundColor = GetColor(key, "BackgroundColor", s.BackgroundColor);
                    s.CardColor = GetColor(key, "CardColor", s.CardColor);
                    s.DigitColor = GetColor(key, "DigitColor", s.DigitColor);
                    // Only a string value is taken, and an empty string is accepted as is, which
                    // is what Save writes for a null name.
                    s.FontName = key.GetValue("FontName") as string ?? s.FontName;
                    s.FontBold = GetBool(key, "FontBold", s.FontBold);
                }
            }
            catch (Exception) { }
            // A failure partway through is swallowed. Fields read before it keep their loaded
            // values, and the rest keep their defaults.
            return s;
        }

        public void Save()
        {
            // CreateSubKey opens the key or creates it. Unlike Load, errors here are not caught
            // and reach the caller.
            using (var key = Registry.CurrentUser.CreateSubKey(KeyPath))
            {
                SetBool(key, "Use24Hour", Use24Hour);
                SetBool(key, "ShowSeconds", ShowSeconds);
                SetBool(key, "LeadingZero", LeadingZero);
                SetBool(key, "ShowAmPm", ShowAmPm);
                key.SetValue("Orientation", (int)Orientation, RegistryValueKind.DWord);
                SetBool(key, "ShowFlaps", ShowFlaps);
                SetBool(key, "CardPerDigit", CardPerDigit);
                SetBool(key, "Animate", Animate);
                key.SetValue("SizePercent", SizePercent, RegistryValueKind.DWord);
                key.SetValue("DimPercent", DimPercent, RegistryValueKind.DWord);
                SetBool(key, "AllDisplays", AllDisplays);
                // The strings written here are read back by GetColor through
                // ColorTranslator.FromHtml.
                key.SetValue("BackgroundColor", ColorTranslator.ToHtml(BackgroundColor), RegistryValueKind.String);
                key.SetValue("CardColor", ColorTranslator.ToHtml(CardColor), RegistryValueKind.String);
                key.SetValue("DigitColor", ColorTranslator.ToHtml(DigitColor), RegistryValueKind.String);
                key.SetValue("FontName", FontName ?? "", RegistryValueKind.String);
                SetBool(key, "FontBold", FontBold);
            }
        }

        // ---------- helpers ----------

        private static int Clamp(int v, int min, int max) { return v < min ? min : (v > max ? max : v); }

        private static int GetInt(RegistryKey key, string name, int def)
        {
            var val = key.GetValue(name);
            // Only a boxed int, as a DWORD reads back, is accepted. Other kinds, such as a QWORD
            // or a string, fall back to the default.
            return val is int ? (int)val : def;
        }

        private static bool GetBool(RegistryKey key, string name, bool def)
        {
            // Any non-zero stored number counts as true, not just 1.
            return GetInt(key, name, def ? 1 : 0) != 0;
        }

        private static void SetBool(RegistryKey key, string name, bool value)
        {
            key.SetValue(name, value ? 1 : 0, RegistryValueKind.DWord);
        }

        private static Color GetColor(RegistryKey key, string name, Color def)
        {
            var s = key.GetValue(name) as string;
            // An absent, non-string or empty value yields the default without parsing.
            if (string.IsNullOrEmpty(s)) return def;
            try
            {
                var c = ColorTranslator.FromHtml(s);
                // Alpha is forced to 255, so "#1C1C1C" reads back as the opaque colour (255, 28,
                // 28, 28).
                return Color.FromArgb(255, c.R, c.G, c.B);
            }
            catch (Exception) { return def; }
        }
    }
}
