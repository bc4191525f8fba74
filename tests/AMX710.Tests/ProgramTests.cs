/*
 * Tests that Form1 and the settings window take their language, port and thresholds from the
 * registry-backed TransparencyTester and pass changes on to their observers. A value set on one
 * TransparencyTester is visible to a new instance, so the tests write the settings first and then
 * construct the object under test. Each test starts with the key deleted, so the defaults checked
 * here are what an unconfigured program sees.
 */
using System.Windows.Forms;
using AMX710_New;
using Xunit;

namespace AMX710.Tests
{
    public class ProgramTests : Testy
    {
        [Fact]
        public void Start_Form1WJezykuZRejestruZObserwatorami()
        {
            // Language 2 is German, so the main window title comes up in German.
            new TransparencyTester().setLanguage(2);

            using (Form1 f = new Form1())
            {
                Assert.StartsWith("Messgerät der Lichtdurchlässigkeit", f.Text);
                // With the key deleted the port name defaults to "USB", so the USB menu item is
                // checked.
                Assert.True(Pole<ToolStripMenuItem>(f, "uSBToolStripMenuItem").Checked);

                AmxMeter a710 = Pole<AmxMeter>(f, "a710");
                a710.setLanguage(1);
                // notify makes all four windows read the language again, so each title switches to
                // English.
                a710.notify();
                Assert.StartsWith("Automotive Glass Transparency Meter", f.Text);
                Assert.Equal("Settings", Pole<Form>(f, "sWin").Text);
                Assert.Equal("About", Pole<Form>(f, "aWin").Text);
                Assert.Equal("Print preview", Pole<Form>(f, "pWin").Text);
            }
        }

        [Fact]
        public void Start_PortNoneWybieraPierwszyPortComLubUsb()
        {
            new TransparencyTester().setPortName("none");
            string[] porty = System.IO.Ports.SerialPort.GetPortNames();

            using (Form1 f = new Form1())
            {
                // A stored port of "none" is replaced by the first serial port name, or by "USB"
                // when the machine has no serial ports.
                Assert.Equal(porty.Length > 0 ? porty[0] : "USB", Pole<AmxMeter>(f, "a710").getPortName());
            }
        }

        [Fact]
        public void Rejestr_WartosciZapisaneOdczytujeNowaInstancja()
        {
            TransparencyTester t = new TransparencyTester();
            t.setLanguage(1);
            t.setPrgPrzod(75.5f);
            t.setPrgBok(70f);
            t.setCity("Radom");
            t.setAddress("SKP Nr 1");
            t.setPortName("/dev/ttyS1");

            TransparencyTester n = new TransparencyTester();
            Assert.Equal(1, n.getLanguage());
            Assert.Equal(75.5f, n.getPrgPrzod());
            Assert.Equal(70f, n.getPrgBok());
            Assert.Equal("Radom", n.getCity());
            Assert.Equal("SKP Nr 1", n.getAddress());
            Assert.Equal("/dev/ttyS1", n.getPortName());
        }

        [Fact]
        public void Rejestr_BrakWartosciZostawiaDomyslne()
        {
            TransparencyTester n = new TransparencyTester();
            Assert.Equal(0, n.getLanguage());
            Assert.Equal(0f, n.getPrgPrzod());
            Assert.Equal(" ", n.getCity());
            Assert.Equal("USB", n.getPortName());
        }

        [Fact]
        public void Ustawienia_OkPrzekazujePodmiotowiIRejestrowi()
        {
            AmxMeter a = new AmxMeter();
            settingsWindow w = new settingsWindow();
            a.add(w);
            a.notify();

            Pole<ComboBox>(w, "jezykComboBox").SelectedIndex = 1;
            Pole<TextBox>(w, "miejscowoscTextBox").Text = "Radom";
            Pole<TextBox>(w, "pieczatkaTextBox").Text = "SKP Nr 1, ul. Dluga 5";
            Pole<NumericUpDown>(w, "prgPrzodNumericUpDown").Value = 75;
            Pole<NumericUpDown>(w, "prgBokNumericUpDown").Value = 70;
            // The OK handler is private, so it is invoked by reflection with a null sender.
            w.GetType().GetMethod("okButton_Click", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(w, new object[] { null, System.EventArgs.Empty });

            // The window is itself an observer, so the notify call in the OK handler applied
            // language 1 to its own texts.
            Assert.Equal("Settings", w.Text);
            TransparencyTester n = new TransparencyTester();
            Assert.Equal(1, n.getLanguage());
            Assert.Equal("Radom", n.getCity());
            Assert.Equal("SKP Nr 1, ul. Dluga 5", n.getAddress());
            Assert.Equal(75f, n.getPrgPrzod());
            Assert.Equal(70f, n.getPrgBok());
        }
    }
}
