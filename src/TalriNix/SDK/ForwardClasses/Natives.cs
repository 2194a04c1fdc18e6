/*
 * Exposes the functions of the native library "hcsdkunity" to C# through one static class. Each
 * extern declaration binds a native symbol by its exact EntryPoint string, and a public static
 * wrapper forwards the caller's arguments to it, almost always unchanged. Most wrappers pass raw
 * IntPtr values straight through, so callers own any unmanaged buffers they hand in. A few
 * wrappers take managed strings instead: they copy them into unmanaged ANSI buffers, call the
 * native function, copy any string result back, and free their buffers before returning.
 * Completion results for scores, loads, saves, server-save checks and purchases come back through
 * ProfileManager delegates registered here.
 */
using System;
using UnityEngine;
using System.Runtime.InteropServices;
using TalriNix.SDK.ForwardClasses;
using System.Security.Cryptography;
using TalriNix.SDK;

namespace TalriNix.SDK.ForwardClasses
{
    /// <summary>
    /// Holds no state of its own besides the library name constant, so whatever state these calls
    /// share, such as the active profile or the active localization, lives on the native side.
    /// </summary>
    public static class Natives
    {
        /// <summary>
        /// Used by every DllImport below. The runtime turns this bare name into the platform's
        /// library file name when it loads it, so no prefix or extension is written here.
        /// </summary>
        private const string lib_name = "hcsdkunity";
        #region DLLImports
        /// <summary>
        /// Starts the native side. It takes the screen size, a locale buffer passed as a raw
        /// pointer, the separate_files flag, the achievement count, rms_protocol and x_key. The
        /// pointer is forwarded as is, so the caller must keep the memory it names valid for at
        /// least the duration of the call.
        /// </summary>
        [DllImport(lib_name, EntryPoint = "nativeInit")]
        private static extern int nativeInit(int width, int height, IntPtr locales, bool separate_files, int achievements_count, int rms_protocol, int x_key);
        [DllImport(lib_name, EntryPoint = "nativeDeinit")]
        private static extern int nativeDeinit();
        /// <summary>
        /// Advances the native side by delta. The value goes through as a plain int with no
        /// scaling, so the caller chooses the unit.
        /// </summary>
        [DllImport(lib_name, EntryPoint = "nativeUpdate")]
        private static extern int nativeUpdate(int delta);
        [DllImport(lib_name, EntryPoint = "nativeDraw")]
        private static extern int nativeDraw();
        /// <summary>
        /// The three pointer entry points share one shape: an id telling simultaneous pointers
        /// apart, plus integer coordinates that go through unconverted.
        /// </summary>
        [DllImport(lib_name, EntryPoint = "nativePointerPressed")]
        private static extern int nativePointerPressed(int id, int x, int y);
        [DllImport(lib_name, EntryPoint = "nativePointerReleased")]
        private static extern int nativePointerReleased(int id, int x, int y);
        [DllImport(lib_name, EntryPoint = "nativePointerMoved")]
        private static extern int nativePointerMoved(int id, int x, int y);

        /// <summary>
        /// Banner calls are keyed by BannerType. Init also receives move_type, align and a
        /// position, and Play and Stop take only the same BannerType value.
        /// </summary>
        [DllImport(lib_name, EntryPoint = "nativeServerADInit")]
        private static extern void nativeServerADInit(int BannerType, int move_type, int align, int x, int y);
        [DllImport(lib_name, EntryPoint = "nativeServerADPlay")]
        private static extern void nativeServerADPlay(int BannerType);
        [DllImport(lib_name, EntryPoint = "nativeServerADStop")]
        private static extern void nativeServerADStop(int BannerType);

        /// <summary>
        /// Every article call takes channel_index, so each channel is set up, shown, hidden and
        /// queried separately from the others.
        /// </summary>
        [DllImport(lib_name, EntryPoint = "nativeServerArticlesInit")]
        private static extern void nativeServerArticlesInit(int channel_index);
        [DllImport(lib_name, EntryPoint = "nativeServerArticlesShowButton")]
        private static extern void nativeServerArticlesShowButton(int channel_index, int x, int y, int anchor);
        [DllImport(lib_name, EntryPoint = "nativeServerArticlesHideButton")]
        private static extern void nativeServerArticlesHideButton(int channel_index);
        [DllImport(lib_name, EntryPoint = "nativeServerArticlesHide")]
        private static extern void nativeServerArticlesHide(int channel_index);
        [DllImport(lib_name, EntryPoint = "nativeServerArticlesShow")]
        private static extern void nativeServerArticlesShow(int channel_index);
        /// <summary>
        /// Returns a C# bool. Without a MarshalAs attribute, P/Invoke marshals bool as a 4-byte
        /// Win32 BOOL by default, and the same applies to every bool parameter and return value in
        /// this class.
        /// </summary>
        [DllImport(lib_name, EntryPoint = "nativeServerArticlesIsShown")]
        private static extern bool nativeServerArticlesIsShown(int channel_index);
        [DllImport(lib_name, EntryPoint = "nativeServerArticlesGetArticlesQty")]
        private static extern int nativeServerArticlesGetArticlesQty(int channel_index, bool flag);
        [DllImport(lib_name, EntryPoint = "nativeServerArticlesIsSupported")]
        private static extern bool nativeServerArticlesIsSupported(int channel_index);

