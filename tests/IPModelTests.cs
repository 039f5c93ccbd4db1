/*
 * Tests address validation on edge and malformed inputs. It also shows how a trimmed address and
 * its first three octets let two models be compared at exact, class C and class B level.
 */
using FreeVPNIndicator.Models;
using Xunit;

namespace FreeVPNIndicator.Tests
{
    /// <summary>
    /// The rules by which the main window reads addresses and compares them in each match mode.
    /// </summary>
    public class IPModelTests
    {
        [Fact]
        public void IsValidIP_TakesFourOctetsUpTo255_WithWhitespaceAround()
        {
            Assert.True(IPModel.IsValidIP("192.0.2.10"));
            Assert.True(IPModel.IsValidIP("0.0.0.0"));
            Assert.True(IPModel.IsValidIP("255.255.255.255"));
            // A trailing '\r' from a Windows line ending still passes, because the line is trimmed
            // before it is split.
            Assert.True(IPModel.IsValidIP("203.0.113.5\r"));
            Assert.True(IPModel.IsValidIP("  198.51.100.7 "));

            Assert.False(IPModel.IsValidIP("Example VPN"));
            Assert.False(IPModel.IsValidIP(""));
            Assert.False(IPModel.IsValidIP("10.0.0"));
            Assert.False(IPModel.IsValidIP("10.0.0.0.1"));
            Assert.False(IPModel.IsValidIP("10.0.0.256"));
            Assert.False(IPModel.IsValidIP("10..0.1"));
            Assert.False(IPModel.IsValidIP("a.b.c.d"));
            // The minus sign fails the ASCII-digit check, so the octet is never parsed.
            Assert.False(IPModel.IsValidIP("-1.0.0.1"));
        }

        [Fact]
        public void Members_DecideExactClassCAndClassBMatches()
        {
            IPModel listed = new IPModel("203.0.113.5", "Example Shield VPN");
            IPModel pasted = new IPModel("203.0.113.5\r", "Input");
            IPModel sameClassC = new IPModel("203.0.113.77", "ips.txt");
            IPModel sameClassB = new IPModel("203.0.7.7", "ips.txt");

            // The constructor trims the '\r', so the pasted address equals the listed one exactly.
            Assert.Equal(listed.IP, pasted.IP);
            Assert.Equal("Input", pasted.Provider);

            Assert.NotEqual(listed.IP, sameClassC.IP);
            Assert.Equal((listed.FirstOctet, listed.SecondOctet, listed.ThirdOctet), (sameClassC.FirstOctet, sameClassC.SecondOctet, sameClassC.ThirdOctet));

            Assert.Equal((listed.FirstOctet, listed.SecondOctet), (sameClassB.FirstOctet, sameClassB.SecondOctet));
            Assert.NotEqual(listed.ThirdOctet, sameClassB.ThirdOctet);
        }
    }
}
