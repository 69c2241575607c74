using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using CEWizards;
using CEWizards.Controls;
using ThinStateWizard;
using Xunit;

public class NetworkReadyTests
{
    const int WM_PROGRESS_FTPSEND = 1324;
    const int WM_PROGRESS_FTPERR = 1325;

    /// <summary>
    /// Starts the network path and presses Next on NetworkStaging.
    /// </summary>
    static NetworkReady Ready(Wizard wizard)
    {
        // Both files are deleted before Next, because NetworkReady starts the FTP service as it is
        // created; the log must then hold only this run's start line, and no stale port may be
        // read.
        File.Delete("services.log");
        File.Delete("ftp0.hwnd");
        Assert.IsType<NetworkStaging>(Driver.Step(wizard));
        Driver.Find<Button>(wizard, "Next").PerformClick();
        return Assert.IsType<NetworkReady>(Driver.Step(wizard));
    }

    static IntPtr Ftp()
    {
        return (IntPtr)int.Parse(File.ReadAllText("ftp0.hwnd"));
    }

    static TransparentProgressPictureBox Slot(NetworkReady ready, int slot)
    {
        // Client icons are named by slot number, so slot 0 is the icon named "0"; null means no
        // client has taken that slot yet.
        return ready.panel2.Controls.OfType<TransparentProgressPictureBox>().SingleOrDefault(icon => icon.Name == slot.ToString());
    }

    static bool Panel1Behind(NetworkReady ready)
    {
        // Controls later in the collection lie further back in the z-order, so a higher index
        // means panel1 is drawn behind panel2.
        return ready.Controls.GetChildIndex(ready.panel1) > ready.Controls.GetChildIndex(ready.panel2);
    }

    [Fact]
    public void NextOnNetworkStagingShowsNetworkReadyAndStartsFtp()
    {
        using (Wizard wizard = Driver.Start())
        {
            NetworkReady ready = Ready(wizard);
            Assert.Equal(FormBorderStyle.None, wizard.FormBorderStyle);
            Assert.Equal(Screen.PrimaryScreen.Bounds, wizard.Bounds);
            Assert.False(Driver.Find<Button>(wizard, "Next").Visible);
            // The expected address is the first one DNS lists for this host, and both labels must
            // show it.
            string address = Dns.GetHostEntry(Dns.GetHostName()).AddressList[0].ToString();
            Assert.Equal(address, Driver.Find<Label>(ready, "IPLabel").Text);
            Assert.Equal(address, Driver.Find<Label>(ready, "IPAddressSmall").Text);
            Assert.Equal(new[] { "start ftp0:" }, File.ReadAllLines("services.log"));
            Assert.All(ready.panel1.Controls.OfType<PictureBox>(), box => Assert.NotNull(box.Image));
            Assert.True(Ftp().ToInt32() > 0);
        }
    }

    [Fact]
    public void RebootStopsFtp()
    {
        using (Wizard wizard = Driver.Start())
        {
            NetworkReady ready = Ready(wizard);
            Driver.Find<Button>(ready, "Off_button").PerformClick();
            Driver.Pump(() => File.ReadAllLines("services.log").Length == 2);
            Assert.Equal(new[] { "start ftp0:", "stop ftp0:" }, File.ReadAllLines("services.log"));
        }
    }

    [Fact]
    public void ClientIconFillsThenCountsAsDeployed()
    {
        using (Wizard wizard = Driver.Start())
        {
            NetworkReady ready = Ready(wizard);
            // wParam is the client key and lParam its percent; the first message for key 7 takes
            // slot 0 at Current 0 even though it reports 30, and puts panel1 behind.
            Driver.Post(Ftp(), WM_PROGRESS_FTPSEND, 7, 30);
            Driver.Pump(() => Slot(ready, 0) != null);
            TransparentProgressPictureBox icon = Slot(ready, 0);
            Assert.Equal(new Rectangle(500, 192, 95, 216), icon.Bounds);
            Assert.Equal(0, icon.Current);
            Assert.True(Panel1Behind(ready));

            Driver.Post(Ftp(), WM_PROGRESS_FTPSEND, 7, 40);
            Driver.Pump(() => icon.Current == 40);

            Driver.Post(Ftp(), WM_PROGRESS_FTPSEND, 7, 100);
            Driver.Pump(() => ready.DeployCount.Text == "1");
            Assert.False(icon.Visible);
            Assert.False(Panel1Behind(ready));
        }
    }

