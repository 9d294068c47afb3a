/*
 * Global static flags and a damage counter; reset clears only isArrived.
 */
using UnityEngine;

public class StaticVariables  {
	
	public static bool camRotation;
	public static int damage=0;
	public static bool isArrived=false;
	
	public static void reset()
	{
		isArrived=false;
	}
}
