namespace VRAMRenderer
{
    partial class FormConfigure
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
            this.labelResolution = new System.Windows.Forms.Label();
            this.comboBoxResolution = new System.Windows.Forms.ComboBox();
            this.labelBackColor = new System.Windows.Forms.Label();
            this.buttonBackColor = new System.Windows.Forms.Button();
            this.labelForeColor = new System.Windows.Forms.Label();
            this.buttonForeColor = new System.Windows.Forms.Button();
            this.labelBorderBackColor = new System.Windows.Forms.Label();
            this.buttonBorderBackColor = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.colorDialog = new System.Windows.Forms.ColorDialog();
            this.SuspendLayout();
            // 
            // labelResolution
            // 
            this.labelResolution.AutoSize = true;
            this.labelResolution.Location = new System.Drawing.Point(12, 15);
            this.labelResolution.Name = "labelResolution";
            this.labelResolution.Size = new System.Drawing.Size(62, 13);
            this.labelResolution.TabIndex = 0;
            this.labelResolution.Text = "Rezolucija:";
            // 
            // comboBoxResolution
            // 
            this.comboBoxResolution.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxResolution.FormattingEnabled = true;
            this.comboBoxResolution.Items.AddRange(new object[] {
            "256",
            "512",
            "768"});
            this.comboBoxResolution.Location = new System.Drawing.Point(130, 12);
            this.comboBoxResolution.Name = "comboBoxResolution";
            this.comboBoxResolution.Size = new System.Drawing.Size(100, 21);
            this.comboBoxResolution.TabIndex = 1;
            // 
            // labelBackColor
            // 
            this.labelBackColor.AutoSize = true;
            this.labelBackColor.Location = new System.Drawing.Point(12, 46);
            this.labelBackColor.Name = "labelBackColor";
            this.labelBackColor.Size = new System.Drawing.Size(81, 13);
            this.labelBackColor.TabIndex = 2;
            this.labelBackColor.Text = "Boja pozadine:";
            // 
            // buttonBackColor
            // 
            this.buttonBackColor.Location = new System.Drawing.Point(130, 41);
            this.buttonBackColor.Name = "buttonBackColor";
            this.buttonBackColor.Size = new System.Drawing.Size(100, 23);
            this.buttonBackColor.TabIndex = 3;
            this.buttonBackColor.UseVisualStyleBackColor = false;
            this.buttonBackColor.Click += new System.EventHandler(this.buttonColor_Click);
            // 
            // labelForeColor
            // 
            this.labelForeColor.AutoSize = true;
            this.labelForeColor.Location = new System.Drawing.Point(12, 75);
            this.labelForeColor.Name = "labelForeColor";
            this.labelForeColor.Size = new System.Drawing.Size(64, 13);
            this.labelForeColor.TabIndex = 4;
            this.labelForeColor.Text = "Boja slike:";
            // 
            // buttonForeColor
            // 
            this.buttonForeColor.Location = new System.Drawing.Point(130, 70);
            this.buttonForeColor.Name = "buttonForeColor";
            this.buttonForeColor.Size = new System.Drawing.Size(100, 23);
            this.buttonForeColor.TabIndex = 5;
            this.buttonForeColor.UseVisualStyleBackColor = false;
            this.buttonForeColor.Click += new System.EventHandler(this.buttonColor_Click);
            // 
            // labelBorderBackColor
            // 
            this.labelBorderBackColor.AutoSize = true;
            this.labelBorderBackColor.Location = new System.Drawing.Point(12, 104);
            this.labelBorderBackColor.Name = "labelBorderBackColor";
            this.labelBorderBackColor.Size = new System.Drawing.Size(66, 13);
            this.labelBorderBackColor.TabIndex = 6;
            this.labelBorderBackColor.Text = "Boja okvira:";
            // 
            // buttonBorderBackColor
            // 
            this.buttonBorderBackColor.Location = new System.Drawing.Point(130, 99);
            this.buttonBorderBackColor.Name = "buttonBorderBackColor";
            this.buttonBorderBackColor.Size = new System.Drawing.Size(100, 23);
            this.buttonBorderBackColor.TabIndex = 7;
            this.buttonBorderBackColor.UseVisualStyleBackColor = false;
            this.buttonBorderBackColor.Click += new System.EventHandler(this.buttonColor_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(74, 140);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 8;
            this.buttonOK.Text = "U redu";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(155, 140);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 9;
            this.buttonCancel.Text = "Odustani";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // FormConfigure
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(244, 175);
            this.Controls.Add(this.labelResolution);
            this.Controls.Add(this.comboBoxResolution);
            this.Controls.Add(this.labelBackColor);
            this.Controls.Add(this.buttonBackColor);
            this.Controls.Add(this.labelForeColor);
            this.Controls.Add(this.buttonForeColor);
            this.Controls.Add(this.labelBorderBackColor);
            this.Controls.Add(this.buttonBorderBackColor);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormConfigure";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "VRAM renderer - postavke";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label labelResolution;
        private System.Windows.Forms.ComboBox comboBoxResolution;
        private System.Windows.Forms.Label labelBackColor;
        private System.Windows.Forms.Button buttonBackColor;
        private System.Windows.Forms.Label labelForeColor;
        private System.Windows.Forms.Button buttonForeColor;
        private System.Windows.Forms.Label labelBorderBackColor;
        private System.Windows.Forms.Button buttonBorderBackColor;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.ColorDialog colorDialog;
    }
}
