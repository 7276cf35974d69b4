/*
 * Plays AudioManager's touch sound whenever this UI element receives a pointer click.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PlayUIButtonClickSound : MonoBehaviour, IPointerClickHandler
{
    public void OnPointerClick(PointerEventData eventData)
    {
        AudioManager.instance.PlayTouchSound();
    }
}
