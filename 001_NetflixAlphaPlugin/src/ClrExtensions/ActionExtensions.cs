/*
 * Runs a delegate a given number of times; the int overload passes each 1-based pass count.
 */
using ClrExtensions;
using System;

namespace ClrExtensions
{
	public static class ActionExtensions
	{
		public static void Repeat(Action action, int occurances)
		{
			
			for (int i = 1; i <= occurances; i++) {
				action();
			}
		}
		
		public static void Repeat(Action<int> action, int occurances)
		{
			
			for (int i = 1; i <= occurances; i++) {
				action(i);
			}
		}
	}
}
