/*
 * Moves the runner through a CharacterController: each frame it steers x toward a lane position
 * read from the mouse, applies gravity, ramps forward speed up to speedZ, and moves by that
 * velocity times Time.deltaTime, which GameController's time scale speeds up. Jump fires on
 * release of Fire1 and works only when grounded. Coin triggers are forwarded by message to the
 * object tagged GameController, and Dead hides and disables the player.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
	//移動可能座標
	private const float LeftLimitX = -2f;
	private const float RightLimitX = 2f;

	//ステージ幅
	private const float StageWidth = 4f;

	//コンポーネント
    private CharacterController controller;
	private GameObject gameController;
	private AudioSource audio;

    //移動量
    private Vector3 move = Vector3.zero;
    private float targetX;

	//publicな変数たち
    public float jumpPower;
    public float speedX;
	public float speedZ;
    public float gravity;
    public ParticleSystem deadEffect;
	public AudioClip jump;
	public AudioClip getCoin;

    // Use this for initialization
    void Start()
    {
        controller = GetComponent<CharacterController>();
		gameController = GameObject.FindWithTag("GameController");
		audio = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {

		//ジャンプ
		if (Input.GetButtonUp("Fire1"))
		{
			Jump();
		}

		//横位置（マウスの横座標0~Screen.width  ->  レーンの座標-2~2）
		targetX = (StageWidth * (Input.mousePosition.x / Screen.width)) * 2.6f - 5.2f;
		// The mapping is 10.4 * (mouse x / width) - 5.2, so half the width gives 0 and anything
		// left of about 31% or right of about 69% is clamped to -2 or 2.
		targetX = Mathf.Clamp(targetX, LeftLimitX, RightLimitX);

		//移動量を計算
		move.x = (targetX - transform.position.x) * speedX;
		//重力を追加
		move.y -= gravity * Time.deltaTime;
		//自動で加速
        move.z = Mathf.Clamp(move.z + (Time.deltaTime * speedZ), 0, speedZ);

		//移動量を実移動方向に変換
        Vector3 globalDirection = transform.TransformDirection(move);

		//移動を実行
        controller.Move(globalDirection * Time.deltaTime);

		//地上に立っている時は重力をリセット
		if (controller.isGrounded)
        {
            // isGrounded reflects the Move just made; zeroing y here stops gravity piling up while
            // standing, and Jump reads the same flag.
            move.y = 0;
        }
    }



    public void MoveRight()
    {
		targetX = RightLimitX;
    }

	public void MoveLeft()
    {
		targetX = LeftLimitX;
    }

	public void Jump()
    {
		//地上にいる時のみジャンプ可能
        if (controller.isGrounded)
        {
            move.y = jumpPower;
			//ジャンプ音を出す
			audio.PlayOneShot(jump, 1);
        }
    }

    //コインに触れた時
	void OnTriggerEnter(Collider other)
    {
		if(other.tag == "Coin")
		{
			//コイン枚数加算
			gameController.SendMessage("IncCoin");

			//コイン獲得音を出す 
			audio.PlayOneShot(getCoin, 0.1f);

			//コインを消す
			Destroy(other.gameObject);
		}
    }

	//死亡時の処理
    public void Dead()
    {
        gameObject.GetComponent<Renderer>().enabled = false;
        this.enabled = false;
        deadEffect.Play();
    }
}
