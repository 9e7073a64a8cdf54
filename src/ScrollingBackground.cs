/*
 * Scrolls two background transforms upward at scrollSpeed units per second. Once either one passes
 * endYPos it is put back at startYPos, so the pair loops endlessly.
 */
using UnityEngine;

public class ScrollingBackground : MonoBehaviour
{
    public float scrollSpeed = 3.0f;
    public float startYPos;
    public float endYPos;

    public Transform backgroundTr1;
    public Transform backgroundTr2;

    int _currBackground;
	
	void LateUpdate ()
    {
        if (backgroundTr1.position.y > endYPos)
        {
            // The reset also sets x and z to zero.
            backgroundTr1.position = new Vector3(0, startYPos, 0);
        }

        if (backgroundTr2.position.y > endYPos)
        {
            backgroundTr2.position = new Vector3(0, startYPos, 0);
        }

        backgroundTr1.Translate(Vector2.up * scrollSpeed * Time.deltaTime);
        backgroundTr2.Translate(Vector2.up * scrollSpeed * Time.deltaTime);
	}
}
