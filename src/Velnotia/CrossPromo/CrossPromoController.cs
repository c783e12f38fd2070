/*
 * Shows a cross-promotion window for another app. On Awake, unless a download already started this
 * session, it downloads a JSON descriptor when the saved day differs from today. It then stores
 * the promoted app's icon URL, id and four colours in PlayerPrefs and asks cache_image for the
 * icon; otherwise it asks cache_image for the stored icon URL. show_cross_promo_Add displays the
 * window with a given sprite and recolours it from the stored colour strings, and the play button
 * opens the store page for the stored id.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;
using System.IO;
using System.Globalization;
using Velnotia.CrossPromo;
using SimpleJSON;

namespace Velnotia.CrossPromo
{
    public class CrossPromoController : MonoBehaviour
    {
        /// <summary>
        /// URL of the JSON descriptor fetched by DownloadJsonDescriptor.
        /// </summary>
        public string DescriptorUrl;
        public GameObject PromoWindow;
        public Button PlayBtn;
        public Button OkBtn;
        public Image PromoImage;
        public Image FrameImage;
        public Image NewTextImage;
        public Image PlayBtnText;

        private CrossPromoDescriptor descriptor;
        public bool LogOn = true;
        private const string KEY_ENABLED = "IsEnabled";
        private const string KEY_IOS = "-iOS";
        private const string KEY_ANDROID = "-Android";
        private const string KEY_APP_PREFIX = "App";
        private const string KEY_APP_TITLE = "AppTitle";
        private const string KEY_IMAGE_URL = "IconUrl";
        private const string KEY_ID = "Id";
        private const string KEY_FRAME_COLOR = "FrameColor";
        private const string KEY_NEW_TEXT_COLOR = "NewTextColor";
        private const string KEY_PLAY_BTN_COLOR = "PlayBtnColor";
        private const string KEY_TEXT_BTN_COLOR = "PlayBtnTextColor";


        /// <summary>
        /// Set in Awake to the most recent instance, replacing any earlier one.
        /// </summary>
        public static CrossPromoController instance = null;

        /// <summary>
        /// Static, so it persists across scene loads. It is true once a download has started and
        /// has not failed.
        /// </summary>
        public static bool AdShown = false;

        /// <summary>
        /// Parsed form of the descriptor. HandleResponse copies its fields into PlayerPrefs.
        /// </summary>
        private class CrossPromoDescriptor
        {
            public bool IsEnabled 
            {
                get;
                set;
            }

            public Color FrameColor
            {
                get;
                set;
            }

            public Color NewTextColor
            {
                get;
                set;
            }

            public Color PlayBtnColor
            {
                get;
                set;
            }

            public Color PlayBtnTextColor
            {
                get;
                set;
            }

            public AppItem App
            {
                get;
                set;
            }
        }

        /// <summary>
        /// Promoted app entry. Id is used as the store package id.
        /// </summary>
        private class AppItem
        {
            public string AppTitle
            {
                get;
                set;
            }

            public string IconUrl
            {
                get;
                set;
            }

            public string Id
            {
                get;
                set;
            }
        }

        void Awake()
        {
          
                        
            instance = this;

            if (!AdShown) {

			// Only the day of the month is compared. A saved 14 and a current 15 trigger a
			// download, as does the same day number in another month.
			if(DateTime.Now.Day != PlayerPrefs.GetInt("Cached_date")){ 

                StartCoroutine(DownloadJsonDescriptor());
			}else{
				string app_url = PlayerPrefs.GetString("Cross_Promo_App_image_URL");
				cache_image.instance.getCachedWWW(app_url);
			}
		}
		}

        IEnumerator DownloadJsonDescriptor()
        {

            // Set before the request so a second Awake in this session skips the download. It is
            // cleared on error so a later Awake can retry.
            AdShown = true;
            WWW www = new WWW(this.DescriptorUrl);
            yield return www;

            if (www.error != null)
            {
                AdShown = false;
                yield break;
            }

            // Waits for HandleResponse to finish before this coroutine ends.
            yield return StartCoroutine(HandleResponse(www.text));
        }

        IEnumerator HandleResponse(string responseJson)
        {
            
            descriptor = ParseResponse(responseJson);

            // When disabled, nothing is stored and no icon is requested.
            if (descriptor.IsEnabled)
            {


                PlayerPrefs.SetString("Cross_Promo_App_image_URL", descriptor.App.IconUrl);

                PlayerPrefs.SetString("Cross_Promo_App_URL", descriptor.App.Id);

                // Colours are stored through Color.ToString, for example "RGBA(1.000, 0.500,
                // 0.000, 1.000)", which stringToColor reads back.
                PlayerPrefs.SetString("Cross_Promo_AppFrameColor", string.Empty + descriptor.FrameColor);

                PlayerPrefs.SetString("Cross_Promo_App_NewTextColor", string.Empty + descriptor.NewTextColor);

                PlayerPrefs.SetString("Cross_Promo_App_PlayBtnColor", string.Empty + descriptor.PlayBtnColor);

                PlayerPrefs.SetString("Cross_Promo_App_PlayBtnTextColor", string.Empty + descriptor.PlayBtnTextColor);

                cache_image.instance.getCachedWWW(descriptor.App.IconUrl);

            }
            yield return null;
        }

        private Color stringToColor(string s)
        {
            // Skips the five characters "RGBA(" and takes 26 characters, which covers "1.000,
            // 0.500, 0.000, 1.000". After splitting on commas, the leading spaces are accepted by
            // float.Parse.
            string[] str = s.Substring(5, 26).Split(new string[] { "," }, StringSplitOptions.None);

            // The components are written with a point, whatever the device's culture.
            float r = float.Parse(str[0], CultureInfo.InvariantCulture);
            float g = float.Parse(str[1], CultureInfo.InvariantCulture);
            float b = float.Parse(str[2], CultureInfo.InvariantCulture);
            // The stored alpha is ignored, so the colour is always opaque.
            float a = 1.0f;

            return new Color(r, g, b, a);

        }

        public void show_cross_promo_Add(Sprite img)
        {

			// Saving today's day marks the promo as shown, so later Awakes on that day take the
			// cached-icon path.
			PlayerPrefs.SetInt("Cached_date", DateTime.Now.Day);
			
			PromoWindow.SetActive (true);

            PromoImage.sprite = img;
            FrameImage.color = stringToColor(PlayerPrefs.GetString("Cross_Promo_AppFrameColor"));
            NewTextImage.color = stringToColor(PlayerPrefs.GetString("Cross_Promo_App_NewTextColor"));
            PlayBtn.image.color = stringToColor(PlayerPrefs.GetString("Cross_Promo_App_PlayBtnColor"));
            PlayBtnText.color = stringToColor(PlayerPrefs.GetString("Cross_Promo_App_PlayBtnTextColor"));

		
		}
        private CrossPromoDescriptor ParseResponse(string json)
        {
            // Only the "App-Android" entry of the descriptor is read.
            string platform = KEY_ANDROID;
            
            CrossPromoDescriptor model = new CrossPromoDescriptor();
            JSONNode obj = JSON.Parse(json);

            model.IsEnabled = obj[KEY_ENABLED].AsBool;
            string appKey = KEY_APP_PREFIX + platform;
            
            model.App = parseItem(obj[appKey]);
           
            model.FrameColor = Utils.HexStrToColor(obj[KEY_FRAME_COLOR]);

            model.NewTextColor = Utils.HexStrToColor(obj[KEY_NEW_TEXT_COLOR]);

            model.PlayBtnColor = Utils.HexStrToColor(obj[KEY_PLAY_BTN_COLOR]);

            model.PlayBtnTextColor = Utils.HexStrToColor(obj[KEY_TEXT_BTN_COLOR]);

            return model;
        }

        private static AppItem parseItem(JSONNode node)
        {
            return new AppItem
            {
                AppTitle = node[KEY_APP_TITLE],
                IconUrl = node[KEY_IMAGE_URL],
                Id = node[KEY_ID]
            };
        }

        public void on_play_btn_click()
        {
            string AppUrl = PlayerPrefs.GetString("Cross_Promo_App_URL") ;

            // Opens the Play Store web page for the package id saved by HandleResponse.
            Application.OpenURL("https://play.google.com/store/apps/details?id=" + AppUrl);
        }

        /// <summary>
        /// Yields the request, then yields false on error, or true after writing the bytes to
        /// Utils.GetImagePath(). CoroutineWithData can capture that last value as its result.
        /// </summary>
        private IEnumerator downloadImage(string url)
        {
            WWW www = new WWW(url);
            yield return www;
            if (www.error != null)
            {
                yield return false;
            }
            else
            {
                File.WriteAllBytes(Utils.GetImagePath(), www.bytes);

                yield return true;
            }
        }

        private UnityEngine.Events.UnityAction getBtnAction(string id) {

            return () =>
            {
                string url = "http://velnotia.com";
                url = "market://details?id=" + id;

                Application.OpenURL(url);
            };
        }

        /// <summary>
        /// Drives target inside owner's coroutine, copying each yielded value into result before
        /// passing it on so Unity still waits on it. Once the coroutine ends, result holds the last
        /// value yielded, such as true from downloadImage.
        /// </summary>
        private class CoroutineWithData
        {
            public Coroutine coroutine { get; private set; }
            public object result;
            private IEnumerator target;
            public CoroutineWithData(MonoBehaviour owner, IEnumerator target)
            {
                this.target = target;
                this.coroutine = owner.StartCoroutine(Run());
            }

            private IEnumerator Run()
            {
                while (target.MoveNext())
                {
                    result = target.Current;
                    yield return result;
                }
            }
        }
    }
}
