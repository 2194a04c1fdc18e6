/*
 * Gives game code a static front to the native SDK for profiles, purchases, score tables,
 * achievements and server saves. Managed callbacks are held in static fields. Static trampolines
 * marked MonoPInvokeCallback are handed to Natives, so native code can call back into them. The
 * trampolines read native memory with Utils.IntPtrReader and pass the result to the stored
 * callback. String arguments are copied into ANSI unmanaged memory with Utils.IntPtrWriter and
 * freed when the native call returns. registerCallbacks must run before native code raises score,
 * load, save or server-sync events. Server sync is a chain that starts in synchToServer and goes
 * on through isServerSaveExistsCallback and loadFromServerCallback.
 */
using System;
using System.Linq;
using UnityEngine;

using TalriNix.SDK;

namespace TalriNix.SDK.ForwardClasses
{
    public static class ProfileManager
    {
        public const int EXTERNAL_NETWORK_VKONTAKTE = 0;
        public const int EXTERNAL_NETWORK_FACEBOOK = 1;
        public const int EXTERNAL_NETWORK_TWITTER = 2;
        public const int EXTERNAL_NETWORK_MAILRU = 3;

        public enum PurchaseStates
        {
            PURCHASE_STATE_PURCHASED,
            PURCHASE_STATE_CANCELED,
            PURCHASE_STATE_PURCHASING,
            PURCHASE_STATE_REFUNDED,
            PURCHASE_STATE_WAITING,
            /// <summary>
            /// DONE is an alias for PURCHASE_STATE_PURCHASED, so both equal 0. The native state
            /// ints map onto these members in declared order.
            /// </summary>
            DONE = PURCHASE_STATE_PURCHASED,
        };

        public delegate void LoadDelegate(byte[] data);
        public delegate byte[] SaveDelegate();
        public delegate void PurchaseStateChanedDelegate(int priduct, int state);
        public delegate bool SynchComparatorDelegate(byte[] server_data);

        public delegate void GetScoresResultDelegate(int error, int[] positions, string[] names, long[] records);
        public delegate void SubmitScoresResultDelegate(int error, int global_pos, int month_pos, int week_pos);

        /// <summary>
        /// Only one slot exists for each score result, so a newer request or registration replaces
        /// the callback of an earlier one.
        /// </summary>
        static SubmitScoresResultDelegate submit_scores_result_;
        static GetScoresResultDelegate get_scores_result_;

        static LoadDelegate on_load_ = null;
        static SaveDelegate on_save_ = null;

        /// <summary>
        /// Used by loadFromServerCallback without a null check, so it needs to be set before a
        /// server load completes.
        /// </summary>
        public static SynchComparatorDelegate synch_compare_;

        public delegate void BoolParamDelegate(bool flag);
        public delegate void LoadInternalDelegate(System.IntPtr ptr);
        public delegate System.IntPtr SaveInternalDelegate();
        public delegate void SubmitScoresInternalDelegate(int error, int record_id, int global_pos, int month_pos, int week_pos);
        public delegate void GetScoresInternalDelegate(int error, System.IntPtr positions, System.IntPtr names, System.IntPtr records);

        /// <summary>
        /// Ids of the newer SDK's calls; their values go to native code as ints.
        /// </summary>
        public static class SocialNetwork
        {
            /// <summary>
            /// These copy the outer constants, so both spellings send the same int to native code.
            /// </summary>
            public const int EXTERNAL_NETWORK_VKONTAKTE = ProfileManager.EXTERNAL_NETWORK_VKONTAKTE;
            public const int EXTERNAL_NETWORK_FACEBOOK = ProfileManager.EXTERNAL_NETWORK_FACEBOOK;
            public const int EXTERNAL_NETWORK_TWITTER = ProfileManager.EXTERNAL_NETWORK_TWITTER;
        }
        public enum SocialNetworkProfiler { YOURCRAFT }
        public enum FriendListFilter { ALL }

        public delegate void PurchaseStateDelegate(int product, PurchaseStates state, System.Collections.Generic.Dictionary<string, string> data);
        public delegate void GetScoresCallBack(int error, Scores[] scores);

