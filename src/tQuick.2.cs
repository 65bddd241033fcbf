using ExcelDataReader;
using Newtonsoft.Json.Linq;
using HtmlAgilityPack;
using TBLibrary;
using Aspose.Cells;
using System.Xml.Serialization;

namespace TransferLibrary
{
    public partial class tQuick
    {
        /// <summary>
        /// Returns true only when c is non-null, e is non-null, and c has a non-null child under
        /// key e.
        /// </summary>
        private bool pne(JToken c, string e)
        {
            // The null checks run first because indexing c with a null key or a null token must be
            // avoided.
            if (c != null && e != null && c[e] != null)
            {
                return true;
            }

            return false;
        }
    }
}
