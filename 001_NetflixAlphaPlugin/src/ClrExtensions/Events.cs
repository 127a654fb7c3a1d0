using Microsoft.VisualBasic;
using System;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Linq.Expressions;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Security.Permissions;
using System.Threading;
using System.Windows.Forms;
using ClrExtensions;

namespace ClrExtensions
{
	public static class Events
	{
		/// <summary>
		/// Raise an event that do not send any custome EventArgs
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Raise(EventHandler @event, object sender, EventArgs e)
		{
			Thread.MemoryBarrier();
			if (@event != null) {
				@event(sender, e);
			}
		}
		
		/// <summary>
		/// Raise an event that is typed
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Raise<T>(EventHandler<T> @event, object sender, T e)
			where T : EventArgs
		{
			Thread.MemoryBarrier();
			if (@event != null) {
				@event(sender, e);
			}
		}
		
		/// <summary>
		/// Raise an event that do send an EventArgs
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Raise(EventHandler<EventArgs> @event, object sender)
		{
			Thread.MemoryBarrier();
			if (@event != null) {
				@event(sender, EventArgs.Empty);
			}
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Raise(EventHandler @event, object sender)
		{
			Thread.MemoryBarrier();
			if (@event != null) {
				@event(sender, EventArgs.Empty);
			}
		}
	}
}
