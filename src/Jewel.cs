/*
 * A pickup that adds its coin value to the player Ninja's choco for the run, then floats its Text
 * child upward while fading it.
 */
using UnityEngine;

public class Jewel : GameItemObjectBase
{
    private bool isStart = false;
    private GameObject textObject;
    private SpriteRenderer sprite;
    public int coin = 1;

    /// <summary>
    /// Nothing runs until earn sets isStart, because textObject and sprite are looked up only
    /// there.
    /// </summary>
    void Update()
    {
        if (false == isStart)
        {
            return;
        }

        Vector3 pos = textObject.transform.localPosition;
        pos.y += Time.deltaTime * 3f;
        textObject.transform.localPosition = pos;

        Color color = sprite.color;
        color.a -= Time.deltaTime * 3f;
        sprite.color = color;

    }

    protected override void earn()
    {
        textObject = transform.Find("Text").gameObject;
        sprite = textObject.GetComponent<SpriteRenderer>();
        isStart = true;
        GameObject.Find("Ninja").GetComponent<Ninja>().EarnedChoco(coin);
    }
}
