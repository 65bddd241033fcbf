using System;

namespace TransferLibrary
{
    /// <summary>
    /// One cookie kept between calls to an insurer's web site.
    /// </summary>
    public class CookieBilgisi
    {
        public string Name;
        public string Value;
        public string Path;
        public string Domain;
        public DateTime Expires;
    }
}
