/*
 * Loads the icon images once InitializeComponent has created the two pictures, then creates the
 * message window that drives the pictures and label, starting in the flash stage; OnNext only
 * changes that window's stage.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using CEWizards.Controls;

namespace ThinStateWizard
{
    /// <summary>
    /// Wizard step shown while the DoK (USB key) is flashed, then while the thin client's image is
    /// captured onto it. Next moves the message window from the first stage to the second.
    /// </summary>
    class DoKStaging : CEWizards.BaseStep
    {
        public TransparentProgressPictureBox DoKProgress;
        public TransparentProgressPictureBox TCProgress;
        public Label PercentDone;
        internal DoKStagingMessageWindow MsgWindow;

        public DoKStaging()
        {
            InitializeComponent();

            ComponentResourceManager res = new ComponentResourceManager(typeof(global::ThinStateWizard.Properties.Resources));
            // The unit type picks the resource keys, so for Andes the thin-client icon reads
            // AndesEmpty and AndesFull.
            string unit = CESysInfo.GetUnitType().ToString();
            TCProgress.EmptyPicture = (Image)res.GetObject(unit + "Empty");
            TCProgress.FullPicture = (Image)res.GetObject(unit + "Full");
            DoKProgress.EmptyPicture = (Image)res.GetObject("DoKEmpty");
            DoKProgress.FullPicture = (Image)res.GetObject("DoKFull");

            MsgWindow = new DoKStagingMessageWindow(this, DoKStagingMessageWindow.Stages.DoKFlashStage);
        }

        /// <summary>
        /// The DoK wizard has only this step, so after OnNext the Wizard keeps it shown and capture
        /// progress goes to the same controls.
        /// </summary>
        protected override void OnNext()
        {
            MsgWindow.Stage = DoKStagingMessageWindow.Stages.ImgCaptureStage;
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Both pictures start at Current 100, so they show full until the first message arrives.
        /// </summary>
        private void InitializeComponent()
        {
            this.TCProgress = new CEWizards.Controls.TransparentProgressPictureBox();
            this.DoKProgress = new CEWizards.Controls.TransparentProgressPictureBox();
            this.PercentDone = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // TCProgress
            // 
            this.TCProgress.Current = 100;
            this.TCProgress.Location = new System.Drawing.Point(90, 80);
            this.TCProgress.Max = 100;
            this.TCProgress.Min = 0;
            this.TCProgress.Name = "TCProgress";
            this.TCProgress.Size = new System.Drawing.Size(95, 216);
            // 
            // DoKProgress
            // 
            this.DoKProgress.Current = 100;
            this.DoKProgress.Location = new System.Drawing.Point(330, 190);
            this.DoKProgress.Max = 100;
            this.DoKProgress.Min = 0;
            this.DoKProgress.Name = "DoKProgress";
            this.DoKProgress.Size = new System.Drawing.Size(50, 106);
            // 
            // PercentDone
            // 
            this.PercentDone.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.PercentDone.Location = new System.Drawing.Point(188, 310);
            this.PercentDone.Name = "PercentDone";
            this.PercentDone.Size = new System.Drawing.Size(100, 27);
            this.PercentDone.Text = "0%";
            this.PercentDone.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // DoKStaging
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.TCProgress);
            this.Controls.Add(this.DoKProgress);
            this.Controls.Add(this.PercentDone);
            this.Name = "DoKStaging";
            this.Size = new System.Drawing.Size(480, 432);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
