/*
 * Holds one RTF font-table entry as a name, family and character-set number. It can be built from
 * a parsed RtfObject group, a GDI Font, another RtfFont or explicit values. Equals and GetHashCode
 * both rest on these three values.
 */
using System;
using System.Drawing;

namespace BRADERA.RTF
{
	public class RtfFont
	{
		public String Name;
		public String Family;
		public int CharSet;

		/// <summary>
		/// Defaults: empty name and family, character set 1.
		/// </summary>
		private void Init()
		{
			Name = Family = "";
			CharSet = 1;
		}

		public RtfFont()
			: base()
		{
			Init();
		}

		public RtfFont(RtfObject font)
		{
			SetFont(font);
		}

		public RtfFont(String name)
			: base()
		{
			Init();
			Name = RtfObject.ConvertLocalText(name);
			Family = "nil";
		}

		public RtfFont(String name, String family)
			: base()
		{
			Init();
			Name = RtfObject.ConvertLocalText(name);
			Family = family;
		}

		public RtfFont(String name, String family, int charSet)
		{
			Name = RtfObject.ConvertLocalText(name);
			Family = family;
			CharSet = charSet;
		}

		public RtfFont(Font f)
		{
			Init();
			Name = RtfObject.ConvertLocalText(f.Name);
			Family = "nil";
			CharSet = f.GdiCharSet;
		}

		public RtfFont(RtfFont font)
		{
			Name = font.Name;
			Family = font.Family;
			CharSet = font.CharSet;
		}

		public void SetFont(RtfObject font)
		{
			Init();
			// An empty group keeps the Init defaults.
			if (font.RtfObjects.Count < 1) return;
			RtfObject obj;
			foreach (object o in font.RtfObjects)
			{
				obj = o as RtfObject;
				// This test must come before the plain \f test, since \fcharset also starts with
				// \f.
				if (obj.Name.StartsWith(@"\fcharset"))
				{
					try
					{
						// For example, "\fcharset0" gives 0. A suffix that does not parse leaves
						// CharSet unchanged.
						CharSet = Convert.ToInt32(obj.Name.Substring(9));
					}
					catch { }
				}
				else if (obj.IsText && obj.Name.EndsWith(";"))
				{
					string s = obj.Text;
					// Drops the trailing semicolon that ends the name.
					Name = s.Substring(0, s.Length - 1);
				}
				else if (obj.Name.StartsWith(@"\f"))
					Family = obj.Name.Substring(2);
			}
		}

		public void Write(System.Text.StringBuilder sb)
		{
			sb.Append(ToString() + "\r\n");
		}

		public override string ToString()
		{
			return String.Format("{0}, {1}, {2}", Name, Family, CharSet);
		}

		public override int GetHashCode()
		{
			// Hashes the same three values that Equals compares, so equal fonts hash alike.
			return ToString().GetHashCode();
		}

		public override bool Equals(object obj)
		{
			RtfFont rtfFont = obj as RtfFont;
			if (rtfFont == null) return false;
			return Name == rtfFont.Name
				&& Family == rtfFont.Family
				&& CharSet == rtfFont.CharSet;
		}
	}
}
