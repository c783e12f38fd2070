using UnityEngine;
using System.Globalization;
using System.IO;

namespace Velnotia.CrossPromo
{
    public static class Utils
    {
        /// <summary>
        /// Reads "#RRGGBB" or "RRGGBB" into an opaque colour.
        /// </summary>
        public static Color HexStrToColor(string hex)
        {
            hex = hex.TrimStart('#');
            int rgb = int.Parse(hex.Substring(0, 6), NumberStyles.HexNumber);
            return new Color((rgb >> 16 & 255) / 255f, (rgb >> 8 & 255) / 255f, (rgb & 255) / 255f, 1f);
        }

        // The promo icon's cache file.
        public static string GetImagePath()
        {
            return Path.Combine(Application.persistentDataPath, "cross_promo_icon.png");
        }
    }
}