        public delegate void PurchaseStateInternalDelegate(int product, int state);
        public delegate void GetScoresInternalCallBack(int error, System.IntPtr positions, System.IntPtr names, System.IntPtr records);
        public delegate void SynchAchievementsInternalCallBack(int error);
        public delegate void RegisterProductsInfoLoadedDelegateInternal(int error);
        public delegate void ShowAchievementsCallBack(int error);
        public delegate void NetworkResultCallback(int network, int error);
        public delegate void FriedListCallback(int error, System.IntPtr friends);
        public delegate void SubmitScoreCallBack(int error, int table_id);
        public delegate void nativeSocialDataCallBack(int error, System.IntPtr data);
        public delegate void GetOffersInternalCallbackDelegate(int error);
        public delegate void internalBonusesDelegate(int bonus);
        public delegate void GetServerTimeDelegate(long time);

        static PurchaseStateDelegate purchase_state_;

        /// <summary>
        /// Stores cb and registers the static trampoline with native code. The trampoline is
        /// registered instead of cb because native code can only call methods marked
        /// MonoPInvokeCallback.
        /// </summary>
        public static void registerPurchaseCallback(PurchaseStateDelegate cb)
        {
            purchase_state_ = cb;
            TalriNix.SDK.Natives.profileRegisterPurchaseCallback(purchaseStateCallback);
        }

        [AOT.MonoPInvokeCallback(typeof(PurchaseStateInternalDelegate))]
        private static void purchaseStateCallback(int product, int state)
        {
            if (purchase_state_ != null)
            {
                // The raw int is cast without a range check. The extra-data dictionary is always
                // null on this path.
                purchase_state_(product, (PurchaseStates) state, null);
            }
        }

        public static bool purchaseProduct(int product, System.Collections.Generic.Dictionary<string, string> additional_data)
        {
            return TalriNix.SDK.Natives.profilePurchaseProduct(product, additional_data);
        }

        public static int createProfile()
        {
            // Passes an empty name through the string overload of profileNewProfile, so no
            // unmanaged buffer is involved.
            return TalriNix.SDK.Natives.profileNewProfile(string.Empty);
        }

        /// <summary>
        /// The rows arrive through getScoresCallback, which reads the three native arrays.
        /// </summary>
        public static void registerGetScoresCallBack(GetScoresCallBack cb)
        {
            // Adapts cb to the three parallel arrays. When positions is null, which is what
            // getScoresCallback passes on a nonzero error, cb gets an empty Scores array.
            // Otherwise row i is built from positions[i], names[i] and records[i].
            get_scores_result_ = (error, p, n, r) => cb(error, p == null ? new Scores[0]
                : p.Select((position, i) => new Scores { Position = position, Name = n[i], Score = r[i] }).ToArray());
            TalriNix.SDK.Natives.RegisterOnGetScoresCallBack(getScoresCallback);
        }

        public static void registerLoadCallback(LoadDelegate cb)
		{
			on_load_ = cb;
		}

        public static void registerSaveCallback(SaveDelegate cb)
		{
			on_save_ = cb;
		}

        public static void registerSynchCompareCallback(SynchComparatorDelegate cb)
        {
            synch_compare_ = cb;
        }

        /// <summary>
        /// This overload gives cb straight to native code and does not store it in purchase_state_,
        /// so purchaseStateCallback does not see those events.
        /// </summary>
        public static void registerPurchaseCallback(PurchaseStateChanedDelegate cb)
		{
			Natives.profileRegisterPurchaseCallback(cb);
		}

		public static bool purchaseProduct(int product)
		{
			return Natives.profilePurchaseProduct(product);
		}

		public static bool isProductSupported(int product)
		{
			return Natives.profileIsProductSupported(product);
		}

		public static int getProductsCount(int product)
		{
			return Natives.profileGetProductsCount(product);
		}

