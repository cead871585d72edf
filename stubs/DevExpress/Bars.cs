// Stand-in for DevExpress.XtraBars (commercial, not served by any registry here): the bar manager
// shows each bar as a tool strip in its dock control, one button per link.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    public enum BarDockStyle { None, Left, Top, Right, Bottom }
    public enum BarLinkUserDefines { None, PaintStyle }
    public enum BarItemPaintStyle { Standard, Caption, CaptionInMenu, CaptionGlyph }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item) { Item = item; }
        public BarItem Item { get; private set; }
    }

    public class BarManager : Component, ISupportInitialize
    {
        public BarManager(IContainer container) { container.Add(this); }
        public List<Bar> Bars { get; } = new List<Bar>();
        public List<BarDockControl> DockControls { get; } = new List<BarDockControl>();
        public List<BarItem> Items { get; } = new List<BarItem>();
        public System.Windows.Forms.Form Form { get; set; }
        public ImageList Images { get; set; }
        public int MaxItemId { get; set; }
        public bool AllowShowToolbarsPopup { get; set; }

        public void BeginInit() { }

        /// <summary>
        /// In this stub, DockCol, DockRow, OptionsBar and AllowShowToolbarsPopup are ignored. Each
        /// bar becomes one ToolStrip in the dock control of the same side, and a bar with no such
        /// dock control is not shown.
        /// </summary>
        public void EndInit()
        {
            foreach (Bar bar in Bars)
            {
                BarDockControl dock = DockControls.Find(d => d.Dock.ToString() == bar.DockStyle.ToString());
                if (dock == null) continue;
                ToolStrip strip = new ToolStrip { Dock = DockStyle.Fill, ImageList = Images, Text = bar.Text, GripStyle = ToolStripGripStyle.Hidden };
                foreach (LinkPersistInfo link in bar.LinksPersistInfo)
                {
                    if (link.BeginGroup && strip.Items.Count > 0) strip.Items.Add(new ToolStripSeparator());
                    strip.Items.Add(link.Item.CreateButton());
                }
                dock.Controls.Add(strip);
            }
        }
    }

    public class Bar
    {
        public string BarName { get; set; }
        public int DockCol { get; set; }
        public int DockRow { get; set; }
        public BarDockStyle DockStyle { get; set; }
        public string Text { get; set; }
        public List<LinkPersistInfo> LinksPersistInfo { get; } = new List<LinkPersistInfo>();
        public BarOptions OptionsBar { get; } = new BarOptions();
    }

    public class BarOptions
    {
        public bool AllowQuickCustomization { get; set; }
        public bool DrawDragBorder { get; set; }
    }

    public class BarDockControl : Panel { }

    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarLinkUserDefines userDefine, BarItem item) { Item = item; }

        /// <summary>
        /// This stub keeps only the item and BeginGroup. Caption, visibility, width, glyph and
        /// paint style are dropped, whereas DevExpress applies them to the link.
        /// </summary>
        public LinkPersistInfo(BarLinkUserDefines userDefine, BarItem item, string caption, bool beginGroup, bool visible, bool mostRecentlyUsed, int width, object glyph, BarItemPaintStyle paintStyle)
            : this(userDefine, item) { BeginGroup = beginGroup; }

        public BarItem Item { get; private set; }
        public bool BeginGroup { get; private set; }
    }

    public class BarItem
    {
        private readonly List<ToolStripButton> buttons = new List<ToolStripButton>();
        private bool enabled = true;

        public string Caption { get; set; }
        public int Id { get; set; }
        public int ImageIndex { get; set; }
        public string Name { get; set; }
        public event ItemClickEventHandler ItemClick;

        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; buttons.ForEach(b => b.Enabled = value); }
        }

        internal ToolStripButton CreateButton()
        {
            ToolStripButton button = new ToolStripButton(Caption) { ImageIndex = ImageIndex, Name = Name, Enabled = enabled, TextImageRelation = TextImageRelation.ImageBeforeText };
            button.Click += (s, e) => ItemClick?.Invoke(this, new ItemClickEventArgs(this));
            buttons.Add(button);
            return button;
        }
    }

    public class BarButtonItem : BarItem { }
}
