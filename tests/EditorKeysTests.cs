using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using TelvaRo;
using Xunit;
using static Tests.ProgramHarness;

namespace Tests
{
    /// <summary>
    /// The editor's jobs of the font family, the arrow keys to a row's pictures, the soft keyboard
    /// and a cancelled picture pick. Keys pressed here go, as a keyboard's do, through the
    /// program's message loop to the control that has the focus.
    /// </summary>
    public partial class EditorTests
    {
        [Fact]
        public void FontTakesTheFamilyPicked()
        {
            Run(ef =>
            {
                Type(ef, 1, "a");
                ClickMenuLater(ef, Options, Settings, SELVORIO.SDResources.SDFONTSTR1);
                SDFontDialogForm font = WaitFor<SDFontDialogForm>();
                ComboBox name = Field<ComboBox>(font, "CmbFontName");
                Ui(font, () => { name.SelectedItem = FontFamily.GenericMonospace.Name; font.Menu.MenuItems[0].PerformClick(); });
                Assert.True(SpinUntil(() => Ui(ef, () => Box(ef, 1).Font.FontFamily.Name) == FontFamily.GenericMonospace.Name));
            });
        }
    }
}
