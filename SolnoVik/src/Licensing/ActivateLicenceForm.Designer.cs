namespace SolnoVik.Licensing
{
    partial class ActivateLicenceForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ActivateLicenceForm));
            this.labelLicenseFileNotValid = new System.Windows.Forms.Label();
            this.buttonBrowseLicenseFile = new System.Windows.Forms.Button();
            this.labelLicenseFile = new System.Windows.Forms.Label();
            this.textBoxFileName = new System.Windows.Forms.TextBox();
            this.radioButtonLicenseFile = new System.Windows.Forms.RadioButton();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonActivate = new System.Windows.Forms.Button();
            this.radioButtonTrial = new System.Windows.Forms.RadioButton();
            this.labelTrialExpired = new System.Windows.Forms.Label();
            this.pictureBoxLogo = new System.Windows.Forms.PictureBox();
            this.labelTitle = new System.Windows.Forms.Label();
            this.labelLicenseStatus = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.labelSerialNumber = new System.Windows.Forms.Label();
            this.radioButtonRequest = new System.Windows.Forms.RadioButton();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // labelLicenseFileNotValid
            // 
            this.labelLicenseFileNotValid.AutoSize = true;
            this.labelLicenseFileNotValid.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.labelLicenseFileNotValid.ForeColor = System.Drawing.Color.Red;
            this.labelLicenseFileNotValid.Location = new System.Drawing.Point(36, 207);
            this.labelLicenseFileNotValid.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelLicenseFileNotValid.MaximumSize = new System.Drawing.Size(450, 0);
            this.labelLicenseFileNotValid.Name = "labelLicenseFileNotValid";
            this.labelLicenseFileNotValid.Size = new System.Drawing.Size(140, 15);
            this.labelLicenseFileNotValid.TabIndex = 31;
            this.labelLicenseFileNotValid.Text = "labelLicenseFileNotValid";
            this.labelLicenseFileNotValid.Visible = false;
            // 
            // buttonBrowseLicenseFile
            // 
            this.buttonBrowseLicenseFile.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.buttonBrowseLicenseFile.Location = new System.Drawing.Point(420, 182);
            this.buttonBrowseLicenseFile.Margin = new System.Windows.Forms.Padding(2);
            this.buttonBrowseLicenseFile.Name = "buttonBrowseLicenseFile";
            this.buttonBrowseLicenseFile.Size = new System.Drawing.Size(88, 24);
            this.buttonBrowseLicenseFile.TabIndex = 30;
            this.buttonBrowseLicenseFile.Text = "&Browse";
            this.buttonBrowseLicenseFile.UseVisualStyleBackColor = true;
            this.buttonBrowseLicenseFile.Click += new System.EventHandler(this.ButtonBrowseLicenseFile_Click);
            // 
            // labelLicenseFile
            // 
            this.labelLicenseFile.AutoSize = true;
            this.labelLicenseFile.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.labelLicenseFile.Location = new System.Drawing.Point(36, 185);
            this.labelLicenseFile.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelLicenseFile.Name = "labelLicenseFile";
            this.labelLicenseFile.Size = new System.Drawing.Size(91, 15);
            this.labelLicenseFile.TabIndex = 29;
            this.labelLicenseFile.Text = "License file (.lic)";
            // 
            // textBoxFileName
            // 
            this.textBoxFileName.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.textBoxFileName.Location = new System.Drawing.Point(170, 182);
            this.textBoxFileName.Margin = new System.Windows.Forms.Padding(2);
            this.textBoxFileName.Name = "textBoxFileName";
            this.textBoxFileName.Size = new System.Drawing.Size(232, 23);
            this.textBoxFileName.TabIndex = 28;
            // 
            // radioButtonLicenseFile
            // 
            this.radioButtonLicenseFile.AutoSize = true;
            this.radioButtonLicenseFile.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.radioButtonLicenseFile.Location = new System.Drawing.Point(10, 158);
            this.radioButtonLicenseFile.Margin = new System.Windows.Forms.Padding(2);
            this.radioButtonLicenseFile.Name = "radioButtonLicenseFile";
            this.radioButtonLicenseFile.Size = new System.Drawing.Size(123, 19);
            this.radioButtonLicenseFile.TabIndex = 20;
            this.radioButtonLicenseFile.Text = "I have a license file";
            this.radioButtonLicenseFile.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.buttonCancel.Location = new System.Drawing.Point(421, 364);
            this.buttonCancel.Margin = new System.Windows.Forms.Padding(2);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(88, 24);
            this.buttonCancel.TabIndex = 37;
            this.buttonCancel.Text = "&Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.ButtonCancel_Click);
            // 
            // buttonActivate
            // 
            this.buttonActivate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonActivate.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.buttonActivate.Location = new System.Drawing.Point(320, 364);
            this.buttonActivate.Margin = new System.Windows.Forms.Padding(2);
            this.buttonActivate.Name = "buttonActivate";
            this.buttonActivate.Size = new System.Drawing.Size(88, 24);
            this.buttonActivate.TabIndex = 38;
            this.buttonActivate.Text = "&Request";
            this.buttonActivate.UseVisualStyleBackColor = true;
            this.buttonActivate.Click += new System.EventHandler(this.ButtonActivate_Click);
            // 
            // radioButtonTrial
            // 
            this.radioButtonTrial.AutoSize = true;
            this.radioButtonTrial.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.radioButtonTrial.Location = new System.Drawing.Point(10, 237);
            this.radioButtonTrial.Margin = new System.Windows.Forms.Padding(2);
            this.radioButtonTrial.Name = "radioButtonTrial";
            this.radioButtonTrial.Size = new System.Drawing.Size(207, 19);
            this.radioButtonTrial.TabIndex = 39;
            this.radioButtonTrial.Text = "Start using trial license (x days left)";
            this.radioButtonTrial.UseVisualStyleBackColor = true;
            // 
            // labelTrialExpired
            // 
            this.labelTrialExpired.AutoSize = true;
            this.labelTrialExpired.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.labelTrialExpired.ForeColor = System.Drawing.Color.Red;
            this.labelTrialExpired.Location = new System.Drawing.Point(36, 260);
            this.labelTrialExpired.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelTrialExpired.MaximumSize = new System.Drawing.Size(450, 0);
            this.labelTrialExpired.Name = "labelTrialExpired";
            this.labelTrialExpired.Size = new System.Drawing.Size(127, 15);
            this.labelTrialExpired.TabIndex = 40;
            this.labelTrialExpired.Text = "Your trial has expired.";
            this.labelTrialExpired.Visible = false;
            // 
            // pictureBoxLogo
            // 
            this.pictureBoxLogo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBoxLogo.Image = global::SolnoVik.Properties.Resources.DGSI_logo_small;
            this.pictureBoxLogo.Location = new System.Drawing.Point(376, 12);
            this.pictureBoxLogo.Name = "pictureBoxLogo";
            this.pictureBoxLogo.Size = new System.Drawing.Size(117, 39);
            this.pictureBoxLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxLogo.TabIndex = 41;
            this.pictureBoxLogo.TabStop = false;
            // 
            // labelTitle
            // 
            this.labelTitle.AutoSize = true;
            this.labelTitle.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelTitle.Location = new System.Drawing.Point(11, 12);
            this.labelTitle.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(228, 32);
            this.labelTitle.TabIndex = 42;
            this.labelTitle.Text = "Welcome to SyviRix";
            // 
            // labelLicenseStatus
            // 
            this.labelLicenseStatus.AutoSize = true;
            this.labelLicenseStatus.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelLicenseStatus.ForeColor = System.Drawing.Color.Black;
            this.labelLicenseStatus.Location = new System.Drawing.Point(154, 61);
            this.labelLicenseStatus.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelLicenseStatus.MaximumSize = new System.Drawing.Size(450, 0);
            this.labelLicenseStatus.Name = "labelLicenseStatus";
            this.labelLicenseStatus.Size = new System.Drawing.Size(152, 15);
            this.labelLicenseStatus.TabIndex = 43;
            this.labelLicenseStatus.Text = "Your license file is not valid.";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.label2.Location = new System.Drawing.Point(27, 61);
            this.label2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(123, 15);
            this.label2.TabIndex = 44;
            this.label2.Text = "Current license status:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.label3.Location = new System.Drawing.Point(67, 87);
            this.label3.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(83, 15);
            this.label3.TabIndex = 45;
            this.label3.Text = "Serial number:";
            // 
            // labelSerialNumber
            // 
            this.labelSerialNumber.AutoSize = true;
            this.labelSerialNumber.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSerialNumber.ForeColor = System.Drawing.Color.Black;
            this.labelSerialNumber.Location = new System.Drawing.Point(154, 87);
            this.labelSerialNumber.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelSerialNumber.MaximumSize = new System.Drawing.Size(450, 0);
            this.labelSerialNumber.Name = "labelSerialNumber";
            this.labelSerialNumber.Size = new System.Drawing.Size(60, 15);
            this.labelSerialNumber.TabIndex = 46;
            this.labelSerialNumber.Text = "1234-5678";
            // 
            // radioButtonRequest
            // 
            this.radioButtonRequest.AutoSize = true;
            this.radioButtonRequest.Checked = true;
            this.radioButtonRequest.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radioButtonRequest.Location = new System.Drawing.Point(10, 125);
            this.radioButtonRequest.Margin = new System.Windows.Forms.Padding(2);
            this.radioButtonRequest.Name = "radioButtonRequest";
            this.radioButtonRequest.Size = new System.Drawing.Size(140, 19);
            this.radioButtonRequest.TabIndex = 19;
            this.radioButtonRequest.TabStop = true;
            this.radioButtonRequest.Text = "Request a new license";
            this.radioButtonRequest.UseVisualStyleBackColor = true;
            this.radioButtonRequest.CheckedChanged += new System.EventHandler(this.RadioButtonSerialNumber_CheckedChanged);
            // 
            // ActivateLicenceForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(520, 399);
            this.Controls.Add(this.labelSerialNumber);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.labelLicenseStatus);
            this.Controls.Add(this.labelTitle);
            this.Controls.Add(this.pictureBoxLogo);
            this.Controls.Add(this.labelTrialExpired);
            this.Controls.Add(this.radioButtonTrial);
            this.Controls.Add(this.buttonActivate);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.labelLicenseFileNotValid);
            this.Controls.Add(this.buttonBrowseLicenseFile);
            this.Controls.Add(this.labelLicenseFile);
            this.Controls.Add(this.textBoxFileName);
            this.Controls.Add(this.radioButtonLicenseFile);
            this.Controls.Add(this.radioButtonRequest);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(536, 438);
            this.Name = "ActivateLicenceForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "License";
            this.Load += new System.EventHandler(this.ActivateLicenceForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Label labelLicenseFileNotValid;
        private System.Windows.Forms.Button buttonBrowseLicenseFile;
        private System.Windows.Forms.Label labelLicenseFile;
        private System.Windows.Forms.TextBox textBoxFileName;
        private System.Windows.Forms.RadioButton radioButtonLicenseFile;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonActivate;
        private System.Windows.Forms.RadioButton radioButtonTrial;
        private System.Windows.Forms.Label labelTrialExpired;
        private System.Windows.Forms.PictureBox pictureBoxLogo;
        private System.Windows.Forms.Label labelTitle;
        private System.Windows.Forms.Label labelLicenseStatus;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label labelSerialNumber;
        private System.Windows.Forms.RadioButton radioButtonRequest;
    }
}
