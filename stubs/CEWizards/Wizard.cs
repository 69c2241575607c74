// Stands in for the maker's wizard library: a form showing one step at a time, beside a side logo
// area and above a bottom panel with the Next button.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CEWizards
{
    public class Wizard : Form
    {
        private readonly Func<BaseStep>[] steps;
        private readonly Panel sideLogo = new Panel { Dock = DockStyle.Left, Width = 160, BackColor = Color.SteelBlue };
        private readonly Panel bottomPanel = new Panel { Dock = DockStyle.Bottom, Height = 48 };
        private readonly Button next = new Button { Name = "Next", Text = "Next >", Width = 96, Dock = DockStyle.Right };
        private BaseStep current;
        private int index;

        /// <summary>
        /// Each step is created only when the wizard reaches it.
        /// </summary>
        public Wizard(params Func<BaseStep>[] steps)
        {
            this.steps = steps;
            ClientSize = new Size(640, 480);
            next.Click += Next_Click;
            bottomPanel.Controls.Add(next);
            // Docking runs from the back of the z-order to the front, so the step, brought to the
            // front, fills what the bottom panel and the side logo leave.
            Controls.Add(bottomPanel);
            Controls.Add(sideLogo);
            ShowStep(0);
        }

        private void ShowStep(int i)
        {
            BaseStep step = steps[i]();
            step.Wizard = this;
            step.Dock = DockStyle.Fill;
            if (current != null)
            {
                Controls.Remove(current);
                current.Dispose();
            }
            index = i;
            current = step;
            sideLogo.Visible = step.SideLogoVisible;
            bottomPanel.Visible = step.BottomPanelVisible;
            next.Visible = step.VisibleButtons == VB.NEXT;
            FormBorderStyle = step.WizardBorder;
            // With no window manager, as under Xvfb, a maximized form is sized to the screen here.
            if (step.WizardWindowState == FormWindowState.Maximized)
                Bounds = Screen.PrimaryScreen.Bounds;
            WindowState = step.WizardWindowState;
            Controls.Add(step);
            step.BringToFront();
        }

        private void Next_Click(object sender, EventArgs e)
        {
            current.OnNext();
            if (index + 1 < steps.Length)
                ShowStep(index + 1);
        }
    }
}
