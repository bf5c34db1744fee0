using System.Collections.Generic;

namespace bririlin.unity.ui {
	/// <summary>
	/// Text laid out in lines within a width: at '\n' and, when wrapping, where the next character
	/// would pass the width. Text may hold colour markup "&lt;co=RRGGBB&gt;..&lt;/co&gt;". A typing layout
	/// shows one more character each Frame() until all is shown; Flush() shows all at once.
	/// </summary>
	public class TextLayout {
		private bool typing_, wrap_;
		private int fontSize_ = Font.DEFAULT_SIZE, width_, lineSpace_;
		/// <summary>The text colour, or -1 for the colour the Graphics has.</summary>
		private int color_ = -1;
		private string text_ = "";
		private List<string> lines_ = new List<string>();
		private int total_, shown_;

		/// <summary>typing: the text appears a character a Frame(); wrap: lines wrap at the width.</summary>
		public TextLayout(bool typing, bool wrap) {
			typing_ = typing;
			wrap_ = wrap;
		}

		public void SetFontSize(int size) {
			fontSize_ = size;
			Layout();
		}

		/// <summary>The box: lines wrap at its width w; its height h does not cut lines.</summary>
		public void SetSize(int w, int h) {
			width_ = w;
			Layout();
		}

		public void SetLineSpace(int space) {
			lineSpace_ = space;
		}

		public void SetColor(int color) {
			color_ = color;
		}

		/// <summary>Lays out a new text; a typing layout starts with none of it shown.</summary>
		public void SetText(string text) {
			text_ = text;
			Layout();
			shown_ = typing_ ? 0 : total_;
		}

		public void Flush() {
			shown_ = total_;
		}

		public void Frame() {
			if (shown_ < total_) shown_++;
		}

		/// <summary>All of the text is shown.</summary>
		public bool IsEnd() {
			return shown_ >= total_;
		}

		private void Layout() {
			lines_ = Split(text_, wrap_ ? width_ : 0, fontSize_);
			total_ = 0;
			foreach (string line in lines_) total_ += PlainLength(line);
			if (shown_ > total_) shown_ = total_;
		}

		/// <summary>Draws the lines shown so far from (x, y).</summary>
		public void Draw(Graphics g, int x, int y) {
			int old = g.GetColor();
			if (color_ != -1) g.SetColor(color_);
			Font font = g.GetFont(null);
			int oldSize = font.GetSize();
			font.SetSize(fontSize_, font.GetFlag());
			g.SetFont(font);
			int left = shown_;
			for (int i = 0; i < lines_.Count && left > 0; i++) {
				int top = i * (fontSize_ + lineSpace_);
				int n = System.Math.Min(left, PlainLength(lines_[i]));
				g.DrawString2(Prefix(lines_[i], n), x, y + top, 1);
				left -= n;
			}
			font.SetSize(oldSize, font.GetFlag());
			g.SetFont(font);
			g.SetColor(old);
		}

		/// <summary>
		/// Draws text laid out in (x, y, w, h) in the Graphics' font. Anchor: 1 left, 2 centre,
		/// 4 right within w; 16 top, 32 middle within h.
		/// </summary>
		public static void Draw(Graphics g, string text, float x, float y, float w, float h, int color, int lineSpace, int anchor) {
			DrawBlock(g, g.GetFont(null).GetSize(), text, x, y, w, h, color, lineSpace, anchor);
		}

		/// <summary>As Draw, in a font spec "size, dx, dy" (see Graphics.DrawString2); null for the Graphics' font.</summary>
		public static void Draw(string spec, Graphics g, string text, float x, float y, float w, float h, int color, int lineSpace, int anchor) {
			int size = g.GetFont(null).GetSize();
			float dx = 0, dy = 0;
			if (spec != null) {
				string[] parts = spec.Split(',');
				if (parts.Length > 0 && parts[0].Trim().Length > 0) size = int.Parse(parts[0].Trim());
				if (parts.Length > 1 && parts[1].Trim().Length > 0) dx = int.Parse(parts[1].Trim());
				if (parts.Length > 2 && parts[2].Trim().Length > 0) dy = int.Parse(parts[2].Trim());
			}
			DrawBlock(g, size, text, x + dx, y + dy, w, h, color, lineSpace, anchor);
		}

		/// <summary>One line of text with colour markup at (x, y); color where it is unmarked.</summary>
		public static void Draw(Graphics g, string markup, float x, float y, int color, int anchor) {
			int old = g.GetColor();
			g.SetColor(color);
			g.DrawString2(markup, x, y, anchor & 7);
			g.SetColor(old);
		}

		private static void DrawBlock(Graphics g, int size, string text, float x, float y, float w, float h, int color, int lineSpace, int anchor) {
			List<string> lines = Split(text, w, size);
			float blockH = lines.Count * size + (lines.Count - 1) * lineSpace;
			if ((anchor & 32) != 0) y += (h - blockH) / 2;
			int align = anchor & 7;
			if (align == 2) x += w / 2;
			else if (align == 4) x += w;
			else align = 1;
			int old = g.GetColor();
			g.SetColor(color);
			Font font = g.GetFont(null);
			int oldSize = font.GetSize();
			font.SetSize(size, font.GetFlag());
			g.SetFont(font);
			for (int i = 0; i < lines.Count; i++) g.DrawString2(lines[i], x, y + i * (size + lineSpace), align);
			font.SetSize(oldSize, font.GetFlag());
			g.SetFont(font);
			g.SetColor(old);
		}

		/// <summary>The lines of text: at '\n', and where a line would pass width (0: no limit).</summary>
		private static List<string> Split(string text, float width, int size) {
			List<string> lines = new List<string>();
			foreach (string para in text.Split('\n')) {
				System.Text.StringBuilder line = new System.Text.StringBuilder();
				float w = 0;
				int i = 0;
				while (i < para.Length) {
					int tag = TagLength(para, i);
					if (tag > 0) {
						line.Append(para, i, tag);
						i += tag;
						continue;
					}
					float cw = Font.IsHalfWidth(para[i]) ? size / 2f : size;
					if (width > 0 && w + cw > width && w > 0) {
						lines.Add(line.ToString());
						line.Clear();
						w = 0;
					}
					line.Append(para[i]);
					w += cw;
					i++;
				}
				lines.Add(line.ToString());
			}
			return lines;
		}

		/// <summary>The length of the colour tag at i, or 0.</summary>
		private static int TagLength(string s, int i) {
			if (string.CompareOrdinal(s, i, "</co>", 0, 5) == 0) return 5;
			if (string.CompareOrdinal(s, i, "<co=", 0, 4) == 0) return s.IndexOf('>', i) - i + 1;
			return 0;
		}

		private static int PlainLength(string line) {
			int n = 0;
			for (int i = 0; i < line.Length; ) {
				int tag = TagLength(line, i);
				if (tag > 0) i += tag; else { n++; i++; }
			}
			return n;
		}

		/// <summary>The line up to its n-th plain character, markup kept.</summary>
		private static string Prefix(string line, int n) {
			int i = 0;
			while (i < line.Length && n > 0) {
				int tag = TagLength(line, i);
				if (tag > 0) i += tag; else { n--; i++; }
			}
			return line.Substring(0, i);
		}
	}
}
