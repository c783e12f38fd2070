/*
 * Gives access to the map Image's RectTransform, which is looked up once and then cached, and
 * derives a radius from that rect.
 */
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("MiniMap/Inner map")]
[RequireComponent(typeof(Image))]
public class InnerMap : MonoBehaviour
{
    private RectTransform _innerMapRect;

    public RectTransform InnerMapRect
    {
        get
        {
            if (!_innerMapRect)
            {
                _innerMapRect = GetComponent<RectTransform>();
            }
            return _innerMapRect;
        }
    }


    public float getMapRadius(){

		var mapCorners = new Vector3[4];
		InnerMapRect.GetLocalCorners(mapCorners);

		float mapRadius;

		// Corner 0 is bottom-left. For a centred 200x100 rect it is (-100,-50), so the smaller
		// absolute value, 50, is returned and fits along both axes.
		if(Mathf.Abs(mapCorners[0].x) < Mathf.Abs(mapCorners[0].y))
			mapRadius = Mathf.Abs(mapCorners[0].x);
		else
			mapRadius = Mathf.Abs(mapCorners[0].y);

		return mapRadius;
	}

}
