/*
 * Spins its object about the local y axis at rotationSpeed degrees per second while rotate is set.
 */
using UnityEngine;

public class Rotator : MonoBehaviour
{
    public int rotationSpeed = 5;

    public bool rotate = true;
    void Start ()
	{
	}
	
	void Update()
    {
		if(rotate)
			transform.Rotate(0, rotationSpeed * Time.deltaTime, 0);
	}
}
