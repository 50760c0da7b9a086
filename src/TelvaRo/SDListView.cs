/*
 * ListView subclass whose private constructor lets only its own code create it.
 */
using System.Windows.Forms;

namespace TelvaRo
{
	internal class SDListView : ListView
	{
		private SDListView()
		{
		}

        ~SDListView()
			{
			}

        private void Initialize()
			{
			}

	}
}
