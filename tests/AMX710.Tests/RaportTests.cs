/*
 * Checks the printed report by rendering it to bitmaps and finding where a given text is drawn.
 * Pasy compares the page rendered normally with the page rendered after one string field is
 * blanked, so only the rows touched by that text differ.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Reflection;
using AMX710_New;
using Xunit;

namespace AMX710.Tests
{
    public class RaportTests : Testy
    {
        // Strona raportu narysowana przez dokument okna podgladu
        static Bitmap Strona(printWindow p)
        {
            PrintDocument d = Pole<PrintDocument>(p, "printDocument1");
            PreviewPrintController c = new PreviewPrintController();
            d.PrintController = c;
            d.Print();
            // Copies the first preview page so the bitmap outlives the print controller's images.
            return new Bitmap(c.GetPreviewPageInfo()[0].Image);
        }

        // Poczatki pasow strony, w ktorych rysowany jest tekst z pola o podanej nazwie
        static List<int> Pasy(printWindow p, string pole)
        {
            FieldInfo f = typeof(printWindow).GetField(pole, BindingFlags.NonPublic | BindingFlags.Instance);
            Bitmap z = Strona(p);
            object tekst = f.GetValue(p);
            f.SetValue(p, "");
            Bitmap bez = Strona(p);
            f.SetValue(p, tekst);

            List<int> pasy = new List<int>();
            bool poprzedni = false;
            for (int y = 0; y < z.Height; y++)
            {
                bool rozny = false;
                for (int x = 0; (x < z.Width) && !rozny; x++)
                {
                    rozny = z.GetPixel(x, y) != bez.GetPixel(x, y);
                }
                // Only the first row of each run of differing rows is recorded; if rows 10 to 12
                // and row 40 differ, the result is [10, 40].
                if (rozny && !poprzedni)
                {
                    pasy.Add(y);
                }
                poprzedni = rozny;
            }
            return pasy;
        }

        [Fact]
        public void Raport_PrzodNegatywnyBokPozytywnyWynikNegatywny()
        {
            Miernik("4096 72.5\n8192 71.0\n");
            AmxMeter a = new AmxMeter();
            printWindow p = new printWindow();
            a.add(p);
            a.setPrgPrzod(75);
            a.setPrgBok(70);
            a.setCity("");
            a.setAMX710Comm(new amx710_USB());
            Assert.Equal(0, a.getMeas());
            // Raport zaznacza pomiary wg listy okna glownego
            a.setMeasureActive(0);
            a.setMeasureActive(1);

            // Front 72.5 is below the front threshold of 75 and side 71.0 is above 70, so the
            // assertions expect the negative text above and below the single positive band.
            List<int> negatywny = Pasy(p, "Fraport_negatywny");
            List<int> pozytywny = Pasy(p, "Fraport_pozytywny");

            Assert.Equal(2, negatywny.Count);
            Assert.Single(pozytywny);
            Assert.True(negatywny[0] < pozytywny[0] && pozytywny[0] < negatywny[1]);
        }
    }
}
