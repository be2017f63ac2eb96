using UnityEngine;

public class LerpRotate : MonoBehaviour
{
    public Quaternion start;
    public Quaternion end;
    
    // Use this for initialization
    void Awake()
    {
        gameObject.transform.localRotation = start;
    }

    // Update is called once per frame
    void Update()
    {
        // Lerping from the current rotation each frame eases out toward end without exactly
        // reaching it.
        Quaternion lerp = Quaternion.Lerp(gameObject.transform.localRotation, end, Time.deltaTime);
        gameObject.transform.localRotation = lerp;
    }

    public void StartRotate()
    {
        this.enabled = true;
    }
}