        /// <summary>
        /// Localizations can be selected by index or by a short name. The short name goes over as a
        /// raw pointer that the caller allocates and frees.
        /// </summary>
        [DllImport(lib_name, EntryPoint = "nativeStringsActivateLocalizationIndex")]
        private static extern void nativeStringsActivateLocalizationIndex(int index);
        [DllImport(lib_name, EntryPoint = "nativeStringsActivateLocalizationShortName")]
        private static extern void nativeStringsActivateLocalizationShortName(IntPtr short_lang);
        /// <summary>
        /// Next and Prev return an int that the wrappers pass back unchanged.
        /// </summary>
        [DllImport(lib_name, EntryPoint = "nativeStringsActivateNextLocalization")]
        private static extern int nativeStringsActivateNextLocalization();
        [DllImport(lib_name, EntryPoint = "nativeStringsActivatePrevLocalization")]
        private static extern int nativeStringsActivatePrevLocalization();
        [DllImport(lib_name, EntryPoint = "nativeStringsGetActiveLocalizationIndex")]
        private static extern int nativeStringsGetActiveLocalizationIndex();
        /// <summary>
        /// Native functions that return IntPtr hand back memory owned by the library. Nothing in
        /// this class frees such pointers; the wrappers either return them raw or copy the text out
        /// of them.
        /// </summary>
        [DllImport(lib_name, EntryPoint = "nativeStringsGetActiveLocalizationShort")]
        private static extern IntPtr nativeStringsGetActiveLocalizationShort();
        [DllImport(lib_name, EntryPoint = "nativeStringsGetLocalizationsFull")]
        private static extern IntPtr nativeStringsGetLocalizationsFull();
        [DllImport(lib_name, EntryPoint = "nativeStringsGetLocalizationsShort")]
        private static extern IntPtr nativeStringsGetLocalizationsShort();
        [DllImport(lib_name, EntryPoint = "nativeStringsGetLocalizationsUseSystemFont")]
        private static extern IntPtr nativeStringsGetLocalizationsUseSystemFont();
        /// <summary>
        /// The key is a caller-owned unmanaged pointer, and the result is returned raw.
        /// </summary>
        [DllImport(lib_name, EntryPoint = "nativeStringsGetPropertyStr")]
        private static extern IntPtr nativeStringsGetPropertyStr(IntPtr ptr);
        [DllImport(lib_name, EntryPoint = "nativeStringsSetUTFReadMode")]
        private static extern void nativeStringsSetUTFReadMode(bool mode);
        /// <summary>
        /// Both key and val are raw pointers. The caller must keep them valid for the call and free
        /// them afterwards.
        /// </summary>
        [DllImport(lib_name, EntryPoint = "nativeStringsSetProperty")]
        private static extern void nativeStringsSetProperty(IntPtr key, IntPtr val);
        /// <summary>
        /// Takes four raw pointers: file, key_suffix, key_form and key_until. None of them is
        /// allocated or freed here.
        /// </summary>
        [DllImport(lib_name, EntryPoint = "nativeStringsReadFile")]
        private static extern void nativeStringsReadFile(IntPtr file, IntPtr key_suffix, IntPtr key_form, IntPtr key_until);

        [DllImport(lib_name, EntryPoint = "nativeStringsIsUseSystemFont")]
        private static extern bool nativeStringsIsUseSystemFont();
        [DllImport(lib_name, EntryPoint = "nativeStringsIsMultilang")]
        private static extern bool nativeStringsIsMultilang();

        /// <summary>
        /// The key and result are raw pointers, handled the same way as
        /// nativeStringsGetPropertyStr.
        /// </summary>
        [DllImport(lib_name, EntryPoint = "nativeStringsGetXProperty")]
        private static extern IntPtr nativeStringsGetXProperty(IntPtr key);
        [DllImport(lib_name, EntryPoint = "nativeStringsGetStrings")]
        private static extern void nativeStringsGetStrings();
        /// <summary>
        /// The only native string lookup with a default that has a managed-string wrapper,
        /// stringsGetPropertyStrDef, which does its own allocation and freeing.
        /// </summary>
        [DllImport(lib_name, EntryPoint = "nativeStringsGetPropertyStrDef")]
        private static extern IntPtr nativeStringsGetPropertyStrDef(IntPtr key, IntPtr def_val);
        [DllImport(lib_name, EntryPoint = "nativeIsAmazon")]
        private static extern bool nativeIsAmazon();
        /// <summary>
        /// The int and bool lookups return their values directly instead of a pointer, so no result
        /// memory needs handling.
        /// </summary>
        [DllImport(lib_name, EntryPoint = "nativeStringsGetPropertyIntDef")]
        private static extern int nativeStringsGetPropertyIntDef(IntPtr key, int def_val);
        [DllImport(lib_name, EntryPoint = "nativeStringsGetPropertyBoolDef")]
        private static extern bool nativeStringsGetPropertyBoolDef(IntPtr key, bool def_val);

