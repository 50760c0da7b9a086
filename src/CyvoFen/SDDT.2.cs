using System.Data;

namespace CyvoFen
{
    /// <summary>
    /// Abstract base that gives model tables a common DataTable type.
    /// </summary>
    public abstract class SDDT : DataTable
    {
        public SDDT()
        {
        }
    }
}
