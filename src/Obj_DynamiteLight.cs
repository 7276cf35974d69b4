/*
 * Starts a fuse timer as soon as the object starts. While GameController reports room 3, frame
 * time accumulates, and after 5 seconds sound 14 plays and the game state becomes Dead. If the
 * player leaves room 3 first, the coroutine waits 1.4 seconds, plays sound 14, generates the
 * story, hides affectedObjs[0] and shows affectedObjs[1]. UseGodHand stops the timer and does the
 * same swap at once. The object is never findable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Obj_DynamiteLight : Obj    
{
    void Start()
    {
        StartCoroutine(Explosion());
    }
    
    protected override bool IsCanFind()
    {
        return false;
    }

    protected override void Find()
    {
    }

    IEnumerator Explosion()
    {
        float elapsedTime = 0;
        while (GameController.instance.GetCurRoom() == 3)
        {
            yield return null;
            
            elapsedTime += Time.deltaTime;
            if (elapsedTime >= 5)
            {
                AudioManager.instance.Play_Stage_SoundIndex(14);
                GameController.instance.ChangeGameState(GameState.Dead);
                yield break;
            }
        }

        // Reached only when the room changes before 5 seconds pass.
        yield return new WaitForSeconds(1.4f);
        AudioManager.instance.Play_Stage_SoundIndex(14);
        GenerateStory();
        affectedObjs[0].gameObject.SetActive(false);
        affectedObjs[1].gameObject.SetActive(true);
    }

    /// <summary>
    /// Stops the timer and shows the exploded state at once.
    /// </summary>
    public void UseGodHand()
    {
        StopAllCoroutines();
        GenerateStory();
        affectedObjs[0].gameObject.SetActive(false);
        affectedObjs[1].gameObject.SetActive(true);
    }
}