        /// <summary>
        /// External network calls take ext_net as an int selector that the wrappers pass through
        /// unchanged.
        /// </summary>
        [DllImport(lib_name, EntryPoint = "nativeProfileOpenExternalNetworkURL")]
        private static extern void nativeProfileOpenExternalNetworkURL(int ext_net);
        [DllImport(lib_name, EntryPoint = "nativeProfileOpenMoreGamesURL")]
        private static extern void nativeProfileOpenMoreGamesURL();
        [DllImport(lib_name, EntryPoint = "nativeProfileIsExternalNetworkURLAvailable")]
        private static extern bool nativeProfileIsExternalNetworkURLAvailable(int ext_net);

        /// <summary>
        /// Profile names cross as raw pointers in both directions. New returns an int, while Rename
        /// and NameExists return bool.
        /// </summary>
        [DllImport(lib_name, EntryPoint = "nativeProfileNewProfile")]
        private static extern int nativeProfileNewProfile(IntPtr name);
        [DllImport(lib_name, EntryPoint = "nativeProfileRenameActiveProfile")]
        private static extern bool nativeProfileRenameActiveProfile(IntPtr new_name);
        [DllImport(lib_name, EntryPoint = "nativeProfileNameExists")]
        private static extern bool nativeProfileNameExists(IntPtr name);

        /// <summary>
        /// The profile quantity and the name and index lookups let a caller walk the profile list
        /// by index.
        /// </summary>
        [DllImport(lib_name, EntryPoint = "nativeProfileGetProfileQty")]
        private static extern int nativeProfileGetProfileQty();
        [DllImport(lib_name, EntryPoint = "nativeProfileGetNameByIndex")]
        private static extern IntPtr nativeProfileGetNameByIndex(int index);
        [DllImport(lib_name, EntryPoint = "nativeProfileGetIndexByName")]
        private static extern int nativeProfileGetIndexByName(IntPtr name);
        /// <summary>
        /// Declared with an int argument. Its wrapper below always supplies 0.
        /// </summary>
        [DllImport(lib_name, EntryPoint = "nativeProfileGetActiveProfileIndex")]
        private static extern int nativeProfileGetActiveProfileIndex(int index);

        /// <summary>
        /// Delete, DeleteActive, ActivatePrev and ActivateNext return int, and ActivateProfile
        /// returns bool. The wrappers pass all of these back unchanged.
        /// </summary>
        [DllImport(lib_name, EntryPoint = "nativeProfileDeleteProfile")]
        private static extern int nativeProfileDeleteProfile(int index);
        [DllImport(lib_name, EntryPoint = "nativeProfileDeleteActiveProfile")]
        private static extern int nativeProfileDeleteActiveProfile();
        [DllImport(lib_name, EntryPoint = "nativeProfileActivateProfile")]
        private static extern bool nativeProfileActivateProfile(int index);
        [DllImport(lib_name, EntryPoint = "nativeProfileActivatePrev")]
        private static extern int nativeProfileActivatePrev();
        [DllImport(lib_name, EntryPoint = "nativeProfileActivateNext")]
        private static extern int nativeProfileActivateNext();

        [DllImport(lib_name, EntryPoint = "nativeProfileSyncAchievements")]
        private static extern void nativeProfileSyncAchievements();
        /// <summary>
        /// table_id is a raw pointer. The four counts select a window of rows: top_offset and
        /// top_count, plus above_count and below_count.
        /// </summary>
        [DllImport(lib_name, EntryPoint = "nativeProfileGetServerScores")]
        private static extern void nativeProfileGetServerScores(IntPtr table_id, int top_offset, int top_count, int above_count, int below_count);
        /// <summary>
        /// Submit, Set and Get all address a score table through the same kind of raw table_id
        /// pointer.
        /// </summary>
        [DllImport(lib_name, EntryPoint = "nativeProfileSubmitServerScores")]
        private static extern void nativeProfileSubmitServerScores(IntPtr table_id);
        [DllImport(lib_name, EntryPoint = "nativeProfileSetScore")]
        private static extern void nativeProfileSetScore(IntPtr table_id, int score);
        [DllImport(lib_name, EntryPoint = "nativeProfileGetScore")]
        private static extern int nativeProfileGetScore(IntPtr table_id);

        /// <summary>
        /// Achievements are addressed by int index.
        /// </summary>
        [DllImport(lib_name, EntryPoint = "nativeProfileAddAchievement")]
        private static extern bool nativeProfileAddAchievement(int index);
        [DllImport(lib_name, EntryPoint = "nativeProfileGetAchievement")]
        private static extern bool nativeProfileGetAchievement(int index);

