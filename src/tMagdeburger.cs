/*
 * Imports one insurer's policy export from an Excel workbook and hands the new policies to a
 * remote policy service. Transfer opens the file named by Dosya and passes a reader to excelOku2.
 * excelOku2 turns the sheet into records in aktarimListesi, fills the IsOkunan, IsTransfer,
 * IsKayitli and IsHatali counters, and skips policies already listed in kontrol. When records were
 * built, HavuzaGonder sends them in one asynchronous call, and HavuzEkleTamamlandi later adds the
 * accepted count to IsKaydedilen. Each stage advances barDurum.Durum, and LogYaz sends status
 * messages to the same service, with every call carrying perKullanici and perSifre.
 */
using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.Data;
using System.Linq; using System.Text.RegularExpressions;
using System.ServiceModel;
using System.ServiceModel.Configuration;
using System.ServiceModel.Description;
using System.ServiceModel.Channels;
using TBLibrary;
using System.Web; using HtmlAgilityPack; using ExcelDataReader;

namespace TransferLibrary
{
    public partial class tMagdeburger
    {
        /// <summary>
        /// Incremented once per stage in Transfer and in the completion handler, and several times
        /// per data row in excelOku2; this class never sets it back.
        /// </summary>
        public tbar.BarDurum barDurum = new tbar.BarDurum();
        /// <summary>
        /// Fallback for a policy's SanalPos when the sheet has no "Sanal Pos" column; whichever
        /// value a policy ends up with is also copied onto each of its installments.
        /// </summary>
        public bool SanalPos;
        /// <summary>
        /// IsOkunan counts data rows with a filled policy number, new or already recorded;
        /// IsTransfer counts records added to aktarimListesi, IsKayitli rows found in kontrol, and
        /// IsHatali rows whose processing threw. This class only ever increases them.
        /// </summary>
        public int IsOkunan;
        public int IsTransfer;
        public int IsKayitli;
        public int IsHatali;
        /// <summary>
        /// Raised only in HavuzEkleTamamlandi by the number of returned records whose isAktif is
        /// true, so it stays unchanged until the pool call finishes.
        /// </summary>
        public int IsKaydedilen;
        /// <summary>
        /// Address given to every PoliceServiceClient created here, together with the endpoint
        /// configuration name "BasicHttpBinding_IPoliceService"; it must be set before Transfer is
        /// called.
        /// </summary>
        public EndpointAddress epPolice;
        /// <summary>
        /// Policies already known, matched on policy, endorsement and renewal number as exact
        /// strings; a sheet row matching one is counted in IsKayitli and not imported.
        /// </summary>
        public List<ServicePolice.HavuzKontrol> kontrol = new List<ServicePolice.HavuzKontrol>();
        /// <summary>
        /// Holds the last text returned by Durum.Log; on the failure paths this text is also sent
        /// as the log description.
        /// </summary>
        public string log = string.Empty;
        /// <summary>
        /// Path of the workbook to import; Transfer opens it read-only.
        /// </summary>
        public string Dosya = string.Empty;
        /// <summary>
        /// perKullanici and perSifre are passed with every service call, both for the pool transfer
        /// and for each log entry.
        /// </summary>
        public string perKullanici = string.Empty;
        public string perSifre = string.Empty;
        /// <summary>
        /// Agency number written into a policy when the sheet gives it no agency column.
        /// </summary>
        public string acenKodu = string.Empty;
        /// <summary>
        /// Filled by excelOku2, sent whole to the pool and returned by Transfer; follow-up
        /// installment rows look records up in it and add to them in place.
        /// </summary>
        List<ServicePolice.PoliceSurrogate> aktarimListesi = new List<ServicePolice.PoliceSurrogate>();

