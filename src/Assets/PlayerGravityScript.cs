/*
 * Switches off built-in gravity on the Rigidbody and applies its own downward acceleration each
 * physics step, -9.81 times gravityScale, so a scale of 2 gives -19.62.
 */
using UnityEngine;

public class PlayerGravityScript : MonoBehaviour
{
    public static float globalGravity = -9.81f;
    public float gravityScale;
    Rigidbody m_rb;
    void OnEnable()
    {
        m_rb = GetComponent<Rigidbody>();
        m_rb.useGravity = false;
    }
    void FixedUpdate()
    {
        Vector3 gravity = globalGravity * gravityScale * Vector3.up;
        m_rb.AddForce(gravity, ForceMode.Acceleration);

    }
}