        /// <summary>
        /// Load and save to the server return void. Their outcomes are not available from these
        /// calls themselves.
        /// </summary>
        [DllImport(lib_name, EntryPoint = "nativeProfileLoadFromServer")]
        private static extern void nativeProfileLoadFromServer();
        [DllImport(lib_name, EntryPoint = "nativeProfileSaveToServer")]
        private static extern void nativeProfileSaveToServer();
        /// <summary>
        /// Each registration passes a managed delegate, which P/Invoke turns into a native function
        /// pointer.
        /// </summary>
        [DllImport(lib_name, EntryPoint = "nativeProfileRegisterSubmitScoresCallback")]
        private static extern void nativeProfileRegisterSubmitScoresCallback(ProfileManager.SubmitScoresInternalDelegate cb);
        [DllImport(lib_name, EntryPoint = "nativeProfileRegisterGetScoresCallback")]
        private static extern void nativeProfileRegisterGetScoresCallback(ProfileManager.GetScoresInternalDelegate cb);
        [DllImport(lib_name, EntryPoint = "nativeProfileRegisterLoadCallback")]
        private static extern void nativeProfileRegisterLoadCallback(ProfileManager.LoadInternalDelegate cb);
        [DllImport(lib_name, EntryPoint = "nativeProfileRegisterSaveCallback")]
        private static extern void nativeProfileRegisterSaveCallback(ProfileManager.SaveInternalDelegate cb);

        /// <summary>
        /// This EntryPoint string and the next one must match the exported symbol names exactly,
        /// spelling included. If the string changes, the first call throws
        /// EntryPointNotFoundException.
        /// </summary>
        [DllImport(lib_name, EntryPoint = "nativeProfieRegisterLoadFromServerCallback")]
        private static extern void nativeProfieRegisterLoadFromServerCallback(ProfileManager.LoadInternalDelegate cb);
        [DllImport(lib_name, EntryPoint = "nativeProflieRegisterIsServerSaveExistsCallback")]
        private static extern void nativeProflieRegisterIsServerSaveExistsCallback(ProfileManager.BoolParamDelegate cb);
        /// <summary>
        /// Returns void, so whether a server save exists is not the result of this call.
        /// </summary>
        [DllImport(lib_name, EntryPoint = "nativeProfileIsServerSaveExists")]
        private static extern void nativeProfileIsServerSaveExists();
        [DllImport(lib_name, EntryPoint = "nativeProfileDeleteServerSave")]
        private static extern void nativeProfileDeleteServerSave();

        [DllImport(lib_name, EntryPoint = "nativeProfileSave")]
        private static extern void nativeProfileSave();

        /// <summary>
        /// Purchase, IsProductSupported and GetProductsCount all select the product by int.
        /// </summary>
        [DllImport(lib_name, EntryPoint = "nativeProfileRegisterPurchaseStateChangedCallback")]
        private static extern void nativeProfileRegisterPurchaseStateChangedCallback(ProfileManager.PurchaseStateChanedDelegate cb);
        [DllImport(lib_name, EntryPoint = "nativeProfilePurchaseProduct")]
        private static extern bool nativeProfilePurchaseProduct(int product);
        [DllImport(lib_name, EntryPoint = "nativeProfileIsProductSupported")]
        private static extern bool nativeProfileIsProductSupported(int product);
        [DllImport(lib_name, EntryPoint = "nativeProfileGetProductsCount")]
        private static extern int nativeProfileGetProductsCount(int product);

        [DllImport(lib_name, EntryPoint = "nativeProfileIsExternalNetworkSupported")]
        private static extern bool nativeProfileIsExternalNetworkSupported(int ext_net);
        [DllImport(lib_name, EntryPoint = "nativeProfileIsMoreGamesSupported")]
        private static extern bool nativeProfileIsMoreGamesSupported();

        [DllImport(lib_name, EntryPoint = "nativeIsGUIActive")]
        private static extern bool nativeIsGUIActive();
        /// <summary>
        /// Returns a native pointer for a size given as int. Nothing here records or frees it.
        /// </summary>
        [DllImport(lib_name, EntryPoint = "nativeAllocateMemory")]
        private static extern IntPtr nativeAllocateMemory(int size);
        [DllImport(lib_name, EntryPoint = "nativeIsGUIFullscreen")]
        private static extern bool nativeIsGUIFullscreen();

        [DllImport(lib_name, EntryPoint = "nativeGetAppVersion")]
        private static extern IntPtr nativeGetAppVersion();

        /// <summary>
        /// Both the event name and the event parameters cross as caller-owned raw pointers.
        /// </summary>
        [DllImport(lib_name, EntryPoint = "nativeAnalyticsTrack")]
        private static extern void nativeAnalyticsTrack(IntPtr event_name, IntPtr event_params);

        /// <summary>
        /// The flag queries in this block take no arguments and return bool.
        /// </summary>
        [DllImport(lib_name, EntryPoint = "nativeIsDemoVersion")]
        private static extern bool nativeIsDemoVersion();
        [DllImport(lib_name, EntryPoint = "nativeShowDemoDialog")]
        private static extern void nativeShowDemoDialog();

        [DllImport(lib_name, EntryPoint = "nativeIsDefUp")]
        private static extern bool nativeIsDefUp();

        [DllImport(lib_name, EntryPoint = "nativeShowRateMe")]
        private static extern bool nativeShowRateMe();
        [DllImport(lib_name, EntryPoint = "nativeIsOnline")]
        private static extern bool nativeIsOnline();
        [DllImport(lib_name, EntryPoint = "nativeSponsorPayAvalible")]
        private static extern bool nativeSponsorPayAvalible();
        [DllImport(lib_name, EntryPoint = "nativeIsIosBalance")]
        private static extern bool nativeIsIosBalance();
        [DllImport(lib_name, EntryPoint = "nativeRssEnabled")]
        private static extern bool nativeRssEnabled();
        [DllImport(lib_name, EntryPoint = "nativeCheatOn")]
        private static extern bool nativeCheatOn();

