/*
 * Plays the stage clip at a given index; runs only when called explicitly.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PlayUIButtonClickSound3 : MonoBehaviour
{
    public void OnPointerClick(int _index)
    {
        AudioManager.instance.Play_Stage_SoundIndex(_index);
    }
}
