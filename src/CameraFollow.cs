/*
 * Runs an intro pan and then a follow. The camera starts at (xMax, yMin), waits one second, and
 * glides to the origin at Speed units per second. From then on it tracks the object named
 * Circle512X512, clamped to the x and y limits. canMove is never cleared, so the intro plays once
 * per scene load.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{

    [SerializeField] private float xMax, yMax, xMin, yMin, Speed = 5;
    GameObject target;
    bool canMove;
    bool wait;
    private void Awake()
    {
        transform.position = new Vector3(xMax, yMin, -10);
    }
    // Use this for initialization
    void Start()
    {
        Invoke("CamMove", 1f);
    }
    // Update is called once per frame
    void Update()
    {
        target = GameObject.Find("Circle512X512");
    }
    void LateUpdate()
    {

        if (!canMove && wait)
        {
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(0, 0, -10), Speed * Time.deltaTime);
        }
        if (target != null && canMove)
        {
            // Keeps the camera's own z so it stays in front of the scene.
            transform.position = new Vector3(Mathf.Clamp(target.transform.position.x, xMin, xMax), Mathf.Clamp(target.transform.position.y, yMin, yMax), transform.position.z);
        }
        if(transform.position == new Vector3(0, 0, -10))
        {
            canMove = true;
        }
    }

    void CamMove()
    {
        wait = true;
    }
}
