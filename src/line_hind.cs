/*
 * While a touch is held and the shared controller reports ball in hand and Playing state, Update
 * casts a line from this object toward the pointer and stores up to three corner points in the
 * static waypoints array. A hit on a collider whose tag contains "reaction" adds a reflected
 * second segment, and a hit on the Ball layer ends the aim there. GeneratePositionsPoints then
 * spreads pooled pointer images along the segments, tinted by the tag of boxCatapult's Busy
 * object, and links each one to the next so line_point can animate it. Start must fill the pools
 * first, because HidePoints and GeneratePositionsPoints touch every slot.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class line_hind : MonoBehaviour {
    private LineRenderer line;
    /// <summary>
    /// Static so line_point can read waypoints[0] as its spawn position; index 0 is the origin, 1
    /// the first hit, 2 the end of the bounce segment.
    /// </summary>
    public static Vector2[] waypoints = new Vector2[3];
    /// <summary>
    /// Caps the bounce markers at three, placed at distances 0, 1/3 and 2/3.
    /// </summary>
    int lenght = 3;
    private bool draw; 
    private Color col;

    /// <summary>
    /// Thirty markers at 1/3-unit spacing reach 9.67 units, just inside the 10-unit straight aim
    /// set in Update.
    /// </summary>
    private GameObject[] pointers = new GameObject[30];
    private GameObject[] bouncePointers = new GameObject[30];
    public GameObject pointer;
    public GameObject boxCatapult;

    Vector3 lastMousePos;
    /// <summary>
    /// Set when the pointer has not moved since the last frame, so markers are not repositioned and
    /// their line_point motion is not restarted.
    /// </summary>
    bool startAnim;

    void Start() {
        line = GetComponent<LineRenderer>();
        GeneratePoints();
        GeneratePositionsPoints();
        HidePoints();
        // Default aim straight up 5 units until Update first writes the waypoints.
        waypoints[0] = this.transform.position;
        waypoints[1] = this.transform.position + Vector3.up*5;
    }
  
    /// <summary>
    /// Only the Image is disabled; positions and line_point links are kept until the next
    /// GeneratePositionsPoints.
    /// </summary>
    void HidePoints() {
        foreach (var item in pointers) {
            item.GetComponent<Image>().enabled = false;
        }
         foreach (var item in bouncePointers) {
            item.GetComponent<Image>().enabled = false;
        }
    }

    void GeneratePositionsPoints() {
        // With no Busy object, col keeps its previous value.
        if(boxCatapult.GetComponent<Square>().Busy != null) {
            switch (boxCatapult.GetComponent<Square>().Busy.tag) {
                case "red":
                    col = new Color32(255, 37, 24, 200);
                    break;
                case "green":
                    col = new Color32(1, 167, 18, 200);
                    break;
                case "yellow":
                    col = new Color32(255, 197, 13, 200);
                    break;
                case "blue":
                    col = new Color32(23, 117, 255, 200);
                    break;
                case "pink":
                    col = new Color32(255, 75, 177, 200);
                    break;
                case "violet":
                    col = new Color32(202, 16, 255, 200);
                    break;
                // Unknown tags fall back to opaque white; the named colours use alpha 200.
                default:
                    col = Color.white;
                    break;
            }
        }
    
        // Clears markers that a previous, longer aim had lit.
        HidePoints();
        for (int i  = 0; i < pointers.Length; i++) {
            Vector2 direction = waypoints[1] - waypoints[0];
            direction = direction.normalized;
            float distance = i / 3.0f;
            // Example: a segment of length 2.5 shows i = 0 to 7 (up to 2.33), while i = 8 (2.67)
            // stays hidden.
            if(distance < (waypoints[1] - waypoints[0]).magnitude) { 
                pointers[i].GetComponent<Image>().enabled = true;
                pointers[i].transform.position = (waypoints[0] + distance * direction);
                pointers[i].GetComponent<Image>().color = col;
                // A marker starts with nextPoint equal to startPoint, which line_point treats as
                // hidden; the next iteration re-points the previous marker here, so every visible
                // marker except the last slides toward its successor.
                pointers[i].GetComponent<line_point>().startPoint = pointers[i].transform.position;
                pointers[i].GetComponent<line_point>().nextPoint = pointers[i].transform.position;
                if (i > 0) {
                    pointers[i - 1].GetComponent<line_point>().nextPoint = pointers[i].transform.position;
                }
            }  
        }


           for (int i  = 0; i < lenght; i++) {
                Vector2 bounceDirection = waypoints[2] - waypoints[1];
                bounceDirection = bounceDirection.normalized;
                float distance = i / 3.0f;
                // When waypoints[2] equals waypoints[1] the magnitude is 0, so no bounce marker is
                // shown.
                if (distance < (waypoints[2] - waypoints[1]).magnitude) {
                    bouncePointers[i].GetComponent<Image>().enabled = true;
                    bouncePointers[i].transform.position = (waypoints[1] + distance * bounceDirection);
                    bouncePointers[i].GetComponent<Image>().color = col;
                    bouncePointers[i].GetComponent<line_point>().startPoint = bouncePointers[i].transform.position;
                    bouncePointers[i].GetComponent<line_point>().nextPoint = bouncePointers[i].transform.position;
                    if (i > 0) {
                        bouncePointers[i - 1].GetComponent<line_point>().nextPoint = bouncePointers[i].transform.position;
                    }
                }
            } 
    }

    void GeneratePoints() {
        for (int i = 0; i < pointers.Length; i++) {
            pointers[i] = Instantiate(pointer, this.transform.position, this.transform.rotation);
            // SetParent keeps the world scale, so the scale is reset to one right after.
            pointers[i].transform.SetParent(this.transform);
            pointers[i].transform.localScale = Vector3.one;
        }
        for (int i = 0; i < bouncePointers.Length; i++) {
            bouncePointers[i] = Instantiate(pointer, this.transform.position, this.transform.rotation);
            bouncePointers[i].transform.SetParent(this.transform);
            bouncePointers[i].transform.localScale = Vector2.one;
        }
    }
   
    void Update() {
        // Draw turns on only for Began or Moved phases; a stationary touch leaves it as it was
        // last frame.
        if (Input.touchCount > 0 && multi_controller.current.ballInHand && multi_controller.current.GameStatus == GameState.Playing) {
            if(Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(0).phase == TouchPhase.Began) {
                draw = true;
            } 
        } else {
            draw = false;
        }
        if(Input.GetMouseButtonUp(0)) {
            draw = false;
        }

        if(draw) {
            Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // Pointer positions less than 0.7 above this object, above y 1.5 or left of x -2 hide
            // the markers and keep the old waypoints.
            if(mousePos.y - 0.7f < transform.position.y || mousePos.y > 1.5f || mousePos.x < -2f) {
                HidePoints();
                return;
            }
            mousePos.z = 0;
            if(lastMousePos == mousePos) startAnim = true; else startAnim = false;
            lastMousePos = mousePos;
            line.SetPosition(0, this.transform.position);
            waypoints[0] = this.transform.position;

            // Casts 15 units toward the pointer; hits are handled in array order until a reaction
            // or Ball hit breaks out, and an empty result keeps last frame's waypoints.
            RaycastHit2D[] hits =  Physics2D.LinecastAll(waypoints[0], waypoints[0] + ((Vector2) mousePos - waypoints[0]).normalized * 15);
            foreach (var item in hits) {
                Vector2 hitPoint = item.point;

                line.SetPosition(1, hitPoint);
                        
                    if(item.collider.gameObject.tag.Contains("reaction")) {
                    waypoints[1] = hitPoint;
                    waypoints[2] = hitPoint;
                    line.SetPosition(1, mousePos);
                    // The second ray is the first direction reflected off the hit surface's
                    // normal, again 15 units long.
                    RaycastHit2D[] bounceHits =  Physics2D.LinecastAll(hitPoint, hitPoint + Vector2.Reflect(((Vector2) mousePos - waypoints[0]).normalized*15, item.normal));
                    foreach (var bounceHit in bounceHits)
                    {
                            // Each bounce hit moves waypoints[2], stopping at the first Ball hit;
                            // otherwise the last hit in the array wins.
                            if(bounceHit.collider.gameObject.layer == LayerMask.NameToLayer("Ball")) {
                            waypoints[2] = bounceHit.point;
                            line.SetPosition(1, waypoints[2]);
                            break;
                            } else {
                                waypoints[2] = bounceHit.point;
                                line.SetPosition(1, waypoints[2]);
                            }
                    }
                    break;
                }
                if(item.collider.gameObject.layer == LayerMask.NameToLayer("Ball")) {
                    line.SetPosition(1, hitPoint);
                    waypoints[1] = hitPoint;
                    waypoints[2] = hitPoint;
                    // Both waypoints are equal, so this direction is zero and the line ends at the
                    // hit point.
                    Vector2 bounceDirection = waypoints[2] - waypoints[1];
                    bounceDirection = bounceDirection.normalized;
                    line.SetPosition(1, waypoints[1] + 0.1f * bounceDirection);
                    break;    
                } else {
                    // Any other hit gives a straight 10-unit aim with a zero-length bounce, which
                    // a later hit in the array may replace.
                    waypoints[1] = waypoints[0] + ((Vector2)mousePos - waypoints[0]).normalized*10;
                    waypoints[2] = waypoints[0] + ((Vector2)mousePos - waypoints[0]).normalized*10; 
                }  
            }
                if(!startAnim) GeneratePositionsPoints();
            
        } else {
             if(!draw) HidePoints();
        }
    }
}
