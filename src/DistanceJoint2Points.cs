/*
 * Draws a rope for a DistanceJoint2D. Start spawns one Knob at the joint's connectedAnchor. Each
 * frame the two-point line runs from 0.25 units above this object to that anchor, which is used as
 * a world position.
 */
using UnityEngine;

public class DistanceJoint2Points : MonoBehaviour {

    private LineRenderer myLine;
    [SerializeField]
    private GameObject Knob;
    [SerializeField]
    private Material mat;
    private DistanceJoint2D myDis;
	// Use this for initialization
	void Start () {
        myLine = GetComponent<LineRenderer>();
        myDis = GetComponent<DistanceJoint2D>();

        Instantiate(Knob, myDis.connectedAnchor, Quaternion.identity);
        myLine.material = mat;

        myLine.numCornerVertices = 90;
        myLine.numCapVertices = 90;
	}
	
	// Update is called once per frame
	void Update () {
        myLine.SetPosition(0, gameObject.transform.position + new Vector3(0, 0.25f, 0));
        myLine.SetPosition(1, myDis.connectedAnchor);
	}
}
