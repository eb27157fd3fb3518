/*
 * Keeps one GPSManager alive across scenes and uses it to poll Unity's location service. It asks
 * for a fix whenever none is held, and again once about 600 seconds have passed since the last
 * result. Each request runs the GetData coroutine with a GPSObject that carries the timeout and
 * the callback. The default callback, Complete, retries one timeout or failure and copies a good
 * fix into GAME_DATA. It also notifies the recommended-users screen when the main scene is
 * current. The static coordinates also feed GetDistanceFromMe.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Carries one request's timeout in seconds and its completion callback into the GetData coroutine.
/// </summary>
public class GPSObject
{
	public int timeoutSec;
	public GetLocationComplete onComplete;
	
	public GPSObject(int _timeoutSec, GetLocationComplete _onComplete)
	{
		timeoutSec = _timeoutSec;
		onComplete = _onComplete;
	}
}

public class GPSManager : MonoBehaviour 
{
	public enum GPSResult
	{
		NONE = 0,
		OK = 1,
		DISABLEDBYUSER = 2,
		TIMEOUT = 3,
		FAILED = 4,
	}
	
	#region :: Getter Setter ::

	/// <summary>
	/// Last outcome of a request; after a second timeout Complete sets it to FAILED, so GetResult
	/// then reports FAILED rather than TIMEOUT.
	/// </summary>
	private GPSManager.GPSResult gpsResult;
	/// <summary>
	/// Failures since the last fresh request; GetLocation zeroes it unless isRetry is set, and
	/// Complete gives up once it reaches 2.
	/// </summary>
	private int retryInitCount = 0;
	/// <summary>
	/// Set when a request starts and cleared when Complete closes it; CheckLocation starts no new
	/// request while it is set.
	/// </summary>
	private bool isWaiting = false;
	
	//============================================================
	private bool isGetData = false;
	/// <summary>
	/// Whole seconds since startup when the last request closed, or 0 meaning a new request is due.
	/// </summary>
	private int timeGetData = 0;
	//============================================================
	
	private static float _latitude = 0f;
	private static float _longitude = 0f;
	/// <summary>
	/// Previous fix, copied from the current fix just before each successful read.
	/// </summary>
	private static float _latitudeOld = 0f;
	private static float _longitudeOld = 0f;
	
	private static GPSManager _instance = null;
	public static GPSManager instance
	{
		get
		{
			// Logs an error and returns null when no GPSManager has woken yet.
			if(_instance == null)
			{
				Debug.LogError("GPSManager is null.");
			}
			return _instance;
		}
	}
	
	public static float latitude
	{
		get { return _latitude; }
	}
	
	public static float longitude
	{
		get { return _longitude; }
	}
	
	public static float latitudeOld
	{
		get { return _latitudeOld; }
	}
	
	public static float longitudeOld
	{
		get { return _longitudeOld; }
	}      
	#endregion
	
	#region :: MonoBehaviour ::
	void Awake()
	{	
		// The first instance survives scene loads; any later copy destroys its whole GameObject,
		// so only one poller runs.
		if(_instance == null)
		{
			_instance = this;
			DontDestroyOnLoad(this);
		}
		else
		{
			Destroy(this.gameObject);
		}
	}
	
	// Use this for initialization
	void Start () 
	{
		Init();
		StartCoroutine(CheckLocation());
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	/// <summary>
	/// Checks once a second: with timeGetData at 0 and nothing pending it requests a fix with a
	/// 20-second timeout. Otherwise, once more than 600 seconds have passed since timeGetData, it
	/// zeroes timeGetData so the next tick requests again. Example: a request closed at 100 s is
	/// reset at the first check after 700 s.
	/// </summary>
	IEnumerator CheckLocation()
	{
		while(true)
		{
			if(timeGetData == 0 && !isWaiting)
			{
				GetLocation(20, new GetLocationComplete(Complete));
			}
			else if((int)Time.realtimeSinceStartup - timeGetData > 600)
			{
				timeGetData = 0;
			}
			
			yield return new WaitForSeconds(1f);
		}
	}
	#endregion
	
	#region :: Public Functions ::
	
	/// <summary>
	/// Leaves isWaiting and the stored coordinates untouched.
	/// </summary>
	public void Init()
	{
		retryInitCount = 0;
		
		isGetData = false;
		timeGetData = 0;
		
		gpsResult = GPSManager.GPSResult.NONE;
	}
	
	/// <summary>
	/// Default callback; res is the GPSResult code sent by GetLocation or GetData.
	/// </summary>
	private void Complete(int res, float lat, float lon)
	{
		switch((GPSManager.GPSResult)res)
		{
			case GPSManager.GPSResult.OK:
			{
				isWaiting = false;
				timeGetData = (int)Time.realtimeSinceStartup;
				retryInitCount = 0;
				
				// GAME_DATA is updated only on success, so it keeps its earlier values after
				// failures.
				Raldavik.GAME_DATA.latitude = GPSManager.latitude;
				Raldavik.GAME_DATA.longitude = GPSManager.longitude;
				
				if(SceneManager.instance.GetCurSceneID() == SceneManager.SceneID.MAIN && RecommendedUsersScript.instance != null)
				{
					RecommendedUsersScript.instance.OnLocationComplete(res);
				}
			}
			break;
			case GPSManager.GPSResult.DISABLEDBYUSER:
			{
				isWaiting = false;
				// Closes the cycle, so the location setting is checked again only after the
				// 600-second wait.
				timeGetData = (int)Time.realtimeSinceStartup;
				
				if(SceneManager.instance.GetCurSceneID() == SceneManager.SceneID.MAIN && RecommendedUsersScript.instance != null)
				{
					RecommendedUsersScript.instance.OnLocationComplete(res);
				}
			}
			break;
			case GPSManager.GPSResult.TIMEOUT:
			{
				// After the first failure the count is 1 and a retry runs; a second failure makes
				// it 2 and ends the cycle, so there are two attempts in all.
				retryInitCount++;
				
				//2번까지 호출
				if(retryInitCount < 2)
				{
					GetLocation(20, new GetLocationComplete(Complete), true);
				}
				else
				{
					isWaiting = false;
					timeGetData = (int)Time.realtimeSinceStartup;
					
					gpsResult = GPSManager.GPSResult.FAILED;
					
					if(SceneManager.instance.GetCurSceneID() == SceneManager.SceneID.MAIN && RecommendedUsersScript.instance != null)
					{
						RecommendedUsersScript.instance.OnLocationComplete((int)gpsResult);
					}
				}
			}
			break;
			case GPSManager.GPSResult.FAILED:
			{
				// Same two-attempt rule as the timeout case, but the final report keeps the FAILED
				// code.
				retryInitCount++;
				
				//2번까지 호출
				if(retryInitCount < 2)
				{
					GetLocation(20, new GetLocationComplete(Complete), true);
				}
				else
				{
					isWaiting = false;
					timeGetData = (int)Time.realtimeSinceStartup;
					
					if(SceneManager.instance.GetCurSceneID() == SceneManager.SceneID.MAIN && RecommendedUsersScript.instance != null)
					{
						RecommendedUsersScript.instance.OnLocationComplete(res);
					}
				}
			}
			break;
		}
	}
	
	public bool IsEnableSetting()
	{
		return Input.location.isEnabledByUser;
	}
	
	public bool IsGetData()
	{
		// isGetData is cleared when a request starts and set only on success, so this is false
		// while a request runs even if older coordinates are held; a coordinate of exactly 0 also
		// counts as no data.
		return (_latitude != 0f && _longitude != 0f && isGetData ) ;
	}
	
	public bool IsWaiting()
	{
		return isWaiting;
	}
	
	public int TimeGetData()
	{
		return timeGetData;
	}
	
	public GPSManager.GPSResult GetResult()
	{
		return gpsResult;
	}
	
	public void GetLocation(int timeoutSec)
	{
		GetLocation(timeoutSec, new GetLocationComplete(Complete), false);
	}

	public void GetLocation(int timeoutSec, bool isRetry)
	{
		GetLocation(timeoutSec, new GetLocationComplete(Complete), isRetry);
	}
	
	public void GetLocation(int timeoutSec, GetLocationComplete onComplete)
	{
		GetLocation(timeoutSec, onComplete, false);
	}
	
	/// <summary>
	/// When location is off the callback runs at once with DISABLEDBYUSER and the stored
	/// coordinates, without starting the service or setting isWaiting.
	/// </summary>
	public void GetLocation(int timeoutSec, GetLocationComplete onComplete, bool isRetry)
	{
		if(IsEnableSetting() == false)
		{
			Debug.Log("isEnabledByUser is disabled.");
			gpsResult = GPSManager.GPSResult.DISABLEDBYUSER;
			if(onComplete != null)
				onComplete((int)gpsResult, _latitude, _longitude);
			return;
		}
		
		// Marks the request as pending before the coroutine starts, so CheckLocation won't start
		// an overlapping one.
		isWaiting = true;
		
		if(isRetry == false) retryInitCount = 0;
		
		isGetData = false;
		
		GPSObject request = new GPSObject(timeoutSec, onComplete);
		StartCoroutine(GetData( request ));
	}
	
	private IEnumerator GetData(GPSObject request)
	{
		int maxWait = 20;
		// The timeout replaces the default of 20; a timeoutSec of 0 or less skips the wait loop
		// and reports a timeout at once.
		maxWait = request.timeoutSec;
		
		// Start service before querying location
		Input.location.Start();
		// Wait until service initializes
		while(Input.location.status == LocationServiceStatus.Initializing && maxWait > 0)
		{
			// One count per second, so timeoutSec bounds the wait in seconds.
			maxWait--;
			yield return new WaitForSeconds(1);
		}

		// Service didn't initialize in time
		if(maxWait < 1)
		{
			Debug.Log("gps timeout.");
			gpsResult = GPSManager.GPSResult.TIMEOUT;
			Input.location.Stop();
			
			if(request.onComplete != null)
				request.onComplete((int)gpsResult, _latitude, _longitude);

			yield break;
		}
		
		// Connection has failed
		if(Input.location.status == LocationServiceStatus.Failed)
		{
			Debug.Log("gps failed.");
			gpsResult = GPSManager.GPSResult.FAILED;
			Input.location.Stop();
			
			if(request.onComplete != null)
				request.onComplete((int)gpsResult, _latitude, _longitude);
			
			yield return null;
		}
		else
		{
			isGetData = true;
			
			// The current fix is saved as the old one before lastData overwrites it.
			_latitudeOld = _latitude;
			_longitudeOld = _longitude;
			_latitude = Input.location.lastData.latitude;
			_longitude = Input.location.lastData.longitude;
			
			Debug.Log(string.Format("gps ok : {0:0.00}, {1:0.00}", _latitude, _longitude));
			gpsResult = GPSManager.GPSResult.OK;

			if(request.onComplete != null)
				request.onComplete((int)gpsResult, _latitude, _longitude);

		}
		
		// Stop service if there is no need to query location updates continuously
		Input.location.Stop();
	}
	
	public float GetDistanceFromMe(float _lat, float _long)
	{
		// Measures from the stored fix, which stays at 0,0 until a request succeeds.
		return (float)GetDistance(latitude, longitude, _lat, _long);
	}
	
	private double GetDistance(double _lat1, double _long1, double _lat2, double _long2)
	{
		double theta = _long1-_long2;
		// Spherical law of cosines: the cosine of the central angle between the two points.
		double dist = System.Math.Sin(deg2rad(_lat1)) * System.Math.Sin(deg2rad(_lat2)) + System.Math.Cos(deg2rad(_lat1)) * System.Math.Cos(deg2rad(_lat2)) * System.Math.Cos(deg2rad(theta));
		// Rounding can push the cosine just past 1 for points that are the same or very close, so
		// it is capped at 1 before Acos, which returns NaN above it.
		dist = System.Math.Acos(System.Math.Min(dist, 1.0));
		dist = rad2deg(dist);
		// Converts degrees of arc to statute miles (60 nautical miles per degree, 1.1515 miles
		// each), then miles to km. Example: points 1 degree of latitude apart give 60 × 1.1515 =
		// 69.09 miles, about 111.19 km.
		dist = dist * 60 * 1.1515 ;
		dist = dist * 1.609344 ;
		
		return dist;
	}
	
	private double deg2rad(double deg) 
	{ 
	 	// Example: 180 gives π.
	 	return (deg * System.Math.PI / 180.0); 
	} 

	private double rad2deg(double rad) 
	{ 
	 	return (rad * 180 / System.Math.PI); 
	}
	
	#endregion
}
