/*
 * Handles a find attempt on a hidden-item object, with different rules for each scene and each
 * scene-object name. Find first requires IsExist. It then asks IsCanFind, which mostly checks that
 * the inventory's selected item matches the object and returns true when no rule applies. On
 * success it may flip the sprite renderer and run a stage-specific reaction: sounds, inventory
 * swaps, activating or opening entries of affectedObjs, or switching the game to the Dead state.
 * It then usually passes to base.Find, shows any success message and releases the selected item.
 * On failure it only shows a failure message, if there is one, plus one Stage_03 case that sets
 * the Dead state.
 */
using UnityEngine;

/// <summary>
/// Overrides the find check and find reaction of Obj_ExistHidedItem and uses its inherited
/// m_spriteRenderer and affectedObjs. Each object's affectedObjs must be filled in the order its
/// stage branch indexes it, or the indexing throws.
/// </summary>
public class Obj_Normal : Obj_ExistHidedItem
{
    #region Private_Method
    /// <summary>
    /// Unity calls Start once, before the object's first frame update. Only the object named
    /// LampLight in Stage_03 does anything here, and it calls GenerateStory. Every other object
    /// does nothing at startup.
    /// </summary>
    private void Start()
    {
        switch (LoadingSceneManager.GetCurrentSceneName())
        {
        case "Stage_03":
            {
                if (name.Equals("LampLight"))
                {
                    GenerateStory();
                }
            }
            break;
        }
    }

