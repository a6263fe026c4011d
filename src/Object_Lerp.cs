/*
 * Moves the object back and forth between BotPos and TopPos forever, heading for BotPos first; the
 * two context-menu commands store the current world position as either end.
 */
using UnityEngine;

public class Object_Lerp : MonoBehaviour
{
    public Vector3 BotPos;
    public Vector3 TopPos;
    public float speed = 0;
    bool MoveToFirst = true;

    [ContextMenu("Записать эту позицию как нижнюю")]
    void RecordBot()
    {
        BotPos = this.transform.position;
    }
    [ContextMenu("Записать эту позицию как верхнюю")]
    void RecordTop()
    {
        TopPos = this.transform.position;
    }

    void Update()
    {
        if (MoveToFirst)
        {
            if (Vector3.Distance(transform.position, BotPos) > 0.05f)
            {
                // Eases toward the target by speed*deltaTime each frame, so it slows as it nears;
                // with speed 0 it never moves and never flips.
                transform.position = Vector3.Slerp(this.transform.position, BotPos, speed * Time.deltaTime);
            }
            else
            {
                // Within 0.05 units the target counts as reached and the direction flips.
                MoveToFirst = false;
            }
        }
        else
        {
            if (Vector3.Distance(transform.position, TopPos) > 0.05f)
            {
                transform.position = Vector3.Slerp(this.transform.position, TopPos, speed * Time.deltaTime);
            }
            else
            {
                MoveToFirst = true;
            }
        }
}
}
