/*
 * Empty component with no fields or methods, so it does nothing at runtime.
 */
using System.Security.Cryptography;
using UnityEngine;

public class TestBigInteger : MonoBehaviour
{
}
