using System;
using System.Collections.Generic;
using ExcelDataReader;
using Newtonsoft.Json.Linq;
using HtmlAgilityPack;
using TBLibrary;
using System.Xml.Serialization;

namespace TransferLibrary
{
    public partial class tQuick
    {
        public tbar.BarDurum barDurum = new tbar.BarDurum();
        public List<ServicePolice.HavuzKontrol> kontrol = new List<ServicePolice.HavuzKontrol>();
        public bool SanalPos;
        public bool isDisAcente;
        public int IsOkunan;
        public int IsTransfer;
        public int IsKayitli;
        List<ServicePolice.PoliceSurrogate> pmu = new List<ServicePolice.PoliceSurrogate>();
        string pnc = string.Empty;

        /// <summary>
        /// The key of the policy row read last; poi matches a pool entry or a read policy to it.
        /// </summary>
        private sealed class pq
        {
            public string pod;
            public string poe;
            public string pof;
            public Predicate<ServicePolice.HavuzKontrol> pog;
            public Func<ServicePolice.PoliceSurrogate, bool> poh;

            internal bool poi(ServicePolice.HavuzKontrol k)
            {
                return k.PoliceNo == pod && k.ZeyilNo == poe && k.YenilemeNo == pof;
            }

            internal bool poi(ServicePolice.PoliceSurrogate p)
            {
                return p.PoliceNo == pod && p.ZeyilNo == poe && p.YenilemeNo == pof;
            }
        }

        /// <summary>
        /// The policy being built from one row; pok finds its branch by its endorsement code.
        /// </summary>
        private sealed class pr
        {
            public ServicePolice.PoliceSurrogate poj;

            internal bool pok(Branslar.Brans b)
            {
                return b.ZeyilKodKullanir.Contains(poj.ZeyilKodu);
            }
        }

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
