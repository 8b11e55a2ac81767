namespace LorraTia
{
    partial class frmMainViewMT
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows フォーム デザイナで生成されたコード
        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows フォーム デザイナ:

        /// <summary>
        /// このメソッドはコードエディタで修正しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.label1 = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lblItem1 = new System.Windows.Forms.Label();
            this.lblItem2 = new System.Windows.Forms.Label();
            this.lblItem3 = new System.Windows.Forms.Label();
            this.lblItem4 = new System.Windows.Forms.Label();
            this.lblItem8 = new System.Windows.Forms.Label();
            this.lblItem7 = new System.Windows.Forms.Label();
            this.lblItem6 = new System.Windows.Forms.Label();
            this.lblItem5 = new System.Windows.Forms.Label();
            this.lblItem12 = new System.Windows.Forms.Label();
            this.lblItem11 = new System.Windows.Forms.Label();
            this.lblItem10 = new System.Windows.Forms.Label();
            this.lblItem9 = new System.Windows.Forms.Label();
            this.lblItem16 = new System.Windows.Forms.Label();
            this.lblItem15 = new System.Windows.Forms.Label();
            this.lblItem14 = new System.Windows.Forms.Label();
            this.lblItem13 = new System.Windows.Forms.Label();
            this.lblItem20 = new System.Windows.Forms.Label();
            this.lblItem19 = new System.Windows.Forms.Label();
            this.lblItem18 = new System.Windows.Forms.Label();
            this.lblItem17 = new System.Windows.Forms.Label();
            this.lblItem22 = new System.Windows.Forms.Label();
            this.lblItem21 = new System.Windows.Forms.Label();
            this.picItem22 = new System.Windows.Forms.PictureBox();
            this.picItem21 = new System.Windows.Forms.PictureBox();
            this.picItem20 = new System.Windows.Forms.PictureBox();
            this.picItem19 = new System.Windows.Forms.PictureBox();
            this.picItem18 = new System.Windows.Forms.PictureBox();
            this.picItem17 = new System.Windows.Forms.PictureBox();
            this.picItem16 = new System.Windows.Forms.PictureBox();
            this.picItem15 = new System.Windows.Forms.PictureBox();
            this.picItem14 = new System.Windows.Forms.PictureBox();
            this.picItem13 = new System.Windows.Forms.PictureBox();
            this.picItem12 = new System.Windows.Forms.PictureBox();
            this.picItem11 = new System.Windows.Forms.PictureBox();
            this.picItem10 = new System.Windows.Forms.PictureBox();
            this.picItem9 = new System.Windows.Forms.PictureBox();
            this.picItem8 = new System.Windows.Forms.PictureBox();
            this.picItem7 = new System.Windows.Forms.PictureBox();
            this.picItem6 = new System.Windows.Forms.PictureBox();
            this.picItem5 = new System.Windows.Forms.PictureBox();
            this.picItem4 = new System.Windows.Forms.PictureBox();
            this.picItem3 = new System.Windows.Forms.PictureBox();
            this.picItem2 = new System.Windows.Forms.PictureBox();
            this.picItem1 = new System.Windows.Forms.PictureBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            ((System.ComponentModel.ISupportInitialize)(this.picItem22)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picItem21)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picItem20)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picItem19)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picItem18)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picItem17)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picItem16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picItem15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picItem14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picItem13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picItem12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picItem11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picItem10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picItem9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picItem8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picItem1)).BeginInit();
            this.SuspendLayout();
            // 
            // progressBar1
            // 
            this.progressBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar1.Location = new System.Drawing.Point(12, 49);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(520, 13);
            this.progressBar1.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label1.Location = new System.Drawing.Point(12, 19);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(261, 16);
            this.label1.TabIndex = 1;
            this.label1.Text = "エクセル出力データを作成しています。…";
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(446, 337);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(86, 25);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "ｷｬﾝｾﾙ";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lblItem1
            // 
            this.lblItem1.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblItem1.ForeColor = System.Drawing.Color.Silver;
            this.lblItem1.Location = new System.Drawing.Point(38, 90);
            this.lblItem1.Name = "lblItem1";
            this.lblItem1.Size = new System.Drawing.Size(140, 16);
            this.lblItem1.TabIndex = 5;
            // 
            // lblItem2
            // 
            this.lblItem2.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblItem2.ForeColor = System.Drawing.Color.Silver;
            this.lblItem2.Location = new System.Drawing.Point(38, 111);
            this.lblItem2.Name = "lblItem2";
            this.lblItem2.Size = new System.Drawing.Size(140, 16);
            this.lblItem2.TabIndex = 7;
            // 
            // lblItem3
            // 
            this.lblItem3.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblItem3.ForeColor = System.Drawing.Color.Silver;
            this.lblItem3.Location = new System.Drawing.Point(38, 132);
            this.lblItem3.Name = "lblItem3";
            this.lblItem3.Size = new System.Drawing.Size(140, 16);
            this.lblItem3.TabIndex = 9;
            // 
            // lblItem4
            // 
            this.lblItem4.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblItem4.ForeColor = System.Drawing.Color.Silver;
            this.lblItem4.Location = new System.Drawing.Point(38, 153);
            this.lblItem4.Name = "lblItem4";
            this.lblItem4.Size = new System.Drawing.Size(140, 16);
            this.lblItem4.TabIndex = 11;
            // 
            // lblItem8
            // 
            this.lblItem8.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblItem8.ForeColor = System.Drawing.Color.Silver;
            this.lblItem8.Location = new System.Drawing.Point(218, 153);
            this.lblItem8.Name = "lblItem8";
            this.lblItem8.Size = new System.Drawing.Size(140, 16);
            this.lblItem8.TabIndex = 19;
            // 
            // lblItem7
            // 
            this.lblItem7.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblItem7.ForeColor = System.Drawing.Color.Silver;
            this.lblItem7.Location = new System.Drawing.Point(218, 132);
            this.lblItem7.Name = "lblItem7";
            this.lblItem7.Size = new System.Drawing.Size(140, 16);
            this.lblItem7.TabIndex = 17;
            // 
            // lblItem6
            // 
            this.lblItem6.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblItem6.ForeColor = System.Drawing.Color.Silver;
            this.lblItem6.Location = new System.Drawing.Point(218, 111);
            this.lblItem6.Name = "lblItem6";
            this.lblItem6.Size = new System.Drawing.Size(140, 16);
            this.lblItem6.TabIndex = 15;
            // 
            // lblItem5
            // 
            this.lblItem5.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblItem5.ForeColor = System.Drawing.Color.Silver;
            this.lblItem5.Location = new System.Drawing.Point(218, 90);
            this.lblItem5.Name = "lblItem5";
            this.lblItem5.Size = new System.Drawing.Size(140, 16);
            this.lblItem5.TabIndex = 13;
            // 
            // lblItem12
            // 
            this.lblItem12.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblItem12.ForeColor = System.Drawing.Color.Silver;
            this.lblItem12.Location = new System.Drawing.Point(218, 237);
            this.lblItem12.Name = "lblItem12";
            this.lblItem12.Size = new System.Drawing.Size(140, 16);
            this.lblItem12.TabIndex = 27;
            // 
            // lblItem11
            // 
            this.lblItem11.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblItem11.ForeColor = System.Drawing.Color.Silver;
            this.lblItem11.Location = new System.Drawing.Point(218, 216);
            this.lblItem11.Name = "lblItem11";
            this.lblItem11.Size = new System.Drawing.Size(140, 16);
            this.lblItem11.TabIndex = 25;
            // 
            // lblItem10
            // 
            this.lblItem10.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblItem10.ForeColor = System.Drawing.Color.Silver;
            this.lblItem10.Location = new System.Drawing.Point(218, 195);
            this.lblItem10.Name = "lblItem10";
            this.lblItem10.Size = new System.Drawing.Size(140, 16);
            this.lblItem10.TabIndex = 23;
            // 
            // lblItem9
            // 
            this.lblItem9.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblItem9.ForeColor = System.Drawing.Color.Silver;
            this.lblItem9.Location = new System.Drawing.Point(218, 174);
            this.lblItem9.Name = "lblItem9";
            this.lblItem9.Size = new System.Drawing.Size(140, 16);
            this.lblItem9.TabIndex = 21;
            // 
            // lblItem16
            // 
            this.lblItem16.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblItem16.ForeColor = System.Drawing.Color.Silver;
            this.lblItem16.Location = new System.Drawing.Point(394, 153);
            this.lblItem16.Name = "lblItem16";
            this.lblItem16.Size = new System.Drawing.Size(140, 16);
            this.lblItem16.TabIndex = 35;
            // 
            // lblItem15
            // 
            this.lblItem15.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblItem15.ForeColor = System.Drawing.Color.Silver;
            this.lblItem15.Location = new System.Drawing.Point(394, 132);
            this.lblItem15.Name = "lblItem15";
            this.lblItem15.Size = new System.Drawing.Size(140, 16);
            this.lblItem15.TabIndex = 33;
            // 
            // lblItem14
            // 
            this.lblItem14.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblItem14.ForeColor = System.Drawing.Color.Silver;
            this.lblItem14.Location = new System.Drawing.Point(394, 111);
            this.lblItem14.Name = "lblItem14";
            this.lblItem14.Size = new System.Drawing.Size(140, 16);
            this.lblItem14.TabIndex = 31;
            // 
            // lblItem13
            // 
            this.lblItem13.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblItem13.ForeColor = System.Drawing.Color.Silver;
            this.lblItem13.Location = new System.Drawing.Point(394, 90);
            this.lblItem13.Name = "lblItem13";
            this.lblItem13.Size = new System.Drawing.Size(140, 16);
            this.lblItem13.TabIndex = 29;
            // 
            // lblItem20
            // 
            this.lblItem20.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblItem20.ForeColor = System.Drawing.Color.Silver;
            this.lblItem20.Location = new System.Drawing.Point(394, 237);
            this.lblItem20.Name = "lblItem20";
            this.lblItem20.Size = new System.Drawing.Size(140, 16);
            this.lblItem20.TabIndex = 43;
            // 
            // lblItem19
            // 
            this.lblItem19.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblItem19.ForeColor = System.Drawing.Color.Silver;
            this.lblItem19.Location = new System.Drawing.Point(394, 216);
            this.lblItem19.Name = "lblItem19";
            this.lblItem19.Size = new System.Drawing.Size(140, 16);
            this.lblItem19.TabIndex = 41;
            // 
            // lblItem18
            // 
            this.lblItem18.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblItem18.ForeColor = System.Drawing.Color.Silver;
            this.lblItem18.Location = new System.Drawing.Point(394, 195);
            this.lblItem18.Name = "lblItem18";
            this.lblItem18.Size = new System.Drawing.Size(140, 16);
            this.lblItem18.TabIndex = 39;
            // 
            // lblItem17
            // 
            this.lblItem17.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblItem17.ForeColor = System.Drawing.Color.Silver;
            this.lblItem17.Location = new System.Drawing.Point(394, 174);
            this.lblItem17.Name = "lblItem17";
            this.lblItem17.Size = new System.Drawing.Size(140, 16);
            this.lblItem17.TabIndex = 37;
            // 
            // lblItem22
            // 
            this.lblItem22.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblItem22.ForeColor = System.Drawing.Color.Silver;
            this.lblItem22.Location = new System.Drawing.Point(394, 279);
            this.lblItem22.Name = "lblItem22";
            this.lblItem22.Size = new System.Drawing.Size(140, 16);
            this.lblItem22.TabIndex = 47;
            // 
            // lblItem21
            // 
            this.lblItem21.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblItem21.ForeColor = System.Drawing.Color.Silver;
            this.lblItem21.Location = new System.Drawing.Point(394, 258);
            this.lblItem21.Name = "lblItem21";
            this.lblItem21.Size = new System.Drawing.Size(140, 16);
            this.lblItem21.TabIndex = 45;
            // 
            // picItem22
            // 
            this.picItem22.Location = new System.Drawing.Point(371, 277);
            this.picItem22.Name = "picItem22";
            this.picItem22.Size = new System.Drawing.Size(20, 20);
            this.picItem22.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picItem22.TabIndex = 48;
            this.picItem22.TabStop = false;
            // 
            // picItem21
            // 
            this.picItem21.Location = new System.Drawing.Point(371, 256);
            this.picItem21.Name = "picItem21";
            this.picItem21.Size = new System.Drawing.Size(20, 20);
            this.picItem21.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picItem21.TabIndex = 46;
            this.picItem21.TabStop = false;
            // 
            // picItem20
            // 
            this.picItem20.Location = new System.Drawing.Point(371, 235);
            this.picItem20.Name = "picItem20";
            this.picItem20.Size = new System.Drawing.Size(20, 20);
            this.picItem20.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picItem20.TabIndex = 44;
            this.picItem20.TabStop = false;
            // 
            // picItem19
            // 
            this.picItem19.Location = new System.Drawing.Point(371, 214);
            this.picItem19.Name = "picItem19";
            this.picItem19.Size = new System.Drawing.Size(20, 20);
            this.picItem19.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picItem19.TabIndex = 42;
            this.picItem19.TabStop = false;
            // 
            // picItem18
            // 
            this.picItem18.Location = new System.Drawing.Point(371, 193);
            this.picItem18.Name = "picItem18";
            this.picItem18.Size = new System.Drawing.Size(20, 20);
            this.picItem18.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picItem18.TabIndex = 40;
            this.picItem18.TabStop = false;
            // 
            // picItem17
            // 
            this.picItem17.Location = new System.Drawing.Point(371, 172);
            this.picItem17.Name = "picItem17";
            this.picItem17.Size = new System.Drawing.Size(20, 20);
            this.picItem17.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picItem17.TabIndex = 38;
            this.picItem17.TabStop = false;
            // 
            // picItem16
            // 
            this.picItem16.Location = new System.Drawing.Point(371, 151);
            this.picItem16.Name = "picItem16";
            this.picItem16.Size = new System.Drawing.Size(20, 20);
            this.picItem16.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picItem16.TabIndex = 36;
            this.picItem16.TabStop = false;
            // 
            // picItem15
            // 
            this.picItem15.Location = new System.Drawing.Point(371, 130);
            this.picItem15.Name = "picItem15";
            this.picItem15.Size = new System.Drawing.Size(20, 20);
            this.picItem15.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picItem15.TabIndex = 34;
            this.picItem15.TabStop = false;
            // 
            // picItem14
            // 
            this.picItem14.Location = new System.Drawing.Point(371, 109);
            this.picItem14.Name = "picItem14";
            this.picItem14.Size = new System.Drawing.Size(20, 20);
            this.picItem14.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picItem14.TabIndex = 32;
            this.picItem14.TabStop = false;
            // 
            // picItem13
            // 
            this.picItem13.Location = new System.Drawing.Point(371, 88);
            this.picItem13.Name = "picItem13";
            this.picItem13.Size = new System.Drawing.Size(20, 20);
            this.picItem13.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picItem13.TabIndex = 30;
            this.picItem13.TabStop = false;
            // 
            // picItem12
            // 
            this.picItem12.Location = new System.Drawing.Point(195, 235);
            this.picItem12.Name = "picItem12";
            this.picItem12.Size = new System.Drawing.Size(20, 20);
            this.picItem12.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picItem12.TabIndex = 28;
            this.picItem12.TabStop = false;
            // 
            // picItem11
            // 
            this.picItem11.Location = new System.Drawing.Point(195, 214);
            this.picItem11.Name = "picItem11";
            this.picItem11.Size = new System.Drawing.Size(20, 20);
            this.picItem11.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picItem11.TabIndex = 26;
            this.picItem11.TabStop = false;
            // 
            // picItem10
            // 
            this.picItem10.Location = new System.Drawing.Point(195, 193);
            this.picItem10.Name = "picItem10";
            this.picItem10.Size = new System.Drawing.Size(20, 20);
            this.picItem10.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picItem10.TabIndex = 24;
            this.picItem10.TabStop = false;
            // 
            // picItem9
            // 
            this.picItem9.Location = new System.Drawing.Point(195, 172);
            this.picItem9.Name = "picItem9";
            this.picItem9.Size = new System.Drawing.Size(20, 20);
            this.picItem9.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picItem9.TabIndex = 22;
            this.picItem9.TabStop = false;
            // 
            // picItem8
            // 
            this.picItem8.Location = new System.Drawing.Point(195, 151);
            this.picItem8.Name = "picItem8";
            this.picItem8.Size = new System.Drawing.Size(20, 20);
            this.picItem8.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picItem8.TabIndex = 20;
            this.picItem8.TabStop = false;
            // 
            // picItem7
            // 
            this.picItem7.Location = new System.Drawing.Point(195, 130);
            this.picItem7.Name = "picItem7";
            this.picItem7.Size = new System.Drawing.Size(20, 20);
            this.picItem7.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picItem7.TabIndex = 18;
            this.picItem7.TabStop = false;
            // 
            // picItem6
            // 
            this.picItem6.Location = new System.Drawing.Point(195, 109);
            this.picItem6.Name = "picItem6";
            this.picItem6.Size = new System.Drawing.Size(20, 20);
            this.picItem6.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picItem6.TabIndex = 16;
            this.picItem6.TabStop = false;
            // 
            // picItem5
            // 
            this.picItem5.Location = new System.Drawing.Point(195, 88);
            this.picItem5.Name = "picItem5";
            this.picItem5.Size = new System.Drawing.Size(20, 20);
            this.picItem5.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picItem5.TabIndex = 14;
            this.picItem5.TabStop = false;
            // 
            // picItem4
            // 
            this.picItem4.Location = new System.Drawing.Point(15, 151);
            this.picItem4.Name = "picItem4";
            this.picItem4.Size = new System.Drawing.Size(20, 20);
            this.picItem4.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picItem4.TabIndex = 12;
            this.picItem4.TabStop = false;
            // 
            // picItem3
            // 
            this.picItem3.Location = new System.Drawing.Point(15, 130);
            this.picItem3.Name = "picItem3";
            this.picItem3.Size = new System.Drawing.Size(20, 20);
            this.picItem3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picItem3.TabIndex = 10;
            this.picItem3.TabStop = false;
            // 
            // picItem2
            // 
            this.picItem2.Location = new System.Drawing.Point(15, 109);
            this.picItem2.Name = "picItem2";
            this.picItem2.Size = new System.Drawing.Size(20, 20);
            this.picItem2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picItem2.TabIndex = 8;
            this.picItem2.TabStop = false;
            // 
            // picItem1
            // 
            this.picItem1.Location = new System.Drawing.Point(15, 88);
            this.picItem1.Name = "picItem1";
            this.picItem1.Size = new System.Drawing.Size(20, 20);
            this.picItem1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picItem1.TabIndex = 6;
            this.picItem1.TabStop = false;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Location = new System.Drawing.Point(15, 318);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(516, 2);
            this.groupBox1.TabIndex = 49;
            this.groupBox1.TabStop = false;
            // 
            // frmMainViewMT
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(544, 374);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.picItem22);
            this.Controls.Add(this.lblItem22);
            this.Controls.Add(this.picItem21);
            this.Controls.Add(this.lblItem21);
            this.Controls.Add(this.picItem20);
            this.Controls.Add(this.lblItem20);
            this.Controls.Add(this.picItem19);
            this.Controls.Add(this.lblItem19);
            this.Controls.Add(this.picItem18);
            this.Controls.Add(this.lblItem18);
            this.Controls.Add(this.picItem17);
            this.Controls.Add(this.lblItem17);
            this.Controls.Add(this.picItem16);
            this.Controls.Add(this.lblItem16);
            this.Controls.Add(this.picItem15);
            this.Controls.Add(this.lblItem15);
            this.Controls.Add(this.picItem14);
            this.Controls.Add(this.lblItem14);
            this.Controls.Add(this.picItem13);
            this.Controls.Add(this.lblItem13);
            this.Controls.Add(this.picItem12);
            this.Controls.Add(this.lblItem12);
            this.Controls.Add(this.picItem11);
            this.Controls.Add(this.lblItem11);
            this.Controls.Add(this.picItem10);
            this.Controls.Add(this.lblItem10);
            this.Controls.Add(this.picItem9);
            this.Controls.Add(this.lblItem9);
            this.Controls.Add(this.picItem8);
            this.Controls.Add(this.lblItem8);
            this.Controls.Add(this.picItem7);
            this.Controls.Add(this.lblItem7);
            this.Controls.Add(this.picItem6);
            this.Controls.Add(this.lblItem6);
            this.Controls.Add(this.picItem5);
            this.Controls.Add(this.lblItem5);
            this.Controls.Add(this.picItem4);
            this.Controls.Add(this.lblItem4);
            this.Controls.Add(this.picItem3);
            this.Controls.Add(this.lblItem3);
            this.Controls.Add(this.picItem2);
            this.Controls.Add(this.lblItem2);
            this.Controls.Add(this.picItem1);
            this.Controls.Add(this.lblItem1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.progressBar1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmMainViewMT";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "エクセル出力";
            this.Load += new System.EventHandler(this.frmMainView_Load);
            this.Shown += new System.EventHandler(this.frmMainViewMT_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMainViewMT_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.picItem22)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picItem21)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picItem20)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picItem19)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picItem18)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picItem17)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picItem16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picItem15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picItem14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picItem13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picItem12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picItem11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picItem10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picItem9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picItem8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picItem1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label lblItem1;
        private System.Windows.Forms.PictureBox picItem1;
        private System.Windows.Forms.Label[] mlblItem1;
        private System.Windows.Forms.Label[] mlblItem2;
        private System.Windows.Forms.Label[] mlblItem3;
        private System.Windows.Forms.PictureBox[] mpicItem1;
        private System.Windows.Forms.PictureBox[] mpicItem2;
        private System.Windows.Forms.PictureBox[] mpicItem3;
        private System.Windows.Forms.PictureBox picItem2;
        private System.Windows.Forms.Label lblItem2;
        private System.Windows.Forms.PictureBox picItem3;
        private System.Windows.Forms.Label lblItem3;
        private System.Windows.Forms.PictureBox picItem4;
        private System.Windows.Forms.Label lblItem4;
        private System.Windows.Forms.PictureBox picItem8;
        private System.Windows.Forms.Label lblItem8;
        private System.Windows.Forms.PictureBox picItem7;
        private System.Windows.Forms.Label lblItem7;
        private System.Windows.Forms.PictureBox picItem6;
        private System.Windows.Forms.Label lblItem6;
        private System.Windows.Forms.PictureBox picItem5;
        private System.Windows.Forms.Label lblItem5;
        private System.Windows.Forms.PictureBox picItem12;
        private System.Windows.Forms.Label lblItem12;
        private System.Windows.Forms.PictureBox picItem11;
        private System.Windows.Forms.Label lblItem11;
        private System.Windows.Forms.PictureBox picItem10;
        private System.Windows.Forms.Label lblItem10;
        private System.Windows.Forms.PictureBox picItem9;
        private System.Windows.Forms.Label lblItem9;
        private System.Windows.Forms.PictureBox picItem16;
        private System.Windows.Forms.Label lblItem16;
        private System.Windows.Forms.PictureBox picItem15;
        private System.Windows.Forms.Label lblItem15;
        private System.Windows.Forms.PictureBox picItem14;
        private System.Windows.Forms.Label lblItem14;
        private System.Windows.Forms.PictureBox picItem13;
        private System.Windows.Forms.Label lblItem13;
        private System.Windows.Forms.PictureBox picItem20;
        private System.Windows.Forms.Label lblItem20;
        private System.Windows.Forms.PictureBox picItem19;
        private System.Windows.Forms.Label lblItem19;
        private System.Windows.Forms.PictureBox picItem18;
        private System.Windows.Forms.Label lblItem18;
        private System.Windows.Forms.PictureBox picItem17;
        private System.Windows.Forms.Label lblItem17;
        private System.Windows.Forms.PictureBox picItem22;
        private System.Windows.Forms.Label lblItem22;
        private System.Windows.Forms.PictureBox picItem21;
        private System.Windows.Forms.Label lblItem21;
        private System.Windows.Forms.GroupBox groupBox1;
        private SollaVex.Application mobj_app;
        private bool mblnCancelFlag;
        private bool mblnSuccessFlag;

    }
}
