/*
 * Fixed-size dialog showing VersionCode in a centred label.
 */
using System.Drawing;
using System.Windows.Forms;

namespace NorneTro
{
    /// <summary>
    /// Shows VersionCode, which Program.Main sets for the mode it runs.
    /// </summary>
    public class About : Form
    {
        public static string VersionCode = "";
        private Label VersionLabel;

        public About()
        {
            InitializeComponent();
            // Read at construction, so a later change needs a new form.
            VersionLabel.Text = VersionCode;
        }

        private void InitializeComponent()
        {
            this.VersionLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // VersionLabel
            // 
            this.VersionLabel.Location = new System.Drawing.Point(12, 20);
            this.VersionLabel.Name = "VersionLabel";
            this.VersionLabel.Size = new System.Drawing.Size(360, 40);
            this.VersionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // About
            // 
            this.ClientSize = new System.Drawing.Size(384, 80);
            this.Controls.Add(this.VersionLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "About";
            this.Text = "About";
            this.ResumeLayout(false);
        }
    }
}
