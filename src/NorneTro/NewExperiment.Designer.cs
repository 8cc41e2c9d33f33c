namespace NorneTro
{
    partial class NewExperiment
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewExperiment));
            this.PSTHcomboBox = new System.Windows.Forms.ComboBox();
            this.ProtocolGroup = new System.Windows.Forms.GroupBox();
            this.MakePatternButton = new System.Windows.Forms.Button();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.SFNBox = new System.Windows.Forms.TextBox();
            this.BrowseProtocolbutton = new System.Windows.Forms.Button();
            this.vScrollBar1 = new System.Windows.Forms.VScrollBar();
            this.current_trial_number_label = new System.Windows.Forms.Label();
            this.saveFileDialog2 = new System.Windows.Forms.SaveFileDialog();
            this.openFileDialog2 = new System.Windows.Forms.OpenFileDialog();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.button1 = new System.Windows.Forms.Button();
            this.Demobutton = new System.Windows.Forms.Button();
            this.DemotextBox = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.PSTHgroupBox = new System.Windows.Forms.GroupBox();
            this.ShowFromtextBox = new System.Windows.Forms.TextBox();
            this.HscaleBox = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.PSTH_VscaleBox = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.textBox_BS = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.pictureBoxElapsedTime = new System.Windows.Forms.PictureBox();
            this.pictureBox7 = new System.Windows.Forms.PictureBox();
            this.pictureBox8 = new System.Windows.Forms.PictureBox();
            this.RFNBox = new System.Windows.Forms.TextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.Browsefilebutton = new System.Windows.Forms.Button();
            this.StimBarPictureBox = new System.Windows.Forms.PictureBox();
            this.Stim2NumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.Stim1NumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.Message1 = new System.Windows.Forms.TextBox();
            this.EventtextBox = new System.Windows.Forms.TextBox();
            this.mainMenu1 = new System.Windows.Forms.MainMenu(this.components);
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.ProtocolGroup.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.PSTHgroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxElapsedTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox8)).BeginInit();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.StimBarPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Stim2NumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Stim1NumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // PSTHcomboBox
            // 
            this.PSTHcomboBox.FormattingEnabled = true;
            this.PSTHcomboBox.Items.AddRange(new object[] {
            "Auto",
            "Protocol 01",
            "Protocol 02",
            "Protocol 03",
            "Protocol 04",
            "Protocol 05"});
            this.PSTHcomboBox.Location = new System.Drawing.Point(645, 418);
            this.PSTHcomboBox.Name = "PSTHcomboBox";
            this.PSTHcomboBox.Size = new System.Drawing.Size(79, 21);
            this.PSTHcomboBox.Sorted = true;
            this.PSTHcomboBox.TabIndex = 165;
            this.PSTHcomboBox.Text = "Auto";
            this.PSTHcomboBox.SelectedIndexChanged += new System.EventHandler(this.PSTHcomboBox_SelectedIndexChanged);
            this.PSTHcomboBox.TextUpdate += new System.EventHandler(this.PSTHcomboBox_TextUpdate);
            // 
            // ProtocolGroup
            // 
            this.ProtocolGroup.Controls.Add(this.MakePatternButton);
            this.ProtocolGroup.Controls.Add(this.checkBox1);
            this.ProtocolGroup.Controls.Add(this.SFNBox);
            this.ProtocolGroup.Controls.Add(this.BrowseProtocolbutton);
            this.ProtocolGroup.Location = new System.Drawing.Point(730, 477);
            this.ProtocolGroup.Name = "ProtocolGroup";
            this.ProtocolGroup.Size = new System.Drawing.Size(280, 74);
            this.ProtocolGroup.TabIndex = 155;
            this.ProtocolGroup.TabStop = false;
            this.ProtocolGroup.Text = "Protocol file name";
            // 
            // MakePatternButton
            // 
            this.MakePatternButton.Location = new System.Drawing.Point(181, 44);
            this.MakePatternButton.Name = "MakePatternButton";
            this.MakePatternButton.Size = new System.Drawing.Size(94, 24);
            this.MakePatternButton.TabIndex = 145;
            this.MakePatternButton.Text = "Make Protocol";
            this.MakePatternButton.Click += new System.EventHandler(this.MakePatternButton_Click);
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(6, 49);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(90, 17);
            this.checkBox1.TabIndex = 213;
            this.checkBox1.Text = "Multi Protocol";
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // SFNBox
            // 
            this.SFNBox.Location = new System.Drawing.Point(5, 17);
            this.SFNBox.Multiline = true;
            this.SFNBox.Name = "SFNBox";
            this.SFNBox.Size = new System.Drawing.Size(228, 21);
            this.SFNBox.TabIndex = 141;
            this.SFNBox.TextChanged += new System.EventHandler(this.SFNBox_TextChanged);
            // 
            // BrowseProtocolbutton
            // 
            this.BrowseProtocolbutton.Image = ((System.Drawing.Image)(resources.GetObject("BrowseProtocolbutton.Image")));
            this.BrowseProtocolbutton.Location = new System.Drawing.Point(240, 14);
            this.BrowseProtocolbutton.Name = "BrowseProtocolbutton";
            this.BrowseProtocolbutton.Size = new System.Drawing.Size(35, 24);
            this.BrowseProtocolbutton.TabIndex = 207;
            this.BrowseProtocolbutton.Click += new System.EventHandler(this.BrowseProtocolbutton_Click);
            // 
            // vScrollBar1
            // 
            this.vScrollBar1.Location = new System.Drawing.Point(1000, 0);
            this.vScrollBar1.Maximum = 410;
            this.vScrollBar1.Name = "vScrollBar1";
            this.vScrollBar1.Size = new System.Drawing.Size(17, 242);
            this.vScrollBar1.TabIndex = 131;
            this.vScrollBar1.Value = 205;
            this.vScrollBar1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vScrollBar1_Scroll);
            // 
            // current_trial_number_label
            // 
            this.current_trial_number_label.ForeColor = System.Drawing.Color.Black;
            this.current_trial_number_label.Location = new System.Drawing.Point(-88, 782);
            this.current_trial_number_label.Name = "current_trial_number_label";
            this.current_trial_number_label.Size = new System.Drawing.Size(109, 16);
            this.current_trial_number_label.TabIndex = 139;
            this.current_trial_number_label.Text = "Current Trial:";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.button1);
            this.groupBox4.Controls.Add(this.Demobutton);
            this.groupBox4.Controls.Add(this.DemotextBox);
            this.groupBox4.Controls.Add(this.label4);
            this.groupBox4.Location = new System.Drawing.Point(294, 638);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(430, 38);
            this.groupBox4.TabIndex = 199;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Demo file name";
            this.groupBox4.Visible = false;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(316, 11);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(24, 24);
            this.button1.TabIndex = 175;
            this.button1.Text = "...";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // Demobutton
            // 
            this.Demobutton.Location = new System.Drawing.Point(0, 0);
            this.Demobutton.Name = "Demobutton";
            this.Demobutton.Size = new System.Drawing.Size(75, 23);
            this.Demobutton.TabIndex = 176;
            // 
            // DemotextBox
            // 
            this.DemotextBox.Location = new System.Drawing.Point(0, 0);
            this.DemotextBox.Name = "DemotextBox";
            this.DemotextBox.Size = new System.Drawing.Size(100, 20);
            this.DemotextBox.TabIndex = 177;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(6, 35);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(112, 16);
            this.label4.TabIndex = 171;
            this.label4.Text = "Demo file name";
            this.label4.Visible = false;
            // 
            // PSTHgroupBox
            // 
            this.PSTHgroupBox.Controls.Add(this.ShowFromtextBox);
            this.PSTHgroupBox.Controls.Add(this.HscaleBox);
            this.PSTHgroupBox.Controls.Add(this.label8);
            this.PSTHgroupBox.Controls.Add(this.label2);
            this.PSTHgroupBox.Controls.Add(this.PSTH_VscaleBox);
            this.PSTHgroupBox.Controls.Add(this.label3);
            this.PSTHgroupBox.Controls.Add(this.textBox_BS);
            this.PSTHgroupBox.Controls.Add(this.label7);
            this.PSTHgroupBox.Controls.Add(this.label5);
            this.PSTHgroupBox.Controls.Add(this.label10);
            this.PSTHgroupBox.Location = new System.Drawing.Point(730, 603);
            this.PSTHgroupBox.Name = "PSTHgroupBox";
            this.PSTHgroupBox.Size = new System.Drawing.Size(280, 85);
            this.PSTHgroupBox.TabIndex = 205;
            this.PSTHgroupBox.TabStop = false;
            this.PSTHgroupBox.Text = "PSTH Setting";
            // 
            // ShowFromtextBox
            // 
            this.ShowFromtextBox.Location = new System.Drawing.Point(190, 53);
            this.ShowFromtextBox.Name = "ShowFromtextBox";
            this.ShowFromtextBox.Size = new System.Drawing.Size(55, 20);
            this.ShowFromtextBox.TabIndex = 162;
            this.ShowFromtextBox.Text = "0";
            this.ShowFromtextBox.TextChanged += new System.EventHandler(this.ShowFromtextBox_TextChanged);
            // 
            // HscaleBox
            // 
            this.HscaleBox.Location = new System.Drawing.Point(58, 50);
            this.HscaleBox.Name = "HscaleBox";
            this.HscaleBox.Size = new System.Drawing.Size(60, 20);
            this.HscaleBox.TabIndex = 166;
            this.HscaleBox.Text = "1";
            this.HscaleBox.TextChanged += new System.EventHandler(this.PSTH_HscaleBox_TextChanged);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(7, 54);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(45, 13);
            this.label8.TabIndex = 167;
            this.label8.Text = "H.Scale";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(247, 56);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(20, 13);
            this.label2.TabIndex = 165;
            this.label2.Text = "ms";
            // 
            // PSTH_VscaleBox
            // 
            this.PSTH_VscaleBox.Location = new System.Drawing.Point(58, 21);
            this.PSTH_VscaleBox.Name = "PSTH_VscaleBox";
            this.PSTH_VscaleBox.Size = new System.Drawing.Size(60, 20);
            this.PSTH_VscaleBox.TabIndex = 160;
            this.PSTH_VscaleBox.Text = "1";
            this.PSTH_VscaleBox.TextChanged += new System.EventHandler(this.PSTH_VscaleBox_TextChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(134, 56);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(56, 13);
            this.label3.TabIndex = 164;
            this.label3.Text = "Time From";
            // 
            // textBox_BS
            // 
            this.textBox_BS.Location = new System.Drawing.Point(190, 17);
            this.textBox_BS.Name = "textBox_BS";
            this.textBox_BS.Size = new System.Drawing.Size(60, 20);
            this.textBox_BS.TabIndex = 157;
            this.textBox_BS.Text = "1";
            this.textBox_BS.TextChanged += new System.EventHandler(this.textBox_BS_TextChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(10, 24);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(44, 13);
            this.label7.TabIndex = 159;
            this.label7.Text = "V.Scale";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(142, 22);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(45, 13);
            this.label5.TabIndex = 158;
            this.label5.Text = "Bin Size";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(249, 20);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(20, 13);
            this.label10.TabIndex = 161;
            this.label10.Text = "ms";
            // 
            // pictureBoxElapsedTime
            // 
            this.pictureBoxElapsedTime.BackColor = System.Drawing.SystemColors.Control;
            this.pictureBoxElapsedTime.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pictureBoxElapsedTime.Enabled = false;
            this.pictureBoxElapsedTime.Location = new System.Drawing.Point(569, 250);
            this.pictureBoxElapsedTime.Name = "pictureBoxElapsedTime";
            this.pictureBoxElapsedTime.Size = new System.Drawing.Size(444, 20);
            this.pictureBoxElapsedTime.TabIndex = 168;
            this.pictureBoxElapsedTime.TabStop = false;
            // 
            // pictureBox7
            // 
            this.pictureBox7.BackColor = System.Drawing.SystemColors.Menu;
            this.pictureBox7.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pictureBox7.InitialImage = null;
            this.pictureBox7.Location = new System.Drawing.Point(3, 415);
            this.pictureBox7.Name = "pictureBox7";
            this.pictureBox7.Size = new System.Drawing.Size(724, 136);
            this.pictureBox7.TabIndex = 144;
            this.pictureBox7.TabStop = false;
            // 
            // pictureBox8
            // 
            this.pictureBox8.BackColor = System.Drawing.SystemColors.Menu;
            this.pictureBox8.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pictureBox8.InitialImage = null;
            this.pictureBox8.Location = new System.Drawing.Point(3, 553);
            this.pictureBox8.Name = "pictureBox8";
            this.pictureBox8.Size = new System.Drawing.Size(725, 136);
            this.pictureBox8.TabIndex = 146;
            this.pictureBox8.TabStop = false;
            // 
            // RFNBox
            // 
            this.RFNBox.Location = new System.Drawing.Point(6, 18);
            this.RFNBox.Name = "RFNBox";
            this.RFNBox.Size = new System.Drawing.Size(227, 20);
            this.RFNBox.TabIndex = 163;
            this.RFNBox.Text = "0";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.RFNBox);
            this.groupBox2.Controls.Add(this.Browsefilebutton);
            this.groupBox2.Location = new System.Drawing.Point(730, 555);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(280, 46);
            this.groupBox2.TabIndex = 209;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Recording file name";
            // 
            // Browsefilebutton
            // 
            this.Browsefilebutton.Image = ((System.Drawing.Image)(resources.GetObject("Browsefilebutton.Image")));
            this.Browsefilebutton.Location = new System.Drawing.Point(241, 15);
            this.Browsefilebutton.Name = "Browsefilebutton";
            this.Browsefilebutton.Size = new System.Drawing.Size(35, 24);
            this.Browsefilebutton.TabIndex = 208;
            this.Browsefilebutton.Click += new System.EventHandler(this.Browsefilebutton_Click);
            // 
            // StimBarPictureBox
            // 
            this.StimBarPictureBox.BackColor = System.Drawing.Color.Black;
            this.StimBarPictureBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.StimBarPictureBox.Location = new System.Drawing.Point(3, 224);
            this.StimBarPictureBox.Name = "StimBarPictureBox";
            this.StimBarPictureBox.Size = new System.Drawing.Size(997, 20);
            this.StimBarPictureBox.TabIndex = 212;
            this.StimBarPictureBox.TabStop = false;
            // 
            // Stim2NumericUpDown
            // 
            this.Stim2NumericUpDown.Location = new System.Drawing.Point(777, 224);
            this.Stim2NumericUpDown.Maximum = new decimal(new int[] {
            4095,
            0,
            0,
            0});
            this.Stim2NumericUpDown.Name = "Stim2NumericUpDown";
            this.Stim2NumericUpDown.Size = new System.Drawing.Size(57, 20);
            this.Stim2NumericUpDown.TabIndex = 211;
            // 
            // Stim1NumericUpDown
            // 
            this.Stim1NumericUpDown.Location = new System.Drawing.Point(338, 224);
            this.Stim1NumericUpDown.Maximum = new decimal(new int[] {
            4095,
            0,
            0,
            0});
            this.Stim1NumericUpDown.Name = "Stim1NumericUpDown";
            this.Stim1NumericUpDown.Size = new System.Drawing.Size(57, 20);
            this.Stim1NumericUpDown.TabIndex = 210;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(727, 386);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(260, 14);
            this.label1.TabIndex = 214;
            this.label1.Text = "Events(Press F1..F5 to save an event)";
            // 
            // Message1
            // 
            this.Message1.Location = new System.Drawing.Point(681, 273);
            this.Message1.Multiline = true;
            this.Message1.Name = "Message1";
            this.Message1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.Message1.Size = new System.Drawing.Size(331, 110);
            this.Message1.TabIndex = 215;
            // 
            // EventtextBox
            // 
            this.EventtextBox.Location = new System.Drawing.Point(730, 403);
            this.EventtextBox.Multiline = true;
            this.EventtextBox.Name = "EventtextBox";
            this.EventtextBox.Size = new System.Drawing.Size(280, 72);
            this.EventtextBox.TabIndex = 216;
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem1,
            this.menuItem2});
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 0;
            this.menuItem1.Text = "About";
            this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Index = 1;
            this.menuItem2.Text = "PSTH Analysis";
            this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
            // 
            // NewExperiment
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(1018, 691);
            this.Controls.Add(this.EventtextBox);
            this.Controls.Add(this.Message1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.Stim2NumericUpDown);
            this.Controls.Add(this.Stim1NumericUpDown);
            this.Controls.Add(this.StimBarPictureBox);
            this.Controls.Add(this.pictureBoxElapsedTime);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.PSTHgroupBox);
            this.Controls.Add(this.PSTHcomboBox);
            this.Controls.Add(this.vScrollBar1);
            this.Controls.Add(this.pictureBox7);
            this.Controls.Add(this.pictureBox8);
            this.Controls.Add(this.current_trial_number_label);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.ProtocolGroup);
            this.ForeColor = System.Drawing.Color.Black;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Location = new System.Drawing.Point(4, 22);
            this.Menu = this.mainMenu1;
            this.Name = "NewExperiment";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Tag = "";
            this.Text = "NorneTro";
            this.AutoSizeChanged += new System.EventHandler(this.NewExperiment_Resize);
            this.Activated += new System.EventHandler(this.NewExperiment_Activated);
            this.Deactivate += new System.EventHandler(this.NewExperiment_Deactivate);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.NewExperiment_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.NewExperiment_FormClosed);
            this.Load += new System.EventHandler(this.NewExpriment_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.NewExperiment_KeyDown);
            this.Resize += new System.EventHandler(this.NewExperiment_Resize);
            this.ProtocolGroup.ResumeLayout(false);
            this.ProtocolGroup.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.PSTHgroupBox.ResumeLayout(false);
            this.PSTHgroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxElapsedTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox8)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.StimBarPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Stim2NumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Stim1NumericUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }
}
