/*
 * Checks that the build output carries the bundled About text and the provider lists in the layout
 * they are read in. Each provider file must open with a header line that is not an address, and
 * every line after it must validate as an IPv4 address.
 */
using System;
using System.IO;
using System.Linq;
using FreeVPNIndicator.Models;
using Xunit;

namespace FreeVPNIndicator.Tests
{
    /// <summary>
    /// The bundled files that the main window and the About dialog read from the output folder.
    /// </summary>
    public class AssetsTests
    {
        [Fact]
        public void OutputFolder_HoldsAboutTextAndProviderLists()
        {
            string assets = Path.Combine(AppContext.BaseDirectory, "Assets");

            Assert.True(File.ReadLines(Path.Combine(assets, "About.txt")).Count() >= 2);

            string[] providerFiles = Directory.GetFiles(Path.Combine(assets, "VPN_Providers"));
            Assert.NotEmpty(providerFiles);
            foreach (string providerFile in providerFiles)
            {
                string[] lines = File.ReadAllLines(providerFile);
                // The header line names the list, so it must not pass as an address entry.
                Assert.False(IPModel.IsValidIP(lines[0]));
                Assert.True(lines.Length > 1);
                // Skip(1) leaves out the header, so every remaining line must be a valid address.
                Assert.All(lines.Skip(1), line => Assert.True(IPModel.IsValidIP(line)));
            }
        }
    }
}
