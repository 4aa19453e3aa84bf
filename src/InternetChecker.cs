/*
 * Reports online when a DNS lookup of HostName succeeds; any exception gives false.
 */
using UnityEngine;
using System.Net;

public class InternetChecker {

	public static string HostName = "www.google.com";

	public bool IsOnline(){
		try
		{
			IPHostEntry hostEntry = Dns.GetHostEntry(HostName);
			return true;
		}
		catch(System.Exception)
		{
			return false;
		}
	}
}
