/*
 * Collects a file path and a column separator for an import. Browse fills the path from a file
 * dialog. OK closes with DialogResult.OK only when the trimmed path names an existing file. The
 * caller then reads SelectFileName and FormatString.
 */
using System.Windows.Forms;

namespace Torvoza.KingShop
{
    /// <summary>Asks for the file to import and, for a text file, the column separator.</summary>
    public class FormImport : Torvoza.Controls.Form
    {
        private readonly TextBox file = new TextBox { Width = 300 };
        private readonly ComboBox separator = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 80 };
        /// <summary>
        /// Kept parallel to the combo's items, so the shown "Tab" at index 0 returns "\t".
        /// </summary>
        private static readonly string[] Separators = { "\t", ",", ";", "|" };

        public FormImport(string formId, string templateFileName, string title)
        {
            Text = title;
            ClientSize = new System.Drawing.Size(440, 130);
            separator.Items.AddRange(new object[] { "Tab", ",", ";", "|" });
            separator.SelectedIndex = 0;
            Button browse = new Button { Text = "浏览…" };
            browse.Click += (s, e) =>
            {
                using (OpenFileDialog dialog = new OpenFileDialog { Filter = "Excel (*.xls;*.xlsx)|*.xls;*.xlsx|文本 (*.txt;*.csv)|*.txt;*.csv|*.*|*.*" })
                    if (dialog.ShowDialog() == DialogResult.OK) file.Text = dialog.FileName;
            };
            Button ok = new Button { Text = "确定" };
            // A path to a missing file leaves the window open without a message.
            ok.Click += (s, e) => { if (System.IO.File.Exists(SelectFileName)) DialogResult = DialogResult.OK; };
            Button cancel = new Button { Text = "取消", DialogResult = DialogResult.Cancel };
            FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, Padding = new Padding(8) };
            panel.Controls.AddRange(new Control[] { new Label { Text = "文件", AutoSize = true }, file, browse,
                new Label { Text = "文本分隔符", AutoSize = true }, separator, new Label { Text = "模板：" + templateFileName, AutoSize = true }, ok, cancel });
            panel.SetFlowBreak(browse, true);
            // Controls[5] is the template label, so the layout makes three lines: file and browse,
            // then separator and template, then the buttons.
            panel.SetFlowBreak(panel.Controls[5], true);
            Controls.Add(panel);
            // Enter presses OK and Esc cancels.
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public string SelectFileName { get { return file.Text.Trim(); } }
        /// <summary>
        /// Uses the selected index, which is never -1 because index 0 is set on construction and
        /// the list cannot be edited.
        /// </summary>
        public string FormatString { get { return Separators[separator.SelectedIndex]; } }
    }
}
