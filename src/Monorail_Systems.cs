/*
 * Holds the ordered monorail stops and answers which stop lies left or right of a given one,
 * matching stops by world position. A request past either end returns null and, if the matching
 * camera is set, raises that camera to priority 11 for three seconds. Train reaches this through
 * instance, which Awake sets.
 */
using UnityEngine;
using Cinemachine;

public class Monorail_Systems : MonoBehaviour
{

    public Transform[] AllPathPoints;
    public CinemachineVirtualCamera WrongLeftCam;
    public CinemachineVirtualCamera WrongRightCam;

    public static Monorail_Systems instance;
    private void Awake()
    {
        instance = this;
    }

    public Transform ReturnLeftPoint(Transform CurrentPoint)
    {
        for (int i = 0; i < AllPathPoints.Length; i++)
        {
            if (AllPathPoints[i].position == CurrentPoint.position)
            {
                if (i != 0)
                {
                    // The first post-decrement prints element i and leaves i one lower, so the
                    // return gives the left neighbour. A match at index 3 prints stop 3 and
                    // returns stop 2.
                    print(AllPathPoints[i--]);
                    return AllPathPoints[i--];
                }
                else
                {
                    if(WrongLeftCam != null)
                    {
                        WrongLeftCam.m_Priority = 11;
                        Invoke("ReturnCamPriority", 3);
                    }
                    return null;
                }
            }
        }
        // A point whose position matches no stop also returns null, with no camera change.
        return null;
    }
    public Transform ReturnRightPoint(Transform CurrentPoint)
    {
        for (int i = 0; i < AllPathPoints.Length; i++)
        {
            if (AllPathPoints[i].position == CurrentPoint.position)
            {
                if (i != AllPathPoints.Length - 1)
                {
                    // This uses the same pattern in the other direction: a match at index 3 prints
                    // stop 3 and returns stop 4.
                    print(AllPathPoints[i++]);
                    return AllPathPoints[i++];
                }
                else
                {
                    if(WrongRightCam != null)
                    {
                        WrongRightCam.m_Priority = 11;
                        Invoke("ReturnCamPriority", 3);
                    }
                    return null;
                }
            }
        }
        return null;
    }

    void ReturnCamPriority()
    {
        WrongRightCam.m_Priority = 1;
        WrongLeftCam.m_Priority = 1;
    }

}
