/*
 * Rotates the arrow's RectTransform to a given world rotation. The transform is fetched on first
 * use and cached, and an error is logged when the object has none, in which case rotate fails on
 * the missing rect.
 */
using UnityEngine;

[AddComponentMenu("MiniMap/Map arrow")]
public class MapArrow : MonoBehaviour
{
    #region Private members

    private RectTransform _arrowRect;

    #endregion


    #region Public accessors

    public RectTransform ArrowRect
    {
        get
        {
            if (!_arrowRect)
            {
                _arrowRect = GetComponent<RectTransform>();

                if (!_arrowRect)
                    Debug.LogError("RectTransform not found. MapArrow script must by attached to an Image.");
            }
            return _arrowRect;
        }
    }
    #endregion

    public void rotate(Quaternion quat){

		ArrowRect.rotation = quat;
	}


}
