using UnityEngine;
using MyDebug;

/// <summary>
/// Adds nothing to BaoZhen; exists as a separate type only.
/// </summary>
public class Candy : BaoZhen
{
}
