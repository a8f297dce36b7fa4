/*
 * Base component that gives an item a disabled flag and a cost.
 */
using UnityEngine;

public class IItemBase : MonoBehaviour
{
    public bool disabled;
    public double cost;
}
