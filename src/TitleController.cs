/*
 * Runs the title screen. The camera starts at y 1.85 and moves back until y reaches 3, then the
 * title buttons are enabled; ToGame moves it forward again and loads the Game scene once y is back
 * at 1.85. Title text fades with the camera height and the Play label blinks under that limit. It
 * also toggles a mute setting kept in PlayerPrefs that sets two mixer volumes, and fades a help
 * overlay in and out.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;
using UnityEngine.Advertisements;

public class TitleController : MonoBehaviour
{
    private const float SceneChangeCamPosY = 1.85f;
    /// <summary>
    /// At about 0.0333 per frame, a fade from 0 to 1 takes about 30 frames; the step is per frame,
    /// not per second.
    /// </summary>
    private const float TransAlpha = 0.5f / 15;//15フレームで透明度0.5を変化させる
	[SerializeField]
	private AudioMixer mixer;
    private bool SceneIn;
    private bool toGame;
    private bool help;
    private float helpImageTransAlpha;
    private float helpImageAlpha;
	/// <summary>
	/// Must be 0 or 1, because it indexes muteButtonImage directly.
	/// </summary>
	private int mute;
    private AudioSource audio;
    public float speed;
    public Text[] titleLabel;
    public Text playLabel;
    public Image[] helpImage;
    public Button[] titleButton;
    public Image[] muteButtonImage = new Image[2];

    // Use this for initialization
    void Start()
    {
        SceneIn = true;
        toGame = false;
        help = false;
        audio = GetComponent<AudioSource>();
        // Called on every title load; the static flag in GooglePlayGamesScript lets only the first
        // call sign in.
        GooglePlayGamesScript.GooglePlayGameSignIn();
        // Starting at SceneChangeCamPosY makes titleAlpha 0, so the title fades in as the camera
        // rises.
        this.gameObject.transform.position = new Vector3(0, SceneChangeCamPosY, 0);
		mute = PlayerPrefs.GetInt("Mute");
		SetVolume();
		SetMuteButtonImage();

        this.helpImageAlpha = 0;
        this.helpImageTransAlpha = 0;
        HelpImageEnable(false);

        //タイトルボタンの無効化
        for (int i = 0; i < titleButton.Length; i++)
        {
            titleButton[i].enabled = false;
        }
        //ヘルプ画像の透明度を変更
        for (int i = 0; i < helpImage.Length; i++)
        {
            Color color = helpImage[i].color;
            color.a = this.helpImageAlpha;
            helpImage[i].color = color;
        }
    }

    // Update is called once per frame
    void Update()
    {
        //ヘルプ処理
        if (help)
        {
            //ヘルプ画像を表示
            if (helpImageTransAlpha != 0)
            {
                // helpImageTransAlpha is positive while fading in, negative while fading out and 0
                // once fully shown; the fade-out ends by hiding the images and clearing help.
                helpImageAlpha += helpImageTransAlpha;
                if (helpImageAlpha > 1)
                {
                    helpImageAlpha = 1f;
                    helpImageTransAlpha = 0;
                }
                else if (helpImageAlpha < 0)
                {
                    helpImageAlpha = 0;
                    help = false;
                    HelpImageEnable(false);
                }
            }
            //ヘルプ画像の透明度を変更
            for (int i = 0; i < helpImage.Length; i++)
            {
                Color color = helpImage[i].color;
                color.a = this.helpImageAlpha;
                helpImage[i].color = color;
            }
        }

        //Play表示の点滅周期
        float alpha = (Mathf.Sin(Time.time * (2.0f)) / 2.0f) + 0.5f;
        float titleAlpha = 1;

        //カメラ移動
        if (SceneIn)
        {
            // Translate uses the camera's local axes, while the stop check reads world y.
            this.transform.Translate(Vector3.back * this.speed * Time.deltaTime);
            if (this.transform.position.y >= 3)
            {
                SceneIn = false;
                //タイトルボタンの有効化
                for (int i = 0; i < titleButton.Length; i++)
                {
                    titleButton[i].enabled = true;
                }
            }
        }
        else if (toGame)
        {
            this.transform.Translate(Vector3.forward * this.speed * Time.deltaTime);
            if (this.transform.position.y <= SceneChangeCamPosY)
            {
                //シーン切り替え
                Application.LoadLevel("Game");
            }
        }

        //カメラ位置に応じたタイトル表示の透明度
        titleAlpha = (transform.position.y - SceneChangeCamPosY) / SceneChangeCamPosY;
        // The blinking Play alpha, 0 to 1 with a period of pi seconds, is capped by the title
        // alpha: at y 3 the cap is (3 - 1.85) / 1.85, about 0.62, and at y 1.85 it is 0.
        alpha = Mathf.Clamp(alpha, 0, titleAlpha);

        playLabel.color = new Color(255, 255, 255, alpha);
        for (int i = 0; i < titleLabel.Length; i++)
        {
            titleLabel[i].color = new Color(255, 255, 255, titleAlpha);
        }

        //アプリ終了
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

    //タップされたらゲームを開始
    public void ToGame()
    {
        if (SceneIn)
        {
            return; //入場演出が終わってからクリックできるように
        }
        toGame = true;
        //タイトルボタンを無効にする
        for (int i = 0; i < titleButton.Length; i++)
        {
            titleButton[i].enabled = false;
        }
        if (audio != null)
        {
            // Title music stops as soon as the camera starts moving toward the game.
            audio.Stop();
        }
    }

	//mute状態によってボタン画像を変更
	private void SetMuteButtonImage()
	{
		//画像を付け替える
		muteButtonImage[mute].enabled = true;
		muteButtonImage[mute^1].enabled = false; //mute^1 => muteが１の時は０、逆もまた然り
	}

	//mute状態によって音量を変更
	private void SetVolume()
	{
		if (mute != 0)
		{
			// -80 dB is the lowest mixer attenuation, effectively silent.
			mixer.SetFloat("BGMVol", -80f);
			mixer.SetFloat("EffectVol", -80f);
		}
		else
		{
			mixer.SetFloat("BGMVol", -5f);
			mixer.SetFloat("EffectVol", 0f);
		}
	}

	//ミュートボタンが押された時
	public void OnPressMuteButton()
    {
		//ミュート状態の切り替え
		if (mute != 0)
		{
			mute = 0;
		}
		else
		{
			mute = 1;
		}

		SetVolume();
		SetMuteButtonImage();
		PlayerPrefs.SetInt("Mute", mute);
    }

    //ヘルプ画像の表示制御
    private void HelpImageEnable(bool flag)
    {
        for (int i = 0; i < helpImage.Length; i++)
        {
            helpImage[i].enabled = flag;
        }
    }

    //ヘルプボタンが押された時
    public void OnPressHelpButton()
    {
        if (help)
        {
            // Pressing help again while the overlay is shown or fading does nothing.
            return;
        }
        help = true;
        helpImageTransAlpha = TransAlpha;
        HelpImageEnable(true);
    }

    //ヘルプ画面でOKボタンが押された時
    public void OnPressOKButton()
    {
        if (!help)
        {
            return;
        }
        // OK is ignored until the fade-in has finished, which is when Update reset
        // helpImageTransAlpha to 0.
        if (helpImageTransAlpha != 0)
        {
            return;
        }
        helpImageTransAlpha = -TransAlpha;
    }
}
