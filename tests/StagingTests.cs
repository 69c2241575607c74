/*
 * Posts progress messages to each staging step's message window port and pumps the UI thread until
 * the label or pictures show the expected value. Values the step must ignore are checked by
 * pumping for half a second and seeing that nothing changed.
 */
using System.Windows.Forms;
using CEWizards;
using ThinStateWizard;
using Xunit;

public class StagingTests
{
    const int WM_UPDATE_PROGRESSBAR = 0x464;

    [Fact]
    public void NetworkStagingShowsProgressAndIgnoresOutOfRange()
    {
        using (Wizard wizard = Driver.Start())
        {
            NetworkStaging staging = Assert.IsType<NetworkStaging>(Driver.Step(wizard));
            Driver.Post(staging.MsgWindow.Hwnd, WM_UPDATE_PROGRESSBAR, 42);
            Driver.Pump(() => staging.PercentCounter.Text == "42%");
            Assert.Equal(42, staging.ProgressBar.Current);

            // Both 101 and -1 fall outside 0 to 100, so the counter and picture must stay at 42.
            Driver.Post(staging.MsgWindow.Hwnd, WM_UPDATE_PROGRESSBAR, 101);
            Driver.Post(staging.MsgWindow.Hwnd, WM_UPDATE_PROGRESSBAR, -1);
            Driver.Pump(500);
            Assert.Equal("42%", staging.PercentCounter.Text);
            Assert.Equal(42, staging.ProgressBar.Current);
        }
    }

    [Fact]
    public void DoKStagingFlashesThenCapturesAfterNext()
    {
        using (Wizard wizard = Driver.Start("dok"))
        {
            DoKStaging staging = Assert.IsType<DoKStaging>(Driver.Step(wizard));
            Assert.Equal("0%", staging.PercentDone.Text);

            Driver.Post(staging.MsgWindow.Hwnd, WM_UPDATE_PROGRESSBAR, 50);
            Driver.Pump(() => staging.PercentDone.Text == "5%");
            Assert.Equal(50, staging.DoKProgress.Current);
            // In the flash stage only DoKProgress moves; TCProgress keeps its designer value of
            // 100.
            Assert.Equal(100, staging.TCProgress.Current);

            Driver.Post(staging.MsgWindow.Hwnd, WM_UPDATE_PROGRESSBAR, 150);
            Driver.Pump(500);
            Assert.Equal("5%", staging.PercentDone.Text);
            Assert.Equal(50, staging.DoKProgress.Current);

            // Next only runs OnNext, and the same step stays; a value of 20 in the capture stage
            // then moves both pictures and the label.
            Driver.Find<Button>(wizard, "Next").PerformClick();
            Assert.Same(staging, Driver.Step(wizard));
            Driver.Post(staging.MsgWindow.Hwnd, WM_UPDATE_PROGRESSBAR, 20);
            Driver.Pump(() => staging.PercentDone.Text == "28%");
            Assert.Equal(80, staging.TCProgress.Current);
            Assert.Equal(20, staging.DoKProgress.Current);
        }
    }
}
