using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Torvoza.Core;
using Torvoza.Eip;
using Torvoza.Kingshop.SalesPromotion;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Torvoza.Kingshop.SalesPromotion.Tests
{
    /// <summary>
    /// Opens the promotion screen as the start does, on a test database of its own that is loaded
    /// anew from db/kingshop.sql, and drives it through its toolbar, grid and dialogs.
    /// </summary>
    internal sealed class Screen : IDisposable
    {
        private const string Server = "Host=127.0.0.1;Port=5432;Username=kingshop;Password=kingshop;Database=";

        public Screen(string user = "admin")
        {
            DbHelper.ConnectionString = Server + "kingshop";
            if (DbHelper.Query("select 1 from pg_database where datname = 'kingshop_test'").Rows.Count == 0)
                DbHelper.Execute("create database kingshop_test");
            DbHelper.ConnectionString = Server + "kingshop_test";
            DbHelper.Execute(File.ReadAllText(Path.Combine(Root, "db", "kingshop.sql")));
            GlobalObject.UserID = user;
            GlobalObject.KingshopVersion = KingshopVersion.Taobao;
            Form = new frmSalesPromotion();
            Form.Show();
            Application.DoEvents();
        }

        public static string Root
        {
            get
            {
                string dir = AppDomain.CurrentDomain.BaseDirectory;
                while (!File.Exists(Path.Combine(dir, "Kingshop.sln"))) dir = Path.GetDirectoryName(dir);
                return dir;
            }
        }

        public frmSalesPromotion Form { get; }
        public DataTable Rules { get { return Get<DataTable>("_DsMain"); } }
        public DataGridView Grid { get { return (DataGridView)Get<Control>("dgSalesPromotion").Controls[0]; } }
        public Button NewItemRow { get { return Find<Button>(Get<Control>("dgSalesPromotion")).Single(); } }

        public T Get<T>(string field)
        {
            return (T)typeof(frmSalesPromotion).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);
        }

        public ToolStripButton Button(string caption)
        {
            return Get<Control>("barDockControlTop").Controls.OfType<ToolStrip>().Single().Items.OfType<ToolStripButton>().Single(b => b.Text == caption);
        }

        /// <summary>Clicks a toolbar button; the texts of the message boxes it shows are returned, each box answered OK.</summary>
        public List<string> Click(string caption, params Action<Form>[] dialogs)
        {
            return Modal(() => Button(caption).PerformClick(), dialogs);
        }

        /// <summary>
        /// Runs the action; each modal window it opens is handed, in turn, to the next of
        /// <paramref name="dialogs"/>, except message boxes, whose texts are collected and closed.
        /// </summary>
        public static List<string> Modal(Action action, params Action<Form> [] dialogs)
        {
            List<string> messages = new List<string>();
            Queue<Action<Form>> handlers = new Queue<Action<Form>>(dialogs);
            Form handled = null;
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                if (top == null || top == handled) return;
                handled = top;
                FieldInfo text = top.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                if (text != null) { messages.Add((string)text.GetValue(top)); top.Close(); }
                else handlers.Dequeue()(top);
            };
            timer.Start();
            try { action(); }
            finally { timer.Dispose(); }
            return messages;
        }

        /// <summary>Types text into a grid cell as a user does and leaves the cell.</summary>
        public void Edit(int row, string field, string text)
        {
            Grid.CurrentCell = Grid.Rows[row].Cells[field];
            Grid.BeginEdit(true);
            Grid.EditingControl.Text = text;
            Grid.NotifyCurrentCellDirty(true);
            Grid.EndEdit();
        }

        /// <summary>Picks an item in the combo of a grid cell.</summary>
        public void Pick(int row, string field, string item)
        {
            Grid.CurrentCell = Grid.Rows[row].Cells[field];
            Grid.BeginEdit(true);
            ((ComboBox)Grid.EditingControl).SelectedItem = item;
        }

        /// <summary>Presses a key in the grid.</summary>
        public List<string> Press(Keys key, params Action<Form>[] dialogs)
        {
            MethodInfo process = typeof(DataGridView).GetMethod("ProcessCmdKey", BindingFlags.NonPublic | BindingFlags.Instance);
            return Modal(() => process.Invoke(Grid, new object[] { new Message(), key }), dialogs);
        }

        public static IEnumerable<T> Find<T>(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(c => Find<T>(c).Prepend(c is T ? (T)(object)c : default(T))).Where(c => c != null);
        }

        /// <summary>Answers a list dialog: types the filter (where it has a box), chooses the row holding the value and clicks 确定.</summary>
        public static Action<Form> Choose(string filter, string value)
        {
            return f =>
            {
                foreach (TextBox box in Find<TextBox>(f)) box.Text = filter;
                DataGridView list = Find<DataGridView>(f).Single();
                list.CurrentCell = list.Rows.Cast<DataGridViewRow>().First(r => r.Cells.Cast<DataGridViewCell>().Any(c => Equals(c.Value, value))).Cells[0];
                Find<Button>(f).Single(b => b.Text == "确定").PerformClick();
            };
        }

        /// <summary>Answers Mono's file dialog with a path.</summary>
        public static Action<Form> FileName(string path)
        {
            return f =>
            {
                Find<ComboBox>(f).ElementAt(1).Text = path;
                Find<Button>(f).Single(b => b.Text == "Save" || b.Text == "Open").PerformClick();
            };
        }

        public void Dispose()
        {
            Form.Dispose();
        }
    }
}
