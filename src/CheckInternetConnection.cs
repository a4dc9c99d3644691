/*
 * Reports connectivity by opening a web stream; any exception yields false.
 */
using System.Net;

public static class CheckInternetConnection  {

	public static bool CheckNow( ) {
		try{
			using (var client = new WebClient())
				using (client.OpenRead("http://www.google.com"))
			return true;
		} catch {   
			return false;
		}
	}
}
