/*
 * Moves the player's Rigidbody from input while keeping the vertical velocity that physics gives
 * it, jumps only when grounded, turns the body and clamps camera pitch to ±60 degrees. Contacts
 * with objects tagged ground set grounded and shift GunScript's aim and default y offsets: up on
 * leaving, down on each landing after the first, so the gun sits lower while grounded.
 */
using UnityEngine;

public class NewPlayerMovement : MonoBehaviour
{

    public float scaler;

    public float rotatscaler;

    public float jumpscaler;

    public bool grounded;

    public bool shooting;

    public float leanspeed;

    public GameObject playercam;
    public GameObject gun;

    private Rigidbody rb;
    private float rotatVert;

    public bool hitfirst = true;
    // Start is called before the first frame update
    void Start()
    {
        grounded = false;
        rb = GetComponent<Rigidbody>();
        
    }

    // Update is called once per frame
    void Update()
    {


        Vector3 moveVector = gameObject.transform.forward * scaler * Input.GetAxis("Vertical");
        moveVector += gameObject.transform.right * scaler * Input.GetAxis("Horizontal");
        // Horizontal velocity is set directly each frame, but y keeps the current fall or jump
        // speed so gravity and jumps still act.
        moveVector.y = rb.velocity.y;
        rb.velocity = moveVector;

        if (Input.GetButtonDown("Jump") && grounded == true)
        {
            rb.AddForce(transform.up * jumpscaler);
            // Cleared at once so Jump cannot add force again before the next ground contact.
            grounded = false;
            
        }

            // Only the y part of this vector is applied, to turn the body; pitch is tracked
            // separately in rotatVert.
            Vector3 rotatVector = new Vector3(Input.GetAxisRaw("Mouse Y") * -rotatscaler * Time.deltaTime,
            Input.GetAxisRaw("Mouse X") * rotatscaler * Time.deltaTime,0);
        rotatVector += new Vector3(Input.GetAxis("Vertical2") * -rotatscaler * Time.deltaTime,
            Input.GetAxisRaw("Horizontal2") * rotatscaler * Time.deltaTime, 0);
        
        gameObject.transform.Rotate(0, rotatVector.y, 0);
        
        rotatVert -= Input.GetAxis("Mouse Y")* rotatscaler * Time.deltaTime;
        rotatVert -= Input.GetAxis("Vertical2") * rotatscaler * Time.deltaTime;
        // rotatVert adds up mouse and stick pitch, and clamping it before writing the camera's x
        // angle keeps the view within 60 degrees up or down.
        rotatVert = Mathf.Clamp(rotatVert, -60f, 60f);
        playercam.transform.localEulerAngles = new Vector3(rotatVert, playercam.transform.localEulerAngles.y, playercam.transform.localEulerAngles.z);


    }
    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.CompareTag("ground"))
        {
            grounded = true;
            // The first ground contact leaves the offsets at their set values; later landings undo
            // the raise from OnCollisionExit.
            if (hitfirst==false) { 
                gun.GetComponent<GunScript>().aimPos.y -= .02f;
                gun.GetComponent<GunScript>().defaultPos.y -= .1f;
            }
            if(hitfirst == true)
            {
                hitfirst=false;
            }
        }
    }

    void OnCollisionExit(Collision collision)
    {
        if (collision.gameObject.CompareTag("ground"))
        {
            grounded = false;
            // Raises both gun offsets while airborne; each exit from a ground-tagged object raises
            // them again.
            gun.GetComponent<GunScript>().aimPos.y += .02f;
            gun.GetComponent<GunScript>().defaultPos.y += .1f;
        }
    }
}
