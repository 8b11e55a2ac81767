/*
 * Offers a choice between printing all forms, printing the current form, or cancelling. Both print
 * buttons return DialogResult.OK and cancel returns Cancel. After the dialog closes, the caller
 * tells all from current by reading m_AllPageprint.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZentaTra
{
    public class frmPrintCheck : System.Windows.Forms.Form
    {

        // フォームはdisposeを上書きしてコンポーネントの一覧を消去します。
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Starts true and cancel leaves it unchanged, so a cancelled dialog still reads true;
        /// check the DialogResult first.
        /// </summary>
        public bool m_AllPageprint = true;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btnAllPage;
        private System.Windows.Forms.Button btnCurPage;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;

        // メモ : 以下のプロシージャは Windows Form デザイナで必要です。
        // Windows Form デザイナを使用して変更できます。  
        // コード エディタを使って変更しないでください。
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmPrintCheck));
            this.btnCancel = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.btnCurPage = new System.Windows.Forms.Button();
            this.btnAllPage = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(143, 167);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "キャンセル";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Location = new System.Drawing.Point(18, 63);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(200, 10);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            // 
            // groupBox2
            // 
            this.groupBox2.Location = new System.Drawing.Point(18, 133);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(200, 10);
            this.groupBox2.TabIndex = 4;
            this.groupBox2.TabStop = false;
            // 
            // btnCurPage
            // 
            this.btnCurPage.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnCurPage.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnCurPage.Image = global::ZentaTra.Properties.Resources.現ページ印刷アイコン;
            this.btnCurPage.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCurPage.Location = new System.Drawing.Point(39, 91);
            this.btnCurPage.Name = "btnCurPage";
            this.btnCurPage.Size = new System.Drawing.Size(153, 39);
            this.btnCurPage.TabIndex = 1;
            this.btnCurPage.Text = "  現在の帳票印刷";
            this.btnCurPage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCurPage.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnCurPage.UseVisualStyleBackColor = true;
            this.btnCurPage.Click += new System.EventHandler(this.btnCurPage_Click);
            // 
            // btnAllPage
            // 
            this.btnAllPage.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnAllPage.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnAllPage.Image = global::ZentaTra.Properties.Resources.全ページ印刷アイコン;
            this.btnAllPage.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnAllPage.Location = new System.Drawing.Point(39, 21);
            this.btnAllPage.Name = "btnAllPage";
            this.btnAllPage.Size = new System.Drawing.Size(153, 39);
            this.btnAllPage.TabIndex = 0;
            this.btnAllPage.Text = "    全帳票印刷";
            this.btnAllPage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnAllPage.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnAllPage.UseVisualStyleBackColor = true;
            this.btnAllPage.Click += new System.EventHandler(this.btnAllPage_Click);
            // 
            // frmPrintCheck
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(235, 202);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnCurPage);
            this.Controls.Add(this.btnAllPage);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmPrintCheck";
            this.ShowInTaskbar = false;
            this.Text = "印刷";
            this.Shown += new System.EventHandler(this.frmPrintCheck_Shown);
            this.ResumeLayout(false);

        }

        public frmPrintCheck(int PageCnt)
        {
            this.InitializeComponent();

            this.MaximizeBox = false;
            this.MinimizeBox = false;

            // With a page count of one or less, only the current-form and cancel buttons can be
            // used.
            if (PageCnt <= 1)
            {
                this.btnAllPage.Enabled = false;
            }

            FormBorderStyle = FormBorderStyle.FixedSingle;
        }

        private void btnAllPage_Click(object sender, EventArgs e)
        {
            this.m_AllPageprint = true;
            this.Close();
        }

        private void btnCurPage_Click(object sender, EventArgs e)
        {
            this.m_AllPageprint = false;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void frmPrintCheck_Shown(object sender, EventArgs e)
        {
            // Clears the initial focus so no print button looks preselected when the dialog opens.
            this.ActiveControl = null;
        }

    }
}
