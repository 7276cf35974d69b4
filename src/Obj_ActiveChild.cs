/*
 * Decides whether a click on a scene object succeeds, and carries out what follows, with each rule
 * picked by the current scene name and then this object's name. IsCanFind settles success, mostly
 * by asking the inventory whether a given item is in use. Some of its branches already play
 * sounds, count clicks or end the game. Find calls it only while the object still exists. On
 * success Find toggles the sprite, sets the first child's active state, runs the per-scene sounds,
 * item removals and linked-object changes, and then hands off to the base Find. Afterwards it
 * shows the system message for the outcome and releases any item in use.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Relies on the inherited affectedObjs list, indexed per object name, so each object must be wired
/// with at least as many entries as its branches read; IronRing, for example, reads indices 0 and
/// 1.
/// </summary>
public class Obj_ActiveChild : Obj_ExistHidedItem
{
    // activeChild는 active format과 같아야 한다
    [Header("Active Child")]
    [SerializeField]
    private bool b_activeChild = false;

    /// <summary>
    /// 아이템을 필요로 하는 친구를 들고 있는 부모 Obj이 가지고 있어야 하는 Count
    /// </summary>
	int m_tissueCount;


    /* 실험용 */
    private static Dictionary<string, int> qj;
    private static Dictionary<string, int> qk;
	
	#region Virtual Function - override

	// 특정 Obj가 사용하는 아이템이 있을경우 조건을 추가해준다.
    protected override bool IsCanFind()
    {
        // The scene name picks the case, and within a case the object name picks the rule. Any
        // scene or name that is not matched falls out to the final return true, so unlisted
        // objects can always be found.
        switch (LoadingSceneManager.GetCurrentSceneName())
        {
            case "Stage_01":
                // Returns the inventory check directly, so a click succeeds only while that item
                // is the one in use.
                if (this.name.Equals("ElectricLever_1")) return Inventory.instance.IsUsingItem("Item_lever");
                else if (this.name.Equals("ElectricLever_2")) return !affectedObjs[0].IsExist();
                else if (this.name.Equals("Machine_door")) return Inventory.instance.IsUsingItem("Item_claw");
                else if (this.name.Equals("Door_to_fail"))
                {
                    // The sound is chosen before the result: one index when the claw is not in
                    // use, another when it is. With the claw the click succeeds, and Find then
                    // switches the game to Dead.
                    if (!Inventory.instance.IsUsingItem("Item_claw")) AudioManager.instance.Play_Stage_SoundIndex(7);
                    else AudioManager.instance.Play_Stage_SoundIndex(8);
                    return Inventory.instance.IsUsingItem("Item_claw");
                }
                else if (this.name.Equals("Wheel")) return Inventory.instance.IsUsingItem("Item_wheel");
                break;
            case "Stage_02":
                if (this.name.Equals("Lamp_on")) return Inventory.instance.IsUsingItem("Item_hammer");
                break;
            case "Stage_03":
                // The left and right variants share one rule, so both halves need the same item.
                if (this.name.Equals("ElectricLineWhole_left") || this.name.Equals("ElectricLineWhole_right")) return Inventory.instance.IsUsingItem("Item_claw");
                else if (this.name.Equals("ElectricLine_left") || this.name.Equals("ElectricLine_right"))
                {
                    // Without the tape the sound plays here and false is returned, and Find's
                    // failure branch then sets the game to Dead for these two names.
                    if (!Inventory.instance.IsUsingItem("Item_insulatingtape")) AudioManager.instance.Play_Stage_SoundIndex(7);
                    return Inventory.instance.IsUsingItem("Item_insulatingtape");
                }
                else if (this.name.Equals("Gum_bottom")) return Inventory.instance.IsUsingItem("Item_icecup");
                break;
            case "Stage_04":
                if (this.name.Equals("HospitalLight")) return Inventory.instance.IsUsingItem("Item_hammer");
                else if (this.name.Equals("Lever_inTrash")) return Inventory.instance.IsUsingItem("Item_pincette");
                break;
            case "Stage_05":
                if (this.name.Equals("Mirror")) return Inventory.instance.IsUsingItem("Item_hammer");
                break;
            case "Stage_06":
                // IronRing, just below, also needs its first linked object to be active in the
                // hierarchy; Find later hides that object and shows the second.
                if (this.name.Equals("RedCarpet")) return Inventory.instance.IsUsingItem("Item_knife");
                else if (this.name.Equals("IronRing")) return Inventory.instance.IsUsingItem("Item_cloth03") && affectedObjs[0].gameObject.activeInHierarchy;
                else if (this.name.Contains("WoodDoor"))
                {
                    // Uses Contains rather than Equals, so every object whose name includes
                    // WoodDoor shares this rule and its failure sound.
                    if (!Inventory.instance.IsUsingItem("Item_handAxe")) AudioManager.instance.Play_Stage_SoundIndex(19);
                    return Inventory.instance.IsUsingItem("Item_handAxe");
                }
                else if (this.name.Equals("IronDoor_close")) return Inventory.instance.IsUsingItem("Item_key");
                else if (this.name.Equals("Lock")) return Inventory.instance.IsUsingItem("Item_dynamite");
                else if (this.name.Equals("Dynamite")) return Inventory.instance.IsUsingItem("Item_lighter");
                else if (this.name.Equals("ThinnerFrame")) return Inventory.instance.IsUsingItem("Item_thinnerBottle");
                else if (this.name.Equals("SkullEye")) return Inventory.instance.IsUsingItem("Item_rhombusJewel");
                break;
            case "Stage_07":
                if (this.name.Equals("IronBall")) return Inventory.instance.IsUsingItem("Item_H2SO4");
                else if (this.name.Equals("Smoke")) return Inventory.instance.IsUsingItem("Item_bat");
                else if (this.name.Equals("ElectricLine")) return Inventory.instance.IsUsingItem("Item_insulatingtape");
                else if (this.name.Equals("BreakWall")) return Inventory.instance.IsUsingItem("Item_hammer");
                else if (this.name.Equals("H2SO4_bottom_whole")) return Inventory.instance.IsUsingItem("Item_chocolate");
                else if (this.name.Equals("Handle")) return !affectedObjs[0].IsExist();
                break;
            case "Stage_08":
                if (this.name.Equals("Pollen")) return Inventory.instance.IsUsingItem("Item_waterCup");
                else if (this.name.Equals("WoodDoor"))
                {
                    // Both failure cases play the same sound: a hidden sprite, or a shown sprite
                    // without the small key in use. Success needs the sprite shown and the key in
                    // use together.
                    if (!m_spriteRenderer.enabled) AudioManager.instance.Play_Stage_SoundIndex(14);
                    else if (m_spriteRenderer.enabled && !Inventory.instance.IsUsingItem("Item_smallKey")) AudioManager.instance.Play_Stage_SoundIndex(14);

                    return m_spriteRenderer.enabled && Inventory.instance.IsUsingItem("Item_smallKey");
                }
                else if (this.name.Equals("Candle")) return Inventory.instance.IsUsingItem("Item_lighter");
                else if (this.name.Equals("CandleFire")) return Inventory.instance.IsUsingItem("Item_rabbitHead");
                break;
            case "Stage_09":
                if (this.name.Equals("TapeBox")) return Inventory.instance.IsUsingItem("Item_knife");
                else if (this.name.Equals("Computer")) return Inventory.instance.IsUsingItem("Item_disk");
                else if (this.name.Equals("Scratch")) return Inventory.instance.IsUsingItem("Item_coin");
                break;
            case "Stage_10":
                if (this.name.Equals("TvOff")) return Inventory.instance.IsUsingItem("Item_tape");
                else if (this.name.Equals("WallPaper")) return Inventory.instance.IsUsingItem("Item_obsidian");
                else if (this.name.Equals("Handle")) return Inventory.instance.IsUsingItem("Item_neodymiumMagnet");
                else if (this.name.Contains("Moss")) return Inventory.instance.IsUsingItem("Item_hook");
                else if (this.name.Equals("RedLine"))
                {
                    // condition return if(false) -> true로 바뀌는 조건만 -> false로 바뀌는 조건은 처리할 수 없다 (if문이 버팀)
                    if (!Inventory.instance.IsUsingItem("Item_insulatingtape"))    // 만약 절연테이프를 가지고 있지 않다면
                    {
                        // 1. 사운드부터 먼저 출력하고
                        AudioManager.instance.Play_Stage_SoundIndex(10);

                        // 2. Dead 상태로 갱신
                        GameController.instance.ChangeGameState(GameState.Dead);
                    }
                    // The Dead state is already set above when the tape is missing, yet false is
                    // still returned, so Find takes its failure branch and shows the failure
                    // message.
                    return Inventory.instance.IsUsingItem("Item_insulatingtape");
                }
                else if (this.name.Equals("ElectricBoxSwitch"))
                {
                    // Passes only when the first linked object is active and the second is
                    // inactive by their own activeSelf flags. The success sound plays here rather
                    // than in Find, and Find also skips base.Find for this name.
                    if (affectedObjs[0].gameObject.activeSelf && !affectedObjs[1].gameObject.activeSelf)
                    {
                        AudioManager.instance.Play_Stage_SoundIndex(14);
                        return true;
                    }
                    return false;
                }
                else if (this.name.Equals("Mirror")) return Inventory.instance.IsUsingItem("Item_hammer");
                else if (this.name.Equals("LampSwitch"))
                {
                    // localEulerAngles.z is reported in 0 to 360, so the middle window of -5 to 5
                    // degrees is 355 to 360 or 0 to 5. The third window, 325 to 335, corresponds to
                    // about -30 degrees.
                    if (affectedObjs[0].transform.localEulerAngles.z > 25f && affectedObjs[0].transform.localEulerAngles.z < 35f
                        && (affectedObjs[1].transform.localEulerAngles.z > 355f || affectedObjs[1].transform.localEulerAngles.z < 5f)
                        && affectedObjs[2].transform.localEulerAngles.z > 325f && affectedObjs[2].transform.localEulerAngles.z < 335f)
                    {
                        // For example, angles of 30, 2 and 330 degrees pass all three windows and
                        // play this sound. Angles of 30, 10 and 330 fail on the second window and
                        // return false with no sound.
                        AudioManager.instance.Play_Stage_SoundIndex(12);
                        return true;
                    }
                    return false;
                }
                else if (this.name.Equals("SinkWater")) AudioManager.instance.Play_Stage_SoundIndex(11);
                // SinkWater, just above, plays its sound and reaches this break, so it always
                // succeeds through the final return.
                break;
            case "Stage_12":
                if (this.name.Equals("Mummy")) return Inventory.instance.IsUsingItem("Item_knife");
                else if (this.name.Equals("Floor_1")) return Inventory.instance.IsUsingItem("Item_hammer");
                else if (this.name.Equals("Floor_2")) return Inventory.instance.IsUsingItem("Item_shovel");
                else if (this.name.Equals("water_1")) return Inventory.instance.IsUsingItem("Item_sprayer2");
                else if (this.name.Equals("water_2")) return Inventory.instance.IsUsingItem("Item_sprayer2");
                else if (this.name.Equals("water_3")) return Inventory.instance.IsUsingItem("Item_sprayer2");
                else if (this.name.Equals("water_4")) return Inventory.instance.IsUsingItem("Item_sprayer2");
                else if (this.name.Equals("ciment")) return Inventory.instance.IsUsingItem("Item_knife");
                else if (this.name.Equals("woodBox")) return Inventory.instance.IsUsingItem("Item_hammer");
                else if (this.name.Equals("tissue"))
                {
                    // The counter lives on this instance and rises on every click, with or without
                    // an item in use. Clicks one through six return false, and the seventh and
                    // every later click return true.
                    ++m_tissueCount;
                    AudioManager.instance.Play_Stage_SoundIndex(15);

                    // 0919 : Do not remove tissues
                    if (m_tissueCount < 7) return false;
                    return true;
                }
                else if (this.name.Equals("obj_water")) AudioManager.instance.Play_Stage_SoundIndex(19);
                // obj_water, just above, likewise plays its sound and succeeds through the final
                // return.
                break;
            case "Stage_13":
                if (this.name.Equals("Poster_Wall")) return Inventory.instance.IsUsingItem("Item_hammer");
                else if (this.name.Equals("FloorWhole")) return Inventory.instance.IsUsingItem("Item_hammer");
                else if (this.name.Equals("FloorWhole_1")) return Inventory.instance.IsUsingItem("Item_hammer");
                else if (this.name.Equals("trashEnvelope")) return Inventory.instance.IsUsingItem("Item_leatherKnife");
                else if (this.name.Equals("bookcase")) return Inventory.instance.IsUsingItem("Item_copperNailBattery");
                else if (this.name.Equals("PortalMachine")) return Inventory.instance.IsUsingItem("Item_gCard");
                else if (this.name.Equals("CabinetLock")) return Inventory.instance.IsUsingItem("Item_lighter");
                break;
            default:
                break;
        }
        // Covers every scene or name with no rule, and the sound-only branches that break.
        return true;
    }

    // Active Child Obj의 Find Template
    protected override void Find()
    {
        // An object that no longer exists ignores the click, so the scene rules and messages below
        // run only on live objects.
        if (IsExist())
        {
            // IsCanFind is called once per click. It has side effects such as sounds, the tissue
            // counter and the Dead state, so calling it again would repeat them.
            if (IsCanFind())
            {
                // Sprite 활성화
                if (IsCanEnableSprite()) EnableSprite(!m_spriteRenderer.enabled);
                // Needs at least one child transform. The child is set to the b_activeChild flag
                // on every success, not toggled.
                this.transform.GetChild(0).gameObject.SetActive(b_activeChild);

                #region Sound
                // Scene effects run after the sprite and child change and before base.Find, keyed
                // by the same scene and name pairs as IsCanFind.
                switch(LoadingSceneManager.GetCurrentSceneName())
                {
                    case "Stage_01":
                        if (this.name.Equals("ElectricLever_1"))
                        {
                            AudioManager.instance.Play_Stage_SoundIndex(10);
                            // The lever is removed from the inventory only after IsCanFind has
                            // confirmed it was in use.
                            Inventory.instance.RemoveItem("Item_lever");
                        }
                        else if (this.name.Equals("ElectricLever_2"))
                        {
                            // Shows the second linked object's sprite and activates the third
                            // linked object, so this lever needs at least three entries in
                            // affectedObjs.
                            affectedObjs[1].EnableSprite(true);
                            affectedObjs[2].gameObject.SetActive(true);
                        }
                        else if (this.name.Equals("Wheel"))
                        {
                            AudioManager.instance.Play_Stage_SoundIndex(10);
                            AudioManager.instance.Play_Stage_SoundIndex(11);
                            Inventory.instance.RemoveItem("Item_wheel");
                        }
                        else if (this.name.Equals("Door_to_fail")) GameController.instance.ChangeGameState(GameState.Dead);
                        break;
                    case "Stage_02":
                        if (this.name.Equals("Lamp_on")) AudioManager.instance.Play_Stage_SoundIndex(4);
                        else if (this.name.Equals("Cabinet"))
                        {
                            // The sound follows the sprite state after the toggle above, so
                            // opening and closing use different indices.
                            if (m_spriteRenderer.enabled) AudioManager.instance.Play_Stage_SoundIndex(5);
                            else AudioManager.instance.Play_Stage_SoundIndex(6);
                        }
                        break;
                    case "Stage_03":
                        if (this.name.Equals("ElectricLine_left") || this.name.Equals("ElectricLine_right"))
                        {
                            AudioManager.instance.Play_Stage_SoundIndex(0);

                            // The two extra objects appear only when the first linked object is
                            // active in the hierarchy; otherwise this success only plays the sound
                            // and changes the sprite.
                            if (affectedObjs[0].gameObject.activeInHierarchy)
                            {
                                affectedObjs[1].gameObject.SetActive(true);
                                affectedObjs[2].gameObject.SetActive(true);
                            }
                        }
                        break;
                    case "Stage_04":
                        // Adds the memo and removes nothing, so the pincette stays in the
                        // inventory.
                        if (this.name.Equals("Lever_inTrash")) Inventory.instance.AddItem("Item_memo", true, true);
                        else if (this.name.Equals("HospitalLight")) AudioManager.instance.Play_Stage_SoundIndex(11);
                        break;
                    case "Stage_05":
                        if (this.name.Equals("Mirror")) AudioManager.instance.Play_Stage_SoundIndex(1);
                        break;
                    case "Stage_06":
                        if (this.name.Equals("RedCarpet"))
                        {
                            AudioManager.instance.Play_Stage_SoundIndex(0);
                            Inventory.instance.AddItem("Item_cloth01", true, true);
                        }
                        else if (this.name.Equals("IronRing"))
                        {
                            // Removes the cloth, hides the first linked object and shows the
                            // second, replacing the object that IsCanFind required to be active.
                            Inventory.instance.RemoveItem("Item_cloth03");
                            affectedObjs[0].gameObject.SetActive(false);
                            affectedObjs[1].gameObject.SetActive(true);
                        }
                        else if (this.name.Equals("Lock")) Inventory.instance.RemoveItem("Item_dynamite");
                        else if (this.name.Equals("Dynamite"))
                        {
                            AudioManager.instance.Play_Stage_SoundIndex(13);
                            Inventory.instance.RemoveItem("Item_lighter");
                        }
                        else if (this.name.Equals("ThinnerFrame")) Inventory.instance.RemoveItem("Item_thinnerBottle");
                        else if (this.name.Equals("SkullEye"))
                        {
                            AudioManager.instance.Play_Stage_SoundIndex(17);
                            Inventory.instance.RemoveItem("Item_rhombusJewel");
                        }
                        else if (this.name.Equals("RightCarpet")) AudioManager.instance.Play_Stage_SoundIndex(4);
                        else if (this.name.Equals("IronDoor_close")) AudioManager.instance.Play_Stage_SoundIndex(20);
                        break;
                    case "Stage_07":
                        // Handle is tested twice in this chain. With a story pending, the earlier
                        // branch removes the story and no sound plays; otherwise the later Handle
                        // branch plays the sound.
                        if (this.name.Equals("IronBall")) Inventory.instance.RemoveItem("Item_H2SO4");
                        else if (this.name.Equals("Smoke"))
                        {
                            Inventory.instance.RemoveItem("Item_bat");
                            // Uses child index 1, so Smoke and Bat need a second child besides the
                            // one set from b_activeChild.
                            this.transform.GetChild(1).gameObject.SetActive(true);
                        }
                        else if (this.name.Equals("Bat")) this.transform.GetChild(1).gameObject.SetActive(true);
                        else if (this.name.Equals("ElectricLine"))
                        {
                            Inventory.instance.RemoveItem("Item_insulatingtape");

                            // The second child appears only while the first linked object still
                            // exists.
                            if (affectedObjs[0].IsExist()) this.transform.GetChild(1).gameObject.SetActive(true);
                        }
                        else if (this.name.Equals("H2SO4_bottom_whole"))
                        {
                            Inventory.instance.RemoveItem("Item_chocolate");
                            affectedObjs[0].gameObject.SetActive(true);
                        }
                        else if (this.name.Equals("Handle") && IsExistGenerateStory()) RemoveStory();
                        else if(this.name.Equals("ElectricFan")) AudioManager.instance.Play_Stage_SoundIndex(4);
                        else if (this.name.Equals("Handle")) AudioManager.instance.Play_Stage_SoundIndex(5);
                        break;
                    case "Stage_08":
                        if (this.name.Equals("Pollen")) Inventory.instance.RemoveItem("Item_waterCup");
                        else if (this.name.Equals("WoodDoor"))
                        {
                            AudioManager.instance.Play_Stage_SoundIndex(13);
                            Inventory.instance.RemoveItem("Item_smallKey");
                        }
                        else if (this.name.Equals("CandleFire")) Inventory.instance.RemoveItem("Item_rabbitHead");
                        break;
                    case "Stage_09":
                        if (this.name.Equals("TapeBox"))
                        {
                            AudioManager.instance.Play_Stage_SoundIndex(5);
                            Inventory.instance.RemoveItem("Item_knife");
                        }
                        else if(this.name.Equals("Computer"))
                        {
                            AudioManager.instance.Play_Stage_SoundIndex(6);
                            Inventory.instance.RemoveItem("Item_disk");
                        }
                        break;
                    case "Stage_10":
                        if (this.name.Equals("TvOff"))
                        {
                            AudioManager.instance.Play_Stage_SoundIndex(0);
                            Inventory.instance.RemoveItem("Item_tape");
                        }
                        else if (this.name.Equals("Handle")) Inventory.instance.RemoveItem("Item_neodymiumMagnet");
                        else if (this.name.Equals("RedLine"))
                        {
                            AudioManager.instance.Play_Stage_SoundIndex(9);
                            // Activates the second linked object only when the first no longer
                            // exists.
                            if (!affectedObjs[0].IsExist()) affectedObjs[1].gameObject.SetActive(true);
                        }
                        else if (this.name.Equals("WallPaper"))
                        {
                            // The story is generated only when one is pending; the sound plays
                            // either way.
                            if (IsExistGenerateStory()) GenerateStory();
                            AudioManager.instance.Play_Stage_SoundIndex(19);
                        }
                        else if (this.name.Equals("ElectricBox")) AudioManager.instance.Play_Stage_SoundIndex(13);
                        else if (this.name.Equals("Mirror")) AudioManager.instance.Play_Stage_SoundIndex(16);
                        break;
                    case "Stage_11":
                        if (this.name.Equals("Lever")) AudioManager.instance.Play_Stage_SoundIndex(5);
                        break;
                    case "Stage_12":
                        if (this.name.Equals("water_1"))
                        {
                            AudioManager.instance.Play_Stage_SoundIndex(11);
                            affectedObjs[0].gameObject.SetActive(true);
                            affectedObjs[1].gameObject.SetActive(true);
                        }
                        else if (this.name.Equals("Mummy")) AudioManager.instance.Play_Stage_SoundIndex(2);
                        else if (this.name.Equals("Body")) AudioManager.instance.Play_Stage_SoundIndex(6);
                        else if (this.name.Equals("water_2") || this.name.Equals("water_3") || this.name.Equals("water_4")) AudioManager.instance.Play_Stage_SoundIndex(11);
                        else if (this.name.Equals("PocketBox")) AudioManager.instance.Play_Stage_SoundIndex(12);
                        else if (this.name.Equals("woodBox")) AudioManager.instance.Play_Stage_SoundIndex(13);
                        else if (this.name.Equals("ciment")) AudioManager.instance.Play_Stage_SoundIndex(16);
                        break;
                    case "Stage_13":
                        if (this.name.Equals("PortalMachine"))
                        {
                            // Two sounds start back to back, then the linked objects are shown,
                            // and the card is removed last.
                            AudioManager.instance.Play_Stage_SoundIndex(14);
                            AudioManager.instance.Play_Stage_SoundIndex(15);
                            affectedObjs[0].gameObject.SetActive(true);
                            affectedObjs[1].gameObject.SetActive(true);

                            Inventory.instance.RemoveItem("Item_gCard");
                        }
                        else if (this.name.Equals("CabinetLock")) AudioManager.instance.Play_Stage_SoundIndex(0);
                        else if (this.name.Equals("SwitchBox")) AudioManager.instance.Play_Stage_SoundIndex(4);
                        else if (this.name.Equals("Poster_Wall")) AudioManager.instance.Play_Stage_SoundIndex(6);
                        else if (this.name.Equals("FloorWhole") || this.name.Equals("FloorWhole_1")) AudioManager.instance.Play_Stage_SoundIndex(7);
                        break;
                    default:
                        break;
                }
                #endregion

                // Together these two lines call base.Find in every case except ElectricBoxSwitch
                // in Stage_10. For example, Mirror in Stage_10 or any object in Stage_07 reaches
                // it, while ElectricBoxSwitch stops after its own sound.
                if (LoadingSceneManager.GetCurrentSceneName().Equals("Stage_10") && !this.name.Equals("ElectricBoxSwitch")) base.Find();
                else if (!LoadingSceneManager.GetCurrentSceneName().Equals("Stage_10")) base.Find();

                // 해당 오브젝트 클릭시 System Message Text 활성화
                if (ObjDataBase.instance.IsExistMessage(this.name, true))
                    UIManager.instance.ShowSystemMessage(ObjDataBase.instance.GetMessage(this.name));

                // Item을 클릭했고, 현재 그 Item을 사용하는 상태일때 -> 클릭한 Object가 Item을 사용하지 않는다면 항상 실행이 된다.
                if (Inventory.instance.IsExistUsingItem()) Inventory.instance.ReleaseUsingItem();
            }
            else
            {
                // Failure effects: a failed electric line in Stage_03 ends the game, and a failed
                // Handle in Stage_07 generates its story if one is pending.
                switch(LoadingSceneManager.GetCurrentSceneName())
                {
                    case "Stage_03":
                        if (this.name.Equals("ElectricLine_left") || this.name.Equals("ElectricLine_right")) GameController.instance.ChangeGameState(GameState.Dead);
                        break;
                    case "Stage_07":
                        if (this.name.Equals("Handle") && IsExistGenerateStory()) GenerateStory();
                        break;
                    default:
                        break;
                }
                // 해당 오브젝트 클릭시 System Message Text 활성화
                if (ObjDataBase.instance.IsExistMessage(this.name, false))
                    UIManager.instance.ShowSystemMessage(ObjDataBase.instance.GetMessage(this.name));
            }
        }
    }

	#endregion Virtual Function - override
}
