using UnityEngine;

public class Monster : AI
{
    private Animator ThisAnim;

    private new void Awake()
    {
        base.Awake();
        ThisAnim = GetComponent<Animator>();
    }
    // Start is called before the first frame update
    private new void Start()
    {
        base.Start();
    }

    /// <summary>
    /// Any resumed movement also turns on the run animation.
    /// </summary>
    public override void ContinuePatrol()
    {
        base.ContinuePatrol();
        ThisAnim.SetBool("Run", true);
    }
}
