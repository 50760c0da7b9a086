/*
 * Holds the data for one named entry: its category, its creation and modification dates kept as
 * unparsed strings, and a private flag.
 */
namespace CyvoFen
{
    public class SDRecord
    {
        public string Name
        {
            get { return sName; }
            set { sName = value; }
        }

        public string Category
        {
            get { return sCategory; }
            set { sCategory = value; }
        }

        public string ModificationDate
        {
            get { return sModDate; }
            set { sModDate = value; }
        }

        public string CreationDate
        {
            get { return sCreDate; }
            set { sCreDate = value; }
        }

        public bool IsPrivate
        {
            get { return Private; }
            set { Private = value; }
        }

        /// <summary>
        /// Defaults to false, while the string fields start empty rather than null, so a fresh
        /// record reads as non-private with blank text.
        /// </summary>
        private bool Private;      
        private string sName = "";
        private string sCategory = "";
        private string sModDate = "";
        private string sCreDate = "";

        public SDRecord()
        {
        }
    }
}
