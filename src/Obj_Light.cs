/*
 * Reads the Lights solution at start, parses it as an integer and peels off four decimal digits,
 * from the ones up to the thousands. Each digit is shown on its own group of four sprite
 * renderers. Renderer k of a group counts as k + 1, and SetLight enables renderers whose values
 * add up to the digit. For 3 to 7 it picks one of two combinations at random, and 0 shows all
 * four, a sum of 10. Renderers are only enabled, never disabled, so they must start off. The
 * object is never findable.
 */
using UnityEngine;

public class Obj_Light : Obj
{
    [SerializeField] SpriteRenderer[] light_spriteRenderers;
    
    protected override bool IsCanFind()
    {
        return false;
    }
    
    void Start()
    {
        string solution = PuzzleDataBase.instance.GetSolution(E.Puzzle.Lights.ToString());

        // 1583
        // 1, 5, 8, 3
        int val = int.Parse(solution);

        int val_01 = val % 10;
        val -= val_01;//1580
        val /= 10;
        //158

        int val_02 = val % 10;//8
        val -= val_02;//150
       // 150/10 = 15
        val /= 10;
        //15

        int val_03 = val % 10;//5
        val -= val_03;// 10
        val /= 10;
        //1

        int val_04 = val % 10;//1
        
        // The ones digit goes to group 3 and the thousands to group 0, so the groups read left to
        // right like the number.
        SetLight(3, val_01);
        SetLight(2, val_02);
        SetLight(1, val_03);
        SetLight(0, val_04);
    }

    /// <summary>
    /// A group starts at _index * 4. Example: _index 2 uses renderers 8 to 11, so the array needs
    /// 16 entries for index 3. A negative digit, from a negative solution, lights nothing.
    /// </summary>
    void SetLight(int _index, int _num)
    {
        if (_num == 0)
        {
            light_spriteRenderers[(_index * 4)].enabled = true;
            light_spriteRenderers[1 + (_index * 4)].enabled = true;
            light_spriteRenderers[2 + (_index * 4)].enabled = true;
            light_spriteRenderers[3 + (_index * 4)].enabled = true;
        }
        else if (_num == 1)
        {
            light_spriteRenderers[_index * 4].enabled = true;
        }
        else if (_num == 2)
        {
            light_spriteRenderers[1 + (_index * 4)].enabled = true;
        }
        else if (_num == 3)
        {
            // Random.Range(0, 2) returns 0 or 1 with equal chance. Either 1 + 2 or 3 alone sums to
            // 3.
            if (Random.Range(0, 2) == 0)
            {
                light_spriteRenderers[_index * 4].enabled = true;
                light_spriteRenderers[1 + (_index * 4)].enabled = true;
            }
            else
            {
                light_spriteRenderers[2 + (_index * 4)].enabled = true;
            }
        }
        else if(_num == 4)
        {
            // Either 1 + 3 or 4 alone.
            if (Random.Range(0, 2) == 0)
            {
                light_spriteRenderers[_index * 4].enabled = true;
                light_spriteRenderers[2 + (_index * 4)].enabled = true;
            }
            else
            {
                light_spriteRenderers[3 + (_index * 4)].enabled = true;
            }
        }      
        else if(_num == 5)
        {
            // Either 2 + 3 or 1 + 4.
            if (Random.Range(0, 2) == 0)
            {
                light_spriteRenderers[1 + (_index * 4)].enabled = true;
                light_spriteRenderers[2 + (_index * 4)].enabled = true;
            }
            else
            {
                light_spriteRenderers[_index * 4].enabled = true;
                light_spriteRenderers[3 + (_index * 4)].enabled = true;
            }
        }
        else if(_num == 6)
        {
            // Either 2 + 4 or 1 + 2 + 3.
            if (Random.Range(0, 2) == 0)
            {
                light_spriteRenderers[1 + (_index * 4)].enabled = true;
                light_spriteRenderers[3 + (_index * 4)].enabled = true;
            }
            else
            {
                light_spriteRenderers[_index * 4].enabled = true;
                light_spriteRenderers[1 + (_index * 4)].enabled = true;
                light_spriteRenderers[2 + (_index * 4)].enabled = true;
            }
        }
        else if(_num == 7)
        {
            // Either 3 + 4 or 1 + 2 + 4.
            if (Random.Range(0, 2) == 0)
            {
                light_spriteRenderers[2 + (_index * 4)].enabled = true;
                light_spriteRenderers[3 + (_index * 4)].enabled = true;
            }
            else
            {
                light_spriteRenderers[_index * 4].enabled = true;
                light_spriteRenderers[1 + (_index * 4)].enabled = true;
                light_spriteRenderers[3 + (_index * 4)].enabled = true;
            }
        }
        else if(_num == 8)
        {
            // Only one combination: 1 + 3 + 4.
            light_spriteRenderers[_index * 4].enabled = true;
            light_spriteRenderers[2 + (_index * 4)].enabled = true;
            light_spriteRenderers[3 + (_index * 4)].enabled = true;
        }
        else if(_num == 9)
        {
            // Only one combination: 2 + 3 + 4.
            light_spriteRenderers[1 + (_index * 4)].enabled = true;
            light_spriteRenderers[2 + (_index * 4)].enabled = true;
            light_spriteRenderers[3 + (_index * 4)].enabled = true;
        }
    }
}
