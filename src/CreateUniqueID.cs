/*
 * Builds random strings of a given length from 62 letters and digits, using one shared
 * System.Random; e.g. RandomString(8) returns eight such characters.
 */
using UnityEngine;
using System;

public class CreateUniqueID : MonoBehaviour {

	static System.Random random = new System.Random();

	public static string RandomString(int length)
	{
		string str = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";
		// A length of 0 gives an empty string; a negative length throws when the array is created.
		char[] chars = new char[length];
		for (int i=0; i<chars.Length; i++)
        {
			chars[i] = str[random.Next(str.Length)];
        }
		var finalString = new string(chars);
		return finalString;
	}
}
