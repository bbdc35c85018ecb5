/*
 * Contract for something that can be used on a target GameObject.
 */
using UnityEngine;

public interface IItem
{
    void Use(GameObject target);
}
