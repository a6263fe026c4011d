/*
 * A CommonObject subclass that adds no behaviour of its own.
 */
using UnityEngine;

public class Lighter : CommonObject
{
    void Start()
    {
    }
}
