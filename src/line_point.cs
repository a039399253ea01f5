/*
 * Slides one aim marker from startPoint toward nextPoint at 2 units per second, snapping back to
 * startPoint on arrival so it loops; a marker whose two points are equal has its Image turned off.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class line_point : MonoBehaviour {
    int nextWayPoint;
    public Vector2 startPoint;
    public Vector2 nextPoint;
    float speed = 2f;

    // Use this for initialization
    void Start () {
        this.transform.position = line_hind.waypoints[0];
        nextWayPoint++;

    }

    void FixedUpdate() {
        if(startPoint == nextPoint) {
            GetComponent<Image>().enabled = false;
        }
        this.transform.position = Vector3.MoveTowards(transform.position, nextPoint, speed*Time.deltaTime);
        if((Vector2)transform.position == nextPoint ) {
                nextWayPoint = 0;
                this.transform.position = startPoint;
            }
    }





}
