/*
 * Saves a window's position and size to an XML file in the application's Option folder, one file
 * per window name, and reads it back as a Rectangle. Save writes a configuration element that
 * holds an optional position and a size. Load picks out the x, y, width and height elements by
 * name and resets coordinates that are off-screen or negative to zero. Both methods swallow I/O
 * and parse errors, so a missing file loads as an all-zero rectangle.
 */
using System;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Drawing;

namespace BRADERA.DOC
{
	/// <summary>
	/// WindowPositionSettingの概要の説明です。
	/// </summary>
	internal class WindowPositionSetting
	{

		public WindowPositionSetting()
		{
		}

		public static void Save( Form form, string windowName ) 
		{

			// A window that is not minimized is first set to Normal, so the saved location and
			// size are its restored bounds.
			if( form.WindowState != FormWindowState.Minimized ) {
				form.WindowState = FormWindowState.Normal;
			}

			Save( form.Location, form.Size, windowName );
			
		}

		public static void Save ( Point _position, Size _size, string windowName) 
		{

			try {

				// FileMode.Create overwrites any earlier file. If the Option folder is missing,
				// the outer catch returns without saving.
				using(FileStream fs = new FileStream(Application.StartupPath + @"\Option\"+windowName+"PositonConfig.xml",FileMode.Create,FileAccess.Write)) {

					XmlTextWriter xtw = new XmlTextWriter(fs,System.Text.Encoding.UTF8);
					
					xtw.Formatting = Formatting.Indented;
					xtw.Indentation = 2;
					
					xtw.WriteStartElement("configuration");
					
					Point position = (Point)_position;
					try {
						// A negative coordinate skips the whole position element, but the inner
						// catch still lets size be written. For example, (-8, 100) saves only the
						// size, and Load then returns x = 0 and y = 0.
						if ( position.X < 0 || position.Y < 0 ) { throw new ApplicationException(); }
						xtw.WriteStartElement("position");
						xtw.WriteStartElement("x");
						xtw.WriteString(position.X.ToString());
						xtw.WriteEndElement();
						xtw.WriteStartElement("y");
						xtw.WriteString(position.Y.ToString());
						xtw.WriteEndElement();
						xtw.WriteEndElement();
					} catch ( Exception ) {}

					//
					// window の大きさ
					//
					Size size = (Size)_size;
					xtw.WriteStartElement("size");
					xtw.WriteStartElement("width");
					xtw.WriteString(size.Width.ToString());
					xtw.WriteEndElement();
					xtw.WriteStartElement("height");
					xtw.WriteString(size.Height.ToString());
					xtw.WriteEndElement();
					xtw.WriteEndElement();

					xtw.WriteEndElement();

					xtw.Close();
				}
			} catch (Exception) {
				return;
			}
		}

		public static Rectangle Load ( string windowName ) 
		{
			// These zeros remain for any field that is absent or comes after a failed parse.
			int x=0,y=0,w=0,h=0;

			try {
				using(FileStream fs = new FileStream(Application.StartupPath + @"\Option\"+windowName+"PositonConfig.xml",FileMode.Open,FileAccess.Read)) {
					
					XmlTextReader xtr = new XmlTextReader(fs);
					xtr.XmlResolver = null;
					while(xtr.Read()) {
						if(xtr.NodeType == XmlNodeType.Element) {		
							switch (xtr.Name) {

								case "x" :
									// Moves to the element's text node, whose Value is parsed. A
									// non-numeric or empty value throws, and the fields read
									// before it are kept.
									xtr.Read();
									x = Convert.ToInt32(xtr.Value);
									break;
					
								case "y" :
									xtr.Read();
									y = Convert.ToInt32(xtr.Value);
									break;

								case "width" :
									xtr.Read();
									w = Convert.ToInt32(xtr.Value);
									break;
					

								case "height" :
									xtr.Read();
									h = Convert.ToInt32(xtr.Value);
									break;
							}
						}
					}
				}
				
			} catch (Exception) {}

			// 大まかな表示チェック
			{
				bool turned = false;
				Screen[] screens = Screen.AllScreens;
				int width_sum = 0;
				// The width check uses the sum of all working-area widths. The y check triggers if
				// y is taller than any one screen's height. For example, with screens 1920x1040
				// and 1280x984, y = 1000 is reset and x = 3300 exceeds 3200.
				for(int i=0; i<screens.Length; i++) {
					width_sum += screens[i].WorkingArea.Width;
					if(y > screens[i].WorkingArea.Height) {
						turned = true;
					}
				}

				// X がスクリーンを超えてる
				if(x > width_sum) { turned = true; }

				// マイナスしてる
				if(x < 0 || y< 0) { turned = true; }

				if(turned) {
					// Only the position is reset. The width and height are returned as read, which
					// is zero when no file exists.
					x=y=0;
				}
			}

			return new Rectangle ( new Point ( x, y ), new Size ( w, h) );
		}
	}

}
