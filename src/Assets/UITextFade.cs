using UnityEngine;
using UnityEngine.UI;

public class UITextFade : MonoBehaviour
{

    public Text objector1;
    public Text objector2;

    /// <summary>
    /// Lerp clamps t to 0..1, so the text holds for five seconds, then fades to transparent white
    /// over one.
    /// </summary>
    float timer = -5f;

    private Vector4 startcolor;
    private Vector4 lerpingcolor;
    // Start is called before the first frame update
    void Start()
    {
        startcolor = objector1.color;
        lerpingcolor = objector1.color;
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;
        lerpingcolor = Vector4.Lerp(startcolor, new Vector4(1, 1, 1, 0), timer);
        objector1.color = lerpingcolor;
        objector2.color = lerpingcolor;
    }
}
