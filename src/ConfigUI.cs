/*
 * Slides a settings panel holding two volume sliders down into view and back up out of it, loading
 * the slider values from PlayerPrefs in Start and writing them back in SlideOut. SlideIn and
 * SlideOut only set a per-frame step; Update applies it and stops the panel at y 0 when shown or
 * at its height plus 100 when hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConfigUI : MonoBehaviour
{
    private RectTransform rectTransform;
    private Vector3 move;
    public float speed;
    public Slider SEVol;
    public Slider BGMVol;

	// Use this for initialization
	void Start()
	{
        move = Vector3.zero;
        rectTransform = this.gameObject.GetComponent<RectTransform>();

        if(BGMVol != null)
        {
            // A key that was never saved reads as 0, so the slider then starts at 0.
            BGMVol.value = PlayerPrefs.GetFloat("BGMVol");
        }

        if(SEVol != null)
        {
            SEVol.value = PlayerPrefs.GetFloat("EffectVol");
        }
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
        if(rectTransform.localPosition.y > rectTransform.sizeDelta.y + 100)
        {
            move = Vector3.zero;
            rectTransform.localPosition = new Vector3(0, rectTransform.sizeDelta.y+100, 0);
        }
    }

    public void SlideIn()
    {
        move = Vector3.down * speed;
    }

    public void SlideOut()
    {
        move = Vector3.up * speed;

        //保存
        if (BGMVol != null)
        {
            // Slider changes reach PlayerPrefs only when the panel is closed through this method.
            PlayerPrefs.SetFloat("BGMVol", BGMVol.value);
        }
        if(SEVol != null)
        {
            PlayerPrefs.SetFloat("EffectVol", SEVol.value);
        }
    }
}
