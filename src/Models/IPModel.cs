using System.Linq;

namespace FreeVPNIndicator.Models
{
    /// <summary>
    /// An IPv4 address with the name it is listed under: the provider's name for a bundled list,
    /// or the file name or "Input" for an uploaded address.
    /// </summary>
    public class IPModel
    {
        public string IP { get; }
        public string Provider { get; }
        public int FirstOctet { get; }
        public int SecondOctet { get; }
        public int ThirdOctet { get; }

        /// <summary>
        /// The address is kept without the whitespace around it, so a pasted line's trailing '\r'
        /// does not stop an exact match.
        /// </summary>
        public IPModel(string ip, string provider)
        {
            IP = ip.Trim();
            Provider = provider;

            string[] octets = IP.Split('.');
            FirstOctet = int.Parse(octets[0]);
            SecondOctet = int.Parse(octets[1]);
            ThirdOctet = int.Parse(octets[2]);
        }

        /// <summary>
        /// True for four dot-separated numbers from 0 to 255, whitespace around the line allowed.
        /// </summary>
        public static bool IsValidIP(string line)
        {
            string[] octets = line.Trim().Split('.');
            if (octets.Length != 4)
            {
                return false;
            }

            foreach (string octet in octets)
            {
                if (octet.Length == 0 || octet.Length > 3 || !octet.All(char.IsAsciiDigit) || int.Parse(octet) > 255)
                {
                    return false;
                }
            }

            return true;
        }
    }
}
