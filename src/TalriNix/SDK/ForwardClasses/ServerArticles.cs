using UnityEngine;

using TalriNix.SDK.Tools;

using AOT;


namespace TalriNix.SDK.ForwardClasses {
    public static class ServerArticles {

        /// <summary>
        /// The values are powers of two, so they can be combined with OR before the int cast sent
        /// to native code.
        /// </summary>
        public enum Anchor {
            NONE = 0,
            CENTER = 1,
            VCENTER = 2,
            LEFT = 4,
            RIGHT = 8,
            TOP = 16,
            BOTTOM = 32
        }

        public delegate void ServerArticlesInitCallBack(int channel, int newQty);
        static ServerArticles.ServerArticlesInitCallBack SACB;
        public static bool Initialized = false;

        /// <summary>
        /// Static and marked for AOT so native code can call it back. Initialized turns true only
        /// when native code reports back, not when init returns.
        /// </summary>
        [MonoPInvokeCallback(typeof(ServerArticlesInitCallBack))]
        static void InitCallBack(int chanel, int newQty)
        {
            Initialized = true;

            if (SACB!= null)
                SACB(chanel, newQty);
        }//func




        /// <summary>
        /// Инициализация модуля портала новостей
        /// </summary>
        /// <param name="chanel">Канал, по умолчанию 0</param>
        /// <param name="init_callback">Колбек, что вернет количество новых новостей</param>
        public static void init(int chanel = 0, ServerArticles.ServerArticlesInitCallBack init_callback = null) {
            if (Application.isEditor) { return; }
            if (!Core.Initialized()) return;

            if (Initialized)
                return;

            // Stored before the native call so that InitCallBack can forward the result to it.
            SACB = init_callback;
            // Repeated init calls before the callback arrives are not blocked, because Initialized
            // is still false.
            TalriNix.SDK.Natives.serverArticlesInit(chanel, InitCallBack);
        }//func


        /// <summary>
        /// Показывает иконку Portal News Proxy на экране платформы
        /// </summary>
        /// <param name="x">координаты Х icon'ки</param>
        /// <param name="y">координаты Y icon'ки</param>
        /// <param name="anchor">выравнивание единой точки координат для Х и Y</param>
        public static void showButton(int x, int y, Anchor anchor) {
            if (Application.isEditor) { return; }
            if (!Core.Initialized()) return;

            if (!Initialized)
                return;

            // This call and the calls below always use channel 0, whatever channel init was given.
            Natives.serverArticlesShowButton(0, x, y, (int) anchor);
        }//func

        public static void hideButton() {
            if (Application.isEditor) { return; }
            if (!Core.Initialized()) return;

            if (!Initialized)
                return;

            Natives.serverArticlesHideButton(0);
        }//func

        /// <summary>
        /// Возвращает количество новостей указанного канала
        /// </summary>
        /// <param name="total">Количество всех новостей или не просмотренных</param>
        public static int getQuantity(bool total) {
            // Unlike init, there is no editor or Core check here.
            return Natives.serverArticlesGetQuantity(0, total);
        }//func

        /// <summary>
        /// Открывает последнюю новость канала, прочитанной предварительно 
        /// </summary>
        public static void show() {
            Natives.serverArticleShow(0);
        }//func

        public static bool isSupported() {
            return Natives.serverArticlesIsSupported(0);
        }//func

    }//cls
}//nsm
