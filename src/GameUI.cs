/*
 * Slides the in-game HUD panel: it starts 200 units up, out of view, and slides down to y 0 at
 * start, and GameController calls SlideOut at game over to send it back. Update moves it by the
 * step each frame and clamps it between 0 and 200.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameUI : MonoBehaviour
{
    private RectTransform rectTransform;
    private Vector3 move;
    public float speed;

    // Use this for initialization
    void Start()
    {
        move = Vector3.zero;
        rectTransform = this.gameObject.GetComponent<RectTransform>();
        rectTransform.localPosition = new Vector3(0, 200, 0);
        SlideIn();
    }

    // Update is called once per frame
    void Update()
    {
        rectTransform.Translate(move);

        if(rectTransform.localPosition.y < 0)
        {
            move = Vector3.zero;
            rectTransform.localPosition = Vector3.zero;
        }
        if(rectTransform.localPosition.y > 200)
        {
            move = Vector3.zero;
            rectTransform.localPosition = new Vector3(0, 200, 0);
        }
    }

    public void SlideOut()
    {
        move = Vector3.up * speed;
    }

    public void SlideIn()
    {
        move = Vector3.down * speed;
    }
}
