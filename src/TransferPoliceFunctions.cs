/*
 * Defines two plain data holders with no behavior beyond storing values. PolBills is shaped for
 * XmlSerializer: each public property is a get/set wrapper over one private field and carries an
 * XmlElement attribute. That attribute names the element and puts it in the same namespace as the
 * PolBills root, so the serializer reads and writes the layout sketched in the summary above the
 * class. PoliceBaslik is a flat set of public int fields with no methods, each starting at -1
 * until a caller assigns it. The two types share no state, and neither requires any order of
 * calls.
 */
using System.Web;
using System.Xml;
using System.IO.Compression;
using System.ServiceModel;
using System.Runtime.Serialization.Json;
using Newtonsoft.Json;
using ExcelDataReader;
using System.ServiceModel.Description;
using System.ServiceModel.Channels;
using TBLibrary;
using HtmlAgilityPack;
using System.Drawing.Printing;

using System.Data.SqlClient;


namespace TransferLibrary
{
    #region PoliceDesteData
    /// <summary>
    /// 
    ///<PolBills xmlns="http://tempuri.org/">
    ///   <Policies_Id>string</Policies_Id>
    ///    <Renewals_Id>string</Renewals_Id>
    ///    <Groups_Id>string</Groups_Id>
    ///    <PolTrans_Id>string</PolTrans_Id>
    ///    <PolicyNo>string</PolicyNo>
    ///    <ProposalNo>string</ProposalNo>
    ///    <StartDate>string</StartDate>
    ///    <EndDate>string</EndDate>
    ///    <IssueDate>string</IssueDate>
    ///    <Insurers>
    ///      <Insurer/>
    ///    </Insurers>
    ///    <Insureds>
    ///      <Insured/>
    ///    </Insureds>
    ///    <Products>
    ///      <Product/>
    ///    </Products>
    ///    <SumSP>
    ///      <string>decimal</string>
    ///    </SumSP>
    ///    <SumTP>
    ///      <string>decimal</string>
    ///    </SumTP>
    ///    <SumBP>
    ///      <string>decimal</string>
    ///    </SumBP>
    ///    <BillDetails>
    ///      <BillDetail/>
    ///    </BillDetails>
    ///  </PolBills>
    /// 
    /// </summary>    
    [System.Xml.Serialization.XmlRoot(ElementName = "PolBills", Namespace = "http://tempuri.org/")]
    public class PolBills
    {
        /// <summary>
        /// Each backing field stays null until its setter runs; XmlSerializer does not call a
        /// setter for an element missing from the input, so any absent element leaves its property
        /// null rather than empty.
        /// </summary>
        private string _PoliciesID;
        private string _RenewalsID;
        private string _GroupsID;
        private string _PoltransID;
        private string _PolicyNo;
        private string _ProposalNo;
        private string _StartDate;
        private string _EndDate;
        private string _IssueDate;
        /// <summary>
        /// These fields hold child objects rather than text, so a missing Insurers, Insureds,
        /// Products, sum or BillDetails element leaves a null reference, and callers must
        /// null-check before walking into it.
        /// </summary>
        private Insurers _Insurers;
        private Insureds _Insureds;
        private Products _Products;
        private SumSP _SumSP;
        private SumTP _SumTP;
        private SumBP _SumBP;
        private BillDetails _BillDetails;

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to create the object before
        /// filling its properties. Removing this one, or leaving only constructors with parameters,
        /// makes creating the serializer fail at runtime.
        /// </summary>
        public PolBills()
        {
        }

