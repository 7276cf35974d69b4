/*
 * Base for panels that register with BackButtonController while active, and that close themselves
 * only when their optional enable effect is idle.
 */
using UnityEngine;

public class UI : MonoBehaviour
{
    [SerializeField]
    protected Effect_EnableUI effect_enableUI;

    #region Monobehaviour

    protected virtual void OnEnable()
    {
        BackButtonController.RegistShowingUIObj(gameObject);
    }

    protected virtual void OnDisable()
    {
        BackButtonController.RemoveShowingUIObj(gameObject);
    }

    #endregion

    protected bool IsCanClose()
    {
        if (effect_enableUI != null)
        {
            // Close does nothing while the open/close effect is still playing. With no effect
            // assigned, closing is always allowed.
            return effect_enableUI.IsStateNone();
        }
        return true;
    }

    public virtual void Close()
    {
        if (IsCanClose() == false)
            return;

        gameObject.SetActive(false);
    }
}
