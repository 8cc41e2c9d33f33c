using System.Windows.Forms;

namespace NorneTro
{
    /// <summary>
    /// The window of mode 2 (cardio). Nothing in the program gives it content yet.
    /// </summary>
    public class CardioExperiment : Form
    {
        public CardioExperiment()
        {
            this.ClientSize = new System.Drawing.Size(1004, 671);
            this.Name = "CardioExperiment";
            this.Text = "Cardio";
        }
    }
}
