using System.Drawing;
using System.Windows.Forms;

namespace ZentaTra
{
    /// <summary>
    /// The notice shown, without waiting, while the old layouts are converted.
    /// </summary>
    public class frmMessageDlg : Form
    {
        public frmMessageDlg()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            // This hides the title-bar buttons, so the notice offers no close button while the
            // layouts are converted.
            ControlBox = false;
            Text = "レイアウト変換";
            Size = new Size(360, 100);
            Label lblMessage = new Label();
            lblMessage.Dock = DockStyle.Fill;
            lblMessage.TextAlign = ContentAlignment.MiddleCenter;
            lblMessage.Text = "レイアウトを変換しています。しばらくお待ちください。";
            Controls.Add(lblMessage);
        }
    }
}
