using System.Runtime.InteropServices;
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using TalriNix.SDK.Tools;
using TalriNix.SDK.Components;
using TalriNix.SDK.ForwardClasses;
using Convert = TalriNix.SDK.Tools.Convert;
using IntPtrReader = TalriNix.SDK.Tools.Utils.IntPtrReader;
using IntPtrWriter = TalriNix.SDK.Tools.Utils.IntPtrWriter;

namespace TalriNix.SDK
{
    	public static class Natives
	{
#if (UNITY_IPHONE || UNITY_IOS) && !UNITY_EDITOR
        private const string LIB_NAME = "__Internal";
#else
		private const string LIB_NAME = "hcsdkunity"; // do not change, needed for SDK configurations
#endif
		
		public static bool isNoNativeLoaded = false;
					
		
		public static bool Available()
		{
			if (!DisableNative)
			{ 
						return (
							Application.platform == RuntimePlatform.Android
							|| Application.platform == RuntimePlatform.IPhonePlayer
	                    );
			}
			else
			{
			return false;
			}

                
		}
		
		public static bool DisableNative;
		
		[DllImport(LIB_NAME)]
		private static extern void RegisterRenderingPlugin();
		
		
		internal static void RegisteriOSRendering()
		{
			if(Application.platform == RuntimePlatform.IPhonePlayer)
			{
				RegisterRenderingPlugin();
			}
		}
		
		[DllImport(LIB_NAME)]
		private static extern int nativeInit(int width, int height, IntPtr locales, 
		bool separate_files, int achievements_count, 
		int rms_protocol, int x_key);
		
		public static int Init(int width, int height, IntPtr locales, bool separate_files, 
		int achievements_count,int rms_protocol, int x_key) 
		{
			if(Available()) {
				return nativeInit(width, height, locales, separate_files, achievements_count, 
					rms_protocol, x_key);
			}
			return -1;
		}
		
		[DllImport(LIB_NAME)]
		private static extern int nativeDeinit();
		
		public static int Deinit()
		{
			if(Available()) {
				return nativeDeinit();
			}
			return 1;
		}
		
		[DllImport(LIB_NAME)]
		private static extern int nativeUpdate(int delta);
		
		public static int update(int dt)
		{
			
			if(Available()) {
				return nativeUpdate(dt);
			}
			return 1;
		}
		
		[DllImport(LIB_NAME)]
		private static extern int nativeDraw();
		
		public static int draw()
		{
			if(Available()) {
				return nativeDraw();
			}
			
			return 1;
		}
		
		[DllImport(LIB_NAME)]
		private static extern int nativePointerPressed(int id, int x, int y);
		
		public static int pointerPressed(int id, int x, int y)
		{
			if(Available()) {
				return nativePointerPressed(id, x, y);
			}
			
			return 1;
		}
		
		
		[DllImport(LIB_NAME)]
		private static extern int nativePointerReleased(int id, int x, int y);
		
		public static int pointerReleased(int id, int x, int y)
		{
			if(Available()) {
				return nativePointerReleased(id, x, y);
			}
			
			return 1;
		}
		[DllImport(LIB_NAME)]
		private static extern int nativePointerMoved(int id, int x, int y);
		
		public static int pointerMoved(int id, int x, int y)
		{
			if(Available()) {
				return nativePointerMoved(id, x, y);
			}
			
			return 1;
		}

        #region ServerAdBaner
		[DllImport(LIB_NAME)]
		private static extern void nativeServerAdParamsInit(int bannerType,int moveType,int align, int showTime, int hideTime,
		int appearTime, int disappearTime, bool horizontalMoveBack, bool singleBannerKeep, int dx, int dy);
		
		
		public static void serverAdParamsInit(int bannerType,int moveType,int align, int showTime, int hideTime,
		int appearTime, int disappearTime, bool horizontalMoveBack, bool singleBannerKeep, int dx, int dy) 
		{
			if (!Available()) return;
			
			nativeServerAdParamsInit( bannerType, moveType, align,  showTime,  hideTime,
		 	 appearTime,  disappearTime,  horizontalMoveBack,  singleBannerKeep,  dx,  dy);
			
			
		}
		
		[DllImport(LIB_NAME)]
		private static extern void nativeServerADInit(int BannerType,int move_type,int align, int x, int y);
		public static void serverADInit(int BannerType,int move_type,int align, int x, int y)
		{
            Debug.Log("[TalriNix.SDK.Natives.serverADInit] Start init.");
			if (!Available()) return;
            nativeServerADInit(BannerType, move_type, align, x, y);
		}
        
		[DllImport(LIB_NAME)]
		private static extern void nativeServerADPlay(int BannerType);
		public static void serverADPlay(int BannerType)
		{
            Debug.Log("[TalriNix.SDK.Natives.nativeServerADPlay] Start HCSDKAD Play.");
			if(!Available()) return;
			nativeServerADPlay(BannerType);
		}
        
		[DllImport(LIB_NAME)]
		private static extern void nativeServerADStop(int BannerType);
		public static void serverADStop(int BannerType)
		{
			if(!Available())  return;
			nativeServerADStop(BannerType);
		}

		[DllImport(LIB_NAME)]
		private static extern bool nativeGetServerAdSmallBanerVisible();
        [DllImport(LIB_NAME)]
        private static extern bool nativeGetServerAdFullScreenBanerVisible();
		public static bool serverADGetBannerVisible(ServerAD.BannerType BannerType)
		{
			if (!Available()) return false;
			return BannerType == ServerAD.BannerType.BANNER_TYPE_SIMPLE
				? nativeGetServerAdSmallBanerVisible()
				: nativeGetServerAdFullScreenBanerVisible();
		}
        #endregion

        #region ServerArticlesMethods

        [DllImport(LIB_NAME)]
		private static extern void nativeServerArticlesInit(int channel_index, ServerArticles.ServerArticlesInitCallBack callback);
        /// <summary>
        /// Initializes the server articles
        /// </summary>
        /// <param name="channel_index">Channel in xml</param>
		/// <param name="callback">CallBack when articles registered.</param>
		public static void serverArticlesInit(int channel_index, ServerArticles.ServerArticlesInitCallBack callback)
		{
            Debug.Log("[TalriNix.SDK.Natives.serverArticlesInit] Start initialize server articles.");

			if(!Available()) return;

            nativeServerArticlesInit(channel_index, callback);

            Debug.Log("[TalriNix.SDK.Natives.serverArticlesInit] Server articles was inited.");
		}

		[DllImport(LIB_NAME)]
		private static extern void nativeServerArticlesShowButton(int channel_index, int x, int y, int anchor);
        /// <summary>
        /// Shows the server articles activation button on a screen
        /// </summary>
        /// <param name="channel_index">Channel in xml</param>
		/// <param name="x">X position on screen</param>
        /// <param name="y">Y position on screen</param>
        /// <param name="anchor">Activation button is anchored according to this value</param>
		public static void serverArticlesShowButton(int channel_index, int x, int y, int anchor)
		{
            if(Available())
            {
                nativeServerArticlesShowButton(channel_index, x, y, anchor);
            } 
            else
            {
                Debug.Log("Only native calls supported: serverArticlesShowButton( " + channel_index + " , " + x + " , " + y + " , " + anchor + " );");
            }
		}

