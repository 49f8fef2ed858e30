/*
 * Dialog that shows three options in a language combo box, a text box and a numeric up-down, and
 * exposes them as read-only strings. Each time it becomes visible it reloads the current values
 * from Translate.KwtGetOptions, and after it closes the caller reads Language, UserId and Period.
 * OK and Cancel close it through their DialogResult, and Enter and Esc act as those buttons.
 */
using System;
using System.Globalization;
using System.Windows.Forms;


namespace Kwt
{
    /// <summary>
    /// Tools > Options: interface language, user id and refresh period. FormKwt creates it once
    /// and hands the values to Translate.KwtSetOptions when the dialog closes with OK.
    /// </summary>
    internal class FormOptions : Form
    {
        /// <summary>
        /// The codes Translate.GetCultureInfoName maps, in the order of the combo box items.
        /// </summary>
        private static readonly string[] languageCodes = { "en", "de", "ja" };

        public FormOptions()
        {
            InitializeComponent();
            // Runs after InitializeComponent, so the NLS texts replace the designer's English
            // defaults.
            this.SetUiTexts();
        }

        public string Language
        {
            // Item i maps to languageCodes[i], e.g. "Deutsch" at index 1 gives "de". Until the
            // dialog has been shown, SelectedIndex is -1.
            get { return languageCodes[languageComboBox.SelectedIndex]; }
        }

        public string UserId
        {
            get { return userIdTextBox.Text; }
        }

        /// <summary>
        /// The period as the text KwtSetOptions converts, e.g. "5000".
        /// </summary>
        public string Period
        {
            // The up-down allows whole numbers from 1 to int.MaxValue only, so ToInt32 cannot
            // overflow.
            get { return decimal.ToInt32(periodUpDown.Value).ToString(CultureInfo.InvariantCulture); }
        }

        /// <summary>
        /// Called from the constructor and from FormKwt.UpdateUiTexts on a language change. The
        /// language names stay in their own language.
        /// </summary>
        public void SetUiTexts()
        {
            this.Text = NLS.Get("UI_1");
            this.languageLabel.Text = NLS.Get("UI_2");
            this.userIdLabel.Text = NLS.Get("UI_3");
            this.periodLabel.Text = NLS.Get("UI_4");
            this.okButton.Text = NLS.Get("UI_5");
            this.cancelButton.Text = NLS.Get("UI_6");
        }

        /// <summary>
        /// The dialog is reused, so the current options are read each time it is shown. An
        /// unknown language code shows as English, as GetCultureInfoName treats it.
        /// </summary>
        private void FormOptions_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible)
            {
                Translate.KwtGetOptions(out string language, out string userId, out string timerInterval);
                // IndexOf gives -1 for a code not in the list, and Max lifts it to 0, e.g. "fr"
                // becomes index 0.
                languageComboBox.SelectedIndex = Math.Max(0, Array.IndexOf(languageCodes, language));
                userIdTextBox.Text = userId;
                // Parse throws on non-numeric text, and a value outside 1 to int.MaxValue makes
                // the Value setter throw.
                periodUpDown.Value = decimal.Parse(timerInterval, CultureInfo.InvariantCulture);
            }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.languageLabel = new System.Windows.Forms.Label();
            this.languageComboBox = new System.Windows.Forms.ComboBox();
            this.userIdLabel = new System.Windows.Forms.Label();
            this.userIdTextBox = new System.Windows.Forms.TextBox();
            this.periodLabel = new System.Windows.Forms.Label();
            this.periodUpDown = new System.Windows.Forms.NumericUpDown();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.periodUpDown)).BeginInit();
            this.SuspendLayout();
            //
            // languageLabel
            //
            this.languageLabel.AutoSize = true;
            this.languageLabel.Location = new System.Drawing.Point(12, 15);
            this.languageLabel.Name = "languageLabel";
            this.languageLabel.TabIndex = 0;
            this.languageLabel.Text = "Interface language:";
            //
            // languageComboBox
            //
            this.languageComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.languageComboBox.Items.AddRange(new object[] {
            "English",
            "Deutsch",
            "日本語"});
            this.languageComboBox.Location = new System.Drawing.Point(200, 12);
            this.languageComboBox.Name = "languageComboBox";
            this.languageComboBox.Size = new System.Drawing.Size(220, 21);
            this.languageComboBox.TabIndex = 1;
            //
            // userIdLabel
            //
            this.userIdLabel.AutoSize = true;
            this.userIdLabel.Location = new System.Drawing.Point(12, 44);
            this.userIdLabel.Name = "userIdLabel";
            this.userIdLabel.TabIndex = 2;
            this.userIdLabel.Text = "User ID:";
            //
            // userIdTextBox
            //
            this.userIdTextBox.Location = new System.Drawing.Point(200, 41);
            this.userIdTextBox.Name = "userIdTextBox";
            this.userIdTextBox.Size = new System.Drawing.Size(220, 20);
            this.userIdTextBox.TabIndex = 3;
            //
            // periodLabel
            //
            this.periodLabel.AutoSize = true;
            this.periodLabel.Location = new System.Drawing.Point(12, 73);
            this.periodLabel.Name = "periodLabel";
            this.periodLabel.TabIndex = 4;
            this.periodLabel.Text = "Refresh period (ms):";
            //
            // periodUpDown
            //
            this.periodUpDown.Increment = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.periodUpDown.Location = new System.Drawing.Point(200, 70);
            this.periodUpDown.Maximum = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
            this.periodUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.periodUpDown.Name = "periodUpDown";
            this.periodUpDown.Size = new System.Drawing.Size(220, 20);
            this.periodUpDown.TabIndex = 5;
            this.periodUpDown.Value = new decimal(new int[] {
            5000,
            0,
            0,
            0});
            //
            // okButton
            //
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(264, 108);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 6;
            this.okButton.Text = "OK";
            //
            // cancelButton
            //
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(345, 108);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 7;
            this.cancelButton.Text = "Cancel";
            //
            // FormOptions
            //
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(432, 143);
            this.Controls.Add(this.languageLabel);
            this.Controls.Add(this.languageComboBox);
            this.Controls.Add(this.userIdLabel);
            this.Controls.Add(this.userIdTextBox);
            this.Controls.Add(this.periodLabel);
            this.Controls.Add(this.periodUpDown);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormOptions";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Options";
            this.VisibleChanged += new System.EventHandler(this.FormOptions_VisibleChanged);
            ((System.ComponentModel.ISupportInitialize)(this.periodUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Label languageLabel;
        private ComboBox languageComboBox;
        private Label userIdLabel;
        private TextBox userIdTextBox;
        private Label periodLabel;
        private NumericUpDown periodUpDown;
        private Button okButton;
        private Button cancelButton;
    }
}
