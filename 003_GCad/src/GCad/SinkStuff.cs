/*
 * Declares delegate types that hand a sender plus view, element-visualization, key-down or
 * key-press event arguments to subscribers.
 */
using System.Windows.Forms;
using GSys;
using GDef;

namespace GCad {
	public delegate void GQViewEventHandler(object sender, GQViewEventArgs ea);
	public delegate void VisualizeEleEventHandler(object sender, VisualizeEleEventArgs ea);
	public delegate void SomeKeyDownEventHandler(object sender, SomeKeyDownEventArgs ea);
	public delegate void SomeKeyPressEventHandler(object sender, SomeKeyPressEventArgs ea);
}