        /// <summary>
        /// Reads Dosya (.xls or .xlsx) through excelOku2 and sends the new policies to the pool.
        /// The pool answers after this returns; its count arrives in IsKaydedilen.
        /// </summary>
        public List<ServicePolice.PoliceSurrogate> Transfer()
        {
            // The first Durum.Log result is kept in log, and the stage counter advances before the
            // scan start is logged.
            log = Durum.Log(0);
            barDurum.Durum++;
            LogYaz("Dosya taranmaya başlıyor", string.Empty);
            try
            {
                // The stream is disposed when excelOku2 returns. excelOku2 catches its own
                // exceptions, so this try mainly sees failures to open the file, to create the
                // reader or to start the pool call.
                using (var stream = System.IO.File.Open(Dosya, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                    excelOku2(ExcelReaderFactory.CreateReader(stream));
                // Reached after excelOku2 returns, whether or not it met an error while reading.
                log = Durum.Log(10);
                barDurum.Durum++;
                // The pool call runs only when at least one new record was built. When rows were
                // read but none qualified, only a notice is logged. When nothing was read at all,
                // nothing is logged.
                if (aktarimListesi.Count > 0)
                    HavuzaGonder();
                else if (IsOkunan > 0)
                    LogYaz(IsOkunan + " adet poliçe bilgisi okunmuştur. Aktarılacak veri bulunamadı.", string.Empty);
            }
            catch
            {
                // log takes the error status, the stage counter advances once, and the message
                // goes to the log service; the list is still returned with whatever was built.
                log = Durum.Log(5);
                barDurum.Durum++;
                LogYaz(log, "Bilinmeyen bir hata oluştu");
            }
            // The same list object that was handed to the pool call is returned.
            return aktarimListesi;
        }

        /// <summary>
        /// Logs the read and transfer counts, then sends every record of aktarimListesi in one
        /// asynchronous call. The handler is attached before the call starts so the completion is
        /// not missed; the client is not kept, and the result reaches this class only through that
        /// handler.
        /// </summary>
        void HavuzaGonder()
        {
            LogYaz(IsOkunan + " adet poliçe okunmuştur. " + IsTransfer + " adet transfere uygun bulunmuştur. Transfer başlatılıyor...", string.Empty);
            // The configuration name selects the binding settings from the application
            // configuration, while epPolice supplies the address.
            var servis = new ServicePolice.PoliceServiceClient("BasicHttpBinding_IPoliceService", epPolice);
            servis.HavuzEkleSPCompleted += HavuzEkleTamamlandi;
            servis.HavuzEkleSPAsync(perKullanici, perSifre, aktarimListesi);
        }

        /// <summary>
        /// Counts the policies the pool took (isAktif) into IsKaydedilen. A failed call sets log to
        /// the error status and is logged.
        /// </summary>
        void HavuzEkleTamamlandi(object sender, ServicePolice.HavuzEkleSPCompletedEventArgs e)
        {
            try
            {
                // Reading e.Result rethrows the call's error when the call failed or was
                // cancelled, which sends control to the catch below.
                var sonuc = e.Result;
                // Example: if the service returns 5 records and 3 of them have isAktif true,
                // IsKaydedilen grows by 3 and the success message is logged.
                int kaydedilen = sonuc.Count(p => p.isAktif);
                IsKaydedilen += kaydedilen;
                barDurum.Durum++;
                // When none were accepted but records came back, a warning with the returned count
                // is logged; an empty result logs nothing.
                if (kaydedilen > 0)
                    LogYaz(IsOkunan + " adet poliçe okunmuştur. " + IsKaydedilen + " adedi transfer sırasına alınmıştır.", string.Empty);
                else if (sonuc.Count > 0)
                    LogYaz(sonuc.Count + " adet poliçe transfer sırasında transfere uygun bulunmamıştır.", "Bilinmeyen bir hata oluştu");
            }
            catch
            {
                // Covers a failed call or a null result with the same error handling as Transfer.
                log = Durum.Log(5);
                barDurum.Durum++;
                LogYaz(log, "Bilinmeyen bir hata oluştu");
            }
        }

        /// <summary>
        /// Sends one log entry tagged with table name "Magdeburger", the local time of this call
        /// and the transfer operation type. A new client is made for each entry, and the
        /// asynchronous call has no completion handler, so its outcome is not checked and the
        /// method returns at once.
        /// </summary>
        void LogYaz(string aciklama, string tanim)
        {
            var logKaydi = new ServicePolice.PoliceLogSurregate();
            logKaydi.TabloAdi = "Magdeburger";
            logKaydi.IslemTarihi = DateTime.Now;
            logKaydi.LogIslemTipiNo = ServicePolice.PoliceLogIslemTipi.Transfer;
            logKaydi.LogAciklama = aciklama;
            logKaydi.LogTanim = tanim;
            var servis = new ServicePolice.PoliceServiceClient("BasicHttpBinding_IPoliceService", epPolice);
            servis.PoliceLogEkleAsync(perKullanici, perSifre, logKaydi);
        }

        /// <summary>
        /// Reads one insurer export sheet into aktarimListesi. Row index 2 of the first table is the
        /// header row and maps column positions into pb. Each later row either starts a policy
        /// (policy number filled) or adds an installment to the policy read before it (policy
        /// number empty). Rows already in kontrol are counted in IsKayitli, not added. Any
        /// exception, even in header mapping, ends the import silently.
        /// </summary>
        public void excelOku2(IExcelDataReader excelReader)
        {
            // Only exceptions raised outside the row-level try, such as those from the reader's
            // Read or RowCount, end the loop here. Records added before that point stay in
            // aktarimListesi and are still sent by Transfer.
            try
            {
                ServicePolice.PoliceSurrogate ps;
                // pb holds the column index of each field. It is filled once from the header row
                // and used for all later rows.
                PoliceBaslik pb = new PoliceBaslik();
                string policeNo = string.Empty, zeyilNo = string.Empty, yenilemeNo = string.Empty;
                object[] cols;
                // i is the row index into the first table and starts at the header row, so rows 0
                // and 1 are never read; j walks the header columns.
                int i = 2, j = 0;
                // Read only paces the loop: the row processed each time is picked by i from the
                // data set, not from the reader's position. With RowCount 10, i runs from 2 to 9,
                // giving the header at 2 and data rows 3 to 9.
                while (excelReader.Read())
                {
                    // A fresh record is built for every row. Follow-up installment rows replace it
                    // with the matching record taken from aktarimListesi.
                    ps = new ServicePolice.PoliceSurrogate() { SanalPos = false };
                    // Header mapping runs inside this same try. An exception there counts the
                    // header row in IsHatali, and the loop goes on to the data rows with whatever
                    // indexes were already set.
                    try
                    {
                        // AsDataSet is called again for every row to fetch the first table. In
                        // ItemArray, empty cells hold DBNull, and DBNull's ToString returns an
                        // empty string.
                        cols = excelReader.AsDataSet().Tables[0].Rows[i].ItemArray;
                        // Only the row at index 2 is treated as the header; every later index is
                        // data.
                        if (i == 2)
                        {
                            // Each header cell is compared as exact, case-sensitive text with the
                            // names below, and any other text is ignored. When two columns carry
                            // the same header, the later one wins because j only grows.
                            for (j = 0; j < (excelReader.AsDataSet().Tables[0].Columns.Count); j++)
                            {
                                // Empty header cells come back as DBNull rather than null, so they
                                // pass this test and simply match no case.
                                if (cols[j] != null)
                                    switch (cols[j].ToString())
                                    {
                                        case "Poliçe No":
                                            pb.PoliceNo = j;
                                            break;
                                        case "Zeyil No":
                                            pb.ZeyilNo = j;
                                            break;
                                        case "Yenileme No":
                                            pb.YenilemeNo = j;
                                            break;
                                        case "Zeyil Kodu":
                                            pb.ZeyilKodu = j;
                                            break;
                                        case "Zeyil Adı":
                                            pb.ZeyilAdi = j;
                                            break;
                                        // The "Iptal" column index is stored in isAktif. Its cell
                                        // value is later inverted, so "EVET" in that column marks
                                        // the record inactive.
                                        case "Iptal":
                                            pb.isAktif = j;
                                            break;
                                        case "Tanzim Tarihi":
                                            pb.TanzimTarihi = j;
                                            break;
                                        case "Baslangic Tarihi":
                                            pb.BaslangicTarihi = j;
                                            break;
                                        case "Bitis Tarihi":
                                            pb.BitisTarihi = j;
                                            break;
                                        case "Doviz Tipi":
                                            pb.DovizTipi = j;
                                            break;
                                        case "Kur":
                                            pb.Kur = j;
                                            break;
                                        case "Gider Vergisi":
                                            pb.GiderVergisi = j;
                                            break;
                                        case "Güvence Hesap Payı":
                                            pb.GuvenceHesapPayi = j;
                                            break;
                                        case "Trafik Gelistirme Fonu":
                                            pb.TrafikGelistirmeFonu = j;
                                            break;
                                        case "YSV":
                                            pb.YSV = j;
                                            break;
                                        case "Net Prim":
                                            pb.NetPrim = j;
                                            break;
                                        case "Brüt Prim":
                                            pb.BrutPrim = j;
                                            break;
                                        case "Komisyon":
                                            pb.Komisyon = j;
                                            break;
                                        case "Plaka":
                                            pb.Plaka = j;
                                            break;
                                        case "Rizika Adresi":
                                            pb.RizikoAdres = j;
                                            break;
                                        case "Yabancı Kimlik No":
                                            pb.YabanciKimlikNo = j;
                                            break;
                                        case "Taksit Tarihi":
                                            pb.TaksitTarihi = j;
                                            break;
                                        case "Taksit Tutarı":
                                            pb.TaksitTutari = j;
                                            break;
                                        case "Ürün adı":
                                            pb.UrunAdi = j;
                                            break;
                                        case "Ürün Kodu":
                                            pb.UrunKodu = j;
                                            break;
                                        case "sigorta ettirenin adresi":
                                            pb.SigortaEttirenAdresi = j;
                                            break;
                                        case "sigortalı Doğum tarihi":
                                            pb.DogumTarihi = j;
                                            break;
                                        case "Sigorta Ettiren E-posta Adresi":
                                            pb.SigortaEttirenEPosta = j;
                                            break;
                                        case "Sigorta Ettiren T.C. Kimlik No":
                                            pb.SigortaEttirenTCKimlikNo = j;
                                            break;
                                        case "Sigorta Ettiren Vergi Numarasi":
                                            pb.SigortaEttirenVergiNo = j;
                                            break;
                                        case "Sigorta Ettirenin Ikamet Ettigi Il":
                                            pb.SigortaEttirenIlAdi = j;
                                            break;
                                        case "Sigorta Ettirenin Ikamet Ettigi Ilçe":
                                            pb.SigortaEttirenIlceAdi = j;
                                            break;
                                        case "Sigorta Ettirenin Unvani":
                                            pb.SigortaEttirenAdi = j;
                                            break;
                                        case "sigortalı adresi":
                                            pb.SigortaliAdres = j;
                                            break;
                                        // "Doğum Tarihi" fills SigortaliDogumTarihi, which is
                                        // later kept as text, while "sigortalı Doğum tarihi" fills
                                        // DogumTarihi, which is later parsed as a date.
                                        case "Doğum Tarihi":
                                            pb.SigortaliDogumTarihi = j;
                                            break;
                                        case "Sigortali eposta":
                                            pb.SigortaliEPosta = j;
                                            break;
                                        case "Sigortalıların Ikamet Ettiği Il":
                                            pb.SigortaliIlAdi = j;
                                            break;
                                        case "Sigortalıların Ikamet Ettiği Ilçe":
                                            pb.SigortaliIlceAdi = j;
                                            break;
                                        case "Sigortali T.C. Kimlik No":
                                            pb.TCKimlikNo = j;
                                            break;
                                        case "Sigortali Vergi Numarasi":
                                            pb.VergiNo = j;
                                            break;
                                        case "Sigortali Unvani":
                                            pb.SigortaliUnvan = j;
                                            break;
                                        case "Daimi Mürtehin":
                                            pb.DainMurtehin = j;
                                            break;
                                        case "Sanal Pos":
                                            pb.SanalPos = j;
                                            break;
                                        case "Onceki_Sirketkodu":
                                            pb.OncekiSirketKodu = j;
                                            break;
                                        case "Onceki_Acenteno":
                                            pb.OncekiAcenteKodu = j;
                                            break;
                                        case "Onceki_Policeno":
                                            pb.OncekiPoliceNo = j;
                                            break;
                                        case "Onceki_Yenilemeno":
                                            pb.OncekiYenilemeNo = j;
                                            break;
                                        case "Arac Model Yili":
                                            pb.AracModelYili = j;
                                            break;
                                        case "Arac Markasi":
                                            pb.AracMarkasi = j;
                                            break;
                                        case "Marka Kodu":
                                            pb.MarkaKodu = j;
                                            break;
                                        case "Tip Kodu":
                                            pb.TipKodu = j;
                                            break;
                                        case "Tescil Belge":
                                            pb.TescilBelge = j;
                                            break;
                                        case "Arac Kullanim Tarzi":
                                            pb.AracKullanimTarzi = j;
                                            break;
                                        case "Arac Marka Tipi":
                                            pb.AracMarkaTipi = j;
                                            break;
                                        case "Arac Motor No":
                                            pb.AracMotorNo = j;
                                            break;
                                        case "Arac Sasi No":
                                            pb.AracSasiNo = j;
                                            break;
                                        case "Trafik Tescil Tarihi":
                                            pb.TrafikTescilTarihi = j;
                                            break;
                                        case "Arac Trafik Cikti Tarihi":
                                            pb.AracTrafikCikis = j;
                                            break;
                                        case "Arac Yolcu Sayisi":
                                            pb.AracYolcuSayisi = j;
                                            break;
                                        case "Dask Police No":
                                            pb.DaskPoliceNo = j;
                                            break;
                                        // This column is used only when "Onceki_Policeno" gives an
                                        // empty value.
                                        case "Onceki Police No":
                                            pb.OncekiPoliceNo2 = j;
                                            break;
                                    }
                            }
                        }
                        else
                        {
                            // A filled policy number starts a new policy; an empty one marks a
                            // possible follow-up installment row. The header must include "Poliçe
                            // No", because PoliceNo is read here without an index check.
                            if (!string.IsNullOrEmpty(cols[pb.PoliceNo].ToString()))
                            {
                                // The row is counted as read before the duplicate check, so
                                // IsOkunan includes both new and already recorded policies.
                                IsOkunan++;
                                barDurum.Durum++;
                                // These three values stay set after this row. Follow-up rows use
                                // them to find the policy they belong to.
                                policeNo = cols[pb.PoliceNo].ToString();
                                zeyilNo = cols[pb.ZeyilNo].ToString();
                                yenilemeNo = cols[pb.YenilemeNo].ToString();

                                // Exists compares exact strings, so "5" and "05" count as
                                // different numbers here.
                                var kayitli = kontrol.Exists(x => x.PoliceNo == policeNo && x.ZeyilNo == zeyilNo && x.YenilemeNo == yenilemeNo);

                                if (!kayitli)
                                {
                                    ps.SirketAdi = "Magdeburger";
                                    ps.SirketKodu = "69";
                                    // The record keeps the three numbers exactly as read, the same
                                    // strings used for the kontrol check and for matching
                                    // follow-up rows.
                                    ps.PoliceNo = policeNo;
                                    ps.ZeyilNo = zeyilNo;
                                    ps.YenilemeNo = yenilemeNo;
                                    // Slashes become dots and outer spaces are trimmed before
                                    // parsing in the current culture. "15/03/2020" becomes
                                    // "15.03.2020", and a date cell's "15.03.2020 00:00:00"
                                    // keeps its time apart. A value that still fails to parse
                                    // throws, and the whole row is dropped by the row-level catch.
                                    if (pb.TanzimTarihi > -1)
                                        ps.TanzimTarihi = DateTime.Parse(cols[pb.TanzimTarihi].ToString().Replace("/", ".").Trim());
                                    if (pb.BaslangicTarihi > -1)
                                        ps.BaslangicTarihi = DateTime.Parse(cols[pb.BaslangicTarihi].ToString().Replace("/", ".").Trim());
                                    if (pb.BitisTarihi > -1)
                                        ps.BitisTarihi = DateTime.Parse(cols[pb.BitisTarihi].ToString().Replace("/", ".").Trim());
                                    // UrunKodu is read without an index check, so the sheet must
                                    // carry "Ürün Kodu". It is also the key for the branch lookup
                                    // further down.
                                    ps.UrunKodu = cols[pb.UrunKodu].ToString();
                                    if(pb.UrunAdi>-1)
                                        ps.UrunAdi = cols[pb.UrunAdi].ToString();
                                    if(pb.ZeyilKodu>-1)
                                        ps.ZeyilKodu = ps.ZeyilKod = cols[pb.ZeyilKodu].ToString();
                                    if(pb.ZeyilAdi>-1)
                                        ps.ZeyilAdi = cols[pb.ZeyilAdi].ToString();
                                    if (pb.DaskPoliceNo > -1)
                                        ps.DaskPoliceNo = cols[pb.DaskPoliceNo].ToString();
                                    // The agency number comes from the column at pb.AcenteNo when
                                    // that index is above -1; otherwise acenKodu, set by the
                                    // caller, is used.
                                    if (pb.AcenteNo > -1)
                                        ps.AcenteNo = cols[pb.AcenteNo].ToString();
                                    else
                                        ps.AcenteNo = acenKodu;
                                    // Plaka starts empty so that the vehicle block below runs only
                                    // when the sheet gives a plate. Spaces are removed, so "34 AB
                                    // 123" becomes "34AB123".
                                    ps.Plaka = string.Empty;
                                    if(pb.Plaka>-1)
                                        ps.Plaka = cols[pb.Plaka].ToString().Replace(" ",string.Empty);
                                    if (pb.UrunAdi > -1)
                                        ps.UrunAdi = cols[pb.UrunAdi].ToString();
                                    if(pb.SirketKullanici>-1)
                                        ps.SirketKullanici = cols[pb.SirketKullanici].ToString();
                                    // Month and year come from the parsed issue date: an issue
                                    // date of 15.03.2020 gives Ay 3 and Yil 2020.
                                    ps.Ay = ps.TanzimTarihi.Month; ps.Yil = ps.TanzimTarihi.Year;
                                    ps.SirketID = 0;
                                    // Dots become commas before Decimal.Parse in the current
                                    // culture; under a culture whose decimal separator is a comma,
                                    // "1250.75" reads as 1250.75. A value that still fails to
                                    // parse throws, and the row-level catch drops the row and
                                    // counts it in IsHatali.
                                    if (pb.NetPrim > -1)
                                        ps.NetPrim = Decimal.Parse(cols[pb.NetPrim].ToString().Replace('.', ','));
                                    if (pb.BrutPrim > -1)
                                        ps.BrutPrim = Decimal.Parse(cols[pb.BrutPrim].ToString().Replace('.', ','));
                                    if (pb.Komisyon > -1)
                                        ps.Komisyon = Decimal.Parse(cols[pb.Komisyon].ToString().Replace('.', ','));
                                    if (pb.GiderVergisi > -1)
                                        ps.GiderVergisi = Decimal.Parse(cols[pb.GiderVergisi].ToString().Replace('.', ','));
                                    if (pb.YSV > -1)
                                        ps.YSV = Decimal.Parse(cols[pb.YSV].ToString().Replace('.', ','));
                                    if (pb.GuvenceHesapPayi > -1)
                                        ps.GuvenceHesapPayi = Decimal.Parse(cols[pb.GuvenceHesapPayi].ToString().Replace('.', ','));
                                    if (pb.TrafikGelistirmeFonu > -1)
                                        ps.TrafikGelistirmeFonu = Decimal.Parse(cols[pb.TrafikGelistirmeFonu].ToString().Replace('.', ','));
                                    // Only the exact text "EVET" gives true; any other value,
                                    // including an empty cell, gives false.
                                    if (pb.SanalPos > -1)
                                        ps.SanalPos = cols[pb.SanalPos].ToString() == "EVET";
                                    else
                                        ps.SanalPos = SanalPos;

                                    // Without a rate column kuroku stays empty, float.Parse throws
                                    // and the rate falls back to 1. A cell of "30.5" becomes
                                    // "30,5" and parses as 30.5 under a comma-decimal culture; any
                                    // rate that cannot be parsed also gives 1.
                                    var kuroku = string.Empty;
                                    try
                                    {
                                        if (pb.Kur > -1)
                                            kuroku = cols[pb.Kur].ToString();
                                        ps.Kur = float.Parse(kuroku.Replace('.', ','));
                                    }
                                    catch
                                    {
                                        ps.Kur = 1;
                                    }

                                    // The currency text is trimmed; without the column the policy
                                    // is treated as "TL".
                                    if (pb.DovizTipi > -1)
                                        ps.DovizTipi = cols[pb.DovizTipi].ToString().Trim();
                                    else
                                        ps.DovizTipi = "TL";

                                    // Errors in this block are swallowed, so a failed conversion
                                    // leaves the affected TL fields as they were and the row
                                    // continues.
                                    try
                                    {
                                        // A rate of 0 is replaced by 1 so the conversion below
                                        // cannot zero out the amounts. For "TL" the rate is forced
                                        // to 1 and each amount is copied unchanged into its TL
                                        // field.
                                        ps.Kur = string.IsNullOrEmpty(ps.Kur.ToString()) ? 1 : ps.Kur;
                                        if (ps.Kur == 0)
                                            ps.Kur = 1;
                                        if (ps.DovizTipi == "TL")
                                        {
                                            ps.Kur = 1;
                                            ps.NetPrimTL = ps.NetPrim;
                                            ps.BrutPrimTL = ps.BrutPrim;
                                            ps.KomisyonTL = ps.Komisyon;
                                            ps.GiderVergisiTL = ps.GiderVergisi;
                                            ps.YSVTL = ps.YSV;
                                            ps.TrafikGelistirmeFonuTL = ps.TrafikGelistirmeFonu;
                                            ps.GuvenceHesapPayiTL = ps.GuvenceHesapPayi;
                                        }
                                        else
                                        {
                                            // Foreign amounts are multiplied in decimal and
                                            // rounded to 2 places. A net premium of 100 at rate
                                            // 30.5 gives NetPrimTL 3050.00.
                                            ps.NetPrimTL = Math.Round(ps.NetPrim * (decimal)ps.Kur, 2);
                                            ps.BrutPrimTL = Math.Round(ps.BrutPrim * (decimal)ps.Kur, 2);
                                            ps.KomisyonTL = Math.Round(ps.Komisyon * (decimal)ps.Kur, 2);
                                            ps.GiderVergisiTL = Math.Round(ps.GiderVergisi * (decimal)ps.Kur, 2);
                                            ps.YSVTL = Math.Round(ps.YSV * (decimal)ps.Kur, 2);
                                            ps.TrafikGelistirmeFonuTL = Math.Round(ps.TrafikGelistirmeFonu * (decimal)ps.Kur, 2);
                                            ps.GuvenceHesapPayiTL = Math.Round(ps.GuvenceHesapPayi * (decimal)ps.Kur, 2);
                                        }
                                    }
                                    catch { }
                                    // The insured's number comes from the ID column, or from the
                                    // tax column when that is empty; both are read without an
                                    // index check. An 11-character value is treated as a personal
                                    // ID and anything else as a tax number, so a 10-character
                                    // value gives VERGI.
                                    ps.TCVergiNo = cols[pb.TCKimlikNo].ToString();
                                    if (string.IsNullOrEmpty(ps.TCVergiNo))
                                        ps.TCVergiNo = cols[pb.VergiNo].ToString();
                                    ps.SKimlikTipi = ps.TCVergiNo.Length == 11 ? (int)SKimlikTipi.TCKIMLIK : (int)SKimlikTipi.VERGI;
                                    ps.SigortaliUnvan = cols[pb.SigortaliUnvan].ToString();
                                    // For a personal ID the title is split on single spaces. Two
                                    // words give the name and the surname; otherwise the first two
                                    // words form the name and the third the surname, so "AAA BBB
                                    // CCC" gives name "AAA BBB" and surname "CCC". For a tax
                                    // number the whole title becomes the name.
                                    if (ps.TCVergiNo.Length == 11)
                                    {
                                        var unvanSplit = cols[pb.SigortaliUnvan].ToString().Split(' ');
                                        if (unvanSplit.Count() == 2)
                                        {
                                            ps.SigortaliAdi = unvanSplit[0].ToString();
                                            ps.SigortaliSoyadi = unvanSplit[1].ToString();
                                        }
                                        else
                                        {
                                            ps.SigortaliAdi = unvanSplit[0].ToString() + " " + unvanSplit[1].ToString();
                                            ps.SigortaliSoyadi = unvanSplit[2].ToString();
                                        }
                                    }
                                    else ps.SigortaliAdi = ps.SigortaliUnvan;
                                    // Dashes are removed from the phone number, so "555-123-45-67"
                                    // is stored as "5551234567".
                                    if (pb.Telefon > -1)
                                    {
                                        ps.SigortaliTelefon = cols[pb.Telefon].ToString();
                                        ps.SigortaliTelefon = ps.SigortaliTelefon.Replace("-", string.Empty);
                                    }
                                    if (pb.SigortaliEPosta > -1)
                                        ps.SigortaliEPosta = cols[pb.SigortaliEPosta].ToString();
                                    if (pb.SigortaliDogumTarihi > -1)
                                        ps.SigortaliDogumTarihi = cols[pb.SigortaliDogumTarihi].ToString();

                                    if (pb.SigortaEttirenTCKimlikNo > -1)
                                        ps.SigortaEttirenTCVergi = cols[pb.SigortaEttirenTCKimlikNo].ToString();
                                    // When the policyholder's ID is empty, the policyholder's tax
                                    // number column is used.
                                    if (string.IsNullOrEmpty(ps.SigortaEttirenTCVergi))
                                        ps.SigortaEttirenTCVergi = cols[pb.SigortaEttirenVergiNo].ToString();
                                    // The policyholder's ID type follows the same 11-character
                                    // rule as the insured's.
                                    ps.SEKimlikTipi = ps.SigortaEttirenTCVergi.Length == 11 ? (int)SKimlikTipi.TCKIMLIK : (int)SKimlikTipi.VERGI;
                                    // Without a policyholder name column, the insured's title is
                                    // used as the policyholder's name.
                                    if (pb.SigortaEttirenAdi > -1)
                                        ps.SigortaEttirenAdi = cols[pb.SigortaEttirenAdi].ToString();
                                    else
                                        ps.SigortaEttirenAdi = ps.SigortaliUnvan;
                                    // For a personal ID only the first two words are used, the
                                    // first as name and the second as surname: "AAA BBB CCC" gives
                                    // name "AAA" and surname "BBB".
                                    if (ps.SigortaEttirenTCVergi.Length == 11)
                                    {
                                        var unvanSplit = ps.SigortaEttirenAdi.Split(' ');
                                        ps.SigortaEttirenSoyadi = unvanSplit[1];
                                        ps.SigortaEttirenAdi = unvanSplit[0];
                                    }
                                    // Policyholder address, province and district are also written
                                    // to the insured fields; the insured's own columns, when filled,
                                    // take their place further down.
                                    if (pb.SigortaEttirenAdresi > -1)
                                    {
                                        ps.SigortaEttirenAdresi = cols[pb.SigortaEttirenAdresi].ToString();
                                        ps.SigortaliAdres = cols[pb.SigortaEttirenAdresi].ToString();
                                    }
                                    if (pb.SigortaEttirenIlAdi > -1)
                                    {
                                        ps.SigortaEttirenIlAdi = cols[pb.SigortaEttirenIlAdi].ToString();
                                        ps.SigortaliIlAdi = cols[pb.SigortaEttirenIlAdi].ToString();
                                    }
                                    if (pb.SigortaEttirenIlceAdi > -1)
                                    {
                                        ps.SigortaEttirenIlceAdi = cols[pb.SigortaEttirenIlceAdi].ToString();
                                        ps.SigortaliIlceAdi = cols[pb.SigortaEttirenIlceAdi].ToString();
                                    }
                                    if (pb.SigortaliAdres > -1 && cols[pb.SigortaliAdres].ToString() != string.Empty)
                                        ps.SigortaliAdres = cols[pb.SigortaliAdres].ToString();
                                    if (pb.SigortaliIlAdi > -1 && cols[pb.SigortaliIlAdi].ToString() != string.Empty)
                                        ps.SigortaliIlAdi = cols[pb.SigortaliIlAdi].ToString();
                                    if (pb.SigortaliIlceAdi > -1 && cols[pb.SigortaliIlceAdi].ToString() != string.Empty)
                                        ps.SigortaliIlceAdi = cols[pb.SigortaliIlceAdi].ToString();
                                    if (pb.SigortaEttirenEPosta > -1)
                                        ps.SigortaEttirenEPosta = cols[pb.SigortaEttirenEPosta].ToString();
                                    // Parsed in the current culture without the slash replacement
                                    // used for the policy dates. A value that fails leaves
                                    // DogumTarihi unset and the row continues.
                                    if (pb.DogumTarihi > -1)
                                        try
                                        {
                                            ps.DogumTarihi = DateTime.Parse(cols[pb.DogumTarihi].ToString());
                                        }
                                        catch { }
                                    // When the insured has no title and shares the policyholder's
                                    // number or has none, the insured is filled from the
                                    // policyholder and split the same way as above. Failures here
                                    // are ignored.
                                    if ((string.IsNullOrEmpty(ps.SigortaliUnvan) && (ps.TCVergiNo == ps.SigortaEttirenTCVergi || ps.TCVergiNo == string.Empty)))
                                    {
                                        try
                                        {
                                            ps.TCVergiNo = ps.SigortaEttirenTCVergi;
                                            ps.SKimlikTipi = ps.SEKimlikTipi;
                                            // The title is rebuilt from the policyholder's name
                                            // and surname and trimmed, so a name "AAA" with an
                                            // empty surname gives "AAA" with no trailing space.
                                            ps.SigortaliUnvan = (ps.SigortaEttirenAdi + " " + ps.SigortaEttirenSoyadi).Trim();
                                            if (ps.TCVergiNo.Length == 11)
                                            {
                                                var unvanSplit = ps.SigortaliUnvan.Split(' ');
                                                if (unvanSplit.Count() == 2)
                                                {
                                                    ps.SigortaliAdi = unvanSplit[0].ToString();
                                                    ps.SigortaliSoyadi = unvanSplit[1].ToString();
                                                }
                                                else
                                                {
                                                    ps.SigortaliAdi = unvanSplit[0].ToString() + " " + unvanSplit[1].ToString();
                                                    ps.SigortaliSoyadi = unvanSplit[2].ToString();
                                                }
                                            }
                                            else ps.SigortaliAdi = ps.SigortaliUnvan;
                                        }
                                        catch { }
                                    }
                                    // Reached when the policyholder still has no number after both
                                    // columns. The insured's identity, address and ID type are
                                    // then copied to the policyholder; SigortaEttirenUnvan is set
                                    // only on this path.
                                    if (string.IsNullOrEmpty(ps.SigortaEttirenTCVergi))
                                    {
                                        ps.SigortaEttirenTCVergi = ps.TCVergiNo;
                                        ps.SigortaEttirenUnvan = ps.SigortaliUnvan;
                                        ps.SigortaEttirenAdi = ps.SigortaliAdi;
                                        ps.SigortaEttirenSoyadi = ps.SigortaliSoyadi;
                                        ps.SigortaEttirenAdresi = ps.SigortaliAdres;
                                        ps.SigortaEttirenIlAdi = ps.SigortaliIlAdi;
                                        ps.SigortaEttirenIlceAdi = ps.SigortaliIlceAdi;
                                        ps.SEKimlikTipi = ps.SKimlikTipi;
                                    }

                                    if (pb.RizikoAdres > -1)
                                        ps.RizikoAdres = cols[pb.RizikoAdres].ToString();

                                    // Previous-policy fields are copied as text when their columns
                                    // exist.
                                    if (pb.OncekiAcenteKodu > -1)
                                        ps.OncekiAcenteKodu = cols[pb.OncekiAcenteKodu].ToString();
                                    if (pb.OncekiPoliceNo > -1)
                                        ps.OncekiPoliceNo = cols[pb.OncekiPoliceNo].ToString();
                                    if (pb.OncekiSirketKodu > -1)
                                        ps.OncekiSirketKodu = cols[pb.OncekiSirketKodu].ToString();
                                    if (pb.OncekiYenilemeNo > -1)
                                        ps.OncekiYenilemeNo = cols[pb.OncekiYenilemeNo].ToString();
                                    if (pb.OncekiPoliceNo2 > -1 && string.IsNullOrEmpty(ps.OncekiPoliceNo))
                                        ps.OncekiPoliceNo = cols[pb.OncekiPoliceNo2].ToString();

                                    // Vehicle fields are kept as raw text; they feed the vehicle
                                    // record built below when the row has a plate.
                                    if (pb.AracModelYili > -1)
                                        ps.AracModelYili = cols[pb.AracModelYili].ToString();
                                    if (pb.AracMarkaTipi > -1)
                                        ps.AracMarkaTipi = cols[pb.AracMarkaTipi].ToString();
                                    if (pb.AracMarkasi > -1)
                                        ps.AracMarkasi = cols[pb.AracMarkasi].ToString();
                                    if (pb.AracMotorNo > -1)
                                        ps.AracMotorNo = cols[pb.AracMotorNo].ToString();
                                    if (pb.AracSasiNo > -1)
                                        ps.AracSasiNo = cols[pb.AracSasiNo].ToString();
                                    // Brand and type codes are joined into one string, so "123"
                                    // and "456" give "123456".
                                    if (pb.MarkaKodu > -1)
                                        ps.AracKodu = cols[pb.MarkaKodu].ToString();
                                    if (pb.TipKodu > -1)
                                        ps.AracKodu += cols[pb.TipKodu].ToString();
                                    if (pb.TescilBelge > -1)
                                        ps.TescilBelge = cols[pb.TescilBelge].ToString();
                                    if (pb.AracKullanimTarzi > -1)
                                        ps.AracKullanimTarzi = cols[pb.AracKullanimTarzi].ToString();
                                    if (pb.AracYolcuSayisi > -1)
                                        ps.AracYolcuSayisi = cols[pb.AracYolcuSayisi].ToString();
                                    // Vehicle dates keep only their date part, as "dd.MM.yyyy".
                                    if (pb.TrafikTescilTarihi > -1)
                                        ps.TrafikTescilTarihi = cols[pb.TrafikTescilTarihi].ToString().Replace("/", ".").Trim().Split(' ')[0];
                                    if (pb.AracTrafikCikis > -1)
                                        ps.AracTrafikCikis = cols[pb.AracTrafikCikis].ToString().Replace("/", ".").Trim().Split(' ')[0];
                                    // The plate is normalised and a vehicle record is attached
                                    // only when the sheet gave a non-empty plate.
                                    if (ps.Plaka != string.Empty)
                                    {
                                        try
                                        {
                                            // Counts the digits among the first two characters. A
                                            // plate such as "6ABC12" has one, so a leading zero
                                            // gives "06ABC12". A plate shorter than two characters
                                            // throws here and is left as it is.
                                            var plakaNum = string.Empty;
                                            var plaka = ps.Plaka.Substring(0, 2);
                                            foreach (var x in plaka)
                                            {
                                                if (char.IsDigit(x))
                                                    plakaNum += x;
                                            }
                                            if (plakaNum.Length == 1)
                                                ps.Plaka = "0" + ps.Plaka;
                                            else if (plakaNum.Length == 3)
                                                ps.Plaka = ps.Plaka.Substring(1);
                                        }
                                        catch { }
                                        try
                                        {
                                            // ps.Arac is assigned before its fields are filled, so
                                            // a failure part-way, such as an unparsable date,
                                            // leaves a partly filled vehicle on the policy rather
                                            // than none.
                                            ps.Arac = new ServicePolice.AracSurregate();
                                            ps.Arac.AracKodu = ps.AracKodu;
                                            ps.Arac.KimlikNo = ps.TCVergiNo;
                                            ps.Arac.KisiSayisi = ps.AracYolcuSayisi;
                                            ps.Arac.KullanimSekli = string.Empty;
                                            ps.Arac.KullanimTarzi = ps.AracKullanimTarzi;
                                            ps.Arac.Marka = ps.AracMarkasi;
                                            ps.Arac.MarkaTip = ps.AracMarkaTipi;
                                            ps.Arac.ModelYili = ps.AracModelYili;
                                            ps.Arac.MotorNo = ps.AracMotorNo;
                                            ps.Arac.Plaka = ps.Plaka;
                                            ps.Arac.RuhsatSahibi = ps.SigortaliUnvan;
                                            ps.Arac.SasiNo = ps.AracSasiNo;
                                            ps.Arac.TescilKod = ps.tescilKod;
                                            ps.Arac.TescilNo = ps.tescilNo;
                                            ps.Arac.Renk = string.Empty;
                                            ps.Arac.ImalatDurumu = string.Empty;
                                            ps.Arac.SilindirHacmi = string.Empty;
                                            ps.Arac.MotorGucu = string.Empty;

                                            // Codes longer than five characters are split into a
                                            // three-character brand code and the rest as type
                                            // code: "123456" gives "123" and "456". A code of five
                                            // characters or fewer leaves both unset.
                                            if (ps.AracKodu != null && ps.AracKodu.Length > 5)
                                            {
                                                ps.Arac.MarkaKodu = ps.AracKodu.Substring(0, 3);
                                                ps.Arac.TipKodu = ps.AracKodu.Substring(3);
                                            }
                                            // ParseExact needs exactly "dd.MM.yyyy", which the
                                            // earlier slash replacement and time stripping aim to
                                            // produce. Without a traffic exit date, 1 January of
                                            // the model year is used, so model year "2018" gives
                                            // 01.01.2018.
                                            if (!string.IsNullOrEmpty(ps.TrafikTescilTarihi))
                                                ps.Arac.TescilTarihi = DateTime.ParseExact(ps.TrafikTescilTarihi, "dd.MM.yyyy", null);
                                            if (!string.IsNullOrEmpty(ps.AracTrafikCikis))
                                                ps.Arac.TrafikCikisTarihi = DateTime.ParseExact(ps.AracTrafikCikis, "dd.MM.yyyy", null);
                                            else ps.Arac.TrafikCikisTarihi = DateTime.ParseExact("01.01." + ps.AracModelYili, "dd.MM.yyyy", null);
                                        }
                                        catch { }
                                    }

                                    try
                                    {
                                        // Branch name and number come from the shared Branslar
                                        // list, keyed by product code. An unknown code gets
                                        // BransNo 19 and no branch name, and lookup failures are
                                        // ignored.
                                        var brans = Branslar.branslar.Find(x => x.UrunKodu == ps.UrunKodu);
                                        if (brans != null)
                                        {
                                            ps.Brans = brans.BransAdi;
                                            ps.BransNo = brans.BransNo;
                                        }
                                        else
                                            ps.BransNo = 19;
                                    }
                                    catch { }

                                    // With an "Iptal" column, the policy is active unless that
                                    // cell is exactly "EVET". Without the column, a gross premium
                                    // of zero or more means active and a negative one means
                                    // inactive, so -120 gives false.
                                    if (pb.isAktif > -1)
                                        ps.isAktif = cols[pb.isAktif].ToString() != "EVET";
                                    else
                                        ps.isAktif = ps.BrutPrim >= 0;

                                    try
                                    {
                                        // An empty endorsement code becomes "0", which skips the
                                        // lookup. Any other code is replaced by the first item
                                        // from ZeyilTipi.Zeyil, or by "Bilinmiyor" when that item
                                        // is null. The second item, when present, sets isAktif
                                        // only if the sheet had no "Iptal" column.
                                        if (string.IsNullOrEmpty(ps.ZeyilKodu)) ps.ZeyilKodu = "0";
                                        if (ps.ZeyilKodu != "0" && ps.ZeyilKodu != null)
                                        {
                                            var zeyilItems = ZeyilTipi.Zeyil(ps.ZeyilKodu, "Magdeburger");
                                            ps.ZeyilKodu = zeyilItems[0] == null ? "Bilinmiyor" : zeyilItems[0].ToString();
                                            if (zeyilItems[1] != null && pb.isAktif == -1)
                                                ps.isAktif = bool.Parse(zeyilItems[1].ToString());
                                        }
                                    }
                                    catch { }

                                    try
                                    {
                                        // Every new policy gets a fresh list holding installment
                                        // 1, taken from this row. If the date or amount fails to
                                        // parse, the exception is ignored and the list stays
                                        // empty.
                                        ps.Taksit = new List<ServicePolice.TaksitlerSurregate>();
                                        var taksit = new ServicePolice.TaksitlerSurregate();
                                        taksit.TaksitNo = 1;
                                        // The date uses the same slash-to-dot rule as the policy
                                        // dates; without a date column, the installment is added
                                        // with no date set here.
                                        if (pb.TaksitTarihi > -1)
                                            taksit.Tarih = Convert.ToDateTime(cols[pb.TaksitTarihi].ToString().Replace("/", ".").Trim());
                                        if (pb.TaksitTutari > -1)
                                            taksit.Tutar = Decimal.Parse(cols[pb.TaksitTutari].ToString().Replace(".", ","));
                                        // On negative-premium policies a positive installment is
                                        // negated: 250 becomes -250.
                                        if (ps.BrutPrim < 0 && taksit.Tutar > 0) taksit.Tutar = taksit.Tutar * -1;
                                        // Each installment starts with nothing paid, isSirket true
                                        // and the policy's SanalPos value.
                                        taksit.OdenenTutar = 0;
                                        taksit.SanalPos = ps.SanalPos;
                                        taksit.isSirket = true;
                                        ps.Taksit.Add(taksit);
                                    }
                                    catch { }

                                    ps.DisAcente = false;
                                    // Only records added here can later receive follow-up
                                    // installments. Follow-up rows of a policy skipped as already
                                    // recorded find nothing in aktarimListesi and are ignored.
                                    aktarimListesi.Add(ps);
                                    IsTransfer++;
                                    barDurum.Durum++;
                                }
                                else if (kayitli)
                                {
                                    // An already known policy only raises IsKayitli; nothing else
                                    // is stored for it.
                                    IsKayitli++;
                                }
                                // The stage counter advances once more for every policy row, new
                                // or known, on top of the earlier steps.
                                barDurum.Durum++;
                            }
                            else if (pb.TaksitTarihi > -1 && pb.TaksitTutari > -1 && policeNo != string.Empty)
                            {
                                // The follow-up row is matched to the last policy seen by policy,
                                // endorsement and renewal number.
                                ps = aktarimListesi.Where(x => x.PoliceNo == policeNo && x.ZeyilNo == zeyilNo && x.YenilemeNo == yenilemeNo).FirstOrDefault();
                                // A follow-up row whose policy is not in aktarimListesi is ignored
                                // without being counted. So is any row arriving before the first
                                // policy row, because policeNo is still empty then.
                                if (ps != null)
                                {
                                    // The date is parsed first so repeats can be caught: a row
                                    // whose date equals one already on the policy adds nothing. A
                                    // date or amount that fails to parse throws, and the row is
                                    // counted in IsHatali.
                                    var tarih = Convert.ToDateTime(cols[pb.TaksitTarihi].ToString().Replace("/", ".").Trim());
                                    if (ps.Taksit.Find(x => x.Tarih == tarih) == null)
                                    {
                                        var taksit = new ServicePolice.TaksitlerSurregate();
                                        // Numbering continues from the list: a policy holding
                                        // installment 1 gets number 2 from its first new follow-up
                                        // row.
                                        taksit.TaksitNo = ps.Taksit.Count + 1;
                                        taksit.Tarih = tarih;
                                        taksit.Tutar = Decimal.Parse(cols[pb.TaksitTutari].ToString().Replace(".", ","));
                                        if (ps.BrutPrim < 0 && taksit.Tutar > 0) taksit.Tutar = taksit.Tutar * -1;
                                        taksit.OdenenTutar = 0;
                                        taksit.SanalPos = ps.SanalPos;
                                        taksit.isSirket = true;
                                        ps.Taksit.Add(taksit);
                                    }
                                }
                            }
                        }

                    }
                    catch { IsHatali++; }
                    // i moves forward even when the row failed, so one bad row never stops the
                    // loop; the failed row is counted in IsHatali.
                    i++;
                    // Stops once i reaches the reader's row count. Because i started at the header
                    // index, the last rows are limited by this check, not by Read().
                    if (excelReader.RowCount <= i)
                        break;
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
