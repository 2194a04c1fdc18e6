/*
 * Forwards localization calls to the native SDK through Natives. String arguments are copied into
 * unmanaged memory, passed by pointer and freed once the native call returns.
 */
using AOT;
using System;
using System.Runtime.InteropServices;
using TalriNix.SDK.Tools;

namespace TalriNix.SDK.ForwardClasses {
    public static class Strings {
        public static void activateLocalization(int index) {
            Natives.stringsActivateLocalizationIndex(index);
        }

        public static void activateLocalization(string short_lang) {
            IntPtr ptr = Tools.Convert.StringToPtr(short_lang);
            Natives.stringsActivateLocalizationShortName(ptr);
            Marshal.FreeHGlobal(ptr);
        }

        public static int activateNextLocalization() {
            return Natives.stringsActivateNextLocalization();
        }

        public static int activatePrevLocalization() {
            return Natives.stringsActivatePrevLocalization();
        }

        public static int getActiveLocalizationIndex() {
            return Natives.stringsGetActiveLocalizationIndex();
        }

        public static string getActiveLocalizationShort() {
            return Natives.stringsGetActiveLocalizationShort();
        }

        public static string getProperty(string key) {

            
            // allocateString makes an ANSI copy of the key. For a null or empty key the pointer
            // stays zero, and release then throws.
            Utils.IntPtrWriter NativeTemp = new Utils.IntPtrWriter();            
            NativeTemp.allocateString(key);

            IntPtr ptr = Natives.stringsGetPropertyStr(NativeTemp.ptr());
            // The key buffer is freed before reading. The result is read from the separate pointer
            // the native call returned.
            NativeTemp.release();

            string res = null;                      
            // The result is parsed as an Int32 character count followed by one Int32 per
            // character, so "ok" takes 4 + 2×4 = 12 bytes.
            res = new Utils.IntPtrReader(ptr).readString();
            return res;
        }//func

    }//cls
}//namespace
