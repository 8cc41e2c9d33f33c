/*
 * Declares two callback delegate types, each taking a native data pointer and size.
 */
using System;

namespace WaveLib
{
	public delegate void BufferDoneEventHandler (IntPtr data,int size);
	public delegate void BufferFillEventHandler (IntPtr data,int size);
}
