// Stand-in for tQuick's hidden string table. tQuick keeps every marker, key and column heading
// behind bl.bdj(int); that table is not part of these files and is not decoded here, so every
// call returns an empty string and tQuick.jsonOku reads nothing.
namespace TransferLibrary
{
    internal static class bl
    {
        internal static string bdj(int kod)
        {
            return string.Empty;
        }
    }
}
