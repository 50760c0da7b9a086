using System.Windows.Forms;

namespace TelvaRo
{
  public partial class SDUCItem
  {
    /// <summary>
    /// On the handheld the row's check box, indicator, note and drawing keep the focus the editor
    /// gives them. Mono's Windows Forms would move it on by itself on an arrow key; here the arrows
    /// go on to the editor's key handler, which moves it.
    /// </summary>
    protected override bool ProcessDialogKey(Keys keyData)
    {
      if ((keyData & Keys.KeyCode) >= Keys.Left && (keyData & Keys.KeyCode) <= Keys.Down)
        return false;
      return base.ProcessDialogKey(keyData);
    }

    /// <summary>
    /// Whether the row itself is shown. Visible also reads false for every row while the editor
    /// is not on screen, as while an outline is being opened, so the restacking reads this.
    /// </summary>
    public bool RowShown = true;

    protected override void SetVisibleCore(bool value)
    {
      RowShown = value;
      base.SetVisibleCore(value);
    }
  }
}
