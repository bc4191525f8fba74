/*
 * Tests reading measurements from the meter over USB, through a replaced device object, from four
 * serial bytes and from a saved file. The USB tests first write the meter's lines with Miernik,
 * then let AmxMeter read them through amx710_USB. getMeas returns 0 on success, and getDataSource
 * reports 2 after a USB read and 1 after a file read.
 */
using System.IO;
using AMX710_New;
using Xunit;

namespace AMX710.Tests
{
    public class PomiaryTests : Testy
    {
        // Urzadzenie zwracajace podana odpowiedz
        class Odpowiedz : amx710Comm
        {
            byte[] dane;

            public Odpowiedz(byte[] d)
            {
                dane = d;
                name = "USB";
            }

            public override bool usbInit()
            {
                return true;
            }

            /// <summary>
            /// Hands back the fixed bytes as if they were received and sets length to their count;
            /// usbInit always succeeds, so only the reply content decides the result of getMeas.
            /// </summary>
            public override void getData(byte[] buffer, ref int length)
            {
                dane.CopyTo(buffer, 0);
                length = dane.Length;
            }
        }

        [Fact]
        public void Usb_OdczytPomiarowZMiernika()
        {
            Miernik("4096 72.5\n8192 65.0\n");
            AmxMeter a = new AmxMeter();
            a.setAMX710Comm(new amx710_USB());

            Assert.Equal(0, a.getMeas());
            // Only two lines were supplied, yet the count is 10; the unused slots read with
            // glassType 0.
            Assert.Equal(10, a.getNumberOfMeas());
            Assert.Equal(4096, a.getMeasure(0).glassType);
            Assert.Equal(72.5f, a.getMeasure(0).transparency);
            // The stored form is type | (value * 10 << 16): 4096 | (725 << 16) = 4096 + 47513600 =
            // 47517696.
            Assert.Equal(4096 | (725 << 16), a.getMeasure(0).data);
            Assert.Equal(8192, a.getMeasure(1).glassType);
            Assert.Equal(65.0f, a.getMeasure(1).transparency);
            Assert.Equal(0, a.getMeasure(2).glassType);
            Assert.Equal(2, a.getDataSource());
        }

        [Fact]
        public void Usb_BrakMiernika()
        {
            Miernik(null);
            AmxMeter a = new AmxMeter();
            a.setAMX710Comm(new amx710_USB());

            Assert.Equal(1, a.getMeas());
            Assert.Equal(0, a.getNumberOfMeas());
        }

        [Fact]
        public void Usb_PonownyUsbInitZamykaPoprzednieUrzadzenie()
        {
            Miernik("4096 72.5\n");
            amx710_USB u = new amx710_USB();
            Assert.True(u.usbInit());
            UsbDevice poprzednie = Pole<UsbDevice>(u, "usbObj");

            Assert.True(u.usbInit());
            Assert.False(poprzednie.getStatus());
            u.usbClose();
        }

        [Fact]
        public void Usb_BlednaSumaKontrolnaIBrakOdpowiedzi()
        {
            AmxMeter a = new AmxMeter();
            a.setAMX710Comm(new Odpowiedz(new byte[41]));
            // Forty-one zero bytes give result 2, while an empty reply gives 1, the same result as
            // when no meter file exists.
            Assert.Equal(2, a.getMeas());

            a.setAMX710Comm(new Odpowiedz(new byte[0]));
            Assert.Equal(1, a.getMeas());
        }

        [Fact]
        public void Com_MeasInfoDekodujePomiar()
        {
            // The bytes form little-endian pairs: 0xD5 + 0x02 * 256 = 725, and 725 times 0.1 is
            // 72.5; 0x00 + 0x10 * 256 = 4096, the przod type.
            MeasInfo m = new MeasInfo(new byte[] { 0xD5, 0x02, 0x00, 0x10 });

            Assert.Equal(72.5, m.MeasurementValueGet(), 6);
            Assert.Equal((ushort)AmxMeter.typyObiektu.przod, m.MeasurementObjectGet());
        }

        [Fact]
        public void Plik_ReadDataWczytujePomiaryIBrakPomiarow()
        {
            string plik = Path.GetTempFileName();
            File.WriteAllLines(plik, new string[] { (4096 | (725 << 16)).ToString(), "0", (16384 | (710 << 16)).ToString() });
            AmxMeter a = new AmxMeter();

            Assert.True(a.readData(plik));
            // The line "0" is not counted, so three lines yield two measurements; 16384 | (710 <<
            // 16) decodes to bok2 at 71.0.
            Assert.Equal(2, a.getNumberOfMeas());
            Assert.Equal(4096, a.getMeasure(0).glassType);
            Assert.Equal(72.5f, a.getMeasure(0).transparency);
            Assert.Equal(16384, a.getMeasure(1).glassType);
            Assert.Equal(71.0f, a.getMeasure(1).transparency);
            Assert.Equal(1, a.getDataSource());

            File.WriteAllText(plik, "abc\n");
            Assert.False(a.readData(plik));
            // A line that is not a number makes readData fail and leaves zero measurements, even
            // after an earlier good read.
            Assert.Equal(0, a.getNumberOfMeas());
            File.Delete(plik);
        }
    }
}
