// Stand-in for the DevExpress.XtraEditors controls, built on the Windows Forms controls they resemble.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
	public class TextEdit : TextBox
	{
		readonly RepositoryItemTextEdit properties = new RepositoryItemTextEdit();
		string accepted = "";
		bool reverting;

		public TextEdit()
		{
			properties.PropertiesChanged += delegate { ApplyProperties(); };
		}

		public RepositoryItemTextEdit Properties { get { return properties; } }
		public event EventHandler EditValueChanged;
		public bool EditorContainsFocus { get { return ContainsFocus; } }

		void ApplyProperties()
		{
			CharacterCasing = properties.CharacterCasing;
			properties.Appearance.ApplyTo(this);
			if (!properties.Mask.Accepts(Text)) Text = "";
		}

		// The mask lets through only keys that keep the text a possible beginning of a masked value.
		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			base.OnKeyPress(e);
			if (e.Handled || char.IsControl(e.KeyChar)) return;
			char c = CharacterCasing == CharacterCasing.Upper ? char.ToUpper(e.KeyChar)
				: CharacterCasing == CharacterCasing.Lower ? char.ToLower(e.KeyChar) : e.KeyChar;
			string t = Text.Substring(0, SelectionStart) + c + Text.Substring(SelectionStart + SelectionLength);
			if (!properties.Mask.Accepts(t)) e.Handled = true;
		}

		protected override void OnTextChanged(EventArgs e)
		{
			if (reverting) return;
			if (!properties.Mask.Accepts(Text))
			{
				// pasted or set text the mask refuses: back to the last accepted text
				reverting = true;
				Text = accepted;
				SelectionStart = Text.Length;
				reverting = false;
				return;
			}
			accepted = Text;
			base.OnTextChanged(e);
			if (EditValueChanged != null) EditValueChanged(this, EventArgs.Empty);
		}
	}

	public class MemoEdit : TextEdit
	{
		public MemoEdit()
		{
			Multiline = true;
			AcceptsReturn = true;
			AcceptsTab = true;
			ScrollBars = ScrollBars.Vertical;
			WordWrap = true;
		}
	}

	public class CheckEdit : CheckBox
	{
		readonly RepositoryItemCheckEdit properties = new RepositoryItemCheckEdit();
		public CheckEdit()
		{
			properties.PropertiesChanged += delegate
			{
				Text = properties.Caption;
				properties.Appearance.ApplyTo(this);
			};
		}
		public RepositoryItemCheckEdit Properties { get { return properties; } }
		public event EventHandler EditValueChanged;
		/// <summary>
		/// The getter gives the bool Checked state, and on set a nonzero number or a string parsing
		/// as true checks the box; DevExpress instead compares EditValue with
		/// Properties.ValueChecked and ValueUnchecked.
		/// </summary>
		public object EditValue
		{
			get { return Checked; }
			set
			{
				bool b;
				Checked = value is bool ? (bool)value : value is string && bool.TryParse((string)value, out b) ? b
					: value != null && !(value is DBNull) && !(value is string) && Convert.ToInt32(value) != 0;
			}
		}
		protected override void OnCheckedChanged(EventArgs e)
		{
			base.OnCheckedChanged(e);
			if (EditValueChanged != null) EditValueChanged(this, EventArgs.Empty);
		}
	}

	public class ComboBoxEdit : ComboBox
	{
		readonly RepositoryItemComboBox properties = new RepositoryItemComboBox();
		public ComboBoxEdit()
		{
			DropDownStyle = ComboBoxStyle.DropDown;
			properties.Items.Changed += delegate
			{
				string text = Text;
				Items.Clear();
				foreach (object o in properties.Items) Items.Add(o);
				Text = text;
			};
			properties.PropertiesChanged += delegate
			{
				properties.Appearance.ApplyTo(this);
			};
		}
		public RepositoryItemComboBox Properties { get { return properties; } }
	}

	public class GroupControl : GroupBox, ISupportInitialize
	{
		public void BeginInit() { }
		public void EndInit() { }
	}

	public class PanelControl : Panel, ISupportInitialize
	{
		public void BeginInit() { }
		public void EndInit() { }
	}

	public class ProgressBarControl : ProgressBar
	{
		public object EditValue { get { return Value; } set { Value = Math.Max(Minimum, Math.Min(Maximum, Convert.ToInt32(value))); } }
	}

	public class PopupContainerControl : Panel
	{
		public PopupContainerControl() { BorderStyle = BorderStyle.FixedSingle; Visible = false; }
	}

	public class SimpleButton : Button { }
}
