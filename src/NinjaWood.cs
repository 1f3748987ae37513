/*
 * Pickup that, when earned, adds a follower to the object named Ninja.
 */
using UnityEngine;

public class NinjaWood : GameItemObjectBase
{
    protected override void earn()
    {
        GameObject.Find("Ninja").GetComponent<Ninja>().AddFollower();
    }
}
