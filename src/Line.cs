/*
 * Component holding two public positions; Start and Update are empty.
 */
using UnityEngine;

public class Line : MonoBehaviour {

    public Vector3 P0;
    public Vector3 P1;


    private void Start()
    {
    }


    void Update () {
		
	}
}