        /// <summary>
        /// This EntryPoint string and the next one start with a capital N. The string, not the C#
        /// method name, decides which symbol is bound.
        /// </summary>
        [DllImport(lib_name, EntryPoint = "NativeGetAndroidPrefs")]
        private static extern IntPtr NativeGetAndroidPrefs(IntPtr key);

        [DllImport(lib_name, EntryPoint = "NativeSetAndroidPrefs")]
        private static extern void NativeSetAndroidPrefs(IntPtr Key, IntPtr Value);

        /// <summary>
        /// Returns a raw string pointer. Its wrapper copies the text into a managed string.
        /// </summary>
        [DllImport(lib_name, EntryPoint = "GetWTPref")]
        private static extern IntPtr GetWTPref();

        [DllImport(lib_name, EntryPoint = "ClearWTPref")]
        private static extern void ClearWTPref();

        [DllImport(lib_name, EntryPoint = "nativeWildTangentTest")]
        private static extern void nativeWildTangentTest();
        #endregion

        #region Methods
        /// <summary>
        /// Forwards every init argument and returns the native int result unchanged.
        /// </summary>
        public static int init(int width, int height, IntPtr locales, bool separate_files, int achievements_count, int rms_protocol, int x_key)
        {
            return nativeInit(width, height, locales, separate_files, achievements_count, rms_protocol, x_key);
        }

        /// <summary>
        /// Returns the native int result of deinit unchanged.
        /// </summary>
        public static int deinit()
        {
            return nativeDeinit();
        }

        /// <summary>
        /// Called with dt and forwarded as nativeUpdate's delta.
        /// </summary>
        public static int update(int dt)
        {
            return nativeUpdate(dt);
        }

        /// <summary>
        /// Returns the native int result of the draw call unchanged.
        /// </summary>
        public static int draw()
        {
            return nativeDraw();
        }

        /// <summary>
        /// The pressed, released and moved wrappers return the native int result so the caller can
        /// inspect it.
        /// </summary>
        public static int pointerPressed(int id, int x, int y)
        {
            return nativePointerPressed(id, x, y);
        }

        public static int pointerReleased(int id, int x, int y)
        {
            return nativePointerReleased(id, x, y);
        }

        public static int pointerMoved(int id, int x, int y)
        {
            return nativePointerMoved(id, x, y);
        }

        /// <summary>
        /// Forwards all five banner arguments, in the same order, to the native init.
        /// </summary>
        public static void serverADInit(int BannerType, int move_type, int align, int x, int y)
        {
            nativeServerADInit(BannerType, move_type, align, x, y);
        }

        public static void serverADPlay(int BannerType)
        {
            nativeServerADPlay(BannerType);
        }

        public static void serverADStop(int BannerType)
        {
            nativeServerADStop(BannerType);
        }

        /// <summary>
        /// The article wrappers below forward channel_index without checking it, so any range rule
        /// is enforced natively.
        /// </summary>
        public static void serverArticlesInit(int channel_index)
        {
            nativeServerArticlesInit(channel_index);
        }

        public static void serverArticlesShowButton(int channel_index, int x, int y, int anchor)
        {
            nativeServerArticlesShowButton(channel_index, x, y, anchor);
        }

        public static void serverArticlesHideButton(int channel_index)
        {
            nativeServerArticlesHideButton(channel_index);
        }

        /// <summary>
        /// Named in the singular but bound to nativeServerArticlesHide.
        /// </summary>
        public static void serverArticleHide(int channel_index)
        {
            nativeServerArticlesHide(channel_index);
        }

        /// <summary>
        /// Named in the singular but bound to nativeServerArticlesShow.
        /// </summary>
        public static void serverArticleShow(int channel_index)
        {
            nativeServerArticlesShow(channel_index);
        }


        public static bool isArticlesShown(int channel_index)
        {
            return nativeServerArticlesIsShown(channel_index);
        }


        /// <summary>
        /// flag goes through unchanged and can change which count the native side reports.
        /// </summary>
        public static int serverArticlesGetQuantity(int channel_index, bool flag)
        {
            return nativeServerArticlesGetArticlesQty(channel_index, flag);
        }


        public static bool serverArticlesIsSupported(int channel_index)
        {
            return nativeServerArticlesIsSupported(channel_index);
        }


        /// <summary>
        /// Forwards the index unchanged, with no range check here.
        /// </summary>
        public static void stringsActivateLocalizationIndex(int index)
        {
            nativeStringsActivateLocalizationIndex(index);
        }

        /// <summary>
        /// short_lang must be a valid unmanaged string pointer owned by the caller.
        /// </summary>
        public static void stringsActivateLocalizationShortName(IntPtr short_lang)
        {
            nativeStringsActivateLocalizationShortName(short_lang);
        }

        public static int stringsActivateNextLocalization()
        {
            return nativeStringsActivateNextLocalization();
        }

        public static int stringsActivatePrevLocalization()
        {
            return nativeStringsActivatePrevLocalization();
        }

