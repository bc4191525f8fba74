/*
 * A fixed dialog that edits the language, city, stamp text and the two transparency thresholds
 * held by an observed subject. update copies the subject's values into the controls. OK writes
 * them back through the subject's setters and then calls notify, which lets every observer refresh
 * from the new values, this window included. Cancel and the close box only hide the window and
 * drop the edits, and the next update overwrites them. setSubject has to be called before update
 * or OK, because both use s.
 */
using System;
using System.Windows.Forms;

namespace AMX710_New
{
    public class settingsWindow : Form, observer
    {
        private System.Windows.Forms.Label jezykLabel;
        private System.Windows.Forms.ComboBox jezykComboBox;
        private System.Windows.Forms.Label miejscowoscLabel;
        private System.Windows.Forms.TextBox miejscowoscTextBox;
        private System.Windows.Forms.Label pieczatkaLabel;
        private System.Windows.Forms.TextBox pieczatkaTextBox;
        private System.Windows.Forms.Label progiLabel;
        private System.Windows.Forms.Label prgPrzodLabel;
        private System.Windows.Forms.NumericUpDown prgPrzodNumericUpDown;
        private System.Windows.Forms.Label prgBokLabel;
        private System.Windows.Forms.NumericUpDown prgBokNumericUpDown;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button anulujButton;

        private subject s = null;

        public settingsWindow()
        {
            InitializeComponent();
        }

        #region Change language
        /// <summary>
        /// Uses the same index scheme as the combo box items, so SelectedIndex can be passed
        /// straight in; other values leave the texts as they are.
        /// </summary>
        public void setLanguage(int l)
        {
            switch (l)
            {
                case (int)Language.Polish:
                    this.Text = "Ustawienia";
                    this.jezykLabel.Text = "Język";
                    this.miejscowoscLabel.Text = "Miejscowość";
                    this.pieczatkaLabel.Text = "Pieczątka (nazwa i adres stacji)";
                    this.progiLabel.Text = "Progi przepuszczalności światła [%]";
                    this.prgPrzodLabel.Text = "Szyba przednia";
                    this.prgBokLabel.Text = "Szyby boczne";
                    this.okButton.Text = "OK";
                    this.anulujButton.Text = "Anuluj";
                    break;
                case (int)Language.English:
                    this.Text = "Settings";
                    this.jezykLabel.Text = "Language";
                    this.miejscowoscLabel.Text = "City";
                    this.pieczatkaLabel.Text = "Stamp (station name and address)";
                    this.progiLabel.Text = "Glass transparency thresholds [%]";
                    this.prgPrzodLabel.Text = "Front window";
                    this.prgBokLabel.Text = "Side windows";
                    this.okButton.Text = "OK";
                    this.anulujButton.Text = "Cancel";
                    break;
                case (int)Language.German:
                    this.Text = "Einstellungen";
                    this.jezykLabel.Text = "Sprache";
                    this.miejscowoscLabel.Text = "Ort";
                    this.pieczatkaLabel.Text = "Stempel (Name und Adresse der Station)";
                    this.progiLabel.Text = "Grenzwerte der Lichtdurchlässigkeit [%]";
                    this.prgPrzodLabel.Text = "Vorderscheibe";
                    this.prgBokLabel.Text = "Seitenscheiben";
                    this.okButton.Text = "OK";
                    this.anulujButton.Text = "Abbrechen";
                    break;
            }
        }
        #endregion

