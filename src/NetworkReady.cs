/*
 * Shows a full-screen step that serves thin-client images over FTP and draws a filling icon for
 * each client currently downloading. The constructor loads the step images, precomputes a
 * shrinking row of icon positions and sizes, and shows the host's address. It then starts the FTP
 * service and creates FTPNotificationHandler, which calls AddNewTarget and RemoveTarget as
 * transfers start, progress and end. Icons live in fixed slots of TargetArray and are hidden
 * rather than discarded, so a freed slot is reused by the next client. The Reboot button stops the
 * FTP service and reboots.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using CEWizards;
using CEWizards.Controls;
using Microsoft.WindowsCE.Forms;
using System.Net;

namespace ThinStateWizard
{
    public class NetworkReady : CEWizards.BaseStep
    {
        /// <summary>
        /// Slot count; a client arriving when all slots hold visible icons gets no icon.
        /// </summary>
        const int MAX_CLIENTS = 100;
        private FTPNotificationHandler FTPCatcher;
        private Point[] TargetLocations;
        private Size[] TargetSizes;
        /// <summary>
        /// Null until a slot is first handed out; after that the icon stays here and is only shown
        /// or hidden.
        /// </summary>
        private TransparentProgressPictureBox[] TargetArray;
        private IContainer components;
        private CEWizards.Controls.TransparentProgressPictureBox TargetFill1;
        private Label label1;
        private Label label2;
        private Label label7;
        private Label IPAddressSmall;
        private Label label6;
        private Label label5;
        private Label label4;
        private Label label3;
        private PictureBox Step1;
        private PictureBox Step4;
        private PictureBox Step3;
        private PictureBox Step2;
        private PictureBox pictureBox5;
        private Label label8;
        private Label IPLabel;
        private Label label10;
        public Label DeployCount;
        private PictureBox pictureBox6;
        private Button Off_button;
        private Label label12;
        public Panel panel2;
        public Panel panel1;
        private PictureBox Step5;
        private Label label9;
        /// <summary>
        /// Read through KernelIoControl when the field initializer runs, before the constructor
        /// body, and used to pick the Bikini or Andes pictures.
        /// </summary>
        CESysInfo.Units Unit = CESysInfo.GetUnitType();

        public NetworkReady()
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();

            System.ComponentModel.ComponentResourceManager res = new System.ComponentModel.ComponentResourceManager(typeof(global::ThinStateWizard.Properties.Resources));

            // Visibility cues
            this.VisibleButtons = VB.NONE;
            this.SideLogoVisible = false;
            this.BottomPanelVisible = false;
            this.WizardBorder = FormBorderStyle.None;
            this.WizardWindowState = FormWindowState.Maximized;

            // TargetFill1 Init
            TargetFill1.EmptyPicture = (Image)res.GetObject("BikiniEmpty");
            // Only the full picture follows the unit type; the empty picture set just above is the
            // Bikini one for both units.
            if (this.Unit == CESysInfo.Units.Bikini)
            {
                TargetFill1.FullPicture = (Image)res.GetObject("BikiniFull");

            }
            else
            {
                TargetFill1.FullPicture = (Image)res.GetObject("AndesFull");
            }
            // Shows the sample icon completely full.
            TargetFill1.Current = TargetFill1.Max;

            // Assign Images
            Step1.Image = (Image)res.GetObject("step1");
            Step2.Image = (Image)res.GetObject("step2");
            Step3.Image = (Image)res.GetObject("step3");
            Step4.Image = (Image)res.GetObject("step4");
            Step5.Image = (Image)res.GetObject("step5");

            // One icon per slot, created when the slot is first handed out.
            TargetArray = new TransparentProgressPictureBox[MAX_CLIENTS];

            // Creates dynamic array of locations, so we can put picture in a new spot at initialization.
            TargetLocations = new Point[MAX_CLIENTS];
            TargetSizes = new Size[MAX_CLIENTS];
            for (int i = 0; i < MAX_CLIENTS; i++)
            {
                TargetLocations[i] = GetLocation(i);
                // Widths and heights shrink by a tenth per slot, like the x-coordinate; for
                // example slot 1 is 85x194 and slot 2 is 76x174.
                TargetSizes[i] = new Size(CalcX(i, 95, 10), CalcX(i, 216, 10));
            }

            // Get IP Address
            IPAddressSmall.Text = IPLabel.Text = Dns.GetHostEntry(Dns.GetHostName()).AddressList[0].ToString();

            // Create the FTP Watcher
            Process p = new Process();
            // The FTP service is started and awaited before the notification window is created and
            // its handle registered.
            p.StartInfo.FileName = "services.exe";
            p.StartInfo.Arguments = "start ftp0:";
            p.Start();
            p.WaitForExit();
            p.Close();
            FTPCatcher = new FTPNotificationHandler(this);
        }

        /// <summary>
        /// Calculates the x-coordinate if we go visiting every "d" positions
        /// starting at S.
        /// </summary>
        private int CalcX(int position, int s, int d)
        {
            // Applies integer scaling by (d-1)/d once per position, multiplying before dividing;
            // with s=500 and d=10, positions 0 to 3 give 500, 450, 405 and 364. A d of zero
            // returns s unchanged.
            if ((position == 0) ||
                (d == 0))
                return s;
            return (CalcX(position - 1, s, d) * (d - 1) / d);
        }

        /// <summary>
        /// Calculate the location of the next picture based on position
        /// </summary>
        private Point GetLocation(int position)
        {
            // All icons share one baseline row; only x varies, moving left as the slot number
            // rises.
            int myY = 192;
            int myX = CalcX(position, 500, 10);
            return new Point(myX, myY);
        }

        private int FindFirstOpenSlot()
        {
            int Position;
            // Returns the first slot that is empty or holds a hidden icon, or MAX_CLIENTS when
            // every slot shows an icon.
            for (Position = 0; Position < MAX_CLIENTS; Position++)
            {
                if ((TargetArray[Position] == null) ||
                                    (!TargetArray[Position].Visible))
                {
                    break;
                }
            }
            return Position;
        }

        public TransparentProgressPictureBox AddNewTarget()
        {
            TransparentProgressPictureBox myPic = null;
            int Position = FindFirstOpenSlot();
            // Null tells FTPNotificationHandler not to track the client.
            if (Position >= MAX_CLIENTS)
                return null;

            // A null slot is new; otherwise a hidden icon from a finished client is reused, with
            // its Current already reset to 0 by RemoveTarget.
            if (TargetArray[Position] == null)
            {
                System.ComponentModel.ComponentResourceManager res = new System.ComponentModel.ComponentResourceManager(typeof(global::ThinStateWizard.Properties.Resources));
                this.SuspendLayout();
                TransparentProgressPictureBox pic = new TransparentProgressPictureBox();
                pic.EmptyPicture = null;
                pic.FullPicture = null;
                pic.Location = TargetLocations[Position];
                pic.Name = Position.ToString();
                // Slots are handed out lowest first, so every slot below a null one already holds
                // an icon. Each new icon is therefore chained to its lower neighbour as the one
                // behind it, and RemoveTarget uses these links to repaint overlapping icons.
                if (Position > 0)
                {
                    TransparentProgressPictureBox preControl = TargetArray[Position - 1];
                    if (preControl != null)
                    {
                        preControl.PeerBehind = pic;
                        pic.PeerInFront = preControl;
                    }
                }
                pic.Size = TargetSizes[Position];
                pic.TabIndex = Position;
                if (Unit == CESysInfo.Units.Bikini)
                {
                    pic.EmptyPicture = (Image)res.GetObject("BikiniEmpty");
                    pic.FullPicture = (Image)res.GetObject("BikiniFull");
                }
                else
                {
                    pic.EmptyPicture = (Image)res.GetObject("AndesEmpty");
                    pic.FullPicture = (Image)res.GetObject("AndesFull");
                }
                this.panel2.Controls.Add(pic);
                TargetArray[Position] = pic;

                // Bringing slots to the front from this one down to 0 leaves slot 0 on top, so the
                // larger, lower-numbered icons overlap the smaller ones placed to their left.
                int i = Position;
                while (i >= 0)
                {
                    TargetArray[i].BringToFront();
                    i--;
                }

                this.ResumeLayout();
                myPic = pic;
            }
            else
            {
                TargetArray[Position].Visible = true;
                myPic = TargetArray[Position];
            }
            return myPic;
        }

        public void RemoveTarget(TransparentProgressPictureBox control)
        {
            // Hides rather than disposes, so FindFirstOpenSlot can hand this slot out again.
            control.Current = 0;
            control.Visible = false;

            // Only have to make the front one do a repaint. THe minute it becomes transparent
            // it will cause the back to repaint.
            if (control.PeerBehind != null)
            {
                if (control.PeerBehind.Visible)
                    control.PeerBehind.Refresh();
            }
            control.Refresh();
            if (control.PeerInFront != null)
            {
                if (control.PeerInFront.Visible)
                    control.PeerInFront.Refresh();
            }
        }

        private void OnError()
        {
            Wizard.Close();
        }

        protected override void OnNext()
        {
        }

        protected override void OnBack()
        {
        }

        private void Off_button_Click(object sender, EventArgs e)
        {
            // The stop command is started but not awaited before HpReboot is called.
            Process P = new Process();
            P.StartInfo.FileName = "services.exe";
            P.StartInfo.Arguments = "stop ftp0:";
            P.Start();
            HpReboot();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NetworkReady));
            this.label1 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label12 = new System.Windows.Forms.Label();
            this.pictureBox6 = new System.Windows.Forms.PictureBox();
            this.label4 = new System.Windows.Forms.Label();
            this.pictureBox5 = new System.Windows.Forms.PictureBox();
            this.Step4 = new System.Windows.Forms.PictureBox();
            this.Step3 = new System.Windows.Forms.PictureBox();
            this.Step2 = new System.Windows.Forms.PictureBox();
            this.Step1 = new System.Windows.Forms.PictureBox();
            this.label7 = new System.Windows.Forms.Label();
            this.IPAddressSmall = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.IPLabel = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.DeployCount = new System.Windows.Forms.Label();
            this.Off_button = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.TargetFill1 = new CEWizards.Controls.TransparentProgressPictureBox();
            this.Step5 = new System.Windows.Forms.PictureBox();
            this.label9 = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.label1.Location = new System.Drawing.Point(34, 283);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(95, 27);
            this.label1.Text = "Ready";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.label9);
            this.panel1.Controls.Add(this.Step5);
            this.panel1.Controls.Add(this.label12);
            this.panel1.Controls.Add(this.pictureBox6);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.pictureBox5);
            this.panel1.Controls.Add(this.Step4);
            this.panel1.Controls.Add(this.Step3);
            this.panel1.Controls.Add(this.Step2);
            this.panel1.Controls.Add(this.Step1);
            this.panel1.Controls.Add(this.label7);
            this.panel1.Controls.Add(this.IPAddressSmall);
            this.panel1.Controls.Add(this.label6);
            this.panel1.Controls.Add(this.label5);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Location = new System.Drawing.Point(221, 124);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(576, 410);
            // 
            // label12
            // 
            this.label12.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.label12.Location = new System.Drawing.Point(286, 138);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(100, 27);
            this.label12.Text = "thin client";
            // 
            // pictureBox6
            // 
            this.pictureBox6.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox6.Image")));
            this.pictureBox6.Location = new System.Drawing.Point(329, 245);
            this.pictureBox6.Name = "pictureBox6";
            this.pictureBox6.Size = new System.Drawing.Size(152, 111);
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.label4.Location = new System.Drawing.Point(62, 186);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(274, 34);
            this.label4.Text = "Control Panel > System Update";
            // 
            // pictureBox5
            // 
            this.pictureBox5.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox5.Image")));
            this.pictureBox5.Location = new System.Drawing.Point(329, 186);
            this.pictureBox5.Name = "pictureBox5";
            this.pictureBox5.Size = new System.Drawing.Size(105, 53);
            this.pictureBox5.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // Step4
            // 
            this.Step4.Location = new System.Drawing.Point(11, 303);
            this.Step4.Name = "Step4";
            this.Step4.Size = new System.Drawing.Size(34, 34);
            this.Step4.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // Step3
            // 
            this.Step3.Location = new System.Drawing.Point(11, 263);
            this.Step3.Name = "Step3";
            this.Step3.Size = new System.Drawing.Size(34, 34);
            this.Step3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // Step2
            // 
            this.Step2.Location = new System.Drawing.Point(11, 222);
            this.Step2.Name = "Step2";
            this.Step2.Size = new System.Drawing.Size(34, 34);
            this.Step2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // Step1
            // 
            this.Step1.Location = new System.Drawing.Point(11, 181);
            this.Step1.Name = "Step1";
            this.Step1.Size = new System.Drawing.Size(34, 34);
            this.Step1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // label7
            // 
            this.label7.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.label7.Location = new System.Drawing.Point(62, 349);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(294, 34);
            this.label7.Text = "Click Connect";
            // 
            // IPAddressSmall
            // 
            this.IPAddressSmall.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.IPAddressSmall.Location = new System.Drawing.Point(182, 268);
            this.IPAddressSmall.Name = "IPAddressSmall";
            this.IPAddressSmall.Size = new System.Drawing.Size(149, 34);
            this.IPAddressSmall.Text = "192.168.1.1";
            // 
            // label6
            // 
            this.label6.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.label6.Location = new System.Drawing.Point(63, 268);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(122, 34);
            this.label6.Text = "Enter Host IP ";
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.label5.Location = new System.Drawing.Point(63, 227);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(294, 34);
            this.label5.Text = "Select Protocol FTP";
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Underline);
            this.label3.Location = new System.Drawing.Point(229, 138);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(60, 27);
            this.label3.Text = "target";
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.label2.Location = new System.Drawing.Point(11, 138);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(219, 27);
            this.label2.Text = "Perform these actions on";
            // 
            // label8
            // 
            this.label8.Font = new System.Drawing.Font("Tahoma", 26F, System.Drawing.FontStyle.Regular);
            this.label8.Location = new System.Drawing.Point(34, 18);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(145, 48);
            this.label8.Text = "Host IP:";
            // 
            // IPLabel
            // 
            this.IPLabel.Font = new System.Drawing.Font("Tahoma", 48F, System.Drawing.FontStyle.Regular);
            this.IPLabel.Location = new System.Drawing.Point(171, 9);
            this.IPLabel.Name = "IPLabel";
            this.IPLabel.Size = new System.Drawing.Size(593, 71);
            this.IPLabel.Text = "192.168.1.1";
            // 
            // label10
            // 
            this.label10.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.label10.Location = new System.Drawing.Point(34, 570);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(271, 27);
            this.label10.Text = "Thin Clients Deployed So Far =";
            // 
            // DeployCount
            // 
            this.DeployCount.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.DeployCount.Location = new System.Drawing.Point(302, 570);
            this.DeployCount.Name = "DeployCount";
            this.DeployCount.Size = new System.Drawing.Size(100, 27);
            this.DeployCount.Text = "0";
            // 
            // Off_button
            // 
            this.Off_button.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.Off_button.Location = new System.Drawing.Point(674, 550);
            this.Off_button.Name = "Off_button";
            this.Off_button.Size = new System.Drawing.Size(107, 37);
            this.Off_button.TabIndex = 8;
            this.Off_button.Text = "Reboot";
            this.Off_button.Click += new System.EventHandler(this.Off_button_Click);
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.White;
            this.panel2.Location = new System.Drawing.Point(186, 127);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(614, 407);
            // 
            // TargetFill1
            // 
            this.TargetFill1.Location = new System.Drawing.Point(34, 318);
            this.TargetFill1.Max = 100;
            this.TargetFill1.Min = 0;
            this.TargetFill1.Name = "TargetFill1";
            this.TargetFill1.Size = new System.Drawing.Size(95, 216);
            // 
            // Step5
            // 
            this.Step5.Location = new System.Drawing.Point(11, 343);
            this.Step5.Name = "Step5";
            this.Step5.Size = new System.Drawing.Size(34, 34);
            this.Step5.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // label9
            // 
            this.label9.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.label9.Location = new System.Drawing.Point(63, 308);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(178, 34);
            this.label9.Text = "Enter Path \"\\\"";
            // 
            // NetworkReady
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.Off_button);
            this.Controls.Add(this.DeployCount);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.IPLabel);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.TargetFill1);
            this.Name = "NetworkReady";
            this.Size = new System.Drawing.Size(800, 600);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
