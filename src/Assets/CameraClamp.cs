/*
 * Keeps the camera's pitch between LowerRange and UpperRange by turning it back in 0.1-degree
 * steps in the same frame whenever it passes either bound.
 */
using UnityEngine;

public class CameraClamp : MonoBehaviour
{

    public Camera view;

    public float UpperRange;
    public float LowerRange;
    /// <summary>
    /// Maps the 0–360 Euler x angle to -180..180, so 350 gives (530 % 360) - 180 = -10, and the
    /// bounds can be negative.
    /// </summary>
    float pitch => (view.transform.localEulerAngles.x + 180) % 360 - 180;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (pitch > UpperRange)
        {
            while (pitch > UpperRange)
            {
                view.transform.Rotate(new Vector3(-0.1f, 0,0));
                
            }
            

        }

        if (pitch < LowerRange)
        {
            
            while (pitch < LowerRange)
            {
                view.transform.Rotate(new Vector3(0.1f, 0, 0));
                

            }
            

        }
    }
}
