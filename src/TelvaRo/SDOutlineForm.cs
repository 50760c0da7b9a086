namespace TelvaRo
{
    /// <summary>
    /// Base of the outline screens: the list, the editor and the template list.
    /// </summary>
    public class SDOutlineForm : SDBaseForm
    {
    }
}
