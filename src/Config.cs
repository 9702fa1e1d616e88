/*
 * Static settings: three numeric region codes and the active location suffix string.
 */
using UnityEngine;

public class Config {
	
	
	public static int APPCN=1;//1 是国内接口
	public static int GOOGLE=2;//2 是全球代码地址
	public static int AMAZON=3;//3 是亚马逊地址
	public static string location="_cn";
}
