/*
 * Defines the pool service's WCF contract, the records it exchanges and an event-based client for
 * it. PoliceServiceClient runs the two operations through ClientBase.InvokeAsync. A begin delegate
 * starts the synchronous channel call, an end delegate packs its return value into an object
 * array, and a completion callback wraps that array in HavuzEkleSPCompletedEventArgs, whose Result
 * unpacks element 0. The DataContract classes are the policy, vehicle, installment, check and log
 * records sent over the wire, and their property names are their names on the wire.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace TransferLibrary.ServicePolice
{
    /// <summary>
    /// The agency's pool web service, as its service reference gives it: HavuzEkleSP adds
    /// policies to the pool and answers each one with its Result and isAktif, PoliceLogEkle
    /// writes a log line.
    /// </summary>
    [ServiceContract(ConfigurationName = "ServicePolice.IPoliceService")]
    public interface IPoliceService
    {
        /// <summary>
        /// The answer is deserialized into a separate list from the one sent, so Result and isAktif
        /// appear only on the returned objects.
        /// </summary>
        [OperationContract]
        List<PoliceSurrogate> HavuzEkleSP(string kullaniciAdi, string sifre, List<PoliceSurrogate> police);

        /// <summary>
        /// Returns nothing, so PoliceLogEkleAsync has no result to hand back.
        /// </summary>
        [OperationContract]
        void PoliceLogEkle(string kullaniciAdi, string sifre, PoliceLogSurregate log);
    }

    public class HavuzEkleSPCompletedEventArgs : AsyncCompletedEventArgs
    {
        /// <summary>
        /// The array built by the end delegate in HavuzEkleSPAsync; it has one element when the
        /// call succeeded.
        /// </summary>
        private object[] sonuclar;

        public HavuzEkleSPCompletedEventArgs(object[] sonuclar, Exception hata, bool iptal, object kullaniciDurumu)
            : base(hata, iptal, kullaniciDurumu)
        {
            this.sonuclar = sonuclar;
        }

        /// <summary>
        /// Throws the call's error when it failed or was cancelled.
        /// </summary>
        public List<PoliceSurrogate> Result
        {
            get
            {
                // This runs before the array is read, so a failed call never reaches the cast; the
                // call's exception comes wrapped in a TargetInvocationException, and handlers
                // should check Error or look at InnerException.
                base.RaiseExceptionIfNecessary();
                return (List<PoliceSurrogate>)sonuclar[0];
            }
        }
    }

    /// <summary>
    /// Client of the pool service on a named endpoint of the configuration. The ...Async methods
    /// return at once; HavuzEkleSPCompleted is raised when the pool has answered.
    /// </summary>
    public class PoliceServiceClient : ClientBase<IPoliceService>
    {
        /// <summary>
        /// Raised from the InvokeAsync completion callback, which ClientBase posts to the
        /// synchronization context current when HavuzEkleSPAsync was called, or to a pool thread
        /// where there is none, as in a console program, so handlers may run on another thread than
        /// the caller.
        /// </summary>
        public event EventHandler<HavuzEkleSPCompletedEventArgs> HavuzEkleSPCompleted;

        /// <summary>
        /// endpointConfigurationName must name a client endpoint in the configuration whose
        /// contract is "ServicePolice.IPoliceService", the ConfigurationName above; remoteAddress
        /// replaces the address that endpoint gives.
        /// </summary>
        public PoliceServiceClient(string endpointConfigurationName, EndpointAddress remoteAddress)
            : base(endpointConfigurationName, remoteAddress)
        {
        }

        public void HavuzEkleSPAsync(string kullaniciAdi, string sifre, List<PoliceSurrogate> police)
        {
            // Binding a delegate to Channel gives a synchronous call that BeginInvoke can start on
            // a pool thread; delegate BeginInvoke and EndInvoke work on .NET Framework only.
            Func<string, string, List<PoliceSurrogate>, List<PoliceSurrogate>> cagri = base.Channel.HavuzEkleSP;
            // The begin lambda ignores g, the inValues passed as null, and takes its parameters
            // from the closure. The end lambda wraps the returned list in a one-element array,
            // which becomes e.Results, and an exception rethrown by EndInvoke becomes e.Error. The
            // user state is null, so e.UserState is null too.
            base.InvokeAsync((g, geriCagri, durum) => cagri.BeginInvoke(kullaniciAdi, sifre, police, geriCagri, durum), null,
                sonuc => new object[] { cagri.EndInvoke(sonuc) },
                durum =>
                {
                    InvokeAsyncCompletedEventArgs e = (InvokeAsyncCompletedEventArgs)durum;
                    // With no handler attached, the answer and any error are dropped.
                    if (HavuzEkleSPCompleted != null)
                        HavuzEkleSPCompleted(this, new HavuzEkleSPCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
                }, null);
        }

        public void PoliceLogEkleAsync(string kullaniciAdi, string sifre, PoliceLogSurregate log)
        {
            Action<string, string, PoliceLogSurregate> cagri = base.Channel.PoliceLogEkle;
            // The end lambda returns no results and the completion callback is empty, so the
            // caller learns neither success nor failure of a log write.
            base.InvokeAsync((g, geriCagri, durum) => cagri.BeginInvoke(kullaniciAdi, sifre, log, geriCagri, durum), null,
                sonuc => { cagri.EndInvoke(sonuc); return null; },
                durum => { }, null);
        }
    }

    /// <summary>
    /// Its single member, Transfer, has the value 0, which is also the default of LogIslemTipiNo.
    /// </summary>
    public enum PoliceLogIslemTipi
    {
        [EnumMember] Transfer
    }

    /// <summary>
    /// Identifies a policy by its policy, endorsement and renewal numbers; the Emaa tests add one
    /// to tEmaa.kontrol so that a matching row is counted in IsKayitli and is not returned.
    /// </summary>
    [DataContract]
    public class HavuzKontrol
    {
        [DataMember] public string PoliceNo { get; set; }
        [DataMember] public string ZeyilNo { get; set; }
        [DataMember] public string YenilemeNo { get; set; }
    }

    [DataContract]
    public class PoliceEklerSurregate
    {
    }

    /// <summary>
    /// DataContractSerializer writes members that have no Order in ordinal name order, which puts
    /// isAktif, tescilKod and tescilNo after the capitalised names. Renaming a property or moving
    /// the class to another namespace changes the contract both sides must share.
    /// </summary>
    [DataContract]
    public class PoliceSurrogate
    {
        [DataMember] public string AcenteNo { get; set; }
        [DataMember] public AracSurregate Arac { get; set; }
        [DataMember] public string AracKodu { get; set; }
        [DataMember] public string AracKullanimTarzi { get; set; }
        [DataMember] public string AracMarkaTipi { get; set; }
        [DataMember] public string AracMarkasi { get; set; }
        [DataMember] public string AracModelYili { get; set; }
        [DataMember] public string AracMotorNo { get; set; }
        [DataMember] public string AracSasiNo { get; set; }
        [DataMember] public string AracTrafikCikis { get; set; }
        [DataMember] public string AracYolcuSayisi { get; set; }
        [DataMember] public int Ay { get; set; }
        /// <summary>
        /// An unset DateTime is DateTime.MinValue, not null, and is sent as such.
        /// </summary>
        [DataMember] public DateTime BaslangicTarihi { get; set; }
        [DataMember] public DateTime BitisTarihi { get; set; }
        [DataMember] public string Brans { get; set; }
        /// <summary>
        /// A BransNo from Branslar, 1 to 7, or 19 when the branch was not found.
        /// </summary>
        [DataMember] public int BransNo { get; set; }
        [DataMember] public decimal BrutPrim { get; set; }
        [DataMember] public decimal BrutPrimTL { get; set; }
        [DataMember] public string DainiMurtehin { get; set; }
        [DataMember] public string DaskPoliceNo { get; set; }
        [DataMember] public bool DisAcente { get; set; }
        [DataMember] public DateTime DogumTarihi { get; set; }
        [DataMember] public string DovizTipi { get; set; }
        [DataMember] public decimal GiderVergisi { get; set; }
        [DataMember] public decimal GiderVergisiTL { get; set; }
        [DataMember] public decimal GuvenceHesapPayi { get; set; }
        [DataMember] public decimal GuvenceHesapPayiTL { get; set; }
        [DataMember] public decimal Komisyon { get; set; }
        [DataMember] public decimal KomisyonTL { get; set; }
        /// <summary>
        /// A float, unlike the decimal amounts; the tests show foreign amounts converted with it,
        /// where 100 USD at 30.5 gives a NetPrimTL of 3050.
        /// </summary>
        [DataMember] public float Kur { get; set; }
        [DataMember] public decimal NetPrim { get; set; }
        [DataMember] public decimal NetPrimTL { get; set; }
        [DataMember] public string OncekiAcenteKodu { get; set; }
        [DataMember] public string OncekiPoliceNo { get; set; }
        [DataMember] public string OncekiSirketKodu { get; set; }
        [DataMember] public string OncekiYenilemeNo { get; set; }
        [DataMember] public string Plaka { get; set; }
        [DataMember] public string PoliceNo { get; set; }
        [DataMember] public string Result { get; set; }
        [DataMember] public string RizikoAdres { get; set; }
        /// <summary>
        /// Takes the values of the SKimlikTipi enum: TCKIMLIK 0, VERGI 1, YABANCIKIMLIK 2.
        /// SEKimlikTipi uses the same values for the policyholder.
        /// </summary>
        [DataMember] public int SEKimlikTipi { get; set; }
        [DataMember] public int SKimlikTipi { get; set; }
        [DataMember] public bool SanalPos { get; set; }
        [DataMember] public string SigortaEttirenAdi { get; set; }
        [DataMember] public string SigortaEttirenAdresi { get; set; }
        [DataMember] public string SigortaEttirenEPosta { get; set; }
        [DataMember] public string SigortaEttirenIlAdi { get; set; }
        [DataMember] public string SigortaEttirenIlceAdi { get; set; }
        [DataMember] public string SigortaEttirenSoyadi { get; set; }
        [DataMember] public string SigortaEttirenTCVergi { get; set; }
        [DataMember] public string SigortaEttirenUnvan { get; set; }
        [DataMember] public string SigortaliAdi { get; set; }
        [DataMember] public string SigortaliAdres { get; set; }
        [DataMember] public string SigortaliDogumTarihi { get; set; }
        [DataMember] public string SigortaliEPosta { get; set; }
        [DataMember] public string SigortaliIlAdi { get; set; }
        [DataMember] public string SigortaliIlceAdi { get; set; }
        [DataMember] public string SigortaliSoyadi { get; set; }
        [DataMember] public string SigortaliTelefon { get; set; }
        [DataMember] public string SigortaliUnvan { get; set; }
        [DataMember] public string SirketAdi { get; set; }
        [DataMember] public int SirketID { get; set; }
        [DataMember] public string SirketKodu { get; set; }
        [DataMember] public string SirketKullanici { get; set; }
        [DataMember] public string TCVergiNo { get; set; }
        /// <summary>
        /// May be null; Program counts a null list as 0 installments.
        /// </summary>
        [DataMember] public List<TaksitlerSurregate> Taksit { get; set; }
        [DataMember] public DateTime TanzimTarihi { get; set; }
        [DataMember] public string TescilBelge { get; set; }
        [DataMember] public decimal TrafikGelistirmeFonu { get; set; }
        [DataMember] public decimal TrafikGelistirmeFonuTL { get; set; }
        [DataMember] public string TrafikTescilTarihi { get; set; }
        [DataMember] public string UrunAdi { get; set; }
        [DataMember] public string UrunKodu { get; set; }
        [DataMember] public decimal YSV { get; set; }
        [DataMember] public decimal YSVTL { get; set; }
        [DataMember] public string YenilemeNo { get; set; }
        [DataMember] public int Yil { get; set; }
        [DataMember] public string ZeyilAdi { get; set; }
        [DataMember] public string ZeyilKod { get; set; }
        /// <summary>
        /// The agency code from ZeyilTipi.Zeyil, "3" for a cancellation; the tests expect "0" when
        /// the insurer's endorsement name is not in that table.
        /// </summary>
        [DataMember] public string ZeyilKodu { get; set; }
        [DataMember] public string ZeyilNo { get; set; }
        /// <summary>
        /// Before sending, the tests expect false for a cancellation and for a row with negative
        /// premiums; in the pool's answer this field holds the pool's own verdict.
        /// </summary>
        [DataMember] public bool isAktif { get; set; }
        [DataMember] public string tescilKod { get; set; }
        [DataMember] public string tescilNo { get; set; }
    }

    [DataContract]
    public class AracSurregate
    {
        [DataMember] public string AracKodu { get; set; }
        [DataMember] public string ImalatDurumu { get; set; }
        [DataMember] public string KimlikNo { get; set; }
        [DataMember] public string KisiSayisi { get; set; }
        [DataMember] public string KullanimSekli { get; set; }
        [DataMember] public string KullanimTarzi { get; set; }
        [DataMember] public string Marka { get; set; }
        [DataMember] public string MarkaKodu { get; set; }
        [DataMember] public string MarkaTip { get; set; }
        [DataMember] public string ModelYili { get; set; }
        [DataMember] public string MotorGucu { get; set; }
        [DataMember] public string MotorNo { get; set; }
        [DataMember] public string Plaka { get; set; }
        [DataMember] public string Renk { get; set; }
        [DataMember] public string RuhsatSahibi { get; set; }
        [DataMember] public string SasiNo { get; set; }
        [DataMember] public string SilindirHacmi { get; set; }
        [DataMember] public string TescilKod { get; set; }
        [DataMember] public string TescilNo { get; set; }
        [DataMember] public DateTime TescilTarihi { get; set; }
        [DataMember] public string TipKodu { get; set; }
        [DataMember] public DateTime TrafikCikisTarihi { get; set; }
    }

    [DataContract]
    public class TaksitlerSurregate
    {
        /// <summary>
        /// Numbered from 1 in row order within each policy.
        /// </summary>
        [DataMember] public int TaksitNo { get; set; }
        [DataMember] public DateTime Tarih { get; set; }
        /// <summary>
        /// Follows the premium's sign: a refund row's installments of 250 come back as -250.
        /// </summary>
        [DataMember] public decimal Tutar { get; set; }
        [DataMember] public decimal OdenenTutar { get; set; }
        [DataMember] public bool SanalPos { get; set; }
        [DataMember] public bool isSirket { get; set; }
    }

    [DataContract]
    public class PoliceLogSurregate
    {
        [DataMember] public string TabloAdi { get; set; }
        [DataMember] public string FormAdi { get; set; }
        [DataMember] public DateTime IslemTarihi { get; set; }
        [DataMember] public PoliceLogIslemTipi LogIslemTipiNo { get; set; }
        [DataMember] public string LogAciklama { get; set; }
        [DataMember] public string LogTanim { get; set; }
        [DataMember] public int PerID { get; set; }
    }
}
