namespace WindowsFirewallControl.Tests
{
    using System;
    using Enums;
    using Utils;
    using Xunit;

    public class StartTests
    {
        [Fact]
        public void SecondInstanceWithTheSameNameIsNotFirst()
        {
            // The Guid keeps the name unique, so no other run or setup instance holds it.
            string name = "wfc.installer.test." + Guid.NewGuid();

            Assert.True(new SingleInstanceManager().IsFirstInstance(name));
            // The first manager still holds the mutex, so a second open reports that it already
            // existed.
            Assert.False(new SingleInstanceManager().IsFirstInstance(name));
        }

        [Fact]
        public void SystemThatIsNotWindowsIsUnknown()
        {
            // First asserts that the runner isn't Windows NT.
            Assert.NotEqual(PlatformID.Win32NT, Environment.OSVersion.Platform);
            Assert.Equal(WindowsVersion.WindowsUnknown, Utils.Version.GetWindowsVersion());
        }
    }
}
