using System;
using System.Drawing;
using System.Windows.Forms;

namespace TelvaRo
{
	/// <summary>
	/// One outline line: checkbox, number indicator, text box, note icon and drawing icon laid out
	/// left to right. Its handlers cast Parent to SDUCTreeView and that view's Parent to
	/// SDEditForm.
	/// </summary>
	public partial class SDUCItem :System.Windows.Forms.UserControl
	{
		#region Class Members

		public System.Windows.Forms.CheckBox m_CheckBox;

		#endregion


		/// <summary>
		/// Formsize is the row width in pixels. The child widths are fractions of it, e.g. 240
		/// gives a checkbox of 18, icons of 19 each and text of 155.
		/// </summary>
		public SDUCItem(int Formsize)
		{
			Initialize(Formsize);
		}

	  
		void m_NodeText_KeyDown(object sender, KeyEventArgs e)
		{
			// Every KeyDown but Delete, Home and End, which the editor's KeyUp does not do, is
			// marked handled. Characters still arrive through KeyPress, which
			// does the editing logic.
			e.Handled = e.KeyCode != Keys.Delete && e.KeyCode != Keys.Home && e.KeyCode != Keys.End;
		}



		private void m_IndicatorBtn_Paint(object sender, PaintEventArgs e)
		{
			// Nothing is drawn while NumberingText is empty, so unnumbered rows keep their plain
			// background.
			if(NumberingText != "")
			{
				Graphics g = e.Graphics;
				g.Clear(Color.White);

				Font font;
				// The tree view's font is used when the row is parented. Otherwise a 9pt
				// sans-serif font is used.
				if(Parent!= null)
				{
					font = new Font(((SDUCTreeView)Parent).FntFamily,((SDUCTreeView)Parent).FntSize,((SDUCTreeView)Parent).FntStyle);
				}
				else
				    font = new Font(System.Drawing.FontFamily.GenericSansSerif, 9.00f, FontStyle.Regular);

				SolidBrush solidbrush;

				solidbrush = new SolidBrush(Color.Black);
				// NumberingSize is refreshed on every paint, so it reflects the last text drawn.
				NumberingSize = g.MeasureString(NumberingText,font);
				g.DrawString(NumberingText, font, solidbrush,new RectangleF( 0,0, m_IndicatorBtn.Width,m_IndicatorBtn.Height));
			}
		}//end paint for indicatorbutton

	
	}

		
}
