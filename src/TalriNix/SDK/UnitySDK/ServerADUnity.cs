/*
 * Turns the ad server's slideshow XML into banners and works out where to draw them. The
 * constructor walks the XML once: a slideshow element sets the banner size, each slide adds a
 * BannerUnity, and each region is attached to the most recent slide. GetBannerUrl and ToLowLang
 * build the request URL from SDK properties, screen size and system language. GetBound places the
 * banner by alignment and, until AnimationTime passes MaxAnimationTime, slides it down from one
 * banner height above. Setting PrevDrawBannerIndex to a different banner resets AnimationTime so
 * the slide-in plays again.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using UnityEngine;
using TalriNix.SDK.Tools;
using TalriNix.SDK.ForwardClasses;
namespace TalriNix.SDK.UnitySDK
{
    public class ServerADUnity
    {

        /// <summary>
        /// ширина
        /// </summary>
        public int mWidth =1;
        /// <summary>
        /// высота
        /// </summary>
        public int mHeight = 1;

        /// <summary>
        /// выравнивание баннера
        /// </summary>
        private int Align;
        /// <summary>
        /// Тип баннера
        /// </summary>
        public ServerAD.BannerType BannerType;

        /// <summary>
        /// Баннера, которые необходимо вывести на экран
        /// </summary>
        public List<BannerUnity> NeedBanners;

        /// <summary>
        /// Максимальное время анимации
        /// </summary>
        public float MaxAnimationTime=3;
        /// <summary>
        /// Текущее время анимации
        /// </summary>
        public float AnimationTime =0;

        public float TimeRefresh = 15;
        public float currentTime = 0;
        public bool isShowing = false;
        /// <summary>
        /// индекс, что было нарисовано последний раз на экране, что бы не начинал заново анимацию
        /// </summary>
        int prevDrawBannerIndex = 0;

        /// <summary>
        /// индекс, что было нарисовано последний раз на экране, что бы не начинал заново анимацию
        /// </summary>
        public int PrevDrawBannerIndex {
            get { return prevDrawBannerIndex; }
            // Assigning the current index changes nothing, so redrawing the same banner does not
            // restart its animation.
            set { 
                //если банер сменился на экране, начать опять анимацию
                if(prevDrawBannerIndex!=value){
                    prevDrawBannerIndex = value;
                    // With a single banner the animation is not restarted. This reads NeedBanners,
                    // so the constructor must have received non-null XML.
                    if(NeedBanners.Count>1)
                        AnimationTime = 0;
                }
            }
        }

        /// <summary>
        /// align is stored as an int and later compared with ServerAD.Align values in GetBound.
        /// BannerType is cast to the enum without a range check.
        /// </summary>
        public ServerADUnity(string xmlText,int align,int BannerType)
        {
            this.BannerType = (ServerAD.BannerType)BannerType;
            Align= align; //alignment
            
            // With null XML, NeedBanners stays null and the size stays 1 by 1.
            if(xmlText != null)
            using(XmlReader reader=XmlReader.Create(new StringReader(xmlText)))
            {
                NeedBanners = new List<BannerUnity>();

                while (reader.Read())
                {
                    int iTemp = 0;
                    switch (reader.NodeType)
                    {
                        case XmlNodeType.Element:
                            {
                                // The three element checks are separate ifs. After an attribute
                                // loop, reader.Name holds the last attribute's name, so the later
                                // checks compare against that name instead of the element name.
                                if (reader.Name == "slideshow")
                                {
                                    while (reader.MoveToNextAttribute())
                                    {
                                        // A non-numeric width or height is skipped and keeps its
                                        // previous value. For example, width="320" height="50"
                                        // gives a 320 by 50 banner.
                                        if (int.TryParse(reader.Value, out iTemp))
                                        {
                                            if (reader.Name == "width")
                                            {
                                                mWidth = iTemp;
                                            }else 
                                            if (reader.Name == "height")
                                            {
                                                mHeight = iTemp;
                                            }
                                        }
                                    }
                                }

                                if (reader.Name == "slide")
                                {
                                    BannerUnity b = new BannerUnity();
                                    while (reader.MoveToNextAttribute())
                                    {
                                        // Unknown attributes are ignored, and a slide with no
                                        // attributes is still added with null fields.
                                        switch (reader.Name)
                                        {
                                            case "banner_id":
                                                b.baner_id = reader.Value;
                                                break;
                                            case "game_id":
                                                b.game_id = reader.Value;
                                                break;
                                            case "link":
                                                b.link = reader.Value;
                                                break;
                                            case "src":
                                                b.src = reader.Value;
                                                break;
                                            case "timestamp":
                                                b.timestamp = reader.Value;
                                                break;
                                        }
                                    }
                                    NeedBanners.Add(b);
                                }

                                if (reader.Name == "region")
                                {
                                    BannerUnityRegion br = new BannerUnityRegion();
                                    while (reader.MoveToNextAttribute())
                                    {
                                        // Every attribute is parsed as a number. A failed parse
                                        // sets iTemp to 0, so a non-numeric x becomes 0, while
                                        // link and id take the raw text.
                                        int.TryParse(reader.Value, out iTemp);
                                        switch (reader.Name)
                                        {
                                            case "x":
                                                br.x = iTemp;
                                                break;
                                            case "y":
                                                br.y = iTemp;
                                                break;
                                            case "width":
                                                br.width = iTemp;
                                                break;
                                            case "height":
                                                br.height = iTemp;
                                                break;
                                            case "link":
                                                br.link = reader.Value;
                                                break;
                                            case "id":
                                                br.id = reader.Value;
                                                break;
                                        }// switch
                                    }
                                    // A region that appears before any slide has no banner to
                                    // attach to and is dropped.
                                    if (NeedBanners.Count > 0)
                                    {
                                        NeedBanners[NeedBanners.Count - 1].Regions.Add(br);
                                    }
                                }
                            }//case
                            break;
                        default:
                            break;
                    }//switch

                }
                // Compares the int parameter BannerType, which hides the field of the same name.
                // Only the first banner's region count is logged.
                if (BannerType == (int)ServerAD.BannerType.BANNER_TYPE_FULLSCREEN) {
                    Debug.Log("[Need Regions count]:" + NeedBanners[0].Regions.Count);
                }
            }//using
        }//func


        /// <summary>
        /// выдает урл баннера
        /// </summary>
        /// <param name="BannerType">0 - simple, any other fullscreen 1</param>
        /// <returns></returns>
        public static string GetBannerUrl(int BannerType) {
            // Урл баннера
            string url = string.Empty; //ad properties url

            //simple type - 0
            if (BannerType == (int)ServerAD.BannerType.BANNER_TYPE_SIMPLE){
                // Type 0 selects the slideshow endpoint. Every other value selects the full-banner
                // endpoint.
                url = "http://ads.example/external/api/get_slideshow/?port=";
            } else {
                url = "http://ads.example/external/api/get_full_banner?port=";
            }

            string port = Properties.Get("PORT_ID", string.Empty);
            // An empty or missing PORT_ID falls back to a built-in default port.
            if (string.IsNullOrEmpty(port)) { //if port is not set, port =option
                port = "555"; 
            }//if
            url = url+port;//url = PORT_ID

            string game_id = Properties.Get("GAME_ID", string.Empty);
            // Each optional parameter is added whenever its value is not null. An empty value
            // still adds the parameter name with nothing after the equals sign.
            if (game_id != null)
            {
                url = url + "&game_id=" + game_id;
            }//url = PORT_ID + GAME_ID
            
            string prod_id = Properties.Get("PROD_ID", string.Empty);
            if (prod_id != null)
            {
                url = url + "&prod=" + prod_id;
            }//url = PORT_ID + GAME_ID + "&prod" + PROD_ID
            
            string prov_id = Properties.Get("PROV_ID", string.Empty);
            if (prov_id != null)
            {
                url = url + "&prov=" + prov_id;
            }//url = PORT_ID + GAME_ID + "&prod" + PROD_ID + "&prov" + PROV_ID
            
            url = url  + "&width="+Screen.width;
            url = url  + "&height="+Screen.height;
            string version = Properties.Get("version", string.Empty);
            if (version != null)
            {
                url = url + "&game_version=" + version;
            }//url = WIDTH and HEIGHT and version
            
            // With PORT_ID 12, GAME_ID g, empty PROD_ID and PROV_ID, an 800 by 600 screen, version
            // 1.0 and lang en, the query becomes
            // 12&game_id=g&prod=&prov=&width=800&height=600&game_version=1.0&api_version=2&lang=en.
            url = url + "&api_version=2";
            // A language that is not mapped yields an empty lang value.
            url = url +"&lang="+ ToLowLang(Application.systemLanguage); //options of language
            return url;
        }//func

        /// <summary>
        /// Конвертирует язык в ISO лоу-кейс, взятый из сдк сеттингов
        /// </summary>
        /// <param name="lang"></param>
        /// <returns></returns>
        public static string ToLowLang(SystemLanguage lang) {
            // en_lang_names and lang_list are parallel comma-separated lists. Entry i in the first
            // names a SystemLanguage, and entry i in the second gives its code.
            string en_names_str = Properties.Get("en_lang_names", string.Empty);
            if (en_names_str == null) return string.Empty;

            // Empty entries are dropped, so "English,,Russian" counts as two names.
            string[] en_names = en_names_str.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (en_names == null) return string.Empty;

            string lowlang_str = Properties.Get("lang_list", string.Empty);
            if (lowlang_str == null) return string.Empty;
            string[] lowl_names = lowlang_str.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

            // If the two lists differ in length, no mapping is attempted and an empty string is
            // returned.
            if (en_names.Length == lowl_names.Length) {
                // Enum names are compared exactly. With "English,Russian" and "en,ru",
                // SystemLanguage.Russian gives "ru".
                string lang_name = lang.ToString();
                for (int i = 0; i < en_names.Length; ++i) {
                    if (lang_name == en_names[i]) {
                        return lowl_names[i];
                    }//if
                }//for
            }//if
            return string.Empty;
        }//func

        public Rect GetBound(int BannerType)
        {
            int offset = 0;
            // This rectangle is built before offset is worked out, so an Align outside the three
            // known values returns it at the top even for fullscreen.
            Rect result =new Rect(0,offset,mWidth,mHeight);
            // Type 1 (fullscreen) centers the banner vertically. A 600-pixel screen and a
            // 400-pixel banner give offset (600 - 400) / 2 = 100.
            if (BannerType == 1)
            {
                offset = (Screen.height-mHeight)/2;
            }
            // Left alignment is placed at once, with no slide-in.
            if(Align==(int)ServerAD.Align.LEFT)
                result = new Rect(0,offset,mWidth,mHeight);
            if(Align==(int)ServerAD.Align.RIGHT)
            {
                Vector2 screen_pos = new Vector2(Screen.width-mWidth,offset);
                // The banner animates only until AnimationTime passes MaxAnimationTime. After that
                // it sits at its final position.
                if(AnimationTime<=MaxAnimationTime)
                {
                    Vector2 screen_offscreen_pos = new Vector2(Screen.width-mWidth,offset-mHeight);
                    // Moves from one banner height above toward the final position. With
                    // MaxAnimationTime 3, AnimationTime 1.5, offset 0 and height 50, y is -25.
                    screen_pos = Vector2.Lerp(screen_offscreen_pos,screen_pos,AnimationTime/MaxAnimationTime);
                }
                result = new Rect(screen_pos.x,screen_pos.y,mWidth,mHeight);
            }
            if(Align==(int)ServerAD.Align.CENTER)
            {
                // Uses integer division: an 801-pixel screen and a 320-pixel banner give x = 481 /
                // 2 = 240.
                Vector2 screen_pos = new Vector2((Screen.width-mWidth)/2,offset);
                if(AnimationTime<=MaxAnimationTime)
                {
                    Vector2 screen_offscreen_pos = new Vector2((Screen.width-mWidth)/2,offset-mHeight);
                    screen_pos = Vector2.Lerp(screen_offscreen_pos,screen_pos,AnimationTime/MaxAnimationTime);
                }
                result = new Rect(screen_pos.x,screen_pos.y,mWidth,mHeight);
            }
            return result;
        }
    }//cls
}
