/// <summary>
/// Curve types for interpolation and whether to continue or stop after a loop.
/// </summary>
public enum CPC_ECurveType
{
	EaseInAndOut,
	Linear,
	Custom
};

public enum CPC_EAfterLoop
{
	Continue,
	Stop
};
