// Stand-in for DevExpress.XtraEditors repository items, controls and masks, built on Windows Forms.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;

namespace DevExpress.XtraEditors.Controls
{
	public enum ButtonPredefines { Glyph, Close, Right, Left, Up, Down, Ellipsis, Combo, Minus, Plus, OK, Delete, Undo, Redo, Search, Clear }

	public class EditorButton
	{
		public EditorButton() : this(ButtonPredefines.Ellipsis) { }
		public EditorButton(ButtonPredefines kind) { Kind = kind; }
		public ButtonPredefines Kind { get; set; }
	}

	public class EditorButtonCollection : List<EditorButton> { }

	public class ComboBoxItemCollection : Collection<object>
	{
		public event EventHandler Changed;
		public void AddRange(object[] items) { foreach (object o in items) Add(o); }
		protected override void InsertItem(int index, object item) { base.InsertItem(index, item); OnChanged(); }
		protected override void SetItem(int index, object item) { base.SetItem(index, item); OnChanged(); }
		protected override void RemoveItem(int index) { base.RemoveItem(index); OnChanged(); }
		protected override void ClearItems() { base.ClearItems(); OnChanged(); }
		void OnChanged() { if (Changed != null) Changed(this, EventArgs.Empty); }
	}
}

namespace DevExpress.XtraEditors.Mask
{
	public enum MaskType { None, DateTime, DateTimeAdvancingCaret, Numeric, RegEx, Regular, Simple, Custom }
	public enum AutoCompleteType { Default, None, Strong, Optimistic }

	public class MaskProperties
	{
		string editMask = "";
		MaskType maskType = MaskType.None;
		Regex partial;
		public event EventHandler Changed;
		public string EditMask { get { return editMask; } set { editMask = value ?? ""; partial = null; OnChanged(); } }
		public MaskType MaskType { get { return maskType; } set { maskType = value; partial = null; OnChanged(); } }
		/// <summary>
		/// ShowPlaceHolders and AutoComplete are only stored in this stub and nothing reads them,
		/// whereas DevExpress uses them while the user types.
		/// </summary>
		public bool ShowPlaceHolders { get; set; }
		public AutoCompleteType AutoComplete { get; set; }
		void OnChanged() { if (Changed != null) Changed(this, EventArgs.Empty); }

		// True when the text is the mask's full answer or a beginning of one (what a user may have typed so far).
		public bool Accepts(string text)
		{
			// Numeric, DateTime and Custom masks accept any text here, whereas DevExpress editors
			// hold input to those masks.
			if (editMask.Length == 0 || (maskType != MaskType.RegEx && maskType != MaskType.Regular && maskType != MaskType.Simple))
				return true;
			if (partial == null)
			{
				string p = maskType == MaskType.Simple ? SimplePrefixPattern(editMask) : RegexPrefixPattern(editMask);
				partial = new Regex(p == null ? ".*" : "^" + p + "$", RegexOptions.Singleline);
			}
			return partial.IsMatch(text);
		}

		// Simple masks: 0 digit, 9 optional digit, L letter, A letter/digit, a optional letter/digit, C any char; others are literals.
		static string SimplePrefixPattern(string mask)
		{
			var atoms = new List<string>();
			foreach (char c in mask)
			{
				switch (c)
				{
					case '0': case '9': case '#': atoms.Add(@"\d"); break;
					case 'L': case 'l': atoms.Add(@"\p{L}"); break;
					case 'A': case 'a': atoms.Add(@"[\p{L}\d]"); break;
					case 'C': case '&': atoms.Add("."); break;
					// The case-shift characters are dropped, so letter case is never changed here,
					// whereas DevExpress simple masks turn the letters after them to upper or
					// lower case.
					case '>': case '<': break;
					default: atoms.Add(Regex.Escape(c.ToString())); break;
				}
			}
			var q = new List<string>();
			foreach (string a in atoms) q.Add("{1}");
			return Prefix(atoms, q, 0);
		}

