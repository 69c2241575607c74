/*
 * Receives progress messages posted to its window handle and mirrors them on a NetworkStaging
 * form. A WM_UPDATE_PROGRESSBAR with 0–100 in WParam sets both the percentage label and the
 * progress bar to that value directly; for example, 40 shows "40%". Other values and other
 * messages only reach the base handler.
 */
using Microsoft.WindowsCE.Forms;
using System.Windows.Forms;

namespace ThinStateWizard
{
    class NetworkStagingMessageWindow : MessageWindow
    {
        public const int WM_UPDATE_PROGRESSBAR = 0x464;
        public const int WM_KILLDIALOG = 0x46E;
        public const int WM_FINISHED = 0x478;

        NetworkStaging parent = null;

        public NetworkStagingMessageWindow(NetworkStaging p)
        {
            parent = p;
        }

        protected override void WndProc(ref Microsoft.WindowsCE.Forms.Message m)
        {
            switch (m.Msg)
            {
                case WM_UPDATE_PROGRESSBAR:
                    int progress = (int)m.WParam;
                    if ((progress >= 0) && (progress <= 100))
                    {
                        parent.PercentCounter.Text = progress.ToString() + "%";
                        parent.ProgressBar.Current = progress;
                    }
                    break;
                default:
                    break;
            }
            base.WndProc(ref m);
        }
    }
}
