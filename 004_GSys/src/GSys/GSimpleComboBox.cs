using System.Windows.Forms;

namespace GSys
{
    /// <summary>Combo box keeping a list of distinct entries (history of typed commands, searches).</summary>
    public class GSimpleComboBox : ComboBox
    {
        /// <summary>Adds s at the top or the end unless it is there; true when it was already there.</summary>
        public bool AddUniqueItem(string s, bool top)
        {
            bool found = Items.Contains(s);
            if (!found)
            {
                if (top) Items.Insert(0, s);
                else Items.Add(s);
            }
            return found;
        }

        public bool ApnUniqueItem(string s) { return AddUniqueItem(s, false); }
    }
}