        public static int stringsGetActiveLocalizationIndex()
        {
            return nativeStringsGetActiveLocalizationIndex();
        }

        /// <summary>
        /// Unlike the neighbouring getters, this one returns a managed string. It sets the native
        /// pointer into a Utils.IntPtrReader and returns what readString produces from it.
        /// </summary>
        public static string stringsGetActiveLocalizationShort()
        {
            Utils.IntPtrReader reader = new Utils.IntPtrReader();
            reader.set_ptr(nativeStringsGetActiveLocalizationShort());
            return reader.readString();
        }

        /// <summary>
        /// These three getters return raw native pointers. Callers decode them on their own.
        /// </summary>
        public static IntPtr stringsGetLocalizationsFull()
        {
            return nativeStringsGetLocalizationsFull();
        }

        public static IntPtr stringsGetLocalizationsShort()
        {
            return nativeStringsGetLocalizationsShort();
        }

        public static IntPtr stringsGetLocalizationsUseSystemFont()
        {
            return nativeStringsGetLocalizationsUseSystemFont();
        }

        /// <summary>
        /// A raw pointer goes in and a raw pointer comes out, with no conversion here.
        /// </summary>
        public static IntPtr stringsGetPropertyStr(IntPtr ptr)
        {
            return nativeStringsGetPropertyStr(ptr);
        }

        public static void stringsSetUTFReadMode(bool mode)
        {
            nativeStringsSetUTFReadMode(mode);
        }

        public static void stringsSetProperty(IntPtr key, IntPtr val)
        {
            nativeStringsSetProperty(key, val);
        }

        /// <summary>
        /// Forwards all four pointers in the same order the native function declares them.
        /// </summary>
        public static void stringsReadFile(IntPtr file, IntPtr key_suffix, IntPtr key_form, IntPtr key_until)
        {
            nativeStringsReadFile(file, key_suffix, key_form, key_until);
        }


        /// <summary>
        /// Writes a log line through Debug.Log on every call, then returns the native flag.
        /// </summary>
        public static bool stringsIsUseSystemFont()
        {
        	Debug.Log(" extern static bool nativeStringsIsUseSystemFont");
            return nativeStringsIsUseSystemFont();
        }

        public static bool stringsIsMultilang()
        {
            return nativeStringsIsMultilang();
        }

        /// <summary>
        /// Returns the native pointer as is.
        /// </summary>
        public static IntPtr stringsGetXProperty(IntPtr key)
        {
            return nativeStringsGetXProperty(key);
        }

        /// <summary>
        /// Returns nothing, so any effect stays on the native side.
        /// </summary>
        public static void stringsGetStrings()
        {
            nativeStringsGetStrings();
        }

        /// <summary>
        /// For example, with key "k" and def_val "d", two ANSI buffers are allocated. The native
        /// lookup receives both, and its result pointer is read into a managed string. Only then
        /// are both buffers freed. Reading first matters: if the returned pointer pointed into
        /// pDef, reading after FreeHGlobal would touch released memory. A null key or def_val makes
        /// StringToHGlobalAnsi yield IntPtr.Zero, which FreeHGlobal accepts.
        /// </summary>
        public static string stringsGetPropertyStrDef(string key, string def_val)
        {
            IntPtr pKey = Marshal.StringToHGlobalAnsi(key);
            IntPtr pDef = Marshal.StringToHGlobalAnsi(def_val);

            IntPtr ptrRes = nativeStringsGetPropertyStrDef(pKey, pDef);
			// Here the reader takes the pointer through its constructor, whereas
			// stringsGetActiveLocalizationShort uses set_ptr.
			Utils.IntPtrReader rr = new Utils.IntPtrReader(ptrRes);
            string res = rr.readString();
            Marshal.FreeHGlobal(pKey);
            Marshal.FreeHGlobal(pDef);
            return res;
        }

        public static bool IsAmazon()
        {
            return nativeIsAmazon();
        }

        /// <summary>
        /// Unlike the bool variant below, this takes an already unmanaged key, so the caller
        /// allocates and frees it.
        /// </summary>
        public static int stringsGetPropertyIntDef(IntPtr key, int def_val)
        {
            return nativeStringsGetPropertyIntDef(key, def_val);
        }

        /// <summary>
        /// Copies the key to an unmanaged ANSI buffer and passes def_val by value. It frees the
        /// buffer after the bool result has been captured, because the result is a value and needs
        /// no memory kept alive.
        /// </summary>
        public static bool stringsGetPropertyBoolDef(string key, bool def_val)
        {
            IntPtr pKey = Marshal.StringToHGlobalAnsi(key);
            bool res = nativeStringsGetPropertyBoolDef(pKey, def_val);
            Marshal.FreeHGlobal(pKey);
            return res;
        }

        /// <summary>
        /// ext_net is passed unchanged to the native URL functions.
        /// </summary>
        public static void openExternalNetworkURL(int ext_net)
        {
            nativeProfileOpenExternalNetworkURL(ext_net);
        }

        public static void openMoreGamesURL()
        {
            nativeProfileOpenMoreGamesURL();
        }

