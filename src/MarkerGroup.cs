/*
 * Exposes this object's RectTransform, which RequireComponent ensures is present. It is fetched on
 * first access and cached, and Unity's overloaded null test refetches it if the cached component
 * was destroyed.
 */
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("MiniMap/Marker Group")]
[RequireComponent(typeof(RectTransform))]
public class MarkerGroup : MonoBehaviour
{
    #region Private Variables

    private RectTransform _rectTransform;
    #endregion

    #region Properties

    /// <summary>
    /// The rect transform belong to this Marker Group
    /// </summary>
    public RectTransform MarkerGroupRect
    {
        get
        {
            if (!_rectTransform)
            {
                _rectTransform = GetComponent<RectTransform>();
            }
            return _rectTransform;
        }
    }
    #endregion

}
