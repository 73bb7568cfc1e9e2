/*
 * Body stats; non-positive values default to speed 1, health 10.
 */
using UnityEngine;
public class EnemySpeedScript : MonoBehaviour
{
    public float speed;
    public int health;
    void Awake()
    {
        speed = speed <= 0 ? 1 : speed;
        health = health <= 0 ? 10 : health;
    }

}
