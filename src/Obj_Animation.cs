/*
 * Cycles a sprite renderer through a list of frames in an endless loop, and does nothing when
 * clicked.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Obj_Animation : Obj_ExistHidedItem
{
    [SerializeField]
    private SpriteRenderer m_image;

    [SerializeField]
    private Sprite[] m_sprites;
	
	void Start ()
    {
        // The coroutine is started by its name as a string, so renaming AnimatorLoop requires
        // changing this call.
        StartCoroutine("AnimatorLoop");
	}

    IEnumerator AnimatorLoop()
    {
        int idx = 0;
        while(true)
        {
            // Frames advance every 0.2 seconds and wrap to 0 after the last; three frames show 0,
            // 1, 2, 0.
            m_image.sprite = m_sprites[idx];
            ++idx;

            if (idx == m_sprites.Length) idx = 0;
            yield return new WaitForSeconds(0.2f);
        }
    }

    #region VitualFunction - override

    // 조건 없이 작동
    protected override bool IsCanFind() { return true; }

    /// <summary>
    /// Left empty, so a click has no effect even though IsCanFind always allows it.
    /// </summary>
    protected override void Find()
    {
        
    }

    #endregion VitualFunction - override

}
