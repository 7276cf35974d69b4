/*
 * Decides whether a clicked door reacts and, if it does, what it does. IsCanFind checks the
 * current scene name and this object's name. A door passes if it is already open, if the player is
 * using the right key item, or if no rule matches it; locked-door sounds play as a side effect.
 * Find then branches on direction: Prev moves back at once, while Next and Clear need two
 * successful Finds, one to open the door and one to pass through. The open state is just whether
 * the sprite renderer is enabled. Any item in use is released after each successful Find.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Obj_Door : Obj
{
    enum Direction
    {
        Prev,
        Next,
        Clear
    }
	
    /// <summary>
    /// Selects the branch of Find. Prev and Next move rooms through GameController, and Clear ends
    /// the stage or shows the dead panel.
    /// </summary>
    [SerializeField] Direction direction;
	/// <summary>
	/// Number of rooms passed to MovePreviousRoom or MoveNextRoom. Find changes it at runtime for
	/// one Stage_08 door, so the inspector value only holds until then.
	/// </summary>
	[SerializeField] int moveRoomCount = 1;

	/// <summary>
	/// Set only when the Stage_12 clear door is opened with a key, and copied to
	/// UIManager._isDeadCheck. On the next pass it decides between the dead panel and a clear.
	/// </summary>
	bool m_isDead = false;

    //main
    protected override bool IsCanFind()
    {
        // Rules are keyed first by scene name, then by exact object name. A scene or door with no
        // matching case breaks out to the final return true, so it is always findable.
        switch (LoadingSceneManager.GetCurrentSceneName())
        {
            case "Stage_01":
                // These four Stage_01 doors never take a key: a closed one plays sound 0 and
                // refuses, and an open one passes silently.
                if (gameObject.name.Equals(E.SceneObject.Door.Door_to_room1.ToString()) ||
                    gameObject.name.Equals(E.SceneObject.Door.Door_to_room2.ToString()) ||
                    gameObject.name.Equals(E.SceneObject.Door.Door_to_room3.ToString()) ||
                    gameObject.name.Equals(E.SceneObject.Door.Door_to_clear_2.ToString()))
                {
                    if (!IsOpen())
                        AudioManager.instance.Play_Stage_SoundIndex(0);

                    return IsOpen();
                }

                // This door refuses in every state, so Find never acts on it in Stage_01.
                if (gameObject.name.Equals(E.SceneObject.Door.Door_to_clear_1.ToString()))
                {
                    AudioManager.instance.Play_Stage_SoundIndex(0);
                    return false;
                }
                break;
                
            case "Stage_02":
                if (gameObject.name.Equals(E.SceneObject.Door.Door_to_clear.ToString()))
                {
                    // With Item_key in use, a closed door plays the unlock sound and passes, so
                    // Find then opens it. Without the key it plays the other sound and refuses.
                    // The key is not removed here.
                    if (!IsOpen() && Inventory.instance.IsUsingItem(E.Item.Item_key.ToString()))
                        AudioManager.instance.Play_Stage_SoundIndex(2);
                    else if (!IsOpen())
                        AudioManager.instance.Play_Stage_SoundIndex(1);

                    // Returns true when the door is open or the key is in use. Example: closed
                    // with the key gives false || true = true.
                    return IsOpen() || Inventory.instance.IsUsingItem(E.Item.Item_key.ToString());
                }
                    
                break;
                
            case "Stage_03":
                if (gameObject.name.Equals(E.SceneObject.Door.Door_to_clear.ToString()))
                {
                    // Only the open state counts here, so something outside this class must enable
                    // the sprite first.
                    if (!IsOpen())
                        AudioManager.instance.Play_Stage_SoundIndex(11);

                    return IsOpen();
                }
                
                break;
            
            case "Stage_04":
                if (gameObject.name.Equals(E.SceneObject.Door.Door_to_room3.ToString()))
                {
                    // Same pattern as Stage_02, but with Item_yellowkey in place of Item_key.
                    if (!IsOpen() && Inventory.instance.IsUsingItem(E.Item.Item_yellowkey.ToString()))
                        AudioManager.instance.Play_Stage_SoundIndex(7);
                    else if (!IsOpen())
                        AudioManager.instance.Play_Stage_SoundIndex(6);

                    return IsOpen() || Inventory.instance.IsUsingItem(E.Item.Item_yellowkey.ToString());
                }
                
                if (gameObject.name.Equals(E.SceneObject.Door.Door_to_clear.ToString()))
                {
                    if (!IsOpen())
                        AudioManager.instance.Play_Stage_SoundIndex(13);

                    return IsOpen();
                }

                break;
            
            case "Stage_07":
                if (gameObject.name.Equals(E.SceneObject.Door.Door_to_clear.ToString()))
                {
                    if (!IsOpen())
                        AudioManager.instance.Play_Stage_SoundIndex(9);

                    return IsOpen();
                }

                break;
            
            case "Stage_08":
                if (gameObject.name.Equals(E.SceneObject.Door.Door_to_room2.ToString()))
                {
                    if (!IsOpen())
                        AudioManager.instance.Play_Stage_SoundIndex(14);

                    return IsOpen();
                }
                
                if (gameObject.name.Equals(E.SceneObject.Door.Door_to_room3.ToString()))
                {
                    // Unlike the other key doors, a closed door here refuses silently when no key
                    // is in use. Sound 14 plays only on the passing case, and Find consumes the
                    // key.
                    if (!IsOpen() && Inventory.instance.IsUsingItem(E.Item.Item_yellowKey.ToString()))
                    {
                        AudioManager.instance.Play_Stage_SoundIndex(14); 
                    }
                    
                    return IsOpen() || Inventory.instance.IsUsingItem(E.Item.Item_yellowKey.ToString());
                }
                
                break;
            
            case "Stage_09":
                if (gameObject.name.Equals(E.SceneObject.Door.Door_to_clear.ToString()))
                {
                    if (!IsOpen() && Inventory.instance.IsUsingItem(E.Item.Item_smallKey.ToString()))
                        AudioManager.instance.Play_Stage_SoundIndex(1);
                    else if(!IsOpen())
                        AudioManager.instance.Play_Stage_SoundIndex(0);

                    return IsOpen() || Inventory.instance.IsUsingItem(E.Item.Item_smallKey.ToString());
                }

                break;

            case "Stage_10":
                // These three Stage_10 doors pass only when open, with no sound either way.
                if (gameObject.name.Equals(E.SceneObject.Door.Door_to_clear.ToString()))
                    return IsOpen();

                if (gameObject.name.Equals(E.SceneObject.Door.Door_to_Die.ToString()))
                    return IsOpen();
                
                if (gameObject.name.Equals(E.SceneObject.Door.Door_to_Die2.ToString()))
                    return IsOpen();

                // Closed room doors play sound 17 and refuse, the same sound the always-locked
                // door below plays.
                if (gameObject.name.Equals(E.SceneObject.Door.Door_to_room2.ToString()) || 
                    gameObject.name.Equals(E.SceneObject.Door.Door_to_room3.ToString()) ||
                    gameObject.name.Equals(E.SceneObject.Door.Door_to_room4.ToString()))
                {
                    if (!IsOpen())
                        AudioManager.instance.Play_Stage_SoundIndex(17);

                    return IsOpen();
                }

                // Door_to_Lock refuses even when open.
                if (gameObject.name.Equals(E.SceneObject.Door.Door_to_Lock.ToString()))
                {
                    AudioManager.instance.Play_Stage_SoundIndex(17);
                    return false;
                }
                
                break;
            
            case "Stage_12":
                if (gameObject.name.Equals(E.SceneObject.Door.Door_to_clear.ToString()))
                {
                    // Any one of the four keys lets a closed clear door pass. Which key was used
                    // is decided later in Find and sets m_isDead.
                    if (!IsOpen() && 
                        (Inventory.instance.IsUsingItem(E.Item.Item_deadKey.ToString()) ||
                        Inventory.instance.IsUsingItem(E.Item.Item_heavenKey.ToString()) ||
                        Inventory.instance.IsUsingItem(E.Item.Item_failKey.ToString()) ||
                        Inventory.instance.IsUsingItem(E.Item.Item_oldKey.ToString())))
                        AudioManager.instance.Play_Stage_SoundIndex(1);
                    else if (!IsOpen())
                        AudioManager.instance.Play_Stage_SoundIndex(0);

                    return IsOpen() || Inventory.instance.IsUsingItem(E.Item.Item_deadKey.ToString()) ||
                           Inventory.instance.IsUsingItem(E.Item.Item_heavenKey.ToString()) ||
                           Inventory.instance.IsUsingItem(E.Item.Item_failKey.ToString()) ||
                           Inventory.instance.IsUsingItem(E.Item.Item_oldKey.ToString());
                }
                
                break;
        }
        
        // Reached by every door and scene without a specific rule.
        return true;
    }
    
    protected override void Find()
    {
        // When IsCanFind refuses, only the else branch at the end runs, and no item is released.
        if (IsCanFind())
        {
            switch (direction)
            {
                case Direction.Prev:
                    // Prev does not check IsOpen, so a backward door works without being opened
                    // first.
                    if(IsExistGenerateStory())
                    {
                        GameController.instance.MovePreviousRoom(moveRoomCount, GenerateStory);
                    }
                    else
                    GameController.instance.MovePreviousRoom(moveRoomCount);
                    break;
                
                case Direction.Next:
                    // Two clicks are needed on a closed Next door: the first opens it, the second
                    // moves. Example: with moveRoomCount 1, the second click calls
                    // MoveNextRoom(1).
                    if (IsOpen())
                    {
                        if(IsExistGenerateStory())
                        {
                            GameController.instance.MoveNextRoom(moveRoomCount, GenerateStory);
                        }
                        else
                        GameController.instance.MoveNextRoom(moveRoomCount);

                        // The count changes after the move, so the first pass through Stage_08
                        // Door_to_room2 moves one room and every later pass moves two.
                        switch (LoadingSceneManager.GetCurrentSceneName())
                        {
                            case "Stage_08":
                                if (gameObject.name.Equals(E.SceneObject.Door.Door_to_room2.ToString()))
                                    moveRoomCount = 2;
                                break;
                        }
                    }
                    else
                    {
                        // Open enables the sprite, so IsOpen is true on the next Find.
                        Open();
                        switch (LoadingSceneManager.GetCurrentSceneName())
                        {
                            case "Stage_08":
                                if (gameObject.name.Equals(E.SceneObject.Door.Door_to_room3.ToString()))
                                {
                                    AudioManager.instance.Play_Stage_SoundIndex(13);
                                    // The yellow key is consumed only when this door is opened,
                                    // not when it is passed later.
                                    Inventory.instance.RemoveItem(E.Item.Item_yellowKey.ToString());
                                }
                                break;
                        }
                    }
                    break;
                
                case Direction.Clear:
                    if (IsOpen())
                    {
                        // Passing an open Clear door in Stage_10 ends or kills depending on the
                        // object name. A name not listed there does nothing.
                        switch (LoadingSceneManager.GetCurrentSceneName())
                        {
                            case "Stage_10":
                                if (gameObject.name.Equals(E.SceneObject.Door.Door_to_clear.ToString()) || gameObject.name.Equals(E.SceneObject.Door.GlassDoor_to_clear.ToString()))
                                    GameController.instance.ChangeGameState(GameState.Clear);
                                else if(gameObject.name.Equals(E.SceneObject.Door.Door_to_Die.ToString()))
                                    UIManager.instance.ShowDeadPanel();
                                else if(gameObject.name.Equals(E.SceneObject.Door.Door_to_Die2.ToString()))
                                    UIManager.instance.ShowDeadPanel();
                                break;
                            
                            case "Stage_12":
                                // A Door component on an object named Obj_Money always shows the
                                // dead panel.
                                if (gameObject.name.Equals("Obj_Money"))
                                    UIManager.instance.ShowDeadPanel();
                                else if (gameObject.name.Equals("Door_to_clear"))
                                {
                                    // m_isDead was set when the door was opened with a key.
                                    // Example: opened with Item_oldKey, it is false, so the game
                                    // state becomes Clear.
                                    if (m_isDead)
                                    {
                                        UIManager.instance.ShowDeadPanel();
                                    }
                                    else
                                    {
                                        GameController.instance.ChangeGameState(GameState.Clear);
                                    }
                                }                                
                                break;
                            
                            // Every other scene's Clear door ends the stage as soon as it is open.
                            default:
                                GameController.instance.ChangeGameState(GameState.Clear);
                                break;
                        }
                    }
                    else
                    {
                        Open();
                        switch (LoadingSceneManager.GetCurrentSceneName())
                        {
                            case "Stage_09":
                                // The story is generated only if the player does not hold the
                                // magnet.
                                if(!Inventory.instance.IsExistItem(E.Item.Item_neodymiumMagnet.ToString()))
                                    GenerateStory();
                                break;
                            case "Stage_10":
                                if(IsExistGenerateStory())
                                    GenerateStory();
                                break;
                            case "Stage_12":
                                // Keys are checked in this order, and only the first one in use is
                                // removed. The dead, heaven and fail keys mark death, while the
                                // old key marks survival. If none is in use, m_isDead keeps its
                                // last value.
                                if (Inventory.instance.IsUsingItem("Item_deadKey"))
                                {
                                    Inventory.instance.RemoveItem("Item_deadKey");
                                    m_isDead = true;
                                    UIManager.instance._isDeadCheck = m_isDead;
                                }
                                else if (Inventory.instance.IsUsingItem("Item_heavenKey"))
                                {
                                    Inventory.instance.RemoveItem("Item_heavenKey");
                                    m_isDead = true;
                                    UIManager.instance._isDeadCheck = m_isDead;
                                }
                                else if (Inventory.instance.IsUsingItem("Item_failKey"))
                                {
                                    Inventory.instance.RemoveItem("Item_failKey");
                                    m_isDead = true;
                                    UIManager.instance._isDeadCheck = m_isDead;
                                }
                                else if (Inventory.instance.IsUsingItem("Item_oldKey"))
                                {
                                    Inventory.instance.RemoveItem("Item_oldKey");
                                    m_isDead = false;
                                    UIManager.instance._isDeadCheck = m_isDead;
                                }
                                break;
                        }
                    }
                    break;
            }
            
            // Runs after every successful Find, so a selected item never stays selected after the
            // door has acted.
            if(Inventory.instance.IsExistUsingItem())
                Inventory.instance.ReleaseUsingItem();
        }
        else
        {
            // A refused door in Stage_02 or Stage_03 can still generate its story.
            switch (LoadingSceneManager.GetCurrentSceneName())
            {
                case "Stage_02":
                case "Stage_03":
                    if(IsExistGenerateStory())
                        GenerateStory();
                    break;
            }
        }
    }

    /// <summary>
    /// The open state is stored nowhere else: enabling or disabling the sprite renderer from
    /// outside opens or closes the door.
    /// </summary>
    bool IsOpen()
    {
        return m_spriteRenderer.enabled;
    }

    void Open()
    {
        // Only Stage_01 to Stage_03 play an opening sound here. Other stages stay silent or play
        // their sounds in Find.
        switch (LoadingSceneManager.GetCurrentSceneName())
        {
            case "Stage_01":
                AudioManager.instance.Play_Stage_SoundIndex(1);
                break;
            case "Stage_02":
                AudioManager.instance.Play_Stage_SoundIndex(2);
                break;
            case "Stage_03":
                AudioManager.instance.Play_Stage_SoundIndex(8);
                break;
        }
        EnableSprite(true);
        // The object must have at least one child; GetChild(0) throws otherwise.
        transform.GetChild(0).gameObject.SetActive(true);
    }
}
