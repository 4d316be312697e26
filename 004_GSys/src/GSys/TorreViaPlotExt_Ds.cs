#pragma warning disable 1591

namespace GSys
{
	using System.Windows.Forms;
	
	




} // GSys
