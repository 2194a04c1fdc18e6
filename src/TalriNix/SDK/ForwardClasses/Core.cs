/*
 * Wraps the native SDK's lifecycle, per-frame tick, rendering and touch input in static methods
 * that share the initialized_ flag, a 1x1 render texture and the touch lock. initialize must
 * succeed before update or draw, which throw otherwise; terminate clears the flag. Native
 * lifecycle and input calls return a status code: 0 is success, 1 means an input event was
 * consumed, 2 means the SDK closed, and any other code raises an exception. terminate, loadLibs,
 * initialize, update and draw all return at once in the editor.
 */
using UnityEngine;
using System;

using TalriNix.SDK.ForwardClasses;
using TalriNix.SDK.Components;

namespace TalriNix.SDK.ForwardClasses {
    public static class Core {
        #region constants
        const int HC_RESULT_OK = 0;
        const int HC_RESULT_EVENT_HANDLED = 1;
        const int HC_RESULT_EXIT = 2;
        #endregion

        /// <summary>
        /// True when the latest updateInput found a touch the SDK handled, or when the SDK GUI
        /// covers the screen.
        /// </summary>
        public static bool TouchLocked() {
            return touch_locked_;
        }

        public static bool Initialized() {
            return initialized_;
        }

        public static void terminate() {
            if (Application.isEditor) {
                return;
            }

            // If deinit fails, the throw happens before initialized_ is cleared, so the flag stays
            // true.
            int result = Natives.deinit();
            if (result != HC_RESULT_OK) {
                throw new Exception("[Core::deinit] failed with " + result);
            }
            initialized_ = false;
        }

        public static void loadLibs()
	{
           if (Application.isEditor) return;
           // Loads the native libraries through a Java helper and disposes the class handle right
           // after the single call.
           AndroidJavaClass jc = new AndroidJavaClass("com.rensafen.unity.LibraryLoader");
           jc.CallStatic("load");
           jc.Dispose();
	}



        public static void initialize(int width, int height, string locales, bool separate_files, int achievements_count, int rms_protocol, int x_key) {
            if (Application.isEditor) {
                return;
            }

            // Once initialization has succeeded, further calls do nothing, so callers can keep
            // calling until Initialized turns true.
            if (initialized_) {
                return;
            }

            ProfileManager.registerCallbacks();

            IntPtr locales_ptr = IntPtr.Zero;

            Utils.IntPtrWriter writer = new Utils.IntPtrWriter();
            writer.allocateString(locales);
            locales_ptr = writer.ptr();

            int result = Natives.init(width, height, locales_ptr, separate_files, achievements_count, rms_protocol, x_key);

            // The locales string is released as soon as init returns, before its result is
            // checked.
            writer.release();

            // On failure initialized_ stays false and no textures are made, so the next call
            // repeats the whole sequence, including callback registration.
            if (result != HC_RESULT_OK) {
                throw new Exception("[Core::init] failed with " + result);
            }
            Debug.Log("Core::init fin successful");
            // A 1x1 point-filtered, clamped texture that draw blits into on every frame before the
            // native draw.
            render_texture_ = new RenderTexture(1, 1, 0);
            render_texture_.anisoLevel = 0;
            render_texture_.filterMode = FilterMode.Point;
            render_texture_.format = RenderTextureFormat.ARGBFloat;
            render_texture_.isCubemap = false;
            render_texture_.isPowerOfTwo = true;
            render_texture_.mipMapBias = 0.0f;
            render_texture_.useMipMap = false;
            render_texture_.wrapMode = TextureWrapMode.Clamp;
            // Throwing here leaves initialized_ false even though Natives.init already returned
            // OK, so a retry calls Natives.init again.
            bool created = render_texture_.Create();

            if (!created) {
                throw new Exception("[Core::init] RenderTexture creation failed!!!!");
            }

            empty_texture_ = new Texture2D(1, 1);

            initialized_ = true;
        }

