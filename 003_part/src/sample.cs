/*
 * A dialog showing one of six images: each picture box fills the 634x453 client area, stretches
 * its image and starts hidden, so the form stays blank until one is made visible through its
 * public field.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace 入札探偵
{
	public class Sample : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		public System.Windows.Forms.PictureBox pictureBoxWorksSample;
		public System.Windows.Forms.PictureBox pictureBoxOrdererSample;
		public System.Windows.Forms.PictureBox pictureBoxOrdererGroupSample;
		public System.Windows.Forms.PictureBox pictureBoxMonthlySample;
		public System.Windows.Forms.PictureBox pictureBoxCompanySample;
		public System.Windows.Forms.PictureBox pictureBoxListSample;

		public Sample()
		{
			InitializeComponent();
		}
		
		/// <summary>
		/// Releases the component container only on explicit disposal, not from a finalizer.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		/// <summary>
		/// BeginInit/EndInit and SuspendLayout/ResumeLayout bracket the property setup so no layout
		/// runs halfway through.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Sample));
			this.pictureBoxListSample = new System.Windows.Forms.PictureBox();
			this.pictureBoxWorksSample = new System.Windows.Forms.PictureBox();
			this.pictureBoxCompanySample = new System.Windows.Forms.PictureBox();
			this.pictureBoxMonthlySample = new System.Windows.Forms.PictureBox();
			this.pictureBoxOrdererGroupSample = new System.Windows.Forms.PictureBox();
			this.pictureBoxOrdererSample = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxListSample)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxWorksSample)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxCompanySample)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxMonthlySample)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxOrdererGroupSample)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxOrdererSample)).BeginInit();
			this.SuspendLayout();
			// 
			// pictureBoxListSample
			// 
			this.pictureBoxListSample.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pictureBoxListSample.Image = global::入札探偵.Properties.Resources.sample_ichiran;
			this.pictureBoxListSample.Location = new System.Drawing.Point(0, 0);
			this.pictureBoxListSample.Name = "pictureBoxListSample";
			this.pictureBoxListSample.Size = new System.Drawing.Size(634, 453);
			this.pictureBoxListSample.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBoxListSample.TabIndex = 5;
			this.pictureBoxListSample.TabStop = false;
			this.pictureBoxListSample.Visible = false;
			// 
			// pictureBoxWorksSample
			// 
			this.pictureBoxWorksSample.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pictureBoxWorksSample.Image = global::入札探偵.Properties.Resources.sample5;
			this.pictureBoxWorksSample.Location = new System.Drawing.Point(0, 0);
			this.pictureBoxWorksSample.Name = "pictureBoxWorksSample";
			this.pictureBoxWorksSample.Size = new System.Drawing.Size(634, 453);
			this.pictureBoxWorksSample.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBoxWorksSample.TabIndex = 4;
			this.pictureBoxWorksSample.TabStop = false;
			this.pictureBoxWorksSample.Visible = false;
			// 
			// pictureBoxCompanySample
			// 
			this.pictureBoxCompanySample.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pictureBoxCompanySample.Image = global::入札探偵.Properties.Resources.sample4;
			this.pictureBoxCompanySample.Location = new System.Drawing.Point(0, 0);
			this.pictureBoxCompanySample.Name = "pictureBoxCompanySample";
			this.pictureBoxCompanySample.Size = new System.Drawing.Size(634, 453);
			this.pictureBoxCompanySample.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBoxCompanySample.TabIndex = 3;
			this.pictureBoxCompanySample.TabStop = false;
			this.pictureBoxCompanySample.Visible = false;
			// 
			// pictureBoxMonthlySample
			// 
			this.pictureBoxMonthlySample.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pictureBoxMonthlySample.Image = global::入札探偵.Properties.Resources.sample3;
			this.pictureBoxMonthlySample.Location = new System.Drawing.Point(0, 0);
			this.pictureBoxMonthlySample.Name = "pictureBoxMonthlySample";
			this.pictureBoxMonthlySample.Size = new System.Drawing.Size(634, 453);
			this.pictureBoxMonthlySample.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBoxMonthlySample.TabIndex = 2;
			this.pictureBoxMonthlySample.TabStop = false;
			this.pictureBoxMonthlySample.Visible = false;
			// 
			// pictureBoxOrdererGroupSample
			// 
			this.pictureBoxOrdererGroupSample.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pictureBoxOrdererGroupSample.Image = global::入札探偵.Properties.Resources.sample2;
			this.pictureBoxOrdererGroupSample.Location = new System.Drawing.Point(0, 0);
			this.pictureBoxOrdererGroupSample.Name = "pictureBoxOrdererGroupSample";
			this.pictureBoxOrdererGroupSample.Size = new System.Drawing.Size(634, 453);
			this.pictureBoxOrdererGroupSample.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBoxOrdererGroupSample.TabIndex = 1;
			this.pictureBoxOrdererGroupSample.TabStop = false;
			this.pictureBoxOrdererGroupSample.Visible = false;
			// 
			// pictureBoxOrdererSample
			// 
			this.pictureBoxOrdererSample.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pictureBoxOrdererSample.Image = global::入札探偵.Properties.Resources.sample1;
			this.pictureBoxOrdererSample.Location = new System.Drawing.Point(0, 0);
			this.pictureBoxOrdererSample.Name = "pictureBoxOrdererSample";
			this.pictureBoxOrdererSample.Size = new System.Drawing.Size(634, 453);
			this.pictureBoxOrdererSample.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBoxOrdererSample.TabIndex = 0;
			this.pictureBoxOrdererSample.TabStop = false;
			this.pictureBoxOrdererSample.Visible = false;
			// 
			// Sample
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.ClientSize = new System.Drawing.Size(634, 453);
			this.Controls.Add(this.pictureBoxListSample);
			this.Controls.Add(this.pictureBoxWorksSample);
			this.Controls.Add(this.pictureBoxCompanySample);
			this.Controls.Add(this.pictureBoxMonthlySample);
			this.Controls.Add(this.pictureBoxOrdererGroupSample);
			this.Controls.Add(this.pictureBoxOrdererSample);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimizeBox = false;
			this.Name = "Sample";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "サンプル";
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxListSample)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxWorksSample)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxCompanySample)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxMonthlySample)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxOrdererGroupSample)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxOrdererSample)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
