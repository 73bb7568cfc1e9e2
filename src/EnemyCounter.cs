/*
 * Keeps one enemy count per child area and a list of the areas sharing the highest count.
 * GetChoosenIndex draws from that list to pick an area, and Count updates a slot and rebuilds the
 * list.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class EnemyCounter : MonoBehaviour
{
    public static EnemyCounter instance;

    public List<int> indexHasMostEnemy;

    [Header("COUNT ENEMIES")]
    public int[] enemyCounter;
    private int lastChoosenIndex;

    private void Awake()
    {
        instance = this;
        //init enemyCounter size with the same amount as the childCount
        if(transform.childCount > 0)
        {
            enemyCounter = new int[transform.childCount];
        }
        else
        {
            Destroy(gameObject);
        }
        GetIndexHasMostEnemy();
    }

    public void Count(int index, bool add = false)
    {
        // Only the upper bound is checked; an index past the end is ignored but the tie list is
        // still rebuilt.
        if(enemyCounter.Length > index)
        {
            if (add)
            {
                enemyCounter[index] += 1;
            }
            else
            {
                enemyCounter[index] -= 1;
            }
        }
        GetIndexHasMostEnemy();
    }

    //the get index has the most enemy based on enemyCounter
    private void GetIndexHasMostEnemy()
    {
        int _max = enemyCounter.Max();
        indexHasMostEnemy.Clear();
        for (int i = 0; i < enemyCounter.Length; i++)
        {
            if(enemyCounter[i] == _max)
            {
                indexHasMostEnemy.Add(i);
            }
        }
    }

    public int GetChoosenIndex()
    {
        int _choosen = indexHasMostEnemy[Random.Range(0,indexHasMostEnemy.Count)];
        // Repeating the last pick moves to the next index and wraps: with counts 3, 1, 3 and a
        // last pick of 2, drawing 2 gives 3, which wraps to 0.
        if(lastChoosenIndex == _choosen)
        {
            _choosen += 1;
            if(_choosen >= enemyCounter.Length)
            {
                _choosen = 0;
            }
        }
        lastChoosenIndex = _choosen;
        return lastChoosenIndex;
    }
}
