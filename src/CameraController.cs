/*
 * Drives a 2D orthographic camera from single-finger touch while the game is in the Play state.
 * The Control coroutine ignores touches that start over UI, pans on drag through Move and
 * LimitPos, and passes short touches to ClickTarget. Panning is clamped around the current room's
 * x position, which is 25 units per room.
 */
using System.Collections;

using UnityEngine;

public class CameraController : MonoBehaviour {
    public static readonly Vector2 WORK_RESOLUTION = new Vector2 (1920f, 1080f);

    int[] clickLayerMasks;

    Vector2 touchStartPoint;
    Vector2 touchBeganPoint;

    readonly float DEFALUT_ORTHOGRAPHIC_SIZE = 3.33f;

    Camera m_cam;

    void Awake () {
        m_cam = GetComponent<Camera> ();

        clickLayerMasks = new int[] {
            1 << LayerMask.NameToLayer ("Item"),
            1 << LayerMask.NameToLayer ("Object")
        };
    }

    public void OnControl () {
        // Stopping first keeps only one Control loop running when OnControl is called again.
        StopAllCoroutines ();
        StartCoroutine (Control ());
    }

    IEnumerator Control () {
        bool b_canObjFind = true;
        bool b_touchUI = false;
        int pointerId = 0;

        while (GameController.instance.IsGameState (GameState.Play)) {
            yield return null;

            if (UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject (pointerId)) {
                // Once a touch starts over UI it stays ignored until every finger is lifted,
                // because b_touchUI is cleared only when touchCount is 0.
                b_touchUI = true;
                continue;
            }

            if (!b_touchUI && Input.touchCount > 0) {
                switch (Input.GetTouch (0).phase) {
                case TouchPhase.Began:
                    touchBeganPoint = Input.GetTouch (0).position - Input.GetTouch (0).deltaPosition;

                    touchStartPoint = touchBeganPoint;
                    break;

                case TouchPhase.Moved:
                    Move ();
                    break;

                case TouchPhase.Ended:
                    Vector2 touchEndedPosition = Input.GetTouch (0).position - Input.GetTouch (0).deltaPosition;

                    // A touch that moved at most 25 pixels counts as a tap; larger movements were
                    // drags.
                    if (Vector3.Distance (touchStartPoint, touchEndedPosition) <= 25f) {
                        ClickTarget (touchEndedPosition);
                    }

                    break;
                }
            }
            else {
                b_canObjFind = true;

                if (Input.touchCount == 0)
                    b_touchUI = false;

                continue;
            }
        }
    }

    void Move () {
        // Scales speed to the work resolution. For example, on 960x540 the rate is (2+2)/2 = 2, so
        // speedRate is 0.016.
        float dpiRate = (WORK_RESOLUTION.x / Screen.width + WORK_RESOLUTION.y / Screen.height) * 0.5f;
        float speedRate = 0.008f * dpiRate;

        Vector2 touchPosition = Input.GetTouch (0).position - Input.GetTouch (0).deltaPosition;

        // Began minus current moves the camera opposite to the finger. touchBeganPoint then
        // advances, so each frame applies only its own delta.
        transform.Translate ((touchBeganPoint - touchPosition) * speedRate);

        touchBeganPoint = Input.GetTouch (0).position - Input.GetTouch (0).deltaPosition;

        LimitPos ();
    }

    public void MoveToRoom () {
        transform.localPosition = GetPosForPoint ();
    }

    Vector3 GetPosForPoint () {
        // Rooms are 1-based, so room 1 maps to x 0 and room 3 to x 50.
        int curPoint = GameController.instance.GetCurRoom () - 1;

        return new Vector3 (curPoint * 25f, 0f, -10f);
    }

    void LimitPos () {
        // Uses 100 pixels per unit. With size 3.33 and 16:9, maxHeight = 5.4 - 3.33 = 2.07 and
        // maxWidth ≈ 9.6 - 5.92 = 3.68.
        Vector2 worldScreenSize = WORK_RESOLUTION * 0.01f;

        float maxHeight = worldScreenSize.y * .5f - m_cam.orthographicSize;
        float maxWidth = worldScreenSize.x * .5f - m_cam.aspect * m_cam.orthographicSize;

        Vector3 pos = transform.localPosition;
        pos.x = Mathf.Clamp (pos.x, -maxWidth + GetPosForPoint ().x, maxWidth + GetPosForPoint().x);
        pos.y = Mathf.Clamp (pos.y, -maxHeight, maxHeight);
        transform.localPosition = pos;
    }

    void ClickTarget (Vector3 clickPos) {
        UIManager.instance.ShowTouchPoint (clickPos);

        AudioManager.instance.PlayTouchSound ();

        for (int i = 0; i < clickLayerMasks.Length; i++) {
            // A zero-direction ray hits only colliders under the tap point. The loop stops at the
            // first layer with a hit, so Item wins over Object.
            var hitInfo = Physics2D.Raycast (m_cam.ScreenToWorldPoint (clickPos), Vector2.zero, 0f, clickLayerMasks [i]);

            if (hitInfo.collider != null) {
                hitInfo.collider.SendMessage ("Find", SendMessageOptions.DontRequireReceiver);

                break;
            }
        }
    }
}
