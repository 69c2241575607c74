// Stands in for the maker's wizard library: a picture that fills from the bottom up, EmptyPicture
// under the Current share of FullPicture, on a transparent background.
using System.Drawing;
using System.Windows.Forms;

namespace CEWizards.Controls
{
    public class TransparentProgressPictureBox : Control
    {
        private int current;

        public TransparentProgressPictureBox()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            BackColor = Color.Transparent;
            Max = 100;
        }

        public Image EmptyPicture { get; set; }
        public Image FullPicture { get; set; }
        public int Min { get; set; }
        public int Max { get; set; }

        public int Current
        {
            get { return current; }
            set { current = value; Invalidate(); }
        }

        /// <summary>
        /// The neighbouring icons this one overlaps.
        /// </summary>
        public TransparentProgressPictureBox PeerBehind { get; set; }
        public TransparentProgressPictureBox PeerInFront { get; set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (EmptyPicture != null)
                e.Graphics.DrawImage(EmptyPicture, ClientRectangle);
            if (FullPicture != null && Max > Min)
            {
                float share = (float)(current - Min) / (Max - Min);
                float source = FullPicture.Height * share;
                e.Graphics.DrawImage(FullPicture, new RectangleF(0, Height * (1 - share), Width, Height * share),
                    new RectangleF(0, FullPicture.Height - source, FullPicture.Width, source), GraphicsUnit.Pixel);
            }
            base.OnPaint(e);
        }
    }
}