		[DllImport(LIB_NAME)]
		private static extern void nativeServerArticlesHideButton(int channel_index);
        /// <summary>
        /// Hides the server articles activation button
        /// </summary>
        /// <param name="channel_index">Channel in xml</param>
		public static void serverArticlesHideButton(int channel_index)
		{
            if (Available())
            {
                nativeServerArticlesHideButton(channel_index);
            }
            else
            {
                Debug.Log("Only native calls supported: serverArticlesHideButton( " + channel_index + " );");
            }
		}

		[DllImport(LIB_NAME)]
		private static extern void nativeServerArticlesHide(int channel_index);
        /// <summary>
        /// Hide articles screen
        /// </summary>
        /// <param name="channel_index">Channel in xml</param>
		public static void serverArticleHide(int channel_index)
		{
			if(Available())
			{
				nativeServerArticlesHide(channel_index);
			}
		}

		[DllImport(LIB_NAME)]
		private static extern void nativeServerArticlesShow(int channel_index);
        /// <summary>
        /// Show articles screen
        /// </summary>
        /// <param name="channel_index">Channel in xml</param>
		public static void serverArticleShow(int channel_index)
		{
			if(Available())
			{
				nativeServerArticlesShow(channel_index);
			}
            else
            {
                Debug.Log("Only native calls supported: nativeServerArticlesShow( " + channel_index + " );");
            }
		}

		[DllImport(LIB_NAME)]
		private static extern bool nativeServerArticlesIsShown(int channel_index);
        /// <summary>
        /// Checks if articles screen is shown
        /// </summary>
        /// <returns><c>true</c>, if articles screen is shown, <c>false</c> otherwise.</returns>
        /// <param name="channel_index">Channel in xml</param>
		public static bool isArticlesShown(int channel_index)
		{
			if(Available()) 
			{
				return nativeServerArticlesIsShown(channel_index);
			}
			return false;
		}

		[DllImport(LIB_NAME)]
		private static extern int nativeServerArticlesGetArticlesQty(int channel_index, bool flag);
        /// <summary>
        /// Gets a quantity for new and opened articles
        /// </summary>
		/// <param name="channel_index">Channel in xml</param>
		/// <param name="flag">If set to <c>true</c> flag.</param>
		public static int serverArticlesGetQuantity(int channel_index, bool flag)
		{
			if(Available()) 
			{
				return nativeServerArticlesGetArticlesQty(channel_index, flag);
			}
			return -1;
		}

		[DllImport(LIB_NAME)]
		private static extern bool nativeServerArticlesIsSupported(int channel_index);
        /// <summary>
        /// Determines if is server articles supported for the specified channel_index
        /// </summary>
        /// <returns><c>true</c> if is supported; otherwise, <c>false</c>.</returns>
        /// <param name="channel_index">Channel in xml</param>
		public static bool serverArticlesIsSupported(int channel_index)
		{
			if(Available()) 
			{
				return nativeServerArticlesIsSupported(channel_index);
			}
			return false;
		}
        #endregion

        #region StringsAndProperties
			[DllImport(LIB_NAME)]
		private static extern void nativeStringsActivateLocalizationIndex(int index);
		
		public static void stringsActivateLocalizationIndex(int index)
		{
			if(Available()) {
				nativeStringsActivateLocalizationIndex(index);
			}
		}
		
		[DllImport(LIB_NAME)]
		private static extern void nativeStringsActivateLocalizationShortName(IntPtr short_lang);
		
		public static void stringsActivateLocalizationShortName(IntPtr short_lang)
		{
			if(Available()) {
				nativeStringsActivateLocalizationShortName(short_lang);
			}
		}
		
		[DllImport(LIB_NAME)]
		private static extern int nativeStringsActivateNextLocalization();
		
		public static int stringsActivateNextLocalization()
		{
			if(Available()) {
				return nativeStringsActivateNextLocalization();
			}
			return 0;
		}
		
		[DllImport(LIB_NAME)]
		private static extern int nativeStringsActivatePrevLocalization();
		
		public static int stringsActivatePrevLocalization()
		{
			if(Available()) {
				return nativeStringsActivatePrevLocalization();
			}
			return 0;
		}

        [DllImport(LIB_NAME)]
        private static extern bool nativeIsServerPropLoaded();

        public static bool IsServerPropLoaded()
        {
            if (Available())
            {
                return nativeIsServerPropLoaded();
            }

            // Return Cores field, wich is a backup, if native call not accessable.
            return CoreCmp.ServerPropertyLoaded;
        }

		[DllImport(LIB_NAME)]
		private static extern int nativeStringsGetActiveLocalizationIndex();
		
		public static int stringsGetActiveLocalizationIndex()
		{
			if(Available()) {
				return nativeStringsGetActiveLocalizationIndex();
			}
			return 0;
		}
		
		[DllImport(LIB_NAME)]
		private static extern IntPtr nativeStringsGetActiveLocalizationShort();
		
		public static string stringsGetActiveLocalizationShort()
		{
			if(!Available()) return null;
			IntPtrReader ptr=new IntPtrReader();
			ptr.set_ptr(nativeStringsGetActiveLocalizationShort());
			return ptr.readString();
			
		}
		
		[DllImport(LIB_NAME)]
		private static extern IntPtr nativeStringsGetLocalizationsFull();
		
		public static IntPtr stringsGetLocalizationsFull()
		{
			if(Available()) {
				return nativeStringsGetLocalizationsFull();
			}
			return IntPtr.Zero;
		}
		
		[DllImport(LIB_NAME)]
		private static extern IntPtr nativeStringsGetLocalizationsShort();
		
		public static IntPtr stringsGetLocalizationsShort()
		{
			if(Available()) {
				return nativeStringsGetLocalizationsShort();
			}
			return IntPtr.Zero;
		}
		
		[DllImport(LIB_NAME)]
		private static extern IntPtr nativeStringsGetLocalizationsUseSystemFont();
		
		public static IntPtr stringsGetLocalizationsUseSystemFont()
		{
			if(Available()) {
				return nativeStringsGetLocalizationsUseSystemFont();
			}
			return IntPtr.Zero;
		}
	
		[DllImport(LIB_NAME)]
		private static extern IntPtr nativeStringsGetPropertyStr(IntPtr ptr);
		
		public static IntPtr stringsGetPropertyStr(IntPtr ptr)
		{
			if(Available()) {
				return nativeStringsGetPropertyStr(ptr);
			}
			return IntPtr.Zero;
		}

