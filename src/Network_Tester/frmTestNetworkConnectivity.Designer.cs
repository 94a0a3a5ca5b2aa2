namespace Network_Tester
{
    partial class frmTestNetworkConnectivity
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( frmTestNetworkConnectivity ) );
            this.btnStartTest = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.lblStep1 = new System.Windows.Forms.Label();
            this.lblStepResult1 = new System.Windows.Forms.Label();
            this.lblStepResult3 = new System.Windows.Forms.Label();
            this.lblStep3 = new System.Windows.Forms.Label();
            this.lblStepResult4 = new System.Windows.Forms.Label();
            this.lblStep4 = new System.Windows.Forms.Label();
            this.lblStepResult2 = new System.Windows.Forms.Label();
            this.lblStep2 = new System.Windows.Forms.Label();
            this.txtProxyHost = new System.Windows.Forms.TextBox();
            this.lblProxyHost = new System.Windows.Forms.Label();
            this.txtProxyPort = new System.Windows.Forms.TextBox();
            this.lblProxyPort = new System.Windows.Forms.Label();
            this.chkUseProxy = new System.Windows.Forms.CheckBox();
            this.lblStepResult5 = new System.Windows.Forms.Label();
            this.lblStep5 = new System.Windows.Forms.Label();
            this.lblStepResult6 = new System.Windows.Forms.Label();
            this.lblStep6 = new System.Windows.Forms.Label();
            this.btnCopyResults = new System.Windows.Forms.Button();
            this.lblStepResult7 = new System.Windows.Forms.Label();
            this.lblStep7 = new System.Windows.Forms.Label();
            this.tblTests = new System.Windows.Forms.TableLayoutPanel();
            this.label7 = new System.Windows.Forms.Label();
            this.lblT1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.chkAzure = new System.Windows.Forms.CheckBox();
            this.tblTests.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnStartTest
            // 
            this.btnStartTest.Anchor = ( (System.Windows.Forms.AnchorStyles) ( ( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left ) | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.btnStartTest.BackColor = System.Drawing.Color.WhiteSmoke;
            this.btnStartTest.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnStartTest.Font = new System.Drawing.Font( "Microsoft Sans Serif", 9.163636F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte) ( 0 ) ) );
            this.btnStartTest.ForeColor = System.Drawing.Color.Black;
            this.btnStartTest.Location = new System.Drawing.Point( 12, 369 );
            this.btnStartTest.Name = "btnStartTest";
            this.btnStartTest.Size = new System.Drawing.Size( 393, 50 );
            this.btnStartTest.TabIndex = 0;
            this.btnStartTest.Text = "Begin Test\r\n";
            this.btnStartTest.UseVisualStyleBackColor = false;
            this.btnStartTest.Click += new System.EventHandler( this.btnStartTest_Click );
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font( "Microsoft Sans Serif", 9.818182F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte) ( 0 ) ) );
            this.label1.Location = new System.Drawing.Point( 9, 9 );
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size( 396, 48 );
            this.label1.TabIndex = 1;
            this.label1.Text = "This tool will test whether your machine has its networking connectivity properly configured for AutoTraq software.\r\n";
            // 
            // lblStep1
            // 
            this.lblStep1.Anchor = ( (System.Windows.Forms.AnchorStyles) ( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom ) | System.Windows.Forms.AnchorStyles.Left ) | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.lblStep1.Font = new System.Drawing.Font( "Microsoft Sans Serif", 11.12727F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte) ( 0 ) ) );
            this.lblStep1.ForeColor = System.Drawing.SystemColors.GrayText;
            this.lblStep1.Location = new System.Drawing.Point( 33, 0 );
            this.lblStep1.Name = "lblStep1";
            this.lblStep1.Size = new System.Drawing.Size( 258, 28 );
            this.lblStep1.TabIndex = 2;
            this.lblStep1.Text = "Checking DNS Step 1";
            this.lblStep1.Visible = false;
            // 
            // lblStepResult1
            // 
            this.lblStepResult1.Anchor = ( (System.Windows.Forms.AnchorStyles) ( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom ) | System.Windows.Forms.AnchorStyles.Left ) | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.lblStepResult1.Font = new System.Drawing.Font( "Microsoft Sans Serif", 11.12727F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte) ( 0 ) ) );
            this.lblStepResult1.ForeColor = System.Drawing.SystemColors.GrayText;
            this.lblStepResult1.Location = new System.Drawing.Point( 297, 0 );
            this.lblStepResult1.Name = "lblStepResult1";
            this.lblStepResult1.Size = new System.Drawing.Size( 93, 28 );
            this.lblStepResult1.TabIndex = 3;
            this.lblStepResult1.Text = "OK";
            this.lblStepResult1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblStepResult1.Visible = false;
            // 
            // lblStepResult3
            // 
            this.lblStepResult3.Anchor = ( (System.Windows.Forms.AnchorStyles) ( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom ) | System.Windows.Forms.AnchorStyles.Left ) | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.lblStepResult3.Font = new System.Drawing.Font( "Microsoft Sans Serif", 11.12727F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte) ( 0 ) ) );
            this.lblStepResult3.ForeColor = System.Drawing.SystemColors.GrayText;
            this.lblStepResult3.Location = new System.Drawing.Point( 297, 56 );
            this.lblStepResult3.Name = "lblStepResult3";
            this.lblStepResult3.Size = new System.Drawing.Size( 93, 28 );
            this.lblStepResult3.TabIndex = 5;
            this.lblStepResult3.Text = "OK";
            this.lblStepResult3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblStepResult3.Visible = false;
            // 
            // lblStep3
            // 
            this.lblStep3.Anchor = ( (System.Windows.Forms.AnchorStyles) ( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom ) | System.Windows.Forms.AnchorStyles.Left ) | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.lblStep3.Font = new System.Drawing.Font( "Microsoft Sans Serif", 11.12727F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte) ( 0 ) ) );
            this.lblStep3.ForeColor = System.Drawing.SystemColors.GrayText;
            this.lblStep3.Location = new System.Drawing.Point( 33, 56 );
            this.lblStep3.Name = "lblStep3";
            this.lblStep3.Size = new System.Drawing.Size( 258, 28 );
            this.lblStep3.TabIndex = 4;
            this.lblStep3.Text = "Checking Port 80 Step 1";
            this.lblStep3.Visible = false;
            // 
            // lblStepResult4
            // 
            this.lblStepResult4.Anchor = ( (System.Windows.Forms.AnchorStyles) ( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom ) | System.Windows.Forms.AnchorStyles.Left ) | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.lblStepResult4.Font = new System.Drawing.Font( "Microsoft Sans Serif", 11.12727F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte) ( 0 ) ) );
            this.lblStepResult4.ForeColor = System.Drawing.SystemColors.GrayText;
            this.lblStepResult4.Location = new System.Drawing.Point( 297, 84 );
            this.lblStepResult4.Name = "lblStepResult4";
            this.lblStepResult4.Size = new System.Drawing.Size( 93, 28 );
            this.lblStepResult4.TabIndex = 7;
            this.lblStepResult4.Text = "OK";
            this.lblStepResult4.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblStepResult4.Visible = false;
            // 
            // lblStep4
            // 
            this.lblStep4.Anchor = ( (System.Windows.Forms.AnchorStyles) ( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom ) | System.Windows.Forms.AnchorStyles.Left ) | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.lblStep4.Font = new System.Drawing.Font( "Microsoft Sans Serif", 11.12727F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte) ( 0 ) ) );
            this.lblStep4.ForeColor = System.Drawing.SystemColors.GrayText;
            this.lblStep4.Location = new System.Drawing.Point( 33, 84 );
            this.lblStep4.Name = "lblStep4";
            this.lblStep4.Size = new System.Drawing.Size( 258, 28 );
            this.lblStep4.TabIndex = 6;
            this.lblStep4.Text = "Checking Port 80 Step 2";
            this.lblStep4.Visible = false;
            // 
            // lblStepResult2
            // 
            this.lblStepResult2.Anchor = ( (System.Windows.Forms.AnchorStyles) ( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom ) | System.Windows.Forms.AnchorStyles.Left ) | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.lblStepResult2.Font = new System.Drawing.Font( "Microsoft Sans Serif", 11.12727F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte) ( 0 ) ) );
            this.lblStepResult2.ForeColor = System.Drawing.SystemColors.GrayText;
            this.lblStepResult2.Location = new System.Drawing.Point( 297, 28 );
            this.lblStepResult2.Name = "lblStepResult2";
            this.lblStepResult2.Size = new System.Drawing.Size( 93, 28 );
            this.lblStepResult2.TabIndex = 9;
            this.lblStepResult2.Text = "OK";
            this.lblStepResult2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblStepResult2.Visible = false;
            // 
            // lblStep2
            // 
            this.lblStep2.Anchor = ( (System.Windows.Forms.AnchorStyles) ( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom ) | System.Windows.Forms.AnchorStyles.Left ) | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.lblStep2.Font = new System.Drawing.Font( "Microsoft Sans Serif", 11.12727F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte) ( 0 ) ) );
            this.lblStep2.ForeColor = System.Drawing.SystemColors.GrayText;
            this.lblStep2.Location = new System.Drawing.Point( 33, 28 );
            this.lblStep2.Name = "lblStep2";
            this.lblStep2.Size = new System.Drawing.Size( 258, 28 );
            this.lblStep2.TabIndex = 8;
            this.lblStep2.Text = "Checking DNS Step 2";
            this.lblStep2.Visible = false;
            // 
            // txtProxyHost
            // 
            this.txtProxyHost.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtProxyHost.Location = new System.Drawing.Point( 131, 92 );
            this.txtProxyHost.Name = "txtProxyHost";
            this.txtProxyHost.Size = new System.Drawing.Size( 108, 20 );
            this.txtProxyHost.TabIndex = 10;
            this.txtProxyHost.Visible = false;
            // 
            // lblProxyHost
            // 
            this.lblProxyHost.AutoSize = true;
            this.lblProxyHost.Location = new System.Drawing.Point( 48, 94 );
            this.lblProxyHost.Name = "lblProxyHost";
            this.lblProxyHost.Size = new System.Drawing.Size( 77, 13 );
            this.lblProxyHost.TabIndex = 11;
            this.lblProxyHost.Text = "Proxy Address:";
            this.lblProxyHost.Visible = false;
            // 
            // txtProxyPort
            // 
            this.txtProxyPort.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtProxyPort.Location = new System.Drawing.Point( 309, 92 );
            this.txtProxyPort.Name = "txtProxyPort";
            this.txtProxyPort.Size = new System.Drawing.Size( 40, 20 );
            this.txtProxyPort.TabIndex = 12;
            this.txtProxyPort.Visible = false;
            // 
            // lblProxyPort
            // 
            this.lblProxyPort.AutoSize = true;
            this.lblProxyPort.Location = new System.Drawing.Point( 245, 94 );
            this.lblProxyPort.Name = "lblProxyPort";
            this.lblProxyPort.Size = new System.Drawing.Size( 58, 13 );
            this.lblProxyPort.TabIndex = 13;
            this.lblProxyPort.Text = "Proxy Port:";
            this.lblProxyPort.Visible = false;
            // 
            // chkUseProxy
            // 
            this.chkUseProxy.AutoSize = true;
            this.chkUseProxy.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.chkUseProxy.Location = new System.Drawing.Point( 51, 73 );
            this.chkUseProxy.Name = "chkUseProxy";
            this.chkUseProxy.Size = new System.Drawing.Size( 257, 17 );
            this.chkUseProxy.TabIndex = 14;
            this.chkUseProxy.Text = "My Network Uses A Proxy To Acces The Internet";
            this.chkUseProxy.UseVisualStyleBackColor = true;
            this.chkUseProxy.CheckedChanged += new System.EventHandler( this.chkUseProxy_CheckedChanged );
            // 
            // lblStepResult5
            // 
            this.lblStepResult5.Anchor = ( (System.Windows.Forms.AnchorStyles) ( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom ) | System.Windows.Forms.AnchorStyles.Left ) | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.lblStepResult5.Font = new System.Drawing.Font( "Microsoft Sans Serif", 11.12727F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte) ( 0 ) ) );
            this.lblStepResult5.ForeColor = System.Drawing.SystemColors.GrayText;
            this.lblStepResult5.Location = new System.Drawing.Point( 297, 112 );
            this.lblStepResult5.Name = "lblStepResult5";
            this.lblStepResult5.Size = new System.Drawing.Size( 93, 28 );
            this.lblStepResult5.TabIndex = 16;
            this.lblStepResult5.Text = "OK";
            this.lblStepResult5.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblStepResult5.Visible = false;
            // 
            // lblStep5
            // 
            this.lblStep5.Anchor = ( (System.Windows.Forms.AnchorStyles) ( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom ) | System.Windows.Forms.AnchorStyles.Left ) | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.lblStep5.Font = new System.Drawing.Font( "Microsoft Sans Serif", 11.12727F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte) ( 0 ) ) );
            this.lblStep5.ForeColor = System.Drawing.SystemColors.GrayText;
            this.lblStep5.Location = new System.Drawing.Point( 33, 112 );
            this.lblStep5.Name = "lblStep5";
            this.lblStep5.Size = new System.Drawing.Size( 258, 28 );
            this.lblStep5.TabIndex = 15;
            this.lblStep5.Text = "Checking Port 1433 Step 1";
            this.lblStep5.Visible = false;
            // 
            // lblStepResult6
            // 
            this.lblStepResult6.Anchor = ( (System.Windows.Forms.AnchorStyles) ( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom ) | System.Windows.Forms.AnchorStyles.Left ) | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.lblStepResult6.Font = new System.Drawing.Font( "Microsoft Sans Serif", 11.12727F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte) ( 0 ) ) );
            this.lblStepResult6.ForeColor = System.Drawing.SystemColors.GrayText;
            this.lblStepResult6.Location = new System.Drawing.Point( 297, 140 );
            this.lblStepResult6.Name = "lblStepResult6";
            this.lblStepResult6.Size = new System.Drawing.Size( 93, 28 );
            this.lblStepResult6.TabIndex = 18;
            this.lblStepResult6.Text = "OK";
            this.lblStepResult6.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblStepResult6.Visible = false;
            // 
            // lblStep6
            // 
            this.lblStep6.Anchor = ( (System.Windows.Forms.AnchorStyles) ( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom ) | System.Windows.Forms.AnchorStyles.Left ) | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.lblStep6.Font = new System.Drawing.Font( "Microsoft Sans Serif", 11.12727F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte) ( 0 ) ) );
            this.lblStep6.ForeColor = System.Drawing.SystemColors.GrayText;
            this.lblStep6.Location = new System.Drawing.Point( 33, 140 );
            this.lblStep6.Name = "lblStep6";
            this.lblStep6.Size = new System.Drawing.Size( 258, 28 );
            this.lblStep6.TabIndex = 17;
            this.lblStep6.Text = "Checking Port 1433 Step 2";
            this.lblStep6.Visible = false;
            // 
            // btnCopyResults
            // 
            this.btnCopyResults.Anchor = ( (System.Windows.Forms.AnchorStyles) ( ( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left ) | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.btnCopyResults.BackColor = System.Drawing.Color.WhiteSmoke;
            this.btnCopyResults.Enabled = false;
            this.btnCopyResults.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnCopyResults.ForeColor = System.Drawing.Color.Black;
            this.btnCopyResults.Location = new System.Drawing.Point( 12, 333 );
            this.btnCopyResults.Name = "btnCopyResults";
            this.btnCopyResults.Size = new System.Drawing.Size( 393, 32 );
            this.btnCopyResults.TabIndex = 19;
            this.btnCopyResults.Text = "Copy Results To Clipboard";
            this.btnCopyResults.UseVisualStyleBackColor = false;
            this.btnCopyResults.Click += new System.EventHandler( this.btnCopyResults_Click );
            // 
            // lblStepResult7
            // 
            this.lblStepResult7.Anchor = ( (System.Windows.Forms.AnchorStyles) ( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom ) | System.Windows.Forms.AnchorStyles.Left ) | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.lblStepResult7.Font = new System.Drawing.Font( "Microsoft Sans Serif", 11.12727F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte) ( 0 ) ) );
            this.lblStepResult7.ForeColor = System.Drawing.SystemColors.GrayText;
            this.lblStepResult7.Location = new System.Drawing.Point( 297, 168 );
            this.lblStepResult7.Name = "lblStepResult7";
            this.lblStepResult7.Size = new System.Drawing.Size( 93, 31 );
            this.lblStepResult7.TabIndex = 21;
            this.lblStepResult7.Text = "OK";
            this.lblStepResult7.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblStepResult7.Visible = false;
            // 
            // lblStep7
            // 
            this.lblStep7.Anchor = ( (System.Windows.Forms.AnchorStyles) ( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom ) | System.Windows.Forms.AnchorStyles.Left ) | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.lblStep7.Font = new System.Drawing.Font( "Microsoft Sans Serif", 11.12727F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte) ( 0 ) ) );
            this.lblStep7.ForeColor = System.Drawing.SystemColors.GrayText;
            this.lblStep7.Location = new System.Drawing.Point( 33, 168 );
            this.lblStep7.Name = "lblStep7";
            this.lblStep7.Size = new System.Drawing.Size( 258, 31 );
            this.lblStep7.TabIndex = 20;
            this.lblStep7.Text = "Checking License Server Comm";
            this.lblStep7.Visible = false;
            // 
            // tblTests
            // 
            this.tblTests.ColumnCount = 3;
            this.tblTests.ColumnStyles.Add( new System.Windows.Forms.ColumnStyle( System.Windows.Forms.SizeType.Absolute, 30F ) );
            this.tblTests.ColumnStyles.Add( new System.Windows.Forms.ColumnStyle() );
            this.tblTests.ColumnStyles.Add( new System.Windows.Forms.ColumnStyle( System.Windows.Forms.SizeType.Percent, 100F ) );
            this.tblTests.Controls.Add( this.label7, 0, 6 );
            this.tblTests.Controls.Add( this.lblStep1, 1, 0 );
            this.tblTests.Controls.Add( this.lblStep2, 1, 1 );
            this.tblTests.Controls.Add( this.lblStep3, 1, 2 );
            this.tblTests.Controls.Add( this.lblStep4, 1, 3 );
            this.tblTests.Controls.Add( this.lblStepResult1, 2, 0 );
            this.tblTests.Controls.Add( this.lblStepResult2, 2, 1 );
            this.tblTests.Controls.Add( this.lblStepResult3, 2, 2 );
            this.tblTests.Controls.Add( this.lblStepResult4, 2, 3 );
            this.tblTests.Controls.Add( this.lblStep5, 1, 4 );
            this.tblTests.Controls.Add( this.lblStepResult5, 2, 4 );
            this.tblTests.Controls.Add( this.lblStep6, 1, 5 );
            this.tblTests.Controls.Add( this.lblStepResult6, 2, 5 );
            this.tblTests.Controls.Add( this.lblStep7, 1, 6 );
            this.tblTests.Controls.Add( this.lblStepResult7, 2, 6 );
            this.tblTests.Controls.Add( this.lblT1, 0, 0 );
            this.tblTests.Controls.Add( this.label2, 0, 1 );
            this.tblTests.Controls.Add( this.label3, 0, 2 );
            this.tblTests.Controls.Add( this.label4, 0, 3 );
            this.tblTests.Controls.Add( this.label5, 0, 4 );
            this.tblTests.Controls.Add( this.label6, 0, 5 );
            this.tblTests.Location = new System.Drawing.Point( 12, 122 );
            this.tblTests.Name = "tblTests";
            this.tblTests.RowCount = 7;
            this.tblTests.RowStyles.Add( new System.Windows.Forms.RowStyle( System.Windows.Forms.SizeType.Percent, 14.28571F ) );
            this.tblTests.RowStyles.Add( new System.Windows.Forms.RowStyle( System.Windows.Forms.SizeType.Percent, 14.28571F ) );
            this.tblTests.RowStyles.Add( new System.Windows.Forms.RowStyle( System.Windows.Forms.SizeType.Percent, 14.28571F ) );
            this.tblTests.RowStyles.Add( new System.Windows.Forms.RowStyle( System.Windows.Forms.SizeType.Percent, 14.28571F ) );
            this.tblTests.RowStyles.Add( new System.Windows.Forms.RowStyle( System.Windows.Forms.SizeType.Percent, 14.28571F ) );
            this.tblTests.RowStyles.Add( new System.Windows.Forms.RowStyle( System.Windows.Forms.SizeType.Percent, 14.28571F ) );
            this.tblTests.RowStyles.Add( new System.Windows.Forms.RowStyle( System.Windows.Forms.SizeType.Percent, 14.28571F ) );
            this.tblTests.Size = new System.Drawing.Size( 393, 199 );
            this.tblTests.TabIndex = 22;
            // 
            // label7
            // 
            this.label7.Anchor = ( (System.Windows.Forms.AnchorStyles) ( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom ) | System.Windows.Forms.AnchorStyles.Left ) | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.label7.Font = new System.Drawing.Font( "Microsoft Sans Serif", 11.12727F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte) ( 0 ) ) );
            this.label7.ForeColor = System.Drawing.SystemColors.GrayText;
            this.label7.Location = new System.Drawing.Point( 3, 168 );
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size( 24, 31 );
            this.label7.TabIndex = 28;
            this.label7.Text = "7.";
            this.label7.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblT1
            // 
            this.lblT1.Anchor = ( (System.Windows.Forms.AnchorStyles) ( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom ) | System.Windows.Forms.AnchorStyles.Left ) | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.lblT1.Font = new System.Drawing.Font( "Microsoft Sans Serif", 11.12727F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte) ( 0 ) ) );
            this.lblT1.ForeColor = System.Drawing.SystemColors.GrayText;
            this.lblT1.Location = new System.Drawing.Point( 3, 0 );
            this.lblT1.Name = "lblT1";
            this.lblT1.Size = new System.Drawing.Size( 24, 28 );
            this.lblT1.TabIndex = 22;
            this.lblT1.Text = "1.";
            this.lblT1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label2
            // 
            this.label2.Anchor = ( (System.Windows.Forms.AnchorStyles) ( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom ) | System.Windows.Forms.AnchorStyles.Left ) | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.label2.Font = new System.Drawing.Font( "Microsoft Sans Serif", 11.12727F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte) ( 0 ) ) );
            this.label2.ForeColor = System.Drawing.SystemColors.GrayText;
            this.label2.Location = new System.Drawing.Point( 3, 28 );
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size( 24, 28 );
            this.label2.TabIndex = 23;
            this.label2.Text = "2.";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label3
            // 
            this.label3.Anchor = ( (System.Windows.Forms.AnchorStyles) ( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom ) | System.Windows.Forms.AnchorStyles.Left ) | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.label3.Font = new System.Drawing.Font( "Microsoft Sans Serif", 11.12727F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte) ( 0 ) ) );
            this.label3.ForeColor = System.Drawing.SystemColors.GrayText;
            this.label3.Location = new System.Drawing.Point( 3, 56 );
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size( 24, 28 );
            this.label3.TabIndex = 24;
            this.label3.Text = "3.";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label4
            // 
            this.label4.Anchor = ( (System.Windows.Forms.AnchorStyles) ( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom ) | System.Windows.Forms.AnchorStyles.Left ) | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.label4.Font = new System.Drawing.Font( "Microsoft Sans Serif", 11.12727F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte) ( 0 ) ) );
            this.label4.ForeColor = System.Drawing.SystemColors.GrayText;
            this.label4.Location = new System.Drawing.Point( 3, 84 );
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size( 24, 28 );
            this.label4.TabIndex = 25;
            this.label4.Text = "4.";
            this.label4.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label5
            // 
            this.label5.Anchor = ( (System.Windows.Forms.AnchorStyles) ( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom ) | System.Windows.Forms.AnchorStyles.Left ) | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.label5.Font = new System.Drawing.Font( "Microsoft Sans Serif", 11.12727F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte) ( 0 ) ) );
            this.label5.ForeColor = System.Drawing.SystemColors.GrayText;
            this.label5.Location = new System.Drawing.Point( 3, 112 );
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size( 24, 28 );
            this.label5.TabIndex = 26;
            this.label5.Text = "5.";
            this.label5.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label6
            // 
            this.label6.Anchor = ( (System.Windows.Forms.AnchorStyles) ( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom ) | System.Windows.Forms.AnchorStyles.Left ) | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.label6.Font = new System.Drawing.Font( "Microsoft Sans Serif", 11.12727F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte) ( 0 ) ) );
            this.label6.ForeColor = System.Drawing.SystemColors.GrayText;
            this.label6.Location = new System.Drawing.Point( 3, 140 );
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size( 24, 28 );
            this.label6.TabIndex = 27;
            this.label6.Text = "6.";
            this.label6.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // chkAzure
            // 
            this.chkAzure.AutoSize = true;
            this.chkAzure.Checked = true;
            this.chkAzure.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkAzure.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.chkAzure.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte) ( 0 ) ) );
            this.chkAzure.Location = new System.Drawing.Point( 51, 52 );
            this.chkAzure.Name = "chkAzure";
            this.chkAzure.Size = new System.Drawing.Size( 176, 17 );
            this.chkAzure.TabIndex = 23;
            this.chkAzure.Text = "Check Azure Cloud Connectivity";
            this.chkAzure.UseVisualStyleBackColor = true;
            // 
            // frmTestNetworkConnectivity
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size( 417, 431 );
            this.Controls.Add( this.chkAzure );
            this.Controls.Add( this.tblTests );
            this.Controls.Add( this.btnCopyResults );
            this.Controls.Add( this.chkUseProxy );
            this.Controls.Add( this.lblProxyPort );
            this.Controls.Add( this.txtProxyPort );
            this.Controls.Add( this.lblProxyHost );
            this.Controls.Add( this.txtProxyHost );
            this.Controls.Add( this.label1 );
            this.Controls.Add( this.btnStartTest );
            this.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.Icon = ( (System.Drawing.Icon) ( resources.GetObject( "$this.Icon" ) ) );
            this.Name = "frmTestNetworkConnectivity";
            this.Text = "PeldaZo Network Connectivity Tester";
            this.Load += new System.EventHandler( this.frmTestNetworkConnectivity_Load );
            this.tblTests.ResumeLayout( false );
            this.ResumeLayout( false );
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnStartTest;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblStep1;
        private System.Windows.Forms.Label lblStepResult1;
        private System.Windows.Forms.Label lblStepResult3;
        private System.Windows.Forms.Label lblStep3;
        private System.Windows.Forms.Label lblStepResult4;
        private System.Windows.Forms.Label lblStep4;
        private System.Windows.Forms.Label lblStepResult2;
        private System.Windows.Forms.Label lblStep2;
        private System.Windows.Forms.TextBox txtProxyHost;
        private System.Windows.Forms.Label lblProxyHost;
        private System.Windows.Forms.TextBox txtProxyPort;
        private System.Windows.Forms.Label lblProxyPort;
        private System.Windows.Forms.CheckBox chkUseProxy;
        private System.Windows.Forms.Label lblStepResult5;
        private System.Windows.Forms.Label lblStep5;
        private System.Windows.Forms.Label lblStepResult6;
        private System.Windows.Forms.Label lblStep6;
        private System.Windows.Forms.Button btnCopyResults;
        private System.Windows.Forms.Label lblStepResult7;
        private System.Windows.Forms.Label lblStep7;
        private System.Windows.Forms.TableLayoutPanel tblTests;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label lblT1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.CheckBox chkAzure;
    }
}
