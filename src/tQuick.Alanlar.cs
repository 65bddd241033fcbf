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
        List<ServicePolice.PoliceSurrogate> aktarimListesi = new List<ServicePolice.PoliceSurrogate>();
        string geciciDosya = string.Empty;

        /// <summary>
        /// The key of the policy row read last; Eslesir matches a pool entry or a read policy to it.
        /// </summary>
        private sealed class PoliceAnahtari
        {
            public string PoliceNo;
            public string ZeyilNo;
            public string YenilemeNo;

            internal bool Eslesir(ServicePolice.HavuzKontrol k)
            {
                return k.PoliceNo == PoliceNo && k.ZeyilNo == ZeyilNo && k.YenilemeNo == YenilemeNo;
            }

            internal bool Eslesir(ServicePolice.PoliceSurrogate p)
            {
                return p.PoliceNo == PoliceNo && p.ZeyilNo == ZeyilNo && p.YenilemeNo == YenilemeNo;
            }
        }

        /// <summary>
        /// The policy being built from one row; BransEslesir finds its branch by its endorsement
        /// code.
        /// </summary>
        private sealed class OkunanPolice
        {
            public ServicePolice.PoliceSurrogate Police;

            internal bool BransEslesir(Branslar.Brans b)
            {
                return b.ZeyilKodKullanir.Contains(Police.ZeyilKodu);
            }
        }

        /// <summary>
        /// Returns true only when satir is non-null, hucreAdi is non-null, and satir has a non-null
        /// child under key hucreAdi.
        /// </summary>
        private bool HucreVar(JToken satir, string hucreAdi)
        {
            // The null checks run first because indexing satir with a null key or a null token
            // must be avoided.
            if (satir != null && hucreAdi != null && satir[hucreAdi] != null)
            {
                return true;
            }

            return false;
        }
    }
}