		// Regular-expression masks made of single-character atoms ([..], \x, ., literal) with quantifiers;
		// a mask with groups or alternatives is checked only as a whole on the final text (null = no limit while typing).
		static string RegexPrefixPattern(string mask)
		{
			var atoms = new List<string>();
			var quants = new List<string>();
			int i = 0;
			while (i < mask.Length)
			{
				char c = mask[i];
				int start = i;
				if (c == '(' || c == ')' || c == '|' || c == '^' || c == '$') return null;
				if (c == '[')
				{
					i++;
					if (i < mask.Length && mask[i] == '^') i++;
					if (i < mask.Length && mask[i] == ']') i++;
					while (i < mask.Length && mask[i] != ']') i += mask[i] == '\\' ? 2 : 1;
					if (i >= mask.Length) return null;
					i++;
				}
				else if (c == '\\') i += 2;
				else i++;
				atoms.Add(mask.Substring(start, Math.Min(i, mask.Length) - start));
				string qn = "{1}";
				if (i < mask.Length)
				{
					char n = mask[i];
					if (n == '?' || n == '*' || n == '+') { qn = n == '?' ? "{0,1}" : n == '*' ? "{0,}" : "{1,}"; i++; }
					else if (n == '{')
					{
						int close = mask.IndexOf('}', i);
						if (close < 0) return null;
						qn = mask.Substring(i, close - i + 1);
						i = close + 1;
					}
				}
				quants.Add(qn);
			}
			return Prefix(atoms, quants, 0);
		}

		// P(i) = a_i{0,max} | a_i{min,max} P(i+1)
		static string Prefix(List<string> atoms, List<string> quants, int i)
		{
			if (i == atoms.Count) return "";
			string q = quants[i].Trim('{', '}');
			string min = q.Contains(",") ? q.Substring(0, q.IndexOf(',')) : q;
			string max = q.Contains(",") ? q.Substring(q.IndexOf(',') + 1) : q;
			return "(?:" + atoms[i] + "{0," + max + "}|" + atoms[i] + "{" + min + "," + max + "}" + Prefix(atoms, quants, i + 1) + ")";
		}
	}
}

namespace DevExpress.XtraEditors.Repository
{
	public class RepositoryItem : Component, ISupportInitialize
	{
		readonly AppearanceObject appearance = new AppearanceObject();
		public event EventHandler PropertiesChanged;
		public RepositoryItem() { appearance.Changed += delegate { OnPropertiesChanged(); }; }
		public string Name { get; set; }
		public AppearanceObject Appearance { get { return appearance; } }
		public void BeginInit() { }
		public void EndInit() { OnPropertiesChanged(); }
		protected void OnPropertiesChanged() { if (PropertiesChanged != null) PropertiesChanged(this, EventArgs.Empty); }
	}

	public class RepositoryItemTextEdit : RepositoryItem
	{
		readonly MaskProperties mask = new MaskProperties();
		CharacterCasing casing;
		public RepositoryItemTextEdit() { mask.Changed += delegate { OnPropertiesChanged(); }; }
		public MaskProperties Mask { get { return mask; } }
		public CharacterCasing CharacterCasing { get { return casing; } set { casing = value; OnPropertiesChanged(); } }
	}

	public class RepositoryItemButtonEdit : RepositoryItemTextEdit
	{
		readonly EditorButtonCollection buttons = new EditorButtonCollection();
		public EditorButtonCollection Buttons { get { return buttons; } }
	}

	public class RepositoryItemComboBox : RepositoryItemButtonEdit
	{
		readonly ComboBoxItemCollection items = new ComboBoxItemCollection();
		public ComboBoxItemCollection Items { get { return items; } }
	}

	public class RepositoryItemMRUEdit : RepositoryItemComboBox { }

	public class RepositoryItemCheckEdit : RepositoryItem
	{
		string caption = "";
		public string Caption { get { return caption; } set { caption = value ?? ""; OnPropertiesChanged(); } }
	}

	public class RepositoryItemCollection : List<RepositoryItem> { }
}
