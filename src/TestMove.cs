using DG.Tweening;
using UnityEngine;

public class TestMove : MonoBehaviour
{
    private RectTransform rectTf;
    public RectTransform rect1;
    
    // Start is called before the first frame update
    private void Start()
    {
        // Null if this object has no RectTransform.
        rectTf = transform as RectTransform;
        Utils.Delay(this, () =>
        {
            // Moves only the anchored x to rect1's x over 0.3 seconds; y is unchanged.
            rectTf.DOAnchorPosX(rect1.anchoredPosition.x, 0.3f).SetEase(Ease.Linear);
            
        }, 2);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
