// Stand-in for DevExpress.XtraEditors and DevExpress.Utils (commercial, not served by any registry
// here): the editors the promotion screen uses, built on the System.Windows.Forms controls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.Utils
{
    public enum DefaultBoolean { Default, True, False }

    public class FormatInfo
    {
        public string FormatString { get; set; } = "";

        internal object Format(object value)
        {
            IFormattable formattable = value as IFormattable;
            return formattable == null || FormatString == "" ? value : formattable.ToString(FormatString, null);
        }
    }

    public class AppearanceOptions
    {
        public bool UseBackColor { get; set; }
    }

    public class AppearanceObject
    {
        public Color BackColor { get; set; }
        public AppearanceOptions Options { get; } = new AppearanceOptions();

        internal void ApplyTo(Control control)
        {
            if (Options.UseBackColor) control.BackColor = BackColor;
        }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum ButtonPredefines { Combo, Ellipsis }
    public enum TextEditStyles { Standard, DisableTextEditor }

    public class EditorButton
    {
        public EditorButton(ButtonPredefines kind) { Kind = kind; }
        public ButtonPredefines Kind { get; private set; }
    }

    public class LookUpColumnInfo
    {
        public string Caption { get; set; }
        public string FieldName { get; set; }
    }

    public class RadioGroupItem
    {
        public RadioGroupItem(object value, string description) { Value = value; Description = description; }
        public object Value { get; private set; }
        public string Description { get; private set; }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItem : Component, ISupportInitialize
    {
        private TextEditStyles textEditStyle;
        internal Action Changed;

        public List<EditorButton> Buttons { get; } = new List<EditorButton>();
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        /// <summary>
        /// This stub stores the mask but no editor applies it, unlike DevExpress, which restricts
        /// input to the mask.
        /// </summary>
        public string EditMask { get; set; }

        public TextEditStyles TextEditStyle
        {
            get { return textEditStyle; }
            set { textEditStyle = value; Changed?.Invoke(); }
        }

        public void BeginInit() { }
        public void EndInit() { Changed?.Invoke(); }
    }

    public class RepositoryItemComboBox : RepositoryItem
    {
        public IList Items { get; internal set; } = new ArrayList();
        public event EventHandler SelectedIndexChanged;
        internal void RaiseSelectedIndexChanged(object editor) { SelectedIndexChanged?.Invoke(editor, EventArgs.Empty); }
    }

    public class RepositoryItemLookUpEdit : RepositoryItem
    {
        public List<LookUpColumnInfo> Columns { get; } = new List<LookUpColumnInfo>();
        public object DataSource { get; set; }
        public string DisplayMember { get; set; }
        public string ValueMember { get; set; }
        public bool ShowHeader { get; set; }
        public string NullText { get; set; }
    }

    public class RepositoryItemDateEdit : RepositoryItem
    {
        public RepositoryItem CalendarTimeProperties { get; } = new RepositoryItem();
    }

    public class RepositoryItemRadioGroup : RepositoryItem
    {
        public List<RadioGroupItem> Items { get; } = new List<RadioGroupItem>();
    }
}

namespace DevExpress.XtraEditors
{
    public class GroupControl : GroupBox, ISupportInitialize
    {
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public void BeginInit() { }
        /// <summary>
        /// In this stub the appearance is copied only once, here, so later changes to Appearance
        /// are not shown, unlike DevExpress.
        /// </summary>
        public void EndInit() { Appearance.ApplyTo(this); }
    }

    public class LabelControl : Label
    {
        public LabelControl() { AutoSize = true; }
    }

    public class TextEdit : TextBox
    {
        public RepositoryItem Properties { get; } = new RepositoryItem();
        public object MenuManager { get; set; }
    }

    public class ComboBoxEdit : ComboBox
    {
        public ComboBoxEdit()
        {
            Properties.Items = Items;
            Properties.Changed = () => DropDownStyle = Properties.TextEditStyle == TextEditStyles.DisableTextEditor ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
        }

        public RepositoryItemComboBox Properties { get; } = new RepositoryItemComboBox();
        public object MenuManager { get; set; }
        public object EditValue { get { return SelectedItem ?? Text; } set { SelectedItem = value; } }
        public new string SelectedText { get { return Text; } set { SelectedItem = value; } }
    }

    /// <summary>A date box: empty until a date is typed; shown in DisplayFormat once entered.</summary>
    public class DateEdit : TextBox
    {
        public RepositoryItemDateEdit Properties { get; } = new RepositoryItemDateEdit();
        public object MenuManager { get; set; }

        public object EditValue
        {
            get { DateTime value; return DateTime.TryParse(Text, out value) ? (object)value : null; }
            set { Text = value == null ? "" : Properties.DisplayFormat.Format(value).ToString(); }
        }

        public DateTime DateTime
        {
            get { return EditValue == null ? DateTime.MinValue : (DateTime)EditValue; }
            set { EditValue = value; }
        }

        protected override void OnValidated(EventArgs e)
        {
            EditValue = EditValue;
            base.OnValidated(e);
        }
    }

    public class RadioGroup : FlowLayoutPanel
    {
        private object editValue;

        public RadioGroup()
        {
            Properties.Changed = () =>
            {
                Controls.Clear();
                foreach (RadioGroupItem item in Properties.Items)
                    Controls.Add(new RadioButton { Text = item.Description, AutoSize = true, Checked = Equals(item.Value, editValue) });
                Properties.Appearance.ApplyTo(this);
            };
        }

        public RepositoryItemRadioGroup Properties { get; } = new RepositoryItemRadioGroup();
        public object MenuManager { get; set; }

        public int SelectedIndex
        {
            get { for (int i = 0; i < Controls.Count; i++) if (((RadioButton)Controls[i]).Checked) return i; return -1; }
            set { if (value >= 0 && value < Controls.Count) ((RadioButton)Controls[value]).Checked = true; }
        }

        public object EditValue
        {
            get { return SelectedIndex < 0 ? editValue : Properties.Items[SelectedIndex].Value; }
            // In this stub, a value that matches no item gives index -1, which the SelectedIndex
            // setter ignores. The previous button stays checked, whereas DevExpress shows no item
            // as selected.
            set { editValue = value; SelectedIndex = Properties.Items.FindIndex(i => Equals(i.Value, value)); }
        }
    }
}
