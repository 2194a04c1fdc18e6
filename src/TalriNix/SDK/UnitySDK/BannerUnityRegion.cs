using UnityEngine;

namespace TalriNix.SDK.UnitySDK
{
    public class BannerUnityRegion
    {
        public int x, y, width, height;
        public string link;
        public string id;

        /// <summary>
        /// Выдает область, которая будет если её смещают на несколько пикселей
        /// </summary>
        /// <param name="origin"></param>
        /// <returns></returns>
        public Rect GetBound(Rect origin)
        {
            // Region coordinates are relative to the banner. Region x 10 on a banner at x 250
            // gives 260, and the size stays the same.
            Rect outputRect = new Rect(x + origin.x, y + origin.y, width, height);
            return outputRect;
        }
    }//cls

}
