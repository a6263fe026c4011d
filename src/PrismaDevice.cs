/*
 * Activate checks whether GhostObj has child transforms and takes no further action.
 */
using UnityEngine;

public class PrismaDevice : MonoBehaviour
{
    public GameObject GhostObj;
    public void Activate()
    {
        if (GhostObj.transform.childCount > 0)
        {

        }
    }
}
