/// <summary>
/// A serializable pair of a bundle id and a platform type.
/// </summary>
[System.Serializable]
public class PublishingPlatform {

	public enum PlatformType { Free, Paid, Premium, Underground }

	public string bundleID;
	public PlatformType platformType;

}
