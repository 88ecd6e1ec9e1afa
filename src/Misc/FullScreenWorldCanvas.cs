/*
 * Once at Start, stretches a world-space UI rect over the main camera's view, optionally shifted
 * by a fraction of the view size.
 */
using UnityEngine;

namespace Misc
{
    public class FullScreenWorldCanvas : MonoBehaviour
    {
        [SerializeField]
        private float _offsetXPercent = 0;
        [SerializeField]
        private float _offsetYPercent = 0;
        
        private void Start()
        {
    	    Vector2 bottomLeft = Camera.main.ViewportToWorldPoint(Vector2.zero);
    	    Vector2 topRight = Camera.main.ViewportToWorldPoint(Vector2.one);
    	
            RectTransform rect = GetComponent<RectTransform>();
    	    // View centre plus offset in view sizes, e.g. a 10-unit-wide view with 0.1 moves it 1
    	    // unit right.
    	    rect.position = new Vector3(bottomLeft.x + (topRight.x - bottomLeft.x) / 2.0f + (topRight.x - bottomLeft.x) * _offsetXPercent, 
                                        bottomLeft.y + (topRight.y - bottomLeft.y) / 2.0f + (topRight.y - bottomLeft.y) * _offsetYPercent,
                                        rect.position.z);
    	    // Dividing by local scale turns world size into rect units, e.g. 10 units at scale
    	    // 0.01 gives 1000.
    	    rect.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, (topRight.x - bottomLeft.x) / (rect.localScale.x));
    	    rect.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, (topRight.y - bottomLeft.y) / (rect.localScale.y));
        }
    }
}
