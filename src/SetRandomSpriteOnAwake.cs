/*
 * Picks one sprite at random from the array when the object awakes.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class SetRandomSpriteOnAwake : MonoBehaviour
{
    [SerializeField]
    private Sprite[] sprites;

    private void Awake()
    {
        // Random.Range with ints excludes the max, giving an index from 0 to Length-1. The array
        // needs at least one sprite.
        GetComponent<SpriteRenderer>().sprite = sprites[Random.Range(0, sprites.Length)];
    }
}
