/*
 * Runs the player's gun: lean buttons shift the camera's target offsets, Fire1 casts a ray from
 * the player view and destroys a hit object tagged door, then starts a cooldown while the reload
 * bar fades from reloadstart to reloadend, and Fire2 eases camera and gun between their default
 * and aim positions. smokewait sets reloading and resets shottimer, which Update then counts up to
 * shottime.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GunScript : MonoBehaviour
{

    public bool aiming;

    public Image reticle;

    public Image ammoreloadbar;

    public bool reloading;
    public float shottime = 30f;
    public Color reloadstart;
    public Color reloadend;


    private Color activeColor;

    public AudioSource shotsounder;
    public AudioSource reloadsounder;
    public GameObject playerview;
    public GameObject smokeobject;
    public Vector3 defaultPos;
    public Vector3 aimPos;

    public Vector3 cameraDefaultPos;
    public Vector3 cameraAimPos;

    public float aimSpeed;
    public float shottimer;

    // Start is called before the first frame update
    void Start()
    {
        ammoreloadbar.color = reloadend;
        activeColor = ammoreloadbar.color;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetButtonDown("LeanLeft"))
        {
            // Leaning left moves the default camera 1 unit sideways and the aim camera 1.5
            // sideways and 0.5 down; the matching release below reverses exactly these amounts.
            cameraDefaultPos.x--;
            cameraAimPos.x -= 1.5f;
            cameraAimPos.y -= 0.5f;
        }
        else if (Input.GetButtonDown("LeanRight"))
        {
            cameraDefaultPos.x++;
            cameraAimPos.x += 1.5f;
            cameraAimPos.y -= 0.5f;
        }
        if (Input.GetButtonUp("LeanLeft"))
        {
            cameraDefaultPos.x++;
            cameraAimPos.x += 1.5f;
            cameraAimPos.y += 0.5f;
        }
        else if (Input.GetButtonUp("LeanRight"))
        {
            cameraDefaultPos.x--;
            cameraAimPos.x -= 1.5f;
            cameraAimPos.y += 0.5f;
        }

        if (Input.GetButtonDown("Fire1"))
        {
           
            // While reloading, Fire1 only plays the reload sound.
            if (!reloading)
            {
                // Mask of every layer except layer 9, so the ray passes through objects on that
                // layer.
                int layerMask = ~(1 << 9);
                RaycastHit hit;
                if (Physics.Raycast(playerview.transform.position, playerview.transform.TransformDirection(Vector3.forward), out hit, 1000f,layerMask))
                {
                    if (hit.transform.gameObject.CompareTag("door")){

                        Destroy(hit.transform.gameObject);
                       
                    }
                   
                }
                shotsounder.Play();
                // The coroutine sets reloading and zeroes shottimer, which starts the cooldown
                // handled below.
                StartCoroutine(smokewait());
            }
            else { reloadsounder.Play(); }
            
        }

        if (reloading)
        {
            
            activeColor = reloadstart;
            // shottimer grows by frame time until it reaches shottime (30 by default), and then
            // reloading ends.
            if (shottimer < shottime){shottimer += Time.deltaTime;}
            else if (shottimer >= shottime){reloading = false;}
            // The colour restarts from reloadstart every frame, so at shottimer 15 of 30 the bar
            // is halfway between reloadstart and reloadend.
            activeColor = Color.Lerp(activeColor, reloadend, shottimer/shottime);
            ammoreloadbar.color = activeColor;
            
            
        }


        // Aims while Fire2 is held or the controller axis is nonzero.
        if (Input.GetButton("Fire2") || Input.GetAxis("ControllerFire2") != 0)
        {

            // Lerping by Time.deltaTime * aimSpeed covers a fixed share of the remaining distance
            // each frame, so the positions ease in instead of moving at constant speed.
            playerview.transform.localPosition = Vector3.Lerp(playerview.transform.localPosition, cameraAimPos, Time.deltaTime * aimSpeed);
            transform.localPosition = Vector3.Lerp(transform.localPosition, aimPos, Time.deltaTime * aimSpeed);
            reticle.gameObject.SetActive(false);
        }
        else
        {
            playerview.transform.localPosition = Vector3.Lerp(playerview.transform.localPosition, cameraDefaultPos, Time.deltaTime * aimSpeed);
            transform.localPosition = Vector3.Lerp(transform.localPosition, defaultPos, Time.deltaTime * aimSpeed);
            reticle.gameObject.SetActive(true);
        }
    }


    IEnumerator smokewait()
    {
        // The smoke appears 7.5 units to the gun's right and is removed after 3.5 seconds, apart
        // from the reload time.
        GameObject smokey = Instantiate(smokeobject, gameObject.transform.position + (transform.right * 7.5f), transform.localRotation);
        reloading = true;
        shottimer = 0;
        yield return new WaitForSeconds(3.5f);
        Destroy(smokey, 0f);
    }


}
