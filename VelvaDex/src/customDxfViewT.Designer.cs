namespace VelvaDex
{
    partial class customDxfViewT
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(customDxfViewT));
            this.label1 = new System.Windows.Forms.Label();
            this.axPlannerDXFViewerT1 = new AxPlannerDXFViewerTLib.AxPlannerDXFViewerT();
            ((System.ComponentModel.ISupportInitialize)(this.axPlannerDXFViewerT1)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.White;
            this.label1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.label1.Location = new System.Drawing.Point(0, 215);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(286, 21);
            this.label1.TabIndex = 2;
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // axPlannerDXFViewerT1
            // 
            this.axPlannerDXFViewerT1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.axPlannerDXFViewerT1.Enabled = true;
            this.axPlannerDXFViewerT1.Location = new System.Drawing.Point(1, 0);
            this.axPlannerDXFViewerT1.Name = "axPlannerDXFViewerT1";
            this.axPlannerDXFViewerT1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axPlannerDXFViewerT1.OcxState")));
            this.axPlannerDXFViewerT1.Size = new System.Drawing.Size(283, 212);
            this.axPlannerDXFViewerT1.TabIndex = 3;
            // 
            // customDxfViewT
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.axPlannerDXFViewerT1);
            this.Controls.Add(this.label1);
            this.Name = "customDxfViewT";
            this.Size = new System.Drawing.Size(286, 236);
            ((System.ComponentModel.ISupportInitialize)(this.axPlannerDXFViewerT1)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label label1;
        private AxPlannerDXFViewerTLib.AxPlannerDXFViewerT axPlannerDXFViewerT1;
    }
}
