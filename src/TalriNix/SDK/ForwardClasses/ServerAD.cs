/*
 * Passes banner-ad requests from managed code to the native SDK through Natives. Either init or
 * initParams must run first. Both set the shared initialized_ flag, so whichever runs first wins
 * and later calls to either one are ignored. play and stop throw if that flag is still false.
 * Every call except isSupported returns silently in the Unity editor or while Core is not
 * initialized, so nothing reaches the native side there.
 */
using UnityEngine;
using System;

using TalriNix.SDK;
using TalriNix.SDK.Tools;

using AOT;

namespace TalriNix.SDK.ForwardClasses {

    /// <summary>
	/// Forward Class for ServerAD
	/// </summary>
    public static class ServerAD {
        public enum BannerType {
            BANNER_TYPE_SIMPLE = 0,
            /// <summary>
            /// Has value 1. ServerADUnity.GetBound treats a banner type of 1 as fullscreen and
            /// centers it vertically.
            /// </summary>
            BANNER_TYPE_FULLSCREEN,
            
            /// <summary>
            /// Because it comes last, its value equals the number of types before it, here 2.
            /// </summary>
            BANNER_TYPES_COUNT
        }

        /// <summary>
        /// Banner move types
        /// </summary>
        public enum MoveType {
            FROM_TOP = 0,
            FROM_BOTTOM,

            FROM_LEFT_TOP,
            FROM_LEFT_BOTTOM,
            FROM_RIGHT_TOP,
            FROM_RIGHT_BOTTOM
        }

        /// <summary>/// Align/// </summary>
        public enum Align {
            LEFT = 0,
            RIGHT,
            CENTER
        }
        
        /// <summary>
        /// Shared by init and initParams. It is set only after the native call succeeds and is
        /// never cleared in this class.
        /// </summary>
        static bool initialized_ = false;
        public static bool initialized() {
            return initialized_;
        }

        public static void init(int BannerType, int move_type, int align, int x, int y){
            if(Application.isEditor) { return; }

            if(!Core.Initialized()) return;
            
            if(initialized_) return;

            Natives.serverADInit(BannerType, move_type, align, x, y);
            
            initialized_ = true;
        }//func

        public static void initParams(int BannerType, int move_type, int align, int showTime, int hideTime, 
                                int appearTime, int disappearTime, bool horizontalMoveBack, bool singleBannerKeep, int x, int y) {
            if (Application.isEditor) { return; }
            
            if(!Core.Initialized()) return;
            
            if(initialized_) return;
            
            TalriNix.SDK.Natives.serverAdParamsInit(BannerType, move_type, align, 
                showTime, hideTime, 
                appearTime, disappearTime, 
                horizontalMoveBack, singleBannerKeep, x, y);
            
            initialized_ = true;
        }//func

        public static void play(int BannerType) {
        	if(Application.isEditor) { return; }         
            if(!Core.Initialized()) return;
        	
            // This line is reached only outside the editor with Core initialized, so the throw
            // means neither init nor initParams has run yet.
            if (!initialized_) {
                throw new System.Exception("[ServerAD::play] Server AD was not inited!!!");
            }

            Natives.serverADPlay(BannerType);
        }//func

        public static void stop(int BannerType) {
            if(Application.isEditor) { return; }
            if(!Core.Initialized()) return;
            
            if(!initialized_) {
                throw new System.Exception("[ServerAD::stop] Server AD was not inited!!!");
            }
            
            Natives.serverADStop(BannerType);
        }//func

        public static bool isSupported() {            
            // Support depends only on the SSAD property being non-empty. No native state is
            // consulted.
            if(Properties.Get("SSAD", string.Empty) == string.Empty) return false;
            return true;
        }//func
    }//cls
}//namespace
