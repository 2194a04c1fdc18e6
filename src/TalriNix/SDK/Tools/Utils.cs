/*
 * Moves data between managed code and unmanaged buffers shared with the native SDK. StringToUtf
 * copies a string out as UTF-8. IntPtrReader walks a native buffer with a byte cursor, and
 * IntPtrWriter fills one the same way. Both advance their position on every call, so values must
 * be read in the order they were written. Arrays carry a leading Int32 count (Int64 for long
 * arrays), and bools take four bytes each.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace TalriNix.SDK.Tools {
	/// <summary>
	/// Класс для работы с указателями unmanaged-памяти, выделенной в рамках SDK из managed-кода
	/// </summary>
	internal class Utils {
		/// <summary>
		/// Конструктор класса не указывает, какое распределение памяти будет использовано (native / system)
		/// </summary>
		public Utils() { }
		public static IntPtr StringToUtf(string managedString) {
			// The array is one byte longer than the encoding and starts zeroed, so the last byte
			// ends the string. For example, "hé" encodes to 3 bytes and gets a 4-byte buffer. The
			// result comes from AllocHGlobal and is freed with FreeHGlobal.
			int encSize = System.Text.Encoding.UTF8.GetByteCount(managedString);
			byte[] data = new byte[encSize + 1];
			System.Text.Encoding.UTF8.GetBytes(managedString, 0, managedString.Length, data, 0);
			IntPtr dataPtr = Marshal.AllocHGlobal(data.Length);
			Marshal.Copy(data, 0, dataPtr, data.Length);
			return dataPtr;
		}

		/// <summary>
		/// Реализация объекта для чтения данных из нативного константного вектора
		/// Память необходимо выделять вручную
		/// </summary>
		public struct IntPtrReader {
			/// <summary>
			/// Being a struct, a copy keeps its own position, so reads through a copy do not move
			/// the original's cursor.
			/// </summary>
			private IntPtr ptr_;
			/// <summary>
			/// Byte offset of the next read. Each read advances it by the size of the value it
			/// takes.
			/// </summary>
			private Int32 pos_;

			public IntPtrReader(IntPtr ptr) {
				this.ptr_ = ptr;
				this.pos_ = 0;
			}//constr


			public IntPtr ptr() {
				return ptr_;
			}//func

			/// <summary>
			/// Points the reader at a new buffer and rewinds to its start.
			/// </summary>
			public void set_ptr(IntPtr ptr) {
				this.ptr_ = ptr;
				this.pos_ = 0;
			}//func

			public bool readBool() {
				// Any nonzero Int32 reads as true.
				bool res = System.Convert.ToBoolean(Marshal.ReadInt32(this.ptr_, this.pos_));
				this.pos_ = this.pos_ + sizeof(Int32);
				return res;
			}//func

			public bool[] readBoolArray() {
				int length = this.readInt32();
				bool[] res = new bool[length];
				for (int i = 0; i != length; ++i)
					res[i] = this.readBool();
				return res;
			}//func

			public Int32 readInt32() {
				Int32 res = Marshal.ReadInt32(this.ptr_, this.pos_);
				this.pos_ = this.pos_ + sizeof(Int32);
				return res;
			}//func

			public Int32[] readInt32Array() {
				int length = this.readInt32();
				Int32[] res = new Int32[length];
				for (int i = 0; i != length; ++i)
					res[i] = this.readInt32();
				return res;
			}//func

			/// <summary>
			/// The layout is the element count, then width, then height, then the elements. The
			/// count alone decides how many elements are read.
			/// </summary>
			public Int32[] readInt32ArrayWithSize(out int w, out int h) {
				int length = this.readInt32();
				w = this.readInt32();
				h = this.readInt32();

				Int32[] res = new Int32[length];
				for (int i = 0; i != length; ++i)
					res[i] = this.readInt32();
				return res;
			}//func

			public long readInt64() {
				long res = Marshal.ReadInt64(this.ptr_, this.pos_);
				this.pos_ = this.pos_ + sizeof(Int64);
				return res;
			}//func

			public long[] readInt64Array() {
				long length = this.readInt64();
				long[] res = new long[length];
				for (int i = 0; (long) i < length; ++i)
					res[i] = this.readInt64();
				return res;
			}//func

			public byte readInt8() {
				byte res = Marshal.ReadByte(this.ptr_, this.pos_);
				++this.pos_;
				return res;
			}//func

			public byte[] readInt8Array() {
				int length = this.readInt32();
				byte[] res = new byte[length];
				for (int i = 0; i != length; ++i)
					res[i] = this.readInt8();
				return res;
			}//func

			public string readString() {
				StringBuilder build = new StringBuilder();
				int length = this.readInt32();
				for (int i = 0; i != length; ++i)
					build.Append((Char) this.readInt32());
				return build.ToString();
			}//func

			public string[] readStringArray() {
				int length = this.readInt32();
				// A zero count returns null rather than an empty array.
				var res = length > 0 ? new string[length] : null;
				for (int i = 0; i != length; ++i)
					res[i] = this.readString();
				return res;
			}//func

		}//struct

		/// <summary>
		/// Объект для записи данных в нативный константный вектор
		/// Предпочтительно автоматическое выделение памяти 
		/// (присутствует возможность использовать маркер необходимости release)
		/// </summary>
		public struct IntPtrWriter {
			private IntPtr ptr_;
			private Int32 pos_;
			/// <summary>
			/// True when ptr_ came from AllocHGlobal or StringToHGlobalAnsi, in which case release
			/// frees it. False for memory from Natives.allocateMemory.
			/// </summary>
			private bool mem_release_;

			public void allocate(Int32 size)
			{
				allocate(size, false);
			}//func

			public void allocate(int size, bool native) {
				this.ptr_ = IntPtr.Zero;
				if (native) {
					this.ptr_ = Natives.allocateMemory(size);
					this.mem_release_ = false;
				}//if
				else {
					this.ptr_ = Marshal.AllocHGlobal(size);
					this.mem_release_ = true;
				}//else
				if (this.ptr_ == IntPtr.Zero) {
					throw new System.Exception("[IntPtrExW::allocate] Cant allocate ptr_");
				}//if
				this.pos_ = 0;
			}//func

			/// <param name="str">Managed string value</param>
			public void allocateString(string str) {
				// A null or empty string leaves ptr_ zero and mem_release_ unchanged, and returns
				// without allocating.
				this.ptr_ = IntPtr.Zero;

				if (string.IsNullOrEmpty(str))
					return;
				this.ptr_ = Marshal.StringToHGlobalAnsi(str);

				if (this.ptr_ == IntPtr.Zero) {
					throw new System.Exception("[IntPtrExW::allocateString] Cant allocate string");
				}
				this.mem_release_ = true;
			}

			public void release() {
				// Throws on a zero pointer, so releasing freed memory a second time throws. Native
				// memory keeps its pointer, so releasing it again does nothing.
				if (this.ptr_ == System.IntPtr.Zero) {
					throw new System.Exception("[IntPtrExW::release] Cant released ptr_");
				}//if
				if (this.mem_release_) {
					Marshal.FreeHGlobal(this.ptr_);
					this.ptr_ = System.IntPtr.Zero;
				}//if
			}//func

			public IntPtr ptr() {
				return this.ptr_;
			}//func

			public void writeBool(bool val) {
				Marshal.WriteInt32(this.ptr_, this.pos_, System.Convert.ToInt32(val));
				this.pos_ = this.pos_ + sizeof(Int32);
			}//func

			public void writeInt8(byte val) {
				Marshal.WriteByte(this.ptr_, this.pos_, val);
				++this.pos_;
			}//func

			/// <summary>
			/// Writes the raw bytes with no count prefix.
			/// </summary>
			public void writeInt8ArrayWithOutSize(byte[] bytes) {
				for (int i = 0; i != bytes.Length; ++i)
					this.writeInt8(bytes[i]);
			}//func

			public void writeInt8Array(byte[] bytes) {
				this.writeInt32(bytes.Length);
				for (int i = 0; i != bytes.Length; ++i)
					this.writeInt8(bytes[i]);
			}//func

			public void writeInt32(Int32 val) {
				Marshal.WriteInt32(this.ptr_, this.pos_, val);
				this.pos_ = this.pos_ + sizeof(Int32);
			}//func

			public void writeString(string str) {
				// The count is written here and again inside writeInt8Array, followed by a zero
				// byte. So "abc" becomes 3, 3, the three bytes, then 0, in 12 bytes total.
				byte[] bdst = System.Text.Encoding.Default.GetBytes(str);
				this.writeInt32(bdst.Length);
				this.writeInt8Array(bdst);
				this.writeInt8(0);
			}//func

		}//struct

		
	}//cls
}//namespace
