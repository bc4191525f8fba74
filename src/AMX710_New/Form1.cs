/*
 * Main window of a light-transparency meter program. It shows a list of glass measurements,
 * vehicle data and menus, and reads measurements from the AMX710 either through the meter object
 * (port "USB") or directly over a serial port. The form registers itself with the AmxMeter subject
 * alongside the about, settings and print windows, and it redraws in update from that subject. A
 * serial read sends a query and gathers reply bytes across DataReceived calls; then, on the UI
 * thread, it checksums and decodes them into ten MeasInfo values that are loaded back into the
 * meter. Saving writes one packed integer per measurement, and a 10 ms timer keeps the row check
 * boxes and the Save and Report menus consistent with the list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.IO.Ports;
using Microsoft.Win32;
using System.Resources;



namespace AMX710_New
{
    public partial class Form1 : Form, observer
    {
        private System.Windows.Forms.MenuStrip upperMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem koniecToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pomiaryToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem otwórzToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem zapiszToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem raportToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem opcjeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cOMToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem parametryToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pomocToolStripMenuItem;
        /// <summary>
        /// Used only for the serial read path; when the port name is "USB" readings go through the
        /// meter object instead.
        /// </summary>
        private System.IO.Ports.SerialPort amxSerialPort;
        private System.Windows.Forms.ToolStripMenuItem uSBToolStripMenuItem;
        /// <summary>
        /// Timeout for a serial read: started in pomiaryToolStripMenuItem_Click and stopped either
        /// when enough bytes arrive or when it fires.
        /// </summary>
        private System.Windows.Forms.Timer NoDataTimer;
        /// <summary>
        /// One row per measurement; the second column holds the result text, and a fourth subitem
        /// beyond the three columns holds the packed data value.
        /// </summary>
        private System.Windows.Forms.ListView resultsListView;
        private System.Windows.Forms.ColumnHeader measuresColumnHeader;
        private System.Windows.Forms.ColumnHeader resultsColumnHeader;
        private System.Windows.Forms.ColumnHeader glassColumnHeader;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TextBox NrRejestracyjny;
        private System.Windows.Forms.Label przebiegLabel;
        private System.Windows.Forms.Label TypLabel;
        private System.Windows.Forms.Label markaLabel;
        private System.Windows.Forms.Label nrRej;
        private System.Windows.Forms.Label danePojazdu;
        private System.Windows.Forms.TextBox TypModel;
        private System.Windows.Forms.TextBox Marka;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Drawing.Printing.PrintDocument printDocument1;
        private System.Windows.Forms.PrintDialog printDialog1;
        private System.Windows.Forms.ToolStripMenuItem oProgramieToolStripMenuItem;
        private System.Windows.Forms.Panel panelOpis;
        private System.Windows.Forms.Label labelOpis;
        /// <summary>
        /// 10 ms poller that drives timer1_Tick.
        /// </summary>
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.StatusStrip statusStrip1;
        /// <summary>
        /// Shows the full path of the last opened or saved file.
        /// </summary>
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.TextBox przebiegTextBox;

        #region Functions Declaration and Variables

        /* Variables */
       
        //okna jako obiekty
        aboutWindow aWin;
        /// <summary>
        /// The settings and print windows are created once in the constructor and reused; the menu
        /// handlers show these instances rather than creating new ones.
        /// </summary>
        settingsWindow sWin;
        printWindow pWin;

        AmxMeter a710;                    //obiekt reprezentujący urządzenie w programie
        amx710_USB a710USBComm;         //obiekt komunikaujący z urządzeniem amx710 za pośrednictwem usb

        //obserwowany obiekt
        subject s;

        unsafe void* usbHandle;
        unsafe HINSTANCE__* UsbLib;

        //zmienne zawierające stałe teksty, które mają zmienne w zależności od jezyka
        string additionToTitle, deviceName, pomiarText, errorText, errorMsgText, errorMsgText2, errorMsgText3,
        ustawieniaTitle, ustawieniaJezyk, ustawieniaPieczatka, ustawieniaProgi, ustawieniaMiejscowosc, ustawieniaPrgPrzod,
        ustawieniaPrgTyl, ustawieniaPrg, ustawieniaPieczatkaInfo, okText, anulujText,
        wersjaProgramu, Fwyborportuszeregowego, Fpodajnazweportu, FbuttonOK, FbuttonAnuluj, Finny_com,
        Fpomiar, Fuwaga, Fblad, Finformacja, Fpytanie, Fbrakamx710_usb, Fwyboramx710_usb, Ferror_crc,
        Ferror_cuttingreply, Ferror_noreply, Fport, Ferror_noprinter, Fraport_miastoidata, Fraport_pieczec1, Fraport_pieczec2, Fraport_tytul1,
        Fraport_tytul2, Fraport_danepojazdu, Fraport_numer, Fraport_marka, Fraport_model, Fraport_przebieg1,
        Fraport_przebieg2, Fraport_szybaprzednia, Fraport_szybaprawa, Fraport_szybalewa, Fraport_szybainna,
        Fraport_pozytywny, Fraport_negatywny, Fraport_rodzajszyby, Fraport_wyniktestu, Fraport_wyniktestuinfo,
        Fraport_koncowywynikbadania, Fraport_uwagidiagnosty, Fraport_podpisdiagnosty, Ferror_nosamples, Fdanezostanautracone,
        Flistitem_szybaprzednia, Flistitem_szybaprawa, Flistitem_szybalewa, Flistitem_szybainna, Flistitem_brakpomiaru,
         Fsavedialog_noname,endNotSaveMessage,endNotSaveCapition, notSaveMessage, notSaveCapition,msgOpenNewFile, msgQuestion, information, informationText,
         programName,aboutWinName,textClose;

        string Fformclosequery;

        /* Additional Variables */
        byte[] RxBuff;                                          /* receive buffer */
        /// <summary>
        /// Ten decoded serial readings. It is null until the first valid serial reply, and its
        /// non-null state is what makes DecodeData ask before overwriting.
        /// </summary>
        MeasInfo[] Measurements;
        RegistryKey ComRegKey;
        /// <summary>
        /// Port label picked in the COM menu; "USB" routes reads through the meter object instead
        /// of amxSerialPort.
        /// </summary>
        string portName,city, skp, prevPrzod, prevBok;
        string language;
        /// <summary>
        /// True after a read produced measurements that are not yet written to disk; FormClosing
        /// asks before quitting while it is set, and saving or opening a file clears it.
        /// </summary>
        bool newData;

        #endregion

        /* Additional functions */
        #region public delegate void ShowDataTS( );  
        public Form1()
        {
            // Any failure during setup disposes the partly built form and rethrows, so the caller
            // sees the original exception.
            try
            {
                // Designer setup must come first: ListSerialPorts and the port selection below
                // index into the COM submenu, whose item 0 is the USB entry created there.
                InitializeComponent();

                additionToTitle = "";
                // Version text appended to the device name when setLanguage builds the window
                // title.
                wersjaProgramu = " v1.6 ";                
                //zainicjalizowanie menu com
                ListSerialPorts();

                // Measurements starts null so the first serial read does not ask about
                // overwriting, and newData starts false so closing before any read asks nothing.
                Measurements = null;
                portName = "USB";
                newData = false;

                aWin = new aboutWindow();
                sWin = new settingsWindow();
                pWin = new printWindow();
                        
                // Four observers are registered with the meter: this form and the about, settings
                // and print windows.
                a710 = new AmxMeter();
                a710.add(this);
                a710.add(aWin);
                a710.add(sWin);
                a710.add(pWin);

                a710USBComm = new amx710_USB();
                a710.setAMX710Comm( a710USBComm);
                // The notification is sent only after the USB communication object has been
                // attached to the meter.
                a710.notify();

                //zaznaczenie aktualnie wybranego portu w menu Opcje->COM 
                if (a710.getPortName() == "none")
                {
                    //pierwszy port COM, a bez portow COM - USB
                    int i = cOMToolStripMenuItem.DropDownItems.Count > 1 ? 1 : 0;
                    ((ToolStripMenuItem)cOMToolStripMenuItem.DropDownItems[i]).Checked = true;
                    // With no stored port ("none"), index 1 is the first serial port listed after
                    // USB. When no serial ports exist the count is 1, so index 0, the USB entry,
                    // is chosen. The choice is written back to the meter so later reads use it.
                    a710.setPortName(cOMToolStripMenuItem.DropDownItems[i].Text);
                }
                else
                {
                    // Otherwise every menu entry whose text equals the stored port name is
                    // checked; if none matches, nothing is checked.
                    for (int i = 0; i < cOMToolStripMenuItem.DropDownItems.Count; i++)
                    {
                        if (cOMToolStripMenuItem.DropDownItems[i].Text == a710.getPortName())
                        {
                            ((ToolStripMenuItem)cOMToolStripMenuItem.DropDownItems[i]).Checked = true;
                        }
                    }
                }
            }
            catch
            {
                base.Dispose(true);
                throw;
            }

        }

        /// <summary>
        /// Observer callback that pulls the language, vehicle fields, address and measurements from
        /// the subject s. setLanguage runs first so showMeasures builds its row text in the current
        /// language. The list and the vehicle panel are then moved 40 pixels below the address
        /// label, whose height follows the address text; for example, a 16-pixel label puts both at
        /// y 56.
        /// </summary>
        public virtual void update()
        {
            //jezyk
            setLanguage(s.getLanguage());

            //Przebieg
            przebiegTextBox.Text = s.getPrzebieg().ToString();
            
            //Typ i model, marka, numer rejestracyjny
            TypModel.Text = s.getModel();
            Marka.Text = s.getMarka();
            NrRejestracyjny.Text = s.getNumerRej();

            //adres
            labelOpis.Text = s.getAddress();

            //Pomiary
                showMeasures();                
                resultsListView.Location = new Point(3, labelOpis.Height + 40);
                panel1.Location = new Point(710, labelOpis.Height + 40);

          
        }

        /// <summary>
        /// Stores the subject that update reads from; update and the threshold lookups in
        /// showMeasures and NowePomiary need it set before they run.
        /// </summary>
        public virtual void setSubject(subject obj)
        {
            this.s = obj;
        }
        
        /// <summary>
        /// Rebuilds the list from the meter's stored measures, stopping at the first null measure.
        /// A measure with glassType 0 gets a "-" result and the no-measurement text. Any other
        /// measure gets its value to one decimal, a glass description carrying the subject's front
        /// or side threshold, and its packed data value as an extra subitem. Every row starts
        /// checked; timer1 later unchecks rows whose result is "-".
        /// </summary>
        public void showMeasures()
        {
            int i;
            ListViewItem li = null;
            measure pom = null;
            li = null;
            string szyba = null;
            
            if (resultsListView.Items.Count != 0)
            {
                resultsListView.Items.Clear();
            }
            resultsListView.BeginUpdate();
            pom = new measure();

            for( i = 0 ; i < a710.getNumberOfMeas() ; i ++ )
            {
                pom = a710.getMeasure(i);
                if (pom == null)
                {
                    break;
                }
                li = new ListViewItem((pomiarText + " " + (i + 1).ToString()), 0);
                li.Checked = true;
                if (pom.glassType != 0)
                {
                    
                    double value = pom.transparency;
                    szyba = "";
                    switch (pom.glassType)
                    {
                        case (int)AmxMeter.typyObiektu.przod:
                            {
                                // Each caption string ends just before the threshold, and the code
                                // appends the threshold and " %)". For example, English with
                                // threshold 70 gives "front, permissible glass transparency not
                                // less than 70 %)".
                                szyba = Flistitem_szybaprzednia + s.getPrgPrzod().ToString() + " %)";

                                break;
                            }
                        case (int)AmxMeter.typyObiektu.bok:
                            {
                                // Right and left front glass (bok and bok2) share the side
                                // threshold from getPrgBok.
                                szyba = Flistitem_szybaprawa + s.getPrgBok().ToString() + " %)";
                                break;
                            }
                        case (int)AmxMeter.typyObiektu.bok2:
                            {
                                szyba = Flistitem_szybalewa + s.getPrgBok().ToString() + " %)";
                                break;
                            }
                        case (int)AmxMeter.typyObiektu.inny:
                            {
                                szyba = Flistitem_szybainna;
                                break;
                            }
                    }
                    // A glass type outside the four cases still shows its value, but with an empty
                    // description.
                    li.SubItems.Add(value.ToString("0.0") + " %");
                    li.SubItems.Add(szyba);
                    li.SubItems.Add(pom.data.ToString());
                }
                else
                {
                    li.SubItems.Add("-");
                    li.SubItems.Add(Flistitem_brakpomiaru);
                }
                ListViewItem[] l = new ListViewItem[1];
                l[0] = li;
                resultsListView.Items.AddRange(l);
            }

            resultsListView.EndUpdate();
        }

        /// <summary>
        /// Sets menu, label, column and message texts for Polish, English or German; any other code
        /// leaves every text as it was. The title is rebuilt from deviceName plus additionToTitle,
        /// so a loaded or saved file name stays in the title after a language switch.
        /// </summary>
        public void setLanguage(int l)
        {
            switch (l)
            {
                //case 0 -> POL
                case (int)Language.Polish:
                    deviceName = "Miernik przepuszczalności światła" + wersjaProgramu;
                    this.Text = deviceName + additionToTitle;
                    this.koniecToolStripMenuItem.Text = "&Koniec";
                    this.pomiaryToolStripMenuItem.Text = "&Pomiary";
                    this.otwórzToolStripMenuItem.Text = "&Otwórz";
                    this.zapiszToolStripMenuItem.Text = "&Zapisz";
                    this.raportToolStripMenuItem.Text = "&Raport";
                    this.opcjeToolStripMenuItem.Text = "&Opcje";
                    this.pomocToolStripMenuItem.Text = "&Pomoc";
                    this.oProgramieToolStripMenuItem.Text = "O programie";
                    this.parametryToolStripMenuItem.Text = "Parametry";
                    this.danePojazdu.Text = "Dane pojazdu";
                    this.nrRej.Text = "Numer rejestracyjny";
                    this.markaLabel.Text = "Marka";
                    this.TypLabel.Text = "Typ i model";
                    this.przebiegLabel.Text = "Przebieg [km]";
                    this.measuresColumnHeader.Text = "Pomiary";
                    this.resultsColumnHeader.Text = "Wynik";
                    this.glassColumnHeader.Text = "Rodzaj szyby";
                    //kontrolki globalne
                    Flistitem_szybaprzednia = "przednia (dopuszczalna przepuszczalność światła min.";
                    Flistitem_szybaprawa = "prawa, przednia (dopuszczalna przepuszczalność światła min.";
                    Flistitem_szybalewa = "lewa, przednia (dopuszczalna przepuszczalność światła min.";
                    Flistitem_szybainna = "inna (tylna, boczne z tyłu, szyberdach itp.)";
                    Flistitem_brakpomiaru = "brak pomiaru";
                    notSaveMessage = "Wszystkie dotychczasowe dane zostaną utracone.\r\nCzy kontynuować?";
                    notSaveCapition = "Pytanie";
                    endNotSaveMessage = "Dane nie zostały zapamiętane na dysku.\r\nCzy na pewno zakończyć działanie programu?";
                    endNotSaveCapition = "Pytanie";
                    information = "Informacja";
                    informationText = "Brak odpowiedzi na wysłanie zapytanie do urządzenia AMX710.\r\nProszę sprawdzić, czy połączenie urządzenia i komputera jest prawidłowe.";
                    errorText = "Błąd";
                    errorMsgText = "Nie udało się otworzyć portu szeregowego";
                    errorMsgText2 = "Dane odczytane z urządzenia zawierają błędy - proszę ponowić próbę";
                    errorMsgText3 = "Wartość przebiegu poza zakresem.";
                    msgOpenNewFile = "Wszystkie dotychczasowe dane zostana utracone.\r\nCzy kontynuować?";
                    msgQuestion = "Pytanie";
                    pomiarText = "Pomiar";
                    Ferror_nosamples = "Plik nie zawiera pomiarów.";
                    break; 
                //case 1 -> ENG
                case (int)Language.English:
                    deviceName = "Automotive Glass Transparency Meter" + wersjaProgramu;
                    this.Text = deviceName + additionToTitle;
                    this.koniecToolStripMenuItem.Text = "&Exit";
                    this.pomiaryToolStripMenuItem.Text = "&Measurements";
                    this.otwórzToolStripMenuItem.Text = "&Open";
                    this.zapiszToolStripMenuItem.Text = "&Save";
                    this.raportToolStripMenuItem.Text = "&Report";
                    this.opcjeToolStripMenuItem.Text = "&Options";
                    this.pomocToolStripMenuItem.Text = "&Help";
                    this.oProgramieToolStripMenuItem.Text = "About";
                    this.parametryToolStripMenuItem.Text = "Parameters";
                    this.danePojazdu.Text = "Vehicle Data";
                    this.nrRej.Text = "License Plate Number";
                    this.markaLabel.Text = "Make";
                    this.TypLabel.Text = "Typ and model";
                    this.przebiegLabel.Text = "Mileage [km]";
                    this.measuresColumnHeader.Text = "Measurements";
                    this.resultsColumnHeader.Text = "Results";
                    this.glassColumnHeader.Text = "Glass Type";
                    //kontrolki globalne
                    Flistitem_szybaprzednia = "front, permissible glass transparency not less than ";
                    Flistitem_szybaprawa = "right front, permissible glass transparency not less than ";
                    Flistitem_szybalewa = "left front, permissible glass transparency not less than ";
                    Flistitem_szybainna = "other (rear, side rear, roof glass, etc.)";
                    Flistitem_brakpomiaru = "no measurement";
                    notSaveMessage = "Data has not been saved to hard drive.\r Do you really want to exit the program";
                    notSaveCapition = "Question";
                    endNotSaveMessage = "Data has not been saved to the hard drive.\r\nDo you really want to exit the program?";
                    endNotSaveCapition = "Question";
                    information = "Information";
                    informationText = "No response to query sent to the AMX710.\r\nVerify the connection between the AMX710 and the PC.";
                    pomiarText = "Measurement";
                    errorText = "Error";
                    errorMsgText = "Failed to open port";
                    errorMsgText2 = "The data read from the device contain errors - please try again";
                    errorMsgText3 = "Mileage out of range.";
                    msgOpenNewFile = "Any previous data will be lost.\r\nDo you want to continue?";
                    msgQuestion = "Question";
                    Ferror_nosamples = "The file contains no measurements.";
                    break;//english 
                //case 2 -> GER
                case (int)Language.German:
                    deviceName = "Messgerät der Lichtdurchlässigkeit" + wersjaProgramu;
                    this.Text = deviceName + additionToTitle;
                    koniecToolStripMenuItem.Text = "&Ende";
                    pomiaryToolStripMenuItem.Text = "&Messungen";
                    otwórzToolStripMenuItem.Text = "&Öffnen";
                    zapiszToolStripMenuItem.Text = "&Speichern";
                    raportToolStripMenuItem.Text = "&Rapport";
                    opcjeToolStripMenuItem.Text = "&Optionen";
                    pomocToolStripMenuItem.Text = "&Hilfe";
                    oProgramieToolStripMenuItem.Text = "Über dass programm";
                    parametryToolStripMenuItem.Text = "Parameter";
                    danePojazdu.Text = "Angaben zum Fahrzeug";
                    nrRej.Text = "Amtl. Kennzeichen";
                    markaLabel.Text = "Marke";
                    TypLabel.Text = "Typus und Modell";
                    przebiegLabel.Text = "Kilometerstand [km]";
                    measuresColumnHeader.Text = "Messungen";
                    resultsColumnHeader.Text = "Ergebins";
                    glassColumnHeader.Text = "Art der Scheibe";
                    //kontrolki globalne
                    Flistitem_szybaprzednia = "Vorder (zulässige Lichtdurchlässigkeit min.";
                    Flistitem_szybaprawa = "Rechts vorder (zulässige Lichtdurchlässigkeit min.";
                    Flistitem_szybalewa = "Links vorder (zulässige Lichtdurchlässigkeit min.";
                    Flistitem_szybainna = "Anderen (Rücken, seitlich hinten, Schiebedach, etc.)";
                    Flistitem_brakpomiaru = "Mangel an messungen";
                    notSaveMessage = "Sämtliche bisherige Angaben werden vrloren gehen.\r\nFortfahren?";
                    notSaveCapition = "Frage";
                    endNotSaveMessage = "Angaben wurden auf der Festplatte nicht gespeichert.\r Möchtest du den Programmbetrieb wirklich beenden?";
                    endNotSaveCapition = "Frage";
                    information = "Information";
                    informationText = "Keine Antwort auf gesendete Frage an das AMX710-Gerät.\r\nBitte prüfen, ob die Verbindung zwischen dem Computer und dem Gerät richtig ist.";
                    errorText = "Fehler";
                    errorMsgText = "Fehler port öffnen";
                    errorMsgText2 = "Die Daten aus dem Gerät ausgelesen Fehler enthalten - bitte versuchen Sie es erneut";
                    errorMsgText3 = "Kilometerstand außerhalb des zulässigen Bereichs";
                    msgOpenNewFile = "Smätliche bisherige angaben werden verloren gehen.\r\n Fortfahren?";
                    msgQuestion = "Frage";
                    pomiarText = "Messung";
                    Ferror_nosamples = "Die Datei enthält keine Messungen.";
                    break;//german
                default:
                    break;
            }
        }

        /// <summary>
        /// Releases the designer container that owns the serial port and the timers; it is called
        /// from Dispose.
        /// </summary>
        private void DisposeComponents()
        {
            if (components != null)
            {
                components.Dispose();
            }
        }

        /// <summary>
        /// Designer-built layout. The serial port starts at 19200 baud with a receive threshold of
        /// 3, which Form1_Load lowers to 1. NoDataTimer waits 2000 ms, timer1 runs every 10 ms from
        /// the start, and Save and Report start disabled. The COM submenu holds only the USB entry
        /// until ListSerialPorts appends the real ports. The threshold assignment is wrapped
        /// because Mono throws NotImplementedException for it.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.upperMenuStrip = new System.Windows.Forms.MenuStrip();
            this.koniecToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pomiaryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.otwórzToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.zapiszToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.raportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.opcjeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cOMToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.uSBToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.parametryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pomocToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.oProgramieToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.amxSerialPort = new System.IO.Ports.SerialPort(this.components);
            this.NoDataTimer = new System.Windows.Forms.Timer(this.components);
            this.resultsListView = new System.Windows.Forms.ListView();
            this.measuresColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.resultsColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.glassColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.panel1 = new System.Windows.Forms.Panel();
            this.przebiegTextBox = new System.Windows.Forms.TextBox();
            this.TypModel = new System.Windows.Forms.TextBox();
            this.Marka = new System.Windows.Forms.TextBox();
            this.NrRejestracyjny = new System.Windows.Forms.TextBox();
            this.przebiegLabel = new System.Windows.Forms.Label();
            this.TypLabel = new System.Windows.Forms.Label();
            this.markaLabel = new System.Windows.Forms.Label();
            this.nrRej = new System.Windows.Forms.Label();
            this.danePojazdu = new System.Windows.Forms.Label();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.printDocument1 = new System.Drawing.Printing.PrintDocument();
            this.printDialog1 = new System.Windows.Forms.PrintDialog();
            this.panelOpis = new System.Windows.Forms.Panel();
            this.labelOpis = new System.Windows.Forms.Label();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.upperMenuStrip.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panelOpis.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // upperMenuStrip
            // 
            this.upperMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.koniecToolStripMenuItem,
            this.pomiaryToolStripMenuItem,
            this.otwórzToolStripMenuItem,
            this.zapiszToolStripMenuItem,
            this.raportToolStripMenuItem,
            this.opcjeToolStripMenuItem,
            this.pomocToolStripMenuItem});
            this.upperMenuStrip.Location = new System.Drawing.Point(0, 0);
            this.upperMenuStrip.Name = "upperMenuStrip";
            this.upperMenuStrip.Size = new System.Drawing.Size(882, 24);
            this.upperMenuStrip.TabIndex = 0;
            this.upperMenuStrip.Text = "menuStrip1";
            // 
            // koniecToolStripMenuItem
            // 
            this.koniecToolStripMenuItem.Name = "koniecToolStripMenuItem";
            this.koniecToolStripMenuItem.Size = new System.Drawing.Size(55, 20);
            this.koniecToolStripMenuItem.Text = "&Koniec";
            this.koniecToolStripMenuItem.Click += new System.EventHandler(this.koniecToolStripMenuItem_Click);
            // 
            // pomiaryToolStripMenuItem
            // 
            this.pomiaryToolStripMenuItem.Name = "pomiaryToolStripMenuItem";
            this.pomiaryToolStripMenuItem.Size = new System.Drawing.Size(63, 20);
            this.pomiaryToolStripMenuItem.Text = "&Pomiary";
            this.pomiaryToolStripMenuItem.Click += new System.EventHandler(this.pomiaryToolStripMenuItem_Click);
            // 
            // otwórzToolStripMenuItem
            // 
            this.otwórzToolStripMenuItem.Name = "otwórzToolStripMenuItem";
            this.otwórzToolStripMenuItem.Size = new System.Drawing.Size(57, 20);
            this.otwórzToolStripMenuItem.Text = "&Otwórz";
            this.otwórzToolStripMenuItem.Click += new System.EventHandler(this.otworzToolStripMenuItem_Click);
            // 
            // zapiszToolStripMenuItem
            // 
            this.zapiszToolStripMenuItem.Enabled = false;
            this.zapiszToolStripMenuItem.Name = "zapiszToolStripMenuItem";
            this.zapiszToolStripMenuItem.Size = new System.Drawing.Size(52, 20);
            this.zapiszToolStripMenuItem.Text = "&Zapisz";
            this.zapiszToolStripMenuItem.Click += new System.EventHandler(this.zapiszToolStripMenuItem_Click);
            // 
            // raportToolStripMenuItem
            // 
            this.raportToolStripMenuItem.Enabled = false;
            this.raportToolStripMenuItem.Name = "raportToolStripMenuItem";
            this.raportToolStripMenuItem.Size = new System.Drawing.Size(54, 20);
            this.raportToolStripMenuItem.Text = "&Raport";
            this.raportToolStripMenuItem.Click += new System.EventHandler(this.raportToolStripMenuItem_Click);
            // 
            // opcjeToolStripMenuItem
            // 
            this.opcjeToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cOMToolStripMenuItem,
            this.parametryToolStripMenuItem});
            this.opcjeToolStripMenuItem.Name = "opcjeToolStripMenuItem";
            this.opcjeToolStripMenuItem.Size = new System.Drawing.Size(50, 20);
            this.opcjeToolStripMenuItem.Text = "Op&cje";
            // 
            // cOMToolStripMenuItem
            // 
            this.cOMToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.uSBToolStripMenuItem});
            this.cOMToolStripMenuItem.Name = "cOMToolStripMenuItem";
            this.cOMToolStripMenuItem.Size = new System.Drawing.Size(128, 22);
            this.cOMToolStripMenuItem.Text = "COM";
            this.cOMToolStripMenuItem.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.cOMToolStripMenuItem_DropDownItemClicked);
            // 
            // uSBToolStripMenuItem
            // 
            this.uSBToolStripMenuItem.CheckOnClick = true;
            this.uSBToolStripMenuItem.Name = "uSBToolStripMenuItem";
            this.uSBToolStripMenuItem.Size = new System.Drawing.Size(95, 22);
            this.uSBToolStripMenuItem.Text = "USB";
            // 
            // parametryToolStripMenuItem
            // 
            this.parametryToolStripMenuItem.Name = "parametryToolStripMenuItem";
            this.parametryToolStripMenuItem.Size = new System.Drawing.Size(128, 22);
            this.parametryToolStripMenuItem.Text = "Parametry";
            this.parametryToolStripMenuItem.Click += new System.EventHandler(this.parametryToolStripMenuItem_Click);
            // 
            // pomocToolStripMenuItem
            // 
            this.pomocToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.oProgramieToolStripMenuItem});
            this.pomocToolStripMenuItem.Name = "pomocToolStripMenuItem";
            this.pomocToolStripMenuItem.Size = new System.Drawing.Size(57, 20);
            this.pomocToolStripMenuItem.Text = "Po&moc";
            // 
            // oProgramieToolStripMenuItem
            // 
            this.oProgramieToolStripMenuItem.Name = "oProgramieToolStripMenuItem";
            this.oProgramieToolStripMenuItem.Size = new System.Drawing.Size(141, 22);
            this.oProgramieToolStripMenuItem.Text = "O programie";
            this.oProgramieToolStripMenuItem.Click += new System.EventHandler(this.oProgramieToolStripMenuItem_Click);
            // 
            // amxSerialPort
            // 
            this.amxSerialPort.BaudRate = 19200;
            try
            {
                this.amxSerialPort.ReceivedBytesThreshold = 3;
            }
            catch (NotImplementedException) { } // Mono nie obsluguje progu odbioru
            this.amxSerialPort.DataReceived += new System.IO.Ports.SerialDataReceivedEventHandler(this.amxSerialPort_DataReceived);
            // 
            // NoDataTimer
            // 
            this.NoDataTimer.Interval = 2000;
            this.NoDataTimer.Tick += new System.EventHandler(this.NoDataTimer_Tick);
            // 
            // resultsListView
            // 
            this.resultsListView.CheckBoxes = true;
            this.resultsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.measuresColumnHeader,
            this.resultsColumnHeader,
            this.glassColumnHeader});
            this.resultsListView.Location = new System.Drawing.Point(3, 60);
            this.resultsListView.Name = "resultsListView";
            this.resultsListView.Size = new System.Drawing.Size(701, 601);
            this.resultsListView.TabIndex = 1;
            this.resultsListView.UseCompatibleStateImageBehavior = false;
            this.resultsListView.View = System.Windows.Forms.View.Details;
            // 
            // measuresColumnHeader
            // 
            this.measuresColumnHeader.Text = "Pomiary";
            this.measuresColumnHeader.Width = 105;
            // 
            // resultsColumnHeader
            // 
            this.resultsColumnHeader.Text = "Wynik";
            this.resultsColumnHeader.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.resultsColumnHeader.Width = 115;
            // 
            // glassColumnHeader
            // 
            this.glassColumnHeader.Text = "Rodzaj szyby";
            this.glassColumnHeader.Width = 473;
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = "Pomiary dokonane przyrządem AMX710(*.amx)|*.amx";
            this.openFileDialog1.Tag = "";
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.przebiegTextBox);
            this.panel1.Controls.Add(this.TypModel);
            this.panel1.Controls.Add(this.Marka);
            this.panel1.Controls.Add(this.NrRejestracyjny);
            this.panel1.Controls.Add(this.przebiegLabel);
            this.panel1.Controls.Add(this.TypLabel);
            this.panel1.Controls.Add(this.markaLabel);
            this.panel1.Controls.Add(this.nrRej);
            this.panel1.Controls.Add(this.danePojazdu);
            this.panel1.Location = new System.Drawing.Point(710, 60);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(166, 254);
            this.panel1.TabIndex = 3;
            // 
            // przebiegTextBox
            // 
            this.przebiegTextBox.ForeColor = System.Drawing.SystemColors.WindowText;
            this.przebiegTextBox.Location = new System.Drawing.Point(6, 221);
            this.przebiegTextBox.Name = "przebiegTextBox";
            this.przebiegTextBox.Size = new System.Drawing.Size(130, 21);
            this.przebiegTextBox.TabIndex = 10;
            this.przebiegTextBox.TextChanged += new System.EventHandler(this.przebiegTextBox_TextChanged);
            // 
            // TypModel
            // 
            this.TypModel.Location = new System.Drawing.Point(6, 169);
            this.TypModel.Name = "TypModel";
            this.TypModel.Size = new System.Drawing.Size(130, 21);
            this.TypModel.TabIndex = 7;
            // 
            // Marka
            // 
            this.Marka.Location = new System.Drawing.Point(5, 114);
            this.Marka.Name = "Marka";
            this.Marka.Size = new System.Drawing.Size(130, 21);
            this.Marka.TabIndex = 6;
            // 
            // NrRejestracyjny
            // 
            this.NrRejestracyjny.Location = new System.Drawing.Point(5, 60);
            this.NrRejestracyjny.Name = "NrRejestracyjny";
            this.NrRejestracyjny.Size = new System.Drawing.Size(130, 21);
            this.NrRejestracyjny.TabIndex = 5;
            // 
            // przebiegLabel
            // 
            this.przebiegLabel.AutoSize = true;
            this.przebiegLabel.Location = new System.Drawing.Point(3, 202);
            this.przebiegLabel.Name = "przebiegLabel";
            this.przebiegLabel.Size = new System.Drawing.Size(91, 16);
            this.przebiegLabel.TabIndex = 4;
            this.przebiegLabel.Text = "Przebieg [km]";
            // 
            // TypLabel
            // 
            this.TypLabel.AutoSize = true;
            this.TypLabel.Location = new System.Drawing.Point(3, 150);
            this.TypLabel.Name = "TypLabel";
            this.TypLabel.Size = new System.Drawing.Size(79, 16);
            this.TypLabel.TabIndex = 3;
            this.TypLabel.Text = "Typ i model";
            // 
            // markaLabel
            // 
            this.markaLabel.AutoSize = true;
            this.markaLabel.Location = new System.Drawing.Point(3, 95);
            this.markaLabel.Name = "markaLabel";
            this.markaLabel.Size = new System.Drawing.Size(46, 16);
            this.markaLabel.TabIndex = 2;
            this.markaLabel.Text = "Marka";
            // 
            // nrRej
            // 
            this.nrRej.AutoSize = true;
            this.nrRej.Location = new System.Drawing.Point(2, 41);
            this.nrRej.Name = "nrRej";
            this.nrRej.Size = new System.Drawing.Size(127, 16);
            this.nrRej.TabIndex = 1;
            this.nrRej.Text = "Numer rejestracyjny";
            // 
            // danePojazdu
            // 
            this.danePojazdu.AutoSize = true;
            this.danePojazdu.Location = new System.Drawing.Point(2, 9);
            this.danePojazdu.Name = "danePojazdu";
            this.danePojazdu.Size = new System.Drawing.Size(92, 16);
            this.danePojazdu.TabIndex = 0;
            this.danePojazdu.Text = "Dane pojazdu";
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.FileName = "BezNazwy";
            this.saveFileDialog1.Filter = "Pomiary dokonane przyrządem AMX710(*.amx)|*.amx";
            this.saveFileDialog1.Tag = "";
            // 
            // printDialog1
            // 
            this.printDialog1.UseEXDialog = true;
            // 
            // panelOpis
            // 
            this.panelOpis.AutoSize = true;
            this.panelOpis.Controls.Add(this.labelOpis);
            this.panelOpis.Location = new System.Drawing.Point(3, 29);
            this.panelOpis.Name = "panelOpis";
            this.panelOpis.Size = new System.Drawing.Size(873, 25);
            this.panelOpis.TabIndex = 6;
            this.panelOpis.Paint += new System.Windows.Forms.PaintEventHandler(this.panelOpis_Paint);
            // 
            // labelOpis
            // 
            this.labelOpis.AutoSize = true;
            this.labelOpis.Location = new System.Drawing.Point(9, 0);
            this.labelOpis.Name = "labelOpis";
            this.labelOpis.Size = new System.Drawing.Size(26, 16);
            this.labelOpis.TabIndex = 0;
            this.labelOpis.Text = "xxx";
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 10;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1});
            this.statusStrip1.Location = new System.Drawing.Point(0, 702);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(882, 22);
            this.statusStrip1.TabIndex = 7;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(0, 17);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(882, 724);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.panelOpis);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.resultsListView);
            this.Controls.Add(this.upperMenuStrip);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.upperMenuStrip;
            this.Name = "Form1";
            this.Text = "Miernik przepuszczalności światła";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.upperMenuStrip.ResumeLayout(false);
            this.upperMenuStrip.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panelOpis.ResumeLayout(false);
            this.panelOpis.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Fixes the serial framing at 19200 baud, 8 data bits, no parity and one stop bit. A
        /// threshold of 1 raises DataReceived for arriving data without waiting for several bytes;
        /// amxSerialPort_DataReceived accumulates partial chunks, so small reads are expected.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            amxSerialPort.BaudRate = 19200;
            amxSerialPort.StopBits = StopBits.One;
            amxSerialPort.DataBits = 8;
            amxSerialPort.Parity = Parity.None;
            try
            {
                amxSerialPort.ReceivedBytesThreshold = 1;    
            }
            catch (NotImplementedException) { } // Mono nie obsluguje progu odbioru

        }

        #region menuItem_Click
        /// <summary>
        /// Appends each serial port name after the USB entry. A new item sits at index i+1 because
        /// index 0 is USB; for example, ports COM1 and COM3 land at indexes 1 and 2.
        /// </summary>
        private void ListSerialPorts()
        {
            int i;
            string[] portNames = null;
            ToolStripMenuItem tempItem = null;
            portNames = SerialPort.GetPortNames();
            if ((portNames != null) && (portNames.Length > 0))
            {
                for (i = 0; i < portNames.Length; i++)
                {
                    cOMToolStripMenuItem.DropDownItems.Add(portNames[i]);
                    tempItem = (ToolStripMenuItem)cOMToolStripMenuItem.DropDownItems[i+1];
                    tempItem.CheckOnClick = true;
                }
            }
        }

        /// <summary>
        /// Handles a pick in the COM submenu. It finds the clicked entry's index, and when that
        /// entry reads unchecked at this point it sets every other entry to the same unchecked
        /// state. It then stores the entry's text as the active port in the meter.
        /// </summary>
        private void cOMToolStripMenuItem_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            int i, startInd, endInd;
            bool found;
            ToolStripMenuItem tempItem = null;
            endInd = cOMToolStripMenuItem.DropDownItems.Count;
            found = false;
            for (i = 0; (!found) && (i < endInd); i++)
            {
                found = Object.Equals(e.ClickedItem, cOMToolStripMenuItem.DropDownItems[i]);
            }
            if (found)                 
            {
                // The search loop increments i once more after the match, so stepping back gives
                // the matched index; for example, a match at 2 leaves i at 3.
                i--;
                tempItem = (ToolStripMenuItem)cOMToolStripMenuItem.DropDownItems[i];
                if (!tempItem.Checked)
                {
                    for (startInd = 0; startInd < endInd; startInd++)
                    {
                        if (i != startInd)
                        {
                            ((ToolStripMenuItem)cOMToolStripMenuItem.DropDownItems[startInd]).Checked = tempItem.Checked;
                        }
                    }                    
                }
                portName = tempItem.Text;
                setPortToRegistry();
            }
            for (i = 0; (i < cOMToolStripMenuItem.DropDownItems.Count); i++)
            {
                if (Object.Equals(e.ClickedItem, cOMToolStripMenuItem.DropDownItems[i]))
                {
                    a710.setPortName(cOMToolStripMenuItem.DropDownItems[i].Text);
                }
            }
        }

        /// <summary>
        /// Enables or disables the whole menu bar, switching to the UI thread through Invoke when
        /// called from the serial event thread. A serial read disables it, so no second read, save
        /// or file open can start until data or the timeout arrives.
        /// </summary>
        private void EnableInterface(bool Enabled)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new ChangeIface(this.EnableInterface), Enabled);
            }
            else
            {
                upperMenuStrip.Enabled = Enabled;
            }            
        }

        /// <summary>
        /// Runs on the serial port's event thread, and each call appends the waiting bytes to
        /// RxBuff. A chunk of exactly "?\r\n" is answered by repeating the query instead of being
        /// buffered. Once 41 or more bytes have gathered, the port is closed and decoding moves to
        /// the UI thread.
        /// </summary>
        private void amxSerialPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            byte[] data = null;
            int i, retIndex;
            if (amxSerialPort.IsOpen)
            {
                data = new byte[amxSerialPort.BytesToRead];
                amxSerialPort.Read(data, 0, data.Length);
                if ((data.Length == 3) && (data[0] == '?') && (data[1] == '\r') && (data[2] == '\n'))
                {
                    SendMsvRequest();
                    return;
                }
                retIndex = 0;
                // RxBuff grows by resizing: for example, 30 buffered bytes plus a 12-byte chunk
                // resize it to 42, and the chunk is copied in at offset 30.
                if (RxBuff == null)
                {
                    RxBuff = new byte[data.Length];
                }
                else
                {
                    retIndex = RxBuff.Length;
                    Array.Resize<byte>(ref RxBuff, retIndex + data.Length);
                }
                data.CopyTo(RxBuff, retIndex);                
                //sprawdzenie warunku zakończenia odbiierania pomiarów
                if(RxBuff.Length >= 41)
                {   
                    amxSerialPort.Close(); //zamykamy port by przypisać do niego usb
                    //dalej w watku okna
                    this.Invoke(new ShowDataTS(delegate
                    {
                        // The trailing "*" marks unsaved data in the title. Stopping NoDataTimer
                        // before decoding keeps the timeout from firing while DecodeData shows its
                        // message boxes.
                        this.Text = deviceName + "*";
                        toolStripStatusLabel1.Text = "";
                        NoDataTimer.Stop();
                        DecodeData();
                        EnableInterface(true);
                    }));
                }
                else
                {
                    return;
                }                
            }
        }

    
        /// <summary>
        /// Fires 2000 ms after a serial read starts if 41 bytes have not arrived. It stops itself
        /// so it fires once, closes the port, reports no response and re-enables the menus.
        /// </summary>
        private void NoDataTimer_Tick(object sender, EventArgs e)
        {
            NoDataTimer.Stop();
            amxSerialPort.Close();
            MessageBox.Show(informationText, information, MessageBoxButtons.OK, MessageBoxIcon.Information);
            EnableInterface(true);
        }

        /// <summary>
        /// Writes the five ASCII bytes "msv?;" to the device; nothing is sent when the port is
        /// closed.
        /// </summary>
        private void SendMsvRequest()
        {
            byte[] data = null;
            byte[] request = { (byte)'m',(byte)'s',(byte)'v',(byte)'?',(byte)';' };
            if (amxSerialPort.IsOpen)
            {
                data = request;                
                amxSerialPort.Write(data, 0, data.Length);
            }  
        }

        /// <summary>
        /// Validates RxBuff with CheckBuff, asks before replacing earlier measurements, then cuts
        /// the first 40 bytes into ten 4-byte slices, one per MeasInfo, and shows them. Declining
        /// the question keeps the old measurements and drops the new reply. A checksum mismatch
        /// only shows an error.
        /// </summary>
        private void DecodeData()
        {
           int i;
           byte[] singleMeas;

           if (CheckBuff())
           {
               if (Measurements != null)
               {
                   if (MessageBox.Show(notSaveMessage, notSaveCapition, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                   {
                       Measurements = null;
                   }
                   else
                   {
                       return;
                   }
               }

               Measurements = new MeasInfo[10];
               for (i = 0; i < 10; i++)
               {
                   singleMeas = new byte[4];
                   // The slice offset is i*4: measurement 0 uses bytes 0–3 and measurement 9 uses
                   // bytes 36–39, so byte 40 of a 41-byte reply is the checksum.
                   Array.Copy(RxBuff, i * 2 * 2, singleMeas, 0, 4);
                   this.Measurements[i] = new MeasInfo(singleMeas);
               }
               ShowMeasurements();
           }
           else
           {
               MessageBox.Show(errorMsgText2, errorText, MessageBoxButtons.OK, MessageBoxIcon.Hand);
           }
       }

        /// <summary>
        /// Checksum test. Starting from 1, it adds every byte except the last into a byte that
        /// wraps modulo 256, then compares the total with the last byte. For example, if the first
        /// 40 bytes sum to 300, the running value is (1+300) mod 256 = 45, so the final byte must
        /// be 45. A null buffer or fewer than 41 bytes fails.
        /// </summary>
        private bool CheckBuff()
        {
            if ((RxBuff != null) && (RxBuff.Length >= 41))
            {
                byte Crc = 1;
                for (int i = 0; i < RxBuff.Length - 1; i++)
                {
                    Crc += RxBuff[i];
                }
                return (Crc == RxBuff[RxBuff.Length - 1]);
            }
            return false;
        }

        /// <summary>
        /// Loads the decoded Measurements into the meter and rebuilds the list. It marks data as
        /// new even when there is nothing to show, and marshals itself to the UI thread if needed.
        /// It clears the meter's measures and sets the data source to 2 before adding each reading.
        /// Each reading is stored as a packed value: the object code in the low 16 bits and tenths
        /// of a percent in the high 16 bits.
        /// </summary>
        private void ShowMeasurements()
        {
            ListViewItem li = null;
            uint saveFileValue;

            string szyba = null;
            ListViewItem[] l = null;

            newData = true;

            if ((this.Measurements == null) || (Measurements.Length == 0))
            {
                return;
            }
            if (this.InvokeRequired)
            {
                this.Invoke(new ShowDataTS(this.ShowMeasurements));
            }
            else
            {
                
                resultsListView.Items.Clear();
                resultsListView.BeginUpdate();
                bool found = false;
                for (int cntr = 0; (cntr < this.Measurements.Length) && (!found); cntr++)
                {
                    found = (Measurements[cntr].MeasurementObjectGet() != (ushort)AmxMeter.typyObiektu.none);
                }
                if (found)
                {
                    szyba = "brak pomiaru";
                }
                a710.clearAllMeasures();
                a710.setDataSource(2);
                for (int i = 0; i < Measurements.Length; i++)
                {
                    double value = Measurements[i].MeasurementValueGet();
                    ushort defaultObject = Measurements[i].MeasurementObjectGet();
                    li = new ListViewItem((pomiarText + " " + (i + 1).ToString()), 0);
                    li.Checked = true;
                    saveFileValue = 0;
                    UInt32 data = 0;
                    saveFileValue += defaultObject;
                    // For example, 72.5 % gives (uint)7250 / 10 = 725, shifted left 16 bits to
                    // 47,513,600, plus the object code. NowePomiary reverses this by taking the
                    // high half and dividing by 10. Hundredths are truncated, so 72.59 is stored
                    // as 725.
                    data = (uint)(value * 100) / 10;
                    saveFileValue += (data << 16);
                    szyba = "";
                    // addMeasure is called for every reading, including the none object, with the
                    // flag set to false.
                    a710.addMeasure(defaultObject, (float)value, false, (int)saveFileValue);
                    switch (defaultObject)
                    {
                        case (ushort)AmxMeter.typyObiektu.przod:
                            {
                                szyba = Flistitem_szybaprzednia + a710.getPrgPrzod().ToString() + " %)";
                                li.SubItems.Add(value.ToString("0.0") + " %");
                                li.SubItems.Add(szyba);
                                li.SubItems.Add(saveFileValue.ToString());
                                break;
                            }
                        case (ushort)AmxMeter.typyObiektu.bok:
                            {
                                szyba = Flistitem_szybaprawa + a710.getPrgBok().ToString() + " %)";
                                li.SubItems.Add(value.ToString("0.0") + " %");
                                li.SubItems.Add(szyba);
                                li.SubItems.Add(saveFileValue.ToString());
                                break;
                            }
                        case (ushort)AmxMeter.typyObiektu.bok2:
                            {
                                szyba = Flistitem_szybalewa + a710.getPrgBok().ToString() + " %)";
                                li.SubItems.Add(value.ToString("0.0") + " %");
                                li.SubItems.Add(szyba);
                                li.SubItems.Add(saveFileValue.ToString());
                                break;
                            }
                        case (ushort)AmxMeter.typyObiektu.inny:
                            {
                                szyba = Flistitem_szybainna;
                                li.SubItems.Add(value.ToString("0.0") + " %");
                                li.SubItems.Add(szyba);
                                li.SubItems.Add(saveFileValue.ToString());
                                break;
                            }
                        // An empty slot keeps its packed value but shows "-" and the
                        // no-measurement caption; timer1 relies on that "-" in the second column.
                        case (ushort)AmxMeter.typyObiektu.none:
                            {
                                szyba = "brak";
                                li.SubItems.Add("-");
                                li.SubItems.Add(Flistitem_brakpomiaru);
                                li.SubItems.Add(saveFileValue.ToString());
                                break;
                            }
                    }
                    // Every serially read row ends unchecked whatever its object; timer1 re-checks
                    // rows only when the meter's data source is 1.
                    li.Checked = false;
                    li.ImageIndex = 1;
                    l = new ListViewItem[1];
                    l[0] = li;
                    resultsListView.Items.AddRange(l);
                }
                resultsListView.EndUpdate();
            }
        }

        /// <summary>
        /// Checks the first COM submenu entry whose text equals portName, defaulting portName to
        /// "USB" when it is empty; the other entries keep their current check state.
        /// </summary>
        private void SetPortChecked()
        {
            int i;
            bool found;
            ToolStripMenuItem tempItem = null;
            if (string.IsNullOrEmpty(portName))
            {
                portName = "USB";
            }
            /* see if should check USB */
            found = false;
            i = cOMToolStripMenuItem.DropDownItems.Count;
            for (int cntr = 0; (!found) && (cntr < i); cntr++)
            {
                tempItem = (ToolStripMenuItem)cOMToolStripMenuItem.DropDownItems[cntr];
                found = String.Equals(tempItem.Text, portName);
                if (found)
                {
                    tempItem.Checked = true;
                }
            }
        }

        /// <summary>
        /// Rebuilds the list and the meter from up to ten packed values p1..p10, each gated by its
        /// flag bp1..bp10. The first false flag ends the loop, so later values are ignored even if
        /// their flags are true. A packed value of 0 becomes a "-" row. Otherwise the high 16 bits
        /// divided by 10 give the percent and the low 16 bits give the object code. Rows are
        /// checked when zpliku is true, and the result is always true.
        /// </summary>
        private bool NowePomiary(bool zpliku, uint p1, uint p2, uint p3, uint p4, uint p5, uint p6, uint p7, uint p8
        , uint p9, uint p10, bool bp1, bool bp2, bool bp3, bool bp4, bool bp5, bool bp6, bool bp7, bool bp8, bool bp9, bool bp10)
        {
            uint pomiar;

            bool ret = true;   
            bool zle;
            ListViewItem nowaOdp = null;
            int licznik;
            string szyba = null;
            float temp;
            ListViewItem[] temparray = null;

            if (ret)
            {
                if (resultsListView.Items.Count != 0)
                {
                    resultsListView.Items.Clear();
                }
                resultsListView.BeginUpdate();
                a710.clearAllMeasures();
                for (licznik = 0; licznik < 10; licznik++)
                {
                    zle = false;
                    switch (licznik)
                    {
                        case 0:
                            if (!bp1)
                                zle = true;
                            break;
                        case 1:
                            if (!bp2)
                                zle = true;
                            break;
                        case 2:
                            if (!bp3)
                                zle = true;
                            break;
                        case 3:
                            if (!bp4)
                                zle = true;
                            break;
                        case 4:
                            if (!bp5)
                                zle = true;
                            break;
                        case 5:
                            if (!bp6)
                                zle = true;
                            break;
                        case 6:
                            if (!bp7)
                                zle = true;
                            break;
                        case 7:
                            if (!bp8)
                                zle = true;
                            break;
                        case 8:
                            if (!bp9)
                                zle = true;
                            break;
                        case 9:
                            if (!bp10)
                                zle = true;
                            break;
                    }
                    if (zle)
                        break;
                    nowaOdp = new ListViewItem((pomiarText + " " + (licznik + 1).ToString()), 0);
                    nowaOdp.Checked = true;
                    pomiar = 0;
                    switch (licznik)
                    {
                        case 0:
                            pomiar = p1;
                            break;
                        case 1:
                            pomiar = p2;
                            break;
                        case 2:
                            pomiar = p3;
                            break;
                        case 3:
                            pomiar = p4;
                            break;
                        case 4:
                            pomiar = p5;
                            break;
                        case 5:
                            pomiar = p6;
                            break;
                        case 6:
                            pomiar = p7;
                            break;
                        case 7:
                            pomiar = p8;
                            break;
                        case 8:
                            pomiar = p9;
                            break;
                        case 9:
                            pomiar = p10;
                            break;
                    }
                    if (pomiar != 0)
                    {
                        // For example, a packed value of 47,513,600 plus the object code has a
                        // high half of 725, giving 72.5 %, while pomiar & 0xffff recovers the
                        // object code.
                        temp = (pomiar & 0xffff0000) >> 16;
                        temp = (float)(temp / 10.0);
                        if (a710 != null)
                        {
                            // The null check covers only the meter; s must already be set for the
                            // threshold lookups below.
                            a710.addMeasure(((int)pomiar & 0xffff), temp, true, (int)pomiar);
                        }                        
                        szyba = "";
                        switch (pomiar & 0xffff)
                        {
                            case (UInt16)AmxMeter.typyObiektu.przod:
                                {
                                    szyba = Flistitem_szybaprzednia + s.getPrgPrzod().ToString() + " %)";
                                    break;
                                }
                            case (UInt16)AmxMeter.typyObiektu.bok:
                                {
                                    szyba = Flistitem_szybaprawa + s.getPrgBok().ToString() + " %)";
                                    break;
                                }
                            case (UInt16)AmxMeter.typyObiektu.bok2:
                                {
                                    szyba = Flistitem_szybalewa + s.getPrgBok().ToString() + " %)";
                                    break;
                                }
                            case (UInt16)AmxMeter.typyObiektu.inny:
                                {
                                    szyba = Flistitem_szybainna;
                                    break;
                                }
                        }
                        if (zpliku == true)
                        {
                            nowaOdp.Checked = true;
                        }
                        else
                        {
                            nowaOdp.Checked = false;
                        }
                        nowaOdp.SubItems.Add(temp.ToString("0.0") + " %");
                        nowaOdp.SubItems.Add(szyba);
                        nowaOdp.SubItems.Add(pomiar.ToString());
                    }
                    else
                    {
                        nowaOdp.SubItems.Add("-");
                        nowaOdp.SubItems.Add(Flistitem_brakpomiaru);
                    }
                    temparray = new ListViewItem[1];
                    temparray[0] = nowaOdp;
                    resultsListView.Items.AddRange(temparray);
                }
                resultsListView.EndUpdate();
               }            
            return ret;
        }

        /// <summary>
        /// Only forwards portName to the meter's setPortName.
        /// </summary>
        private void setPortToRegistry()
        {
            a710.setPortName(portName);
        }

        /// <summary>
        /// Starts a reading. For port "USB" the meter does the whole read: result 0 marks new data,
        /// 1 shows the no-response notice, 2 shows the corrupt-data error, and nothing else happens
        /// here. For a serial port it opens the port, empties RxBuff so old bytes are not counted,
        /// disables the menus, arms the 2000 ms timeout and sends the query. The reply is handled
        /// in amxSerialPort_DataReceived.
        /// </summary>
        private void pomiaryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            portName = a710.getPortName();
            if (portName == "USB")
            {
                switch (a710.getMeas())
                {
                    case 0:
                        newData = true;
                        break;
                    case 1:
                        MessageBox.Show(informationText, information, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        break;
                    case 2:
                        MessageBox.Show(errorMsgText2, errorText, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        break;
                }
                return;
            }
            try
            {
                amxSerialPort.PortName = portName;
                amxSerialPort.Open();
            }
            catch
            {
                MessageBox.Show(errorMsgText, errorText, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            RxBuff = null;
            EnableInterface(false);
            NoDataTimer.Start();
            SendMsvRequest();
        }

        /// <summary>
        /// Writes one line per meter measure, each the measure's data value as an unsigned decimal,
        /// to the chosen file. It then clears newData and shows the file name in the title and the
        /// status bar. Cancelling the dialog writes nothing.
        /// </summary>
        private void zapiszToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string nazwapliku = null;
            string[] linie = new string[a710.getNumberOfMeas()];
            int i;

            if (saveFileDialog1.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            for (i = 0; i < linie.Length; i++)
            {
                linie[i] = ((uint)a710.getMeasure(i).data).ToString();
            }
            nazwapliku = saveFileDialog1.FileName;
            System.IO.File.WriteAllLines(nazwapliku, linie);
            newData = false;
            // The title gets the part after the last backslash; with no backslash, LastIndexOf
            // gives -1 and the full name is used.
            i = nazwapliku.LastIndexOf("\\");
            additionToTitle = " - " + nazwapliku.Substring(i + 1);
            toolStripStatusLabel1.Text = nazwapliku;
            this.Text = deviceName + additionToTitle;
        }

        private void koniecToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Loads measurements from a chosen file through the meter. A non-empty list triggers a
        /// confirmation first, and answering No leaves everything as it was. After reading, Save
        /// and Report are enabled even when the file held no samples, and the subject's notify is
        /// called so the observers refresh.
        /// </summary>
        private void otworzToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string nazwapliku = null;
            bool uwaga;
            int i = 0;

            if (openFileDialog1.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }
            if (String.IsNullOrEmpty(openFileDialog1.FileName) || openFileDialog1.FileName == "")
            {
                return;
            }
            if (resultsListView.Items.Count != 0)
            {
                if (MessageBox.Show(msgOpenNewFile, msgQuestion, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
                {
                    return;
                }
            }
            newData = false;
            nazwapliku = openFileDialog1.FileName;
            i = nazwapliku.LastIndexOf("\\");
            additionToTitle = " - " + nazwapliku.Substring(i + 1);
            toolStripStatusLabel1.Text = openFileDialog1.FileName;
            uwaga = false;
            // readData returns false when the file held no samples; the notice then uses a literal
            // caption rather than a language string.
            uwaga = a710.readData(openFileDialog1.FileName);
            if (uwaga == false)
            {
                MessageBox.Show(Ferror_nosamples, "Informacja");
            }
            zapiszToolStripMenuItem.Enabled = true;
            raportToolStripMenuItem.Enabled = true;
            s.notify();
        }

        /// <summary>
        /// Builds a report. It copies each row's check box into the meter by index as active or
        /// inactive. It refuses to continue unless the mileage box parses as an int. It then prints
        /// through the print window and shows it, kept on top, offset 150 and 200 pixels from this
        /// form. Finally it writes the vehicle number, make, model and mileage into the meter.
        /// </summary>
        private void raportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            int przebiegValue, i;

            for (i = 0; i < resultsListView.Items.Count; i++)
            {
                if (resultsListView.Items[i].Checked == false)
                {
                    a710.setMeasureUnActive(i);
                }
                else
                {
                    a710.setMeasureActive(i);
                }
            }

            if (!int.TryParse(przebiegTextBox.Text, out przebiegValue))
            {
                MessageBox.Show(errorMsgText3, errorText);
                return;
            }
            a710.setPrzebieg(przebiegValue);

            pWin.print();
            pWin.Show();
            pWin.Location = new System.Drawing.Point(this.Location.X + 150, this.Location.Y + 200);
            pWin.Visible = true;
            pWin.TopMost = true;

            a710.setNumerRej(NrRejestracyjny.Text);
            a710.setMarka(Marka.Text);
            a710.setModel(TypModel.Text);
            a710.setPrzebieg(przebiegValue);



        }

        /// <summary>
        /// Shows the single settings window offset 150 pixels right and 200 pixels down from this
        /// form.
        /// </summary>
        private void parametryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            sWin.Show();
            sWin.Location = new System.Drawing.Point(this.Location.X + 150, this.Location.Y + 200);
            sWin.Visible = true;
        }

        private void button2_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Shows the single about window at the same offset from this form as the other child
        /// windows.
        /// </summary>
        private void oProgramieToolStripMenuItem_Click(object sender, EventArgs e)
        {
            aWin.Show();
            aWin.Location = new System.Drawing.Point(this.Location.X + 150, this.Location.Y + 200);
            aWin.Visible = true;
        }



        private void button3_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Opens a fixed web address with the system's default handler.
        /// </summary>
        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.meter-vendor.example");
        }
        #endregion

        #endregion

        /// <summary>
        /// Runs every 10 ms to keep row checks and menus in line. A checked row showing "-" is
        /// unchecked and the scan stops. A checked row with a value enables Save and Report. When
        /// the meter's data source is 1, an unchecked row is re-checked and the scan stops. If no
        /// checked row with a value was reached in this pass, Save and Report are disabled, so
        /// those menus follow the list rather than any earlier Enabled setting.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            int i;
            bool temp = false;
            for (i = 0; i < resultsListView.Items.Count; i++)
            {
                if (resultsListView.Items[i].Checked == true)
                {
                    // SubItems[1] is the result column; "-" marks an empty slot written by
                    // showMeasures, ShowMeasurements or NowePomiary.
                    if (resultsListView.Items[i].SubItems[1].Text == "-")
                    {
                        resultsListView.Items[i].Checked = false;
                        break;
                    }
                    temp = true;
                    zapiszToolStripMenuItem.Enabled = true;
                    raportToolStripMenuItem.Enabled = true;
                }
                if (resultsListView.Items[i].Checked == false)
                {
                    if (a710.getDataSource() == 1)
                    {
                        resultsListView.Items[i].Checked = true;
                        break;
                    }
                }
            }
            if (temp == false)
            {
                zapiszToolStripMenuItem.Enabled = false;
                raportToolStripMenuItem.Enabled = false;
            }
        }

        private void panelOpis_Paint(object sender, PaintEventArgs e)
        {

        }
                               
        //funkcja obslugująca wyjscie z aplikacji - wywoływana z menu lub z przycisku x okna aplikacji
        //główna kontrola znajduje się tutaj
        public void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Asks before closing only while newData is set; answering No cancels the close, while
            // Yes, or having no new data, lets it proceed.
            if(newData)
            {
                if (MessageBox.Show(endNotSaveMessage, endNotSaveCapition, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Colours the mileage box red whenever its text does not parse as an int, for example
        /// empty text, "12 000" or a value beyond int range. This is the same check that
        /// raportToolStripMenuItem_Click applies before building a report.
        /// </summary>
        private void przebiegTextBox_TextChanged(object sender, EventArgs e)
        {
            int end;
            if (!int.TryParse(przebiegTextBox.Text, out end))
            {
                przebiegTextBox.BackColor = System.Drawing.Color.Red;
            }
            else
            {
                przebiegTextBox.BackColor = System.Drawing.Color.White;
            }
        }

             
        /// <summary>
        /// With disposing true, the designer container is released first, and base disposal runs in
        /// finally even if that throws; the finalizer path only calls the base.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    DisposeComponents();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
    }
}
