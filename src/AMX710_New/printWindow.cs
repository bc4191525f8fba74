/*
 * Builds a one-page glass light-transparency test report, shows it in a print preview window and
 * prints it on request. The form is an observer: update() asks the attached subject for a
 * language, and setLanguage fills the window captions and every report label from it.
 * printDocument1_PrintPage then reads the city, address, vehicle data, measurements and thresholds
 * from the same subject and draws the page, giving each measurement a pass or fail and the report
 * an overall result. setSubject must be called before update() runs or a page is rendered, because
 * both read the subject without setting it. Closing only hides the form, so one instance and its
 * preview can be shown again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AMX710_New
{
    using System.Drawing.Printing;

    /// <summary>
    /// Print preview form that also acts as an observer of a subject, which supplies the language,
    /// the vehicle data and the measurements.
    /// </summary>
    public class printWindow : Form, observer
    {
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem powrótToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem powiększToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem zmniejszToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem drukujToolStripMenuItem;
        private System.Windows.Forms.PrintPreviewControl printPreviewControl1;
        private System.Drawing.Printing.PrintDocument printDocument1;
        private System.Windows.Forms.PrintDialog printDialog1;
        /// <summary>
        /// Designer component container; it may stay null, which is why Dispose checks it first.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Subject attached by setSubject; update() and the PrintPage handler read it, and it stays
        /// null until setSubject is called.
        /// </summary>
        private subject s = null;

        //-------------------------------
        //report template
        private string Fraport_miastoidata;
        /// <summary>
        /// Report label texts; only setLanguage assigns them, so they keep their previous values,
        /// or null before the first call, until a matching language arrives.
        /// </summary>
        private string Fraport_pieczec1;
        private string Fraport_pieczec2;
        private string Fraport_tytul1;
        private string Fraport_tytul2;
        private string Fraport_danepojazdu;
        private string Fraport_numer;
        private string Fraport_marka;
        private string Fraport_model;
        private string Fraport_przebieg1;
        private string Fraport_przebieg2;
        private string Fraport_rodzajszyby;
        private string Fraport_wyniktestu;
        private string Fraport_szybaprzednia;
        private string Fraport_szybaprawa;
        private string Fraport_szybalewa;
        private string Fraport_szybainna;
        private string Fraport_pozytywny;
        private string Fraport_negatywny;
        /// <summary>
        /// Threshold captions; the page appends each threshold with two decimals and " %" after
        /// them.
        /// </summary>
        private string minPrzepuszczalnoscPrzodText;
        private string minPrzepuszczalnoscBokText;
        private string Fraport_wyniktestuinfo;
        private string Fraport_uwagidiagnosty;
        private string Fraport_podpisdiagnosty;
        private string Fraport_koncowywynikbadania;


        /// <summary>
        /// Attaching printDocument1 to the preview control makes every later InvalidatePreview
        /// rerun printDocument1_PrintPage to rebuild the preview pages.
        /// </summary>
        public printWindow()
        {
            InitializeComponent();
            this.printPreviewControl1.InvalidatePreview();
            this.printPreviewControl1.Document = printDocument1;

        }

        /// <summary>
        /// Rebuilds the preview from the subject's current data and the current labels by forcing
        /// the preview control to render the document again.
        /// </summary>
        public void print()
        {
            this.printPreviewControl1.InvalidatePreview();
        }

        #region Change language
        /// <summary>
        /// Compares l with the Language enum values cast to int; a value that matches no case
        /// changes nothing, so the window keeps its previous texts. Each case sets the window
        /// title, the four menu captions and the report labels.
        /// </summary>
        public void setLanguage(int l)
        {

            switch (l)
            {
                case (int)Language.Polish:
                    this.Text = "Podgląd wydruku";
                    this.powrótToolStripMenuItem.Text = "Powrót";
                    this.powiększToolStripMenuItem.Text = "Powiększ";
                    this.zmniejszToolStripMenuItem.Text = "Zmniejsz";
                    this.drukujToolStripMenuItem.Text = "Drukuj";
                    //-------------------------------------------------------

                    Fraport_miastoidata = "miejscowość, data i godzina badania";
                    Fraport_pieczec1 = "Pełna nazwa z adresem oraz numerem";
                    Fraport_pieczec2 = "(lub pieczęć) SKP";
                    Fraport_tytul1 = "Protokół z badania przepuszczalności światła";
                    Fraport_tytul2 = "przez oszklenia pojazdu przyrządem AMX710";
                    Fraport_danepojazdu = "Dane pojazdu:";
                    Fraport_numer = "Numer rejestracyjny:";
                    Fraport_marka = "Marka:";
                    Fraport_model = "Typ/model pojazdu:";
                    Fraport_przebieg1 = "Stan licznika:";
                    Fraport_przebieg2 = "km";
                    Fraport_rodzajszyby = "Rodzaj szyby";
                    Fraport_wyniktestu = "Wynik testu *)";
                    Fraport_szybaprzednia = "Szyba przednia";
                    Fraport_szybaprawa = "Szyba prawa (przednia)";
                    Fraport_szybalewa = "Szyba lewa (przednia)";
                    Fraport_szybainna = "Szyba inna";
                    Fraport_pozytywny = "POZYTYWNY";
                    Fraport_negatywny = "NEGATYWNY";
                    minPrzepuszczalnoscPrzodText = "Min. wartość przepuszczalności światła dla szyby przedniej:";
                    minPrzepuszczalnoscBokText = "Min. wartość przepuszczalności światła dla szyb bocznych:";
                    Fraport_wyniktestuinfo = "*)wynik testu może być pozytywny lub negatywny";
                    Fraport_uwagidiagnosty = "UWAGI DIAGNOSTY:";
                    Fraport_podpisdiagnosty = "Podpis i pieczęć diagnosty";
                    // The trailing spaces separate this caption from the PASS or FAIL word
                    // appended to it when the final result is drawn.
                    Fraport_koncowywynikbadania = "Końcowy wynik badania:   ";
                    break;
                case (int)Language.English:
                    this.Text = "Print preview";
                    this.powrótToolStripMenuItem.Text = "Back";
                    this.powiększToolStripMenuItem.Text = "Zoom in";
                    this.zmniejszToolStripMenuItem.Text = "Zoom out";
                    this.drukujToolStripMenuItem.Text = "Print";
                    
                    
                    //----------------------------------------

                    Fraport_miastoidata = "city, mesurement date and time";
                    Fraport_pieczec1 = "Full name including address and number";
                    Fraport_pieczec2 = "(or stamp) of the Vehicle Inspection Station";
                    Fraport_tytul1 = "Report from Glass Transparency Examination";
                    Fraport_tytul2 = "Conducted with the AMX710 Meter";
                    Fraport_danepojazdu = "Vehicle Data:";
                    Fraport_numer = "License Plate Number:";
                    Fraport_marka = "Make:";
                    Fraport_model = "Vehicle Type/model:";
                    Fraport_przebieg1 = "Mileage Counter Status:";
                    Fraport_przebieg2 = "km";
                    Fraport_rodzajszyby = "Glass Type";
                    Fraport_wyniktestu = "Test Result *)";
                    Fraport_szybaprzednia = "Windscreen";
                    Fraport_szybaprawa = "Right window(front)";
                    Fraport_szybalewa = "Left window(front)";
                    Fraport_szybainna = "Other window";
                    Fraport_pozytywny = "PASS";
                    Fraport_negatywny = "FAIL";
                    Fraport_koncowywynikbadania = "Final Result:           ";
                    minPrzepuszczalnoscPrzodText = "Minimum allowed glass transparency for front window:";
                    minPrzepuszczalnoscBokText = "Minimum allowed glass transparency for side window:";
                    Fraport_wyniktestuinfo = "*) Test result may be a Pass or Fail";
                    Fraport_uwagidiagnosty = "DIAGNOSTICAN'S REMARKS:";
                    Fraport_podpisdiagnosty = "Diagnostican's Signature and Stamp";
                    break;
                case (int)Language.German:
                    //GERMANY !!!
                    this.Text = "Druckansicht";
                    this.powrótToolStripMenuItem.Text = "Züruck";
                    this.powiększToolStripMenuItem.Text = "Vergroßern";
                    this.zmniejszToolStripMenuItem.Text = "Verkleinern";
                    this.drukujToolStripMenuItem.Text = "Drucken";
                     
                    //-------------------------------------------------------

                    Fraport_miastoidata = "Ort, Datum und Uhrzeit der Prüfung";
                    Fraport_pieczec1 = "Vollständiger Name mit der Adresse und Nummer";
                    Fraport_pieczec2 = "(bzw. Stempel) SKP";
                    Fraport_tytul1 = "Protokoll aus der Lichtdurchlässigkeits prüfung";
                    Fraport_tytul2 = "der Fahrzeugscheiben durch das AMX710-Gerät";
                    Fraport_danepojazdu = "Angaben zum Fahrzeug:";
                    Fraport_numer = "Amtl. Kennzeichen:";
                    Fraport_marka = "Marke:";
                    Fraport_model = "Fahrzeug typ/modell:";
                    Fraport_przebieg1 = "Kilometerstand:";
                    Fraport_przebieg2 = "km";
                    Fraport_rodzajszyby = "Art der Scheibe";
                    Fraport_wyniktestu = "Test ergebins *)";
                    Fraport_szybaprzednia = "Vorderscheibe";
                    Fraport_szybaprawa = "Scheibe rechts(vorne)";
                    Fraport_szybalewa = "Scheibe links(vorne)";
                    Fraport_szybainna = "Andere Scheibe";
                    Fraport_pozytywny = "POSITIV";
                    Fraport_negatywny = "NEGATIV";
                    Fraport_koncowywynikbadania = "Endergebins der Prüfung: ";
                    minPrzepuszczalnoscPrzodText = "Minimum allowed glass transparency for front window:";
                    minPrzepuszczalnoscBokText = "Minimum allowed glass transparency for side window:";
                    Fraport_wyniktestuinfo = "*) Testergebins kann positiv bzw, negativ sein";
                    Fraport_uwagidiagnosty = "BEMERKUNGEN DES DIAGNOSTIKERS:";
                    Fraport_podpisdiagnosty = "Unterschrift und Stempel des Diagnostikers";
                    break;
            }
        }
        #endregion

        #region Designer

        /// <summary>
        /// Standard form disposal: frees designer components when present, then lets the base form
        /// release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer setup: wires the four menu Click handlers, the PrintPage, Load and FormClosing
        /// events, and starts the preview with AutoZoom off at Zoom 0.75, the value the zoom
        /// buttons step from.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(printWindow));
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.powrótToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.powiększToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.zmniejszToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.drukujToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printPreviewControl1 = new System.Windows.Forms.PrintPreviewControl();
            this.printDocument1 = new System.Drawing.Printing.PrintDocument();
            this.printDialog1 = new System.Windows.Forms.PrintDialog();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.powrótToolStripMenuItem,
                this.powiększToolStripMenuItem,
                this.zmniejszToolStripMenuItem,
                this.drukujToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(781, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // powrótToolStripMenuItem
            // 
            this.powrótToolStripMenuItem.Name = "powrótToolStripMenuItem";
            this.powrótToolStripMenuItem.Size = new System.Drawing.Size(53, 20);
            this.powrótToolStripMenuItem.Text = "Powrót";
            this.powrótToolStripMenuItem.Click += new System.EventHandler(this.powrótToolStripMenuItem_Click);
            // 
            // powiększToolStripMenuItem
            // 
            this.powiększToolStripMenuItem.Name = "powiększToolStripMenuItem";
            this.powiększToolStripMenuItem.Size = new System.Drawing.Size(62, 20);
            this.powiększToolStripMenuItem.Text = "Powiększ";
            this.powiększToolStripMenuItem.Click += new System.EventHandler(this.powiększToolStripMenuItem_Click);
            // 
            // zmniejszToolStripMenuItem
            // 
            this.zmniejszToolStripMenuItem.Name = "zmniejszToolStripMenuItem";
            this.zmniejszToolStripMenuItem.Size = new System.Drawing.Size(60, 20);
            this.zmniejszToolStripMenuItem.Text = "Zmniejsz";
            this.zmniejszToolStripMenuItem.Click += new System.EventHandler(this.zmniejszToolStripMenuItem_Click);
            // 
            // drukujToolStripMenuItem
            // 
            this.drukujToolStripMenuItem.Name = "drukujToolStripMenuItem";
            this.drukujToolStripMenuItem.Size = new System.Drawing.Size(50, 20);
            this.drukujToolStripMenuItem.Text = "Drukuj";
            this.drukujToolStripMenuItem.Click += new System.EventHandler(this.drukujToolStripMenuItem_Click);
            // 
            // printPreviewControl1
            // 
            this.printPreviewControl1.AutoZoom = false;
            this.printPreviewControl1.Location = new System.Drawing.Point(12, 27);
            this.printPreviewControl1.Name = "printPreviewControl1";
            this.printPreviewControl1.Size = new System.Drawing.Size(757, 657);
            this.printPreviewControl1.TabIndex = 2;
            this.printPreviewControl1.Zoom = 0.75;
            // 
            // printDocument1
            // 
            this.printDocument1.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDocument1_PrintPage);
            // 
            // printDialog1
            // 
            this.printDialog1.UseEXDialog = true;
            // 
            // printWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(781, 696);
            this.Controls.Add(this.printPreviewControl1);
            this.Controls.Add(this.menuStrip1);
            this.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "printWindow";
            this.Text = "printWindow";
            this.Load += new System.EventHandler(this.printWindow_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.printWindow_FormClosing);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #region Handler field

        /// <summary>
        /// Empty Load handler; the form needs no setup when it is shown.
        /// </summary>
        private void printWindow_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Cancels the close and hides the form instead, so the instance, its preview and its
        /// subject survive and the window can be shown again.
        /// </summary>
        private void printWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = true;
            this.Visible = false;
        }
        #endregion

        #region observer

        /// <summary>
        /// Observer callback: relabels the window from the subject's language. It needs setSubject
        /// to have run first, and the preview pages change only after print() invalidates them
        /// again.
        /// </summary>
        virtual public void update()
        {
            setLanguage(s.getLanguage());
        }
        /// <summary>
        /// Stores the subject that update() and the page renderer read from.
        /// </summary>
        virtual public void setSubject(subject obj)
        {
            s = obj;
        }

        #endregion

        #region print
        /// <summary>
        /// Draws the whole report on one page; HasMorePages is never set, so printing always ends
        /// after this page. X positions are offsets from the left margin. Y positions are mostly
        /// posy (100) plus ypoints (150) plus a fixed offset, and everything below the table also
        /// adds 20 for each drawn measurement row.
        /// </summary>
        private void printDocument1_PrintPage(object sender, PrintPageEventArgs e)
        {
            float posy = 100.0f;

            System.Drawing.Font aFont;

            System.Drawing.Font aFontItalic;
            System.Drawing.Font aFont2i;
            System.Drawing.Font aFontTytul;
            System.Drawing.Font aFont2Tytul;

            string tekst="";

            System.Drawing.StringFormat drawformat;
            System.Drawing.Pen blackPen;

            // The left margin is the base column for the report's left-aligned text.
            float x = e.MarginBounds.Left;
            float bx = e.MarginBounds.Left;
            float prawyMargines = e.MarginBounds.Right;

            x = bx;

            // Extra vertical shift that moves the title, vehicle data, table and everything after
            // it down by 150 units.
            float ypoints = 150;

            aFont = new Font("Arial", 10.0f);

            aFontItalic = new Font("Arial", 8.0f, FontStyle.Italic);
            aFont2i = new Font("Arial", 10.0f, FontStyle.Italic);
            aFontTytul = new Font("Arial", 12.0f, FontStyle.Bold);
            aFont2Tytul = new Font("Arial", 16.0f, FontStyle.Bold);

            //margin to text  
            prawyMargines = 260;

            // Takes the print time at render time, so a reprint or a refreshed preview shows a new
            // timestamp.
            DateTime dt = DateTime.Now;
            tekst = "";
            int minute = dt.Minute;
            int hour = dt.Hour;
            int day = dt.Day;
            int month = dt.Month;
            int year = dt.Year;

            // Year, then month, day, hour and minute each padded to two digits; for example month
            // 3 and minute 5 come out as "03" and "05".
            tekst = year.ToString() + "-" + month.ToString("00") + "-" + day.ToString("00") + " , " + hour.ToString("00") + ":" + minute.ToString("00");

            if( s == null) MessageBox.Show("null");
            if( s.getCity() == null) MessageBox.Show("null s");
            
            // A non-empty city is printed with the timestamp at the top right. Otherwise a dotted
            // line with an italic caption under it is left to be filled in by hand.
            if (s.getCity().Length != 0)
            {               
                e.Graphics.DrawString((s.getCity()+" , "+tekst), aFont, Brushes.Black, x + 450 , 120, new StringFormat());
            }
            else
            {
                e.Graphics.DrawString(".............................................................", aFont, Brushes.Black, x + 400, 120, new StringFormat());
                e.Graphics.DrawString(Fraport_miastoidata, aFontItalic, Brushes.Black, x + 430, 140, new StringFormat());
            }
            tekst = "";
            // Centered on both axes, so the stamp block below is centered on the point (x + 110,
            // posy + 120) rather than starting there; the same format is used again for the final
            // verdict.
            drawformat = new StringFormat();
            drawformat.LineAlignment = StringAlignment.Center;
            drawformat.Alignment = StringAlignment.Center;
            // The address is optional; when present it sits on its own line above the dotted stamp
            // line.
            if (s.getAddress().Length != 0)
            {
                tekst += s.getAddress() + "\r\n";
            }
            tekst += ".......................................................................\r\n";
            tekst += Fraport_pieczec1 + "\r\n";
            tekst += Fraport_pieczec2 + "\r\n";
            e.Graphics.DrawString(tekst, aFont, Brushes.Black, x + 110, posy + 120, drawformat);

            // The two title lines go at y 330 and 350 (posy 100 + 80 or 100 + ypoints 150).
            e.Graphics.DrawString(Fraport_tytul1, aFont2Tytul, Brushes.Black, x + 80, posy + 80 + ypoints, new StringFormat());
            e.Graphics.DrawString(Fraport_tytul2, aFont2Tytul, Brushes.Black, x + 80, posy + 100 + ypoints, new StringFormat());

            // Vehicle section: a heading, then the registration and the make on one row, and the
            // model and the mileage on the next, with the make and mileage in a second column at x
            // + 350.
            e.Graphics.DrawString(Fraport_danepojazdu, aFont2i, Brushes.Black, x, posy + 150 + ypoints, new StringFormat());
            tekst = Fraport_numer+"  "+s.getNumerRej();
            e.Graphics.DrawString(tekst, aFont, Brushes.Black, x, posy + 170 + ypoints, new StringFormat());
            tekst = Fraport_marka + "  " + s.getMarka();
            e.Graphics.DrawString(tekst, aFont, Brushes.Black, x + 350, posy + 170 + ypoints, new StringFormat());
            tekst = Fraport_model + "  " + s.getModel();
            e.Graphics.DrawString(tekst, aFont, Brushes.Black, x, posy + 190 + ypoints, new StringFormat());
            // When the mileage text is blank after trimming, only its caption is printed, without
            // the value or the unit.
            if (s.getPrzebieg().ToString().Trim().Length != 0)
            {
                tekst = Fraport_przebieg1 + " " + s.getPrzebieg().ToString() + "    " + Fraport_przebieg2;
                e.Graphics.DrawString(tekst, aFont, Brushes.Black, x + 350, posy + 190 + ypoints, new StringFormat());
            }
            else
            {
                tekst = Fraport_przebieg1;
                e.Graphics.DrawString(tekst, aFont, Brushes.Black, x + 350, posy + 190 + ypoints, new StringFormat());
            }

            // Overall result: it starts as a pass and any failing row clears it, so a report whose
            // measurements are all skipped ends as a pass.
            bool wyn = true;

            // Header row of the table: three boxed cells 20 high and 400, 100 and 140 wide at
            // offsets 0, 400 and 500, with the text inset by 5 units.
            blackPen = new Pen(Color.Black, 2.0f);
            float height = 20;
            tekst = Fraport_rodzajszyby;
            e.Graphics.DrawString(tekst, aFont, Brushes.Black, x + 5, posy + 230 + ypoints, new StringFormat());
            tekst = "%";
            e.Graphics.DrawString(tekst, aFont, Brushes.Black, x + 405, posy + 230 + ypoints, new StringFormat());
            tekst = Fraport_wyniktestu;
            e.Graphics.DrawString(tekst, aFont, Brushes.Black, x + 505, posy + 230 + ypoints, new StringFormat());

            e.Graphics.DrawRectangle(blackPen, x, posy + 230 + ypoints, 400 , height);
            e.Graphics.DrawRectangle(blackPen,x + 400, posy + 230 + ypoints, 100 , height);
            e.Graphics.DrawRectangle(blackPen,x + 500, posy + 230 + ypoints, 140 , height);
            String wartosc="";

            // Counts only the rows actually drawn; each one pushes the table and everything below
            // it down by 20.
            int line = 0;
            measure pomiar = new measure();
            float test;
            // start at the beginning of the page.
            float xpoint = x;
            // Walks every measurement the subject holds; entries whose checked flag is false are
            // skipped and leave no row.
            for (int i = 0; i < s.getNumberOfMeas(); i++)
            {
                pomiar = s.getMeasure(i);
                if (pomiar.@checked == false) continue;

                bool check = true;
                String szyba = "";

                // Windscreen values are compared with the front threshold, right (bok) and left
                // (bok2) side values with the side threshold, and "other" windows get a label but
                // never fail. A measurement of any other type is skipped with no row. The
                // comparison is strict, so with a threshold of 70 a value of 70 passes and 69.9
                // fails.
                if (pomiar.glassType == (int)AmxMeter.typyObiektu.przod)
                {
                    szyba = Fraport_szybaprzednia;
                    if (pomiar.transparency < s.getPrgPrzod())
                    {
                        check = false;
                    }
                }
                else
                {
                    if (pomiar.glassType == (int)AmxMeter.typyObiektu.bok || pomiar.glassType == (int)AmxMeter.typyObiektu.bok2)
                    {
                        if (pomiar.glassType == (int)AmxMeter.typyObiektu.bok)
                        {
                            szyba = Fraport_szybaprawa;
                        }
                        if (pomiar.glassType == (int)AmxMeter.typyObiektu.bok2)
                        {
                            szyba = Fraport_szybalewa;
                        }
                        if (pomiar.transparency < s.getPrgBok())
                        {
                            check = false;
                        }

                    }
                    else
                    {
                        if (pomiar.glassType == (int)AmxMeter.typyObiektu.inny)
                        {
                            szyba = Fraport_szybainna;
                        }
                        else
                        {
                            continue;
                        }
                    }
                }

                // The measured value is printed with default float formatting, unlike the
                // thresholds, which use two decimals.
                test = pomiar.transparency;
                wartosc = test.ToString();

                // Both branches draw the same three boxed cells at the row's y (posy + 250 + line
                // * 20 + ypoints); they differ only in the result word, and a failure also clears
                // the overall result.
                if (check)
                {

                    tekst = szyba;
                    e.Graphics.DrawString(tekst, aFont, Brushes.Black, xpoint + 5, posy + 250 + line * 20 + ypoints, new StringFormat());
                    tekst = wartosc;
                    e.Graphics.DrawString(tekst, aFont, Brushes.Black, xpoint + 405, posy + 250 + line * 20 + ypoints, new StringFormat());
                    tekst = Fraport_pozytywny;
                    e.Graphics.DrawString(tekst, aFont, Brushes.Black, xpoint + 505, posy + 250 + line * 20 + ypoints, new StringFormat());

                    e.Graphics.DrawRectangle(blackPen, xpoint, posy + 250 + line * 20 + ypoints, 400, height);
                    e.Graphics.DrawRectangle(blackPen, xpoint + 400, posy + 250 + line * 20 + ypoints, 100 , height);
                    e.Graphics.DrawRectangle(blackPen,xpoint + 500, posy + 250 + line * 20 + ypoints, 140 , height);
                   
                }
                else
                {
                    wyn = false;

                    tekst = szyba;
                    e.Graphics.DrawString(tekst, aFont, Brushes.Black, xpoint + 5, posy + 250 + line * 20 + ypoints, new StringFormat());
                    tekst = wartosc;
                    e.Graphics.DrawString(tekst, aFont, Brushes.Black, xpoint + 405, posy + 250 + line * 20 + ypoints, new StringFormat());
                    tekst = Fraport_negatywny;
                    e.Graphics.DrawString(tekst, aFont, Brushes.Black, xpoint + 505, posy + 250 + line * 20 + ypoints, new StringFormat());

                    e.Graphics.DrawRectangle(blackPen, xpoint, posy + 250 + line * 20 + ypoints, 400, height);
                    e.Graphics.DrawRectangle(blackPen, xpoint + 400, posy + 250 + line * 20 + ypoints, 100 , height);
                    e.Graphics.DrawRectangle(blackPen, xpoint + 500, posy + 250 + line * 20 + ypoints, 140, height);
                    
                }


                // Advances to the next row only after a measurement has been drawn.
                line++;


            }
            // The threshold notes sit directly under the last row; with two rows the first note is
            // at y = 100 + 250 + 40 + 150 = 540 and the second at 560.
            test = s.getPrgPrzod();
            
            tekst = minPrzepuszczalnoscPrzodText + test.ToString("F2") + " %";
            e.Graphics.DrawString(tekst, aFontItalic, Brushes.Black, xpoint + 305, posy + 250 + line * 20 + ypoints, new StringFormat());
             test = s.getPrgBok();
            tekst = minPrzepuszczalnoscBokText + test.ToString("F2") + " %";
            e.Graphics.DrawString(tekst, aFontItalic, Brushes.Black, xpoint + 305, posy + 270 + line * 20 + ypoints, new StringFormat());

            tekst = Fraport_wyniktestuinfo;
            e.Graphics.DrawString(tekst, aFontItalic, Brushes.Black, xpoint + 395, posy + 290 + line * 20 + ypoints, new StringFormat());
            // The final verdict is the result caption followed by PASS or FAIL taken from the
            // overall flag.
            if (wyn)
            {
                tekst = Fraport_koncowywynikbadania + Fraport_pozytywny;
            }
            else
            {
                tekst = Fraport_koncowywynikbadania + Fraport_negatywny;
            }
            drawformat.Alignment = StringAlignment.Center;
            // Centered on the absolute x 540 rather than on a position measured from the margin,
            // using the centered format set up for the stamp block.
            e.Graphics.DrawString(tekst, aFontTytul, Brushes.Black, 540, posy + 330 + line * 20 + ypoints, drawformat);

            // Remarks section: a heading, then four dotted lines to write on.
            tekst = Fraport_uwagidiagnosty;
            e.Graphics.DrawString(tekst, aFont2i, Brushes.Black, x, posy + 420 + line * 20 + ypoints, new StringFormat());
            tekst = ".";
            // Adds one dot for each whole unit from x up to 260, so with x = 100 the line has 161
            // dots, and when x is 260 or more it is a single dot.
            for (int i = (int)x; i < (int)prawyMargines; i++)
            {
                tekst += ".";
            }
            e.Graphics.DrawString(tekst, aFont, Brushes.Black, x, posy + 440 + line * 20 + ypoints, new StringFormat());
            e.Graphics.DrawString(tekst, aFont, Brushes.Black, x, posy + 460 + line * 20 + ypoints, new StringFormat());
            e.Graphics.DrawString(tekst, aFont, Brushes.Black, x, posy + 480 + line * 20 + ypoints, new StringFormat());
            e.Graphics.DrawString(tekst, aFont, Brushes.Black, x, posy + 500 + line * 20 + ypoints, new StringFormat());

            // Signature line, with its caption drawn 20 units below and shifted right by 11.
            tekst = "................................................";
            
            e.Graphics.DrawString(tekst, aFont, Brushes.Black, x, posy + 560 + line * 20 + ypoints, new StringFormat());

            tekst = Fraport_podpisdiagnosty;
            e.Graphics.DrawString(tekst, aFont, Brushes.Black, x + 11, posy + 580 + line * 20 + ypoints, new StringFormat());

            //zwolnienie obiektow GDI
            aFont.Dispose();
            // Frees the fonts, the pen and the reusable format made for this page, since each
            // rendering creates new ones.
            aFontItalic.Dispose();
            aFont2i.Dispose();
            aFontTytul.Dispose();
            aFont2Tytul.Dispose();
            drawformat.Dispose();
            blackPen.Dispose();
        }
        #endregion

        #region ToolStrip
        /// <summary>
        /// Hides the window rather than closing it, the same as the close button.
        /// </summary>
        private void powrótToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Visible = false;
        }

        /// <summary>
        /// Each click enlarges the preview by 0.25; there is no upper limit.
        /// </summary>
        private void powiększToolStripMenuItem_Click(object sender, EventArgs e)
        {
            printPreviewControl1.Zoom = printPreviewControl1.Zoom + 0.25;
        }

        /// <summary>
        /// Zooming out stops at exactly 0.25; from the starting 0.75 two clicks reach 0.5 and then
        /// 0.25, and further clicks do nothing.
        /// </summary>
        private void zmniejszToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (printPreviewControl1.Zoom == 0.25)
            {
                return;
            }
            else
            {
                printPreviewControl1.Zoom = printPreviewControl1.Zoom - 0.25;
            }
        }

        /// <summary>
        /// Lets the user choose a printer for the same document the preview uses; if the dialog is
        /// cancelled nothing is printed.
        /// </summary>
        private void drukujToolStripMenuItem_Click(object sender, EventArgs e)
        {
            printDialog1.Document = printDocument1;
            DialogResult result = printDialog1.ShowDialog();
            if (result == DialogResult.OK)
            {
                // podglad pod Mono zostawia dokumentowi swoj kontroler - wydruk poszedlby do podgladu;
                // zwykly StandardPrintController podglad znow podmienia na swoj
                printDocument1.PrintController = new StandardPrintController();
                // Printing runs printDocument1_PrintPage again on the printer's graphics, so the
                // printed page has a new timestamp and the subject's current data.
                printDocument1.Print();
            }
        }
        #endregion

    }
}
