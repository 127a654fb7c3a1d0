/*
 * Marker attribute; marking it obsolete as an error makes any use of it fail compilation.
 */
using System;

namespace ClrExtensions {
	[Obsolete ("Untested code shouldn't be in this release", true)]
	[AttributeUsage (AttributeTargets.All, AllowMultiple = false, Inherited = true)]
	public class UntestedAttribute : Attribute {}
}
