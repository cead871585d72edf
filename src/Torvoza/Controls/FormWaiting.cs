/*
 * Shows a small fixed window without a control box while the caller works through a known number
 * of steps. The caller sets ProgressBarLength to that count first, then calls SetProgressValue
 * once per step.
 */
using System.Windows.Forms;

namespace Torvoza.Controls
{
    /// <summary>A progress window for long work: one step a call of SetProgressValue.</summary>
    public class FormWaiting : Form
    {
        private readonly ProgressBar progress = new ProgressBar { Dock = DockStyle.Bottom, Step = 1 };

        public FormWaiting()
        {
            Text = "请稍候";
            ClientSize = new System.Drawing.Size(320, 60);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            Controls.Add(new Label { Text = "正在处理，请稍候……", Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleCenter });
            Controls.Add(progress);
        }

        public int ProgressBarLength { get { return progress.Maximum; } set { progress.Maximum = value; } }

        public void SetProgressValue()
        {
            // PerformStep stops at Maximum, so extra calls leave the bar full.
            progress.PerformStep();
            // Repaints at once instead of waiting for the message loop.
            progress.Refresh();
        }
    }
}
