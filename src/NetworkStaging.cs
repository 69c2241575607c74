/*
 * Loads the progress picture's empty and full images by unit type once InitializeComponent has
 * created it, then creates the message window that moves the picture and the counter.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using CEWizards.Controls;

namespace ThinStateWizard
{
    /// <summary>
    /// Wizard step shown while the image is staged for the network. Its message window moves
    /// ProgressBar and PercentCounter as the imaging engine reports progress.
    /// </summary>
    class NetworkStaging : CEWizards.BaseStep
    {
        public TransparentProgressPictureBox ProgressBar;
        public Label PercentCounter;
        internal NetworkStagingMessageWindow MsgWindow;

        public NetworkStaging()
        {
            InitializeComponent();

            ComponentResourceManager res = new ComponentResourceManager(typeof(global::ThinStateWizard.Properties.Resources));
            string unit = CESysInfo.GetUnitType().ToString();
            ProgressBar.EmptyPicture = (Image)res.GetObject(unit + "Empty");
            ProgressBar.FullPicture = (Image)res.GetObject(unit + "Full");

            MsgWindow = new NetworkStagingMessageWindow(this);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// ProgressBar keeps the default Current of zero, so it starts empty to match the 0%
        /// counter, while DoKStaging's pictures start full.
        /// </summary>
        private void InitializeComponent()
        {
            this.ProgressBar = new CEWizards.Controls.TransparentProgressPictureBox();
            this.PercentCounter = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // ProgressBar
            // 
            this.ProgressBar.Location = new System.Drawing.Point(190, 80);
            this.ProgressBar.Max = 100;
            this.ProgressBar.Min = 0;
            this.ProgressBar.Name = "ProgressBar";
            this.ProgressBar.Size = new System.Drawing.Size(95, 216);
            // 
            // PercentCounter
            // 
            this.PercentCounter.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.PercentCounter.Location = new System.Drawing.Point(188, 310);
            this.PercentCounter.Name = "PercentCounter";
            this.PercentCounter.Size = new System.Drawing.Size(100, 27);
            this.PercentCounter.Text = "0%";
            this.PercentCounter.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // NetworkStaging
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.ProgressBar);
            this.Controls.Add(this.PercentCounter);
            this.Name = "NetworkStaging";
            this.Size = new System.Drawing.Size(480, 432);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