        public static bool isExternalNetworkURLAvailable(int ext_net)
        {
            return nativeProfileIsExternalNetworkURLAvailable(ext_net);
        }


        /// <summary>
        /// The name pointer is caller-owned. The int result is returned unchanged.
        /// </summary>
        public static int profileNewProfile(IntPtr name)
        {
            return nativeProfileNewProfile(name);
        }

        public static bool profileRenameActiveProfile(IntPtr new_name)
        {
            return nativeProfileRenameActiveProfile(new_name);
        }

        public static bool profileNameExists(IntPtr name)
        {
            return nativeProfileNameExists(name);
        }

        /// <summary>
        /// Together with profileGetNameByIndex, this lets a caller walk profiles from 0 up to the
        /// quantity.
        /// </summary>
        public static int profileGetProfileQty()
        {
            return nativeProfileGetProfileQty();
        }

        /// <summary>
        /// Returns the native name pointer undecoded.
        /// </summary>
        public static IntPtr profileGetNameByIndex(int index)
        {
            return nativeProfileGetNameByIndex(index);
        }

        public static int profileGetIndexByName(IntPtr name)
        {
            return nativeProfileGetIndexByName(name);
        }

        /// <summary>
        /// The native function takes an int argument. This wrapper always passes 0 and exposes no
        /// parameter.
        /// </summary>
        public static int profileGetActiveProfileIndex()
        {
            return nativeProfileGetActiveProfileIndex(0);
        }

        /// <summary>
        /// Forwards the index. The returned int comes straight from native code.
        /// </summary>
        public static int profileDeleteProfile(int index)
        {
            return nativeProfileDeleteProfile(index);
        }

        public static int profileDeleteActiveProfile()
        {
            return nativeProfileDeleteActiveProfile();
        }

        /// <summary>
        /// Returns the native bool, so the caller can tell whether activation was accepted.
        /// </summary>
        public static bool profileActivateProfile(int index)
        {
            return nativeProfileActivateProfile(index);
        }

        public static int profileActivatePrev()
        {
            return nativeProfileActivatePrev();
        }

        public static int profileActivateNext()
        {
            return nativeProfileActivateNext();
        }

        public static void profileSyncAchievements()
        {
            nativeProfileSyncAchievements();
        }

        /// <summary>
        /// The table_id pointer must stay valid for the call, and the four counts are passed in
        /// order.
        /// </summary>
        public static void profileGetServerScores(IntPtr table_id, int top_offset, int top_count, int above_count, int below_count)
        {
            nativeProfileGetServerScores(table_id, top_offset, top_count, above_count, below_count);
        }

        public static void profileSubmitServerScores(IntPtr table_id)
        {
            nativeProfileSubmitServerScores(table_id);
        }

        /// <summary>
        /// Stores score for the table named by the raw table_id pointer.
        /// </summary>
        public static void profileSetScore(IntPtr table_id, int score)
        {
            nativeProfileSetScore(table_id, score);
        }

        public static int profileGetScore(IntPtr table_id)
        {
            return nativeProfileGetScore(table_id);
        }

        /// <summary>
        /// Logs through Debug.Log on every call before adding the achievement by index.
        /// </summary>
        public static bool profileAddAchievement(int index)
        {
            Debug.Log("static bool profileAddAchievement");
            return nativeProfileAddAchievement(index);
        }

        public static bool profileGetAchievement(int index)
        {
            return nativeProfileGetAchievement(index);
        }

        /// <summary>
        /// The load and save wrappers return immediately with no status.
        /// </summary>
        public static void profileLoadFromServer()
        {
            nativeProfileLoadFromServer();
        }

        public static void profileSaveToServer()
        {
            nativeProfileSaveToServer();
        }

        /// <summary>
        /// P/Invoke hands the native side a function pointer. The caller must keep its own
        /// reference to cb for as long as native code may call it, or the garbage collector can
        /// reclaim the delegate.
        /// </summary>
        public static void profileRegisterSubmitScoresCallback(ProfileManager.SubmitScoresInternalDelegate cb)
        {
            nativeProfileRegisterSubmitScoresCallback(cb);
        }

        public static void profileRegisterGetScoresCallback(ProfileManager.GetScoresInternalDelegate cb)
        {
            nativeProfileRegisterGetScoresCallback(cb);
        }

        public static void profileRegisterLoadCallback(ProfileManager.LoadInternalDelegate cb)
        {
            nativeProfileRegisterLoadCallback(cb);
        }

        public static void profileRegisterSaveCallback(ProfileManager.SaveInternalDelegate cb)
        {
            nativeProfileRegisterSaveCallback(cb);
        }

        /// <summary>
        /// The native entry point is nativeProfieRegisterLoadFromServerCallback, spelled that way
        /// in its declaration. It takes the same LoadInternalDelegate type as
        /// profileRegisterLoadCallback.
        /// </summary>
        public static void profileRegisterLoadFromServerCallback(ProfileManager.LoadInternalDelegate cb)
        {
            nativeProfieRegisterLoadFromServerCallback(cb);
        }

        /// <summary>
        /// cb follows the same rule as the other registrations: keep a managed reference alive
        /// while native code may invoke it.
        /// </summary>
        public static void profileRegisterIsServerSaveExistsCallback(ProfileManager.BoolParamDelegate cb)
        {
            nativeProflieRegisterIsServerSaveExistsCallback(cb);
        }

