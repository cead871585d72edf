using System;
using System.Windows.Forms;

namespace Torvoza.Controls
{
    /// <summary>The base of Kingshop's windows.</summary>
    public class Form : System.Windows.Forms.Form
    {
        public Form()
        {
            StartPosition = FormStartPosition.CenterScreen;
        }

        /// <summary>
        /// Fills the window with a read-only list over an OK/Cancel bar (Close only when
        /// <paramref name="accept"/> is null); OK closes the window when accept agrees.
        /// </summary>
        protected DataGridView AddList(Func<bool> accept)
        {
            DataGridView list = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false };
            FlowLayoutPanel bar = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
            Button cancel = new Button { Text = accept == null ? "关闭" : "取消", DialogResult = DialogResult.Cancel };
            bar.Controls.Add(cancel);
            CancelButton = cancel;
            if (accept != null)
            {
                Button ok = new Button { Text = "确定" };
                ok.Click += (s, e) => { if (accept()) DialogResult = DialogResult.OK; };
                list.CellDoubleClick += (s, e) => ok.PerformClick();
                bar.Controls.Add(ok);
            }
            Controls.Add(list);
            Controls.Add(bar);
            return list;
        }
    }
}
