/*
 * Turns FTP transfer notifications into one progress icon per client on a NetworkReady step. The
 * constructor hands its window handle to TSUtils.dll, and notifications then arrive as
 * WM_PROGRESS_FTPSEND, with a client key in WParam and a percentage in LParam, or as
 * WM_PROGRESS_FTPERR with the key alone. ClientList maps each key to the icon that
 * NetworkReady.AddNewTarget supplied. A transfer that reaches 100 or fails hides its icon through
 * RemoveTarget and drops the key, and the step's instruction panel comes back to the front once no
 * client is active.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Microsoft.WindowsCE.Forms;
using CEWizards.Controls;
using System.Windows.Forms;

namespace ThinStateWizard
{
    public class FTPNotificationHandler : MessageWindow
    {
        [DllImport("TSUtils.dll", EntryPoint = "SetFtpWindowHandle")]
        private static extern bool SetFtpWindowHandle(Int32 WndID);

        public const int WM_PROGRESS_FTPSEND = 1324;
        public const int WM_PROGRESS_FTPERR = 1325;

        /// <summary>
        /// Only keys that got an icon are held here; a key that arrives while every slot is busy is
        /// tried again on its next message.
        /// </summary>
        Dictionary<int, TransparentProgressPictureBox> ClientList = new Dictionary<int, TransparentProgressPictureBox>();

        private NetworkReady parent;
        /// <summary>
        /// Completed transfers, shown in DeployCount; errors do not raise it.
        /// </summary>
        private int count;
        /// <summary>
        /// Clients currently holding an icon; panel1 is sent back when this leaves zero and brought
        /// forward when it returns to zero.
        /// </summary>
        private int numCons;

        public FTPNotificationHandler(NetworkReady p)
        {
            parent = p;
            SetFtpWindowHandle(Hwnd.ToInt32());
        }
        protected override void WndProc(ref Microsoft.WindowsCE.Forms.Message m)
        {
            switch (m.Msg)
            {
                case WM_PROGRESS_FTPSEND:
                    int key = ((int)m.WParam);
                    int value = ((int)m.LParam);
                    if (ClientList.ContainsKey(key))
                    {
                        if (value < 100)
                        {
                            ClientList[key].Current = value;
                        }
                        else
                        {
                            if (parent.panel2.Controls.Contains(ClientList[key]))
                            {
                                parent.RemoveTarget(ClientList[key]);
                            }
                            parent.DeployCount.Text = "" + ++count;
                            if (--numCons == 0)
                            {
                                parent.panel1.BringToFront();
                            }
                            ClientList.Remove(key);
                        }
                    }
                    else
                    {
                        // The first message for a new key only allocates its icon; the percentage
                        // it carries is not applied until the next message.
                        var picture = parent.AddNewTarget();
                        if (picture != null)
                        {
                            ClientList.Add(key, picture);
                        }
                        // The first active client hides the setup steps behind the icons. A client
                        // turned away because every slot is busy is not counted.
                        if (picture != null && numCons++ == 0)
                        {
                            parent.panel1.SendToBack();
                        }

                    }
                    break;

                case WM_PROGRESS_FTPERR:
                    int key1 = ((int)m.WParam);
                    if (ClientList.ContainsKey(key1))
                    {
                        if (parent.panel2.Controls.Contains(ClientList[key1]))
                        {
                            parent.RemoveTarget(ClientList[key1]);
                        }
                        if (--numCons == 0)
                        {
                            parent.panel1.BringToFront();
                        }
                        ClientList.Remove(key1);
                    }
                    break;

                default:
                    break;
            }
            base.WndProc(ref m);
        }
    }
}
