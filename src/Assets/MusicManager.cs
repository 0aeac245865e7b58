/*
 * Hides all title photos and credit objects, then shows one random photo and one random clip's
 * credit and plays that clip on radio; when the clip ends, Start runs again, hiding everything and
 * choosing again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MusicManager : MonoBehaviour
{
    public AudioSource radio;

    public AudioClip[] clips;

    public GameObject[] titlephotos;

    public GameObject[] clipcredits;

    // Start is called before the first frame update
    void Start()
    {
        foreach (GameObject image in titlephotos)
        {
            image.SetActive(false);
        }
        foreach (GameObject text in clipcredits)
        {
            text.SetActive(false);
        }
        StartCoroutine(MusicManagement());
    }

    // Update is called once per frame
    void Update()
    {

    }

    IEnumerator MusicManagement()
    {
        int pictureselect = Random.Range(0, titlephotos.Length);
        // clipselect indexes both clips and clipcredits, so credit i must belong to clip i.
        int clipselect = Random.Range(0, clips.Length);
        titlephotos[pictureselect].SetActive(true);
        clipcredits[clipselect].SetActive(true);
        radio.clip = clips[clipselect];
        radio.Play();
        // Waits for the clip's length in seconds; calling Start then begins a fresh coroutine, so
        // the music keeps repeating.
        yield return new WaitForSeconds(radio.clip.length);
        Start();

    }


}
