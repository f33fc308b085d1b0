/*
 * Pans and zooms a scene-select camera from touch and mouse input, using two endless coroutines
 * that Start launches together. One moves the target camera's local position from one-finger or
 * left-mouse drags, maps screen motion onto diagonal X/Z directions, and clamps the result to the
 * min/max bounds. The other turns two-finger pinches into changes of this object's orthographic
 * size, kept between 0.5 and 2. Each coroutine keeps its own previous-frame positions, and a
 * change in finger count resets them so a new gesture does not jump.
 */
using UnityEngine;
using System.Collections;

public class Camera45_controler : MonoBehaviour {

    public GameObject targetCamera;
    /// <summary>
    /// Scales drag pixels into world units; its sign is flipped once when panning starts, so a
    /// positive value moves the camera opposite the drag.
    /// </summary>
    public float moving_weight;
    /// <summary>
    /// Scales the pixel change in finger spacing into orthographic size units.
    /// </summary>
    public float enlarge_weight;

    /// <summary>
    /// Clamp bounds for the camera's local X and Z, applied only after both drag axes have been
    /// added.
    /// </summary>
    public float minZ;
    public float maxZ;
    public float minX;
    public float maxX;

    IEnumerator Start() {
        StartCoroutine(Updating_moving());
        StartCoroutine(Updating_enlarging());

        yield return null;
    }

    IEnumerator Updating_moving() {
        bool is_clicked = false;

        // Negated once when the coroutine begins, and the field stays negated afterwards. Example:
        // 0.01 becomes -0.01, so a 10 px drag to the right gives gapX 10 and gapZ -10, which moves
        // x by -0.1 and z by +0.1.
        moving_weight = -moving_weight;

        Vector3 last_mousePos = Input.mousePosition;
        Touch[] myTouches = null;
        
        Vector3 now_mousePos = Vector3.zero;
        Vector3 cameraPos = Vector3.zero;
        float gapX = 0;
        float gapZ = 0;
        float gapY = 0;


        while (true) {

            yield return null;

            myTouches = Input.touches;
            // The first frame of a one-finger touch or mouse press only records the start point
            // and skips moving, so the first delta is measured from where the gesture began.
            if (myTouches.Length == 1 || Input.GetMouseButtonDown(0)) {
                if (is_clicked == false) {
                    is_clicked = true;
                    last_mousePos = Input.mousePosition;

                    continue;
                }
            }
            // Two or more fingers belong to the pinch coroutine, so panning stops; with no touch
            // and no press held, the state resets too. A mouse drag has zero touches but
            // is_clicked true, so it keeps panning until the button is released.
            if(myTouches.Length > 1 || (myTouches.Length == 0 && !is_clicked)) {
                is_clicked = false;
                continue;
            }


            if (is_clicked == true) {
                now_mousePos = Input.mousePosition;

                gapX = now_mousePos.x - last_mousePos.x;
                gapZ = 0;

                // Nonzero horizontal motion is mirrored onto Z, so a horizontal drag moves the
                // camera along the (x, -z) diagonal.
                if (gapX > 0 || gapX < 0) {
                    gapZ = -gapX;
                }

                cameraPos = targetCamera.transform.localPosition;

                cameraPos.x += gapX * moving_weight;
                cameraPos.z += gapZ * moving_weight;

                targetCamera.transform.localPosition = cameraPos;



                // Vertical motion is added to X and Z with the same sign, moving along the (x, z)
                // diagonal; it reads back the position just written so both steps combine before
                // clamping.
                gapY = now_mousePos.y - last_mousePos.y;
                gapZ = 0;

                if (gapY > 0 || gapY < 0) {
                    gapZ = gapY;
                }

                cameraPos = targetCamera.transform.localPosition;

                cameraPos.x += gapY * moving_weight;
                cameraPos.z += gapZ * moving_weight;
                

                // Clamping covers the sum of both drag steps; the intermediate write above is not
                // clamped.
                if (cameraPos.x < minX) {
                    cameraPos.x = minX;
                }

                if (cameraPos.x > maxX) {
                    cameraPos.x = maxX;
                }


                if (cameraPos.z < minZ) {
                    cameraPos.z = minZ;
                }
                if (cameraPos.z > maxZ) {
                    cameraPos.z = maxZ;
                }

                targetCamera.transform.localPosition = cameraPos;
            }

             if (Input.GetMouseButtonUp(0)) {
                is_clicked = false;
            }

             // Updated every frame, even when not dragging, so each delta is one frame's worth of
             // motion.
             last_mousePos = Input.mousePosition;
        }


    }
    IEnumerator Updating_enlarging() {
        bool is_multi_touched = false;
        Vector2 last_touch1_pos = Vector2.zero;
        Vector2 last_touch2_pos = Vector2.zero;
        Vector2 now_touch1_pos = Vector2.zero;
        Vector2 now_touch2_pos = Vector2.zero;
        Touch[] myTouches = null;
        int touches = 0;

        float now_touch_delta = 0;
        float last_touch_delta = 0;
        float gap = 0;
        
        while (true) {
            yield return null;
            
            myTouches = Input.touches;
            touches = myTouches.Length;

            // Any count other than exactly two fingers ends the pinch; the first frame with two
            // fingers only stores their positions.
            if (touches != 2) {
                is_multi_touched = false;
                continue;
            } else if (touches == 2 && is_multi_touched == false) {
                is_multi_touched = true;
                last_touch1_pos = myTouches[0].position;
                last_touch2_pos = myTouches[1].position;
                continue;
            }


            if (touches == 2 && is_multi_touched == true) {
                
                now_touch1_pos = myTouches[0].position;
                now_touch2_pos = myTouches[1].position;


                now_touch_delta = Vector2.Distance(now_touch1_pos, now_touch2_pos);
                last_touch_delta = Vector2.Distance(last_touch1_pos, last_touch2_pos);

                // A positive gap means the fingers spread apart, which lowers the orthographic
                // size and zooms in. Example: spacing going from 100 to 120 px with enlarge_weight
                // 0.01 lowers the size by 0.2, then it is clamped to 0.5..2.
                gap = now_touch_delta - last_touch_delta;

                // Acts on the Camera on this object, not on targetCamera.
                GetComponent<Camera>().orthographicSize -= gap * enlarge_weight;

                if (GetComponent<Camera>().orthographicSize < 0.5) {
                    GetComponent<Camera>().orthographicSize = 0.5f;
                } else if (GetComponent<Camera>().orthographicSize > 2) {
                    GetComponent<Camera>().orthographicSize = 2;
                }

                // Stores the current positions so the next gap is measured frame to frame rather
                // than from the pinch start.
                last_touch1_pos = myTouches[0].position;
                last_touch2_pos = myTouches[1].position;
            } 



            
        }

    }



}
