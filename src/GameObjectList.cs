/*
 * Keeps a rolling line of floor tiles ahead of the player along z. Start places floorCnt tiles,
 * the first startFloorCnt from one chosen prefab and the rest random; whenever the player's tile
 * index changes, Update appends one random tile at the far end and destroys the oldest. Each tile
 * goes one tile length past the last entry of floorList, so the list order is the track order.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameObjectList : MonoBehaviour {
    //ランダム生成を表す値
    private const int RANDOM = -1;

    private int now;
    private int before;

    //最後の床オブジェクトの位置
    Vector3 lastFloorPos;

    public int startIndex;//指定ステージプレハブ
    public int startFloorCnt;//指定ステージを生成する数
    public int floorCnt;//床のオブジェクト数
    public GameObject[] floorPrefab;
    public Transform player;
    public int coinProb;//コインの出現確率
    List<GameObject> floorList = new List<GameObject>(); //床オブジェクトのリスト

    // Use this for initialization
    void Start () {
        now = 0;
        before = 0;

        //プールにオブジェクトをあらかじめ生成
        for (var i = 0; i < floorCnt; i++)
        {
            if (startFloorCnt > i)
            {
                //指定プレハブを生成
                AddFloor(startIndex);
            }
            else
            {
                //ランダム生成
                AddFloor(RANDOM);
            }
        }
    }
	
	// Update is called once per frame
	void Update () {
        //プレイヤーが何枚目の床の上にいるか
        now = (int)player.transform.position.z / (int)floorPrefab[0].transform.localScale.z;

        //次の床に進んだら、床を一つ追加して一番古い床を消す
        if (now != before)
        {
            // The index is z truncated, divided by the first prefab's z scale truncated to an int
            // (z 25 with scale 10 gives 2), so that scale must be at least 1; one tile is added
            // per change however many were crossed.
            AddFloor(RANDOM);
            DeleteFloor();
        }
        before = now;
    }

    //床オブジェクトを生成
    private GameObject GenerateFloor(int index)
    {
		//非ランダムの場合保存しておく
		int initIndex = index;
        //生成位置を決生成位置を決定
        Vector3 newStagePosition = new Vector3(0, 0, floorPrefab[0].transform.localScale.z);
        if (floorList.Count != 0)
        {
            // Spacing always uses the first prefab's z scale, whichever prefab the previous tile
            // came from.
            lastFloorPos = floorList[floorList.Count - 1].transform.position + newStagePosition;
        }
        else
        {
            lastFloorPos = Vector3.zero;
        }

        if (index == RANDOM)
        {
            index = Random.Range(0, floorPrefab.Length);
        }
        GameObject newStage = (GameObject)Instantiate(floorPrefab[index],
                              lastFloorPos,
                              Quaternion.identity);

        //指定プレハブの場合、または確率で外れた場合はコインを消す
        if(index == initIndex || Random.Range(0, coinProb) != 1)
        {
            // Coins survive only on random tiles and only when Random.Range(0, coinProb) yields 1,
            // a 1 in coinProb chance; a coinProb of 1 or less removes them every time. Each prefab
            // needs a child named CoinHolder.
            Destroy(newStage.transform.FindChild("CoinHolder").gameObject);
        }

        return newStage;
    }

    //床オブジェクトを生成してリストへ保存
    void AddFloor(int index)
    {
        GameObject obj = GenerateFloor(index);
        floorList.Add(obj);
    }

    //床オブジェクトをひとつ解放
    void DeleteFloor()
    {
        // One tile always stays, because GenerateFloor places the next tile from the last entry.
        if (floorList.Count <= 1)
        {
            return;
        }
        GameObject obj = floorList[0];
        floorList.RemoveAt(0);
        Destroy(obj);
    }
}