        [DllImport(LIB_NAME)]
        private static extern void nativeSetPermanentProperty(IntPtr key, IntPtr value, bool server);
        public static void SetPermanentProperty(string key, string value, bool server)
        {
            IntPtr key_ptr = Marshal.StringToHGlobalAnsi(key);
            IntPtr value_ptr = Marshal.StringToHGlobalAnsi(value);
            nativeSetPermanentProperty(key_ptr, value_ptr, server);
            Marshal.FreeHGlobal(key_ptr);
            Marshal.FreeHGlobal(value_ptr);

        }

        [DllImport(LIB_NAME)]
        private static extern IntPtr nativeGetPermanentProperty(IntPtr ptr);
        public static string GetPermanentProperty(string key)
        {
            IntPtr key_ptr = Marshal.StringToHGlobalAnsi(key);
            IntPtr prop_ptr = nativeGetPermanentProperty(key_ptr);
            IntPtrReader prop = new IntPtrReader(prop_ptr);
            string res = prop.readString();
            Marshal.FreeHGlobal(key_ptr);
            Marshal.FreeHGlobal(prop_ptr);
            return res;
        }

		[DllImport(LIB_NAME)]
		private static extern void nativeStringsSetUTFReadMode(bool mode);
		
		public static void stringsSetUTFReadMode(bool mode)
		{
			if(Available()) {
				nativeStringsSetUTFReadMode(mode);
			}
		}
		
		[DllImport(LIB_NAME)]
		private static extern void nativeStringsSetProperty(IntPtr key, IntPtr val);
		
		public static void stringsSetProperty(IntPtr key, IntPtr val)
		{
			if(Available()) {
				nativeStringsSetProperty(key, val);
			}
		}
		
		[DllImport(LIB_NAME)]
		private static extern void nativeStringsReadFile(IntPtr file, IntPtr key_suffix, IntPtr key_form, IntPtr key_until);
		
		public static void stringsReadFile(IntPtr file, IntPtr key_suffix, IntPtr key_form, IntPtr key_until)
		{
			if(Available()) {
				nativeStringsReadFile(file, key_suffix, key_form, key_until);
			}
		}
		
		[DllImport(LIB_NAME)]
		private static extern bool nativeStringsIsUseSystemFont();
		
		public static bool stringsIsUseSystemFont()
		{
			if(Available()) {
				return nativeStringsIsUseSystemFont();
			}
			return false;
		}
		
		[DllImport(LIB_NAME)]
		private static extern bool nativeStringsIsMultilang();
		
		public static bool stringsIsMultilang()
		{
			if(Available()) {
				return nativeStringsIsMultilang();
			}
			return false;
		}
		
		[DllImport(LIB_NAME)]
		private static extern IntPtr nativeStringsGetXProperty(IntPtr key);
		
		public static IntPtr stringsGetXProperty(IntPtr key)
		{
			if(Available()) {
				return nativeStringsGetXProperty(key);
			}
			return IntPtr.Zero;
		}
		
		[DllImport(LIB_NAME)]
		private static extern void nativeStringsGetStrings();
		
		public static void stringsGetStrings()
		{
			if(Available()) {
				nativeStringsGetStrings();
			}
		}
		
		[DllImport(LIB_NAME)]
		private static extern IntPtr nativeStringsGetPropertyStrDef(IntPtr key, IntPtr def_val);
		
		public static string stringsGetPropertyStrDef(string key, string def_val)
		{
			if (Available())
			{ 		
			IntPtr ptr_key = Convert.StringToPtr(key);
			IntPtr ptr_val = Convert.StringToPtr(def_val);
			IntPtr result = nativeStringsGetPropertyStrDef(ptr_key, ptr_val);
			Marshal.FreeHGlobal(ptr_key);
			Marshal.FreeHGlobal(ptr_val);

			return Convert.PtrToString(result, true);
			}
		
			return string.Empty;
		}
		
		[DllImport(LIB_NAME)]
		private static extern int nativeStringsGetPropertyIntDef(IntPtr key, int def_val);
		
		public static int stringsGetPropertyIntDef(IntPtr key, int def_val)
		{
			if(Available()) {
				return nativeStringsGetPropertyIntDef(key, def_val);
			}
			return -1;
		}
		
		[DllImport(LIB_NAME)]
		private static extern bool nativeStringsGetPropertyBoolDef(IntPtr key, bool def_val);
		
		public static bool stringsGetPropertyBoolDef(IntPtr key, bool def_val)
		{
			if(Available()) {
				return nativeStringsGetPropertyBoolDef(key, def_val);
			}
			return false;
		}

        #endregion
		
		//billing methods
		[DllImport(LIB_NAME)]
		private static extern void nativerequestProductsInfo(IntPtr productsId, int count);
		
		public static void RequestProductsInfo(IntPtr productsId, int count)
		{
			if(Available()) {
				nativerequestProductsInfo(productsId, count);
			}
		}
		
		[DllImport(LIB_NAME)]
		private static extern void nativeRestoreTransactions(bool show_window);
		
		public static void RestoreTransactions(bool show_window)
		{
			if(Available()) {
				nativeRestoreTransactions(show_window);
			}
		}

		


		[DllImport(LIB_NAME)]
		private static extern void nativeProfileOpenExternalNetworkURL(int ext_net);
		
		public static void openExternalNetworkURL(int ext_net)
		{
			if(Available()) {
				nativeProfileOpenExternalNetworkURL(ext_net);
			} else {
				string val=Properties.Get("SSURL"+ext_net,null);
				if(val!=null) {
					Analytics.Track("ext_net", ext_net.ToString());
					Application.OpenURL(val);
				}
			}
		}
		
		[DllImport(LIB_NAME)]
		private static extern void nativeProfileOpenMoreGamesURL();
		
		public static void openMoreGamesURL()
		{
			if(Available()) {
				nativeProfileOpenMoreGamesURL();
			}
		}
		
		[DllImport(LIB_NAME)]
		private static extern bool nativeProfileIsExternalNetworkURLAvailable(int ext_net);
		
		public static bool isExternalNetworkURLAvailable(int ext_net)
		{
			if(Available()) {
				return nativeProfileIsExternalNetworkURLAvailable(ext_net);
			}
			return false;
		}
		
		
		[DllImport(LIB_NAME)]
		private static extern int nativeProfileNewProfile(IntPtr name);
		
		internal static int profileNewProfile(String name)
		{	
			IntPtr nameUtf = Tools.Utils.StringToUtf(name); 
			int ret = -1;		
			if(Available()) {
				ret = nativeProfileNewProfile(nameUtf);			
			}	else
			{
				ret = -1;
			}	
			Marshal.FreeHGlobal(nameUtf);
			return ret;
		}
		
		[DllImport(LIB_NAME)]
		private static extern bool nativeProfileRenameActiveProfile(IntPtr new_name);

        public static bool profileRenameActiveProfile(string new_name)
        {
            if (!Available()) return false;

            IntPtr new_name_utf8_ptr = Tools.Utils.StringToUtf(new_name);
            bool res = nativeProfileRenameActiveProfile(new_name_utf8_ptr);
            Marshal.FreeHGlobal(new_name_utf8_ptr);
            return res;
        }
		
