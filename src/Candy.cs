/*
 * Declares an empty BaoZhen subclass; every behaviour and field comes from BaoZhen unchanged.
 */
using UnityEngine;

public class Candy : BaoZhen
{
}
