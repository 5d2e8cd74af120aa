namespace Mitano
{
    partial class FormMirror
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
            this.label1 = new System.Windows.Forms.Label();
            this.from = new System.Windows.Forms.TextBox();
            this.fromBrowse = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.to = new System.Windows.Forms.TextBox();
            this.toBrowse = new System.Windows.Forms.Button();
            this.toSkyDrive = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.ignoreExt = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.ignorePath = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.maxFileSize = new Mitano.TextBoxNumber();
            this.label6 = new System.Windows.Forms.Label();
            this.maxFolderDepth = new Mitano.TextBoxNumber();
            this.label7 = new System.Windows.Forms.Label();
            this.maxFiles = new Mitano.TextBoxNumber();
            this.label8 = new System.Windows.Forms.Label();
            this.resizeWidth = new Mitano.TextBoxNumber();
            this.mergeVobFiles = new System.Windows.Forms.CheckBox();
            this.rotateAsPerExif = new System.Windows.Forms.CheckBox();
            this.addDateToName = new System.Windows.Forms.CheckBox();
            this.ok = new System.Windows.Forms.Button();
            this.cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.TabIndex = 0;
            this.label1.Text = "Source:";
            // 
            // from
            // 
            this.from.Location = new System.Drawing.Point(130, 12);
            this.from.Name = "from";
            this.from.Size = new System.Drawing.Size(250, 20);
            this.from.TabIndex = 1;
            // 
            // fromBrowse
            // 
            this.fromBrowse.Location = new System.Drawing.Point(386, 10);
            this.fromBrowse.Name = "fromBrowse";
            this.fromBrowse.Size = new System.Drawing.Size(30, 23);
            this.fromBrowse.TabIndex = 2;
            this.fromBrowse.Text = "...";
            this.fromBrowse.UseVisualStyleBackColor = true;
            this.fromBrowse.Click += new System.EventHandler(this.fromBrowse_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 41);
            this.label2.Name = "label2";
            this.label2.TabIndex = 3;
            this.label2.Text = "Destination:";
            // 
            // to
            // 
            this.to.Location = new System.Drawing.Point(130, 38);
            this.to.Name = "to";
            this.to.Size = new System.Drawing.Size(250, 20);
            this.to.TabIndex = 4;
            // 
            // toBrowse
            // 
            this.toBrowse.Location = new System.Drawing.Point(386, 36);
            this.toBrowse.Name = "toBrowse";
            this.toBrowse.Size = new System.Drawing.Size(30, 23);
            this.toBrowse.TabIndex = 5;
            this.toBrowse.Text = "...";
            this.toBrowse.UseVisualStyleBackColor = true;
            this.toBrowse.Click += new System.EventHandler(this.toBrowse_Click);
            // 
            // toSkyDrive
            // 
            this.toSkyDrive.Location = new System.Drawing.Point(420, 36);
            this.toSkyDrive.Name = "toSkyDrive";
            this.toSkyDrive.Size = new System.Drawing.Size(80, 23);
            this.toSkyDrive.TabIndex = 6;
            this.toSkyDrive.Text = "SkyDrive...";
            this.toSkyDrive.UseVisualStyleBackColor = true;
            this.toSkyDrive.Click += new System.EventHandler(this.toSkyDrive_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 67);
            this.label3.Name = "label3";
            this.label3.TabIndex = 7;
            this.label3.Text = "Ignore extensions:";
            // 
            // ignoreExt
            // 
            this.ignoreExt.Location = new System.Drawing.Point(130, 64);
            this.ignoreExt.Name = "ignoreExt";
            this.ignoreExt.Size = new System.Drawing.Size(370, 20);
            this.ignoreExt.TabIndex = 8;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 93);
            this.label4.Name = "label4";
            this.label4.TabIndex = 9;
            this.label4.Text = "Ignore paths:";
            // 
            // ignorePath
            // 
            this.ignorePath.Location = new System.Drawing.Point(130, 90);
            this.ignorePath.Multiline = true;
            this.ignorePath.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.ignorePath.Name = "ignorePath";
            this.ignorePath.Size = new System.Drawing.Size(370, 50);
            this.ignorePath.TabIndex = 10;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(12, 151);
            this.label5.Name = "label5";
            this.label5.TabIndex = 11;
            this.label5.Text = "Max file size (MB):";
            // 
            // maxFileSize
            // 
            this.maxFileSize.Location = new System.Drawing.Point(130, 148);
            this.maxFileSize.Name = "maxFileSize";
            this.maxFileSize.Size = new System.Drawing.Size(60, 20);
            this.maxFileSize.TabIndex = 12;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(260, 151);
            this.label6.Name = "label6";
            this.label6.TabIndex = 13;
            this.label6.Text = "Max folder depth:";
            // 
            // maxFolderDepth
            // 
            this.maxFolderDepth.Location = new System.Drawing.Point(380, 148);
            this.maxFolderDepth.Name = "maxFolderDepth";
            this.maxFolderDepth.Size = new System.Drawing.Size(60, 20);
            this.maxFolderDepth.TabIndex = 14;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(12, 177);
            this.label7.Name = "label7";
            this.label7.TabIndex = 15;
            this.label7.Text = "Max files a day:";
            // 
            // maxFiles
            // 
            this.maxFiles.Location = new System.Drawing.Point(130, 174);
            this.maxFiles.Name = "maxFiles";
            this.maxFiles.Size = new System.Drawing.Size(60, 20);
            this.maxFiles.TabIndex = 16;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(260, 177);
            this.label8.Name = "label8";
            this.label8.TabIndex = 17;
            this.label8.Text = "Resize width:";
            // 
            // resizeWidth
            // 
            this.resizeWidth.Location = new System.Drawing.Point(380, 174);
            this.resizeWidth.Name = "resizeWidth";
            this.resizeWidth.Size = new System.Drawing.Size(60, 20);
            this.resizeWidth.TabIndex = 18;
            // 
            // mergeVobFiles
            // 
            this.mergeVobFiles.AutoSize = true;
            this.mergeVobFiles.Location = new System.Drawing.Point(130, 204);
            this.mergeVobFiles.Name = "mergeVobFiles";
            this.mergeVobFiles.TabIndex = 19;
            this.mergeVobFiles.Text = "Merge VOB files";
            this.mergeVobFiles.UseVisualStyleBackColor = true;
            // 
            // rotateAsPerExif
            // 
            this.rotateAsPerExif.AutoSize = true;
            this.rotateAsPerExif.Location = new System.Drawing.Point(130, 227);
            this.rotateAsPerExif.Name = "rotateAsPerExif";
            this.rotateAsPerExif.TabIndex = 20;
            this.rotateAsPerExif.Text = "Rotate as per EXIF";
            this.rotateAsPerExif.UseVisualStyleBackColor = true;
            // 
            // addDateToName
            // 
            this.addDateToName.AutoSize = true;
            this.addDateToName.Location = new System.Drawing.Point(130, 250);
            this.addDateToName.Name = "addDateToName";
            this.addDateToName.TabIndex = 21;
            this.addDateToName.Text = "Add date to name";
            this.addDateToName.UseVisualStyleBackColor = true;
            // 
            // ok
            // 
            this.ok.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ok.Location = new System.Drawing.Point(344, 285);
            this.ok.Name = "ok";
            this.ok.Size = new System.Drawing.Size(75, 23);
            this.ok.TabIndex = 22;
            this.ok.Text = "&OK";
            this.ok.UseVisualStyleBackColor = true;
            this.ok.Click += new System.EventHandler(this.ok_Click);
            // 
            // cancel
            // 
            this.cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancel.Location = new System.Drawing.Point(425, 285);
            this.cancel.Name = "cancel";
            this.cancel.Size = new System.Drawing.Size(75, 23);
            this.cancel.TabIndex = 23;
            this.cancel.Text = "&Cancel";
            this.cancel.UseVisualStyleBackColor = true;
            // 
            // FormMirror
            // 
            this.AcceptButton = this.ok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancel;
            this.ClientSize = new System.Drawing.Size(520, 320);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormMirror";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Mirror";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMirror_FormClosing);
            this.Controls.Add(this.cancel);
            this.Controls.Add(this.ok);
            this.Controls.Add(this.addDateToName);
            this.Controls.Add(this.rotateAsPerExif);
            this.Controls.Add(this.mergeVobFiles);
            this.Controls.Add(this.resizeWidth);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.maxFiles);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.maxFolderDepth);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.maxFileSize);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.ignorePath);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.ignoreExt);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.toSkyDrive);
            this.Controls.Add(this.toBrowse);
            this.Controls.Add(this.to);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.fromBrowse);
            this.Controls.Add(this.from);
            this.Controls.Add(this.label1);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox from;
        private System.Windows.Forms.Button fromBrowse;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox to;
        private System.Windows.Forms.Button toBrowse;
        private System.Windows.Forms.Button toSkyDrive;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox ignoreExt;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox ignorePath;
        private System.Windows.Forms.Label label5;
        private Mitano.TextBoxNumber maxFileSize;
        private System.Windows.Forms.Label label6;
        private Mitano.TextBoxNumber maxFolderDepth;
        private System.Windows.Forms.Label label7;
        private Mitano.TextBoxNumber maxFiles;
        private System.Windows.Forms.Label label8;
        private Mitano.TextBoxNumber resizeWidth;
        private System.Windows.Forms.CheckBox mergeVobFiles;
        private System.Windows.Forms.CheckBox rotateAsPerExif;
        private System.Windows.Forms.CheckBox addDateToName;
        private System.Windows.Forms.Button ok;
        private System.Windows.Forms.Button cancel;
    }
}