		[DllImport(LIB_NAME)]
		private static extern bool nativeProfileNameExists(IntPtr name);
		
		public static bool profileNameExists(IntPtr name)
		{
			if(Available()) {
				return nativeProfileNameExists(name);
			}
			return false;
		}
		
		[DllImport(LIB_NAME)]
		private static extern int nativeProfileGetProfileQty();
		
		public static int profileGetProfileQty()
		{
			if(Available()) {
				return nativeProfileGetProfileQty();
			}
			return -1;
		}
		
		[DllImport(LIB_NAME)]
		private static extern IntPtr nativeProfileGetNameByIndex(int index);
		
		public static string profileGetNameByIndex(int index)
		{
			if (!Available())
				return string.Empty;

			IntPtr strPtr = nativeProfileGetNameByIndex(index);
			IntPtrReader ptr = new IntPtrReader(strPtr);
			return ptr.readString();
		}
		
		[DllImport(LIB_NAME)]
		private static extern int nativeProfileGetIndexByName(IntPtr name);
		
		public static int profileGetIndexByName(IntPtr name)
		{
			if(Available()) {
				return nativeProfileGetIndexByName(name);
			}
			return -2;
		}
		
		[DllImport(LIB_NAME)]
		private static extern int nativeProfileGetActiveProfileIndex();
		
		public static int profileGetActiveProfileIndex()
		{
			if(Available()) {
				return nativeProfileGetActiveProfileIndex();
			}
			return -1;
		}
		
		[DllImport(LIB_NAME)]
		private static extern int nativeProfileDeleteProfile(int index);
		
		public static int profileDeleteProfile(int index)
		{
			if(Available()) {
				return nativeProfileDeleteProfile(index);
			}
			return -1;
		}
		
		[DllImport(LIB_NAME)]
		private static extern int nativeProfileDeleteActiveProfile();
		
		public static int profileDeleteActiveProfile()
		{
			if(Available()) {
				return nativeProfileDeleteActiveProfile();
			}
			return -1;
		}
		
		[DllImport(LIB_NAME)]
		private static extern bool nativeProfileActivateProfile(int index);
		
		public static bool profileActivateProfile(int index)
		{
			if(Available()) {
				return nativeProfileActivateProfile(index);
			}
			return false;
		}
		
		[DllImport(LIB_NAME)]
		private static extern int nativeProfileActivatePrev();
		
		public static int profileActivatePrev()
		{
			if(Available()) {
				return nativeProfileActivatePrev();
			}
			return -1;
		}
		
		[DllImport(LIB_NAME)]
		private static extern int nativeProfileActivateNext();
		
		public static int profileActivateNext()
		{
			if(Available()) {
				return nativeProfileActivateNext();
			}
			return -1;
		}
		
		[DllImport(LIB_NAME)]
		private static extern int nativeProfileGetScore(int table_id);
		
		public static int profileGetScore(int table_id)
		{
			if(Available()) {
				return nativeProfileGetScore(table_id);
			}
			return -1;
		}
		
		[DllImport(LIB_NAME)]
		private static extern void nativeProfileLoadFromServer();
		
		public static void profileLoadFromServer()
		{
			if(Available()) {
				nativeProfileLoadFromServer();
			}
		}


        [DllImport(LIB_NAME)]
        private static extern void nativeRegisterSyncAchievementsCallBack(ProfileManager.SynchAchievementsInternalCallBack cb);
        internal static void RegisterSyncAchievementsCallBack(ProfileManager.SynchAchievementsInternalCallBack cb)
        {
            if (Available())
            {
                nativeRegisterSyncAchievementsCallBack(cb);
            }
        }

        [DllImport(LIB_NAME)]
        private static extern void nativeProfileSyncAchievements(int network, int[] achievementsID, int[] achievementsVALUE, int count, bool progressBar, bool errorMessage);
        public static void ProfileSyncAchievements(ProfileManager.SocialNetworkProfiler socialNetwork, Dictionary<int, int> achievements, bool progressBar, bool errorMessage)
        {
            if (!Available()) return;

            int[] arrayIds = new int[achievements.Count];
            int[] arrayValues = new int[achievements.Count];
            int index = 0;
            foreach (var kvp in achievements)
            {
                arrayIds[index] = (int)kvp.Key;
                arrayValues[index] = kvp.Value;
                index++;
            }
            Debug.Log("Start nativeProfileSyncAchievements");
            nativeProfileSyncAchievements((int)socialNetwork, arrayIds, arrayValues, achievements.Count, progressBar, errorMessage);
        }
		
		[DllImport(LIB_NAME)]
		private static extern void nativeProfileSaveToServer();

		public static void profileSaveToServer()
		{
			if(Available()) {
				nativeProfileSaveToServer();
			}
		}
		
		[DllImport(LIB_NAME)]
		private static extern void nativeregisterProductsInfoLoadedCallback(ProfileManager.RegisterProductsInfoLoadedDelegateInternal cb);
		internal static void profileRegisterProductsInfoLoadedCallback(ProfileManager.RegisterProductsInfoLoadedDelegateInternal cb)
		{
			if(Available()) {
				nativeregisterProductsInfoLoadedCallback(cb);
			}
		}




        [DllImport(LIB_NAME)]
        private static extern void nativeProfileRegisterLoadCallback(ProfileManager.LoadInternalDelegate cb);

        internal static void profileRegisterLoadCallback(ProfileManager.LoadInternalDelegate cb)
        {
            if (Available())
            {
                nativeProfileRegisterLoadCallback(cb);
            }
        }
        
		[DllImport(LIB_NAME)]
		private static extern void nativeProfileRegisterSaveCallback(ProfileManager.SaveInternalDelegate cb);
		
		internal static void profileRegisterSaveCallback(ProfileManager.SaveInternalDelegate cb)
		{
			if(Available()) {
				nativeProfileRegisterSaveCallback(cb);
			}
		}

		[DllImport(LIB_NAME)]
		private static extern void nativeProfieRegisterLoadFromServerCallback(ProfileManager.LoadInternalDelegate cb);
		
		internal static void profileRegisterLoadFromServerCallback(ProfileManager.LoadInternalDelegate cb)
		{
			if(Available()) {
				nativeProfieRegisterLoadFromServerCallback(cb);
			}
		}
		
		[DllImport(LIB_NAME)]
		private static extern void nativeProflieRegisterIsServerSaveExistsCallback(ProfileManager.BoolParamDelegate cb);
		
		internal static void profileRegisterIsServerSaveExistsCallback(ProfileManager.BoolParamDelegate cb)
		{
			if(Available()) {
				nativeProflieRegisterIsServerSaveExistsCallback(cb);
			}
		}
		
		[DllImport(LIB_NAME)]
		private static extern void nativeProfileIsServerSaveExists();

		public static void profileIsServerSaveExists()
		{
			if(Available()) {
				nativeProfileIsServerSaveExists();
			}
		}
		
		[DllImport(LIB_NAME)]
		private static extern void nativeProfileDeleteServerSave();

