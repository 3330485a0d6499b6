// Stand-in for the easing enum of the outside Spline/easing helper package (Spline.InterpConstantSpeed takes it).
using UnityEngine;

/// <summary>
/// Explicit values keep serialized easing choices stable if entries are reordered.
/// </summary>
public enum EasingType
{
	Step = 0,
	Linear = 1,
	Sine = 2,
	Quadratic = 3,
	Cubic = 4,
	Quartic = 5,
	Quintic = 6,
}