        public static void update() {
            if (Application.isEditor) {
                return;
            }

            if (!initialized_) {
                throw new Exception("[Core::update] SDK was not inited!!!");
            }

            // Frame time is passed in whole milliseconds, truncated: a deltaTime of 0.0167 becomes
            // 16.
            int result = Natives.update((int)(Time.deltaTime * 1000.0f));
            // The exit status is only logged; initialized_ stays true and input is still
            // processed.
            if (result == HC_RESULT_EXIT) {
                Debug.Log("SDK has been closed");
            } else if (result != HC_RESULT_OK) {
                throw new Exception("[Core::update] failed with " + result);
            }

            // Input is read after the native tick, so TouchLocked reflects this frame's touches
            // only once update has returned.
            updateInput();
        }

        public static void draw() {
            if (Application.isEditor) {
                return;
            }

            if (!initialized_) {
                throw new Exception("[Core::draw] SDK was not inited!!!");
            }

            // The active render target is saved and restored around the blit, leaving Unity's
            // current target as it was.
            RenderTexture old_rt = RenderTexture.active;
            RenderTexture.active = render_texture_;
            UnityEngine.Graphics.Blit(empty_texture_, render_texture_);
            RenderTexture.active = old_rt;

            int result = Natives.draw();
            if (result != HC_RESULT_OK) {
                throw new Exception("[Core::draw] failed with " + result);
            }
        }

        private static void updateInput() {
            // Reset each frame; any touch the SDK reports as handled sets it again.
            touch_locked_ = false;

            for (int i = 0; i < Input.touchCount; ++i) {
                Touch touch = Input.GetTouch(i);

                int result = 0;

                // Stationary touches match no case and send nothing to the native side.
                switch (touch.phase) { 
                    case TouchPhase.Began:
                        // Unity's touch y counts from the bottom and is flipped here: on a screen
                        // 1920 high, y=100 is sent as 1820.
                        result = Natives.pointerPressed(touch.fingerId, (int)touch.position.x, (int)(Screen.height - touch.position.y));
                        if (result == HC_RESULT_OK) {
                        } else if (result == HC_RESULT_EVENT_HANDLED) {
                            touch_locked_ = true;
                        } else {
                            throw new Exception("[RENSAFENCore::updateInput] failed with " + result);
                        }
                        break;

                    // Canceled touches are reported to the native side as releases, the same as
                    // Ended.
                    case TouchPhase.Ended:
                    case TouchPhase.Canceled:
                        result = Natives.pointerReleased(touch.fingerId, (int)touch.position.x, (int)(Screen.height - touch.position.y));
                        if (result == HC_RESULT_OK) {
                        } else if (result == HC_RESULT_EVENT_HANDLED) {
                            touch_locked_ = true;
                        } else {
                            throw new Exception("[RENSAFENCore::updateInput] failed with " + result);
                        }
                        break;

                    case TouchPhase.Moved:
                        result = Natives.pointerMoved(touch.fingerId, (int)touch.position.x, (int)(Screen.height - touch.position.y));
                        if (result == HC_RESULT_OK) {
                        } else if (result == HC_RESULT_EVENT_HANDLED) {
                            touch_locked_ = true;
                        } else {
                            throw new Exception("[RENSAFENCore::updateInput] failed with " + result);
                        }
                        break;
                }
            }

            // When no touch was handled, the lock still holds while the SDK GUI is fullscreen.
            if (!touch_locked_) {
                touch_locked_ = Natives.isGUIFullscreen();
            }
        }

        /* Utils */
        public static string getApplicationVersion() {
            IntPtr string_ptr = Natives.getAppVersion();

            // A null pointer is only logged and is still passed on to IntPtrReader.
            if (string_ptr == IntPtr.Zero) {
                Debug.Log("[Core::getApplicationVersion] ptr = NULL");
            }

            Utils.IntPtrReader reader = new Utils.IntPtrReader(string_ptr);
            return reader.readString();
        }

        public static bool isDemoVersion() {
            return Natives.isDemoVersion();
        }

        public static void showDemoDialog() {
            Debug.Log("SHOW DEMO DIALOG");
            Natives.showDemoDialog();
        }

        public static bool isDefUp() {
            return Natives.isDefUp();
        }

        private static bool touch_locked_;
        private static RenderTexture render_texture_;
        private static Texture2D empty_texture_;

        private static bool initialized_ = false;
    }
}
