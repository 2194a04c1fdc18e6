using System;
using System.Runtime.InteropServices;
using UnityEngine;

namespace TalriNix.SDK.Tools {
	/// <summary>
	/// Conversions between managed values and the unmanaged memory that the native SDK reads and
	/// returns. Strings go as zero-terminated UTF-8 in HGlobal memory, freed with FreeHGlobal.
	/// </summary>
	internal static class Convert {
		public static IntPtr StringToPtr(string str) {
			return Utils.StringToUtf(str);
		}//func

		public static string PtrToString(IntPtr ptr, bool releaseMemory) {
			if (ptr == IntPtr.Zero) return null;
			string res = Marshal.PtrToStringUTF8(ptr);
			if (releaseMemory) Marshal.FreeHGlobal(ptr);
			return res;
		}//func

		public static IntPtr ByteArrayToPtr(byte[] data) {
			IntPtr ptr = Marshal.AllocHGlobal(data.Length);
			Marshal.Copy(data, 0, ptr, data.Length);
			return ptr;
		}//func

		/// <summary>
		/// Reads an image as IntPtrReader.readInt32ArrayWithSize lays it out: one Int32 a pixel,
		/// its bytes red, green, blue, alpha from the lowest.
		/// </summary>
		public static Natives.Image32 PtrToImage32(IntPtr ptr, bool releaseMemory) {
			Natives.Image32 image = new Natives.Image32();
			if (ptr == IntPtr.Zero) return image;
			int[] pixels = new Utils.IntPtrReader(ptr).readInt32ArrayWithSize(out image.width, out image.height);
			image.pixels = new Color32[pixels.Length];
			for (int i = 0; i < pixels.Length; i++) {
				image.pixels[i] = new Color32((byte) pixels[i], (byte) (pixels[i] >> 8), (byte) (pixels[i] >> 16), (byte) (pixels[i] >> 24));
			}
			if (releaseMemory) Marshal.FreeHGlobal(ptr);
			return image;
		}//func

		/// <summary>
		/// An array of string pointers; PtrToStringArray reads it back and can release it.
		/// </summary>
		public static IntPtr StringArrayToPtr(string[] strings, out int count) {
			count = strings.Length;
			IntPtr ptr = Marshal.AllocHGlobal(IntPtr.Size * count);
			for (int i = 0; i < count; i++) {
				Marshal.WriteIntPtr(ptr, i * IntPtr.Size, StringToPtr(strings[i]));
			}
			return ptr;
		}//func

		public static string[] PtrToStringArray(IntPtr ptr, int count, bool releaseMemory) {
			string[] res = new string[count];
			for (int i = 0; i < count; i++) {
				res[i] = PtrToString(Marshal.ReadIntPtr(ptr, i * IntPtr.Size), releaseMemory);
			}
			if (releaseMemory) Marshal.FreeHGlobal(ptr);
			return res;
		}//func
	}//cls
}//namespace