		public static void registerCallbacks()
        {
            Natives.profileRegisterSubmitScoresCallback(submitScoresCallback);
            Natives.profileRegisterGetScoresCallback(getScoresCallback);
			// The load and save trampolines call whatever on_load_ and on_save_ hold at the time
			// of the call, so those may be registered before or after this.
			Natives.profileRegisterLoadCallback(loadCallback);
			Natives.profileRegisterSaveCallback(saveCallback);

			Natives.profileRegisterLoadFromServerCallback(loadFromServerCallback);
			Natives.profileRegisterIsServerSaveExistsCallback(isServerSaveExistsCallback);
		}

		[AOT.MonoPInvokeCallback(typeof(SubmitScoresInternalDelegate))]
        private static void submitScoresCallback(int error, int record_id, int global_pos, int month_pos, int week_pos)
        {
			// record_id is dropped. Only the three ranking positions reach the callback set by
			// submitServerScores.
			submit_scores_result_(error, global_pos, month_pos, week_pos);
        }

        [AOT.MonoPInvokeCallback(typeof(GetScoresInternalDelegate))]
        private static void getScoresCallback(int error, System.IntPtr positions, System.IntPtr names, System.IntPtr records)
        {
            int[] p = null;
            string[] n = null;
            long[] r = null;

            // The arrays are read only on success. On any error the callback gets three nulls.
            if (error == 0) 
            {
                var reader = new Utils.IntPtrReader();
				// set_ptr also resets the read offset to zero, which lets one reader be reused for
				// the three separate buffers.
				reader.set_ptr(positions);
				p = reader.readInt32Array();
				reader.set_ptr(names);
				n = reader.readStringArray();
				reader.set_ptr(records);
				r = reader.readInt64Array();
			}

            get_scores_result_(error, p, n, r);
        }

        [AOT.MonoPInvokeCallback(typeof(LoadInternalDelegate))]
        private static void loadCallback(IntPtr ptr)
		{
			Debug.Log("[UNITY] load callback");
			var reader = new Utils.IntPtrReader(ptr);
			// The buffer holds a 4-byte byte count followed by that many bytes, the same layout
			// saveCallback writes.
			byte[] data = reader.readInt8Array();

			if (on_load_ != null)
            {
                on_load_(data);
            }
		}

		[AOT.MonoPInvokeCallback(typeof(SaveInternalDelegate))]
		private static IntPtr saveCallback()
		{
			Debug.Log("[UNITY] save callback");
			if (on_save_ == null)
			{
				// With no save callback registered, native code receives a null pointer instead of
				// a buffer.
				return IntPtr.Zero;
			}

			byte[] data = on_save_();
			var writer = new Utils.IntPtrWriter();
			// writeInt8Array writes a 4-byte count before the bytes, so for 10 bytes of save data
			// the buffer needs 14 bytes.
			int blen = data.Length + sizeof(int);
			// The buffer comes from Natives.allocateMemory and is not freed here; the pointer goes
			// back to the native caller.
			writer.allocate(blen, true);
			writer.writeInt8Array(data);
			return writer.ptr();
		}

		[AOT.MonoPInvokeCallback(typeof(LoadInternalDelegate))]
		private static void loadFromServerCallback(IntPtr ptr)
		{
			Debug.Log("[UNITY] load from server callback");
			var reader = new Utils.IntPtrReader(ptr);
			byte[] data = reader.readInt8Array();
			Debug.Log("[SYNCH] Data from server length : " + data.Length);

            // When the comparator returns true, the local save is uploaded to replace the server
            // copy. When it returns false, nothing more is done here.
            if (synch_compare_(data)) 
            {
                Natives.profileSaveToServer();
            }
		}

		[AOT.MonoPInvokeCallback(typeof(BoolParamDelegate))]
		private static void isServerSaveExistsCallback(bool exists)
		{
			// If no server save exists, the local save is uploaded. If one exists, it is
			// downloaded first, and the data comes back through loadFromServerCallback for
			// comparison.
			if (!exists)
			{
				Natives.profileSaveToServer();
			}
			else
			{
				Natives.profileLoadFromServer();
			}
		}

		public static void synchToServer()
		{
			// Only starts the check. The answer comes back through isServerSaveExistsCallback,
			// which registerCallbacks must have registered.
			Natives.profileIsServerSaveExists();
		}

