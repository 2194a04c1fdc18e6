/*
 * Holds one slide as read by ServerADUnity from the slideshow XML: its attribute strings plus its
 * clickable regions. The regions list starts empty so regions can be appended.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TalriNix.SDK.UnitySDK
{
    public class BannerUnity
    {
        public Texture2D texture;
        public string baner_id;
        public string game_id;
        public string link;
        public string src;
        public string timestamp;

        public List<BannerUnityRegion> Regions;

        public BannerUnity()
        {
            Regions = new List<BannerUnityRegion>();
        }
    }//cls
}
