namespace TBLibrary
{
    /// <summary>
    /// Progress of a transfer. The host program's progress bar reads Durum; the readers only
    /// advance it.
    /// </summary>
    public class tbar
    {
        public class BarDurum
        {
            public int Durum;
        }
    }

    /// <summary>
    /// Status texts for the codes the transfer classes pass: 0 when a transfer starts, 10 when
    /// the file has been read and 5 when it failed. Any other code gives an empty text.
    /// </summary>
    public static class Durum
    {
        public static string Log(int kod)
        {
            switch (kod)
            {
                case 0:
                    return "Transfer başladı";
                case 10:
                    return "Dosya okundu";
                case 5:
                    return "Transfer sırasında hata oluştu";
                default:
                    return string.Empty;
            }
        }
    }
}
