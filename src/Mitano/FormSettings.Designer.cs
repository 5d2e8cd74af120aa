namespace Mitano
{
    partial class FormSettings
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
            this.ignoreExt = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.ignorePath = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.maxFileSize = new Mitano.TextBoxNumber();
            this.label4 = new System.Windows.Forms.Label();
            this.maxFolderDepth = new Mitano.TextBoxNumber();
            this.label5 = new System.Windows.Forms.Label();
            this.maxFiles = new Mitano.TextBoxNumber();
            this.label6 = new System.Windows.Forms.Label();
            this.updateInterval = new Mitano.TextBoxNumber();
            this.label7 = new System.Windows.Forms.Label();
            this.logFile = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.logSuccess = new System.Windows.Forms.CheckBox();
            this.logExtension = new System.Windows.Forms.CheckBox();
            this.logFolderDepth = new System.Windows.Forms.CheckBox();
            this.logFileNotFound = new System.Windows.Forms.CheckBox();
            this.logSize = new System.Windows.Forms.CheckBox();
            this.logPath = new System.Windows.Forms.CheckBox();
            this.logIgnored = new System.Windows.Forms.CheckBox();
            this.logCurrent = new System.Windows.Forms.CheckBox();
            this.logDebug = new System.Windows.Forms.CheckBox();
            this.hideOnMinimise = new System.Windows.Forms.CheckBox();
            this.trayOnMinimise = new System.Windows.Forms.CheckBox();
            this.closeOnEject = new System.Windows.Forms.CheckBox();
            this.checkForNewVersion = new System.Windows.Forms.CheckBox();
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
            this.label1.Text = "Ignore extensions:";
            // 
            // ignoreExt
            // 
            this.ignoreExt.Location = new System.Drawing.Point(130, 12);
            this.ignoreExt.Name = "ignoreExt";
            this.ignoreExt.Size = new System.Drawing.Size(370, 20);
            this.ignoreExt.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 41);
            this.label2.Name = "label2";
            this.label2.TabIndex = 2;
            this.label2.Text = "Ignore paths:";
            // 
            // ignorePath
            // 
            this.ignorePath.Location = new System.Drawing.Point(130, 38);
            this.ignorePath.Multiline = true;
            this.ignorePath.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.ignorePath.Name = "ignorePath";
            this.ignorePath.Size = new System.Drawing.Size(370, 50);
            this.ignorePath.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 99);
            this.label3.Name = "label3";
            this.label3.TabIndex = 4;
            this.label3.Text = "Max file size (MB):";
            // 
            // maxFileSize
            // 
            this.maxFileSize.Location = new System.Drawing.Point(130, 96);
            this.maxFileSize.Name = "maxFileSize";
            this.maxFileSize.Size = new System.Drawing.Size(60, 20);
            this.maxFileSize.TabIndex = 5;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(260, 99);
            this.label4.Name = "label4";
            this.label4.TabIndex = 6;
            this.label4.Text = "Max folder depth:";
            // 
            // maxFolderDepth
            // 
            this.maxFolderDepth.Location = new System.Drawing.Point(380, 96);
            this.maxFolderDepth.Name = "maxFolderDepth";
            this.maxFolderDepth.Size = new System.Drawing.Size(60, 20);
            this.maxFolderDepth.TabIndex = 7;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(12, 125);
            this.label5.Name = "label5";
            this.label5.TabIndex = 8;
            this.label5.Text = "Max files a day:";
            // 
            // maxFiles
            // 
            this.maxFiles.Location = new System.Drawing.Point(130, 122);
            this.maxFiles.Name = "maxFiles";
            this.maxFiles.Size = new System.Drawing.Size(60, 20);
            this.maxFiles.TabIndex = 9;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(260, 125);
            this.label6.Name = "label6";
            this.label6.TabIndex = 10;
            this.label6.Text = "Update every (s):";
            // 
            // updateInterval
            // 
            this.updateInterval.Location = new System.Drawing.Point(380, 122);
            this.updateInterval.Name = "updateInterval";
            this.updateInterval.Size = new System.Drawing.Size(60, 20);
            this.updateInterval.TabIndex = 11;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(12, 151);
            this.label7.Name = "label7";
            this.label7.TabIndex = 12;
            this.label7.Text = "Log file:";
            // 
            // logFile
            // 
            this.logFile.Location = new System.Drawing.Point(130, 148);
            this.logFile.Name = "logFile";
            this.logFile.Size = new System.Drawing.Size(370, 20);
            this.logFile.TabIndex = 13;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(12, 177);
            this.label8.Name = "label8";
            this.label8.TabIndex = 14;
            this.label8.Text = "Log:";
            // 
            // logSuccess
            // 
            this.logSuccess.AutoSize = true;
            this.logSuccess.Location = new System.Drawing.Point(130, 176);
            this.logSuccess.Name = "logSuccess";
            this.logSuccess.TabIndex = 15;
            this.logSuccess.Text = "Success";
            this.logSuccess.UseVisualStyleBackColor = true;
            // 
            // logExtension
            // 
            this.logExtension.AutoSize = true;
            this.logExtension.Location = new System.Drawing.Point(250, 176);
            this.logExtension.Name = "logExtension";
            this.logExtension.TabIndex = 16;
            this.logExtension.Text = "Extension";
            this.logExtension.UseVisualStyleBackColor = true;
            // 
            // logFolderDepth
            // 
            this.logFolderDepth.AutoSize = true;
            this.logFolderDepth.Location = new System.Drawing.Point(370, 176);
            this.logFolderDepth.Name = "logFolderDepth";
            this.logFolderDepth.TabIndex = 17;
            this.logFolderDepth.Text = "Folder depth";
            this.logFolderDepth.UseVisualStyleBackColor = true;
            // 
            // logFileNotFound
            // 
            this.logFileNotFound.AutoSize = true;
            this.logFileNotFound.Location = new System.Drawing.Point(130, 199);
            this.logFileNotFound.Name = "logFileNotFound";
            this.logFileNotFound.TabIndex = 18;
            this.logFileNotFound.Text = "File not found";
            this.logFileNotFound.UseVisualStyleBackColor = true;
            // 
            // logSize
            // 
            this.logSize.AutoSize = true;
            this.logSize.Location = new System.Drawing.Point(250, 199);
            this.logSize.Name = "logSize";
            this.logSize.TabIndex = 19;
            this.logSize.Text = "Size";
            this.logSize.UseVisualStyleBackColor = true;
            // 
            // logPath
            // 
            this.logPath.AutoSize = true;
            this.logPath.Location = new System.Drawing.Point(370, 199);
            this.logPath.Name = "logPath";
            this.logPath.TabIndex = 20;
            this.logPath.Text = "Path";
            this.logPath.UseVisualStyleBackColor = true;
            // 
            // logIgnored
            // 
            this.logIgnored.AutoSize = true;
            this.logIgnored.Location = new System.Drawing.Point(130, 222);
            this.logIgnored.Name = "logIgnored";
            this.logIgnored.TabIndex = 21;
            this.logIgnored.Text = "Ignored";
            this.logIgnored.UseVisualStyleBackColor = true;
            // 
            // logCurrent
            // 
            this.logCurrent.AutoSize = true;
            this.logCurrent.Location = new System.Drawing.Point(250, 222);
            this.logCurrent.Name = "logCurrent";
            this.logCurrent.TabIndex = 22;
            this.logCurrent.Text = "Current";
            this.logCurrent.UseVisualStyleBackColor = true;
            // 
            // logDebug
            // 
            this.logDebug.AutoSize = true;
            this.logDebug.Location = new System.Drawing.Point(370, 222);
            this.logDebug.Name = "logDebug";
            this.logDebug.TabIndex = 23;
            this.logDebug.Text = "Debug";
            this.logDebug.UseVisualStyleBackColor = true;
            // 
            // hideOnMinimise
            // 
            this.hideOnMinimise.AutoSize = true;
            this.hideOnMinimise.Location = new System.Drawing.Point(130, 255);
            this.hideOnMinimise.Name = "hideOnMinimise";
            this.hideOnMinimise.TabIndex = 24;
            this.hideOnMinimise.Text = "Hide on minimise";
            this.hideOnMinimise.UseVisualStyleBackColor = true;
            // 
            // trayOnMinimise
            // 
            this.trayOnMinimise.AutoSize = true;
            this.trayOnMinimise.Location = new System.Drawing.Point(130, 278);
            this.trayOnMinimise.Name = "trayOnMinimise";
            this.trayOnMinimise.TabIndex = 25;
            this.trayOnMinimise.Text = "Tray on minimise";
            this.trayOnMinimise.UseVisualStyleBackColor = true;
            // 
            // closeOnEject
            // 
            this.closeOnEject.AutoSize = true;
            this.closeOnEject.Location = new System.Drawing.Point(130, 301);
            this.closeOnEject.Name = "closeOnEject";
            this.closeOnEject.TabIndex = 26;
            this.closeOnEject.Text = "Close on eject";
            this.closeOnEject.UseVisualStyleBackColor = true;
            // 
            // checkForNewVersion
            // 
            this.checkForNewVersion.AutoSize = true;
            this.checkForNewVersion.Location = new System.Drawing.Point(130, 324);
            this.checkForNewVersion.Name = "checkForNewVersion";
            this.checkForNewVersion.TabIndex = 27;
            this.checkForNewVersion.Text = "Check for new version";
            this.checkForNewVersion.UseVisualStyleBackColor = true;
            // 
            // ok
            // 
            this.ok.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ok.Location = new System.Drawing.Point(344, 355);
            this.ok.Name = "ok";
            this.ok.Size = new System.Drawing.Size(75, 23);
            this.ok.TabIndex = 28;
            this.ok.Text = "&OK";
            this.ok.UseVisualStyleBackColor = true;
            this.ok.Click += new System.EventHandler(this.ok_Click);
            // 
            // cancel
            // 
            this.cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancel.Location = new System.Drawing.Point(425, 355);
            this.cancel.Name = "cancel";
            this.cancel.Size = new System.Drawing.Size(75, 23);
            this.cancel.TabIndex = 29;
            this.cancel.Text = "&Cancel";
            this.cancel.UseVisualStyleBackColor = true;
            // 
            // FormSettings
            // 
            this.AcceptButton = this.ok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancel;
            this.ClientSize = new System.Drawing.Size(520, 390);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSettings";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Settings";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormSettings_FormClosing);
            this.Controls.Add(this.cancel);
            this.Controls.Add(this.ok);
            this.Controls.Add(this.checkForNewVersion);
            this.Controls.Add(this.closeOnEject);
            this.Controls.Add(this.trayOnMinimise);
            this.Controls.Add(this.hideOnMinimise);
            this.Controls.Add(this.logDebug);
            this.Controls.Add(this.logCurrent);
            this.Controls.Add(this.logIgnored);
            this.Controls.Add(this.logPath);
            this.Controls.Add(this.logSize);
            this.Controls.Add(this.logFileNotFound);
            this.Controls.Add(this.logFolderDepth);
            this.Controls.Add(this.logExtension);
            this.Controls.Add(this.logSuccess);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.logFile);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.updateInterval);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.maxFiles);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.maxFolderDepth);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.maxFileSize);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.ignorePath);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.ignoreExt);
            this.Controls.Add(this.label1);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox ignoreExt;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox ignorePath;
        private System.Windows.Forms.Label label3;
        private Mitano.TextBoxNumber maxFileSize;
        private System.Windows.Forms.Label label4;
        private Mitano.TextBoxNumber maxFolderDepth;
        private System.Windows.Forms.Label label5;
        private Mitano.TextBoxNumber maxFiles;
        private System.Windows.Forms.Label label6;
        private Mitano.TextBoxNumber updateInterval;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox logFile;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.CheckBox logSuccess;
        private System.Windows.Forms.CheckBox logExtension;
        private System.Windows.Forms.CheckBox logFolderDepth;
        private System.Windows.Forms.CheckBox logFileNotFound;
        private System.Windows.Forms.CheckBox logSize;
        private System.Windows.Forms.CheckBox logPath;
        private System.Windows.Forms.CheckBox logIgnored;
        private System.Windows.Forms.CheckBox logCurrent;
        private System.Windows.Forms.CheckBox logDebug;
        private System.Windows.Forms.CheckBox hideOnMinimise;
        private System.Windows.Forms.CheckBox trayOnMinimise;
        private System.Windows.Forms.CheckBox closeOnEject;
        private System.Windows.Forms.CheckBox checkForNewVersion;
        private System.Windows.Forms.Button ok;
        private System.Windows.Forms.Button cancel;
    }
}
