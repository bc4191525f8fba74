/*
 * A fixed dialog that shows the program name and a close button, with texts in the language held
 * by the subject it observes. setSubject stores the subject, and each update call reads the
 * language from it, so setSubject must be called first. Closing the window only hides it, so the
 * same instance can be shown again later.
 */
using System;
using System.Windows.Forms;

namespace AMX710_New
{
    public class aboutWindow : Form, observer
    {
        private System.Windows.Forms.Label programNameLabel;
        private System.Windows.Forms.Button closeButton;

        private subject s = null;

        public aboutWindow()
        {
            InitializeComponent();
        }

        #region Change language
        /// <summary>
        /// Maps the index to the Language values; any other value leaves the current texts
        /// unchanged.
        /// </summary>
        public void setLanguage(int l)
        {
            switch (l)
            {
                case (int)Language.Polish:
                    this.Text = "O programie";
                    this.programNameLabel.Text = "Miernik przepuszczalności światła AMX710";
                    this.closeButton.Text = "Zamknij";
                    break;
                case (int)Language.English:
                    this.Text = "About";
                    this.programNameLabel.Text = "Automotive Glass Transparency Meter AMX710";
                    this.closeButton.Text = "Close";
                    break;
                case (int)Language.German:
                    this.Text = "Über das Programm";
                    this.programNameLabel.Text = "Messgerät der Lichtdurchlässigkeit AMX710";
                    this.closeButton.Text = "Schließen";
                    break;
            }
        }
        #endregion

        #region Designer
        private void InitializeComponent()
        {
            this.programNameLabel = new System.Windows.Forms.Label();
            this.closeButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // programNameLabel
            // 
            this.programNameLabel.Location = new System.Drawing.Point(12, 20);
            this.programNameLabel.Size = new System.Drawing.Size(360, 20);
            this.programNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // closeButton
            // 
            this.closeButton.Location = new System.Drawing.Point(154, 56);
            this.closeButton.Size = new System.Drawing.Size(75, 23);
            this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
            // 
            // aboutWindow
            // 
            this.ClientSize = new System.Drawing.Size(384, 91);
            this.Controls.Add(this.programNameLabel);
            this.Controls.Add(this.closeButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "aboutWindow";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.aboutWindow_FormClosing);
            this.ResumeLayout(false);
        }
        #endregion

        #region Handler field
        private void closeButton_Click(object sender, EventArgs e)
        {
            this.Visible = false;
        }

        private void aboutWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancelling the close keeps the form alive instead of disposing it, so it can be
            // shown again.
            e.Cancel = true;
            this.Visible = false;
        }
        #endregion

        #region observer
        virtual public void update()
        {
            setLanguage(s.getLanguage());
        }

        virtual public void setSubject(subject obj)
        {
            s = obj;
        }
        #endregion
    }
}
