// Stand-in for the Compact Framework's Microsoft.WindowsCE.Forms.MessageWindow, a hidden window.
// Loopback UDP stands for Windows CE's message queue: Hwnd is the 127.0.0.1 UDP port the window
// listens on, and a datagram of ASCII "msg wparam lparam" (decimal) reaches WndProc on the thread
// that created the window.
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace Microsoft.WindowsCE.Forms
{
    public class MessageWindow
    {
        private readonly UdpClient socket = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
        // A hidden control of the creating thread, whose BeginInvoke hands each message over.
        private readonly Control owner = new Control { Visible = false };

        public MessageWindow()
        {
            Hwnd = (IntPtr)((IPEndPoint)socket.Client.LocalEndPoint).Port;
            GC.KeepAlive(owner.Handle); // creates the hidden control's handle here
            Console.WriteLine(GetType().Name + " hwnd " + Hwnd);
            new Thread(Receive) { IsBackground = true }.Start();
        }

        public IntPtr Hwnd { get; private set; }

        protected virtual void WndProc(ref Message m)
        {
        }

        private void Receive()
        {
            IPEndPoint from = null;
            while (true)
            {
                string[] fields = Encoding.ASCII.GetString(socket.Receive(ref from)).Split(' ');
                int msg, wParam, lParam;
                if (fields.Length != 3 || !int.TryParse(fields[0], out msg) ||
                    !int.TryParse(fields[1], out wParam) || !int.TryParse(fields[2], out lParam))
                    continue;
                Message m = new Message { Msg = msg, HWnd = Hwnd, WParam = (IntPtr)wParam, LParam = (IntPtr)lParam };
                owner.BeginInvoke((MethodInvoker)delegate { WndProc(ref m); });
            }
        }
    }
}
