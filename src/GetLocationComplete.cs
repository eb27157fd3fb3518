/// <summary>
/// Called when a location read ends, with its GPSManager.GPSResult as int and the cached coordinates.
/// </summary>
public delegate void GetLocationComplete(int res, float lat, float lon);
