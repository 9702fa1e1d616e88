/*
 * Static helpers for digit arithmetic and Unix-epoch timestamps, plus reading the current day of
 * the month from a web server's HTTP Date header. The digit helpers work by repeated division by
 * 10, and GetSystemSecond builds on GetSystemMillisecond. GetNetworkTime makes a blocking HTTP
 * request and parses the header by fixed positions.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

using System.Net;
using System.IO;

/// <summary>
/// 工具类
/// </summary>
public class Utils
{
	static Dictionary<string, int> l;
	
	/// <summary>
	/// number=123
	/// index=0返回 3
	/// index=1 返回2
	/// index=2 返回1
	/// </summary>
	/// <param name="num"></param>
	/// <param name="index"></param>
	/// <returns></returns>
	/// 
	/// num=123
	/// index=0
	/// 123/10=12
	/// 12*10=120
	/// 123-120=3
	/// 
	/// index=1
	/// 12/10=1
	/// 1*10=10
	/// 12-10=2
	/// 
	/// index=2
	/// 1/10=0
	/// 
	public static int GetDecimal(int num, int index)
	{
		// After clamping, index is 1-based: 1 is the ones digit, and 0 behaves like 1.
		if(index<1)
			index=1;
		if(index>10)
			index=10;
		
		int[] indexArray=new int[10];
		int i=0;
		int tempnum = num;
		// Each pass stores the lowest digit and drops it, so 123 fills indexArray with 3, 2, 1.
		while (num != 0)
		{
			tempnum %= 10;
			num /= 10;
			
			indexArray[i] = tempnum;
			tempnum=num;  
			
			i++;
			
		}
		
		// Positions past the number's length stay 0, so GetDecimal(123, 5) is 0, as is any digit
		// of 0; negative input yields negative digits.
		return indexArray[index-1];
	}
	
	/// <summary>
	/// 得到数字的位数
	/// </summary>
	/// <param name="num"></param>
	/// <returns></returns>
	/// 
	/// num=15645678906543
	/// count=0, num=15645678906543
	/// count=1, num=1564567890654
	/// count=2, num=156456789065
	/// count=3, num=15645678906
	/// count=4, num=1564567890
	/// count=5, num=156456789
	/// count=6, num=15645678
	/// count=7, num=1564567
	/// count=8, num=156456
	/// count=9. num=15645
	/// count=10,num=1564
	/// count=11,num=156
	
	public static int GetNumberCount(long num)
	{
		int count = 0;
		
		long l = num;//获得num作为局部变量
		
		// Zero has one digit but never enters the loop, hence the special case.
		if (num == 0)
			count = 1;
		// Each pass removes one digit: 4567 becomes 456, 45, 4, then 0, giving 4. Division
		// truncates toward zero, so -45 counts 2.
		while (num != 0)
		{
			l %= 10;
			num /= 10;
			
			l = num;
			count ++;
		}
		
		return count;
	}
	
	/// <summary>
	/// 获得时间戳 ，毫秒级别
	/// </summary>
	/// <returns></returns>
	public static long GetSystemMillisecond(){
		// With the Z suffix the epoch is converted to local time, matching DateTime.Now, so the
		// difference is milliseconds since the Unix epoch.
		DateTime dt=DateTime.Parse("1970-01-01T00:00Z");
		return (long)(DateTime.Now-dt).TotalMilliseconds;
	}
	
	/// <summary>
	/// 获得时间戳，秒级别
	/// </summary>
	/// <returns></returns>
	public static long GetSystemSecond(){
		// Integer division drops the partial second.
		return GetSystemMillisecond()/1000;
	}
	
	public static int GetNetworkTime()
	{
		HttpWebRequest request;
		HttpWebResponse response = null;
		request = (HttpWebRequest)WebRequest.Create("http://www.baidu.com");
		// GetResponse blocks until the server answers and throws a WebException when the request
		// fails.
		response = (HttpWebResponse)request.GetResponse();
		
		// The HTTP Date header has the form "Day, DD Mon YYYY hh:mm:ss GMT".
		string timeData = response.GetResponseHeader("Date");
		
		
		
		// Splitting at the comma and removing GMT leaves " DD Mon YYYY hh:mm:ss ". Its leading
		// space makes element 0 empty, so the day, month, year and time sit at indices 1 to 4.
		string[] tempdata = timeData.Split(new char[] { ',' });
		string utcTime = tempdata[1].Replace("GMT", String.Empty);
		string[] timearry = utcTime.Split(new char[]{' '});
		string month = null;
		switch (timearry[2])
		{
			case "Jan":
				month = "01";
				break;
			case "Feb":
				month = "02";
				break;
			case "Mar":
				month = "03";
				break;
			case "Apr":
				month = "04";
				break;
			case "May":
				month = "05";
				break;
			case "Jun":
				month = "06";
				break;
			case "Jul":
				month = "7";
				break;
			case "Aug":
				month = "08";
				break;
			case "Sep":
				month = "09";
				break;
			case "Oct":
				month = "10";
				break;
			case "Nov":
				month = "11";
				break;
			case "Dec":
				month = "12";
				break;
		}
		// Reassembled as YYYY/MM/DD hh:mm:ss for Convert.ToDateTime; an unmatched month leaves
		// month null, and the string then fails to parse.
		string realTime = timearry[3] + "/" + month + "/" + timearry[1] + " " + timearry[4];
		Debug.Log("localtime=" +  realTime);
		DateTime utc_dt = Convert.ToDateTime(realTime);
		
		
		// The parsed value is treated as UTC and shifted to the device's time zone, so the
		// returned day can differ from the server's.
		DateTime local_dt = TimeZone.CurrentTimeZone.ToLocalTime(utc_dt);
		
		response = null;
		request = null;
		
		return local_dt.Day;
	}
	
}