		public static void deleteServerSave()
		{
			Natives.profileDeleteServerSave();
		}

		public static void loadFromServer()
		{
			Natives.profileLoadFromServer();
		}

		public static void saveToServer()
		{
			Natives.profileSaveToServer();
		}

		public static void openExternalNetworkURL(int ext_net)
		{
			// In the editor no native library is used, so the call does nothing.
			if (Application.isEditor) 
			{
				return;
			}
			if (!Natives.isExternalNetworkURLAvailable(ext_net))
			{
				Debug.Log("[ProfileManager::openExternalNetworkURL]Network is not available!!!!!");
				return;
			}

			Natives.openExternalNetworkURL(ext_net);
		}

		public static int createProfile(string name)
		{
			if (Application.isEditor)
			{
				// In the editor this returns -1 without calling native code. The same value is the
				// starting index before the native call.
				return -1;
			}
			int profile_index = -1;
			var writer = new Utils.IntPtrWriter();
			// The name is copied as a null-terminated ANSI string. release frees it right after
			// the native call returns.
			writer.allocateString(name);
			IntPtr ptr = writer.ptr();
			profile_index = Natives.profileNewProfile(ptr);
			writer.release();
			return profile_index;
		}

		public static bool profileNameExists(string name)
		{
			var writer = new Utils.IntPtrWriter();
			writer.allocateString(name);
			IntPtr ptr = writer.ptr();
			bool exists = Natives.profileNameExists(ptr);
			writer.release();
			return exists;
		}

		public static bool activateProfile(int index)
		{
			return Natives.profileActivateProfile(index);
		}

		public static int getProfileIndexByName(string name)
		{
			var writer = new Utils.IntPtrWriter();
			writer.allocateString(name);
			IntPtr ptr = writer.ptr();
			int res = Natives.profileGetIndexByName(ptr);
			writer.release();
			return res;
		}

        public static void syncAchievements()
        {
            Natives.profileSyncAchievements();
        }

        public static void getServerScores(string table_id, int top_offset, int top_count, int above_count, int below_count, GetScoresResultDelegate cb)
        {
			// The callback goes into the slot that getScoresCallback reads, replacing any wrapper
			// set by registerGetScoresCallBack.
			get_scores_result_ = cb;
			var writer = new Utils.IntPtrWriter();
			writer.allocateString(table_id);
			IntPtr ptr = writer.ptr();

            Natives.profileGetServerScores(ptr, top_offset, top_count, above_count, below_count);
            writer.release();
        }

		public static void submitServerScores(string table_id, SubmitScoresResultDelegate cb)
        {
			// The result comes back through submitScoresCallback, which registerCallbacks must
			// have registered.
			submit_scores_result_ = cb;
			var writer = new Utils.IntPtrWriter();
			writer.allocateString(table_id);
			IntPtr ptr = writer.ptr();
           
            Natives.profileSubmitServerScores(ptr);
            writer.release();
        }

        public static void setScore(string table_id, int score)
        {
			var writer = new Utils.IntPtrWriter();
			writer.allocateString(table_id);
			IntPtr ptr = writer.ptr();
           
            Natives.profileSetScore(ptr, score);
            writer.release();
        }

        public static int getScore(string table_id)
        {
			var writer = new Utils.IntPtrWriter();
			writer.allocateString(table_id);
			IntPtr ptr = writer.ptr();

            int score = Natives.profileGetScore(ptr);
            writer.release();
            return score;
        }

        public static bool addAchievement(int index)
        {
            return Natives.profileAddAchievement(index);
        }

        public static bool getAchievement(int index)
        {
            return Natives.profileGetAchievement(index);
        }
       
        public static void save()
        {
            Natives.profileSave();
        }

        public static bool isExternalNetworkSupported(int ext_net)
        {
            return Natives.profileIsExternalNetworkSupported(ext_net);
        }

        public static bool isMoreGamesSupported()
        {
            return Natives.profileIsMoreGamesSupported();
        }
    }
}
