/*
 * Runs from the command line in one of two modes. With "polbills" it deserializes the given XML
 * file into PolBills and prints its ids, dates, list counts and sums. Otherwise it picks one of
 * three transfer classes by the first argument and gives it the input file, the pool endpoint and
 * fixed credentials. It then calls Transfer, waits briefly for the pool's saved count, and prints
 * the counters and each returned policy with its installments. Bad arguments return 1.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.ServiceModel;
using System.Threading;
using System.Xml.Serialization;
using TransferLibrary;
using TransferLibrary.ServicePolice;

/// <summary>
/// Does the host program's part: runs one insurer's transfer against the pool service, or reads
/// a PolBills document, and prints what came out.
/// </summary>
class Program
{
    static int Main(string[] args)
    {
        // The polbills mode needs two arguments and every other mode three: "polbills a.xml"
        // passes, while "emaa a.xlsx" has only two and prints the usage text.
        if (args.Length < 2 || (args[0] != "polbills" && args.Length < 3))
        {
            Console.WriteLine("Example.exe <emaa|hayat|magdeburger> <input file> <pool address>");
            Console.WriteLine("Example.exe polbills <file>");
            return 1;
        }
        // The readers parse numbers and dates as the Turkish host program did.
        Thread.CurrentThread.CurrentCulture = new CultureInfo("tr-TR");

        if (args[0] == "polbills")
        {
            PolBills fatura;
            using (var okuyucu = File.OpenRead(args[1]))
                fatura = (PolBills)new XmlSerializer(typeof(PolBills)).Deserialize(okuyucu);
            Console.WriteLine("PolicyNo {0}, ProposalNo {1}, Policies_Id {2}, Renewals_Id {3}, Groups_Id {4}, PolTrans_Id {5}",
                fatura.PolicyNo, fatura.ProposalNo, fatura.Policies_Id, fatura.Renewals_Id, fatura.Groups_Id, fatura.PolTrans_Id);
            Console.WriteLine("StartDate {0}, EndDate {1}, IssueDate {2}", fatura.StartDate, fatura.EndDate, fatura.IssueDate);
            // A missing wrapper element leaves its property null, so null is passed on and Sayi
            // prints "yok" instead of the line throwing.
            Console.WriteLine("Insurers {0}, Insureds {1}, Products {2}, BillDetails {3}", Sayi(fatura.Insurers == null ? null : fatura.Insurers.Insurer),
                Sayi(fatura.Insureds == null ? null : fatura.Insureds.Insured), Sayi(fatura.Products == null ? null : fatura.Products.Product),
                Sayi(fatura.BillDetails == null ? null : fatura.BillDetails.BillDetail));
            Console.WriteLine("SumSP {0}, SumTP {1}, SumBP {2}", Toplam(fatura.SumSP), Toplam(fatura.SumTP), Toplam(fatura.SumBP));
            return 0;
        }

        // dynamic lets one variable hold three classes that share no type here; their members are
        // bound at run time, so a member one of them lacks fails only when that line is reached.
        dynamic aktarim;
        if (args[0] == "emaa")
            aktarim = new tEmaa();
        else if (args[0] == "hayat")
            aktarim = new tQuickHayat();
        else if (args[0] == "magdeburger")
            aktarim = new tMagdeburger();
        else
        {
            Console.WriteLine("unknown company: " + args[0]);
            return 1;
        }
        aktarim.Dosya = args[1];
        aktarim.epPolice = new EndpointAddress(args[2]);
        aktarim.perKullanici = "acente";
        aktarim.perSifre = "sifre";
        // The wait below runs only while the returned list is non-empty and IsKaydedilen is still
        // 0, for at most 50 rounds of 100 ms, about 5 seconds; if the count never arrives, the
        // counters are printed anyway.
        List<PoliceSurrogate> police = aktarim.Transfer();

        // The pool answers on another thread; wait a few seconds at most for its count.
        for (int i = 0; i < 50 && police.Count > 0 && aktarim.IsKaydedilen == 0; i++)
            Thread.Sleep(100);
        Console.WriteLine("IsOkunan {0}, IsTransfer {1}, IsKayitli {2}, IsKaydedilen {3}",
            aktarim.IsOkunan, aktarim.IsTransfer, aktarim.IsKayitli, aktarim.IsKaydedilen);
        foreach (PoliceSurrogate p in police)
        {
            Console.WriteLine("{0}/{1}/{2} {3} {4} net {5} brüt {6} brüt TL {7}, {8} taksit", p.PoliceNo, p.ZeyilNo, p.YenilemeNo,
                p.SigortaliAdi, p.SigortaliSoyadi, p.NetPrim, p.BrutPrim, p.BrutPrimTL, p.Taksit == null ? 0 : p.Taksit.Count);
            if (p.Taksit != null)
                foreach (TaksitlerSurregate t in p.Taksit)
                    Console.WriteLine("    taksit {0}: {1:dd.MM.yyyy} {2}", t.TaksitNo, t.Tarih, t.Tutar);
        }
        return 0;
    }

    static string Sayi<T>(List<T> liste)
    {
        return liste == null ? "yok" : liste.Count.ToString();
    }

    static string Toplam(Sum toplam)
    {
        // Under the tr-TR culture set above, the values 1.5 and 2 print as "1,5 2".
        return toplam == null || toplam.Values == null ? "yok" : string.Join(" ", toplam.Values);
    }
}
