using System;
using System.Diagnostics;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using CEWizards;
using ThinStateWizard;
using Xunit;

/// <summary>
/// Drives the wizard as Program builds it, and plays the FTP server and the imaging engine by
/// posting window messages to a MessageWindow's port.
/// </summary>
static class Driver
{
    public static Wizard Start(params string[] args)
    {
        Wizard wizard = Program.CreateWizard(args);
        wizard.Show();
        return wizard;
    }

    public static BaseStep Step(Wizard wizard)
    {
        return wizard.Controls.OfType<BaseStep>().Single();
    }

    public static T Find<T>(Control root, string name) where T : Control
    {
        return (T)root.Controls.Find(name, true).Single();
    }

    public static void Post(IntPtr hwnd, int msg, int wParam, int lParam = 0)
    {
        using (UdpClient client = new UdpClient())
        {
            byte[] datagram = Encoding.ASCII.GetBytes(msg + " " + wParam + " " + lParam);
            client.Send(datagram, datagram.Length, "127.0.0.1", hwnd.ToInt32());
        }
    }

    /// <summary>
    /// Runs the window messages of this thread until done holds, for ten seconds at most.
    /// </summary>
    public static void Pump(Func<bool> done)
    {
        Stopwatch watch = Stopwatch.StartNew();
        while (!done() && watch.Elapsed < TimeSpan.FromSeconds(10))
        {
            Application.DoEvents();
            Thread.Sleep(10);
        }
        Assert.True(done());
    }

    /// <summary>
    /// Runs the window messages for a while, for a message that should change nothing.
    /// </summary>
    public static void Pump(int milliseconds)
    {
        Stopwatch watch = Stopwatch.StartNew();
        Pump(() => watch.ElapsedMilliseconds >= milliseconds);
    }
}