    /// <summary>
    /// Returns whether the current attempt may succeed. Each stage branch returns as soon as the
    /// object's name matches a rule, and most rules ask whether the named item is the one in use. A
    /// name that matches no rule breaks out of the switch and reaches the final true, so unlisted
    /// objects need no item. Names are compared as exact strings except where Contains is used.
    /// </summary>
    protected override bool IsCanFind()
    {
        switch (LoadingSceneManager.GetCurrentSceneName())
        {
        case "Stage_01":
            {
                if (name.Equals("SackStorage") ||
                    name.Equals("Sofa") ||
                    name.Equals("FaceFrame") ||
                    name.Equals("PictureFrame") ||
                    name.Equals("TrashEnvelope_left") ||
                    name.Equals("TrashEnvelope_right") )
                {
                    // Sound 2 plays on every check of the Sofa, before the knife result is
                    // returned, so it plays whether the attempt passes or fails.
                    if (name.Equals("Sofa"))
                    {
                        AudioManager.instance.Play_Stage_SoundIndex(2);
                    }

                    return Inventory.instance.IsUsingItem("Item_knife");
                }
            }
            break;

        case "Stage_02":
            {
                if (name.Equals("PlasterCast") ||
                    name.Equals("WoodBox") )
                {
                    return Inventory.instance.IsUsingItem("Item_hammer");
                }
            }
            break;

        case "Stage_03":
            {
                if (name.Equals("TrashEnvelope"))
                {
                    return Inventory.instance.IsUsingItem("Item_knife");
                }
                else if (name.Equals("Gum_top"))
                {
                    return Inventory.instance.IsUsingItem("Item_icecup");
                }
                else if (name.Equals("KeyWhole"))
                {
                    // Both conditions must hold: the first affected object must be active in the
                    // hierarchy, meaning it and all its parents are active, and the ice key must
                    // be in use. Find then opens affectedObjs[1], so KeyWhole needs at least two
                    // entries.
                    return affectedObjs[0].gameObject.activeInHierarchy && Inventory.instance.IsUsingItem("Item_icekey");
                }
            }
            break;

        case "Stage_04":
            {
                if (name.Equals("WoodBox"))
                {
                    // Without the hammer, sound 0 plays here as failure feedback. With the hammer,
                    // this check plays nothing and Find later plays sound 1 instead.
                    if (!Inventory.instance.IsUsingItem("Item_hammer"))
                    {
                        AudioManager.instance.Play_Stage_SoundIndex(0);
                    }

                    return Inventory.instance.IsUsingItem("Item_hammer");
                }
            }
            break;

        case "Stage_05":
            {
                if (name.Equals("IronMadenHead"))
                {
                    return Inventory.instance.IsUsingItem("Item_hammer");
                }
                else if (name.Equals("IronPillar"))
                {
                    return Inventory.instance.IsUsingItem("Item_fretsaw");
                }
                else if (name.Equals("IronBall"))
                {
                    return Inventory.instance.IsUsingItem("Item_cutter");
                }
                else if (name.Equals("IronMadenBody"))
                {
                    // Passing this key check does not avoid danger: the success reaction for
                    // IronMadenBody in Find sets the Dead state.
                    return Inventory.instance.IsUsingItem("Item_key");
                }
                else if (name.Equals("OffRoom"))
                {
                    // OffRoom can never pass here, so Find always takes the failure path for it
                    // and at most shows its failure message.
                    return false;
                }
            }
            break;

        case "Stage_06":
            {
                if (name.Equals("Sofa") ||
                    name.Equals("TrashEnvelope") ||
                    name.Equals("ScareCraw"))
                {
                    return Inventory.instance.IsUsingItem("Item_knife");
                }
                else if (name.Equals("Beaf"))
                {
                    return Inventory.instance.IsUsingItem("Item_knife");
                }
                else if (name.Equals("Knight"))
                {
                    return Inventory.instance.IsUsingItem("Item_driver");
                }
            }
            break;

        case "Stage_07":
            {
                if (name.Equals("ElectricFan2"))
                {
                    return Inventory.instance.IsUsingItem("Item_driver");
                }
                else if (name.Equals("H2SO4_Top_ani"))
                {
                    return Inventory.instance.IsUsingItem("Item_tongsBeaker");
                }
                else if (name.Equals("Cabinet_01"))
                {
                    return Inventory.instance.IsUsingItem("Item_redKey");
                }
                else if (name.Equals("Cabinet_02"))
                {
                    return Inventory.instance.IsUsingItem("Item_yellowKey");
                }
                else if (name.Equals("Cabinet_03"))
                {
                    return Inventory.instance.IsUsingItem("Item_blueKey");
                }
            }
            break;

        case "Stage_08":
            {
                if (name.Equals("AccBox"))
                {
                    return Inventory.instance.IsUsingItem("Item_key");
                }
                else if (name.Equals("PlasterCast") ||
                         name.Equals("WoodBox") ||
                         name.Equals("BreakMirror") ||
                         name.Equals("RabbitPillar"))
                {
                    return Inventory.instance.IsUsingItem("Item_hammer");
                }
                else if (name.Equals("Water"))
                {
                    // Only the spoid is accepted; Find then swaps it for the water-filled spoid.
                    return Inventory.instance.IsUsingItem("Item_spoid");
                }
                else if (name.Equals("StatueHand"))
                {
                    return Inventory.instance.IsUsingItem("Item_greenKey");
                }
                else if (name.Equals("Ciment") || name.Equals("TapeBox"))
                {
                    return Inventory.instance.IsUsingItem("Item_knife");
                }
                else if (name.Equals("Nail"))
                {
                    return Inventory.instance.IsUsingItem("Item_claw");
                }
                else if (name.Equals("SkullEye"))
                {
                    // The rhombus jewel is required here and is removed again in Find's SkullEye
                    // reaction.
                    return Inventory.instance.IsUsingItem("Item_rhombusJewel");
                }
            }
            break;

        case "Stage_09":
            {
                if (name.Equals("Sofa"))
                {
                    return Inventory.instance.IsUsingItem("Item_knife");
                }
            }
            break;

        case "Stage_10":
            {
                // Contains matches any name holding Oak. OakTop and OakBottom therefore share this
                // hammer rule, and Find also treats them together for sound.
                if (name.Contains("Oak"))
                {
                    return Inventory.instance.IsUsingItem("Item_hammer");
                }
                else if (name.Equals("CircusBox"))
                {
                    return Inventory.instance.IsUsingItem("Item_bluekey");
                }
                else if (name.Equals("AccBox"))
                {
                    return Inventory.instance.IsUsingItem("Item_key");
                }
                else if (name.Equals("Statue"))
                {
                    return Inventory.instance.IsUsingItem("Item_greenKey");
                }
                else if (name.Contains("Moss"))
                {
                    return Inventory.instance.IsUsingItem("Item_hook");
                }
                else if (name.Equals("Water"))
                {
                    return Inventory.instance.IsUsingItem("Item_spray");
                }
                else if (name.Equals("Floor"))
                {
                    return Inventory.instance.IsUsingItem("Item_wire");
                }
                else if (name.Equals("Ladder"))
                {
                    return Inventory.instance.IsUsingItem("Item_stick");
                }
            }
            break;

        case "Stage_11":
            {
                // The locker has two steps, chosen by the sprite renderer's state. While the
                // sprite is hidden, dry ice is required, and sound 2 plays when it is not in use.
                // Once the sprite is shown, the hand axe is required, and sound 3 plays when it is
                // in use. When Find's toggle runs, a passed dry-ice step shows the sprite, so the
                // next attempt checks for the axe.
                if (name.Contains("SmallLocker") && !m_spriteRenderer.enabled)
                {

                    if (!Inventory.instance.IsUsingItem("Item_dryIce"))
                    {
                        AudioManager.instance.Play_Stage_SoundIndex(2);
                    }
                    return Inventory.instance.IsUsingItem("Item_dryIce");
                }
                else if (name.Contains("SmallLocker") && m_spriteRenderer.enabled)
                {
                    if(Inventory.instance.IsUsingItem("Item_handAxe"))
                    {
                        AudioManager.instance.Play_Stage_SoundIndex(3);
                    }
                    return Inventory.instance.IsUsingItem("Item_handAxe");
                }
            }
            break;

        case "Stage_12":
            {
                // In Stage_12 these hammer rules hold only while the sprite is hidden. Once it is
                // shown, such names fall through to later checks and usually to the final true, so
                // no item is needed.
                if (name.Contains("Head") && !m_spriteRenderer.enabled)
                {
                    return Inventory.instance.IsUsingItem("Item_hammer");
                }
                else if (name.Contains("pot") && !m_spriteRenderer.enabled)
                {
                    return Inventory.instance.IsUsingItem("Item_hammer");
                }
                else if (name.Contains("mirror") && !m_spriteRenderer.enabled)
                {
                    return Inventory.instance.IsUsingItem("Item_hammer");
                }
                else if (name.Equals("water"))
                {
                    return Inventory.instance.IsUsingItem("Item_sprayer");
                }
            }
            break;
        }

        // Reached for any scene without a case and for any name that matched no rule above.
        return true;
    }

