/*
 * Spins its object by speed degrees per frame around its local Z axis, so the spin rate follows
 * the frame rate.
 */
using UnityEngine;

public class HeleSmallFan : MonoBehaviour
{

    public float speed = 5f;
	void Start ()
    {

    }
	
	void Update ()
    {
		transform.Rotate(0,0,speed);
    }
}
