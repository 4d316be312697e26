using System.Windows.Forms;

namespace GSys
  {
  }//namespace GSys
