using UnityEngine;
using System.Collections;
using System.IO;

namespace Velnotia.CrossPromo
{
    /// <summary>
    /// Gets the promo icon from its cache file, or downloads it once, and shows the promo window with it.
    /// </summary>
    public class cache_image : MonoBehaviour
    {
        public static cache_image instance;

        void Awake()
        {
            instance = this;
        }

        public void getCachedWWW(string url)
        {
            StartCoroutine(LoadIcon(url));
        }

        IEnumerator LoadIcon(string url)
        {
            string path = Utils.GetImagePath();
            byte[] bytes;
            if (File.Exists(path))
            {
                bytes = File.ReadAllBytes(path);
            }
            else
            {
                WWW www = new WWW(url);
                yield return www;
                // A failed download shows nothing.
                if (www.error != null)
                {
                    yield break;
                }
                bytes = www.bytes;
                File.WriteAllBytes(path, bytes);
            }
            Texture2D texture = new Texture2D(2, 2);
            texture.LoadImage(bytes);
            Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
            CrossPromoController.instance.show_cross_promo_Add(sprite);
        }
    }
}
