/*
 * Holds display settings: three colors, three flags and three strings. They are set once in the
 * constructor and exposed only through read-only getters.
 */
using System.Drawing;
using System.Windows.Forms;
using SELVORIO;
using CyvoFen;

namespace TelvaRo
{
	public class Appcustom 
	{
		private System.Drawing.Color background;
		private System.Drawing.Color alternating;
		private System.Drawing.Color altertext;
		private bool bground;
		private bool alternate;
		private bool altertxt;
		private string bgcmbcolor;
		private string altercmbcolor;
		private string altertextcmbcolor;
		/// <summary>
		/// Arguments map by position: x, y and z become Chkbground, Chkalternate and Chkaltertxt,
		/// and color1 to color3 become the three Cmb strings. Swapped arguments of the same type
		/// still compile, so callers must keep this order.
		/// </summary>
		public Appcustom(Color bg , Color alter , Color alttxt , bool x , bool y , bool z , string color1 , string color2 , string color3)
		{
      background = bg;
			alternating = alter;
			altertext = alttxt;
			bground = x;
			alternate = y;
			altertxt = z;
			bgcmbcolor = color1;
			altercmbcolor = color2 ; 
			altertextcmbcolor = color3 ;
		}

		public Color Backgroundcolor
		{
			get { return background; }
		}

		/// <summary>
		/// Returns alter, the second constructor argument.
		/// </summary>
		public Color Alternatingtextcolor
		{
			get { return alternating; }
		}

		public Color Altertextcolor
		{
			get { return altertext; }
		}

		public bool Chkbground
		{ 
			get { return bground; }
		}

		public bool Chkalternate
		{
			get { return alternate; }
		}

		public bool Chkaltertxt
		{
			get { return altertxt; }
		}

		public string BackgroundcolorCmb
		{
			get { return bgcmbcolor; }
		}

		public string AlternatingtextcolorCmb
		{
			get { return altercmbcolor; }
		}

		public string AltertextcolorCmb
		{
			get { return altertextcmbcolor; }
		}
	}
}
