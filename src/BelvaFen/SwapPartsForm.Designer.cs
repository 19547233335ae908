namespace BelvaFen
{
    partial class SwapPartsForm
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
            this.cmbPartList = new System.Windows.Forms.ComboBox();
            this.lblPartList = new System.Windows.Forms.Label();
            this.lblStructure = new System.Windows.Forms.Label();
            this.cmbStructure = new System.Windows.Forms.ComboBox();
            this.lblStructurePartFamily = new System.Windows.Forms.Label();
            this.cmbStructurePartFamily = new System.Windows.Forms.ComboBox();
            this.lblPipePartFamily = new System.Windows.Forms.Label();
            this.cmbPipePartFamily = new System.Windows.Forms.ComboBox();
            this.lblPipe = new System.Windows.Forms.Label();
            this.cmbPipe = new System.Windows.Forms.ComboBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // cmbPartList
            // 
            this.cmbPartList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbPartList.FormattingEnabled = true;
            this.cmbPartList.Location = new System.Drawing.Point(12, 33);
            this.cmbPartList.Name = "cmbPartList";
            this.cmbPartList.Size = new System.Drawing.Size(358, 21);
            this.cmbPartList.TabIndex = 3;
            this.cmbPartList.SelectedIndexChanged += new System.EventHandler(this.cmbPartList_SelectedIndexChanged);
            // 
            // lblPartList
            // 
            this.lblPartList.AutoSize = true;
            this.lblPartList.Enabled = false;
            this.lblPartList.Location = new System.Drawing.Point(12, 13);
            this.lblPartList.Name = "lblPartList";
            this.lblPartList.Size = new System.Drawing.Size(45, 13);
            this.lblPartList.TabIndex = 10;
            this.lblPartList.Text = "Part List";
            // 
            // lblStructure
            // 
            this.lblStructure.AutoSize = true;
            this.lblStructure.Location = new System.Drawing.Point(11, 202);
            this.lblStructure.Name = "lblStructure";
            this.lblStructure.Size = new System.Drawing.Size(50, 13);
            this.lblStructure.TabIndex = 3;
            this.lblStructure.Text = "Structure";
            // 
            // cmbStructure
            // 
            this.cmbStructure.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbStructure.FormattingEnabled = true;
            this.cmbStructure.Location = new System.Drawing.Point(12, 221);
            this.cmbStructure.Name = "cmbStructure";
            this.cmbStructure.Size = new System.Drawing.Size(358, 21);
            this.cmbStructure.TabIndex = 20;
            // 
            // lblStructurePartFamily
            // 
            this.lblStructurePartFamily.AutoSize = true;
            this.lblStructurePartFamily.Location = new System.Drawing.Point(11, 154);
            this.lblStructurePartFamily.Name = "lblStructurePartFamily";
            this.lblStructurePartFamily.Size = new System.Drawing.Size(104, 13);
            this.lblStructurePartFamily.TabIndex = 5;
            this.lblStructurePartFamily.Text = "Structure Part Family";
            // 
            // cmbStructurePartFamily
            // 
            this.cmbStructurePartFamily.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbStructurePartFamily.FormattingEnabled = true;
            this.cmbStructurePartFamily.Location = new System.Drawing.Point(12, 174);
            this.cmbStructurePartFamily.Name = "cmbStructurePartFamily";
            this.cmbStructurePartFamily.Size = new System.Drawing.Size(358, 21);
            this.cmbStructurePartFamily.TabIndex = 4;
            this.cmbStructurePartFamily.SelectedIndexChanged += new System.EventHandler(this.cmbStructurePartFamily_SelectedIndexChanged);
            // 
            // lblPipePartFamily
            // 
            this.lblPipePartFamily.AutoSize = true;
            this.lblPipePartFamily.Location = new System.Drawing.Point(12, 60);
            this.lblPipePartFamily.Name = "lblPipePartFamily";
            this.lblPipePartFamily.Size = new System.Drawing.Size(82, 13);
            this.lblPipePartFamily.TabIndex = 7;
            this.lblPipePartFamily.Text = "Pipe Part Family";
            // 
            // cmbPipePartFamily
            // 
            this.cmbPipePartFamily.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbPipePartFamily.FormattingEnabled = true;
            this.cmbPipePartFamily.Location = new System.Drawing.Point(13, 80);
            this.cmbPipePartFamily.Name = "cmbPipePartFamily";
            this.cmbPipePartFamily.Size = new System.Drawing.Size(358, 21);
            this.cmbPipePartFamily.TabIndex = 6;
            this.cmbPipePartFamily.SelectedIndexChanged += new System.EventHandler(this.cmbPipePartFamily_SelectedIndexChanged);
            // 
            // lblPipe
            // 
            this.lblPipe.AutoSize = true;
            this.lblPipe.Location = new System.Drawing.Point(11, 107);
            this.lblPipe.Name = "lblPipe";
            this.lblPipe.Size = new System.Drawing.Size(28, 13);
            this.lblPipe.TabIndex = 9;
            this.lblPipe.Text = "Pipe";
            // 
            // cmbPipe
            // 
            this.cmbPipe.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbPipe.FormattingEnabled = true;
            this.cmbPipe.Location = new System.Drawing.Point(12, 127);
            this.cmbPipe.Name = "cmbPipe";
            this.cmbPipe.Size = new System.Drawing.Size(358, 21);
            this.cmbPipe.TabIndex = 8;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.btnOk.Location = new System.Drawing.Point(51, 257);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(132, 34);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(195, 257);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(132, 34);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // SwapPartsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(384, 303);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.lblPipe);
            this.Controls.Add(this.cmbPipe);
            this.Controls.Add(this.lblPipePartFamily);
            this.Controls.Add(this.cmbPipePartFamily);
            this.Controls.Add(this.lblStructurePartFamily);
            this.Controls.Add(this.cmbStructurePartFamily);
            this.Controls.Add(this.lblStructure);
            this.Controls.Add(this.cmbStructure);
            this.Controls.Add(this.lblPartList);
            this.Controls.Add(this.cmbPartList);
            this.MaximumSize = new System.Drawing.Size(800, 342);
            this.MinimumSize = new System.Drawing.Size(400, 342);
            this.Name = "SwapPartsForm";
            this.Text = "Swap Parts";
            this.Load += new System.EventHandler(this.SwapPartsForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.Label lblPartList;
        private System.Windows.Forms.Label lblStructure;
        private System.Windows.Forms.Label lblStructurePartFamily;
        private System.Windows.Forms.Label lblPipePartFamily;
        private System.Windows.Forms.Label lblPipe;
        internal System.Windows.Forms.ComboBox cmbPartList;
        internal System.Windows.Forms.ComboBox cmbStructurePartFamily;
        internal System.Windows.Forms.ComboBox cmbStructure;
        internal System.Windows.Forms.ComboBox cmbPipePartFamily;
        internal System.Windows.Forms.ComboBox cmbPipe;
        internal System.Windows.Forms.Button btnOk;
        internal System.Windows.Forms.Button btnCancel;

    }
}
