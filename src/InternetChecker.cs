using UnityEngine;
using System.Net;

public class InternetChecker {

	public bool IsOnline(){
		try
		{
			// Any DNS lookup failure, for any reason, counts as offline.
			IPHostEntry hostEntry = Dns.GetHostEntry("www.google.com");
			return true;
		}
		catch(System.Exception)
		{
			return false;
		}
	}
}
