namespace TransferLibrary
{
    internal static class StringSwitch
    {
        /// <summary>
        /// The hash the C# compiler gives a string switch (32-bit FNV-1a over the UTF-16 chars);
        /// tQuick switches on it before comparing the exact text.
        /// </summary>
        internal static uint ComputeStringHash(string s)
        {
            uint hash = 0;
            if (s != null)
            {
                hash = 2166136261u;
                for (int i = 0; i < s.Length; i++)
                    hash = (s[i] ^ hash) * 16777619u;
            }
            return hash;
        }
    }
}
