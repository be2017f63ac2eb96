/*
 * Upgrade store panel: each frame it reads the coin total and both upgrade levels from
 * GameController, shows the current multipliers and next prices, then slides by a fixed step and
 * stops at y 0 or at its height plus 100. It has no purchase logic of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoreUI : MonoBehaviour
{

    private RectTransform rectTransform;
    private Vector3 move;

    public float speed;
    public GameController gameController;
    public Text coinLabel;
    public Text speedDownLabel;
    public Text scoreBoostLabel;
    public Text updateSpeedAccelerationButtonLabel;
    public Text updateScoreMagnificationButtonLabel;

    private int speedDownLevel;
    private int scoreBoostLevel;

    // Use this for initialization
    void Start()
    {
        move = Vector3.zero;
        rectTransform = this.gameObject.GetComponent<RectTransform>();
    }

    // Update is called once per frame
    void Update()
    {
        speedDownLevel = gameController.GetSpeedAcceleration();
        scoreBoostLevel = gameController.GetScoreMagunification();
        coinLabel.text = gameController.Coin().ToString();
        // Shows 1 / (1 + level * 0.02), the factor that slows how fast the time scale rises; level
        // 25 gives x0.6667.
        float x = 1000 / (1000 * (1 + speedDownLevel * 0.02f));
        speedDownLabel.text = "x" + (x).ToString("f4");
        scoreBoostLabel.text = "x" + (1 + scoreBoostLevel * 0.02f);
        updateScoreMagnificationButtonLabel.text = (scoreBoostLevel * 10 + 10).ToString();
        // Matches the upgrade cost in GameController, level * 10 + 10.
        updateSpeedAccelerationButtonLabel.text = (speedDownLevel * 10 + 10).ToString();

        rectTransform.Translate(move);

        if(rectTransform.localPosition.y < 0)
        {
            move = Vector3.zero;
            rectTransform.localPosition = Vector3.zero;
        }
        if (rectTransform.localPosition.y > rectTransform.sizeDelta.y+100)
        {
            move = Vector3.zero;
            rectTransform.localPosition = new Vector3(0, rectTransform.sizeDelta.y + 100, 0);
        }
    }

    public void SlideIn()
    {
        move = Vector3.down * speed;
    }

    public void SlideOut()
    {
        move = Vector3.up * speed;
    }
}
