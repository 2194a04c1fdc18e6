/*
 * Wraps a few native SDK calls and supplies two cursor structs for passing data across the native
 * boundary. IntPtrWriter fills unmanaged memory and IntPtrReader walks a pointer, each keeping a
 * running byte offset. Both use packed fields: 4-byte ints and bools, single bytes and 8-byte
 * longs. Arrays are prefixed by their element count. Memory from Marshal.AllocHGlobal or
 * StringToHGlobalAnsi is freed by release(). Memory from Natives.allocateMemory is left for the
 * native side.
 */
using UnityEngine;
using System.Runtime.InteropServices;
using System.Text;
using System;
using TalriNix.SDK.ForwardClasses;
using System.Runtime.CompilerServices;
using AOT;

namespace TalriNix.SDK {
	public class Utils {
		public static void showRateMe() {
			Natives.showRateMe();
		}

		/// <summary>
		/// Being a struct, a writer holds its pointer and offset by value, so calls need to go
		/// through the same variable.
		/// </summary>
		public struct IntPtrWriter {
			private IntPtr ptr_;
			private int pos_;
			private bool mem_release_;

			public void allocate(int size, bool native = false) {
				ptr_ = IntPtr.Zero;
				if (native) {
					ptr_ = Natives.allocateMemory(size);
					// mem_release_ false makes release() a no-op for this memory, so it stays
					// valid after the pointer is handed back to native code.
					mem_release_ = false;
				} else {
					ptr_ = Marshal.AllocHGlobal(size);
					mem_release_ = true;
				}
				if (ptr_ == IntPtr.Zero) {
					// A failed allocation throws instead of leaving a null pointer for later
					// writes.
					throw new Exception("[IntPtrExW::allocate] Cant allocate ptr_");
				}
				pos_ = 0;
			}

			public void allocateString(string str) {
				ptr_ = IntPtr.Zero;
				// Produces a null-terminated ANSI copy and marks it for freeing. The write offset
				// is not used for strings.
				ptr_ = Marshal.StringToHGlobalAnsi(str);
				if (ptr_ == IntPtr.Zero) {
					throw new Exception("[IntPtrExW::allocateString] Cant allocate string");
				}
				mem_release_ = true;
			}

			public void release() {
				if (ptr_ == IntPtr.Zero) {
					// After freeing managed memory ptr_ is reset to zero, so a second release() of
					// the same writer throws.
					throw new Exception("[IntPtrExW::release] Cant released ptr_");
				}
				if (mem_release_) {
					Marshal.FreeHGlobal(ptr_);
					ptr_ = IntPtr.Zero;
				}
			}

			public IntPtr ptr() {
				return ptr_;
			}

			public void writeBool(bool val) {
				// A bool is stored as a 4-byte 0 or 1, matching readBool.
				Marshal.WriteInt32(ptr_, pos_, Convert.ToInt32(val));
				pos_ += sizeof(int);
			}

			public void writeInt8(Byte val) {
				Marshal.WriteByte(ptr_, pos_, val);
				pos_ += sizeof(Byte);
			}

			public void writeInt8Array(byte[] bytes) {
				// A 3-byte array takes 4 + 3 = 7 bytes: the count, then the bytes.
				writeInt32(bytes.Length);
				for (int i = 0; i < bytes.Length; ++i) {
					writeInt8(bytes[i]);
				}
			}

			public void writeInt32(int val) {
				Marshal.WriteInt32(ptr_, pos_, val);
				pos_ += sizeof(int);
			}

			public void writeString(string str) {
				byte[] bytes = Encoding.Default.GetBytes(str);
				writeInt32(bytes.Length);
				writeInt8Array(bytes);
				writeInt8(0);
			}
		} //IntPtrWriter

		public struct IntPtrReader {
			private IntPtr ptr_;
			private int pos_;

			public IntPtrReader(IntPtr ptr) {
				ptr_ = ptr;
				pos_ = 0;
			}

			public IntPtr ptr() {
				return ptr_;
			}

			public void set_ptr(IntPtr ptr) {
				ptr_ = ptr;
				pos_ = 0;
			}

			public bool readBool() {
				// Any nonzero 4-byte value reads as true.
				bool res = Convert.ToBoolean(Marshal.ReadInt32(ptr_, pos_));
				pos_ += sizeof(int);
				return res;
			}

			public bool[] readBoolArray() {
				int len = readInt32();
				var bools = new bool[len];
				for (int i = 0; i < len; i++) {
					bools [i] = readBool();
				}
				return bools;
			}

			public int readInt32() {
				int res = Marshal.ReadInt32(ptr_, pos_);
				pos_ += sizeof(int);
				return res;
			}

			public int[] readInt32Array() {
				int len = readInt32();
				var ints = new int[len];
				for (int i = 0; i < len; i++) {
					ints[i] = readInt32();
				}
				return ints;
			}

			public long readInt64() {
				long res = Marshal.ReadInt64(ptr_, pos_);
				pos_ += sizeof(long);
				return res;
			}

			public long[] readInt64Array() {
				// Unlike the other arrays, this count prefix is 8 bytes long.
				long len = readInt64();
				var ints64 = new long[len];
				for (int i = 0; i < len; i++) {
					ints64[i] = readInt64();
				}
				return ints64;
			}

			public Byte readInt8() {
				Byte res = Marshal.ReadByte(ptr_, pos_);
				pos_ += sizeof(Byte);
				return res;
			}

			public Byte[] readInt8Array() {
				int len = readInt32();
				var bytes = new Byte[len];
				for (int i = 0; i < len; i++) {
					bytes[i] = readInt8();
				}
				return bytes;
			}

			public string readString() {
				StringBuilder sb = new StringBuilder();
				int len = readInt32();
				for (int i = 0; i < len; i++) {
					// Each character is read as a 4-byte value, so a 3-character string takes 4 +
					// 12 bytes.
					sb.Append((char)readInt32());
				}
				return sb.ToString();
			}

			public string[] readStringArray() {
				int len = readInt32();
				string[] strings = null;
				// A count of zero or less gives null instead of an empty array.
				if (len > 0) {
					strings = new string[len];
				}
				for (int i = 0; i < len; i++) {
					strings[i] = readString();
				}
				return strings;
			}
		} //IntPtrReader

		public static void track(string event_name, string event_params = null) {
			Debug.Log("******* [Analytics::track] EVENT : " + event_name + " *******");
			var writer = new IntPtrWriter();
			writer.allocateString(event_name);

			// Null or empty parameters reach native code as a null pointer instead of an allocated
			// empty string.
			if (String.IsNullOrEmpty(event_params)) {
				Natives.analyticsTrack(writer.ptr(), IntPtr.Zero);
				writer.release();
			} else {
				var writer_params = new IntPtrWriter();
				writer_params.allocateString(event_params);

				Natives.analyticsTrack(writer.ptr(), writer_params.ptr());
				writer_params.release();
				// Both ANSI copies are freed only after analyticsTrack returns.
				writer.release();
			}
		}
	} //TalriNix.SDK.Utils
} //TalriNix.SDK
