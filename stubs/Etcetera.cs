// Stand-in for the Etcetera phone plug-in's push service (not rebuilt): events raised by the host, calls printed.
using System;

public static class EtceteraManager
{
	public static event Action<string> remoteRegistrationSucceeded, remoteRegistrationFailed, urbanAirshipRegistrationFailed, remoteNotificationReceived;
	public static event Action urbanAirshipRegistrationSucceeded;
	public static void RaiseRemoteRegistrationSucceeded(string deviceToken) { remoteRegistrationSucceeded?.Invoke(deviceToken); }
	public static void RaiseRemoteNotificationReceived(string alert) { remoteNotificationReceived?.Invoke(alert); }
}

public static class EtceteraBinding
{
	public static void showWebPage(string url) { Console.WriteLine("WebPage " + url); }
	public static void setUrbanAirshipCredentials(string appKey, string appSecret) { Console.WriteLine("UrbanAirship " + appKey + " " + appSecret); }
	/// <summary>
	/// No reply follows here; the host calls RaiseRemoteRegistrationSucceeded, whereas the plug-in
	/// reports back itself.
	/// </summary>
	public static void registerForRemoteNotifications() { Console.WriteLine("RegisterForRemoteNotifications"); }
}