        /// <summary>
        /// The serializer matches the element name and namespace given here, not the property name,
        /// and XML names are case sensitive. Input carrying PoliciesId or Policies_ID, or
        /// Policies_Id in another namespace, is skipped and the property stays null.
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "Policies_Id", Namespace = "http://tempuri.org/")]
        public string Policies_Id
        {
            get { return _PoliciesID; }
            set { _PoliciesID = value; }
        }

        [System.Xml.Serialization.XmlElement(ElementName = "Renewals_Id", Namespace = "http://tempuri.org/")]
        public string Renewals_Id
        {
            get { return _RenewalsID; }
            set { _RenewalsID = value; }
        }

        [System.Xml.Serialization.XmlElement(ElementName = "Groups_Id", Namespace = "http://tempuri.org/")]
        public string Groups_Id
        {
            get { return _GroupsID; }
            set { _GroupsID = value; }
        }

        /// <summary>
        /// The property is PolTrans_Id while its field is _PoltransID; only the ElementName string
        /// decides what the serializer matches, so renaming either C# member does not change the
        /// XML.
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "PolTrans_Id", Namespace = "http://tempuri.org/")]
        public string PolTrans_Id
        {
            get { return _PoltransID; }
            set { _PoltransID = value; }
        }

        [System.Xml.Serialization.XmlElement(ElementName = "PolicyNo", Namespace = "http://tempuri.org/")]
        public string PolicyNo
        {
            get { return _PolicyNo; }
            set { _PolicyNo = value; }
        }

        [System.Xml.Serialization.XmlElement(ElementName = "ProposalNo", Namespace = "http://tempuri.org/")]
        public string ProposalNo
        {
            get { return _ProposalNo; }
            set { _ProposalNo = value; }
        }

        /// <summary>
        /// Dates are kept as raw strings, so deserialization does no parsing or culture conversion.
        /// Whatever text the element holds, including an empty string, arrives unchanged, and
        /// callers must parse it themselves.
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "StartDate", Namespace = "http://tempuri.org/")]
        public string StartDate
        {
            get { return _StartDate; }
            set { _StartDate = value; }
        }

        [System.Xml.Serialization.XmlElement(ElementName = "EndDate", Namespace = "http://tempuri.org/")]
        public string EndDate
        {
            get { return _EndDate; }
            set { _EndDate = value; }
        }

        [System.Xml.Serialization.XmlElement(ElementName = "IssueDate", Namespace = "http://tempuri.org/")]
        public string IssueDate
        {
            get { return _IssueDate; }
            set { _IssueDate = value; }
        }

        /// <summary>
        /// For a complex-typed property, the serializer writes one Insurers element and serializes
        /// the object's own members inside it. When the value is null the element is left out on
        /// output, because IsNullable is not set.
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "Insurers", Namespace = "http://tempuri.org/")]
        public Insurers Insurers
        {
            get { return _Insurers; }
            set { _Insurers = value; }
        }

        [System.Xml.Serialization.XmlElement(ElementName = "Insureds", Namespace = "http://tempuri.org/")]
        public Insureds Insureds
        {
            get { return _Insureds; }
            set { _Insureds = value; }
        }

        [System.Xml.Serialization.XmlElement(ElementName = "Products", Namespace = "http://tempuri.org/")]
        public Products Products
        {
            get { return _Products; }
            set { _Products = value; }
        }

        /// <summary>
        /// The three sum properties follow the same mapping; each is a separate object, so
        /// assigning SumSP does not touch SumTP or SumBP.
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "SumSP", Namespace = "http://tempuri.org/")]
        public SumSP SumSP
        {
            get { return _SumSP; }
            set { _SumSP = value; }
        }

        [System.Xml.Serialization.XmlElement(ElementName = "SumTP", Namespace = "http://tempuri.org/")]
        public SumTP SumTP
        {
            get { return _SumTP; }
            set { _SumTP = value; }
        }

        [System.Xml.Serialization.XmlElement(ElementName = "SumBP", Namespace = "http://tempuri.org/")]
        public SumBP SumBP
        {
            get { return _SumBP; }
            set { _SumBP = value; }
        }

        /// <summary>
        /// BillDetails is the last mapped element; the serializer writes elements in declaration
        /// order, so moving properties in this class changes the element order of serialized
        /// output.
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "BillDetails", Namespace = "http://tempuri.org/")]
        public BillDetails BillDetails
        {
            get { return _BillDetails; }
            set { _BillDetails = value; }
        }

    }
    
    /// <summary>
    /// Every field is initialized to -1, so code can tell a field never assigned apart from one set
    /// to 0; consumers should treat -1 as unset rather than as data.
    /// </summary>
    public class PoliceBaslik
    {
        /// <summary>
        /// These are public fields, not properties, so they can be set directly, for example in an
        /// object initializer, with no validation of the value.
        /// </summary>
        public int PoliceNo = -1;
        public int ZeyilNo = -1;
        public int ZeyilKodu = -1;
        public int ZeyilAdi = -1;
        public int YenilemeNo = -1;
        //sigortalı bilgileri
        public int SigortaliAdi = -1;
        public int SigortaliSoyadi = -1;
        public int SigortaliUnvan = -1;
        public int TCKimlikNo = -1;
        public int VergiNo = -1;
        public int Brans = -1;
        public int UrunKodu = -1;
        public int UrunAdi = -1;
        //poliçe tarihleri
        public int TanzimTarihi = -1;
        public int BaslangicTarihi = -1;
        public int BitisTarihi = -1;
        public int ZeyilTarihi = -1;
        public int ZeyilBaslangicTarihi = -1;
        public int ZeyilBitisTarihi = -1;
        public int PlakaIlKodu = -1;
        public int Plaka = -1;
        //ürün prim bilgileri
        public int NetPrim = -1;
        public int BrutPrim = -1;
        public int Komisyon = -1;

        /// <summary>
        /// The TL-suffixed fields are separate slots beside the unsuffixed ones; assigning NetPrim
        /// leaves NetPrimTL at -1, so both must be set independently.
        /// </summary>
        public int NetPrimTL = -1;
        public int BrutPrimTL = -1;
        public int KomisyonTL = -1;
        public int DKomisyon = -1;
        public int AKomisyon = -1;
        public int SirketKodu = -1;
        public int SirketAdi = -1;
        public int AcenteNo = -1;
        public int BransNo = -1;
        /// <summary>
        /// Names mix casing, such as tescilKod and isTC; since callers bind to these fields by
        /// name, renaming one breaks every reader and writer of it.
        /// </summary>
        public int tescilKod = -1;
        public int tescilNo = -1;
        public int isTC = -1;
        public int SanalPos = -1;
        public int AracMarkasi = -1;
        public int AracMarkaTipi = -1;
        public int AracKodu = -1;
        public int MarkaKodu = -1;
        public int TipKodu = -1;
        public int AracModelYili = -1;
        public int TrafikTescilTarihi = -1;
        public int SigortaliIlAdi = -1;
        public int SigortaliDogumTarihi = -1;
        public int SigortaliEPosta = -1;
        public int AracMotorNo = -1;
        public int AracSasiNo = -1;
        public int GiderVergisi = -1;
        public int YSV = -1;
        public int TrafikGelistirmeFonu = -1;
        public int GuvenceHesapPayi = -1;
        /// <summary>
        /// This second TL-suffixed group mirrors the four unsuffixed fields just above it and is
        /// likewise independent of them.
        /// </summary>
        public int GiderVergisiTL = -1;
        public int YSVTL = -1;
        public int TrafikGelistirmeFonuTL = -1;
        public int GuvenceHesapPayiTL = -1;
        public int DovizTipi = -1;
        public int Kur = -1;
        public int SigortaliAdres = -1;
        public int SigortaEttirenAdi = -1;
        public int SigortaEttirenSoyadi = -1;
        public int SigortaEttirenUnvan = -1;
        /// <summary>
        /// The SigortaEttiren fields form their own group apart from the Sigortali ones, each with
        /// its own -1 default, so filling one group never fills the other.
        /// </summary>
        public int SigortaEttirenTCKimlikNo = -1;
        public int SigortaEttirenVergiNo = -1;
        public int SigortaEttirenEPosta = -1;
        public int SirketKullanici = -1;
        public int AracTrafikCikis = -1;
        public int AracKullanimTarzi = -1;
        public int SigortaEttirenAdresNo = -1;
        public int SigortaEttirenAdresi = -1;
        public int SigortaliIlceAdi = -1;
        public int SigortaEttirenIlAdi = -1;
        public int SigortaEttirenIlceAdi = -1;
        public int SigortaEttirenIlKodu = -1;
        public int SigortaEttirenIlceKodu = -1;
        public int TahsilatSekli = -1;
        public int SigortaEttirenisTC = -1;
        public int DaskPoliceNo = -1;
        //Sigortalı Adres bilgileri
        public int SigortaliIlKodu = -1;
        public int SigortaliIlceKodu = -1;
        public int SigortaliNo = -1;
        //Policedeki Genel Adres bilgileri
        public int RizikoAdres = -1;
        public int RizikoIlKodu = -1;
        public int RizikoIlceKodu = -1;
        public int RizikoIl = -1;
        public int RizikoIlce = -1;
        //Kishilere ozel bilgiler
        public int AracYolcuSayisi = -1;

        public int Aciklama = -1;
        //Firma
        public int HesapKodu = -1;
        public int AcenteID = -1;
        public int AcenteAdi = -1;
        public int AcenteHesap = -1;
        public int Temsilci = -1;
        public int Telefon = -1;
        public int Cep = -1;
        public int GrupAdi = -1;
        public int isAktif = -1;
        public int YabanciKimlikNo = -1;
        public int TaksitTarihi = -1;
        public int TaksitTutari = -1;
        public int TaksitTutariTL = -1;
        public int DogumTarihi = -1;
        public int DainMurtehin = -1;
        public int OncekiSirketKodu = -1;
        public int OncekiAcenteKodu = -1;
        /// <summary>
        /// OncekiPoliceNo and OncekiPoliceNo2 are distinct fields with no link between them;
        /// setting one leaves the other at -1.
        /// </summary>
        public int OncekiPoliceNo = -1;
        public int OncekiPoliceNo2 = -1;
        public int OncekiYenilemeNo = -1;
        public int TescilBelge = -1;
        public int Cadde = -1;
        public int Sokak = -1;
        public int Bina = -1;
        public int Semt = -1;
        public int Durum = -1;
        public int Sablon = -1;
        public int MusteriNo = -1;
        public int AileNo = -1;
        public int Cinsiyet = -1;
        public int Yakinligi = -1;
        /// <summary>
        /// A new field added here should keep the -1 initializer so the unset convention stays the
        /// same across the whole class.
        /// </summary>
        public int SaglikNo = -1;
    }
    #endregion
}
