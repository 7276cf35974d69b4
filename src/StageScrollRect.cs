/*
 * Scroll helper for the stage list. A vertical drag start closes the stage info panel when the
 * manager allows clicks. ShowStage tweens the content to a stage's position over 0.15 s, keeping
 * the manager in its effect state until the tween ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class StageScrollRect : MonoBehaviour, IBeginDragHandler
{
    /// <summary>
    /// The first drag event must move more than 1 unit vertically before the panel closes.
    /// </summary>
    private const float canMoveScrollDelta = 1f;

    private ScrollRect scrollRect;

    [SerializeField]
    private StageSelectSceneManager manager;

    private void Awake()
    {
        scrollRect = GetComponent<ScrollRect>();
    }

    public void OnBeginDrag(PointerEventData data)
    {
        if (manager.IsCanClickButton())
        {
            if (Mathf.Abs(data.delta.y) > canMoveScrollDelta)
            {
                manager.CloseStageInfoPanel();
            }
        }
    }

    private Vector3 GetPosForStage( int stage)
    {
        // Each stage is 197 units apart: stage 1 maps to y 0 and stage 4 to y 591.
        return new Vector3(0f, 197 * (stage - 1), 0f );
    }

    public void ShowStage(int stage)
    {
        StartCoroutine(Move(scrollRect.content.localPosition, GetPosForStage(stage)));
    }

    private IEnumerator Move(Vector3 from, Vector3 to)
    {

        manager.ChangeStateToEffect();

        float origin_decelerationRate = scrollRect.decelerationRate;
        // Zero deceleration stops the ScrollRect's own inertia from adding movement during the
        // tween; the original rate is restored afterwards.
        scrollRect.decelerationRate = 0f;

        float duration = 0.15f;
        float elapsedTime = 0f;

        while(elapsedTime < duration)
        {
            elapsedTime += Time.deltaTime;
            // On the last frame elapsedTime / duration can pass 1; Vector3.Lerp clamps t, so the
            // content ends exactly at the target.
            scrollRect.content.localPosition = Vector3.Lerp( from, to, elapsedTime / duration);
            yield return null;
        }

        yield return new WaitForSeconds(0.05f);

        scrollRect.decelerationRate = origin_decelerationRate;

        // The manager leaves the effect state only after the short pause and the restored
        // deceleration.
        manager.ChangeStateToNone();
    }
}
