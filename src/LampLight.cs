/*
 * Keeps one lamp's on/off state, flipping it in Find only while the owning Obj_LampLight reports
 * its switch on, and shows the sprite only when both lamp and switch are on.
 */
using UnityEngine;

public class LampLight : MonoBehaviour
{
    bool b_onLamp;
    int idx;
    SpriteRenderer spriteRenderer;
    Obj_LampLight obj_LampLight;
    // Use this for initialization
    void Awake()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    /// <summary>
    /// Must run before Find, which dereferences obj_LampLight.
    /// </summary>
    public void SetData(Obj_LampLight obj_LampLight, int idx)
    {
        this.obj_LampLight = obj_LampLight;
        this.idx = idx;
    }

    void Find()
    {
        if (obj_LampLight.IsOnSwitch())
        {
            b_onLamp = !b_onLamp;
            spriteRenderer.enabled = b_onLamp;
            obj_LampLight.OnLamp(b_onLamp,idx);
        }
    }

    public void OnLamp(bool b_onSwitch)
    {
        // b_onLamp is left untouched here, so switching off then on restores the lamp's previous
        // state.
        if(b_onSwitch && b_onLamp)
        {
            spriteRenderer.enabled = true;
        }
        else
        {
            spriteRenderer.enabled = false;
        }
    }
}
