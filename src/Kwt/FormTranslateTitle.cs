/*
 * Dialog with a read-only source title and an editable new title, both exposed as string
 * properties that the caller sets before showing it and reads after it closes. The source box is
 * skipped by Tab, so the new title box is the first focus stop. Enter and Esc act as OK and
 * Cancel, which close the dialog through their DialogResult.
 */
using System.Windows.Forms;


namespace Kwt
{
    /// <summary>
    /// Edit > Translate Title: shows the source title and lets the user edit the translated one.
    /// FormKwt.OpenTranslateTitleDialog fills both titles and reads NewTitle back on OK.
    /// </summary>
    internal class FormTranslateTitle : Form
    {
        public FormTranslateTitle()
        {
            InitializeComponent();
            // Runs after InitializeComponent, so the NLS texts overwrite the designer defaults;
            // the button keys are the same ones FormOptions uses.
            this.SetUiTexts();
        }

        /// <summary>
        /// The source title, shown read-only.
        /// </summary>
        public string Title
        {
            get { return titleTextBox.Text; }
            set { titleTextBox.Text = value; }
        }

        public string NewTitle
        {
            get { return newTitleTextBox.Text; }
            set { newTitleTextBox.Text = value; }
        }

        /// <summary>
        /// Called from the constructor and from FormKwt.UpdateUiTexts on a language change.
        /// </summary>
        public void SetUiTexts()
        {
            this.Text = NLS.Get("UI_7");
            this.titleLabel.Text = NLS.Get("UI_8");
            this.newTitleLabel.Text = NLS.Get("UI_9");
            this.okButton.Text = NLS.Get("UI_5");
            this.cancelButton.Text = NLS.Get("UI_6");
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.titleLabel = new System.Windows.Forms.Label();
            this.titleTextBox = new System.Windows.Forms.TextBox();
            this.newTitleLabel = new System.Windows.Forms.Label();
            this.newTitleTextBox = new System.Windows.Forms.TextBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            //
            // titleLabel
            //
            this.titleLabel.AutoSize = true;
            this.titleLabel.Location = new System.Drawing.Point(12, 12);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.TabIndex = 0;
            this.titleLabel.Text = "Title:";
            //
            // titleTextBox
            //
            this.titleTextBox.Location = new System.Drawing.Point(12, 30);
            this.titleTextBox.Name = "titleTextBox";
            this.titleTextBox.ReadOnly = true;
            this.titleTextBox.Size = new System.Drawing.Size(456, 20);
            this.titleTextBox.TabIndex = 1;
            this.titleTextBox.TabStop = false;
            //
            // newTitleLabel
            //
            this.newTitleLabel.AutoSize = true;
            this.newTitleLabel.Location = new System.Drawing.Point(12, 60);
            this.newTitleLabel.Name = "newTitleLabel";
            this.newTitleLabel.TabIndex = 2;
            this.newTitleLabel.Text = "New title:";
            //
            // newTitleTextBox
            //
            this.newTitleTextBox.Location = new System.Drawing.Point(12, 78);
            this.newTitleTextBox.Name = "newTitleTextBox";
            this.newTitleTextBox.Size = new System.Drawing.Size(456, 20);
            this.newTitleTextBox.TabIndex = 3;
            //
            // okButton
            //
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(312, 112);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 4;
            this.okButton.Text = "OK";
            //
            // cancelButton
            //
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(393, 112);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 5;
            this.cancelButton.Text = "Cancel";
            //
            // FormTranslateTitle
            //
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(480, 147);
            this.Controls.Add(this.titleLabel);
            this.Controls.Add(this.titleTextBox);
            this.Controls.Add(this.newTitleLabel);
            this.Controls.Add(this.newTitleTextBox);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormTranslateTitle";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Translate Title";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Label titleLabel;
        private TextBox titleTextBox;
        private Label newTitleLabel;
        private TextBox newTitleTextBox;
        private Button okButton;
        private Button cancelButton;
    }
}