    [Fact]
    public void AClientTurnedAwayWhileAllSlotsAreBusyDoesNotKeepPanel1Behind()
    {
        using (Wizard wizard = Driver.Start())
        {
            NetworkReady ready = Ready(wizard);
            IntPtr ftp = Ftp();
            // Keys 0 to 99 take slots 0 to 99, so key 100 finds every slot busy and is turned
            // away; once all 100 finish, panel1 must still come back in front.
            for (int key = 0; key < 100; key++)
                Driver.Post(ftp, WM_PROGRESS_FTPSEND, key, 0);
            Driver.Pump(() => Slot(ready, 99) != null);
            Driver.Post(ftp, WM_PROGRESS_FTPSEND, 100, 0);
            Driver.Post(ftp, WM_PROGRESS_FTPSEND, 100, 10);
            for (int key = 0; key < 100; key++)
                Driver.Post(ftp, WM_PROGRESS_FTPSEND, key, 100);
            Driver.Pump(() => ready.DeployCount.Text == "100");
            Assert.False(Panel1Behind(ready));
        }
    }

    [Fact]
    public void FailedClientIsHiddenAndNotCounted()
    {
        using (Wizard wizard = Driver.Start())
        {
            NetworkReady ready = Ready(wizard);
            Driver.Post(Ftp(), WM_PROGRESS_FTPSEND, 8, 0);
            Driver.Post(Ftp(), WM_PROGRESS_FTPERR, 8, 0);
            Driver.Pump(() => Slot(ready, 0) != null && !Slot(ready, 0).Visible);
            Assert.Equal("0", ready.DeployCount.Text);
            Assert.False(Panel1Behind(ready));
        }
    }

    [Fact]
    public void SecondClientTakesSlotOneAndAFreedSlotIsHandedOutAgain()
    {
        using (Wizard wizard = Driver.Start())
        {
            NetworkReady ready = Ready(wizard);
            Driver.Post(Ftp(), WM_PROGRESS_FTPSEND, 1, 0);
            Driver.Post(Ftp(), WM_PROGRESS_FTPSEND, 2, 0);
            Driver.Pump(() => Slot(ready, 1) != null);
            // Slot 1 sits 50 pixels left of slot 0 and is smaller: 85 by 194 against 95 by 216.
            Assert.Equal(new Rectangle(450, 192, 85, 194), Slot(ready, 1).Bounds);

            TransparentProgressPictureBox first = Slot(ready, 0);
            // Key 1 finishes and frees slot 0, and key 3 gets that same icon back, shown again and
            // moved to 60, so panel2 still holds two icons.
            Driver.Post(Ftp(), WM_PROGRESS_FTPSEND, 1, 100);
            Driver.Post(Ftp(), WM_PROGRESS_FTPSEND, 3, 0);
            Driver.Post(Ftp(), WM_PROGRESS_FTPSEND, 3, 60);
            Driver.Pump(() => first.Current == 60);
            Assert.True(first.Visible);
            Assert.Equal(2, ready.panel2.Controls.Count);
            Assert.Equal("1", ready.DeployCount.Text);
        }
    }

    [Fact]
    public void UnitTypeComesFromTheOemString()
    {
        try
        {
            // The OEM string 786R3X gives Bikini, and with the variable cleared the unit type is
            // Andes; finally clears it so other tests see the default.
            Environment.SetEnvironmentVariable("CE_OEM_INFO", "786R3X");
            Assert.Equal(CESysInfo.Units.Bikini, CESysInfo.GetUnitType());
            Environment.SetEnvironmentVariable("CE_OEM_INFO", null);
            Assert.Equal(CESysInfo.Units.Andes, CESysInfo.GetUnitType());
        }
        finally
        {
            Environment.SetEnvironmentVariable("CE_OEM_INFO", null);
        }
    }
}