        #region Designer
        private void InitializeComponent()
        {
            this.jezykLabel = new System.Windows.Forms.Label();
            this.jezykComboBox = new System.Windows.Forms.ComboBox();
            this.miejscowoscLabel = new System.Windows.Forms.Label();
            this.miejscowoscTextBox = new System.Windows.Forms.TextBox();
            this.pieczatkaLabel = new System.Windows.Forms.Label();
            this.pieczatkaTextBox = new System.Windows.Forms.TextBox();
            this.progiLabel = new System.Windows.Forms.Label();
            this.prgPrzodLabel = new System.Windows.Forms.Label();
            this.prgPrzodNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.prgBokLabel = new System.Windows.Forms.Label();
            this.prgBokNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.okButton = new System.Windows.Forms.Button();
            this.anulujButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // jezykLabel
            // 
            this.jezykLabel.Location = new System.Drawing.Point(12, 12);
            this.jezykLabel.Size = new System.Drawing.Size(360, 16);
            // 
            // jezykComboBox
            // 
            this.jezykComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.jezykComboBox.Items.AddRange(new object[] { "polski", "english", "deutsch" });
            this.jezykComboBox.Location = new System.Drawing.Point(12, 30);
            this.jezykComboBox.Size = new System.Drawing.Size(150, 21);
            // 
            // miejscowoscLabel
            // 
            this.miejscowoscLabel.Location = new System.Drawing.Point(12, 62);
            this.miejscowoscLabel.Size = new System.Drawing.Size(360, 16);
            // 
            // miejscowoscTextBox
            // 
            this.miejscowoscTextBox.Location = new System.Drawing.Point(12, 80);
            this.miejscowoscTextBox.Size = new System.Drawing.Size(360, 21);
            // 
            // pieczatkaLabel
            // 
            this.pieczatkaLabel.Location = new System.Drawing.Point(12, 112);
            this.pieczatkaLabel.Size = new System.Drawing.Size(360, 16);
            // 
            // pieczatkaTextBox
            // 
            this.pieczatkaTextBox.Multiline = true;
            this.pieczatkaTextBox.Location = new System.Drawing.Point(12, 130);
            this.pieczatkaTextBox.Size = new System.Drawing.Size(360, 60);
            // 
            // progiLabel
            // 
            this.progiLabel.Location = new System.Drawing.Point(12, 202);
            this.progiLabel.Size = new System.Drawing.Size(360, 16);
            // 
            // prgPrzodLabel
            // 
            this.prgPrzodLabel.Location = new System.Drawing.Point(12, 224);
            this.prgPrzodLabel.Size = new System.Drawing.Size(200, 16);
            // 
            // prgPrzodNumericUpDown
            // 
            this.prgPrzodNumericUpDown.DecimalPlaces = 1;
            this.prgPrzodNumericUpDown.Location = new System.Drawing.Point(222, 222);
            this.prgPrzodNumericUpDown.Size = new System.Drawing.Size(80, 21);
            // 
            // prgBokLabel
            // 
            this.prgBokLabel.Location = new System.Drawing.Point(12, 252);
            this.prgBokLabel.Size = new System.Drawing.Size(200, 16);
            // 
            // prgBokNumericUpDown
            // 
            this.prgBokNumericUpDown.DecimalPlaces = 1;
            this.prgBokNumericUpDown.Location = new System.Drawing.Point(222, 250);
            this.prgBokNumericUpDown.Size = new System.Drawing.Size(80, 21);
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(216, 290);
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // anulujButton
            // 
            this.anulujButton.Location = new System.Drawing.Point(297, 290);
            this.anulujButton.Size = new System.Drawing.Size(75, 23);
            this.anulujButton.Click += new System.EventHandler(this.anulujButton_Click);
            // 
            // settingsWindow
            // 
            this.ClientSize = new System.Drawing.Size(384, 325);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                this.jezykLabel, this.jezykComboBox, this.miejscowoscLabel, this.miejscowoscTextBox,
                this.pieczatkaLabel, this.pieczatkaTextBox, this.progiLabel, this.prgPrzodLabel,
                this.prgPrzodNumericUpDown, this.prgBokLabel, this.prgBokNumericUpDown, this.okButton, this.anulujButton});
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "settingsWindow";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.settingsWindow_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #region Handler field
        private void okButton_Click(object sender, EventArgs e)
        {
            // The setters run before notify so observers read the new values; calling notify first
            // would refresh them with the old ones. SelectedIndex is -1 when nothing was chosen,
            // and that value is passed on as is.
            s.setLanguage(jezykComboBox.SelectedIndex);
            s.setCity(miejscowoscTextBox.Text);
            s.setAddress(pieczatkaTextBox.Text);
            s.setPrgPrzod((float)prgPrzodNumericUpDown.Value);
            s.setPrgBok((float)prgBokNumericUpDown.Value);
            s.notify();
            this.Visible = false;
        }

        private void anulujButton_Click(object sender, EventArgs e)
        {
            this.Visible = false;
        }

        private void settingsWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = true;
            this.Visible = false;
        }
        #endregion

        #region observer
        virtual public void update()
        {
            setLanguage(s.getLanguage());
            // The items are polski, english and deutsch in that order, matching the Language
            // values 0, 1 and 2.
            jezykComboBox.SelectedIndex = s.getLanguage();
            // Trim removes surrounding whitespace, so a stored value of a single space shows as an
            // empty box.
            miejscowoscTextBox.Text = s.getCity().Trim();
            pieczatkaTextBox.Text = s.getAddress().Trim();
            // NumericUpDown keeps its default range of 0 to 100 here, and assigning a value
            // outside it throws ArgumentOutOfRangeException; with one decimal place, 75.5 shows as
            // 75.5.
            prgPrzodNumericUpDown.Value = (decimal)s.getPrgPrzod();
            prgBokNumericUpDown.Value = (decimal)s.getPrgBok();
        }

        virtual public void setSubject(subject obj)
        {
            s = obj;
        }
        #endregion
    }
}
