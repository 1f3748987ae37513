/*
 * Drives a copy of the player ninja that trails behind it. Setting NinjaId loads that ninja's
 * animator controller from Resources. Ninja.FixedUpdate then calls ApplyAction each step with a
 * recorded position and animation.
 */
using UnityEngine;

public class FollowerNinja : MonoBehaviour
{
    private int m_line;
    /// <summary>
    /// 닌자들의 줄
    /// </summary>
    public int Line
    {
        get { return m_line; }
        set { m_line = value; }
    }

    private int m_ninjaId;
    /// <summary>
    /// 닌자의 인덱스
    /// </summary>
    public int NinjaId
    {
        get { return m_ninjaId; }
        set { setNinja(value); }
    }

    void setNinja(int ninjaId)
    {
        m_ninjaId = ninjaId;
        //1~9까지는 0을 붙인다.
        string fileName = ninjaId.ToString();
        // Ids below 10 get a leading zero, so id 7 loads Animation/Ninja/07/Ninja_07 and id 12
        // loads Animation/Ninja/12/Ninja_12.
        if (ninjaId < 10)
        {
            fileName = "0" + fileName;
        }
        string path = "Animation/Ninja/" + fileName + "/Ninja_" + fileName;
        Animator animator = GetComponent<Animator>();

        animator.runtimeAnimatorController = Resources.Load(path, typeof(RuntimeAnimatorController)) as RuntimeAnimatorController;
    }

    public void ApplyAction(NinjaAction action)
    {
        transform.position = action.position;    
        if (string.Empty != action.animation)
        {
            GetComponent<Animator>().Play(action.animation);
        }
    }
}