    /// <summary>
    /// Runs one find attempt, and the order of steps matters. IsCanFind is evaluated while the
    /// selected item is still held. The sprite toggle runs before the stage switch, so the switch
    /// sees the new sprite state. The item is released last, after inventory swaps and base.Find.
    /// If IsExist is false, the call does nothing at all, not even a message.
    /// </summary>
    protected override void Find()
    {
        if (IsExist())
        {
            // 주변에 설정되어 있는 조건들이 다 맞는지 확인하고 들여보낸다
            if (IsCanFind())
            {
                // EnableSprite receives the inverse of the current state, so each successful find
                // that is allowed to toggle flips visibility: a hidden sprite becomes shown and a
                // shown one becomes hidden.
                if (IsCanEnableSprite())
                {
                    EnableSprite(!m_spriteRenderer.enabled);
                }

                // 스테이지 별 유니크한 오브젝트 날리기.
                switch (LoadingSceneManager.GetCurrentSceneName())
                {
                case "Stage_01":
                    {
                        // Both levers call Open, by Unity's SendMessage, on the components of
                        // affectedObjs[0]. Only Lever also plays sounds 1 and 3, in that order.
                        if (name.Equals("Lever") || name.Equals("ElectricLever_3"))
                        {
                            if (name.Equals("Lever"))
                            {
                                AudioManager.instance.Play_Stage_SoundIndex(1);
                                AudioManager.instance.Play_Stage_SoundIndex(3);
                            }

                            affectedObjs[0].SendMessage("Open");
                        }
                        else if (name.Equals("PictureFrame"))
                        {
							// PictureFrame has already passed the knife rule in IsCanFind, and
							// here it grants the memo item.
							Inventory.instance.AddItem("Item_pictureFrameMemo", true, true);
                        }
                        else if (name.Equals("eye"))
                        {
                            // eye only plays sound 9. The check after this switch skips base.Find
                            // for any Stage_01 name that contains eye.
                            AudioManager.instance.Play_Stage_SoundIndex(9);
                        }
                    }
                    break;

                case "Stage_02":
                    {
                        // Stage_02 reactions are sounds only. PlasterCast and WoodBox reach this
                        // point only with the hammer, while the two Box objects need no item.
                        if (name.Equals("PlasterCast"))
                        {
                            AudioManager.instance.Play_Stage_SoundIndex(0);
                        }
                        else if (name.Equals("Box_2_1") || name.Equals("Box_2_2"))
                        {
                            AudioManager.instance.Play_Stage_SoundIndex(3);
                        }
                        else if (name.Equals("WoodBox"))
                        {
                            AudioManager.instance.Play_Stage_SoundIndex(8);
                        }
                    }
                    break;

                case "Stage_03":
                    {
                        // Opens the second entry. IsCanFind has already required the first entry
                        // to be active.
                        if (name.Equals("KeyWhole"))
                        {
                            affectedObjs[1].SendMessage("Open");
                        }
                        else if (name.Equals("Drawer"))
                        {
                            AudioManager.instance.Play_Stage_SoundIndex(1);
                        }
                        else if (name.Equals("TrashEnvelope"))
                        {
                            AudioManager.instance.Play_Stage_SoundIndex(4);
                        }
                    }
                    break;

                case "Stage_04":
                    {
                        if (name.Equals("Switch"))
                        {
                            // Activates every entry of affectedObjs; an empty array activates
                            // nothing.
                            for (int i = 0; i < affectedObjs.Length; ++i)
                            {
                                affectedObjs[i].gameObject.SetActive(true);
                            }
                        }
                        else if (name.Equals("Lever"))
                        {
                            // Plays sound 5 and activates only the first entry, unlike Switch,
                            // which activates them all.
                            AudioManager.instance.Play_Stage_SoundIndex(5);
                            affectedObjs[0].gameObject.SetActive(true);
                        }
                        else if (name.Equals("WoodBox"))
                        {
                            AudioManager.instance.Play_Stage_SoundIndex(1);
                        }
                        else if (name.Equals("MedicineCart"))
                        {
                            AudioManager.instance.Play_Stage_SoundIndex(8);
                        }
                        else if (name.Equals("Chest"))
                        {
                            AudioManager.instance.Play_Stage_SoundIndex(9);
                        }
                    }
                    break;

                case "Stage_05":
                    {
                        if (name.Equals("IronBall"))
                        {
                            // Plays two sounds back to back, then activates the first entry.
                            AudioManager.instance.Play_Stage_SoundIndex(2);
                            AudioManager.instance.Play_Stage_SoundIndex(3);
                            affectedObjs[0].gameObject.SetActive(true);
                        }
                        else if (name.Equals("IronMadenBody"))
                        {
                            // Plays sound 6 and sets the Dead state after the key check has
                            // passed. The rest of Find still runs: base.Find, the success message
                            // and the item release.
                            AudioManager.instance.Play_Stage_SoundIndex(6);
                            GameController.instance.ChangeGameState(GameState.Dead);
                        }
                        else if (name.Equals("Book"))
                        {
                            AudioManager.instance.Play_Stage_SoundIndex(10);
                        }
                    }
                    break;

                case "Stage_06":
                    {
                        // This name has no rule in IsCanFind, so it passes with any item or none
                        // and always leads to the Dead state.
                        if (name.Equals("Door_to_room2_dead"))
                        {
                            GameController.instance.ChangeGameState(GameState.Dead);
                        }
                        else if (name.Equals("Beaf"))
                        {
                            // Beaf, ScareCraw and Knight each grant an item after their tool check
                            // passed. The tool is not removed here; it is only released as the
                            // selected item at the end of Find.
                            Inventory.instance.AddItem("Item_beafOil", true, true);
                        }
                        else if (name.Equals("ScareCraw"))
                        {
                            Inventory.instance.AddItem("Item_straw", true, true);
                        }
                        else if (name.Equals("Knight"))
                        {
                            Inventory.instance.AddItem("Item_handAxe", true, true);
                        }
                        else if (name.Equals("TrashEnvelope"))
                        {
                            AudioManager.instance.Play_Stage_SoundIndex(1);
                        }
                        else if (name.Equals("Sofa"))
                        {
                            AudioManager.instance.Play_Stage_SoundIndex(3);
                        }
                        else if (name.Equals("PurpleBox"))
                        {
                            AudioManager.instance.Play_Stage_SoundIndex(6);
                        }
                        else if (name.Equals("Chest"))
                        {
                            AudioManager.instance.Play_Stage_SoundIndex(7);
                        }
                        else if (name.Equals("SkullHead"))
                        {
                            AudioManager.instance.Play_Stage_SoundIndex(18);
                        }
                    }
                    break;

                case "Stage_07":
                    {
                        if (name.Equals("H2SO4_Top_ani"))
                        {
                            // Swaps the tongs beaker for the acid item.
                            Inventory.instance.RemoveItem("Item_tongsBeaker");
                            Inventory.instance.AddItem("Item_H2SO4", true, true);
                        }
                        else if (name.Equals("Cabinet_01"))
                        {
                            // Each cabinet consumes the colored key that IsCanFind required for
                            // it, one key per cabinet, and plays the shared sound 7.
                            AudioManager.instance.Play_Stage_SoundIndex(7);
                            Inventory.instance.RemoveItem("Item_redKey");
                        }
                        else if (name.Equals("Cabinet_02"))
                        {
                            AudioManager.instance.Play_Stage_SoundIndex(7);
                            Inventory.instance.RemoveItem("Item_yellowKey");
                        }
                        else if (name.Equals("Cabinet_03"))
                        {
                            AudioManager.instance.Play_Stage_SoundIndex(7);
                            Inventory.instance.RemoveItem("Item_blueKey");
                        }
                        else if (name.Equals("Refrigerator"))
                        {
                            AudioManager.instance.Play_Stage_SoundIndex(1);
                        }
                        else if (name.Equals("Drawer"))
                        {
                            AudioManager.instance.Play_Stage_SoundIndex(3);
                        }
                        else if (name.Equals("Drawer2"))
                        {
                            AudioManager.instance.Play_Stage_SoundIndex(6);
                        }
                    }
                    break;

                case "Stage_08":
                    {
                        if (name.Equals("AccBox"))
                        {
                            // Consumes the key that IsCanFind checked for AccBox.
                            Inventory.instance.RemoveItem("Item_key");
                        }
                        else if (name.Equals("Water"))
                        {
                            // Swaps the spoid for its filled form, in the same way as the Stage_10
                            // spray and the Stage_12 sprayer.
                            Inventory.instance.RemoveItem("Item_spoid");
                            Inventory.instance.AddItem("Item_waterSpoid", true, true);
                        }
                        else if (name.Equals("StatueHand"))
                        {
                            AudioManager.instance.Play_Stage_SoundIndex(9);
                            Inventory.instance.RemoveItem("Item_greenKey");
                        }
                        else if (name.Equals("Nail"))
                        {
                            // The reveal happens only once affectedObjs[0] no longer exists: it
                            // hides the sprite of [1] and activates [2]. If [0] still exists,
                            // finding the nail does nothing further here.
                            if (!affectedObjs[0].IsExist())
                            {
                                affectedObjs[1].EnableSprite(false);
                                affectedObjs[2].gameObject.SetActive(true);
                            }
                        }
                        else if (name.Equals("RabbitPillar"))
                        {
                            Inventory.instance.AddItem("Item_rabbitPillar", true, true);
                        }
                        else if (name.Equals("SkullEye"))
                        {
                            // Sound 10 and the jewel removal happen every time. Sound 11 and the
                            // activation of [1] follow only once [0] no longer exists.
                            AudioManager.instance.Play_Stage_SoundIndex(10);
                            Inventory.instance.RemoveItem("Item_rhombusJewel");
                            if (!affectedObjs[0].IsExist())
                            {
                                AudioManager.instance.Play_Stage_SoundIndex(11);
                                affectedObjs[1].gameObject.SetActive(true);
                            }
                        }
                        else if (name.Equals("PlasterCast"))
                        {
                            AudioManager.instance.Play_Stage_SoundIndex(2);
                        }
                        else if (name.Equals("WoodBox"))
                        {
                            AudioManager.instance.Play_Stage_SoundIndex(3);
                        }
                        else if (name.Equals("PurpleBox") || name.Equals("AccBox"))
                        {
                            AudioManager.instance.Play_Stage_SoundIndex(5);
                        }
                        else if (name.Equals("TapeBox"))
                        {
                            AudioManager.instance.Play_Stage_SoundIndex(7);
                        }
                        else if (name.Equals("BreakMirror"))
                        {
                            AudioManager.instance.Play_Stage_SoundIndex(12);
                        }
                    }
                    break;

                case "Stage_09":
                    {
                        if (name.Equals("Sofa"))
                        {
                            AudioManager.instance.Play_Stage_SoundIndex(8);
                        }
                    }
                    break;

                case "Stage_10":
                    {
                        if (name.Equals("ElectricLine"))
                        {
                            // Activates the first entry with no item required, since ElectricLine
                            // has no rule in IsCanFind.
                            affectedObjs[0].gameObject.SetActive(true);
                        }
                        else if (name.Contains("CircusBox"))
                        {
                            // Contains is used here, while IsCanFind compares CircusBox exactly.
                            Inventory.instance.RemoveItem("Item_bluekey");
                        }
                        else if (name.Equals("Statue"))
                        {
                            Inventory.instance.RemoveItem("Item_greenKey");
                        }
                        else if (name.Equals("Switch"))
                        {
                            // Same gating as the Stage_08 Nail: [1] is activated only once [0] no
                            // longer exists.
                            if (!affectedObjs[0].IsExist())
                            {
                                affectedObjs[1].gameObject.SetActive(true);
                            }
                        }
                        else if (name.Equals("Water"))
                        {
                            // Swaps the empty spray for the water-filled spray.
                            Inventory.instance.RemoveItem("Item_spray");
                            Inventory.instance.AddItem("Item_waterSpray", true, true);
                        }
                        else if (name.Equals("Floor"))
                        {
                            Inventory.instance.RemoveItem("Item_wire");

                            // The wire is always consumed. [0] is swapped for [1] only while [0]
                            // is itself active; activeSelf ignores parents.
                            if (affectedObjs[0].gameObject.activeSelf)
                            {
                                affectedObjs[0].gameObject.SetActive(false);
                                affectedObjs[1].gameObject.SetActive(true);
                            }
                        }
                        else if (name.Equals("Ladder"))
                        {
                            // The stick is consumed and [1] is always activated. [2] is then
                            // swapped for [3] only if [2] is active, so Ladder needs at least four
                            // entries.
                            Inventory.instance.RemoveItem("Item_stick");
                            affectedObjs[1].gameObject.SetActive(true);

                            if (affectedObjs[2].gameObject.activeSelf)
                            {
                                affectedObjs[2].gameObject.SetActive(false);
                                affectedObjs[3].gameObject.SetActive(true);
                            }
                        }
                        else if (name.Equals("OakTop") || name.Equals("OakBottom"))
                        {
                            AudioManager.instance.Play_Stage_SoundIndex(1);
                        }
                        else if (name.Equals("ChestRight"))
                        {
                            AudioManager.instance.Play_Stage_SoundIndex(6);
                        }
                        else if (name.Equals("AccBox"))
                        {
                            AudioManager.instance.Play_Stage_SoundIndex(7);
                        }
                    }
                    break;

                case "Stage_11":
                    {
                        // This runs after the toggle. Worked case, assuming the toggle ran: the
                        // locker starts hidden, IsCanFind needs dry ice, and the toggle shows the
                        // sprite, so this branch consumes the dry ice. On the next attempt the
                        // locker is shown, IsCanFind needs the axe, and the toggle hides the
                        // sprite, so the branch below consumes the axe and activates [0].
                        if (name.Contains("SmallLocker") && m_spriteRenderer.enabled)
                        {
                            Inventory.instance.RemoveItem("Item_dryIce");
                        }
                        else if (name.Contains("SmallLocker") && !m_spriteRenderer.enabled)
                        {
                            Inventory.instance.RemoveItem("Item_handAxe");
                            affectedObjs[0].gameObject.SetActive(true);
                        }
                        else if (name.Equals("tapeBox"))
                        {
                            AudioManager.instance.Play_Stage_SoundIndex(1);
                        }
                        else if (name.Equals("bible"))
                        {
                            AudioManager.instance.Play_Stage_SoundIndex(9);
                        }
                    }
                    break;

                case "Stage_12":
                    {
                        // Contains catches the lever while its sprite is shown after the toggle
                        // and activates [0] and [1]. The exact-name branch with sound 14 below is
                        // reached only when the sprite is hidden after the toggle.
                        if (name.Contains("trashboxLever") && m_spriteRenderer.enabled)
                        {
                            affectedObjs[0].gameObject.SetActive(true);
                            affectedObjs[1].gameObject.SetActive(true);
                        }
                        else if (name.Equals("Refrigerator"))
                        {
                            AudioManager.instance.Play_Stage_SoundIndex(3);
                        }
                        else if (name.Equals("pot"))
                        {
                            AudioManager.instance.Play_Stage_SoundIndex(10);
                        }
                        else if (name.Equals("trashboxLever"))
                        {
                            AudioManager.instance.Play_Stage_SoundIndex(14);
                        }
                        else if (name.Equals("mirror"))
                        {
                            AudioManager.instance.Play_Stage_SoundIndex(18);
                        }
                        else if (name.Equals("obj_water"))
                        {
                            AudioManager.instance.Play_Stage_SoundIndex(19);
                        }
                        else if (name.Equals("water"))
                        {
                            Inventory.instance.RemoveItem("Item_sprayer");
                            // Unlike the other AddItem calls here, this one passes false as its
                            // second argument.
                            Inventory.instance.AddItem("Item_sprayer2", false, true);
                        }
                    }
                    break;

                }

                // Chooses whether to pass on to base.Find. Stage_01 skips it for names containing
                // eye. Stage_11 calls it only for tapeBox and for a SmallLocker whose sprite is
                // hidden after the toggle, which is its hand-axe step. Every other scene always
                // calls it.
                if (LoadingSceneManager.GetCurrentSceneName().Equals("Stage_01"))
                {
                    if (!name.Contains("eye"))
                    {
                        base.Find();
                    }
                }
                else if (LoadingSceneManager.GetCurrentSceneName().Equals("Stage_11"))
                {
                    if (name.Contains("SmallLocker") && !m_spriteRenderer.enabled)
                    {
                        base.Find();
                    }
                    else if (name.Equals("tapeBox"))
                    {
                        base.Find();
                    }
                }
                else
                {
                    base.Find();
                }


                // 액션에 성공했을 경우 보여질 메시지를 처리한다.
                if (ObjDataBase.instance.IsExistMessage(name, true))
                {
                    UIManager.instance.ShowSystemMessage(ObjDataBase.instance.GetMessage(name));
                }

                // 액션에 성공하면서 사라진다
                if (Inventory.instance.IsExistUsingItem())
                {
                    Inventory.instance.ReleaseUsingItem();
                }
            }
            else
            {
                // 오브젝트를 찾는 조건에 실패했다.
                switch (LoadingSceneManager.GetCurrentSceneName())
                {
                case "Stage_03":
                    {
                        if (name.Equals("ElectricLine_left") || name.Equals("ElectricLine_right"))
                        {
                            GameController.instance.ChangeGameState(GameState.Dead);
                        }
                    }
                    break;
                }

                // 실패 시 띄우는 메시지가 있다면 띄워준다.
                if (ObjDataBase.instance.IsExistMessage(name, false))
                {
                    UIManager.instance.ShowSystemMessage(ObjDataBase.instance.GetMessage(name));
                }
            }
        }
    }
    #endregion
}
