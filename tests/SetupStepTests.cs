/*
 * Tests the setup steps against the shared DataFactory objects and a mocked IProxy.
 */
namespace WindowsFirewallControl.Tests
{
    using System.Collections.Generic;
    using System.Linq;
    using Common;
    using Data;
    using Factory;
    using Moq;
    using Proxy;
    using Utils;
    using Xunit;

    public class SetupStepTests
    {
        [Fact]
        public void EveryRecommendedRuleReachesTheService()
        {
            var rules = new List<RuleData>();
            var proxy = new Mock<IProxy>();
            // The mock records each rule passed to CreateRule and answers false. The test expects
            // all 17 rules to be sent even so.
            proxy.Setup(p => p.CreateRule(It.IsAny<RuleData>())).Callback<RuleData>(rules.Add).Returns(false);

            new DefaultRules().CreateRecommendedRules(proxy.Object, @"C:\Program Files\wfc\wfc.exe");

            Assert.Equal(17, rules.Count);
            // The updater rule must carry the main path that was passed in.
            Assert.Equal(@"C:\Program Files\wfc\wfc.exe", rules.Single(r => r.Name == "WFC - Windows Firewall Control Updater").Program);
        }

        [Fact]
        public void ProxyFailureIsAnErrorInTheSharedProgress()
        {
            var step = new SetupInstall();
            // The client is never subscribed, so the export is expected to fail and report through
            // this step.
            var proxyClient = new ProxyClient { SetupBase = step };

            Assert.False(proxyClient.ExportCompletePolicy(new FileData()));

            Assert.True(step.HasErrors);
            // The data is shared across tests, so these checks use Contains rather than exact
            // counts.
            Assert.Contains(DataFactory.Get.DataProgress.Messages, m => m.Contains("Could not back-up current firewall rules!"));
            Assert.Contains(DataFactory.Get.DataCompleted.Errors, m => m.Contains("Could not back-up current firewall rules!"));
        }

        [Fact]
        public void PercentageMovesTheSharedProgress()
        {
            var step = new SetupUpdate();

            // A non-negative percentage sets the bar and stores the text without marking an error.
            step.ReportProgress(42, "Copying files...");

            Assert.False(step.HasErrors);
            Assert.Equal(42, DataFactory.Get.DataProgress.Percentage);
            Assert.Contains("Copying files...", DataFactory.Get.DataProgress.Messages);
        }
    }
}