        /// <summary>
        /// Returns nothing. The answer does not come from this call.
        /// </summary>
        public static void profileIsServerSaveExists()
        {
            nativeProfileIsServerSaveExists();
        }

        public static void profileDeleteServerSave()
        {
            nativeProfileDeleteServerSave();
        }

        public static void profileSave()
        {
            nativeProfileSave();
        }

        /// <summary>
        /// The public name drops "StateChanged" but binds to
        /// nativeProfileRegisterPurchaseStateChangedCallback, and the delegate lifetime rule
        /// applies here too.
        /// </summary>
        public static void profileRegisterPurchaseCallback(ProfileManager.PurchaseStateChanedDelegate cb)
        {
            nativeProfileRegisterPurchaseStateChangedCallback(cb);
        }

        /// <summary>
        /// Returns the native bool for the purchase request.
        /// </summary>
        public static bool profilePurchaseProduct(int product)
        {
            return nativeProfilePurchaseProduct(product);
        }

        public static bool profileIsProductSupported(int product)
        {
            return nativeProfileIsProductSupported(product);
        }

        /// <summary>
        /// Takes a product argument even though it reports a count.
        /// </summary>
        public static int profileGetProductsCount(int product)
        {
            return nativeProfileGetProductsCount(product);
        }

        public static bool profileIsExternalNetworkSupported(int ext_net)
        {
            return nativeProfileIsExternalNetworkSupported(ext_net);
        }

        public static bool profileIsMoreGamesSupported()
        {
            return nativeProfileIsMoreGamesSupported();
        }

        public static bool isGUIActive()
        {
            return nativeIsGUIActive();
        }

        /// <summary>
        /// Returns whatever pointer the native allocator gives. This class does not track or
        /// release it.
        /// </summary>
        public static IntPtr allocateMemory(int size)
        {
            return nativeAllocateMemory(size);
        }

        public static bool isGUIFullscreen()
        {
            return nativeIsGUIFullscreen();
        }

        /// <summary>
        /// Returns the raw native pointer to the version text without decoding it.
        /// </summary>
        public static IntPtr getAppVersion()
        {
            return nativeGetAppVersion();
        }

        /// <summary>
        /// Both pointers are caller-owned and forwarded unchanged.
        /// </summary>
        public static void analyticsTrack(IntPtr event_name, IntPtr event_params)
        {
            nativeAnalyticsTrack(event_name, event_params);
        }

        /// <summary>
        /// The flag getters from here down forward straight to native code and add no caching, so
        /// every call asks again.
        /// </summary>
        public static bool isDemoVersion()
        {        	
            return nativeIsDemoVersion();
        }

        public static void showDemoDialog()
        {
            nativeShowDemoDialog();
        }

        public static bool isDefUp()
        {
            return nativeIsDefUp();
        }

        public static bool showRateMe()
        {
            return nativeShowRateMe();
        }

        public static bool IsOnline()
        {
            return nativeIsOnline();
        }

        public static bool SponsorPayAvalible()
        {
            return nativeSponsorPayAvalible();
        }

        public static bool IsIosBalance()
        {
            return nativeIsIosBalance();
        }

        public static bool RssEnabled()
        {
            return nativeRssEnabled();
        }

        public static bool CheatOn()
        {
            return nativeCheatOn();
        }

        /// <summary>
        /// Copies PrefName into an ANSI buffer, then copies the native result into a managed string
        /// before freeing that buffer. A zero result pointer makes PtrToStringAnsi return null, so
        /// callers can get null back.
        /// </summary>
        public static string GetAndroidPrefs(string PrefName)
        {
            IntPtr pKey = Marshal.StringToHGlobalAnsi(PrefName);
            string res = Marshal.PtrToStringAnsi(NativeGetAndroidPrefs(pKey));
            Marshal.FreeHGlobal(pKey);
            return res;
        }

        /// <summary>
        /// Allocates ANSI buffers for both strings, makes the native call, then frees both. The
        /// native side therefore cannot rely on these pointers after the call returns.
        /// </summary>
        public static void SetAndroidPrefs(string Key, string Value)
        {
            IntPtr pKey = Marshal.StringToHGlobalAnsi(Key);
            IntPtr pVal = Marshal.StringToHGlobalAnsi(Value);
            NativeSetAndroidPrefs(pKey, pVal);
            Marshal.FreeHGlobal(pKey);
            Marshal.FreeHGlobal(pVal);
        }

        /// <summary>
        /// Copies the native string into a managed one. A zero pointer from GetWTPref yields null.
        /// </summary>
        public static string GetWildTangentPref()
        {
            return Marshal.PtrToStringAnsi(GetWTPref());
        }

        /// <summary>
        /// Forwards to ClearWTPref and returns nothing.
        /// </summary>
        public static void ClearWildTangentPref()
        {
            ClearWTPref();
        }

        /// <summary>
        /// Forwards to nativeWildTangentTest and returns nothing.
        /// </summary>
        public static void WildTangentTest()
        {
            nativeWildTangentTest();
        }

        #endregion
    }
}
