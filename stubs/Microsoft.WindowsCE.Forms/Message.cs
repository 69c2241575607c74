// Stand-in for the Compact Framework's Microsoft.WindowsCE.Forms.Message: a window message.
using System;

namespace Microsoft.WindowsCE.Forms
{
    public struct Message
    {
        public int Msg;
        public IntPtr HWnd;
        public IntPtr WParam;
        public IntPtr LParam;
    }
}
