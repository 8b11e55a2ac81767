using System.Drawing;
using System.Windows.Forms;

namespace TSSplashWindow
{
    /// <summary>
    /// The splash shown while the preview (1) or the PDF (2) is being made.
    /// </summary>
    public class clsSplash
    {
        private Form mfrmSplash;

        public void ShowSplash(int intKind)
        {
            mfrmSplash = new Form();
            mfrmSplash.FormBorderStyle = FormBorderStyle.None;
            mfrmSplash.StartPosition = FormStartPosition.CenterScreen;
            mfrmSplash.ShowInTaskbar = false;
            mfrmSplash.Size = new Size(360, 80);
            Label lblMessage = new Label();
            lblMessage.Dock = DockStyle.Fill;
            lblMessage.TextAlign = ContentAlignment.MiddleCenter;
            lblMessage.Text = (intKind == 2) ? "PDFを作成しています。" : "印刷プレビューを作成しています。";
            mfrmSplash.Controls.Add(lblMessage);
            // Show does not wait, so the caller goes on working; call RefreshForm to repaint the
            // text while the calling thread is busy.
            mfrmSplash.Show();
        }

        public void RefreshForm()
        {
            if (mfrmSplash != null)
            {
                mfrmSplash.Refresh();
            }
        }

        public void CloseSplash()
        {
            if (mfrmSplash != null)
            {
                mfrmSplash.Close();
                // Cleared so that RefreshForm and a second CloseSplash do nothing once the form is
                // closed.
                mfrmSplash = null;
            }
        }
    }
}
