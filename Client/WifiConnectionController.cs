/*
 * Shows the server round-trip delay as text with a traffic-light colour, refreshing it every two
 * seconds, and logs lag figures on ping events. Start and OnDestroy add and remove both event
 * handlers.
 */
using UnityEngine;
using UnityEngine.UI;

public class WifiConnectionController : MonoBehaviour
{
	public Image WifiImage;
	public Text WifiLag;
	public float ConnectionCheckTimeOut = 10f;
	private float _nextTimeOut;
	private int _averageDelay;

	void Start ()
	{
		_nextTimeOut = Time.time;
		if (Assets.Code.Control.NetworkManager.Instance.CurrentServer != null) {
			Assets.Code.Control.NetworkManager.Instance.CurrentServer.OnValueUpdate += OnNetworkUpdate;
		}
        Assets.Code.Control.NetworkManager.Instance.OnPingEvent += HanlePingEvent;
	}

	void Update ()
	{
		if (Time.time > _nextTimeOut) {
			_nextTimeOut = Time.time + 2;
			CheckConnection ();
		}
	}

	void OnDestroy ()
	{
		if (Assets.Code.Control.NetworkManager.Instance.CurrentServer != null) {
			Assets.Code.Control.NetworkManager.Instance.CurrentServer.OnValueUpdate -= OnNetworkUpdate;
		}
        Assets.Code.Control.NetworkManager.Instance.OnPingEvent -= HanlePingEvent;
	}

	void CheckConnection ()
	{
		if (Assets.Code.Control.NetworkManager.Instance != null && Assets.Code.Control.NetworkManager.Instance.CurrentServer != null) {
			var connection = Assets.Code.Control.NetworkManager.Instance.Client.ServerConnection;
			// Round-trip time is in seconds, so 0.085 becomes 85 ms.
			_averageDelay = (int)(1000 * connection.AverageRoundtripTime);
			OnNetworkUpdate (0);
		
		}
	}

    float _pingLag;
	void HanlePingEvent (int ping)
	{
		// Lag is Time.time in milliseconds minus the ping value.
		_myPingLag = (int)(Time.time * 1000) - ping;
		var color = "lag1:{0} lag2:{1} lag3(my):{2}";
		string str = string.Format (color,  _averageDelay + "ms", _pingLag + "ms", _myPingLag + "ms");
		Logger.LogFormat (str);
	}

    float _myPingLag;
	void OnNetworkUpdate (int id)
	{
		var lag = _averageDelay;
		// A negative delay leaves the last display unchanged.
		if (_averageDelay < 0) {
			return;
		}
		WifiLag.text = lag.ToString () + "ms";
		// Above 300 ms is red, 101 to 300 ms is yellow, and 100 ms or less is green.
		if (lag > 300) {
			WifiImage.color = Color.red;
		} else if (lag > 100 && lag <= 300) {
			WifiImage.color = Color.yellow;
		} else {
			WifiImage.color = Color.green;
		}
	}
}
