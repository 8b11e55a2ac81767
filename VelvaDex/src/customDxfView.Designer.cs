namespace VelvaDex {
    partial class customDxfView {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        private AxPlannerDXFViewerLib.AxPlannerDXFViewer axPlannerDXFViewer1;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(customDxfView));
            this.label1 = new System.Windows.Forms.Label();
            this.axPlannerDXFViewer1 = new AxPlannerDXFViewerLib.AxPlannerDXFViewer();
            ((System.ComponentModel.ISupportInitialize)(this.axPlannerDXFViewer1)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.White;
            this.label1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.label1.Location = new System.Drawing.Point(0, 215);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(286, 21);
            this.label1.TabIndex = 1;
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // axPlannerDXFViewer1
            // 
            this.axPlannerDXFViewer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.axPlannerDXFViewer1.Enabled = true;
            this.axPlannerDXFViewer1.Location = new System.Drawing.Point(0, 0);
            this.axPlannerDXFViewer1.Name = "axPlannerDXFViewer1";
            this.axPlannerDXFViewer1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axPlannerDXFViewer1.OcxState")));
            this.axPlannerDXFViewer1.Size = new System.Drawing.Size(286, 212);
            this.axPlannerDXFViewer1.TabIndex = 2;
            // 
            // customDxfView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.axPlannerDXFViewer1);
            this.Controls.Add(this.label1);
            this.Name = "customDxfView";
            this.Size = new System.Drawing.Size(286, 236);
            ((System.ComponentModel.ISupportInitialize)(this.axPlannerDXFViewer1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
