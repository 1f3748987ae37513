/*
 * Base for pickups that react only to the first collider tagged Ninja: it plays the item's
 * AudioSource, runs the subclass's earn, then plays Disappear, and m_isTrigger blocks any repeat.
 */
using UnityEngine;

public abstract class GameItemObjectBase : MonoBehaviour, IGameItem
{
    protected abstract void earn();
    protected Animator m_animator;

    void Start()
    {
        m_animator = GetComponent<Animator>();
    }

    private bool m_isTrigger = false;

    void OnTriggerEnter2D(Collider2D col)
    {
        if ("Ninja" == col.tag)
        {
            if (false == m_isTrigger)
            {
                get();
                m_isTrigger = true;
            }
        }
    }

    protected void get()
    {
        GetComponent<AudioSource>().Play();
        earn();
        disappear();
    }

    protected void disappear()
    {
        m_animator.Play("Disappear");
    }
}
