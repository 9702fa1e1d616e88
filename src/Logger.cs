/*
 * Writes colon-joined debug lines, but only while isEnable is true.
 */
using UnityEngine;

public class Logger {
	private static bool isEnable=false;
	
	public static void i(string line,string o,string info){
		if(!isEnable){
			return;
		}
		Debug.Log(line+":"+o+":"+info);
	}
}
