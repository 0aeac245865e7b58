/*
 * Counts a capture value up while an object tagged Player is inside this trigger and shows it,
 * rounded to a whole number, in the capturerate text; the trigger enter and exit handlers set the
 * playerin flag that Update reads.
 */
using UnityEngine;
using UnityEngine.UI;

public class CaptureZoneScript : MonoBehaviour
{

    public Text capturerate;
    private int capturecap = 5;
    private float capturepercent;
    private int caprate = 2;
    private bool playerin;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (playerin)
        {
            // With caprate 2 the value rises half a unit per second, so it shows 10 after 20
            // seconds inside; it keeps its value while the player is outside.
            capturepercent += Time.deltaTime / caprate;
            capturerate.text = System.Convert.ToString(System.Convert.ToInt32(capturepercent));
        }
        
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            playerin = true;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            playerin = false;
        }
    }
}
