using System.Windows.Forms;

namespace GSys
{
    /// <summary>Property grid page: it carries the page id of the tab page that shows it.</summary>
    public class GSysPropertyGrid : PropertyGrid
    {
        public int PId { get; set; }
    }
}
