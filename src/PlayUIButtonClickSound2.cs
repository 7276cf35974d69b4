/*
 * On pointer click, plays this object's own clip through AudioManager's effect source, so effect
 * muting applies.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PlayUIButtonClickSound2 : MonoBehaviour, IPointerClickHandler
{
    [SerializeField]
    private AudioClip effect_audioClip;

    public void OnPointerClick(PointerEventData eventData)
    {
        AudioManager.instance.PlayEffectSound(effect_audioClip);
    }
}