		public static void profileDeleteServerSave()
		{
			if(Available()) {
				nativeProfileDeleteServerSave();
			}
		}
		
		[DllImport(LIB_NAME)]
		private static extern void nativeProfileSave();

		public static void profileSave()
		{
			if(Available()) {
				nativeProfileSave();
			}
		}
		
		[DllImport(LIB_NAME)]
		private static extern void nativeProfileRegisterPurchaseStateChangedCallback(ProfileManager.PurchaseStateInternalDelegate cb);
		
		internal static void profileRegisterPurchaseCallback(ProfileManager.PurchaseStateInternalDelegate cb)
		{
			if(Available()) {
				nativeProfileRegisterPurchaseStateChangedCallback(cb);
			}
		}
		
		[DllImport(LIB_NAME)]
		private static extern bool nativeProfilePurchaseProduct(int product, IntPtr AddParamKeys, IntPtr AddParamValues, int ParamsCount);
		
        

		public static bool profilePurchaseProduct(int product, Dictionary <string, string> AdditionalData = null)
		{
            Debug.Log("profilePurchaseProduct");
            
			if(Available()) {
                if (AdditionalData != null) {
                    
                    string[] KeyStrings = new string[AdditionalData.Count];
                    IntPtr[] KeyIPtrs = new IntPtr[KeyStrings.Length];

                    string[] ValueStrings = new string[AdditionalData.Count];
                    IntPtr[] ValueIPtrs = new IntPtr[ValueStrings.Length];

                    // Populate the array from the dictionary
                    int Index = 0;
                    foreach (KeyValuePair<string, string> pair in AdditionalData) {
                        KeyIPtrs[Index] = Marshal.StringToHGlobalAnsi(pair.Key);
                        ValueIPtrs[Index] = Marshal.StringToHGlobalAnsi(pair.Value);
                        Index++;
                    }
                    GCHandle PinnedKeyPtrs = GCHandle.Alloc(KeyIPtrs, GCHandleType.Pinned);
                    GCHandle PinnedValuePtrs = GCHandle.Alloc(ValueIPtrs, GCHandleType.Pinned);

                    bool res = nativeProfilePurchaseProduct(product, PinnedKeyPtrs.AddrOfPinnedObject(), PinnedValuePtrs.AddrOfPinnedObject(), AdditionalData.Count);

                    PinnedKeyPtrs.Free();
                    PinnedValuePtrs.Free();

                    for(int i =0; i < KeyIPtrs.Length; i++)
                    {
                        Marshal.FreeHGlobal(KeyIPtrs[i]);
                    }


                    for (int i = 0; i < ValueIPtrs.Length; i++) {
                        Marshal.FreeHGlobal(ValueIPtrs[i]);
                    }

                    return res;
                } else
                    return nativeProfilePurchaseProduct(product, IntPtr.Zero, IntPtr.Zero, 0);
			}
			return false;
		}
		
		[DllImport(LIB_NAME)]
		private static extern bool nativeProfileIsProductSupported(int product);
		
		public static bool profileIsProductSupported(int product)
		{
			if(Available()) {
				return nativeProfileIsProductSupported(product);
			}
			return false;
		}
		
		[DllImport(LIB_NAME)]
		private static extern int nativeProfileGetProductsCount(int product);
		
		public static int profileGetProductsCount(int product)
		{
			if(Available()) {
				return nativeProfileGetProductsCount(product);
			}
			return -3;
		}
		
		[DllImport(LIB_NAME)]
		private static extern bool nativeProfileIsExternalNetworkSupported(int ext_net);
		
		internal static bool profileIsExternalNetworkSupported(int ext_net)
		{
			if(Available()) {
				return nativeProfileIsExternalNetworkSupported(ext_net);
			}
			return false;
		}

        [DllImport(LIB_NAME)]
        private static extern bool nativeNetworkSupported(int ext_net);

        public static bool NetworkSupported(ProfileManager.SocialNetworkProfiler ext_net)
        {
            if (Available())
            {
                return nativeProfileIsExternalNetworkSupported((int)ext_net);
            }
            return false;
        }
		
		[DllImport(LIB_NAME)]
		private static extern bool nativeProfileIsMoreGamesSupported();
		
		public static bool profileIsMoreGamesSupported()
		{
			if(Available()) {
				return nativeProfileIsMoreGamesSupported();
			}
			return false;
		}
		
		[DllImport(LIB_NAME)]
		private static extern bool nativeIsScreenBlocked();
		
		public static bool isScreenBlocked()
		{
			if(Available()) {
				return nativeIsScreenBlocked();
			}
			return false;
		}
		
		[DllImport(LIB_NAME)]
		private static extern IntPtr nativeAllocateMemory(int size);
		
		public static IntPtr allocateMemory(int size)
		{
			if(Available()) {
				return nativeAllocateMemory(size);
			}
			return IntPtr.Zero;
		}
		
		[DllImport(LIB_NAME)]
		private static extern bool nativeIsGUIFullscreen();
		
		public static bool isGUIFullscreen()
		{
			if(Available()) {
				return nativeIsGUIFullscreen();
			}
			return false;
		}
		
		[DllImport(LIB_NAME)]
		private static extern IntPtr nativeGetAppVersion();
		
		public static string GetAppVersion()
		{
			if(!Available()) return string.Empty;

            IntPtr ptr = nativeGetAppVersion();
            if (ptr == System.IntPtr.Zero)
                return string.Empty;

            string s = Marshal.PtrToStringAuto(ptr);
            Marshal.FreeHGlobal(ptr);
            
            return s;
		}
		
		[DllImport(LIB_NAME)]
		private static extern void nativeAnalyticsTrack(IntPtr event_name, IntPtr event_params);
		
		public static void analyticsTrack(IntPtr event_name, IntPtr event_params)
		{
			if(Available()) {
				nativeAnalyticsTrack(event_name, event_params);
			}
		}
		
		[DllImport(LIB_NAME)]
		private static extern bool nativeIsDemoVersion();
		
		public static bool isDemoVersion()
		{
			if(Available()) {
				return nativeIsDemoVersion();
			}
			return false;
		}
		
		[DllImport(LIB_NAME)]
		private static extern void nativeShowDemoDialog();
		
		public static void showDemoDialog()
		{
			if(Available()) {
				nativeShowDemoDialog();
			}
		}
		
		//ADK...
		[DllImport(LIB_NAME)]
		private static extern bool nativeIsDefUp();
		
		public static bool isDefUp()
		{
			if(Available()) {
				return nativeIsDefUp();
			}
			return false;
		}
		
		[DllImport(LIB_NAME)]
		private static extern bool nativeShowRateMe();
		
		public static bool showRateMe()
		{
			if(Available()) {
				return nativeShowRateMe();
			}
			return false;
		}
		
		
		//file - raw data of png/jpg image file
		//size_of_image_data - size of "file" bytes array
		[DllImport(LIB_NAME)]
		private static extern IntPtr nativeLoadTexture(IntPtr file, int size_of_image_data);
		public struct Image32
		{
			public Color32[] pixels;
			public int width, height;
		}
		
