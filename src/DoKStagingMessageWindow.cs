/*
 * Receives progress messages posted to its window handle and drives the progress display of a
 * DoKStaging form across two stages. The current stage, set at construction or through Stage,
 * decides how the 0–100 value in WParam is shown: the flash stage fills the first tenth of the
 * overall percentage and the image-capture stage fills the remaining ninety percent.
 */
using Microsoft.WindowsCE.Forms;
using System.Windows.Forms;

namespace ThinStateWizard
{
    class DoKStagingMessageWindow : MessageWindow
    {
        public const int WM_UPDATE_PROGRESSBAR = 0x464;
        public const int WM_KILLDIALOG = 0x46E;
        public const int WM_FINISHED = 0x478;

        public enum Stages { DoKFlashStage = 0, ImgCaptureStage };

        DoKStaging parent = null;
        Stages stage;
        public Stages Stage
        {
            get { return stage; }
            // Values outside the two defined stages are ignored and the previous stage is kept.
            set { if (value >= Stages.DoKFlashStage && value <= Stages.ImgCaptureStage) stage = value; }
        }

        public DoKStagingMessageWindow(DoKStaging p, Stages s)
        {
            parent = p;
            stage = s;
        }

        protected override void WndProc(ref Microsoft.WindowsCE.Forms.Message m)
        {
            switch (m.Msg)
            {
                case WM_UPDATE_PROGRESSBAR:
                    int progress = (int)m.WParam;
                    // Out-of-range values leave every control unchanged.
                    if ((progress >= 0) && (progress <= 100))
                    {
                        switch (stage)
                        {
                            case Stages.DoKFlashStage:
                                // Example: progress 50 in this stage sets DoKProgress.Current to
                                // 50 and shows (int)(0.1 * 50) = "5%".
                                parent.DoKProgress.Current = 100 - progress;
                                parent.PercentDone.Text = ((int)(0.1 * progress)).ToString() + "%";
                                break;
                            case Stages.ImgCaptureStage:
                                parent.TCProgress.Current = 100 - progress;
                                parent.DoKProgress.Current = progress;
                                // Example: progress 50 here gives TCProgress 50, DoKProgress 50
                                // and (int)(10 + 45) = "55%", so the text runs from 10% to 100%
                                // over this stage.
                                parent.PercentDone.Text = ((int)(0.1 * 100 + 0.9 * progress)).ToString() + "%";
                                break;
                            default:
                                break;
                        }
                    }
                    break;
                default:
                    break;
            }
            // Every message, handled or not, is passed on to the base handler.
            base.WndProc(ref m);
        }
    }
}
