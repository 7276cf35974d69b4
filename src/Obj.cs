/*
 * Base class for 2D scene objects that can be found once. Awake caches the SpriteRenderer and
 * Collider2D used by the enable methods and by Find, so both components must be on the same
 * GameObject. Find marks the object as gone, turns off its collider and, if a story is still
 * pending, shows the story panel for this object's name.
 */
using UnityEngine;

public abstract class Obj : MonoBehaviour
{
    [Header("Enable Sprite")]
    [SerializeField] bool b_canEnableSprite;

    [Header("Generate Story")]
    [SerializeField] bool b_generateStory;

    protected SpriteRenderer m_spriteRenderer;
    protected Collider2D m_collider2D;

    private bool b_exsit = true;

    [Header("Affected Objs")]
    [SerializeField] protected Obj[] affectedObjs;
    [SerializeField] protected AudioClip effect_audioClip;

    private void Awake()
    {
        m_spriteRenderer = GetComponent<SpriteRenderer>();
        m_collider2D = GetComponent<Collider2D>();
    }

    protected bool IsCanEnableSprite()
    {
        return b_canEnableSprite;
    }

    public void EnableSprite(bool b_enable)
    {
        m_spriteRenderer.enabled = b_enable;
    }

    public void EnableCollider(bool b_enable)
    {
        m_collider2D.enabled = b_enable;
    }

    public bool IsExist()
    {
        return b_exsit;
    }

    protected virtual void Find()
    {
        b_exsit = false;
        m_collider2D.enabled = false;

        if (IsExistGenerateStory())
        {
            GenerateStory();
        }
    }

    protected abstract bool IsCanFind();

    protected bool IsExistGenerateStory()
    {
        return b_generateStory;
    }

    protected virtual void GenerateStory()
    {
        // Clearing the flag first means each object shows its story at most once; RemoveStory
        // clears it without showing anything.
        b_generateStory = false;
        UIManager.instance.ShowStoryPanel(name);
    }

    public void RemoveStory()
    {
        b_generateStory = false;
    }

    protected void PlayEffectSound()
    {
        if (effect_audioClip)
        {
            AudioManager.instance.PlayEffectSound(effect_audioClip);
        }
    }
}
