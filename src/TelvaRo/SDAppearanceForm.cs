/*
 * Builds a settings form where the user picks three colors, for a background, a row color and a
 * text color, each from a check box, a bold caption and a drop-down list of 141 named colors.
 * Picking an entry runs that list's SelectedIndexChanged handler, which paints the combo box
 * itself in the chosen color, so each combo box's BackColor doubles as the stored choice. Done
 * copies those three BackColors, the three check states and the three item texts into an
 * Appcustom, raises the static AppDoneEvent and then closes the form; Cancel only closes, and
 * Default restores the starting list picks and sets fixed check states. A Resize handler
 * recomputes every control's position from the screen's working area, placing the first row by
 * fractions of the screen and the two rows below by offsets from it. The four color events are
 * static, so every instance of the form shares one set of subscribers.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;

namespace TelvaRo
{
	/// <summary>
	/// The controls are public fields, so code holding an instance can read or change the check
	/// boxes and lists directly, not only through the Done event. All construction work goes
	/// through InitializeAppForm, and everything the form reports leaves through the static
	/// AppDoneEvent.
	/// </summary>
	public class SDAppearanceForm : SDBaseForm
	{
        /// <summary>
        /// Signature of the Done notification: the sender is the form instance, and the Appcustom
        /// carries the three colors, three check states and three item texts as they stand when
        /// Done is pressed.
        /// </summary>
        public delegate void AppDoneDlgEvent(object sender, Appcustom e);
        /// <summary>
        /// Takes an int and returns bool; when a combined multicast instance of this delegate is
        /// invoked, only the last subscriber's return value reaches the caller and the earlier
        /// results are discarded.
        /// </summary>
        public delegate bool ColorDelegate(int ColorValue);
        /// <summary>
        /// Parameterless and returning one byte, the shape shared by the three per-channel events
        /// below; as with any multicast delegate, invoking a combined list yields just the final
        /// subscriber's byte.
        /// </summary>
        public delegate byte RGBColorDelegate();

        /// <summary>
        /// Backing store for AppDoneEvent. Being static, it holds one subscriber list for all
        /// instances of the form, and the references in it keep subscriber objects reachable until
        /// they unsubscribe. It stays null until the first add, and it becomes null again when the
        /// last subscriber is removed.
        /// </summary>
        private static AppDoneDlgEvent appDoneHandler;
        /// <summary>
        /// Accessors write the static field, not per-instance state, so subscribing once is enough
        /// to hear Done from any instance of this form, including ones created after the
        /// subscription.
        /// </summary>
        public static event AppDoneDlgEvent AppDoneEvent
        {
            add
            {
                // Delegate.Combine treats a null first argument as an empty list, so the first
                // subscriber simply becomes the handler; adding the same method twice puts it in
                // the list twice, and it then runs twice for each Done.
                appDoneHandler = (AppDoneDlgEvent)System.Delegate.Combine(appDoneHandler, value);
            }
            remove
            {
                // Delegate.Remove drops the last matching entry and returns null once the list is
                // empty; removing a handler that was never added leaves the list as it was.
                appDoneHandler = (AppDoneDlgEvent)System.Delegate.Remove(appDoneHandler, value);
            }
        }

        /// <summary>
        /// Static backing list for ShowColorDlgEvent, shared across all instances in the same way
        /// as appDoneHandler, and null while nothing is subscribed.
        /// </summary>
        private static ColorDelegate showColorHandler;
        public static event ColorDelegate ShowColorDlgEvent
        {
            add
            {
                // Same Combine pattern as AppDoneEvent: null combined with a handler gives that
                // handler, and repeated subscriptions of one method accumulate as separate
                // entries.
                showColorHandler = (ColorDelegate)System.Delegate.Combine(showColorHandler, value);
            }
            remove
            {
                showColorHandler = (ColorDelegate)System.Delegate.Remove(showColorHandler, value);
            }
        }

        /// <summary>
        /// Backing list for the red-channel event; the green and blue events below keep separate
        /// static fields of the same delegate type, so subscribing to one channel never attaches to
        /// the other two.
        /// </summary>
        private static RGBColorDelegate showRColorHandler;
        public static event RGBColorDelegate ShowRColorDlgEvent
        {
            add
            {
                // Combine returns a new delegate rather than changing the old one, so the field
                // must be reassigned for the subscription to take effect; the green and blue
                // accessors follow the same rule.
                showRColorHandler = (RGBColorDelegate)System.Delegate.Combine(showRColorHandler, value);
            }
            remove
            {
                showRColorHandler = (RGBColorDelegate)System.Delegate.Remove(showRColorHandler, value);
            }
        }

        private static RGBColorDelegate showGColorHandler;
        public static event RGBColorDelegate ShowGColorDlgEvent
        {
            add
            {
                showGColorHandler = (RGBColorDelegate)System.Delegate.Combine(showGColorHandler, value);
            }
            remove
            {
                showGColorHandler = (RGBColorDelegate)System.Delegate.Remove(showGColorHandler, value);
            }
        }

        private static RGBColorDelegate showBColorHandler;
        public static event RGBColorDelegate ShowBColorDlgEvent
        {
            add
            {
                showBColorHandler = (RGBColorDelegate)System.Delegate.Combine(showBColorHandler, value);
            }
            remove
            {
                showBColorHandler = (RGBColorDelegate)System.Delegate.Remove(showBColorHandler, value);
            }
        }

        /// <summary>
        /// The form's menu: Done sits at the top level, while the item held in the field named
        /// MenuItem opens a submenu containing Default and Cancel.
        /// </summary>
        public System.Windows.Forms.MainMenu AppMenu;
        public System.Windows.Forms.MenuItem DoneMenuItem;
        /// <summary>
        /// A field named MenuItem of type MenuItem; inside this class the bare name MenuItem in a
        /// member access resolves to this field, so MenuItem.MenuItems in InitializeAppForm means
        /// this submenu, while new MenuItem() still names the type.
        /// </summary>
        public System.Windows.Forms.MenuItem MenuItem;
        public System.Windows.Forms.MenuItem CancelMenuItem;
        public System.Windows.Forms.MenuItem DefaultMenuItem;

        /// <summary>
        /// Each setting is a trio of public controls: a check box whose state Done reports and
        /// Default overwrites, a caption label, and a combo box whose BackColor holds the chosen
        /// color.
        /// </summary>
        public System.Windows.Forms.CheckBox BackgroundChkbox;
        public System.Windows.Forms.Label Background;
        public System.Windows.Forms.ComboBox BackgroundCmbBox;

        public System.Windows.Forms.CheckBox AlternatingChkbox;
        public System.Windows.Forms.Label Alternating;
        public System.Windows.Forms.ComboBox AlternatingCmbBox;

        /// <summary>
        /// The text-color row; its list starts on Black with white lettering, while the background
        /// list starts on White with black lettering.
        /// </summary>
        public System.Windows.Forms.CheckBox AltertextChkbox;
        public System.Windows.Forms.Label Altertext;
        public System.Windows.Forms.ComboBox AltertextCmbBox;

		/// <summary>
		/// All setup happens in InitializeAppForm; the Resize handler it attaches last is what
		/// later replaces the fixed starting coordinates with screen-relative ones.
		/// </summary>
		public SDAppearanceForm()
		{
            InitializeAppForm();
        }

        /// <summary>
        /// Creates every control and menu item first, then configures each row, then adds the
        /// controls to the form. In each row the relative order of the SelectedIndex assignment and
        /// the handler wiring decides whether the starting color comes from the handler running or
        /// from explicit BackColor lines, so reordering those statements changes the initial look.
        /// </summary>
        private void InitializeAppForm()
        {
          
            this.AppMenu = new MainMenu();
            this.DoneMenuItem = new MenuItem();
            this.MenuItem = new MenuItem();
            this.CancelMenuItem = new MenuItem();
            this.DefaultMenuItem = new MenuItem();

            this.AlternatingChkbox = new System.Windows.Forms.CheckBox();
            this.AlternatingCmbBox = new System.Windows.Forms.ComboBox();
            // DropDownList lets the user pick only a listed entry, so SelectedIndex is a list
            // position or -1, and Text then equals the picked entry's string, which is what Done
            // hands on.
            this.AlternatingCmbBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.Alternating = new Label();

            this.BackgroundChkbox = new System.Windows.Forms.CheckBox();
            this.BackgroundCmbBox = new System.Windows.Forms.ComboBox();
            this.BackgroundCmbBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.Background = new Label();

            this.AltertextChkbox = new System.Windows.Forms.CheckBox();
            this.Altertext = new Label();
            this.AltertextCmbBox = new System.Windows.Forms.ComboBox();
            this.AltertextCmbBox.DropDownStyle = ComboBoxStyle.DropDownList;

            // Only two top-level items are added, Done and the submenu; Default and Cancel are
            // reached through the submenu filled below.
            this.AppMenu.MenuItems.Add(DoneMenuItem);
            this.AppMenu.MenuItems.Add(MenuItem);

            this.DoneMenuItem.Text = "Done";
            // Done is wired to DoneMenuItem_Click, the one place in this class where the chosen
            // values leave the form.
            DoneMenuItem.Click += new System.EventHandler(DoneMenuItem_Click);

            // Clearing before adding leaves exactly Default then Cancel in the submenu, in that
            // display order.
            this.MenuItem.MenuItems.Clear();
            this.MenuItem.MenuItems.Add(DefaultMenuItem);
            this.MenuItem.MenuItems.Add(CancelMenuItem);
            this.MenuItem.Text = "Menu";

            this.CancelMenuItem.Text = "Cancel";
            // Cancel's handler only closes, so the colors painted on the combo boxes and the check
            // box states are dropped with the form.
            CancelMenuItem.Click += new EventHandler(CancelMenuItem_Click);

            
            this.DefaultMenuItem.Text = "Default";
            // Default resets selections in place and leaves the form open, so the user still has
            // to press Done for the reset values to be reported.
            DefaultMenuItem.Click += new EventHandler(DefaultMenuItem_Click);

            
            // Starting coordinates for the background row: check box at x 25, caption at x 50,
            // list at x 150, all at y 29. These hold only until the first Resize handled after
            // construction, which recomputes them from the working area.
            this.BackgroundChkbox.Location = new System.Drawing.Point(25, 29);
            this.BackgroundChkbox.Name = "BackgroundChkbox";
            this.BackgroundChkbox.Size = new System.Drawing.Size(17, 22);
            this.BackgroundChkbox.Focus();
            this.BackgroundChkbox.TabIndex = 0;
            this.BackgroundChkbox.Text = "B";

            this.Background.Location = new System.Drawing.Point(50, 29);
            this.Background.Name = "textBox1";
            this.Background.Size = new System.Drawing.Size(85, 22);
            // Captions use an 8-point bold generic monospace font; the lists use the same family
            // and size in regular weight.
            this.Background.Font = new Font(System.Drawing.FontFamily.GenericMonospace,(float)8.00,FontStyle.Bold);
            this.Background.Text = "Background";

            // White with black text matches entry 137, selected below, and are the same values the
            // handler assigns for that entry.
            this.BackgroundCmbBox.BackColor = System.Drawing.Color.White;
            this.BackgroundCmbBox.ForeColor = System.Drawing.Color.Black;
            this.BackgroundCmbBox.Location = new System.Drawing.Point(150, 29);
            this.BackgroundCmbBox.Name = "linkLabel1";
            this.BackgroundCmbBox.Size = new System.Drawing.Size(140, 22);
            this.BackgroundCmbBox.Text = "";

            // Tab order runs 0 and 1 for this row, then 3 to 6 for the next two; no control here
            // takes index 2, and that gap does not change the order. The labels get no tab index.
            this.BackgroundCmbBox.TabIndex = 1;
            this.BackgroundCmbBox.TabStop = true;
            this.BackgroundCmbBox.Font = new Font(System.Drawing.FontFamily.GenericMonospace, (float)8.00, FontStyle.Regular);


            // Hooked up before the list is filled and before SelectedIndex is set, so the
            // assignment after the list fires this handler during construction; the other two rows
            // attach their handlers after setting the index and rely on explicit BackColor values
            // instead.
            BackgroundCmbBox.SelectedIndexChanged += new System.EventHandler(BackgroundCmbBox_SelectedIndexChanged);

            // The 141 entries, indices 0 to 140, must stay in the exact order of the switch cases
            // in BackgroundCmbBox_SelectedIndexChanged. An item inserted or removed here shifts
            // every later index, so the list text and the painted color would disagree, and the
            // fixed indices 137, 20 and 7 used for starting and default picks would point at other
            // entries.
            this.BackgroundCmbBox.Items.Add("AliceBlue");
            this.BackgroundCmbBox.Items.Add("AntiqueWhite");
            this.BackgroundCmbBox.Items.Add("Aqua");
            this.BackgroundCmbBox.Items.Add("Aquamarine");
            this.BackgroundCmbBox.Items.Add("Azure");
            this.BackgroundCmbBox.Items.Add("Beige");
            this.BackgroundCmbBox.Items.Add("Bisque");
            this.BackgroundCmbBox.Items.Add("Black");
            this.BackgroundCmbBox.Items.Add("BlanchedAlmond");
            this.BackgroundCmbBox.Items.Add("Blue");
            this.BackgroundCmbBox.Items.Add("BlueViolet");
            this.BackgroundCmbBox.Items.Add("Brown");
            this.BackgroundCmbBox.Items.Add("BurlyWood");
            this.BackgroundCmbBox.Items.Add("CadetBlue");
            this.BackgroundCmbBox.Items.Add("Chartreuse");
            this.BackgroundCmbBox.Items.Add("Chocolate");
            this.BackgroundCmbBox.Items.Add("Coral");
            this.BackgroundCmbBox.Items.Add("CornflowerBlue");
            this.BackgroundCmbBox.Items.Add("Cornsilk");
            this.BackgroundCmbBox.Items.Add("Crimson");
            this.BackgroundCmbBox.Items.Add("Cyan");
            this.BackgroundCmbBox.Items.Add("DarkBlue");
            this.BackgroundCmbBox.Items.Add("DarkCyan");
            this.BackgroundCmbBox.Items.Add("DarkGoldenrod");
            this.BackgroundCmbBox.Items.Add("DarkGray");
            this.BackgroundCmbBox.Items.Add("DarkGreen");
            this.BackgroundCmbBox.Items.Add("DarkKhaki");
            this.BackgroundCmbBox.Items.Add("DarkMagenta");
            this.BackgroundCmbBox.Items.Add("DarkOliveGreen");
            this.BackgroundCmbBox.Items.Add("DarkOrange");
            this.BackgroundCmbBox.Items.Add("DarkOrchid");
            this.BackgroundCmbBox.Items.Add("DarkRed");
            this.BackgroundCmbBox.Items.Add("DarkSalmon");
            this.BackgroundCmbBox.Items.Add("DarkSeaGreen");
            this.BackgroundCmbBox.Items.Add("DarkSlateBlue");
            this.BackgroundCmbBox.Items.Add("DarkSlateGray");
            this.BackgroundCmbBox.Items.Add("DarkTurquoise");
            this.BackgroundCmbBox.Items.Add("DarkViolet");
            this.BackgroundCmbBox.Items.Add("DarkPink");
            this.BackgroundCmbBox.Items.Add("DeepSkyBlue");
            this.BackgroundCmbBox.Items.Add("DimGray");
            this.BackgroundCmbBox.Items.Add("DodgerBlue");
            this.BackgroundCmbBox.Items.Add("Firebrick");
            this.BackgroundCmbBox.Items.Add("FloralWhite");
            this.BackgroundCmbBox.Items.Add("ForestGreen");
            this.BackgroundCmbBox.Items.Add("Fuchsia");
            this.BackgroundCmbBox.Items.Add("Gainsboro");
            this.BackgroundCmbBox.Items.Add("GhostWhite");
            this.BackgroundCmbBox.Items.Add("Gold");
            this.BackgroundCmbBox.Items.Add("Goldenrod");
            this.BackgroundCmbBox.Items.Add("Gray");
            this.BackgroundCmbBox.Items.Add("Green");
            this.BackgroundCmbBox.Items.Add("GreenYellow");
            this.BackgroundCmbBox.Items.Add("Honeydew");
            this.BackgroundCmbBox.Items.Add("HotPink");
            this.BackgroundCmbBox.Items.Add("IndianRed");
            this.BackgroundCmbBox.Items.Add("Indigo");
            this.BackgroundCmbBox.Items.Add("Ivory");
            this.BackgroundCmbBox.Items.Add("Khaki");
            this.BackgroundCmbBox.Items.Add("Lavender");
            this.BackgroundCmbBox.Items.Add("LavenderBlush");
            this.BackgroundCmbBox.Items.Add("LawnGreen");
            this.BackgroundCmbBox.Items.Add("LemonChiffon");
            this.BackgroundCmbBox.Items.Add("LightBlue");
            this.BackgroundCmbBox.Items.Add("LightCoral");
            this.BackgroundCmbBox.Items.Add("LightCyan");
            this.BackgroundCmbBox.Items.Add("LightGoldenrodYellow");
            this.BackgroundCmbBox.Items.Add("LightGray");
            this.BackgroundCmbBox.Items.Add("LightGreen");
            this.BackgroundCmbBox.Items.Add("LightPink");
            this.BackgroundCmbBox.Items.Add("LightSalmon");
            this.BackgroundCmbBox.Items.Add("LightSeaGreen");
            this.BackgroundCmbBox.Items.Add("LightSkyBlue");
            this.BackgroundCmbBox.Items.Add("LightSlateGray");
            this.BackgroundCmbBox.Items.Add("LightSteelBlue");
            this.BackgroundCmbBox.Items.Add("LightYellow");
            this.BackgroundCmbBox.Items.Add("Lime");
            this.BackgroundCmbBox.Items.Add("LimeGreen");
            this.BackgroundCmbBox.Items.Add("Linen");
            this.BackgroundCmbBox.Items.Add("Magenta");
            this.BackgroundCmbBox.Items.Add("Maroon");
            this.BackgroundCmbBox.Items.Add("MediumAquamarine");
            this.BackgroundCmbBox.Items.Add("MediumBlue");
            this.BackgroundCmbBox.Items.Add("MediumOrchid");
            this.BackgroundCmbBox.Items.Add("MediumPurple");
            this.BackgroundCmbBox.Items.Add("MediumSeaGreen");
            this.BackgroundCmbBox.Items.Add("MediumSlateBlue");
            this.BackgroundCmbBox.Items.Add("MediumSpringGreen");
            this.BackgroundCmbBox.Items.Add("MediumTurquoise");
            this.BackgroundCmbBox.Items.Add("MediumVioletRed");
            this.BackgroundCmbBox.Items.Add("MidnightBlue");
            this.BackgroundCmbBox.Items.Add("MintCream");
            this.BackgroundCmbBox.Items.Add("MistyRose");
            this.BackgroundCmbBox.Items.Add("Moccasin");
            this.BackgroundCmbBox.Items.Add("NavajoWhite");
            this.BackgroundCmbBox.Items.Add("Navy");
            this.BackgroundCmbBox.Items.Add("OldLace");
            this.BackgroundCmbBox.Items.Add("Olive");
            this.BackgroundCmbBox.Items.Add("OliveDrab");
            this.BackgroundCmbBox.Items.Add("Orange");
            this.BackgroundCmbBox.Items.Add("OrangeRed");
            this.BackgroundCmbBox.Items.Add("Orchid");
            this.BackgroundCmbBox.Items.Add("PaleGoldenrod");
            this.BackgroundCmbBox.Items.Add("PaleGreen");
            this.BackgroundCmbBox.Items.Add("PaleTurquoise");
            this.BackgroundCmbBox.Items.Add("PaleVioletRed");
            this.BackgroundCmbBox.Items.Add("PapayaWhip");
            this.BackgroundCmbBox.Items.Add("PeachPuff");
            this.BackgroundCmbBox.Items.Add("Peru");
            this.BackgroundCmbBox.Items.Add("Pink");
            this.BackgroundCmbBox.Items.Add("Plum");
            this.BackgroundCmbBox.Items.Add("PowderBlue");
            this.BackgroundCmbBox.Items.Add("Purple");
            this.BackgroundCmbBox.Items.Add("Red");
            this.BackgroundCmbBox.Items.Add("RosyBrown");
            this.BackgroundCmbBox.Items.Add("RoyalBlue");
            this.BackgroundCmbBox.Items.Add("SaddleBrown");
            this.BackgroundCmbBox.Items.Add("Salmon");
            this.BackgroundCmbBox.Items.Add("SandyBrown");
            this.BackgroundCmbBox.Items.Add("SeaGreen");
            this.BackgroundCmbBox.Items.Add("SeaShell");
            this.BackgroundCmbBox.Items.Add("Sienna");
            this.BackgroundCmbBox.Items.Add("Silver");
            this.BackgroundCmbBox.Items.Add("SkyBlue");
            this.BackgroundCmbBox.Items.Add("SlateBlue");
            this.BackgroundCmbBox.Items.Add("SlateGray");
            this.BackgroundCmbBox.Items.Add("Snow");
            this.BackgroundCmbBox.Items.Add("SpringGreen");
            this.BackgroundCmbBox.Items.Add("SteelBlue");
            this.BackgroundCmbBox.Items.Add("Tan");
            this.BackgroundCmbBox.Items.Add("Teal");
            this.BackgroundCmbBox.Items.Add("Thistle");
            this.BackgroundCmbBox.Items.Add("Tomato");
            // Transparent is listed like any other name, at index 133; its switch case assigns
            // Color.Transparent to the combo box, and that value is what Done passes on as the
            // color.
            this.BackgroundCmbBox.Items.Add("Transparent");
            this.BackgroundCmbBox.Items.Add("Turquoise");
            this.BackgroundCmbBox.Items.Add("Violet");
            this.BackgroundCmbBox.Items.Add("Wheat");
            // Index 137, counting from AliceBlue at 0, is the starting and default background
            // pick.
            this.BackgroundCmbBox.Items.Add("White");
            this.BackgroundCmbBox.Items.Add("WhiteSmoke");
            this.BackgroundCmbBox.Items.Add("Yellow");
            this.BackgroundCmbBox.Items.Add("YellowGreen");

            // Because the handler is already attached, this runs
            // BackgroundCmbBox_SelectedIndexChanged: the handler sets black text, then case 137
            // sets BackColor White, repeating the values assigned above.
            BackgroundCmbBox.SelectedIndex = 137;

            // Second row, 36 pixels below the first at y 65; no Checked value is set here, so this
            // check box, like the other two, starts unchecked.
            this.AlternatingChkbox.Location = new System.Drawing.Point(25, 65);
            this.AlternatingChkbox.Name = "checkBox2";
            this.AlternatingChkbox.Size = new System.Drawing.Size(17, 22);
            this.AlternatingChkbox.TabIndex = 3;
            this.AlternatingChkbox.Text = "checkBox2";

            // Caption width is 80 here against 85 for the other two captions; Resize later gives
            // all three the background caption's width.
            this.Alternating.Location = new System.Drawing.Point(50, 65);
            this.Alternating.Name = "textBox2";
            this.Alternating.Size = new System.Drawing.Size(80, 22);
            this.Alternating.Font = new Font(System.Drawing.FontFamily.GenericMonospace, (float)8.00, FontStyle.Bold);
            this.Alternating.Text = "Row Color";

            
            // Cyan is set directly because this list's handler is attached only after
            // SelectedIndex is assigned, so this line alone gives the list its starting color.
            // ForeColor is left at its default here, unlike the other two lists.
            this.AlternatingCmbBox.BackColor = System.Drawing.Color.Cyan;
            this.AlternatingCmbBox.Location = new System.Drawing.Point(150, 65);
            this.AlternatingCmbBox.Name = "linkLabel2";
            this.AlternatingCmbBox.Size = new System.Drawing.Size(140, 22);
            this.AlternatingCmbBox.Text = "";

            // Tab indices 3 and 4 put this row after the background row when tabbing.
            this.AlternatingCmbBox.TabIndex = 4;
            this.AlternatingCmbBox.TabStop = true;
            this.AlternatingCmbBox.Font = new Font(System.Drawing.FontFamily.GenericMonospace, (float)8.00, FontStyle.Regular);
            
            // Same 141 names in the same order as the background list;
            // AlternatingCmbBox_SelectedIndexChanged maps them by position, so all three lists and
            // all three switches must change together.
            this.AlternatingCmbBox.Items.Add("AliceBlue");
            this.AlternatingCmbBox.Items.Add("AntiqueWhite");
            this.AlternatingCmbBox.Items.Add("Aqua");
            this.AlternatingCmbBox.Items.Add("Aquamarine");
            this.AlternatingCmbBox.Items.Add("Azure");
            this.AlternatingCmbBox.Items.Add("Beige");
            this.AlternatingCmbBox.Items.Add("Bisque");
            this.AlternatingCmbBox.Items.Add("Black");
            this.AlternatingCmbBox.Items.Add("BlanchedAlmond");
            this.AlternatingCmbBox.Items.Add("Blue");
            this.AlternatingCmbBox.Items.Add("BlueViolet");
            this.AlternatingCmbBox.Items.Add("Brown");
            this.AlternatingCmbBox.Items.Add("BurlyWood");
            this.AlternatingCmbBox.Items.Add("CadetBlue");
            this.AlternatingCmbBox.Items.Add("Chartreuse");
            this.AlternatingCmbBox.Items.Add("Chocolate");
            this.AlternatingCmbBox.Items.Add("Coral");
            this.AlternatingCmbBox.Items.Add("CornflowerBlue");
            this.AlternatingCmbBox.Items.Add("Cornsilk");
            this.AlternatingCmbBox.Items.Add("Crimson");
            // Index 20, the starting and default row color.
            this.AlternatingCmbBox.Items.Add("Cyan");
            this.AlternatingCmbBox.Items.Add("DarkBlue");
            this.AlternatingCmbBox.Items.Add("DarkCyan");
            this.AlternatingCmbBox.Items.Add("DarkGoldenrod");
            this.AlternatingCmbBox.Items.Add("DarkGray");
            this.AlternatingCmbBox.Items.Add("DarkGreen");
            this.AlternatingCmbBox.Items.Add("DarkKhaki");
            this.AlternatingCmbBox.Items.Add("DarkMagenta");
            this.AlternatingCmbBox.Items.Add("DarkOliveGreen");
            this.AlternatingCmbBox.Items.Add("DarkOrange");
            this.AlternatingCmbBox.Items.Add("DarkOrchid");
            this.AlternatingCmbBox.Items.Add("DarkRed");
            this.AlternatingCmbBox.Items.Add("DarkSalmon");
            this.AlternatingCmbBox.Items.Add("DarkSeaGreen");
            this.AlternatingCmbBox.Items.Add("DarkSlateBlue");
            this.AlternatingCmbBox.Items.Add("DarkSlateGray");
            this.AlternatingCmbBox.Items.Add("DarkTurquoise");
            this.AlternatingCmbBox.Items.Add("DarkViolet");
            this.AlternatingCmbBox.Items.Add("DarkPink");
            this.AlternatingCmbBox.Items.Add("DeepSkyBlue");
            this.AlternatingCmbBox.Items.Add("DimGray");
            this.AlternatingCmbBox.Items.Add("DodgerBlue");
            this.AlternatingCmbBox.Items.Add("Firebrick");
            this.AlternatingCmbBox.Items.Add("FloralWhite");
            this.AlternatingCmbBox.Items.Add("ForestGreen");
            this.AlternatingCmbBox.Items.Add("Fuchsia");
            this.AlternatingCmbBox.Items.Add("Gainsboro");
            this.AlternatingCmbBox.Items.Add("GhostWhite");
            this.AlternatingCmbBox.Items.Add("Gold");
            this.AlternatingCmbBox.Items.Add("Goldenrod");
            this.AlternatingCmbBox.Items.Add("Gray");
            this.AlternatingCmbBox.Items.Add("Green");
            this.AlternatingCmbBox.Items.Add("GreenYellow");
            this.AlternatingCmbBox.Items.Add("Honeydew");
            this.AlternatingCmbBox.Items.Add("HotPink");
            this.AlternatingCmbBox.Items.Add("IndianRed");
            this.AlternatingCmbBox.Items.Add("Indigo");
            this.AlternatingCmbBox.Items.Add("Ivory");
            this.AlternatingCmbBox.Items.Add("Khaki");
            this.AlternatingCmbBox.Items.Add("Lavender");
            this.AlternatingCmbBox.Items.Add("LavenderBlush");
            this.AlternatingCmbBox.Items.Add("LawnGreen");
            this.AlternatingCmbBox.Items.Add("LemonChiffon");
            this.AlternatingCmbBox.Items.Add("LightBlue");
            this.AlternatingCmbBox.Items.Add("LightCoral");
            this.AlternatingCmbBox.Items.Add("LightCyan");
            this.AlternatingCmbBox.Items.Add("LightGoldenrodYellow");
            this.AlternatingCmbBox.Items.Add("LightGray");
            this.AlternatingCmbBox.Items.Add("LightGreen");
            this.AlternatingCmbBox.Items.Add("LightPink");
            this.AlternatingCmbBox.Items.Add("LightSalmon");
            this.AlternatingCmbBox.Items.Add("LightSeaGreen");
            this.AlternatingCmbBox.Items.Add("LightSkyBlue");
            this.AlternatingCmbBox.Items.Add("LightSlateGray");
            this.AlternatingCmbBox.Items.Add("LightSteelBlue");
            this.AlternatingCmbBox.Items.Add("LightYellow");
            this.AlternatingCmbBox.Items.Add("Lime");
            this.AlternatingCmbBox.Items.Add("LimeGreen");
            this.AlternatingCmbBox.Items.Add("Linen");
            this.AlternatingCmbBox.Items.Add("Magenta");
            this.AlternatingCmbBox.Items.Add("Maroon");
            this.AlternatingCmbBox.Items.Add("MediumAquamarine");
            this.AlternatingCmbBox.Items.Add("MediumBlue");
            this.AlternatingCmbBox.Items.Add("MediumOrchid");
            this.AlternatingCmbBox.Items.Add("MediumPurple");
            this.AlternatingCmbBox.Items.Add("MediumSeaGreen");
            this.AlternatingCmbBox.Items.Add("MediumSlateBlue");
            this.AlternatingCmbBox.Items.Add("MediumSpringGreen");
            this.AlternatingCmbBox.Items.Add("MediumTurquoise");
            this.AlternatingCmbBox.Items.Add("MediumVioletRed");
            this.AlternatingCmbBox.Items.Add("MidnightBlue");
            this.AlternatingCmbBox.Items.Add("MintCream");
            this.AlternatingCmbBox.Items.Add("MistyRose");
            this.AlternatingCmbBox.Items.Add("Moccasin");
            this.AlternatingCmbBox.Items.Add("NavajoWhite");
            this.AlternatingCmbBox.Items.Add("Navy");
            this.AlternatingCmbBox.Items.Add("OldLace");
            this.AlternatingCmbBox.Items.Add("Olive");
            this.AlternatingCmbBox.Items.Add("OliveDrab");
            this.AlternatingCmbBox.Items.Add("Orange");
            this.AlternatingCmbBox.Items.Add("OrangeRed");
            this.AlternatingCmbBox.Items.Add("Orchid");
            this.AlternatingCmbBox.Items.Add("PaleGoldenrod");
            this.AlternatingCmbBox.Items.Add("PaleGreen");
            this.AlternatingCmbBox.Items.Add("PaleTurquoise");
            this.AlternatingCmbBox.Items.Add("PaleVioletRed");
            this.AlternatingCmbBox.Items.Add("PapayaWhip");
            this.AlternatingCmbBox.Items.Add("PeachPuff");
            this.AlternatingCmbBox.Items.Add("Peru");
            this.AlternatingCmbBox.Items.Add("Pink");
            this.AlternatingCmbBox.Items.Add("Plum");
            this.AlternatingCmbBox.Items.Add("PowderBlue");
            this.AlternatingCmbBox.Items.Add("Purple");
            this.AlternatingCmbBox.Items.Add("Red");
            this.AlternatingCmbBox.Items.Add("RosyBrown");
            this.AlternatingCmbBox.Items.Add("RoyalBlue");
            this.AlternatingCmbBox.Items.Add("SaddleBrown");
            this.AlternatingCmbBox.Items.Add("Salmon");
            this.AlternatingCmbBox.Items.Add("SandyBrown");
            this.AlternatingCmbBox.Items.Add("SeaGreen");
            this.AlternatingCmbBox.Items.Add("SeaShell");
            this.AlternatingCmbBox.Items.Add("Sienna");
            this.AlternatingCmbBox.Items.Add("Silver");
            this.AlternatingCmbBox.Items.Add("SkyBlue");
            this.AlternatingCmbBox.Items.Add("SlateBlue");
            this.AlternatingCmbBox.Items.Add("SlateGray");
            this.AlternatingCmbBox.Items.Add("Snow");
            this.AlternatingCmbBox.Items.Add("SpringGreen");
            this.AlternatingCmbBox.Items.Add("SteelBlue");
            this.AlternatingCmbBox.Items.Add("Tan");
            this.AlternatingCmbBox.Items.Add("Teal");
            this.AlternatingCmbBox.Items.Add("Thistle");
            this.AlternatingCmbBox.Items.Add("Tomato");
            this.AlternatingCmbBox.Items.Add("Transparent");
            this.AlternatingCmbBox.Items.Add("Turquoise");
            this.AlternatingCmbBox.Items.Add("Violet");
            this.AlternatingCmbBox.Items.Add("Wheat");
            this.AlternatingCmbBox.Items.Add("White");
            this.AlternatingCmbBox.Items.Add("WhiteSmoke");
            this.AlternatingCmbBox.Items.Add("Yellow");
            this.AlternatingCmbBox.Items.Add("YellowGreen");

            // The index is set before the handler is attached on the next statement, so no handler
            // in this class runs now and the Cyan assigned above stays as the visible color.
            AlternatingCmbBox.SelectedIndex = 20;

            AlternatingCmbBox.SelectedIndexChanged += new System.EventHandler(AlternatingCmbBox_SelectedIndexChanged);

            // Third row at y 108, 43 pixels below the second, a wider gap than the 36 between the
            // first two rows; Resize later sets a uniform 16 pixels between the bottom of one
            // check box and the top of the next row.
            this.AltertextChkbox.Location = new System.Drawing.Point(25, 108);
            this.AltertextChkbox.Name = "checkBox3";
            this.AltertextChkbox.Size = new System.Drawing.Size(17, 22);
            this.AltertextChkbox.TabIndex = 5;
            this.AltertextChkbox.Text = "AltertextChkbox";

            this.Altertext.Location = new System.Drawing.Point(50, 108);
            this.Altertext.Name = "textBox3";
            this.Altertext.Size = new System.Drawing.Size(85, 22);
            this.Altertext.Font = new Font(System.Drawing.FontFamily.GenericMonospace, (float)8.00, FontStyle.Bold);
            this.Altertext.Text = "AlterText";
            
            
            // Black background with white text is set directly and matches what case 7 of the
            // handler would do, because the handler is attached only after the index is set below.
            this.AltertextCmbBox.BackColor = System.Drawing.Color.Black;
            this.AltertextCmbBox.ForeColor = System.Drawing.Color.White;
            this.AltertextCmbBox.Location = new System.Drawing.Point(150, 108);
            this.AltertextCmbBox.Name = "linkLabel3";
            this.AltertextCmbBox.Size = new System.Drawing.Size(140, 22);
            this.AltertextCmbBox.Text = "";
            
            // Tab indices 5 and 6 make this the last row reached by tabbing.
            this.AltertextCmbBox.TabIndex = 6;
            this.AltertextCmbBox.TabStop = true;
            this.AltertextCmbBox.Font = new Font(System.Drawing.FontFamily.GenericMonospace, (float)8.00, FontStyle.Regular); 


            // Third copy of the same list; its positions feed AltertextCmbBox_SelectedIndexChanged
            // and must stay aligned with its cases.
            this.AltertextCmbBox.Items.Add("AliceBlue");
            this.AltertextCmbBox.Items.Add("AntiqueWhite");
            this.AltertextCmbBox.Items.Add("Aqua");
            this.AltertextCmbBox.Items.Add("Aquamarine");
            this.AltertextCmbBox.Items.Add("Azure");
            this.AltertextCmbBox.Items.Add("Beige");
            this.AltertextCmbBox.Items.Add("Bisque");
            // Index 7, the starting and default text color.
            this.AltertextCmbBox.Items.Add("Black");
            this.AltertextCmbBox.Items.Add("BlanchedAlmond");
            this.AltertextCmbBox.Items.Add("Blue");
            this.AltertextCmbBox.Items.Add("BlueViolet");
            this.AltertextCmbBox.Items.Add("Brown");
            this.AltertextCmbBox.Items.Add("BurlyWood");
            this.AltertextCmbBox.Items.Add("CadetBlue");
            this.AltertextCmbBox.Items.Add("Chartreuse");
            this.AltertextCmbBox.Items.Add("Chocolate");
            this.AltertextCmbBox.Items.Add("Coral");
            this.AltertextCmbBox.Items.Add("CornflowerBlue");
            this.AltertextCmbBox.Items.Add("Cornsilk");
            this.AltertextCmbBox.Items.Add("Crimson");
            this.AltertextCmbBox.Items.Add("Cyan");
            this.AltertextCmbBox.Items.Add("DarkBlue");
            this.AltertextCmbBox.Items.Add("DarkCyan");
            this.AltertextCmbBox.Items.Add("DarkGoldenrod");
            this.AltertextCmbBox.Items.Add("DarkGray");
            this.AltertextCmbBox.Items.Add("DarkGreen");
            this.AltertextCmbBox.Items.Add("DarkKhaki");
            this.AltertextCmbBox.Items.Add("DarkMagenta");
            this.AltertextCmbBox.Items.Add("DarkOliveGreen");
            this.AltertextCmbBox.Items.Add("DarkOrange");
            this.AltertextCmbBox.Items.Add("DarkOrchid");
            this.AltertextCmbBox.Items.Add("DarkRed");
            this.AltertextCmbBox.Items.Add("DarkSalmon");
            this.AltertextCmbBox.Items.Add("DarkSeaGreen");
            this.AltertextCmbBox.Items.Add("DarkSlateBlue");
            this.AltertextCmbBox.Items.Add("DarkSlateGray");
            this.AltertextCmbBox.Items.Add("DarkTurquoise");
            this.AltertextCmbBox.Items.Add("DarkViolet");
            this.AltertextCmbBox.Items.Add("DarkPink");
            this.AltertextCmbBox.Items.Add("DeepSkyBlue");
            this.AltertextCmbBox.Items.Add("DimGray");
            this.AltertextCmbBox.Items.Add("DodgerBlue");
            this.AltertextCmbBox.Items.Add("Firebrick");
            this.AltertextCmbBox.Items.Add("FloralWhite");
            this.AltertextCmbBox.Items.Add("ForestGreen");
            this.AltertextCmbBox.Items.Add("Fuchsia");
            this.AltertextCmbBox.Items.Add("Gainsboro");
            this.AltertextCmbBox.Items.Add("GhostWhite");
            this.AltertextCmbBox.Items.Add("Gold");
            this.AltertextCmbBox.Items.Add("Goldenrod");
            this.AltertextCmbBox.Items.Add("Gray");
            this.AltertextCmbBox.Items.Add("Green");
            this.AltertextCmbBox.Items.Add("GreenYellow");
            this.AltertextCmbBox.Items.Add("Honeydew");
            this.AltertextCmbBox.Items.Add("HotPink");
            this.AltertextCmbBox.Items.Add("IndianRed");
            this.AltertextCmbBox.Items.Add("Indigo");
            this.AltertextCmbBox.Items.Add("Ivory");
            this.AltertextCmbBox.Items.Add("Khaki");
            this.AltertextCmbBox.Items.Add("Lavender");
            this.AltertextCmbBox.Items.Add("LavenderBlush");
            this.AltertextCmbBox.Items.Add("LawnGreen");
            this.AltertextCmbBox.Items.Add("LemonChiffon");
            this.AltertextCmbBox.Items.Add("LightBlue");
            this.AltertextCmbBox.Items.Add("LightCoral");
            this.AltertextCmbBox.Items.Add("LightCyan");
            this.AltertextCmbBox.Items.Add("LightGoldenrodYellow");
            this.AltertextCmbBox.Items.Add("LightGray");
            this.AltertextCmbBox.Items.Add("LightGreen");
            this.AltertextCmbBox.Items.Add("LightPink");
            this.AltertextCmbBox.Items.Add("LightSalmon");
            this.AltertextCmbBox.Items.Add("LightSeaGreen");
            this.AltertextCmbBox.Items.Add("LightSkyBlue");
            this.AltertextCmbBox.Items.Add("LightSlateGray");
            this.AltertextCmbBox.Items.Add("LightSteelBlue");
            this.AltertextCmbBox.Items.Add("LightYellow");
            this.AltertextCmbBox.Items.Add("Lime");
            this.AltertextCmbBox.Items.Add("LimeGreen");
            this.AltertextCmbBox.Items.Add("Linen");
            this.AltertextCmbBox.Items.Add("Magenta");
            this.AltertextCmbBox.Items.Add("Maroon");
            this.AltertextCmbBox.Items.Add("MediumAquamarine");
            this.AltertextCmbBox.Items.Add("MediumBlue");
            this.AltertextCmbBox.Items.Add("MediumOrchid");
            this.AltertextCmbBox.Items.Add("MediumPurple");
            this.AltertextCmbBox.Items.Add("MediumSeaGreen");
            this.AltertextCmbBox.Items.Add("MediumSlateBlue");
            this.AltertextCmbBox.Items.Add("MediumSpringGreen");
            this.AltertextCmbBox.Items.Add("MediumTurquoise");
            this.AltertextCmbBox.Items.Add("MediumVioletRed");
            this.AltertextCmbBox.Items.Add("MidnightBlue");
            this.AltertextCmbBox.Items.Add("MintCream");
            this.AltertextCmbBox.Items.Add("MistyRose");
            this.AltertextCmbBox.Items.Add("Moccasin");
            this.AltertextCmbBox.Items.Add("NavajoWhite");
            this.AltertextCmbBox.Items.Add("Navy");
            this.AltertextCmbBox.Items.Add("OldLace");
            this.AltertextCmbBox.Items.Add("Olive");
            this.AltertextCmbBox.Items.Add("OliveDrab");
            this.AltertextCmbBox.Items.Add("Orange");
            this.AltertextCmbBox.Items.Add("OrangeRed");
            this.AltertextCmbBox.Items.Add("Orchid");
            this.AltertextCmbBox.Items.Add("PaleGoldenrod");
            this.AltertextCmbBox.Items.Add("PaleGreen");
            this.AltertextCmbBox.Items.Add("PaleTurquoise");
            this.AltertextCmbBox.Items.Add("PaleVioletRed");
            this.AltertextCmbBox.Items.Add("PapayaWhip");
            this.AltertextCmbBox.Items.Add("PeachPuff");
            this.AltertextCmbBox.Items.Add("Peru");
            this.AltertextCmbBox.Items.Add("Pink");
            this.AltertextCmbBox.Items.Add("Plum");
            this.AltertextCmbBox.Items.Add("PowderBlue");
            this.AltertextCmbBox.Items.Add("Purple");
            this.AltertextCmbBox.Items.Add("Red");
            this.AltertextCmbBox.Items.Add("RosyBrown");
            this.AltertextCmbBox.Items.Add("RoyalBlue");
            this.AltertextCmbBox.Items.Add("SaddleBrown");
            this.AltertextCmbBox.Items.Add("Salmon");
            this.AltertextCmbBox.Items.Add("SandyBrown");
            this.AltertextCmbBox.Items.Add("SeaGreen");
            this.AltertextCmbBox.Items.Add("SeaShell");
            this.AltertextCmbBox.Items.Add("Sienna");
            this.AltertextCmbBox.Items.Add("Silver");
            this.AltertextCmbBox.Items.Add("SkyBlue");
            this.AltertextCmbBox.Items.Add("SlateBlue");
            this.AltertextCmbBox.Items.Add("SlateGray");
            this.AltertextCmbBox.Items.Add("Snow");
            this.AltertextCmbBox.Items.Add("SpringGreen");
            this.AltertextCmbBox.Items.Add("SteelBlue");
            this.AltertextCmbBox.Items.Add("Tan");
            this.AltertextCmbBox.Items.Add("Teal");
            this.AltertextCmbBox.Items.Add("Thistle");
            this.AltertextCmbBox.Items.Add("Tomato");
            this.AltertextCmbBox.Items.Add("Transparent");
            this.AltertextCmbBox.Items.Add("Turquoise");
            this.AltertextCmbBox.Items.Add("Violet");
            this.AltertextCmbBox.Items.Add("Wheat");
            this.AltertextCmbBox.Items.Add("White");
            this.AltertextCmbBox.Items.Add("WhiteSmoke");
            this.AltertextCmbBox.Items.Add("Yellow");
            this.AltertextCmbBox.Items.Add("YellowGreen");

            // Selects Black without running any handler in this class, because the subscription
            // follows on the next statement.
            AltertextCmbBox.SelectedIndex = 7;

            AltertextCmbBox.SelectedIndexChanged += new System.EventHandler(AltertextCmbBox_SelectedIndexChanged);


            // With Dpi scaling and a 96-dpi base, the pixel values above are treated as 96-dpi
            // units and scaled up on denser screens.
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            // AutoScroll adds scroll bars when controls end up outside the client area, which can
            // happen after Resize lays them out against the full working area.
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.White;
            // Client area of 320 by 180; the Resize handler is not attached yet, so this size
            // change does not run the layout code.
            this.ClientSize = new System.Drawing.Size(320, 180);

            
            // Each row's three controls are added together; controls added earlier sit higher in
            // the z-order, so where two overlap, the earlier one is drawn in front.
            this.Controls.Add(this.Altertext);
            this.Controls.Add(this.AltertextChkbox);
            this.Controls.Add(this.AltertextCmbBox);
            

            this.Controls.Add(this.AlternatingCmbBox);
            this.Controls.Add(this.Alternating);
            this.Controls.Add(this.AlternatingChkbox);

            this.Controls.Add(this.BackgroundChkbox);
            this.Controls.Add(this.Background);
            this.Controls.Add(this.BackgroundCmbBox);


            // Assigning Menu shows AppMenu's Done item and submenu on this form's menu bar.
            this.Menu = AppMenu;
			this.Name = "Form1";
			this.Text = "Appearence";
            this.ResumeLayout(false);

            // Attached last, so layout recalculation starts only with Resize events raised after
            // construction; until then the fixed coordinates set above apply.
            this.Resize += new EventHandler(SDAppearanceForm_Resize);

        }
        /// <summary>
        /// NewH and NewW keep the last working-area height and width. Being fields, they survive
        /// between calls, so a Resize whose orientation matches no branch reuses the previous
        /// values, which are zero before the first match.
        /// </summary>
        int NewH;
        int NewW;
        int Original_Height;

        /// <summary>
        /// Lays out row one from fractions of the working area and rows two and three by offsets
        /// from row one. With a 320 by 240 area: check box x = (int)24.96 - 3 = 21, y = 48, height
        /// 24; caption x 49, y 52, size 108 by 28; list x = 49 + 108 + 5 = 162, width 137. Row two
        /// then sits at y = 48 + 24 + 16 = 88 and row three at 88 + 24 + 16 = 128.
        /// </summary>
        private void SDAppearanceForm_Resize(object sender, EventArgs e)
        {
            // Each of the four orientations updates NewH and NewW; 180 is portrait, as 0 is.
            if (SystemSettings.ScreenOrientation ==
    ScreenOrientation.Angle0 || SystemSettings.ScreenOrientation == ScreenOrientation.Angle180)
            {
                // Both branches read the same working-area values, so the orientation test only
                // decides whether NewH and NewW are refreshed at all.
                NewH = Screen.PrimaryScreen.WorkingArea.Height;
                NewW = Screen.PrimaryScreen.WorkingArea.Width;
            }
            else if ((SystemSettings.ScreenOrientation ==
    ScreenOrientation.Angle90) || (SystemSettings.ScreenOrientation ==
    ScreenOrientation.Angle270))
            {
                NewH = Screen.PrimaryScreen.WorkingArea.Height;
                NewW = Screen.PrimaryScreen.WorkingArea.Width;
            }

           
            // The cast truncates toward zero before the 3-pixel shift, so on a 320-wide area 24.96
            // becomes 24 and then 21; the top edge is 20% of the height, 48 on a 240-high area.
            BackgroundChkbox.Location = new Point((int)(NewW* 0.078)-3, (int)(NewH*0.2));
            // Width stays a fixed 17 while height follows the screen at 10% of the height, for
            // example 24 on a 240-high area.
            BackgroundChkbox.Size = new Size(17, (int)(NewH*0.1));

            // The +4 drops the caption's top slightly below the check box and list tops, which
            // stay at exactly 20% of the height.
            Background.Location = new Point((int)(NewW*0.156), (int)(NewH*0.2)+4);
            Background.Size = new Size((int)(NewW*0.34), (int)(NewH*0.12));


            // The list starts 5 pixels right of the caption's right edge, so it reads the
            // caption's Location and Width set just above; moving this line before them would
            // place the list from the previous layout's values.
            BackgroundCmbBox.Location = new Point(Background.Location.X + Background.Width + 5, (int)(NewH*0.2));
            // The right edge lands at 15.6% + 34% + 43% of the width plus 5 pixels, less
            // truncation; on a 320-wide area that is 162 + 137 = 299, inside the width.
            BackgroundCmbBox.Size = new Size((int)(NewW*0.43), (int)(NewH*0.12));

            // Row two copies row one's x and starts 16 pixels below the bottom of the first check
            // box, so it depends on row one having been positioned earlier in this same call.
            AlternatingChkbox.Location = new Point(BackgroundChkbox.Location.X, BackgroundChkbox.Location.Y + BackgroundChkbox.Height + 16);
            // Copies row one's size, the fixed width of 17 and the screen-based height, so the
            // check boxes stay identical.
            AlternatingChkbox.Size = new Size(BackgroundChkbox.Width, BackgroundChkbox.Height);

            // Caption and list in row two share the check box's y, without row one's +4 caption
            // offset.
            Alternating.Location = new Point(Background.Location.X, AlternatingChkbox.Location.Y);
            Alternating.Size = new Size(Background.Width, Background.Height);

            // Reusing the first list's x keeps the three lists in one column even when the caption
            // width changes with the screen.
            AlternatingCmbBox.Location = new Point(BackgroundCmbBox.Location.X, AlternatingChkbox.Location.Y);
            AlternatingCmbBox.Size = new Size(BackgroundCmbBox.Width, BackgroundCmbBox.Height);

            // Row three chains from row two the same way: row two's y plus its height plus 16,
            // e.g. 88 + 24 + 16 = 128 on a 240-high area.
            AltertextChkbox.Location = new Point(BackgroundChkbox.Location.X, AlternatingChkbox.Location.Y + AlternatingChkbox.Height + 16);
            AltertextChkbox.Size = new Size(BackgroundChkbox.Width, BackgroundChkbox.Height);

            Altertext.Location = new Point(Background.Location.X, AltertextChkbox.Location.Y);
            Altertext.Size = new Size(Background.Width, Background.Height);

            // Same x and size as the first list, so all three lists stay in one column of equal
            // width after every resize.
            AltertextCmbBox.Location = new Point(BackgroundCmbBox.Location.X, AltertextChkbox.Location.Y);
            AltertextCmbBox.Size = new Size(BackgroundCmbBox.Width, BackgroundCmbBox.Height);

        }
        /// <summary>
        /// Turns the selected position into a Color through a fixed switch and paints the list with
        /// it. ForeColor is reset to black first, and only the dark entries such as Black, Blue,
        /// Navy and Purple set it back to white, so the text color after a pick depends only on the
        /// new index. An index outside 0 to 140, including -1 when nothing is selected, matches no
        /// case and leaves BackColor unchanged with black text.
        /// </summary>
        private void AltertextCmbBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // SelectedIndex is read once; the switch never looks at the item text, so only the
            // position ties an entry to its color.
            int index = AltertextCmbBox.SelectedIndex;
            // Resetting before the switch keeps a light pick made after a dark one from inheriting
            // white text.
            AltertextCmbBox.ForeColor = System.Drawing.Color.Black;
            switch (index)
            {
                case 0:
                        // Case numbers follow the list's insertion order: 0 is AliceBlue, the
                        // first item added.
                        AltertextCmbBox.BackColor = System.Drawing.Color.AliceBlue;
                        break;
                case 1:
                        AltertextCmbBox.BackColor = System.Drawing.Color.AntiqueWhite;
                        break;
                case 2:
                        AltertextCmbBox.BackColor = System.Drawing.Color.Aqua;
                        break;
                case 3:
                        AltertextCmbBox.BackColor = System.Drawing.Color.Aquamarine;
                        break;
                case 4:
                        AltertextCmbBox.BackColor = System.Drawing.Color.Azure;
                        break;
                case 5:
                        AltertextCmbBox.BackColor = System.Drawing.Color.Beige;
                        break;
                case 6:
                        AltertextCmbBox.BackColor = System.Drawing.Color.Bisque;
                        break;
                case 7:
                        // Index 7, the starting value for this list; Black with white text is also
                        // what the constructor and Default set directly.
                        AltertextCmbBox.BackColor = System.Drawing.Color.Black;
                        AltertextCmbBox.ForeColor = System.Drawing.Color.White;
                        break;
                case 8:
                        AltertextCmbBox.BackColor = System.Drawing.Color.BlanchedAlmond;
                        break;
                case 9:
                        // Blue turns the text white here, and the background and row lists do the
                        // same for this index.
                        AltertextCmbBox.BackColor = System.Drawing.Color.Blue;
                        AltertextCmbBox.ForeColor = System.Drawing.Color.White;
                        break;
                case 10:
                        AltertextCmbBox.BackColor = System.Drawing.Color.BlueViolet;
                        break;
                case 11:
                        AltertextCmbBox.BackColor = System.Drawing.Color.Brown;
                        break;
                case 12:
                        AltertextCmbBox.BackColor = System.Drawing.Color.BurlyWood;
                        break;
                case 13:
                        AltertextCmbBox.BackColor = System.Drawing.Color.CadetBlue;
                        break;
                case 14:
                        AltertextCmbBox.BackColor = System.Drawing.Color.Chartreuse;
                        break;
                case 15:
                        AltertextCmbBox.BackColor = System.Drawing.Color.Chocolate;
                        break;
                case 16:
                        AltertextCmbBox.BackColor = System.Drawing.Color.Coral;
                        break;
                case 17:
                        AltertextCmbBox.BackColor = System.Drawing.Color.CornflowerBlue;
                        break;
                case 18:
                        AltertextCmbBox.BackColor = System.Drawing.Color.Cornsilk;
                        break;
                case 19:
                        AltertextCmbBox.BackColor = System.Drawing.Color.Crimson;
                        break;
                case 20:
                        AltertextCmbBox.BackColor = System.Drawing.Color.Cyan;
                        break;
                case 21:
                        AltertextCmbBox.BackColor = System.Drawing.Color.DarkBlue;
                        AltertextCmbBox.ForeColor = System.Drawing.Color.White;
                        break;
                case 22:
                        AltertextCmbBox.BackColor = System.Drawing.Color.DarkCyan;
                        break;
                case 23:
                        AltertextCmbBox.BackColor = System.Drawing.Color.DarkGoldenrod;
                        break;
                case 24:
                        AltertextCmbBox.BackColor = System.Drawing.Color.DarkGray;
                        break;
                case 25:
                        AltertextCmbBox.BackColor = System.Drawing.Color.DarkGreen;
                        AltertextCmbBox.ForeColor = System.Drawing.Color.White;
                        break;
                case 26:
                        AltertextCmbBox.BackColor = System.Drawing.Color.DarkKhaki;
                        break;
                case 27:
                        AltertextCmbBox.BackColor = System.Drawing.Color.DarkMagenta;
                        AltertextCmbBox.ForeColor = System.Drawing.Color.White;
                        break;
                case 28:
                        AltertextCmbBox.BackColor = System.Drawing.Color.DarkOliveGreen;
                        AltertextCmbBox.ForeColor = System.Drawing.Color.White;
                        break;
                case 29:
                        AltertextCmbBox.BackColor = System.Drawing.Color.DarkOrange;
                        break;
                case 30:
                        AltertextCmbBox.BackColor = System.Drawing.Color.DarkOrchid;
                        break;
                case 31:
                        AltertextCmbBox.BackColor = System.Drawing.Color.DarkRed;
                        AltertextCmbBox.ForeColor = System.Drawing.Color.White;
                        break;
                case 32:
                        AltertextCmbBox.BackColor = System.Drawing.Color.DarkSalmon;
                        break;
                case 33:
                        AltertextCmbBox.BackColor = System.Drawing.Color.DarkSeaGreen;
                        break;
                case 34:
                        AltertextCmbBox.BackColor = System.Drawing.Color.DarkSlateBlue;
                        AltertextCmbBox.ForeColor = System.Drawing.Color.White;
                        break;
                case 35:
                        AltertextCmbBox.BackColor = System.Drawing.Color.DarkSlateGray;
                        AltertextCmbBox.ForeColor = System.Drawing.Color.White;
                        break;
                case 36:
                        AltertextCmbBox.BackColor = System.Drawing.Color.DarkTurquoise;
                        break;
                case 37:
                        AltertextCmbBox.BackColor = System.Drawing.Color.DarkViolet;
                        break;
                case 38:
                        AltertextCmbBox.BackColor = System.Drawing.Color.DeepPink;
                        break;
                case 39:
                        AltertextCmbBox.BackColor = System.Drawing.Color.DeepSkyBlue;
                        break;
                case 40:
                        AltertextCmbBox.BackColor = System.Drawing.Color.DimGray;
                        AltertextCmbBox.ForeColor = System.Drawing.Color.White;
                        break;
                case 41:
                        AltertextCmbBox.BackColor = System.Drawing.Color.DodgerBlue;
                        break;
                case 42:
                        AltertextCmbBox.BackColor = System.Drawing.Color.Firebrick;
                        AltertextCmbBox.ForeColor = System.Drawing.Color.White;
                        break;
                case 43:
                        AltertextCmbBox.BackColor = System.Drawing.Color.FloralWhite;
                        break;
                case 44:
                        AltertextCmbBox.BackColor = System.Drawing.Color.ForestGreen;
                        break;
                case 45:
                        AltertextCmbBox.BackColor = System.Drawing.Color.Fuchsia;
                        break;
                case 46:
                        AltertextCmbBox.BackColor = System.Drawing.Color.Gainsboro;
                        break;
                case 47:
                        AltertextCmbBox.BackColor = System.Drawing.Color.GhostWhite;
                        break;
                case 48:
                        AltertextCmbBox.BackColor = System.Drawing.Color.Gold;
                        break;
                case 49:
                        AltertextCmbBox.BackColor = System.Drawing.Color.Goldenrod;
                        break;
                case 50:
                        AltertextCmbBox.BackColor = System.Drawing.Color.Gray;
                        break;
                case 51:
                        AltertextCmbBox.BackColor = System.Drawing.Color.Green;
                        break;
                case 52:
                        AltertextCmbBox.BackColor = System.Drawing.Color.GreenYellow;
                        break;
                case 53:
                        AltertextCmbBox.BackColor = System.Drawing.Color.Honeydew;
                        break;
                case 54:
                        AltertextCmbBox.BackColor = System.Drawing.Color.HotPink;
                        break;
                case 55:
                        AltertextCmbBox.BackColor = System.Drawing.Color.IndianRed;
                        break;
                case 56:
                        AltertextCmbBox.BackColor = System.Drawing.Color.Indigo;
                        AltertextCmbBox.ForeColor = System.Drawing.Color.White;
                        break;
                case 57:
                        AltertextCmbBox.BackColor = System.Drawing.Color.Ivory;
                        break;
                case 58:
                        AltertextCmbBox.BackColor = System.Drawing.Color.Khaki;
                        break;
                case 59:
                        AltertextCmbBox.BackColor = System.Drawing.Color.Lavender;
                        break;
                case 60:
                        AltertextCmbBox.BackColor = System.Drawing.Color.LavenderBlush;
                        break;
                case 61:
                        AltertextCmbBox.BackColor = System.Drawing.Color.LawnGreen;
                        break;
                case 62:
                        AltertextCmbBox.BackColor = System.Drawing.Color.LemonChiffon;
                        break;
                case 63:
                        AltertextCmbBox.BackColor = System.Drawing.Color.LightBlue;
                        break;
                case 64:
                        AltertextCmbBox.BackColor = System.Drawing.Color.LightCoral;
                        break;
                case 65:
                        AltertextCmbBox.BackColor = System.Drawing.Color.LightCyan;
                        break;
                case 66:
                        AltertextCmbBox.BackColor = System.Drawing.Color.LightGoldenrodYellow;
                        break;
                case 67:
                        AltertextCmbBox.BackColor = System.Drawing.Color.LightGray;
                        break;
                case 68:
                        AltertextCmbBox.BackColor = System.Drawing.Color.LightGreen;
                        break;
                case 69:
                        AltertextCmbBox.BackColor = System.Drawing.Color.LightPink;
                        break;
                case 70:
                        AltertextCmbBox.BackColor = System.Drawing.Color.LightSalmon;
                        break;
                case 71:
                        AltertextCmbBox.BackColor = System.Drawing.Color.LightSeaGreen;
                        break;
                case 72:
                        AltertextCmbBox.BackColor = System.Drawing.Color.LightSkyBlue;
                        break;
                case 73:
                        AltertextCmbBox.BackColor = System.Drawing.Color.LightSlateGray;
                        break;
                case 74:
                        AltertextCmbBox.BackColor = System.Drawing.Color.LightSteelBlue;
                        break;
                case 75:
                        AltertextCmbBox.BackColor = System.Drawing.Color.LightYellow;
                        break;
                case 76:
                        AltertextCmbBox.BackColor = System.Drawing.Color.Lime;
                        break;
                case 77:
                        AltertextCmbBox.BackColor = System.Drawing.Color.LimeGreen;
                        break;
                case 78:
                        AltertextCmbBox.BackColor = System.Drawing.Color.Linen;
                        break;
                case 79:
                        AltertextCmbBox.BackColor = System.Drawing.Color.Magenta;
                        break;
                case 80:
                        AltertextCmbBox.BackColor = System.Drawing.Color.Maroon;
                        AltertextCmbBox.ForeColor = System.Drawing.Color.White;
                        break;
                case 81:
                        AltertextCmbBox.BackColor = System.Drawing.Color.MediumAquamarine;
                        AltertextCmbBox.ForeColor = System.Drawing.Color.White;
                        break;
                case 82:
                        // MediumBlue gets white text in this list and in the background list,
                        // while the row list keeps the black text from the reset for the same
                        // index.
                        AltertextCmbBox.BackColor = System.Drawing.Color.MediumBlue;
                        AltertextCmbBox.ForeColor = System.Drawing.Color.White;
                        break;
                case 83:
                        AltertextCmbBox.BackColor = System.Drawing.Color.MediumOrchid;
                        AltertextCmbBox.ForeColor = System.Drawing.Color.White;
                        break;
                case 84:
                        AltertextCmbBox.BackColor = System.Drawing.Color.MediumPurple;
                        break;
                case 85:
                        AltertextCmbBox.BackColor = System.Drawing.Color.MediumSeaGreen;
                        break;
                case 86:
                        AltertextCmbBox.BackColor = System.Drawing.Color.MediumSlateBlue;
                        break;
                case 87:
                        AltertextCmbBox.BackColor = System.Drawing.Color.MediumSpringGreen;
                        break;
                case 88:
                        AltertextCmbBox.BackColor = System.Drawing.Color.MediumTurquoise;
                        break;
                case 89:
                        AltertextCmbBox.BackColor = System.Drawing.Color.MediumVioletRed;
                        break;
                case 90:
                        AltertextCmbBox.BackColor = System.Drawing.Color.MidnightBlue;
                        AltertextCmbBox.ForeColor = System.Drawing.Color.White;
                        break;
                case 91:
                        AltertextCmbBox.BackColor = System.Drawing.Color.MintCream;
                        break;
                case 92:
                        AltertextCmbBox.BackColor = System.Drawing.Color.MistyRose;
                        break;
                case 93:
                        AltertextCmbBox.BackColor = System.Drawing.Color.Moccasin;
                        break;
                case 94:
                        AltertextCmbBox.BackColor = System.Drawing.Color.NavajoWhite;
                        break;
                case 95:
                        AltertextCmbBox.BackColor = System.Drawing.Color.Navy;
                        AltertextCmbBox.ForeColor = System.Drawing.Color.White;
                        break;
                case 96:
                        AltertextCmbBox.BackColor = System.Drawing.Color.OldLace;
                        break;
                case 97:
                        AltertextCmbBox.BackColor = System.Drawing.Color.Olive;
                        break;
                case 98:
                        AltertextCmbBox.BackColor = System.Drawing.Color.OliveDrab;
                        break;
                case 99:
                        AltertextCmbBox.BackColor = System.Drawing.Color.Orange;
                        break;
                case 100:
                        AltertextCmbBox.BackColor = System.Drawing.Color.OrangeRed;
                        break;
                case 101:
                        AltertextCmbBox.BackColor = System.Drawing.Color.Orchid;
                        break;
                case 102:
                        AltertextCmbBox.BackColor = System.Drawing.Color.PaleGoldenrod;
                        break;
                case 103:
                        AltertextCmbBox.BackColor = System.Drawing.Color.PaleGreen;
                        break;
                case 104:
                        AltertextCmbBox.BackColor = System.Drawing.Color.PaleTurquoise;
                        break;
                case 105:
                        AltertextCmbBox.BackColor = System.Drawing.Color.PaleVioletRed;
                        break;
                case 106:
                        AltertextCmbBox.BackColor = System.Drawing.Color.PapayaWhip;
                        break;
                case 107:
                        AltertextCmbBox.BackColor = System.Drawing.Color.PeachPuff;
                        break;
                case 108:
                        AltertextCmbBox.BackColor = System.Drawing.Color.Peru;
                        break;
                case 109:
                        AltertextCmbBox.BackColor = System.Drawing.Color.Pink;
                        break;
                case 110:
                        AltertextCmbBox.BackColor = System.Drawing.Color.Plum;
                        break;
                case 111:
                        AltertextCmbBox.BackColor = System.Drawing.Color.PowderBlue;
                        break;
                case 112:
                        AltertextCmbBox.BackColor = System.Drawing.Color.Purple;
                        AltertextCmbBox.ForeColor = System.Drawing.Color.White;
                        break;
                case 113:
                        AltertextCmbBox.BackColor = System.Drawing.Color.Red;
                        break;
                case 114:
                        AltertextCmbBox.BackColor = System.Drawing.Color.RosyBrown;
                        break;
                case 115:
                        AltertextCmbBox.BackColor = System.Drawing.Color.RoyalBlue;
                        break;
                case 116:
                        AltertextCmbBox.BackColor = System.Drawing.Color.SaddleBrown;
                        break;
                case 117:
                        AltertextCmbBox.BackColor = System.Drawing.Color.Salmon;
                        break;
                case 118:
                        AltertextCmbBox.BackColor = System.Drawing.Color.SandyBrown;
                        break;
                case 119:
                        AltertextCmbBox.BackColor = System.Drawing.Color.SeaGreen;
                        break;
                case 120:
                        AltertextCmbBox.BackColor = System.Drawing.Color.SeaShell;
                        break;
                case 121:
                        AltertextCmbBox.BackColor = System.Drawing.Color.Sienna;
                        break;
                case 122:
                        AltertextCmbBox.BackColor = System.Drawing.Color.Silver;
                        break;
                case 123:
                        AltertextCmbBox.BackColor = System.Drawing.Color.SkyBlue;
                        break;
                case 124:
                        AltertextCmbBox.BackColor = System.Drawing.Color.SlateBlue;
                        break;
                case 125:
                        AltertextCmbBox.BackColor = System.Drawing.Color.SlateGray;
                        break;
                case 126:
                        AltertextCmbBox.BackColor = System.Drawing.Color.Snow;
                        break;
                case 127:
                        AltertextCmbBox.BackColor = System.Drawing.Color.SpringGreen;
                        break;
                case 128:
                        AltertextCmbBox.BackColor = System.Drawing.Color.SteelBlue;
                        break;
                case 129:
                        AltertextCmbBox.BackColor = System.Drawing.Color.Tan;
                        break;
                case 130:
                        AltertextCmbBox.BackColor = System.Drawing.Color.Teal;
                        break;
                case 131:
                        AltertextCmbBox.BackColor = System.Drawing.Color.Thistle;
                        break;
                case 132:
                        AltertextCmbBox.BackColor = System.Drawing.Color.Tomato;
                        break;
                case 133:
                        // Color.Transparent is assigned like any other color, and Done later
                        // passes it as this row's color.
                        AltertextCmbBox.BackColor = System.Drawing.Color.Transparent;
                        break;
                case 134:
                        AltertextCmbBox.BackColor = System.Drawing.Color.Turquoise;
                        break;
                case 135:
                        AltertextCmbBox.BackColor = System.Drawing.Color.Violet;
                        break;
                case 136:
                        AltertextCmbBox.BackColor = System.Drawing.Color.Wheat;
                        break;
                case 137:
                        // White keeps the black text from the reset, since only the dark cases
                        // turn text white.
                        AltertextCmbBox.BackColor = System.Drawing.Color.White;
                        break;
                case 138:
                        AltertextCmbBox.BackColor = System.Drawing.Color.WhiteSmoke;
                        break;
                case 139:
                        AltertextCmbBox.BackColor = System.Drawing.Color.Yellow;
                        break;
                case 140:
                        // 140 is the last case, matching YellowGreen as the final item; a higher
                        // index cannot come from this list as it is filled.
                        AltertextCmbBox.BackColor = System.Drawing.Color.YellowGreen;
                        break;
            }

        }
        /// <summary>
        /// Same position-to-color mapping as the text-color list, applied to AlternatingCmbBox. Its
        /// set of white-text cases differs from the other two lists, so one color can show black
        /// text here and white text in another list; each switch has to be edited on its own when
        /// the text color for a given entry changes.
        /// </summary>
        private void AlternatingCmbBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            int index = AlternatingCmbBox.SelectedIndex;
            // Without this reset, choosing Cyan after Navy would keep the white text set by the
            // Navy case.
            AlternatingCmbBox.ForeColor = System.Drawing.Color.Black;
            switch (index)
            {
                case 0:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.AliceBlue;
                    break;
                case 1:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.AntiqueWhite;
                    break;
                case 2:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.Aqua;
                    break;
                case 3:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.Aquamarine;
                    break;
                case 4:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.Azure;
                    break;
                case 5:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.Beige;
                    break;
                case 6:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.Bisque;
                    break;
                case 7:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.Black;
                    AlternatingCmbBox.ForeColor = System.Drawing.Color.White;
                    break;
                case 8:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.BlanchedAlmond;
                    break;
                case 9:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.Blue;
                    AlternatingCmbBox.ForeColor = System.Drawing.Color.White;
                    break;
                case 10:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.BlueViolet;
                    break;
                case 11:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.Brown;
                    break;
                case 12:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.BurlyWood;
                    break;
                case 13:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.CadetBlue;
                    break;
                case 14:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.Chartreuse;
                    break;
                case 15:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.Chocolate;
                    break;
                case 16:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.Coral;
                    break;
                case 17:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.CornflowerBlue;
                    break;
                case 18:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.Cornsilk;
                    break;
                case 19:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.Crimson;
                    break;
                case 20:
                    // Case 20 matches the starting Cyan; it does not run during construction,
                    // because this handler is wired after the index is set.
                    AlternatingCmbBox.BackColor = System.Drawing.Color.Cyan;
                    break;
                case 21:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.DarkBlue;
                    AlternatingCmbBox.ForeColor = System.Drawing.Color.White;
                    break;
                case 22:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.DarkCyan;
                    break;
                case 23:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.DarkGoldenrod;
                    break;
                case 24:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.DarkGray;
                    break;
                case 25:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.DarkGreen;
                    AlternatingCmbBox.ForeColor = System.Drawing.Color.White;
                    break;
                case 26:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.DarkKhaki;
                    break;
                case 27:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.DarkMagenta;
                    AlternatingCmbBox.ForeColor = System.Drawing.Color.White;
                    break;
                case 28:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.DarkOliveGreen;
                    AlternatingCmbBox.ForeColor = System.Drawing.Color.White;
                    break;
                case 29:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.DarkOrange;
                    break;
                case 30:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.DarkOrchid;
                    break;
                case 31:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.DarkRed;
                    AlternatingCmbBox.ForeColor = System.Drawing.Color.White;
                    break;
                case 32:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.DarkSalmon;
                    break;
                case 33:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.DarkSeaGreen;
                    break;
                case 34:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.DarkSlateBlue;
                    AlternatingCmbBox.ForeColor = System.Drawing.Color.White;
                    break;
                case 35:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.DarkSlateGray;
                    AlternatingCmbBox.ForeColor = System.Drawing.Color.White;
                    break;
                case 36:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.DarkTurquoise;
                    break;
                case 37:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.DarkViolet;
                    break;
                case 38:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.DeepPink;
                    break;
                case 39:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.DeepSkyBlue;
                    break;
                case 40:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.DimGray;
                    AlternatingCmbBox.ForeColor = System.Drawing.Color.White;
                    break;
                case 41:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.DodgerBlue;
                    break;
                case 42:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.Firebrick;
                    AlternatingCmbBox.ForeColor = System.Drawing.Color.White;
                    break;
                case 43:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.FloralWhite;
                    break;
                case 44:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.ForestGreen;
                    break;
                case 45:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.Fuchsia;
                    break;
                case 46:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.Gainsboro;
                    break;
                case 47:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.GhostWhite;
                    break;
                case 48:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.Gold;
                    break;
                case 49:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.Goldenrod;
                    break;
                case 50:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.Gray;
                    break;
                case 51:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.Green;
                    break;
                case 52:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.GreenYellow;
                    break;
                case 53:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.Honeydew;
                    break;
                case 54:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.HotPink;
                    break;
                case 55:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.IndianRed;
                    break;
                case 56:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.Indigo;
                    AlternatingCmbBox.ForeColor = System.Drawing.Color.White;
                    break;
                case 57:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.Ivory;
                    break;
                case 58:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.Khaki;
                    break;
                case 59:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.Lavender;
                    break;
                case 60:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.LavenderBlush;
                    break;
                case 61:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.LawnGreen;
                    break;
                case 62:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.LemonChiffon;
                    break;
                case 63:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.LightBlue;
                    break;
                case 64:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.LightCoral;
                    break;
                case 65:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.LightCyan;
                    break;
                case 66:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.LightGoldenrodYellow;
                    break;
                case 67:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.LightGray;
                    break;
                case 68:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.LightGreen;
                    break;
                case 69:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.LightPink;
                    break;
                case 70:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.LightSalmon;
                    break;
                case 71:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.LightSeaGreen;
                    break;
                case 72:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.LightSkyBlue;
                    break;
                case 73:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.LightSlateGray;
                    break;
                case 74:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.LightSteelBlue;
                    break;
                case 75:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.LightYellow;
                    break;
                case 76:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.Lime;
                    break;
                case 77:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.LimeGreen;
                    break;
                case 78:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.Linen;
                    break;
                case 79:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.Magenta;
                    break;
                case 80:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.Maroon;
                    AlternatingCmbBox.ForeColor = System.Drawing.Color.White;
                    break;
                case 81:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.MediumAquamarine;
                    AlternatingCmbBox.ForeColor = System.Drawing.Color.White;
                    break;
                case 82:
                    // MediumBlue keeps the black text from the reset in this list only; the
                    // background and text-color lists switch it to white.
                    AlternatingCmbBox.BackColor = System.Drawing.Color.MediumBlue;
                    break;
                case 83:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.MediumOrchid;
                    AlternatingCmbBox.ForeColor = System.Drawing.Color.White;
                    break;
                case 84:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.MediumPurple;
                    break;
                case 85:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.MediumSeaGreen;
                    break;
                case 86:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.MediumSlateBlue;
                    break;
                case 87:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.MediumSpringGreen;
                    break;
                case 88:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.MediumTurquoise;
                    break;
                case 89:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.MediumVioletRed;
                    break; 
                case 90:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.MidnightBlue;
                    AlternatingCmbBox.ForeColor = System.Drawing.Color.White;
                    break;
                case 91:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.MintCream;
                    break;
                case 92:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.MistyRose;
                    break;
                case 93:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.Moccasin;
                    break;
                case 94:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.NavajoWhite;
                    break;
                case 95:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.Navy;
                    AlternatingCmbBox.ForeColor = System.Drawing.Color.White;
                    break;
                case 96:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.OldLace;
                    break;
                case 97:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.Olive;
                    break;
                case 98:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.OliveDrab;
                    break;
                case 99:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.Orange;
                    break;
                case 100:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.OrangeRed;
                    break;
                case 101:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.Orchid;
                    break;
                case 102:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.PaleGoldenrod;
                    break;
                case 103:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.PaleGreen;
                    break;
                case 104:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.PaleTurquoise;
                    break;
                case 105:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.PaleVioletRed;
                    break;
                case 106:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.PapayaWhip;
                    break;
                case 107:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.PeachPuff;
                    break;
                case 108:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.Peru;
                    break;
                case 109:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.Pink;
                    break;
                case 110:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.Plum;
                    break;
                case 111:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.PowderBlue;
                    break;
                case 112:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.Purple;
                    AlternatingCmbBox.ForeColor = System.Drawing.Color.White;
                    break;
                case 113:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.Red;
                    break;
                case 114:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.RosyBrown;
                    break;
                case 115:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.RoyalBlue;
                    break;
                case 116:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.SaddleBrown;
                    break;
                case 117:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.Salmon;
                    break;
                case 118:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.SandyBrown;
                    break;
                case 119:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.SeaGreen;
                    break;
                case 120:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.SeaShell;
                    break;
                case 121:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.Sienna;
                    break;
                case 122:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.Silver;
                    break;
                case 123:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.SkyBlue;
                    break;
                case 124:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.SlateBlue;
                    break;
                case 125:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.SlateGray;
                    break;
                case 126:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.Snow;
                    break;
                case 127:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.SpringGreen;
                    break;
                case 128:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.SteelBlue;
                    break;
                case 129:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.Tan;
                    break;
                case 130:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.Teal;
                    break;
                case 131:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.Thistle;
                    break;
                case 132:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.Tomato;
                    break;
                case 133:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.Transparent;
                    break;
                case 134:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.Turquoise;
                    break;
                case 135:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.Violet;
                    break;
                case 136:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.Wheat;
                    break;
                case 137:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.White;
                    break;
                case 138:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.WhiteSmoke;
                    break;
                case 139:
                    AlternatingCmbBox.BackColor = System.Drawing.Color.Yellow;
                    break;
                case 140:
                    // Final case; an index past 140, or -1, falls out of the switch with BackColor
                    // unchanged.
                    AlternatingCmbBox.BackColor = System.Drawing.Color.YellowGreen;
                    break;
            }

        }
        /// <summary>
        /// Maps the background list's position to a Color in the same way; it is the only one of
        /// the three handlers that runs during construction, because it is attached before
        /// SelectedIndex is set. It turns the text white for more entries than the other two,
        /// including BlueViolet, Brown, DarkViolet, DodgerBlue and SaddleBrown.
        /// </summary>
        private void BackgroundCmbBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            int index = BackgroundCmbBox.SelectedIndex;
            // The black reset runs on every pick, including the construction-time pick of White,
            // so the list ends construction with black text on white.
            BackgroundCmbBox.ForeColor = System.Drawing.Color.Black;
            switch (index)
            {
                case 0:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.AliceBlue;
                    break;
                case 1:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.AntiqueWhite;
                    break;
                case 2:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.Aqua;
                    break;
                case 3:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.Aquamarine;
                    break;
                case 4:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.Azure;
                    break;
                case 5:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.Beige;
                    break;
                case 6:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.Bisque;
                    break;
                case 7:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.Black;
                    BackgroundCmbBox.ForeColor = System.Drawing.Color.White;
                    break;
                case 8:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.BlanchedAlmond;
                    break;
                case 9:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.Blue;
                    BackgroundCmbBox.ForeColor = System.Drawing.Color.White;
                    break;
                case 10:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.BlueViolet;
                    // BlueViolet gets white text in this list only; the other two lists leave it
                    // black.
                    BackgroundCmbBox.ForeColor = System.Drawing.Color.White;
                    break;
                case 11:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.Brown;
                    BackgroundCmbBox.ForeColor = System.Drawing.Color.White;
                    break;
                case 12:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.BurlyWood;
                    break;
                case 13:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.CadetBlue;
                    break;
                case 14:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.Chartreuse;
                    break;
                case 15:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.Chocolate;
                    break;
                case 16:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.Coral;
                    break;
                case 17:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.CornflowerBlue;
                    break;
                case 18:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.Cornsilk;
                    break;
                case 19:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.Crimson;
                    break;
                case 20:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.Cyan;
                    break;
                case 21:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.DarkBlue;
                    BackgroundCmbBox.ForeColor = System.Drawing.Color.White;
                    break;
                case 22:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.DarkCyan;
                    break;
                case 23:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.DarkGoldenrod;
                    break;
                case 24:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.DarkGray;
                    break;
                case 25:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.DarkGreen;
                    BackgroundCmbBox.ForeColor = System.Drawing.Color.White;
                    break;
                case 26:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.DarkKhaki;
                    break;
                case 27:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.DarkMagenta;
                    BackgroundCmbBox.ForeColor = System.Drawing.Color.White;
                    break;
                case 28:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.DarkOliveGreen;
                    BackgroundCmbBox.ForeColor = System.Drawing.Color.White;
                    break;
                case 29:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.DarkOrange;
                    break;
                case 30:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.DarkOrchid;
                    break;
                case 31:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.DarkRed;
                    BackgroundCmbBox.ForeColor = System.Drawing.Color.White;
                    break;
                case 32:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.DarkSalmon;
                    break;
                case 33:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.DarkSeaGreen;
                    break;
                case 34:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.DarkSlateBlue;
                    BackgroundCmbBox.ForeColor = System.Drawing.Color.White;
                    break;
                case 35:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.DarkSlateGray;
                    BackgroundCmbBox.ForeColor = System.Drawing.Color.White;
                    break;
                case 36:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.DarkTurquoise;
                    break;
                case 37:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.DarkViolet;
                    BackgroundCmbBox.ForeColor = System.Drawing.Color.White;
                    break;
                case 38:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.DeepPink;
                    break;
                case 39:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.DeepSkyBlue;
                    break;
                case 40:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.DimGray;
                    BackgroundCmbBox.ForeColor = System.Drawing.Color.White;
                    break;
                case 41:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.DodgerBlue;
                    // DodgerBlue turns the text white here, while the row and text-color lists
                    // keep black text on it.
                    BackgroundCmbBox.ForeColor = System.Drawing.Color.White;
                    break;
                case 42:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.Firebrick;
                    BackgroundCmbBox.ForeColor = System.Drawing.Color.White;
                    break;
                case 43:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.FloralWhite;
                    break;
                case 44:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.ForestGreen;
                    break;
                case 45:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.Fuchsia;
                    break;
                case 46:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.Gainsboro;
                    break;
                case 47:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.GhostWhite;
                    break;
                case 48:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.Gold;
                    break;
                case 49:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.Goldenrod;
                    break;
                case 50:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.Gray;
                    break;
                case 51:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.Green;
                    break;
                case 52:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.GreenYellow;
                    break;
                case 53:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.Honeydew;
                    break;
                case 54:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.HotPink;
                    break;
                case 55:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.IndianRed;
                    break;
                case 56:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.Indigo;
                    BackgroundCmbBox.ForeColor = System.Drawing.Color.White;
                    break;
                case 57:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.Ivory;
                    break;
                case 58:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.Khaki;
                    break;
                case 59:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.Lavender;
                    break;
                case 60:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.LavenderBlush;
                    break;
                case 61:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.LawnGreen;
                    break;
                case 62:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.LemonChiffon;
                    break;
                case 63:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.LightBlue;
                    break;
                case 64:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.LightCoral;
                    break;
                case 65:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.LightCyan;
                    break;
                case 66:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.LightGoldenrodYellow;
                    break;
                case 67:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.LightGray;
                    break;
                case 68:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.LightGreen;
                    break;
                case 69:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.LightPink;
                    break;
                case 70:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.LightSalmon;
                    break;
                case 71:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.LightSeaGreen;
                    break;
                case 72:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.LightSkyBlue;
                    break;
                case 73:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.LightSlateGray;
                    break;
                case 74:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.LightSteelBlue;
                    break;
                case 75:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.LightYellow;
                    break;
                case 76:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.Lime;
                    break;
                case 77:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.LimeGreen;
                    break;
                case 78:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.Linen;
                    break;
                case 79:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.Magenta;
                    break;
                case 80:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.Maroon;
                    BackgroundCmbBox.ForeColor = System.Drawing.Color.White;
                    break;
                case 81:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.MediumAquamarine;
                    BackgroundCmbBox.ForeColor = System.Drawing.Color.White;
                    break;
                case 82:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.MediumBlue;
                    BackgroundCmbBox.ForeColor = System.Drawing.Color.White;
                    break;
                case 83:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.MediumOrchid;
                    BackgroundCmbBox.ForeColor = System.Drawing.Color.White;
                    break;
                case 84:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.MediumPurple;
                    break;
                case 85:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.MediumSeaGreen;
                    break;
                case 86:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.MediumSlateBlue;
                    break;
                case 87:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.MediumSpringGreen;
                    break;
                case 88:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.MediumTurquoise;
                    break;
                case 89:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.MediumVioletRed;
                    break;
                case 90:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.MidnightBlue;
                    BackgroundCmbBox.ForeColor = System.Drawing.Color.White;
                    break;
                case 91:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.MintCream;
                    break;
                case 92:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.MistyRose;
                    break;
                case 93:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.Moccasin;
                    break;
                case 94:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.NavajoWhite;
                    break;
                case 95:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.Navy;
                    BackgroundCmbBox.ForeColor = System.Drawing.Color.White;
                    break;
                case 96:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.OldLace;
                    break;
                case 97:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.Olive;
                    break;
                case 98:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.OliveDrab;
                    break;
                case 99:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.Orange;
                    break;
                case 100:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.OrangeRed;
                    break;
                case 101:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.Orchid;
                    break;
                case 102:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.PaleGoldenrod;
                    break;
                case 103:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.PaleGreen;
                    break;
                case 104:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.PaleTurquoise;
                    break;
                case 105:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.PaleVioletRed;
                    break;
                case 106:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.PapayaWhip;
                    break;
                case 107:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.PeachPuff;
                    break;
                case 108:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.Peru;
                    break;
                case 109:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.Pink;
                    break;
                case 110:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.Plum;
                    break;
                case 111:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.PowderBlue;
                    break;
                case 112:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.Purple;
                    BackgroundCmbBox.ForeColor = System.Drawing.Color.White;
                    break;
                case 113:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.Red;
                    break;
                case 114:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.RosyBrown;
                    break;
                case 115:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.RoyalBlue;
                    break;
                case 116:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.SaddleBrown;
                    // SaddleBrown gets white text only in this list.
                    BackgroundCmbBox.ForeColor = System.Drawing.Color.White;
                    break;
                case 117:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.Salmon;
                    break;
                case 118:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.SandyBrown;
                    break;
                case 119:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.SeaGreen;
                    break;
                case 120:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.SeaShell;
                    break;
                case 121:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.Sienna;
                    break;
                case 122:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.Silver;
                    break;
                case 123:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.SkyBlue;
                    break;
                case 124:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.SlateBlue;
                    break;
                case 125:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.SlateGray;
                    break;
                case 126:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.Snow;
                    break;
                case 127:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.SpringGreen;
                    break;
                case 128:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.SteelBlue;
                    break;
                case 129:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.Tan;
                    break;
                case 130:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.Teal;
                    break;
                case 131:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.Thistle;
                    break;
                case 132:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.Tomato;
                    break;
                case 133:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.Transparent;
                    break;
                case 134:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.Turquoise;
                    break;
                case 135:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.Violet;
                    break;
                case 136:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.Wheat;
                    break;
                case 137:
                    // Case 137, White, is where the constructor's SelectedIndex assignment lands,
                    // and also Default's.
                    BackgroundCmbBox.BackColor = System.Drawing.Color.White;
                    break;
                case 138:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.WhiteSmoke;
                    break;
                case 139:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.Yellow;
                    break;
                case 140:
                    BackgroundCmbBox.BackColor = System.Drawing.Color.YellowGreen;
                    break;
            }

        }
        /// <summary>
        /// Packs the current state into one Appcustom, raises AppDoneEvent and then closes. The
        /// colors come from the combo boxes' BackColor, not from the item names, so subscribers get
        /// whatever the switches assigned, and the names travel separately as Text. The delegate is
        /// invoked directly, so at least one subscriber must be attached before Done is pressed;
        /// with none, the static field is null and the call throws before Close runs.
        /// </summary>
        private void DoneMenuItem_Click(object sender, EventArgs e)
        {
            // Arguments go in as three colors, then three check states, then three texts, each
            // group in background, row, text order; Appcustom's constructor has to take them in
            // that order. Subscribers run synchronously here, before the form closes, so they can
            // still read the form's public controls.
            appDoneHandler(this, new Appcustom(BackgroundCmbBox.BackColor, AlternatingCmbBox.BackColor, AltertextCmbBox.BackColor, BackgroundChkbox.Checked, AlternatingChkbox.Checked, AltertextChkbox.Checked, BackgroundCmbBox.Text, AlternatingCmbBox.Text, AltertextCmbBox.Text));
            // Close follows the event, so a subscriber that throws keeps this line from running
            // and the form stays open.
            this.Close();
        }

        /// <summary>
        /// Restores the starting selections, White, Cyan and Black, and sets the check boxes to
        /// unchecked, checked, unchecked. The constructor leaves all three unchecked, so this is
        /// the only code in this class that checks the row box. Nothing is reported until Done.
        /// </summary>
        private void DefaultMenuItem_Click(object sender, EventArgs e)
        {
            BackgroundChkbox.Checked = false;
            // SelectedIndexChanged fires only when the index actually changes, so the explicit
            // BackColor on the next line gives White even when 137 is already selected.
            BackgroundCmbBox.SelectedIndex = 137;
            // When the handler has run, this reassigns the same White; ForeColor is left to
            // whatever the handler or an earlier pick set.
            BackgroundCmbBox.BackColor = System.Drawing.Color.White;

            AlternatingChkbox.Checked = true;
            // If the index moves to 20, the row handler runs case 20 and sets black text; the next
            // line then repeats Cyan.
            AlternatingCmbBox.SelectedIndex = 20;
            AlternatingCmbBox.BackColor = System.Drawing.Color.Cyan;

            AltertextChkbox.Checked = false;
            // When the index changes to 7 the handler also turns the text white; the BackColor
            // line alone would not, since it touches only the background.
            AltertextCmbBox.SelectedIndex = 7;
            AltertextCmbBox.BackColor = System.Drawing.Color.Black;
           
        }

        /// <summary>
        /// Closes without raising AppDoneEvent, so subscribers keep whatever colors they already
        /// had, and the picks made in the lists are discarded with the form.
        /// </summary>
        private void CancelMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }

    }
  
}
