/*
 * Flag set of movement axes; Both is 3, both bits set.
 */
using System;

namespace CnControls {
	[Flags]
	public enum ControlMovementDirection{
		Horizontal = 1,
		Vertical = 2,
		Both = Horizontal | Vertical
	}
}
