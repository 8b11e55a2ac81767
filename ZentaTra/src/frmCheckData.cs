/*
 * Shows a warning dialog with a fixed message on a white panel and a lblObjList label that callers
 * fill through its public field. A system warning icon is drawn onto the panel at (30, 25) on
 * construction and again on every paint of the form or the panel. The constructor also moves the
 * mouse cursor onto the centre of the OK button.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZentaTra
{
    public class frmCheckData : System.Windows.Forms.Form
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

        private System.ComponentModel.IContainer components;
        public System.Windows.Forms.Button btnOK;
        public System.Windows.Forms.Panel panel1;
        public System.Windows.Forms.Label lblObjList;
        public System.Windows.Forms.Label label1;

        // メモ : 以下のプロシージャは Windows Form デザイナで必要です。
        // Windows Form デザイナを使用して変更できます。  
        // コード エディタを使って変更しないでください。
        private void InitializeComponent()
        {
            this.btnOK = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblObjList = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(289, 87);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 30);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.lblObjList);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(375, 81);
            this.panel1.TabIndex = 2;
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
            // 
            // lblObjList
            // 
            this.lblObjList.Location = new System.Drawing.Point(94, 40);
            this.lblObjList.Name = "lblObjList";
            this.lblObjList.Size = new System.Drawing.Size(201, 22);
            this.lblObjList.TabIndex = 1;
            this.lblObjList.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(94, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(211, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "正しく読み込めないオブジェクトがありました。";
            // 
            // frmCheckData
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(376, 127);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.panel1);
            this.Name = "frmCheckData";
            this.Text = "frmCheckData";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.frmCheckData_Paint);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        public frmCheckData()
        {
            this.InitializeComponent();

            // This first drawing happens before the form is shown; the two paint handlers redraw
            // the icon afterwards.
            Graphics gp = this.panel1.CreateGraphics();

            // These lines flip the current values rather than set them, so the result depends on
            // the designer defaults.
            this.MaximizeBox = !this.MaximizeBox;
            this.MinimizeBox = !this.MinimizeBox;

            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;

            gp.DrawIcon(System.Drawing.SystemIcons.Warning, 30, 25);


            // マウスカーソルを移動
            Point clientPos;
            Point screenPos;
            Int32 xPos;
            Int32 yPos;

            // btnOKのクライアント座標
            clientPos = new Point((this.btnOK.Location.X + (this.btnOK.Width / 2)), (this.btnOK.Location.Y + (this.btnOK.Height / 2)));

            // クライアント座標をスクリーン座標に変換
            screenPos = this.PointToScreen(clientPos);

            xPos = screenPos.X;
            yPos = screenPos.Y;

            // カーソル移動
            Cursor.Position = new System.Drawing.Point(xPos, yPos);     
        }

        private void frmCheckData_Paint(object sender, PaintEventArgs e)
        {
            // Draws through a new Graphics on the panel rather than e.Graphics, so a form repaint
            // and a panel repaint both draw the same icon.
            Graphics gp = this.panel1.CreateGraphics();

            gp.DrawIcon(System.Drawing.SystemIcons.Warning, 30, 25);
        }

        private void panel1_Paint(object sender, PaintEventArgs e)
        {
            Graphics gp = this.panel1.CreateGraphics();

            gp.DrawIcon(System.Drawing.SystemIcons.Warning, 30, 25);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            this.Close();
        }

    }
}
