namespace NorneTro
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Management;
    using FTD2XX_NET;
    using System.Windows.Forms;
    partial class TraceNewExperiment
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NorneTro.TraceNewExperiment));
            this.label39 = new System.Windows.Forms.Label();
            this.RFNBox = new System.Windows.Forms.TextBox();
            this.SFNBox = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.MakePatternButton = new System.Windows.Forms.Button();
            this.saveFileDialog2 = new System.Windows.Forms.SaveFileDialog();
            this.openFileDialog2 = new System.Windows.Forms.OpenFileDialog();
            this.Stim1NumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.Stim2NumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.StimBarPictureBox = new System.Windows.Forms.PictureBox();
            this.SFNBrowsebutton = new System.Windows.Forms.Button();
            this.RFNBrowsebutton = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.Combo_ScopeNumbers = new System.Windows.Forms.ComboBox();
            this.pictureBoxElapsedTime = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.Message1 = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.EventtextBox = new System.Windows.Forms.TextBox();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.mainMenu1 = new System.Windows.Forms.MainMenu(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.Stim1NumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Stim2NumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.StimBarPictureBox)).BeginInit();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxElapsedTime)).BeginInit();
            this.SuspendLayout();
            // 
            // label39
            // 
            this.label39.Location = new System.Drawing.Point(13, 11);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(112, 16);
            this.label39.TabIndex = 164;
            this.label39.Text = "Recording file name";
            // 
            // RFNBox
            // 
            this.RFNBox.Location = new System.Drawing.Point(15, 28);
            this.RFNBox.Name = "RFNBox";
            this.RFNBox.Size = new System.Drawing.Size(374, 20);
            this.RFNBox.TabIndex = 163;
            this.RFNBox.Text = "0";
            this.RFNBox.TextChanged += new System.EventHandler(this.RFNBox_TextChanged);
            // 
            // SFNBox
            // 
            this.SFNBox.Location = new System.Drawing.Point(14, 63);
            this.SFNBox.Name = "SFNBox";
            this.SFNBox.Size = new System.Drawing.Size(276, 20);
            this.SFNBox.TabIndex = 141;
            this.SFNBox.Text = "0";
            this.SFNBox.TextChanged += new System.EventHandler(this.SFNBox_TextChanged);
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(14, 48);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(231, 16);
            this.label6.TabIndex = 142;
            this.label6.Text = "Experiment protocol  file name";
            // 
            // MakePatternButton
            // 
            this.MakePatternButton.Location = new System.Drawing.Point(296, 61);
            this.MakePatternButton.Name = "MakePatternButton";
            this.MakePatternButton.Size = new System.Drawing.Size(92, 22);
            this.MakePatternButton.TabIndex = 145;
            this.MakePatternButton.Text = "Design Protocol";
            this.MakePatternButton.Click += new System.EventHandler(this.MakePatternButton_Click);
            // 
            // Stim1NumericUpDown
            // 
            this.Stim1NumericUpDown.Location = new System.Drawing.Point(341, 507);
            this.Stim1NumericUpDown.Maximum = new decimal(new int[] {
            4095,
            0,
            0,
            0});
            this.Stim1NumericUpDown.Name = "Stim1NumericUpDown";
            this.Stim1NumericUpDown.Size = new System.Drawing.Size(57, 20);
            this.Stim1NumericUpDown.TabIndex = 189;
            // 
            // Stim2NumericUpDown
            // 
            this.Stim2NumericUpDown.Location = new System.Drawing.Point(778, 507);
            this.Stim2NumericUpDown.Maximum = new decimal(new int[] {
            4095,
            0,
            0,
            0});
            this.Stim2NumericUpDown.Name = "Stim2NumericUpDown";
            this.Stim2NumericUpDown.Size = new System.Drawing.Size(57, 20);
            this.Stim2NumericUpDown.TabIndex = 190;
            // 
            // StimBarPictureBox
            // 
            this.StimBarPictureBox.BackColor = System.Drawing.Color.Black;
            this.StimBarPictureBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.StimBarPictureBox.Location = new System.Drawing.Point(-1, 507);
            this.StimBarPictureBox.Name = "StimBarPictureBox";
            this.StimBarPictureBox.Size = new System.Drawing.Size(1263, 20);
            this.StimBarPictureBox.TabIndex = 191;
            this.StimBarPictureBox.TabStop = false;
            // 
            // SFNBrowsebutton
            // 
            this.SFNBrowsebutton.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.SFNBrowsebutton.Image = ((System.Drawing.Image)(resources.GetObject("SFNBrowsebutton.Image")));
            this.SFNBrowsebutton.Location = new System.Drawing.Point(395, 63);
            this.SFNBrowsebutton.Name = "SFNBrowsebutton";
            this.SFNBrowsebutton.Size = new System.Drawing.Size(35, 20);
            this.SFNBrowsebutton.TabIndex = 144;
            this.SFNBrowsebutton.Click += new System.EventHandler(this.SFNBrowsebutton_Click);
            // 
            // RFNBrowsebutton
            // 
            this.RFNBrowsebutton.Image = ((System.Drawing.Image)(resources.GetObject("RFNBrowsebutton.Image")));
            this.RFNBrowsebutton.Location = new System.Drawing.Point(395, 26);
            this.RFNBrowsebutton.Name = "RFNBrowsebutton";
            this.RFNBrowsebutton.Size = new System.Drawing.Size(35, 20);
            this.RFNBrowsebutton.TabIndex = 143;
            this.RFNBrowsebutton.Click += new System.EventHandler(this.RFNBrowsebutton_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.MakePatternButton);
            this.groupBox2.Controls.Add(this.SFNBrowsebutton);
            this.groupBox2.Controls.Add(this.SFNBox);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.label39);
            this.groupBox2.Controls.Add(this.RFNBox);
            this.groupBox2.Controls.Add(this.RFNBrowsebutton);
            this.groupBox2.Location = new System.Drawing.Point(116, 569);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(443, 90);
            this.groupBox2.TabIndex = 195;
            this.groupBox2.TabStop = false;
            // 
            // Combo_ScopeNumbers
            // 
            this.Combo_ScopeNumbers.FormattingEnabled = true;
            this.Combo_ScopeNumbers.Items.AddRange(new object[] {
            "1 Scope",
            "2 Scopes",
            "3 Scopes",
            "4 Scopes"});
            this.Combo_ScopeNumbers.Location = new System.Drawing.Point(234, 554);
            this.Combo_ScopeNumbers.Name = "Combo_ScopeNumbers";
            this.Combo_ScopeNumbers.Size = new System.Drawing.Size(93, 21);
            this.Combo_ScopeNumbers.TabIndex = 123;
            this.Combo_ScopeNumbers.Text = "2 Scope";
            this.Combo_ScopeNumbers.SelectedIndexChanged += new System.EventHandler(this.Combo_ScopeNumbers_SelectedIndexChanged);
            // 
            // pictureBoxElapsedTime
            // 
            this.pictureBoxElapsedTime.BackColor = System.Drawing.SystemColors.Control;
            this.pictureBoxElapsedTime.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pictureBoxElapsedTime.Enabled = false;
            this.pictureBoxElapsedTime.Location = new System.Drawing.Point(4, 532);
            this.pictureBoxElapsedTime.Name = "pictureBoxElapsedTime";
            this.pictureBoxElapsedTime.Size = new System.Drawing.Size(542, 20);
            this.pictureBoxElapsedTime.TabIndex = 198;
            this.pictureBoxElapsedTime.TabStop = false;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(557, 538);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(196, 14);
            this.label1.TabIndex = 184;
            this.label1.Text = "Events(Press F1..F5 to save an event)";
            // 
            // Message1
            // 
            this.Message1.Location = new System.Drawing.Point(750, 538);
            this.Message1.Multiline = true;
            this.Message1.Name = "Message1";
            this.Message1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.Message1.Size = new System.Drawing.Size(257, 121);
            this.Message1.TabIndex = 75;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(118, 558);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(116, 13);
            this.label2.TabIndex = 199;
            this.label2.Text = "Active Scope Numbers";
            // 
            // EventtextBox
            // 
            this.EventtextBox.Location = new System.Drawing.Point(565, 554);
            this.EventtextBox.Multiline = true;
            this.EventtextBox.Name = "EventtextBox";
            this.EventtextBox.Size = new System.Drawing.Size(172, 104);
            this.EventtextBox.TabIndex = 200;
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 0;
            this.menuItem1.Text = "About";
            this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem1});
            // 
            // TraceNewExperiment
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(1004, 671);
            this.Controls.Add(this.Message1);
            this.Controls.Add(this.EventtextBox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.Combo_ScopeNumbers);
            this.Controls.Add(this.pictureBoxElapsedTime);
            this.Controls.Add(this.Stim2NumericUpDown);
            this.Controls.Add(this.Stim1NumericUpDown);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.StimBarPictureBox);
            this.Controls.Add(this.label1);
            this.ForeColor = System.Drawing.Color.Black;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Location = new System.Drawing.Point(4, 22);
            this.MaximizeBox = false;
            this.Menu = this.mainMenu1;
            this.Name = "TraceNewExperiment";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Tag = "";
            this.Text = "NeuroTrace";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.NewExperiment_FormClosed);
            this.Load += new System.EventHandler(this.NewExpriment_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.NewExperiment_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.Stim1NumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Stim2NumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.StimBarPictureBox)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxElapsedTime)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
