/*
 * Holds three string constants, each equal to its own field name, for use as error identifiers.
 */
using UnityEngine;

public static class ErrorCodes
{
	public static string BVA1 = "BVA1";
    public static string BVA2 = "BVA2";
    public static string BVA3 = "BVA3";

}