		public static Image32 LoadTexture(byte[] file)
		{
            Debug.Log("Load Texture");
			Image32 image = new Image32();

			if (!Available()) return image;

			if(file == null || file.Length < 2)
			{
				Debug.Log("nativeLoadTexture byte[] data is empty");
				return image;
			}

			IntPtr ptr_file = Convert.ByteArrayToPtr(file);
			IntPtr ptr_res = nativeLoadTexture(ptr_file, file.Length);
			Marshal.FreeHGlobal(ptr_file);
			image = Convert.PtrToImage32(ptr_res, true);
			return image;
		}
		
		public static Texture2D LoadTexture(byte[] file, bool mipMap, bool linear)
		{
			Image32 image = LoadTexture(file);
			
			if(image.pixels == null)
				return null;
			
			Texture2D ret = new Texture2D(image.width, image.height, TextureFormat.RGBA32, mipMap, linear);
			ret.SetPixels32(image.pixels);
			ret.Apply();
			return ret;
		}

		[DllImport(LIB_NAME)]
		private static extern void nativeRegisterShowAchievementsCallBack(ProfileManager.ShowAchievementsCallBack callback);
		
		internal static void RegisterShowAchievementsCallBack(ProfileManager.ShowAchievementsCallBack callback)
		{
			if(Available()) {
				nativeRegisterShowAchievementsCallBack(callback);
			}
		}
		
		[DllImport(LIB_NAME)]
		private static extern void nativeShowAchievements(int network, bool progressBar, bool errorMessage);
		
		public static void ShowAchievements(ProfileManager.SocialNetworkProfiler network, bool progressBar, bool errorMessage)
		{
			if(Available()) {
				nativeShowAchievements((int)network, progressBar, errorMessage);
			}
		}
		
		[DllImport(LIB_NAME)]
		private static extern int nativeProfileGetSocialNetworkCount();
		
		public static int profileGetSocialNetworkCount()
		{
			if(Available()) {
				return nativeProfileGetSocialNetworkCount();
			}
			return 0;
		}

		[DllImport(LIB_NAME)]
		private static extern IntPtr nativeProfileGetSocialNetworkName(int number);
		
		public static string profileGetSocialNetworkName(ProfileManager.SocialNetworkProfiler number)
		{
			if(Available()) {
                IntPtrReader ptr=new IntPtrReader();
				ptr.set_ptr(nativeProfileGetSocialNetworkName((int)number));
				return ptr.readString();

			}
			return null;		
		}
		
		[DllImport(LIB_NAME)]
		private static extern void nativeProfileGetFriendList(int number, int filter, int scoretable, bool progressBar, bool errorMessage);
		
		public static void profileGetFriendList(ProfileManager.SocialNetworkProfiler number, ProfileManager.FriendListFilter filter, bool progressBar, bool errorMessage, int scoretable = -1)
        {
			if(Available())
            {
                Debug.Log("profileGetFriendList start");
                nativeProfileGetFriendList((int)number, (int)filter, scoretable, progressBar, errorMessage);
			}
		}
		
		[DllImport(LIB_NAME)]
		private static extern void nativeRegisterNetworkPublishCallBack(ProfileManager.NetworkResultCallback call_back);
		
		public static void profileRegisterNetworkPublishCallBack(ProfileManager.NetworkResultCallback call_back)
		{
			if(Available()) {
				nativeRegisterNetworkPublishCallBack(call_back);
			}
		}
		
		[DllImport(LIB_NAME)]
		private static extern void nativeSocialNetworkPublish(int network, IntPtr link, IntPtr name, IntPtr caption, IntPtr description, IntPtr picture, bool progressBar, bool errorMessage);
		public static void profileSocialNetworkPublish(ProfileManager.SocialNetworkProfiler network,string link,string name,string caption,string description,string picture, bool progressBar, bool errorMessage)
		{
			if(!Available()) return;
            IntPtrWriter ptrLink = new IntPtrWriter();
            IntPtrWriter ptrName = new IntPtrWriter();
            IntPtrWriter ptrCaption = new IntPtrWriter();
            IntPtrWriter ptrDescription = new IntPtrWriter();
            IntPtrWriter ptrPicture = new IntPtrWriter();
			ptrLink.allocateString(link);
			ptrName.allocateString(name);
			ptrCaption.allocateString(caption);
			ptrDescription.allocateString(description);
			ptrPicture.allocateString(picture);
			nativeSocialNetworkPublish((int)network,ptrLink.ptr(),ptrName.ptr(),ptrCaption.ptr(),ptrDescription.ptr(),ptrPicture.ptr(), progressBar, errorMessage);

		}

        [DllImport(LIB_NAME)]
        private static extern int nativeGetProductIndexBySKU(IntPtr sku);
        public static int profileGetProductIndexBySKU(string sku)
        {
            if (!Available())
            {
                return -3;
            }
            if (sku == null || sku == string.Empty)
            {
                return -4;
            }
            Debug.Log("profileGetProductIndexBySKU sku:" + sku);
            IntPtrWriter strPtr = new IntPtrWriter();
            strPtr.allocateString(sku);
            IntPtr ptr_sku = strPtr.ptr();
            Debug.Log("profileGetProductIndexBySKU start native:");
            int res = nativeGetProductIndexBySKU(ptr_sku);
            return res;
        }

		[DllImport(LIB_NAME)]
		private static extern IntPtr nativeGetSKUByProductIndex(int productIndex);

		public static string getSKUByProductIndex(int index)
		{   
			if (!Available()) return string.Empty;
			IntPtr ptrSKU = nativeGetSKUByProductIndex(index);
			if(ptrSKU == System.IntPtr.Zero)
				return string.Empty;

			IntPtrReader strPtr = new IntPtrReader(ptrSKU);
			return strPtr.readString();
		}



        [DllImport(LIB_NAME)]
        private static extern void nativeProfileNetworkLogout(int number, bool progressBar, bool errorMessage);
        public static void profileSocialNetworkLogout(ProfileManager.SocialNetworkProfiler number, bool progressBar, bool errorMessage)
        {
            if (Available()) {
                nativeProfileNetworkLogout((int)number, progressBar, errorMessage);
            }
        }



        [DllImport(LIB_NAME)]
        private static extern void nativeProfileNetworkLogin(int number, bool progressBar, bool errorMessage);
        public static void profileSocialNetworkLogin(ProfileManager.SocialNetworkProfiler number, bool progressBar, bool errorMessage)
        {
            if (Available()) {
                nativeProfileNetworkLogin((int)number, progressBar, errorMessage);
            }
        }

        [DllImport(LIB_NAME)]
        private static extern void nativeRegisterNetworkLoginCallBack(ProfileManager.NetworkResultCallback callback);
        internal static void profileRegisterNetworkLoginCallBack(ProfileManager.NetworkResultCallback callback)
        {
            if (Available()) {
                nativeRegisterNetworkLoginCallBack(callback);
            }
        }

