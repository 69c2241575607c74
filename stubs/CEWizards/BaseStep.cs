// Stands in for the maker's wizard library: a wizard page, with the cues the Wizard applies when it
// shows the page.
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace CEWizards
{
    public class BaseStep : UserControl
    {
        private const int IOCTL_HAL_REBOOT = (0x101 << 16) | (15 << 2);

        [DllImport("Coredll.dll")]
        private static extern bool KernelIoControl(int ControlCode,
           [MarshalAs(UnmanagedType.LPArray)] int[] InBuf,
           int InBufSize, byte[] OutBuf, int OutBufSize,
           out int BytesReturned);

        public BaseStep()
        {
            VisibleButtons = VB.NEXT;
            SideLogoVisible = true;
            BottomPanelVisible = true;
            WizardBorder = FormBorderStyle.FixedDialog;
            WizardWindowState = FormWindowState.Normal;
        }

        public VB VisibleButtons { get; set; }
        public bool SideLogoVisible { get; set; }
        public bool BottomPanelVisible { get; set; }
        public FormBorderStyle WizardBorder { get; set; }
        public FormWindowState WizardWindowState { get; set; }

        /// <summary>
        /// The Wizard showing this step.
        /// </summary>
        public Wizard Wizard { get; internal set; }

        protected internal virtual void OnNext()
        {
        }

        protected internal virtual void OnBack()
        {
        }

        /// <summary>
        /// Reboots the device through the HAL.
        /// </summary>
        protected void HpReboot()
        {
            int returned;
            KernelIoControl(IOCTL_HAL_REBOOT, null, 0, null, 0, out returned);
        }
    }
}
