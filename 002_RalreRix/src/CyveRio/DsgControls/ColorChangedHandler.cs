/*
 * Declares an event delegate with the same sender and EventArgs signature as EventHandler.
 */
using System;

namespace CyveRio.DsgControls
{
 public delegate void ColorChangedHandler(object sender, EventArgs e);
}
