/*
 * Sends a named analytics event, with optional parameters, to the native layer. Each string is
 * copied into unmanaged memory through IntPtrWriter, the pointers are passed on, and the memory is
 * released afterwards.
 */
using System;
using TalriNix.SDK.ForwardClasses;

namespace TalriNix.SDK.ForwardClasses
{
	public class Analytics {
		public static void Track(string event_name, string event_params = null) {
			UnityEngine.Debug.Log("******* [Analytics::track] EVENT : " + event_name + " *******");

			Utils.IntPtrWriter event_name_writer = new Utils.IntPtrWriter();
			event_name_writer.allocateString(event_name);

			// Null or empty params are sent as a zero pointer instead of an allocated string.
			if (string.IsNullOrEmpty(event_params)) {
				TalriNix.SDK.Natives.analyticsTrack(event_name_writer.ptr(), IntPtr.Zero);
			} else {
				Utils.IntPtrWriter event_params_writer = new Utils.IntPtrWriter();
				event_params_writer.allocateString(event_params);
				TalriNix.SDK.Natives.analyticsTrack(event_name_writer.ptr(), event_params_writer.ptr());
				event_params_writer.release();
			}

			event_name_writer.release();
		}
	}
}
