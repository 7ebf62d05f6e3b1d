/*
 * Spins its object by speed degrees per frame around its local Y axis.
 */
using UnityEngine;

public class Helefan : MonoBehaviour
{

    public float speed = 5f;
    void Start ()
    {

    }
	
	void Update ()
    {
        transform.Rotate(0, speed, 0);
    }
}
