/// <summary>
/// Four build targets: three app stores and one generic build.
/// </summary>
public enum BuildPlatforms {
	GooglePlayStore,
	AmazonStore,
	AppleAppStore,
	GenericBuild

};
