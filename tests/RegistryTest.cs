using System;
using Microsoft.Win32;
using Xunit;

// Every test shares the one settings key, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FlipClock.Tests
{
    // Clears the settings key before and after each test.
    public abstract class RegistryTest : IDisposable
    {
        protected const string KeyPath = @"Software\Minovio Design\Flip Clock Screensaver";

        protected RegistryTest() { Dispose(); }

        public void Dispose()
        {
            Registry.CurrentUser.DeleteSubKeyTree(KeyPath, false);
        }
    }
}
