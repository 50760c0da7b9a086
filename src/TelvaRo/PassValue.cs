/*
 * Bundles a file name and a category, both fixed at construction and exposed read-only, and null
 * arguments are stored as given.
 */
namespace TelvaRo
{
    public class PassValue
    {
        private string m_FileName;
        private string m_Category;

        // コンストラクタ
        public PassValue(string filename, string category)
        {
            m_FileName = filename;
            m_Category = category;
        }

        // プロパティ
        public string FileName { get { return m_FileName; } }
        public string Category { get { return m_Category; } }
    }
}
