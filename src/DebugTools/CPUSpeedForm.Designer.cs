namespace GALVEFEN.Scripts.Utilities
{
	partial class CPUSpeedForm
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
			if (disposing) {
				ticker.Dispose();
			}
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			this.statusUpdateOnTimer = new System.Windows.Forms.StatusStrip();
			this.lblCurrentSpeedInfo = new System.Windows.Forms.Label();
			this.lblCurrentSpeed = new System.Windows.Forms.Label();
			this.lblNumberOfProcessors = new System.Windows.Forms.Label();
			this.lblNumberOfProcessorsInfo = new System.Windows.Forms.Label();
			this.lstNumberOfCores = new System.Windows.Forms.ListBox();
			this.lblNumberOfCoresInfor = new System.Windows.Forms.Label();
			this.lstProcessorTime = new System.Windows.Forms.ListBox();
			this.lblProcessorTimeInfo = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// statusUpdateOnTimer
			// 
			this.statusUpdateOnTimer.Location = new System.Drawing.Point(0, 341);
			this.statusUpdateOnTimer.Name = "statusUpdateOnTimer";
			this.statusUpdateOnTimer.Size = new System.Drawing.Size(398, 22);
			this.statusUpdateOnTimer.TabIndex = 0;
			// 
			// lblCurrentSpeedInfo
			// 
			this.lblCurrentSpeedInfo.AutoSize = true;
			this.lblCurrentSpeedInfo.Location = new System.Drawing.Point(40, 209);
			this.lblCurrentSpeedInfo.Name = "lblCurrentSpeedInfo";
			this.lblCurrentSpeedInfo.Size = new System.Drawing.Size(78, 13);
			this.lblCurrentSpeedInfo.TabIndex = 1;
			this.lblCurrentSpeedInfo.Text = "Current Speed:";
			// 
			// lblCurrentSpeed
			// 
			this.lblCurrentSpeed.AutoSize = true;
			this.lblCurrentSpeed.Location = new System.Drawing.Point(143, 209);
			this.lblCurrentSpeed.Name = "lblCurrentSpeed";
			this.lblCurrentSpeed.Size = new System.Drawing.Size(0, 13);
			this.lblCurrentSpeed.TabIndex = 2;
			// 
			// lblNumberOfProcessors
			// 
			this.lblNumberOfProcessors.AutoSize = true;
			this.lblNumberOfProcessors.Location = new System.Drawing.Point(143, 9);
			this.lblNumberOfProcessors.Name = "lblNumberOfProcessors";
			this.lblNumberOfProcessors.Size = new System.Drawing.Size(0, 13);
			this.lblNumberOfProcessors.TabIndex = 4;
			// 
			// lblNumberOfProcessorsInfo
			// 
			this.lblNumberOfProcessorsInfo.AutoSize = true;
			this.lblNumberOfProcessorsInfo.Location = new System.Drawing.Point(40, 9);
			this.lblNumberOfProcessorsInfo.Name = "lblNumberOfProcessorsInfo";
			this.lblNumberOfProcessorsInfo.Size = new System.Drawing.Size(93, 13);
			this.lblNumberOfProcessorsInfo.TabIndex = 3;
			this.lblNumberOfProcessorsInfo.Text = "No Of Processors:";
			// 
			// lstNumberOfCores
			// 
			this.lstNumberOfCores.FormattingEnabled = true;
			this.lstNumberOfCores.Location = new System.Drawing.Point(43, 54);
			this.lstNumberOfCores.Name = "lstNumberOfCores";
			this.lstNumberOfCores.Size = new System.Drawing.Size(193, 43);
			this.lstNumberOfCores.TabIndex = 5;
			// 
			// lblNumberOfCoresInfor
			// 
			this.lblNumberOfCoresInfor.AutoSize = true;
			this.lblNumberOfCoresInfor.Location = new System.Drawing.Point(40, 38);
			this.lblNumberOfCoresInfor.Name = "lblNumberOfCoresInfor";
			this.lblNumberOfCoresInfor.Size = new System.Drawing.Size(71, 13);
			this.lblNumberOfCoresInfor.TabIndex = 6;
			this.lblNumberOfCoresInfor.Text = "No. Of Cores:";
			// 
			// lstProcessorTime
			// 
			this.lstProcessorTime.FormattingEnabled = true;
			this.lstProcessorTime.Location = new System.Drawing.Point(43, 124);
			this.lstProcessorTime.Name = "lstProcessorTime";
			this.lstProcessorTime.Size = new System.Drawing.Size(193, 69);
			this.lstProcessorTime.TabIndex = 7;
			// 
			// lblProcessorTimeInfo
			// 
			this.lblProcessorTimeInfo.AutoSize = true;
			this.lblProcessorTimeInfo.Location = new System.Drawing.Point(40, 108);
			this.lblProcessorTimeInfo.Name = "lblProcessorTimeInfo";
			this.lblProcessorTimeInfo.Size = new System.Drawing.Size(83, 13);
			this.lblProcessorTimeInfo.TabIndex = 8;
			this.lblProcessorTimeInfo.Text = "Processor Time:";
			// 
			// CPUSpeedForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(398, 363);
			this.Controls.Add(this.lblProcessorTimeInfo);
			this.Controls.Add(this.lstProcessorTime);
			this.Controls.Add(this.lblNumberOfCoresInfor);
			this.Controls.Add(this.lstNumberOfCores);
			this.Controls.Add(this.lblNumberOfProcessors);
			this.Controls.Add(this.lblNumberOfProcessorsInfo);
			this.Controls.Add(this.lblCurrentSpeed);
			this.Controls.Add(this.lblCurrentSpeedInfo);
			this.Controls.Add(this.statusUpdateOnTimer);
			this.Name = "CPUSpeedForm";
			this.Text = "CPUSpeedForm";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		private System.Windows.Forms.Label lblProcessorTimeInfo;
		private System.Windows.Forms.ListBox lstProcessorTime;
		private System.Windows.Forms.Label lblNumberOfCoresInfor;
		private System.Windows.Forms.ListBox lstNumberOfCores;
		private System.Windows.Forms.Label lblNumberOfProcessors;
		private System.Windows.Forms.Label lblNumberOfProcessorsInfo;
		private System.Windows.Forms.Label lblCurrentSpeed;
		private System.Windows.Forms.Label lblCurrentSpeedInfo;
		private System.Windows.Forms.StatusStrip statusUpdateOnTimer;
	}
}
