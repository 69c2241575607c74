using System;
using System.Windows.Forms;
using CEWizards;

namespace ThinStateWizard
{
    /// <summary>
    /// Starts the wizard: the network path (NetworkStaging, then NetworkReady) with no argument,
    /// the DoK path (DoKStaging alone) with the argument "dok".
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.Run(CreateWizard(args));
        }

        /// <summary>
        /// The wizard creates each step when it reaches it, so the FTP service starts only when
        /// NetworkReady comes up.
        /// </summary>
        internal static Wizard CreateWizard(string[] args)
        {
            if (args.Length > 0 && args[0] == "dok")
                return new Wizard(() => new DoKStaging());
            return new Wizard(() => new NetworkStaging(), () => new NetworkReady());
        }
    }
}
