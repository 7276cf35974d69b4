/*
 * A pickable item in the scene. IsCanFind requires a specific tool to be in use for some items in
 * some stages; all others can always be picked. Find checks IsExist, IsCanFind and that a free
 * slot exists, in that order. It then adds the item to the inventory, runs scene-specific side
 * effects and base.Find, and deactivates the object, except a Stage_12 sprayer, which stays
 * active. Show and IsShowing keep a showing flag together with the active state.
 */
using UnityEngine;

public class Obj_Item : Obj 
{
    /// <summary>
    /// Set only by Show, which also sets the active state. The SetActive calls in Find do not
    /// update it, so it can differ from activeSelf.
    /// </summary>
    [SerializeField] bool b_isShowing;
    
    protected override bool IsCanFind()
    {
        // Some rules use Equals and others Contains, so a Contains rule also matches names with
        // extra text around the item name.
        switch (LoadingSceneManager.GetCurrentSceneName())
        {
            case "Stage_07":
                if (gameObject.name.Equals(E.Item.Item_yellowKey.ToString()))
                {
                    return Inventory.instance.IsUsingItem(E.Item.Item_tongs.ToString());
                }
                break;
            
            case "Stage_08":
                if (gameObject.name.Contains(E.Item.Item_rulerDust.ToString()))
                {
                    return Inventory.instance.IsUsingItem(E.Item.Item_rulerDoubleSided.ToString());
                }
                break;
            
            case "Stage_10":
                if (gameObject.name.Contains(E.Item.Item_stoneObsidian.ToString()))
                {
                    return Inventory.instance.IsUsingItem(E.Item.Item_hook.ToString());
                }
                if (gameObject.name.Contains(E.Item.Item_greenKey.ToString()))
                {
                    return Inventory.instance.IsUsingItem(E.Item.Item_magnet.ToString());
                }
                break;
            
            case "Stage_11":
                if (gameObject.name.Contains(E.Item.Item_dryIce.ToString()))
                {
                    return Inventory.instance.IsUsingItem(E.Item.Item_gloves.ToString());
                }
                break;
            
            case "Stage_13":
                if (gameObject.name.Contains(E.Item.Item_nail.ToString()))
                {
                    return Inventory.instance.IsUsingItem(E.Item.Item_claw.ToString());
                }
                if (gameObject.name.Contains(E.Item.Item_knifePiece.ToString()))
                {
                    return Inventory.instance.IsUsingItem(E.Item.Item_pench.ToString());
                }
                if (gameObject.name.Contains(E.Item.Item_waterCup.ToString()))
                {
                    return Inventory.instance.IsUsingItem(E.Item.Item_cup.ToString());
                }      
                break;
        }
        
        // Any item without a rule for the current scene can be picked up.
        return true;
    }

    protected override void Find()
    {
        if (IsExist())
        {
            if (IsCanFind())
            {
                // A full inventory returns before anything changes, so the item stays in the scene
                // with no sound or message.
                if(!Inventory.instance.IsExistEmptySlot())
                    return;

                // The story path uses AddItem_noEffect and shows the item story panel instead of
                // the plain AddItem, then calls RemoveStory.
                if (IsExistGenerateStory())
                {
                    Inventory.instance.AddItem_noEffect(gameObject.name);
                    UIManager.instance.ShowStoryPanelForItem(gameObject.name);
                    RemoveStory();
                }
                else
                {
                    Inventory.instance.AddItem(gameObject.name);
                }
                
                switch (LoadingSceneManager.GetCurrentSceneName())
                {
                    case "Stage_02":
                        if (gameObject.name.Contains(E.Item.Item_pendent.ToString()))
                        {
                            // Picking the pendant removes the story from every affected object.
                            for (int i = 0; i < this.affectedObjs.Length; i++)
                                this.affectedObjs[i].RemoveStory();
                        }
                        break;
                    
                    case "Stage_04":
                        if (gameObject.name.Contains(E.Item.Item_circlebulb.ToString()))
                        {
                            AudioManager.instance.Play_Stage_SoundIndex(12);
                        }
                        break;

                    case "Stage_07":
                        if (gameObject.name.Equals(E.Item.Item_paper.ToString()))
                        {
                            // The paper hides the first affected object only if it is active in
                            // the hierarchy.
                            if(affectedObjs[0].gameObject.activeInHierarchy)
                                affectedObjs[0].gameObject.SetActive(false);
                        }
                        break;
                    
                    case "Stage_08":
                        if (gameObject.name.Contains(E.Item.Item_rulerDust.ToString()))
                        {
                            // Picking the dust consumes the double-sided ruler that IsCanFind
                            // required. The affected object is shown only when exactly one is set.
                            Inventory.instance.RemoveItem(E.Item.Item_rulerDoubleSided.ToString());
                            if (affectedObjs.Length == 1)
                            {
                                affectedObjs[0].gameObject.SetActive(true);
                            }
                        }
                        break;

                    case "Stage_12":
                        if (gameObject.name.Contains("Item_sprayer"))
                        {
                            // The sprayer's sprite visibility flips each time it is picked, if
                            // IsCanEnableSprite allows it.
                            if (IsCanEnableSprite())
                            {
                                EnableSprite(!m_spriteRenderer.enabled);
                            }
                        }
                        break;
                    
                    case "Stage_13":
                        if (gameObject.name.Contains(E.Item.Item_waterCup.ToString()))
                        {
                            AudioManager.instance.Play_Stage_SoundIndex(11);
                            Inventory.instance.RemoveItem(E.Item.Item_cup.ToString());
                        }
                        else if (gameObject.name.Contains(E.Item.Item_nail.ToString()))
                        {
                            AudioManager.instance.Play_Stage_SoundIndex(10);
                        }
                        break;
                }

                // base.Find runs after the inventory change and scene effects, and before the
                // object is hidden.
                base.Find();

                switch (LoadingSceneManager.GetCurrentSceneName())
                {
                    // The sprayer stays active and can be picked again; every other Stage_12 item
                    // is hidden.
                    case "Stage_12":
                        if (gameObject.name.Contains("Item_sprayer"))
                        {
                            gameObject.SetActive(true);
                        }
                        else
                        {
                            gameObject.SetActive(false);
                        }
                        break;
                    
                    default:
                        gameObject.SetActive(false);
                        break;
                }
            }
            else
            {
                // On refusal, only the Stage_07 yellow key reacts, by generating its story.
                switch (LoadingSceneManager.GetCurrentSceneName())
                {
                    case "Stage_07":
                        if (gameObject.name.Equals(E.Item.Item_yellowKey.ToString()))
                        {
                            if(IsExistGenerateStory())
                                GenerateStory();
                        }
                        break;
                }
            }
        }
    }

    public bool IsShowing()
    {
        return b_isShowing;
    }

    /// <summary>
    /// Keeps b_isShowing and the active state the same.
    /// </summary>
    public void Show(bool b_show)
    {
        b_isShowing = b_show;
        gameObject.SetActive(b_show);
    }
}
