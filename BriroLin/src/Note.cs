/*
 * Models one on-screen note made of a title bar, with an optional icon, above a text box, and
 * paints it character by character so that selections and links can be shown. Geometry is cached
 * in two steps. CalculateRectSizes measures the title and text rectangles. DoWordLayout then fills
 * the parallel per-character lists (title characters first, then text characters) and finds URL
 * and e-mail ranges in them. Setters that change size or content clear both cache flags and raise
 * Changed, so the next draw or rect query recomputes. All cached rectangles are relative to the
 * note's own origin, and Location is added only when reporting or drawing.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace BriroLin
{
	public class Note
	{
		public event EventHandler IsThrobbingChanged;
		public event EventHandler Changed;

		/// <summary>
		/// Cache flags: rectSizesDone covers titleRect/noteRect, and layoutDone covers the
		/// per-character lists and links; both start false so the first draw measures everything.
		/// </summary>
		private bool rectSizesDone = false;
		private bool layoutDone = false;

		/// <summary>
		/// Parallel lists indexed by character position, with title characters followed by text
		/// characters; letters, letterFonts, letterLocs and letterIsSelected always grow together
		/// in LayoutNote.
		/// </summary>
		public List<string> letters = new List<string>();
		public List<Font> letterFonts = new List<Font>();
		private List<Rectangle> letterLocs = new List<Rectangle>();
		/// <summary>
		/// Each key is a span of character positions in the combined title+text sequence, mapped to
		/// the URL (or "mailto:" address) it links to.
		/// </summary>
		private Dictionary<CharacterRange, string> linksByWordIndex = new Dictionary<CharacterRange,string>();
		public List<bool> letterIsSelected = new List<bool>();

		/// <summary>
		/// DrawBox paints with the Current* colors; the Normal* colors are only stored and exposed
		/// here.
		/// </summary>
		private Color normalTitleStartColor = Color.LightCyan;
		private Color normalTitleEndColor = Color.LightCyan;
		private Color normalColor = Color.LightCyan;
		private Color currentTitleStartColor = Color.LightCyan;
		private Color currentTitleEndColor = Color.White;
		private Color currentColor = Color.LightCyan;

		private Bitmap icon = null;

		private Point location = new Point();
		private int width = 100;

		private Rectangle titleRect;
		private Rectangle noteRect;

		private object tag = null;
		private string title;
		private string text;

		private bool isThrobbing;
		private string requestId;
		private bool isHidden;

		public Bitmap Icon
		{
			get { return this.icon; }
			set
			{
				this.icon = value;
				this.rectSizesDone = false;
				this.layoutDone = false;
				if(this.Changed != null) this.Changed(this, null);
			}
		}

		/// <summary>
		/// Expects DrawText to have run a layout first, since letterLocs is empty until then; index
		/// is a position in the combined title+text character sequence, and the result is moved
		/// from note-relative to Location-based coordinates.
		/// </summary>
		public Rectangle GetWordLoc(int index)
		{
			Rectangle r = letterLocs[index];
			return new Rectangle(r.Left + this.Location.X, letterLocs[index].Top + this.Location.Y,
				letterLocs[index].Width, letterLocs[index].Height);
		}

		public Color NormalTitleStartColor
		{
			get { return normalTitleStartColor; }
			set
			{
				this.normalTitleStartColor = value;
				if (this.Changed != null) this.Changed(this, null);
			}
		}

		public Color NormalTitleEndColor
		{
			get { return normalTitleEndColor; }
			set
			{
				this.normalTitleEndColor = value;
				if (this.Changed != null) this.Changed(this, null);
			}
		}

		public Color NormalColor
		{
			get { return normalColor; }
			set
			{
				this.normalColor = value;
				if (this.Changed != null) this.Changed(this, null);
			}
		}

		public Color CurrentTitleStartColor
		{
			get { return currentTitleStartColor; }
			set
			{
				this.currentTitleStartColor = value;
				if (this.Changed != null) this.Changed(this, null);
			}
		}

		public  Color CurrentTitleEndColor
		{
			get { return currentTitleEndColor; }
			set
			{
				this.currentTitleEndColor = value;
				if (this.Changed != null) this.Changed(this, null);
			}
		}

		public Color CurrentColor
		{
			get { return currentColor; }
			set
			{
				this.currentColor = value;
				if (this.Changed != null) this.Changed(this, null);
			}
		}

		/// <summary>
		/// Moving the note does not clear the cache flags, because the cached rectangles are
		/// relative and only get offset by Location when read.
		/// </summary>
		public Point Location
		{
			get { return location; }
			set 
			{ 
				location = value;
				if (this.Changed != null) this.Changed(this, null);
			}
		}


		public int Width
		{
			get { return width; }
			set 
			{
				if (width != value)
				{
					width = value;
					this.rectSizesDone = false;
					this.layoutDone = false;
					if(this.Changed != null) this.Changed(this, null);
				}
			}
		}

		/// <summary>
		/// Measures lazily with the given graphics and font; the cached size is reused until Title,
		/// Text, Width or Icon change, even if a different font is passed later.
		/// </summary>
		public Rectangle GetTitleRect(Graphics graphics, Font font)
		{
			if (!rectSizesDone) CalculateRectSizes(graphics, font);
			return new Rectangle(titleRect.Left + this.Location.X, titleRect.Top + this.Location.Y,
				titleRect.Width, titleRect.Height);
		}

		public Rectangle GetNoteRect(Graphics graphics, Font font)
		{
			if (!rectSizesDone) CalculateRectSizes(graphics, font);
			return new Rectangle(noteRect.Left + this.Location.X, noteRect.Top + this.Location.Y,
				noteRect.Width, noteRect.Height);
		}

		public Rectangle GetBounds(Graphics graphics, Font font)
		{
			return Rectangle.Union(GetTitleRect(graphics, font), GetNoteRect(graphics, font));
		}

		public object Tag
		{
			get { return this.tag; }
			set { this.tag = value; }
		}

		public string Title
		{
			get { return title; }
			set
			{
				if (title != value)
				{
					title = value;
					this.rectSizesDone = false;
					this.layoutDone = false;
					if(this.Changed != null) this.Changed(this, null);
				}
			}
		}
		public string Text
		{
			get { return text; }
			set
			{
				if (text != value)
				{
					text = value;
					this.rectSizesDone = false;
					this.layoutDone = false;
					if(this.Changed != null) this.Changed(this, null);
				}
			}
		}

		/// <summary>
		/// Raises IsThrobbingChanged instead of Changed, so listeners for the general Changed event
		/// are not notified of throbbing changes.
		/// </summary>
		public bool IsThrobbing
		{
			get { return isThrobbing; }
			set
			{
				if (isThrobbing != value)
				{
					isThrobbing = value;
					if(this.IsThrobbingChanged != null) this.IsThrobbingChanged(this, null);
				}
			}
		}

		public string RequestId
		{
			get { return requestId; }
			set {
				requestId = value;
				if (this.Changed != null) this.Changed(this, null);
			}
		}

		public bool IsHidden
		{
			get { return isHidden; }
			set
			{
				if (isHidden != value)
				{
					isHidden = value;
					if (this.Changed != null) this.Changed(this, null);
				}
			}
		}

		/// <summary>
		/// Assigns fields directly so no events fire, except RequestId, which goes through its
		/// setter; no handler can be attached yet at this point.
		/// </summary>
		public Note(string title, string note, bool isThrobbing, bool isHidden, string requestId)
		{
			this.title = title;
			this.text = note;
			this.isThrobbing = isThrobbing;
			this.isHidden = isHidden;
			this.RequestId = requestId;
		}
		public Note(string title, string note, string requestId)
			: this(title, note, false, false, requestId)
		{
		}

		/// <summary>
		/// Wraps the text in the width left beside the icon and returns at least the icon's height;
		/// e.g. noteWidth 100 with a 16x16 icon measures in 84 pixels, and a 13-pixel text height
		/// becomes 16.
		/// </summary>
		public static float GetRectHeight(Graphics graphics, string text, Bitmap icon, Font font, int noteWidth)
		{
			StringFormat stringFormat = new StringFormat();
			stringFormat.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
			int iconW, iconH;
			if (icon == null)
			{
				iconW = 0; iconH = 0;
			}
			else
			{
				iconW = icon.Width; iconH = icon.Height;
			}
			SizeF sf = graphics.MeasureString(text, font, noteWidth - iconW, stringFormat);
			stringFormat.Dispose();
			sf.Height = Math.Max(sf.Height, iconH);
			return sf.Height;
		}

		public void DrawBox(Graphics g, Font font)
		{
			DrawBox(g, font, 0, 0);
		}
		public void DrawBox(Graphics g, Font font, int xOffsetFromLocation, int yOffsetFromLocation)
		{
			DrawBox(g, font, new Point(Location.X + xOffsetFromLocation, Location.Y + yOffsetFromLocation));
		}
		/// <summary>
		/// location is absolute here; the title is drawn at it and the note outline directly below,
		/// offset by the cached title height.
		/// </summary>
		public void DrawBox(Graphics g, Font font, Point location)
		{
			if (!rectSizesDone) CalculateRectSizes(g, font);




			Rectangle titleRect = new Rectangle(location, this.titleRect.Size);
			DrawTitle(g, titleRect, this.icon, this.CurrentTitleStartColor, this.CurrentTitleEndColor);

			Point noteLoc = location;
			noteLoc.Offset(0, titleRect.Height);
			Rectangle noteRect = new Rectangle(noteLoc, this.noteRect.Size);
			DrawNoteRectangle(g, noteRect, this.CurrentColor);

		}


		public void DrawText(Graphics g, Font font, Rectangle bounds)
		{
			DrawText(g, font, 0, 0, bounds);
		}
		public void DrawText(Graphics g, Font font, int xOffsetFromLocation, int yOffsetFromLocation, Rectangle bounds)
		{
			DrawText(g, font, new Point(Location.X + xOffsetFromLocation, Location.Y + yOffsetFromLocation), bounds);
		}
		/// <summary>
		/// location is where the note's origin should be painted; xOffset/yOffset cancel Location,
		/// so each character lands at its relative position plus location. Characters whose box
		/// misses bounds are skipped.
		/// </summary>
		public void DrawText(Graphics g, Font font, Point location, Rectangle bounds)
		{
			if (!layoutDone) DoWordLayout(g, font);

			using (Font underlinedFont = new Font(font, FontStyle.Underline))
			{
				StringFormat drawStringFormat = new StringFormat();
				drawStringFormat.FormatFlags |= StringFormatFlags.FitBlackBox;
				drawStringFormat.FormatFlags |= StringFormatFlags.NoClip;


				// Highlight backgrounds are filled in a separate first pass so that a neighbour's
				// fill cannot paint over text already drawn in the second pass.
				for (int index = 0; index < letters.Count; index++)
				{
					if (letterIsSelected[index])
					{
						int xOffset = location.X - Location.X;
						int yOffset = location.Y - Location.Y;
						Rectangle r = new Rectangle(new Point(letterLocs[index].X + Location.X + xOffset,
							letterLocs[index].Y + Location.Y + yOffset), letterLocs[index].Size);
						if (bounds.IntersectsWith(r))
						{
							g.FillRectangle(SystemBrushes.Highlight, r);
						}
					}
				}

				for (int index = 0; index < letters.Count; index++)
				{
					int xOffset = location.X - Location.X;
					int yOffset = location.Y - Location.Y;
					Rectangle r = new Rectangle(new Point(letterLocs[index].X + Location.X + xOffset,
						letterLocs[index].Y + Location.Y + yOffset), letterLocs[index].Size);
					if (bounds.IntersectsWith(r))
					{
						Point loc = r.Location;
						Point drawLoc = new Point(loc.X, r.Location.Y);


						Font f = letterFonts[index];



						// Selection wins over link styling; link characters are drawn blue with an
						// underlined copy of the font rather than their stored letterFont.
						Brush textBrush = Brushes.Black;
						if (letterIsSelected[index])
						{
							textBrush = SystemBrushes.HighlightText;
						}
						else if (this.IsWordLink(index))
						{
							textBrush = Brushes.Blue;
							f = underlinedFont;
						}
						g.DrawString(letters[index], f, textBrush, drawLoc, drawStringFormat);
					}
				}
				drawStringFormat.Dispose();
			}


			
		}



		/// <summary>
		/// Builds a path with rounded top corners, using 8x8 arc boxes, and a square bottom,
		/// spanning the rect's left to its Right and top to top plus height. It fills the path with
		/// a horizontal gradient and outlines it in endColor, then draws the icon at natural size
		/// in the top-left corner.
		/// </summary>
		public static void DrawTitle(Graphics graphics, Rectangle titleBoundsRect, Bitmap icon, Color startColor, Color endColor)
		{
			int lineXpos = titleBoundsRect.Left;
			int lineYpos = titleBoundsRect.Height;
			int topYOffset = titleBoundsRect.Top;
			int width = titleBoundsRect.Right;
			using (GraphicsPath g = new GraphicsPath())
			{
				//add titles path
				g.AddLine(lineXpos, topYOffset + lineYpos, lineXpos, topYOffset + 8);
				g.AddArc(new Rectangle(lineXpos, topYOffset, 8, 8), 180, 90);
				g.AddLine(lineXpos + 8, topYOffset, width - 8, topYOffset);
				g.AddArc(new Rectangle(width - 8, topYOffset, 8, 8), 270, 90);
				g.AddLine(width, topYOffset + 8, width, topYOffset + lineYpos);
				g.AddLine(width, topYOffset + lineYpos, lineXpos, topYOffset + lineYpos);

				//Fill it with a nice gradient
				using (LinearGradientBrush b = new LinearGradientBrush(titleBoundsRect, startColor, endColor, 0f))
				{
					graphics.FillPath(b, g);
				}

				//draw an outline around it
				using (Pen p = new Pen(endColor))
				{
					graphics.DrawPath(p, g);
				}
			}
			
			//draw the icon
			if(icon != null) graphics.DrawImage(icon, new Rectangle(lineXpos, topYOffset, icon.Width, icon.Height));
		}
		public static void DrawNoteRectangle(Graphics graphics, Rectangle noteRectangle, Color color)
		{
			//Draw note rectangle
			using (Pen p = new Pen(color))
			{
				graphics.DrawRectangle(p, noteRectangle);
			}
		}

		/// <summary>
		/// Produces one single-character string per input character plus a matching box, measured
		/// within rect so wrapping matches a normal DrawString of the whole block; an empty string
		/// yields two empty arrays.
		/// </summary>
		public static void DoBlockTextLayout(Rectangle rect, string str,
			Graphics graphics, Font font, out string[] letters, out Rectangle[] letterLocs)
		{
			List<Rectangle> letterLocsList = new List<Rectangle>();
			List<string> lettersList = new List<string>();


			//Create the lettersList list
			for (int index = 0; index < str.Length; index++)
			{
				lettersList.Add(str.Substring(index, 1));
			}


			//Fill the letterLocsList lists
			//split the string to be measured into 32 character sections
			for (int sectionIndex = 0; sectionIndex < str.Length; sectionIndex += 32)
			{
				StringFormat stringFormat = new StringFormat();
				// Tab stops every 50 pixels must match whatever draws the block, or tab characters
				// would get boxes that differ from their painted positions.
				stringFormat.SetTabStops(0, new float[] { 50, 50, 50, 50, 50, 50, 50, 50, 50, 50, 50, 50, 50, 50 });

				CharacterRange[] characterRangesWebPage = new CharacterRange[Math.Min(str.Length - sectionIndex, 32)];
				for (int index = 0; index < characterRangesWebPage.Length; index++)
				{
					characterRangesWebPage[index] = new CharacterRange(index + sectionIndex, 1);
				}

				stringFormat.SetMeasurableCharacterRanges(characterRangesWebPage);

				Region[] regionsWebPage = graphics.MeasureCharacterRanges(str, font, rect, stringFormat);
				stringFormat.Dispose();

				//add the loc's to the list
				for (int regionIndex = 0; regionIndex < regionsWebPage.Length; regionIndex++)
				{
					RectangleF per = regionsWebPage[regionIndex].GetBounds(graphics);
					regionsWebPage[regionIndex].Dispose();
					// A character with no measurable area, such as a line break, gets a
					// 2-pixel-wide box: at the layout rect's top-left with the height of "X" when
					// it is the first range of its batch, otherwise just right of the previous box
					// with the same top and height.
					if (per.Left == 0 && per.Top == 0 && per.Width == 0 && per.Height == 0)
					{
						if (regionIndex == 0)
						{
							per = new RectangleF(rect.Left, rect.Top, 2, graphics.MeasureString("X", font).Height);
						}
						else
						{
							per = new RectangleF(letterLocsList[letterLocsList.Count - 1].Right,
								letterLocsList[letterLocsList.Count - 1].Top, 2, letterLocsList[letterLocsList.Count - 1].Height);
						}
					}
					// Bounds are truncated to whole pixels, so a box at 10.7 starts at 10.
					letterLocsList.Add(new Rectangle((int)per.Left, (int)per.Top, (int)per.Width, (int)per.Height));
				}
			}

			letterLocs = letterLocsList.ToArray();


			//hack to make new lines use up a pixel
			if (lettersList.Count != 0)
			{
				// Appending to the last string leaves the array length unchanged, keeping letters
				// aligned index-for-index with letterLocs.
				lettersList[lettersList.Count - 1] += "\n\n";
			}

			letters = lettersList.ToArray();
		}

		private void CalculateRectSizes(Graphics graphics, Font font)
		{
			int topY = 0;
			// Title height is rounded up so the text rect, placed directly under it, never
			// overlaps; e.g. 16.2 becomes 17 and the text rect starts at y 17.
			int titleHeight = (int)Math.Ceiling((double)Note.GetRectHeight(graphics, Title, icon, font, Width));
			this.titleRect = new Rectangle(0, topY, Width, titleHeight);

			topY += titleHeight;

			int noteRectHeight = (int)Math.Ceiling((double)Note.GetRectHeight(graphics, Text, null, font, Width));
			this.noteRect = new Rectangle(0, topY, Width, noteRectHeight);

			this.rectSizesDone = true;
		}
		/// <summary>
		/// Clears every per-character list and the link map first, so repeated layouts never append
		/// duplicates; the title must be laid out before the text so MarkLinks can offset text
		/// positions by Title.Length.
		/// </summary>
		private void DoWordLayout(Graphics graphics, Font font)
		{
			this.letterLocs.Clear();
			this.letters.Clear();
			this.letterFonts.Clear();
			this.letterIsSelected.Clear();
			this.linksByWordIndex.Clear();
			if (!rectSizesDone) CalculateRectSizes(graphics, font);


			int topY = 0;
			LayoutNote(topY, Title, icon, graphics, font);

			topY += this.titleRect.Height;
			LayoutNote(topY, Text, null, graphics, font);

			MarkLinks(this.Title, 0);
			MarkLinks(this.Text, this.Title.Length);
			layoutDone = true;
		}

		/// <summary>
		/// The layout area starts right of the icon and uses the same height formula as
		/// CalculateRectSizes; every character gets the passed font and starts unselected, since a
		/// new bool array defaults to false.
		/// </summary>
		protected void LayoutNote(int topY, string note, Bitmap icon, Graphics graphics, Font font)
		{
			int noteRectHeight = (int)Math.Ceiling((double)Note.GetRectHeight(graphics, note, icon, font, Width));
			int iconWidth;
			if (icon == null) iconWidth = 0;
			else iconWidth = icon.Width;

			Rectangle textLayoutBound = new Rectangle(iconWidth, topY, Width - iconWidth, noteRectHeight);

			string[] lts; Rectangle[] ltsLocs;
			DoBlockTextLayout(textLayoutBound, note, graphics, font, out lts, out ltsLocs);
			this.letters.AddRange(lts);
			this.letterLocs.AddRange(ltsLocs);
			for (int letterIndex = 0; letterIndex < lts.Length; letterIndex++)
				this.letterFonts.Add(font);
			this.letterIsSelected.AddRange(new bool[lts.Length]);
		}


		/// <summary>
		/// Scans all link ranges linearly and returns the first whose span contains the position,
		/// or null when none does.
		/// </summary>
		public string GetWordLink(int wordIndex)
		{
			foreach (CharacterRange range in this.linksByWordIndex.Keys)
			{
				if ((wordIndex >= range.First) && (wordIndex < range.First + range.Length))
				{
					return this.linksByWordIndex[range];
				}
			}
			return null;
		}

		public bool IsWordLink(int wordIndex)
		{
			if (this.GetWordLink(wordIndex) != null) return true;
			return false;
		}

		/// <summary>
		/// Scans one block for links and records each span shifted by allTextIndexIntoWordsList, so
		/// positions match the combined title+text letter lists.
		/// </summary>
		private void MarkLinks(string allText, int allTextIndexIntoWordsList)
		{
			for (int index = 0; index < allText.Length; index++)
			{
				bool isLink = false;
				if ((index < allText.Length - "http://".Length) && (allText[index] == 'h') &&
					(allText[index + 1] == 't') && (allText[index + 2] == 't') && (allText[index + 3] == 'p') &&
					(allText[index + 4] == ':') && (allText[index + 5] == '/') && (allText[index + 6] == '/'))
				{
					isLink = true;
				}
				
				if ((index < allText.Length - "https://".Length) && (allText[index] == 'h') &&
					(allText[index + 1] == 't') && (allText[index + 2] == 't') && (allText[index + 3] == 'p') &&
					(allText[index + 4] == 's') && (allText[index + 5] == ':') && (allText[index + 6] == '/') && (allText[index + 7] == '/'))
				{
					isLink = true;
				}

				if ((index < allText.Length - "ftp://".Length) && (allText[index] == 'f') &&
					(allText[index + 1] == 't') && (allText[index + 2] == 'p') &&
					(allText[index + 3] == ':') && (allText[index + 4] == '/') && (allText[index + 5] == '/'))
				{
					isLink = true;
				}

				if (isLink)
				{
					//find the extent of the word
					int endIndex = -1;
					StringBuilder urlSB = new StringBuilder();
					for (int index2 = index; index2 < allText.Length; index2++)
					{
						if (Char.IsWhiteSpace(allText[index2]))
						{
							endIndex = index2;
							break;
						}
						urlSB.Append(allText[index2]);
					}
					if (endIndex == -1)
					{
						//until the end
						endIndex = allText.Length;
					}


					CharacterRange range = new CharacterRange(index + allTextIndexIntoWordsList, endIndex - index);
					//add the link
					this.linksByWordIndex.Add(range, urlSB.ToString());

					// Jumps to just before the whitespace so the loop's increment resumes after
					// the URL and no scheme inside it is matched again.
					index = endIndex - 1;

				}
				else
				{
					if (allText[index] == '@')
					{
						//see if we aren't already inside a link
						bool dontCheck = false;
						foreach (CharacterRange range in this.linksByWordIndex.Keys)
						{
							if (((index + allTextIndexIntoWordsList) >= range.First) && ((index + allTextIndexIntoWordsList) < range.First + range.Length))
							{
								dontCheck = true;
								break;
							}
						}
						if (dontCheck == false)
						{
							//find to the extent of the word
							int startIndex = -1;
							for (int index2 = index - 1; index2 >= 0; index2--)
							{
								if (Char.IsWhiteSpace(allText[index2]))
								{
									startIndex = index2 + 1;
									break;
								}
							}
							if (startIndex == -1)
							{
								//to the start
								startIndex = 0;
							}
							int endIndex = -1;
							for (int index2 = index; index2 < allText.Length; index2++)
							{
								if (Char.IsWhiteSpace(allText[index2]))
								{
									endIndex = index2;
									break;
								}
							}
							if (endIndex == -1)
							{
								//to the end
								endIndex = allText.Length;
							}

							if (allText[endIndex - 1] == '.')
							{
								endIndex--;
							}

							string word = allText.Substring(startIndex, endIndex - startIndex);
							if (IsWordEmail(word))
							{
								CharacterRange range = new CharacterRange(startIndex + allTextIndexIntoWordsList, endIndex - startIndex);
								//add the link
								this.linksByWordIndex.Add(range, "mailto:" + word);

							}
							// The scan skips past the whole word whether or not it proved to be an
							// address, so one word is examined only once.
							index = endIndex - 1;
						}
					}
				}
			}
		}


		public bool IsWordEmail(string word)
		{
			int atLoc = word.IndexOf('@');
			if ((atLoc != -1) && (atLoc < word.Length - 1))
			{
				string param = word.Substring(atLoc + 1);
				if (!param.Contains("@"))
				{
					int dotLoc = param.IndexOf('.');
					if ((dotLoc != -1) && (dotLoc < param.Length - 1) && (dotLoc != 0))
					{
						return true;
					}
				}
			}
			return false;
		}

	}
}
