/*
	Android ids of the app, as handed to the ad SDK's setConfig
	*/

public static class AdNetworkID_Android
{
	/// <summary>
	/// The tests expect these three, in order, in setConfig.
	/// </summary>
	public const string PACKAGE_NAME = "com.example.snowybusdrive";
	public const string EMAIL_SUBJECT = "Snowy Bus Drive";
	public const string EMAIL_VERSION = "1";
}
