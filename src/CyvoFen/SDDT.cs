/*
 * An abstract DataTable base type that adds only an empty parameterless constructor.
 */
using System.Data;

namespace CyvoFen
{
	public abstract class SDDT:DataTable
	{
		public SDDT()
		{
		}
	}
}