        [DllImport(LIB_NAME)]
        private static extern void nativeRegisterNetworkLogoutCallBack(ProfileManager.NetworkResultCallback callback);
        internal static void profileRegisterNetworkLogoutCallBack(ProfileManager.NetworkResultCallback callback)
        {
            if (Available()) {
                nativeRegisterNetworkLogoutCallBack(callback);
            }
        }

        [DllImport(LIB_NAME)]
        private static extern void nativeActiveProfileGetInfo(int number);
        public static void profileActiveProfileGetInfo(ProfileManager.SocialNetworkProfiler network_number)
        {
            if (Available()) {
                nativeActiveProfileGetInfo((int)network_number);
            }
        }

        [DllImport(LIB_NAME)]
        private static extern void nativeRegisterFriendListCallBack(ProfileManager.FriedListCallback callback);
        internal static void profileRegisterFriendListCallBack(ProfileManager.FriedListCallback callback)
        {
            if (Available()) {
                nativeRegisterFriendListCallBack(callback);
            }
        }

        [DllImport(LIB_NAME)]
        private static extern void nativeSubmitScores(int tableid, int score, int network, bool progressBar, bool errorMessage);
        public static void SubmitScores(int tableid, int score, ProfileManager.SocialNetworkProfiler network, bool progressBar, bool errorMessage)
        {
            if (Available()) {
                nativeSubmitScores(tableid, score, (int)network, progressBar, errorMessage);
            }
        }



        [DllImport(LIB_NAME)]
        private static extern void nativeRegisterSubmitScoreCallBack(ProfileManager.SubmitScoreCallBack cb);
        internal static void RegisterSubmitScoreCallBack(ProfileManager.SubmitScoreCallBack cb)
        {
            if (Available()) {
                nativeRegisterSubmitScoreCallBack(cb);
            }
        }

        [DllImport(LIB_NAME)]
        private static extern void nativeRegisterOnGetScoresCallBack(ProfileManager.GetScoresInternalCallBack cb);
        internal static void RegisterOnGetScoresCallBack(ProfileManager.GetScoresInternalCallBack cb)        
        {
            if(Available()) {
                nativeRegisterOnGetScoresCallBack(cb);
            }
        }


        [DllImport(LIB_NAME)]
        private static extern void nativeGetScores(int tableId, int network, int topOffset, int topCount, int aboveCount, int belowCount, bool progressBar, bool errorMessage);
        public static void GetScores(int tableId, ProfileManager.SocialNetworkProfiler network, int topOffset, int topCount, int aboveCount, int belowCount, bool progressBar, bool errorMessage)
        {
            if (Available()) {
                nativeGetScores(tableId, (int)network, topOffset, topCount, aboveCount, belowCount, progressBar, errorMessage);
            }
        }



        [DllImport(LIB_NAME)]
        private static extern void nativeSocialNetworkSubmitData(int network_number, IntPtr key, IntPtr value, int count, bool pbar, bool errdialog);
        public static void profileSocialNetworkSubmitData(int network_number, string key, byte[] data, bool pbar, bool errdialog)
        {
            if (!Available()) return;
            
			IntPtr keyPtr = Convert.StringToPtr(key);
            IntPtr dataPtr = Marshal.AllocHGlobal(data.Length);
            Marshal.Copy(data, 0, dataPtr, data.Length);

            nativeSocialNetworkSubmitData(network_number, keyPtr, dataPtr, data.Length, pbar, errdialog);

            Marshal.FreeHGlobal(keyPtr);
            Marshal.FreeHGlobal(dataPtr);

        }


        [DllImport(LIB_NAME)]
        private static extern void nativeSocialNetworkInvite(int network, IntPtr userId, IntPtr InvMessage, bool progressBar, bool ErrorMessage);
        public static void profileSocialNetworkInvite(int network, string message, bool progressBar, bool ErrorMessage, SNUser user)
        {
            if (!Available()) return;
            IntPtr user_id_ptr = Tools.Utils.StringToUtf(user.id);
            IntPtr message_ptr = Tools.Utils.StringToUtf(message);
            nativeSocialNetworkInvite(network, user_id_ptr, message_ptr, progressBar, ErrorMessage);
            Debug.Log("nativeSocialNetworkInvite native fin? clear memory...");

            Marshal.FreeHGlobal(user_id_ptr);
            Marshal.FreeHGlobal(message_ptr);
        }

        [DllImport(LIB_NAME)]
        private static extern void nativeSocialNetworkGetData(int network_number, IntPtr keys , int keyCount, IntPtr userId,
            ProfileManager.nativeSocialDataCallBack callback, bool progressBar, bool ErrorMessage);

        public static void profileSocialNetworkGetData(int network_number, string[] keys, string userId,
            ProfileManager.nativeSocialDataCallBack callback, bool progressBar, bool ErrorMessage)
        {
            if (!Available()) return;

            int count;

            IntPtr keysPtr = Convert.StringArrayToPtr(keys, out count);
            IntPtr userIdPtr = Convert.StringToPtr(userId);
            Debug.Log("nativeSocialNetworkGetData chall");
            nativeSocialNetworkGetData(network_number, keysPtr , count, userIdPtr, callback, progressBar, ErrorMessage);
            Debug.Log("nativeSocialNetworkGetData release memory");
            Marshal.FreeHGlobal(userIdPtr);
            Convert.PtrToStringArray(keysPtr, count, releaseMemory: true);
        }


        [DllImport(LIB_NAME)]
        private static extern void nativeGetOffers();
        public static void GetOffers()
        {
            if(Available()) {
                nativeGetOffers();
            }
        }
        
		[DllImport(LIB_NAME)]
		internal static extern void nativeGetOffersCompletedRegisterCB(ProfileManager.GetOffersInternalCallbackDelegate cb);

		[DllImport(LIB_NAME)]
		internal static extern bool nativeIsLogined(int number);
		public static bool IsLogined(ProfileManager.SocialNetworkProfiler number)
        {
            if (Available()) {
				return nativeIsLogined((int)number);
            }
            return false;
        }

        [DllImport(LIB_NAME)]
        private static extern IntPtr nativeGetDeviceID();
		public static string GetDeviceID()
        {
            if(!Available()) return string.Empty;
            return Convert.PtrToString(nativeGetDeviceID(), true);
        }

        [DllImport(LIB_NAME)]
        private static extern void nativeDispatchEvents();
        public static void DispatchEvents()
        {
            if(Available()) 
            {
                nativeDispatchEvents();
            }         
        }

        public struct ConnectionInfoRaw
        {
            public int connected;
            public int type;
            public IntPtr typeString;
            public int subtype;
            public IntPtr subtypeString;
        }
        public struct ConnectionInfo
        {
            public bool connected;
            public int type;

            public string typeString;
            public int subtype;
            public string subtypeString;
        }



        [DllImport(LIB_NAME)]
        private static extern IntPtr nativeConnectionInfoType();
        public static ConnectionInfo ConnectionInfoType()
        {
            if(!Available()) return new ConnectionInfo();
            ConnectionInfo info = new ConnectionInfo();
            IntPtr p = nativeConnectionInfoType();
            ConnectionInfoRaw raw = (ConnectionInfoRaw)Marshal.PtrToStructure(p, typeof(ConnectionInfoRaw));
			info.connected = System.Convert.ToBoolean(raw.connected);
			info.type = raw.type;
			info.typeString = Marshal.PtrToStringAnsi(raw.typeString);
			info.subtype = raw.subtype;
			info.subtypeString = Marshal.PtrToStringAnsi(raw.subtypeString);

            UnityEngine.Debug.Log("ConnectionInfoType connected = " + info.connected + 
			" type = " + info.type + 
			" typeString = " + info.typeString + 
			" subtype = " + info.subtype + 
			" subtypeString = " + info.subtypeString);
            return info;
        }



        [DllImport(LIB_NAME)]
        private static extern void nativeShowPopUp(IntPtr message);
        public static void ShowPopUp(string message)
        {
            if(!Available()) return;
            IntPtr message_ptr = Tools.Utils.StringToUtf(message);
            nativeShowPopUp(message_ptr);
            Marshal.FreeHGlobal(message_ptr);
        }

        [DllImport(LIB_NAME)]
        private static extern IntPtr nativeGetManifestMetadata(IntPtr key);
        public static string GetManifestMetadata(string key)
        {
          if(!Available() || Application.platform != RuntimePlatform.Android)
            return string.Empty;
          IntPtr key_ptr =  Marshal.StringToHGlobalAnsi(key);
          string value = Marshal.PtrToStringAnsi(nativeGetManifestMetadata(key_ptr));
          Marshal.FreeHGlobal(key_ptr);
          return value;
        }


        [DllImport(LIB_NAME)]
        private static extern void nativeActionParams(bool error, bool progressBar);
        public static void ActionParams(bool error, bool progressBar)
        {
            if (!Available()) return;
            nativeActionParams(error, progressBar);
        }



        [DllImport(LIB_NAME)]
        private static extern void nativeAddExtraProperties(IntPtr key, IntPtr value, int count);
        public static void AddExtraProperties(Dictionary<string, string> properties)
        {
            if (!Available()) return;
            if (Core.Initialized()) return;
            IntPtr[] KeyIPtrs = new IntPtr[properties.Count];

            IntPtr[] ValueIPtrs = new IntPtr[properties.Count];


            int Index = 0;
            foreach (KeyValuePair<string, string> pair in properties) {
                KeyIPtrs[Index] = Tools.Utils.StringToUtf(pair.Key);
                ValueIPtrs[Index] = Tools.Utils.StringToUtf(pair.Value);
                Index++;
            }

            GCHandle PinnedKeyPtrs = GCHandle.Alloc(KeyIPtrs, GCHandleType.Pinned);
            GCHandle PinnedValuePtrs = GCHandle.Alloc(ValueIPtrs, GCHandleType.Pinned);

            Debug.Log("nativeAddExtraProperties");
            nativeAddExtraProperties(PinnedKeyPtrs.AddrOfPinnedObject(), PinnedValuePtrs.AddrOfPinnedObject(), Index);

            PinnedKeyPtrs.Free();
            PinnedValuePtrs.Free();

            for (int i = 0; i < KeyIPtrs.Length; i++) {
                Marshal.FreeHGlobal(KeyIPtrs[i]);
            }


            for (int i = 0; i < ValueIPtrs.Length; i++) {
                Marshal.FreeHGlobal(ValueIPtrs[i]);
            }
        }



        [DllImport(LIB_NAME)]
        private static extern bool nativeCheatOn();

        public static bool CheatOn() {
            if (!Available()) return false;
            return true;
        }

        [DllImport(LIB_NAME)]
        private static extern bool nativeIsPromocodeSupported();
        public static bool IsPromocodeSupported()
        {
            if (!Available()) return false;
            return nativeIsPromocodeSupported();
        }


        [DllImport(LIB_NAME)]
        private static extern void NativeShowPromocodeForm();
        public static void ShowPromocodeForm()
        {
            if (!Available()) return;
            NativeShowPromocodeForm();
        }


        [DllImport(LIB_NAME)]
        private static extern bool nativeIsBonusesSupported();
        public static bool IsBonusesSupported()
        {
            if (!Available()) return false;
            return nativeIsBonusesSupported();
        }


        [DllImport(LIB_NAME)]
        private static extern void nativeCheckBonuses(int num);
        public static void CheckBonuses(int num)
        {
            if (!Available()) return;
            nativeCheckBonuses(num);
        }
				
		public struct PromotionInfo
		{
			public string text;
			public Image32 image;	
		}
		
		public struct PromotionInfoRaw
		{
			public IntPtr text;
			public IntPtr image;	
		}

        [DllImport(LIB_NAME)]
        private static extern IntPtr nativePromotionInfoReadString(int productId);
       	public static PromotionInfo PromotionInfoReadString(int productId)
        {
			if (!Available()) return new PromotionInfo();
			IntPtr p = nativePromotionInfoReadString(productId);
			
            PromotionInfoRaw raw =
                (PromotionInfoRaw)Marshal.PtrToStructure(p, typeof(PromotionInfoRaw));
			
            PromotionInfo info = new PromotionInfo();
			
			info.text = Convert.PtrToString(raw.text, releaseMemory: true);

			// Convert raw ptr data to valid image32
			info.image = Convert.PtrToImage32(raw.image, releaseMemory: true);
			
			Marshal.FreeHGlobal(p);

			return info;
		}

        [DllImport(LIB_NAME)]
        private static extern void nativeSetBonusesCB(ProfileManager.internalBonusesDelegate del);
        internal static void SetBonusesCB(ProfileManager.internalBonusesDelegate del)
        {
            if (!Available()) return;
            nativeSetBonusesCB(del);
        }

        [DllImport(LIB_NAME)]
        private static extern void nativeSetGetServerTimeCB(ProfileManager.GetServerTimeDelegate del);
        public static void SetGetServerTimeCB(ProfileManager.GetServerTimeDelegate del)
        {
            if (!Available()) return;
            nativeSetGetServerTimeCB(del);
        }

        [DllImport(LIB_NAME)]
        private static extern void nativeGetServerTime(int network);
        public static void GetServerTime(ProfileManager.SocialNetworkProfiler network)
        {
            if (!Available()) return;
            nativeGetServerTime((int)network);
        }

        [DllImport(LIB_NAME)]
        private static extern IntPtr GetWTPref();
        public static string GetWildTangentPref()
        {
            return Convert.PtrToString(GetWTPref(), releaseMemory: true);
        }

        [DllImport(LIB_NAME)]
        private static extern void ClearWTPref();
        public static void ClearWildTangentPref()
        {
            ClearWTPref();
        }

        [DllImport(LIB_NAME)]
		private static extern void nativeInitSynapsy();
		public static void InitSynapsy ()
		{
			if(Available()) {
				nativeInitSynapsy();
			}
		}
    }
}
